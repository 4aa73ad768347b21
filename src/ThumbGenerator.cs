using UnityEngine;

using EZObjectPools;

/// <summary>
/// Spawns a hit mark from the shared pool with a randomly chosen sprite.
/// </summary>
public class ThumbGenerator : MonoBehaviour 
{
    public Sprite[] sprites;
    public EZObjectPool thumbPool;

    void Awake()
    {
        // Needs an object tagged PoolManager in the scene during Awake.
        PoolManager poolManager = GameObject.FindGameObjectWithTag("PoolManager").GetComponent<PoolManager>();
        this.thumbPool = poolManager.thumbPool;
    }

    public void gen(Vector3 pos)
    {
        // The int overload of Random.Range leaves out the max, so every sprite index is valid.
        int randOfSprite = Random.Range(0, sprites.Length);
        GameObject spriteGo;
        // TryGetNextObject fails when the pool has no free object; then no mark is shown.
        if (thumbPool.TryGetNextObject(pos, Quaternion.identity, out spriteGo))
            spriteGo.GetComponent<SpriteRenderer>().sprite = sprites[randOfSprite];
    }
}
