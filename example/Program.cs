using System;
using UnityEngine;

/// <summary>
/// The start. It does the engine's part only: loads the game's scene and runs one run in frames of
/// 1/60 s, then prints what the scene shows.
/// </summary>
public static class Program
{
	const float FrameTime = 1f / 60f;

	public static void Main()
	{
		GameScene.Load();
		Engine.Frame(FrameTime);

		// The tap, then three seconds of running at 5 units a second, as the player's physics body would.
		Game.Instance.StartGame();
		Transform player = Player.Instance.transform;
		for (int frame = 0; frame < 180; frame++)
		{
			player.position = new Vector3(0f, 0f, 5f * (frame + 1) * FrameTime);
			Engine.Frame(FrameTime);
		}

		// The crash, then frames until the results panel has faded in.
		Game.Instance.GameOver();
		UIInGameMenu menu = UIInGameMenu.Instance;
		for (int frame = 0; frame < 600 && menu.m_uIPanelResults.m_canvasGroup.alpha < 1f; frame++)
			Engine.Frame(FrameTime);

		Console.WriteLine("HUD: stars '{0}', distance '{1}', best '{2}'", menu.m_labelStars.text, menu.m_labelDistance.text, menu.m_labelBestScore.text);
		Console.WriteLine("Results: score '{0}'", menu.m_labelScore.text);
		foreach (UIPanelBase panel in new[] { menu.m_uIPanelHUD, menu.m_uIPanelResults, menu.m_uIPanelHighScores, menu.m_uIPanelStore, UINotificationWindow.Instance })
			Console.WriteLine("{0}: {1}", panel.gameObject.name, panel.gameObject.activeSelf && panel.IsShowing ? "showing" : "hidden");
	}
}
