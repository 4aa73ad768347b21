/*
 * Draws two vertical beams each frame while enabled: Update calls fire for a red and a black line
 * from fixed start points. A coroutine started in OnEnable grows the shared lineWidth up to
 * maxLineWidth, holds for two seconds, then shrinks it. Disabling clears isFire so Update stops
 * drawing.
 */
using UnityEngine;
using System.Collections;

public class DragonSlaveEffect : MonoBehaviour {
	public GameObject[] beamLineRendererPrefab;
	public GameObject[] beamStartPrefab;
	public GameObject[] beamEndPrefab;
	public float beamEndOffset = 1f;
	public float textureScrollSpeed = 8f;
	public float textureLengthScale = 3f;
	public float maxLineWidth = 5f;
	public UnityEngine.UI.Slider endOffSetSlider;
	public UnityEngine.UI.Slider scrollSpeedSlider;
	public GameObject beamRedStart;
	public GameObject beamRedEnd;
	public GameObject beamRed;
	public LineRenderer lineRed;
	public GameObject beamBlackStart;
	public GameObject beamBlackEnd;
	public GameObject beamBlack;
	public LineRenderer lineBlack;

	private Transform thisTrans;
	 WaitForSeconds wait = new WaitForSeconds(0.03f);
	 WaitForSeconds waitNextAnim = new WaitForSeconds(2f);

	bool isFire;
	float lineWidth;

	void Awake () {
		if(endOffSetSlider)
			endOffSetSlider.value = beamEndOffset;
		
		if(scrollSpeedSlider)
			scrollSpeedSlider.value = textureScrollSpeed;
		
		thisTrans = transform;

	
	}

	void OnEnable () {
		isFire = true;
		StartCoroutine(scaleUpAndDownWidth());
	}

	void OnDisable() {
		isFire = false;
	}

	void fire(LineRenderer line, GameObject beamStart, GameObject beamEnd, Vector3 start) { 
		Vector3 dir = Vector3.up;

		line.SetVertexCount(2);
		line.SetPosition (0, start);
		beamStart.transform.position = start;

		Vector3 end = Vector3.zero;
		RaycastHit hit;
		// A 3D raycast upward; on a hit the end is pulled back by beamEndOffset, otherwise the
		// beam reaches 400 units up.
		if(Physics.Raycast (start, dir, out hit)) {
			end = hit.point - (dir.normalized * beamEndOffset);
		} else {
			end = start + dir * 400f;
		}
		beamEnd.transform.position = end;
		line.SetPosition (1, end);
		
		beamStart.transform.LookAt (beamEnd.transform.position);
		beamEnd.transform.LookAt (beamStart.transform.position);
		
		float dist = Vector3.Distance(start, end); 
		
		// Tiling grows with beam length so the texture keeps its scale, e.g. 12 units at a length
		// scale of 3 tiles four times; sharedMaterial changes reach every renderer using that
		// material.
		line.sharedMaterial.mainTextureScale = new Vector2(dist / textureLengthScale, 1); 
		line.sharedMaterial.mainTextureOffset -= new Vector2(Time.deltaTime * textureScrollSpeed, 0);
		line.SetWidth(lineWidth, lineWidth);
	}

	void Update () {
		if(isFire) {
			fire (lineRed, beamRedStart, beamRedEnd, new Vector3(0,-1.75f,1.26f));
			fire (lineBlack, beamBlackStart, beamBlackEnd, new Vector3(0,-1.75f,0.78f));			
		}
	}

	IEnumerator scaleUpAndDownWidth() {
		// Steps 0.2 every 0.03 s while at or below the cap, so it can stop one step past
		// maxLineWidth; the shrink loop likewise may end just below zero.
		while(lineWidth <= maxLineWidth) {
			lineWidth += 0.2f;
			yield return wait;
		}
		yield return waitNextAnim;
		while(lineWidth >= 0) {
			lineWidth -= 0.4f;
			yield return wait;
		}
	}
}
