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
		float num = Camera.main.aspect * orthographicSize;
		float x = Camera.main.ViewportToWorldPoint(new Vector2(0f, 0.5f)).x;
		// Sits half its own width beyond the left screen edge, so its inner side touches the edge.
		left.position = new Vector3(x - left.GetComponent<SpriteRenderer>().bounds.size.x / 2f, left.position.y);
		right.position = new Vector3(0f - x + left.GetComponent<SpriteRenderer>().bounds.size.x / 2f, left.position.y);
		// Margin is 15% of the shorter half-extent; half-height 5 at aspect 0.5 gives 0.375.
		float num2 = Mathf.Min(num * 0.15f, orthographicSize * 0.15f);
		bestText.position = new Vector2(num - num2, orthographicSize - num2 + base.transform.position.y);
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
		Vector3 position = base.transform.position;
		// Only y follows; x stays fixed.
		position.y = player.transform.position.y + offset;
		base.transform.position = position;
	}
}
