/*
 * Treats a level chunk as a unit that switches its nested spawn containers and ObjBase objects on
 * and off together. Awake walks the whole hierarchy once and records every one of them. Each frame
 * the chunk disables itself once the player has moved more than m_unloadDistance past it along z.
 * EnableObj reverses DisableObj, and the editor gizmos show the chunk's distance settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stage : MonoBehaviour {

    public enum ObjBaseTypes
	{
		CHARACTER_1,
		STAR,
	}
	
	public Vector3 m_posOffset = Vector3.zero;
	
	public bool IsObjActive
	{ get; set; }
	
	//how far it waits to remove before it goes far away
	public float m_minWaitDistIn = 6.0f;
	public float m_minWaitDistOut = 6.0f;		//how far it waits to remove after it is far away
	public float m_unloadDistance = 10.0f;
	
	private List<StageSpawnContainer> m_stageSpawnContainers = new List<StageSpawnContainer>();
	private List<ObjBase> m_childObjs = new List<ObjBase>();
	
	// Use this for initialization
	public virtual void Awake () 
	{
		FindChildObjects( gameObject );
        FindStageSpawnContainers(gameObject);
    }
	public virtual void Start()
	{
		if( gameObject.activeSelf )
		{
			IsObjActive = true;
		}
		else
		{
			IsObjActive = false;
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if( !Player.Instance )
			return;
	
		// Stage at z 20 with distance 10: a player at z 31 gives 11 > 10 and unloads it. Once
		// inactive, Update stops running until EnableObj is called.
		if( (Player.Instance.transform.position - transform.position).z > m_unloadDistance )
		{
			DisableObj();
		}
	}
	public virtual void DisableObj()
	{
        for(int i = 0; i < m_stageSpawnContainers.Count; i++)
        {
            m_stageSpawnContainers[i].Unload();
        }

		// Containers unload first, then children are disabled, and the GameObject goes inactive
		// last.
		for( int i = 0; i < m_childObjs.Count; ++i )
		{
			m_childObjs[i].DisableObj();
		}
		
		IsObjActive = false;
		gameObject.SetActive( false );
	}
	public virtual void EnableObj()
	{
		// The GameObject is made active before its containers load and its children are enabled.
		gameObject.SetActive( true );
		IsObjActive = true;
		
        for(int i = 0; i < m_stageSpawnContainers.Count; i++)
        {
            m_stageSpawnContainers[i].Load();
        }

        for ( int i = 0; i < m_childObjs.Count; ++i )
		{
			m_childObjs[i].EnableObj();
		}
	}
	public virtual void SetPosition( Vector3 a_pos )
	{
		// An a_pos at z 50 with offset z 2 places the stage at z 52.
		transform.position = a_pos + m_posOffset;
	}
	/// <summary>
	/// A depth-first search that includes a_obj itself and inactive children. Only objects present
	/// when Awake runs are recorded.
	/// </summary>
	public void FindChildObjects( GameObject a_obj )
	{
		if( a_obj.GetComponent<ObjBase>() )
		{
			m_childObjs.Add( a_obj.GetComponent<ObjBase>() );
		}
		
		for( int i = 0, imax = a_obj.transform.childCount; i < imax; ++i )
		{
			FindChildObjects( a_obj.transform.GetChild(i).gameObject );
		}
	}
    public void FindStageSpawnContainers(GameObject a_obj)
    {
        if (a_obj.GetComponent<StageSpawnContainer>())
        {
            m_stageSpawnContainers.Add(a_obj.GetComponent<StageSpawnContainer>());
        }

        for (int i = 0, imax = a_obj.transform.childCount; i < imax; ++i)
        {
            FindStageSpawnContainers(a_obj.transform.GetChild(i).gameObject);
        }
    }

    void OnDrawGizmosSelected()
	{
		//left line
		Vector3 leftLine = transform.position;
		leftLine.z -= m_minWaitDistIn;
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine( transform.position, leftLine );
		
		//right line
		Vector3 rightLine = transform.position;
		rightLine.z += m_minWaitDistOut;
		Gizmos.color = Color.red;
		Gizmos.DrawLine( transform.position, rightLine );
		
		
		//THIS IS THE LINE WHICH MARKS DESPAWNING OF FLOORS!
		//far over
		Vector3 farLine = transform.position;
		// Subtracting x + 1 from x always leaves x at -1, so the green unload line is drawn at x
		// -1, from the stage's z back by m_unloadDistance.
		farLine.x -= farLine.x + 1.0f;
		farLine.z -= m_unloadDistance;
		
		Vector3 middle = transform.position;
		middle.x -= middle.x + 1.0f;
		
		Gizmos.color = Color.green;
		Gizmos.DrawLine( middle, farLine );
    }
}
