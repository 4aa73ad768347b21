/*
 * Serializable settings for one timed effect: its object, duration, position, rotation, scale,
 * sorting layer and order, plus foldout flags for an inspector.
 */
using UnityEngine;

[System.Serializable]
public class EffectData {
	public float m_fTimeSec;								//持续时间
	public GameObject m_goEffect;							//特效游戏对象

	public bool m_bFoldoutOpen = true;						//文件夹开
	public bool m_bTransformFoldout = true;					//Transform文件夹开
	public Vector3 m_goPos = new Vector3(0, 0, 0);			//特效位置
	public Vector3 m_goRotation = new Vector3(0, 0, 0);		//特效旋转
	public Vector3 m_goScale = new Vector3(1, 1, 1);		//特效缩放

	public bool m_bSortingFoldout = true;					//渲染层级文件夹开
	public int m_SortingLayerID;							//渲染的层ID
	public int m_SortingOrder;								//渲染层级
}
