/*
 * Spawns pooled enemies at a random x just above the top of the screen. Each enemy gets a pooled
 * health bar that follows its HitBox child, and both are registered in enemyMatchUI and in the
 * Orderer's shared list. Awake pulls the enemy cap, boss list, order list and pools from
 * StageManager and tagged scene objects. Start must run before any spawn because it sets genY and
 * the camera. genEnemy counts spawns against maxEnemy and, once the count passes 2, starts a
 * one-time coroutine that releases the stage's bosses 18 seconds apart. The enemy kind is an index
 * into enemyPools for both regular enemies and bosses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EZObjectPools;

public class EnemyGenerator : MonoBehaviour {

    const string HIT_BOX = "HitBox";

    /// <summary>
    /// Indexed by enemy kind: getKindOfEnemy yields 0 to 3, and boss entries are used as indices
    /// too, so the array must cover every boss index. Awake replaces it with the PoolManager's
    /// array.
    /// </summary>
    public EZObjectPool[] enemyPools;
    public EZObjectPool enemyHealthBarPools;

    public float genFromX;
    public float genToX;

    public string[] enemyTags;

    public Camera uiCamera;
    public Transform enemyHealthBarRootTrans;
    /// <summary>
    /// Awake assigns the Orderer's own list object here, so entries added by
    /// poolingEnemyAndHealthBar appear in that component's list.
    /// </summary>
    public List<Orderer.EnemyOrder> enemyOrderList;

    /// <summary>
    /// World y one unit above the top screen edge, set in Start and used by every spawn.
    /// </summary>
    [HideInInspector]
    public float genY;
    Camera inGameCamera;

    int collisionLayer;
    /// <summary>
    /// One entry per spawned enemy, keyed by the enemy transform's instance ID;
    /// sortByCrystalDistance reorders it by height.
    /// </summary>
    public List<EnemyMatchUI> enemyMatchUI = new List<EnemyMatchUI>();
    public struct EnemyMatchUI {
        public int enemyID;
        public UISlider healthBar;
        public Transform enemyTrans;
        public Enemy enemy;
    }
    /// <summary>
    /// Overwritten in Awake with StageManager's enemy number.
    /// </summary>
    public int maxEnemy = 35;
    /// <summary>
    /// Starts at the boss count, so with maxEnemy 35 and 2 bosses, genEnemy spawns 33 regular
    /// enemies.
    /// </summary>
    int enemyCount;

    bool isGenBoss = false;
    int testBoss;
    public GameObject teseBossGo;
    void Awake() {
        maxEnemy = StageManager.instance.getEnemyNumber();
        List<int> bossInfo = StageManager.instance.getBossesIndex();
        // The is-check fails on a null list, which leaves enemyCount at 0.
        if (bossInfo is List<int>)
            enemyCount = bossInfo.Count;

        enemyOrderList = GameObject.FindGameObjectWithTag("Orderer").GetComponent<Orderer>().enemyOrderList;

        enemyPools = GameObject.FindGameObjectWithTag("PoolManager").GetComponent<PoolManager>().enemyPools;

    }

    void Start() {
        // Converts the top-left screen corner to world space and keeps only its y, plus 1, so
        // enemies appear just off screen.
        genY = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y + 1f;
        inGameCamera = Camera.main;

        // Every spawned enemy is moved onto this layer.
        collisionLayer = LayerMask.NameToLayer("Collision");
    }

    public void genEnemy() {


        if (enemyCount < maxEnemy) {
            float randX = Random.Range(this.genFromX, this.genToX);

            int kindOfEnemy = getKindOfEnemy();

            poolingEnemyAndHealthBar(kindOfEnemy, randX);

            enemyCount++;
        }
        // Example: with no bosses, the coroutine starts on the third call, when the count reaches
        // 3. With 2 bosses, the count is already 3 after the first call. isGenBoss limits this to
        // one coroutine per component.
        if (isGenBoss == false && enemyCount > 2) {
            StartCoroutine(genBoss());
            isGenBoss = true;
        }

    }

    /// <summary>
    /// Spawns the same way as genEnemy but leaves enemyCount and the boss trigger untouched.
    /// </summary>
    void delayedGen() {
        int kindOfEnemy = getKindOfEnemy();
        float randX = Random.Range(this.genFromX, this.genToX);

        poolingEnemyAndHealthBar(kindOfEnemy, randX);
    }

    /// <summary>
    /// Integer Random.Range excludes its max. Stages 1 to 5 give kind 0, 6 to 10 give kinds 0 to 1,
    /// 11 to 15 give kinds 0 to 2, and 16 and up give kinds 0 to 3.
    /// </summary>
    int getKindOfEnemy() {
        int stage = StageManager.instance.CurrentStage;
        int kindOfEnemy = 0;
        if (stage < 6) {
            kindOfEnemy = 0;
        }
        else if (stage < 11) {
            kindOfEnemy = Random.Range(0, 2);
        }
        else if (stage < 16) {
            kindOfEnemy = Random.Range(0, 3);
        }
        else if (stage < 21) {
            kindOfEnemy = Random.Range(0, 4);
        }
        else {
            kindOfEnemy = Random.Range(0, 4);
        }
        return kindOfEnemy;
    }

    IEnumerator genBoss() {


        WaitForSeconds waitSec = new WaitForSeconds(18f);

        // 보스
        List<int> bossInfo = StageManager.instance.getBossesIndex();
        if (bossInfo is List<int>)
            for (int i = 0; i < bossInfo.Count; i++) {
                int randomPosX;
                // Boss index 10 always spawns at x 0; other bosses get an integer x from -4 to 3.
                if (bossInfo[i].Equals(10)) {
                    randomPosX = 0;
                }
                else {
                    randomPosX = Random.Range(-4, 4);
                }

                poolingEnemyAndHealthBar(bossInfo[i], randomPosX);

                // Waits 18 seconds after each boss, including the last.
                yield return waitSec;
            }
    }

    void poolingEnemyAndHealthBar(int kindOfEnemy, float genX) {

        GameObject enemy = null;

        // The enemy is placed at z 2, and initRef runs on every reuse from the pool before the
        // object is configured.
        enemyPools[kindOfEnemy].TryGetNextObject(new Vector3(genX, genY, 2f), Quaternion.identity, out enemy);
        enemy.GetComponent<Enemy>().initRef();
        enemy.layer = collisionLayer;

        GameObject enemyHealthBar = null;
        enemyHealthBarPools.TryGetNextObject(Vector3.zero, Quaternion.identity, out enemyHealthBar);
        UISlider tempHealthBar = enemyHealthBar.GetComponent<UISlider>();
        tempHealthBar.value = 1f;
        // Resets the bar to full value and fully transparent each time it comes from the pool.
        tempHealthBar.alpha = 0f;

        Transform healthBarTrans = enemyHealthBar.transform;
        healthBarTrans.parent = enemyHealthBarRootTrans;
        healthBarTrans.localScale = Vector3.one;
        healthBarTrans.localPosition = healthBarTrans.localPosition;

        UIFollowTarget followTarget = enemyHealthBar.GetComponent<UIFollowTarget>();
        followTarget.uiCamera = this.uiCamera;
        followTarget.gameCamera = inGameCamera;
        // The bar tracks the HitBox child, so every enemy prefab needs a child with that name.
        followTarget.target = enemy.transform.FindChild(HIT_BOX).transform;

        EnemyMatchUI eui;
        eui = new EnemyMatchUI();
        eui.enemyID = enemy.transform.GetInstanceID();
        eui.healthBar = tempHealthBar;
        eui.enemyTrans = enemy.transform;
        eui.enemy = enemy.GetComponent<Enemy>();

        enemyMatchUI.Add(eui);

        Orderer.EnemyOrder eo;
        eo = new Orderer.EnemyOrder();
        eo.enemyID = enemy.transform.GetInstanceID();
        eo.enemyTrans = enemy.transform;
        eo.sprite = enemy.GetComponent<Enemy>().sprite;
        enemyOrderList.Add(eo);

    }

    /// <summary>
    /// Orders by world y in ascending order, so Sort puts the lowest enemy first.
    /// </summary>
    public int compare(EnemyMatchUI x, EnemyMatchUI y) {
        if (x.enemyTrans.position.y > y.enemyTrans.position.y) {
            return 1;
        } else if (x.enemyTrans.position.y < y.enemyTrans.position.y) {
            return -1;
        }
        return 0;
    }

    public void sortByCrystalDistance() {
        enemyMatchUI.Sort(compare);
    }

}
