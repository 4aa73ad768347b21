/*
 * Trigger that switches any entering object with either configured tag into its attack state
 * through its Enemy component.
 */
using UnityEngine;

public class MagicianMoveEnd : MonoBehaviour {
	public string tagMagician;
	public string tagHealer;

	void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag(tagMagician) || other.CompareTag(tagHealer)) {
			other.GetComponent<Enemy>().changeStateToAttack();
		}
	}
}
