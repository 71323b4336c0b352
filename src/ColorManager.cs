using UnityEngine;

/// <summary>
/// Holds the sprite whose colour is the theme colour.
/// </summary>
public class ColorManager : MonoBehaviour
{
	public SpriteRenderer sprite;
}
