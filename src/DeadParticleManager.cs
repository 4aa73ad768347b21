using UnityEngine;

using EZObjectPools;

/// <summary>
/// Shows a dead enemy's soul particle from the shared pool and credits its souls to the result.
/// </summary>
public class DeadParticleManager : MonoBehaviour
{
	public static DeadParticleManager instance { get; set; }

	private EZObjectPool deadParticlePool;
	private ResultCollector resultCollector;

	void Awake ()
	{
		if (instance == null) {
			instance = GetComponent<DeadParticleManager> ();
		}
	}

	void Start ()
	{
		deadParticlePool = GameObject.FindGameObjectWithTag("PoolManager").GetComponent<PoolManager>().deadParticlePool;
		resultCollector = GameObject.FindGameObjectWithTag("ResultCollector").GetComponent<ResultCollector>();
	}

	public void drawParticle(Vector3 position, int soul)
	{
		GameObject particle;
		deadParticlePool.TryGetNextObject(position, Quaternion.identity, out particle);
		resultCollector.earnScore("soul", soul);
	}
}
