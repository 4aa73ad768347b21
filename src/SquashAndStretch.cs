/*
 * Plays a two-step scale pulse on targetTrans. Update eases the scale toward the squash shape,
 * then toward stretch, then stops and sets the scale to one. playAnim starts it, and whichSide
 * chooses whether the squash x and y are used as given or swapped.
 */
using UnityEngine;


public class SquashAndStretch : MonoBehaviour {
    public AnimState animState;

    public Transform targetTrans;

    public float animSpeed = 28f;
    
    //Tween scale 
    public Vector2 squash = new Vector2(0.6F, 1.6F);
    public Vector2 stretch = new Vector2(1, 1);

    private int whichSide;

    public const int UP_DOWN_SIDE = 1;
    public const int RIGHT_LEFT_SIDE = 2;
    private const float NEAR = 0.03f;


    private void Update()
    {
        switch (animState)
        {
            case AnimState.SQUASH:

                playSquashAnim();

                break;


            case AnimState.STRETCH:

                playStretchAnim();

                break;
        }
    }

    private void playSquashAnim()
    {
        // A whichSide other than the two constants matches no case, so the state stays SQUASH and
        // the scale never changes.
        switch (whichSide)
        {
            case UP_DOWN_SIDE:

                // For UP_DOWN_SIDE the squash axes swap, so the default (0.6, 1.6) becomes (1.6,
                // 0.6).
                Vector2 changedVec = new Vector2(squash.y, squash.x);

                // A factor of deltaTime times 28 closes about 47 percent of the remaining gap per
                // frame at 60 frames per second, and the step ends once within 0.03. Assigning a
                // Vector2 sets the z scale to 0.
                targetTrans.localScale = Vector2.Lerp(targetTrans.localScale, changedVec, Time.deltaTime * animSpeed);

                if (Vector2.Distance(targetTrans.localScale,changedVec) < NEAR)
                {
                    animState = AnimState.STRETCH;
                }

                break;
            case RIGHT_LEFT_SIDE:

                targetTrans.localScale = Vector2.Lerp(targetTrans.localScale, squash, Time.deltaTime * animSpeed);

                if (Vector2.Distance(targetTrans.localScale, squash) < NEAR)
                {
                    animState = AnimState.STRETCH;
                }

                break;
        }
    }

    private void playStretchAnim()
    {
        targetTrans.localScale = Vector2.Lerp(targetTrans.localScale, stretch, Time.deltaTime * animSpeed);

        if (Vector2.Distance(targetTrans.localScale, stretch) < NEAR)
        {
            animState = AnimState.NONE;

            targetTrans.localScale = Vector2.one;
        }
    }

    public void playAnim(int whichSide)
    {
        animState = AnimState.SQUASH;

        this.whichSide = whichSide;
    }
}
