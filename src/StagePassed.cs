using UnityEngine;

public class StagePassed : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
		//setting this container to where the character would go past
		Vector3 scale = transform.localScale;
		// Thins the marker to 0.06 in z and moves it back 0.25 locally. The renderer is hidden, so
		// the marker is never visible.
		scale.z = 0.06f;
		transform.localScale = scale;
		
		Vector3 pos = transform.localPosition;
		pos.z -= 0.25f;
		transform.localPosition = pos;
		
		if( GetComponent<Renderer>() )
		{
			GetComponent<Renderer>().enabled = false;
		}
	}
}
