/*
 * Offers a resize call that takes an enemy collider; its body does nothing.
 */
using UnityEngine;

public class PerspectiveResizer : MonoBehaviour {
	
	public void resize(Collider2D enemy){
	}
}
