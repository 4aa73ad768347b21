using UnityEngine;

/// <summary>
/// Replays its particle objects, each at a random offset within range around this object.
/// </summary>
public class RandomParticleMaker : MonoBehaviour
{
	public GameObject[] particles;
	public float range = 1f;

	public void draw()
	{
		Vector3 center = transform.position;
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].transform.position = center + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0f);
			particles[i].SetActive(false);
			particles[i].SetActive(true);
		}
	}
}
