/*
 * Applies the configured sorting layer and order to the particle system's renderer once at Start,
 * then disables the component.
 */
using UnityEngine;

public class FixParticleOrder : MonoBehaviour {

	public string sortingLayerName;
	public int sortingOrder;

	void Start () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingOrder;

		enabled = false;
	}
}
