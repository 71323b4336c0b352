using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean world, with the example's scene loaded and its first frame run.
/// </summary>
public abstract class SceneTest
{
	protected const float FrameTime = 1f / 60f;
	protected readonly UIInGameMenu m_menu;

	protected SceneTest()
	{
		Engine.Reset();
		GameScene.Load();
		Engine.Frame(FrameTime);
		m_menu = UIInGameMenu.Instance;
	}

	protected static void Run(float a_seconds)
	{
		for (int i = 0; i < (int)System.Math.Round(a_seconds / FrameTime); i++)
			Engine.Frame(FrameTime);
	}

	/// <summary>
	/// The tap, a_units of running along z, and the crash.
	/// </summary>
	protected static void PlayRun(float a_units)
	{
		Game.Instance.StartGame();
		Player.Instance.transform.position += new Vector3(0f, 0f, a_units);
		Engine.Frame(FrameTime);
		Game.Instance.GameOver();
	}

	protected static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}
}
