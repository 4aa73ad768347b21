/*
 * Each frame after updates, also in the editor, turns this object to face m_TargetOffset.
 */
using UnityEngine;

[ExecuteInEditMode]											//脚本在编辑模式下执行代码
public class CameraTarget : MonoBehaviour {
	public Transform m_TargetOffset;						//目标偏移对象

	void LateUpdate ()
	{
		transform.LookAt(m_TargetOffset);					//相机朝向偏移对象
	}
}
