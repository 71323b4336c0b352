/*
 * Copies the color manager's sprite color onto the image every frame, stopping five seconds after
 * the game starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UpdateButtonColor : MonoBehaviorHelper
{
	public Image image;

	private void OnEnable()
	{
		StartCoroutine(ChangeColor());
	}

	private void Start()
	{
		gameManager.OnStarted += OnStarted;
	}

	private IEnumerator ChangeColor()
	{
		while (true)
		{
			Color32 color = colorManager.sprite.color;
			image.color = color;
			yield return 0;
		}
	}

	private void OnStarted()
	{
		StartCoroutine(StopCoroutineWithDelay());
	}

	private IEnumerator StopCoroutineWithDelay()
	{
		yield return new WaitForSeconds(5f);
		// This also ends the color loop, which OnEnable restarts next time the object is enabled.
		StopAllCoroutines();
	}
}
