/*
 * Base component keeping an active flag in step with its GameObject, with overridable hide, show
 * and offset positioning.
 */
using UnityEngine;

public class ObjBase : MonoBehaviour {

    public bool IsObjActive { get; set; }

	public bool m_canTouch;
	public Vector3 m_posOffset = Vector3.zero;
	public int m_levelToShow = 1;

	public virtual void Awake()
	{
	}

	// Use this for initialization
	public virtual void Start () 
	{
		// Checks activeSelf, so an inactive parent still counts as active here.
		if(this.gameObject.activeSelf)
			IsObjActive = true;
		else 
			IsObjActive = false;
	}

	public virtual bool CanTouch()
	{
		return m_canTouch;
	}

	public virtual void DisableObj()
	{
		IsObjActive = false;
		this.gameObject.SetActive(false); 
	}
	
	public virtual void EnableObj() 
	{
		if(!Game.Instance) return;
	
		// Stays hidden until the current level reaches m_levelToShow; with the default of 1, level
		// 0 keeps it hidden.
		if(Game.Instance.m_level < m_levelToShow)
			return;
		
		this.gameObject.SetActive(true);
		IsObjActive = true;
	}

	public virtual void SetPosition(Vector3 a_pos)
	{
		transform.position = a_pos + m_posOffset ;
	}
	 
}
