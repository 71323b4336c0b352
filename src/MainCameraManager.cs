/*
 * Places the left and right transforms just outside the camera's side edges and pins the best text
 * near the top-right corner. It then moves the camera vertically to follow the player each frame.
 * The game manager's started and finished events switch this following on and off.
 */
using UnityEngine;

public class MainCameraManager : MonoBehaviorHelper
{
	public Transform player;

	public Transform left;

	public Transform right;

	public Transform bestText;

	public float offset = 2f;

	private bool stopFollow;

	// Use this for initialization
	private void Start()
	{
		stopFollow = false;
		float orthographicSize = Camera.main.orthographicSize;
		float halfWidth = Camera.main.aspect * orthographicSize;
		float leftEdgeX = Camera.main.ViewportToWorldPoint(new Vector2(0f, 0.5f)).x;
		left.position = new Vector3(leftEdgeX - left.GetComponent<SpriteRenderer>().bounds.size.x / 2f, left.position.y);
		// Mirrors left's position about x = 0, using left's sprite width for both sides.
		right.position = new Vector3(-leftEdgeX + left.GetComponent<SpriteRenderer>().bounds.size.x / 2f, left.position.y);
		// Uses 15% of the smaller half-extent; for example, halfWidth 3 and size 5 give 0.45.
		float margin = Mathf.Min(halfWidth * 0.15f, orthographicSize * 0.15f);
		bestText.position = new Vector2(halfWidth - margin, orthographicSize - margin + transform.position.y);
		gameManager.OnStarted += OnStarted;
		gameManager.OnFinished += OnFinished;
	}

	private void OnStarted()
	{
		stopFollow = false;
	}

	private void OnFinished()
	{
		stopFollow = true;
	}

	// LateUpdate is called once per frame
	private void LateUpdate()
	{
		if (stopFollow)
			return;
		UpdatePos();
	}

	private void UpdatePos()
	{
		Vector3 position = transform.position;
		// Only y changes, so the camera's x and z stay fixed.
		position.y = player.transform.position.y + offset;
		transform.position = position;
	}
}
