using UnityEngine;

/// <summary>
/// Base for scripts that use the scene's game manager and theme colour.
/// </summary>
public class MonoBehaviorHelper : MonoBehaviour
{
	protected Game gameManager
	{
		get { return Game.Instance; }
	}

	protected ColorManager colorManager
	{
		get { return FindObjectOfType<ColorManager>(); }
	}
}
