/*
 * Deactivates every object in the enemy pools, the thumb pool and the dead-particle pool when
 * resetPool is called. It leaves the objects in their pools rather than destroying them.
 */
using UnityEngine;

using EZObjectPools;

public class PoolManager : MonoBehaviour {

	public EZObjectPool[] enemyPools;
	public EZObjectPool thumbPool;
	public EZObjectPool deadParticlePool;
	
	public void resetPool(){
		for(int i = 0 ; i < enemyPools.Length; i++){
			for(int j = 0 ; j < enemyPools[i].ObjectList.Count ; j++){
				enemyPools[i].ObjectList[j].SetActive(false);
			}
		}
		for(int i = 0 ; i < thumbPool.ObjectList.Count ; i++){
			thumbPool.ObjectList[i].SetActive(false);
		}
		for(int i = 0 ; i < deadParticlePool.ObjectList.Count ; i++){
			deadParticlePool.ObjectList[i].SetActive(false);
		}
	}
	
}
