/*
 * Shows a buff icon for a limited time: turnOn picks the sprite for the buff kind, activates the
 * buff object and schedules turnOff after sec seconds.
 */
using UnityEngine;
using DG.Tweening;

public class BuffManager : MonoBehaviour
{
    public const int HEIST = 0;
    public const int ATTACK = 1;
    public const int HEAL = 2;
    private const string FUNC_TURN_OFF_BUFF = "turnOff";
    public GameObject buff;
    public SpriteRenderer buffSprite;
    public Sprite heist;
    public Sprite attack;
    public Sprite heal;

    public void turnOff()
    {
        buff.SetActive(false);
    }

    public void turnOn( int buffKind , float sec )
    {
        // An unknown buffKind leaves the previous sprite in place.
        switch (buffKind)
        {
		case HEIST:
			buffSprite.sprite = heist;
			break;
		case ATTACK:
			buffSprite.sprite = attack;
			break;
		case HEAL:
			buffSprite.sprite = heal;
            break;
        }

        buff.SetActive(true);
        // A pending turnOff is cancelled so a new buff restarts the timer and isn't hidden early.
        if( IsInvoking( FUNC_TURN_OFF_BUFF ) ) CancelInvoke( FUNC_TURN_OFF_BUFF );
        
        Invoke( FUNC_TURN_OFF_BUFF , sec);
    }
}
