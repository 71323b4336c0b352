/*
 * Checks the main camera manager on a fresh scene: where its walls and best-score text sit, how
 * its height follows the player across a game over and a new start, and how the button copies the
 * theme colour.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
	readonly MainCameraManager m_camera;

	public CameraTests()
	{
		m_camera = Find<MainCameraManager>();
	}

	[Fact]
	public void WallsSitJustOutsideTheScreenAndTheBestTextAtItsTopRight()
	{
		// Size 5 at aspect 0.5: the screen's edges at x = -2.5 and 2.5, walls 1 wide, margin 0.375.
		Assert.Equal(-3f, m_camera.left.localPosition.x, 4);
		Assert.Equal(3f, m_camera.right.localPosition.x, 4);
		Assert.Equal(2.125f, m_camera.bestText.localPosition.x, 4);
		Assert.Equal(4.625f, m_camera.bestText.localPosition.y, 4);
	}

	[Fact]
	public void TheCameraFollowsThePlayersHeightUntilTheRunEndsAndAgainWhenOneStarts()
	{
		Transform player = Player.Instance.transform;
		player.position = new Vector3(0f, 3f, 0f);
		Engine.Frame(FrameTime);
		// With the player at y 3 the camera sits at 5, so it is expected to keep 2 above the
		// player.
		Assert.Equal(5f, m_camera.transform.position.y);

		Game.Instance.GameOver();
		player.position = new Vector3(0f, 6f, 0f);
		Engine.Frame(FrameTime);
		// After GameOver the camera keeps 5, though the player has moved up to 6.
		Assert.Equal(5f, m_camera.transform.position.y);

		Game.Instance.StartGame();
		Engine.Frame(FrameTime);
		// One frame after StartGame it has caught up: 6 plus 2 gives 8.
		Assert.Equal(8f, m_camera.transform.position.y);
	}

	[Fact]
	public void TheButtonCopiesTheThemeColourUntilFiveSecondsIntoTheRunAndAgainOnceReEnabled()
	{
		UpdateButtonColor button = Find<UpdateButtonColor>();
		SpriteRenderer theme = Find<ColorManager>().sprite;
		theme.color = Color.red;
		Engine.Frame(FrameTime);
		Assert.Equal(Color.red, button.image.color);

		Game.Instance.StartGame();
		// 5.1 s is 306 frames of 1/60 s, just past the five-second mark.
		Run(5.1f);
		theme.color = Color.green;
		Engine.Frame(FrameTime);
		Assert.Equal(Color.red, button.image.color);

		button.gameObject.SetActive(false);
		button.gameObject.SetActive(true);
		// No frame runs after re-enabling, so the copy is expected to happen as the object is
		// enabled.
		Assert.Equal(Color.green, button.image.color);
	}
}
