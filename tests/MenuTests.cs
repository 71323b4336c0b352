/*
 * Drives the in-game menu on a fresh scene: the HUD labels, the results panel after a game over,
 * keeping the best run, retry reloading the level, the notice buttons and the cube buttons.
 * Buttons are pressed through onClick.Invoke, and Run lets fades and waits finish before each
 * check.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void TheHudWritesStarsDistanceAndTheBest()
	{
		m_menu.UpdateScore(7);
		m_menu.UpdateDistance(3);
		// Stars and distance are set directly, while the best comes from PlayRun moving the player
		// 12 along z.
		PlayRun(12f);
		m_menu.UpdateStats();
		Assert.Equal(("7", "3", "12"), (m_menu.m_labelStars.text, m_menu.m_labelDistance.text, m_menu.m_labelBestScore.text));
	}

	[Fact]
	public void GameOverShowsTheRunsDistanceOnTheResultsAfterOneWait()
	{
		PlayRun(12f);
		Assert.Equal("12", m_menu.m_labelScore.text);
		Run(0.5f);
		Game.Instance.GameOver();
		// The results panel is still inactive when GameOver returns and shows only after 0.6 s (36
		// frames) more.
		Assert.False(m_menu.m_uIPanelResults.gameObject.activeSelf);

		Run(0.6f);
		Assert.True(m_menu.m_uIPanelResults.IsShowing);
		m_menu.m_uIPanelResults.Hide();
		Run(1f);
		Assert.False(m_menu.m_uIPanelResults.IsShowing);
	}

	[Fact]
	public void OnlyALongerRunReplacesTheBest()
	{
		PlayRun(12f);
		PlayRun(5f);
		// A shorter run of 5 leaves the best at 12, and a run of 20 replaces it.
		Assert.Equal(12, Game.Instance.GetBestScore());
		PlayRun(20f);
		Assert.Equal(20, Game.Instance.GetBestScore());
	}

	[Fact]
	public void RetryReloadsTheLevelKeepingTheOneSoundManager()
	{
		SoundManager sound = SoundManager.Instance;
		PlayRun(9f);
		m_menu.m_uIBtnRetry.onClick.Invoke();
		Engine.Frame(FrameTime);
		// A destroyed Unity object converts to false, so the old menu is gone after the reload
		// frame.
		Assert.False(m_menu);
		Assert.True(UIInGameMenu.Instance);
		// Only one SoundManager exists after the reload, and it is the same object as before.
		Assert.Equal(new[] { sound }, Object.FindObjectsOfType<SoundManager>());
		Assert.Same(sound, SoundManager.Instance);
		Assert.Equal("9", UIInGameMenu.Instance.m_labelBestScore.text);
	}

	[Fact]
	public void HighScoresUpgradeAndRateShowTheirNoticesAndRateOpensItsUrl()
	{
		Text body = UINotificationWindow.Instance.m_labelBody;
		m_menu.m_uIBtnHighScores.onClick.Invoke();
		Assert.Equal("Show a custom high scores UI", body.text);
		// Each notice gets 3.1 s to finish before the next press, since a busy window drops
		// messages that are not queued.
		Run(3.1f);
		m_menu.m_uIBtnUpgrade.onClick.Invoke();
		Assert.Equal("Show a custom upgrade menu", body.text);
		Run(3.1f);
		m_menu.m_uIBtnRateApp.onClick.Invoke();
		Assert.Equal("Link your app to the app store for ratings", body.text);
		// No store platform is defined here, so the PC link opens.
		Assert.Equal(m_menu.m_urlPC, Application.openedURL);

		string opened = m_menu.m_urlPC;
		m_menu.m_urlPC = string.Empty;
		m_menu.m_uIBtnRateApp.onClick.Invoke();
		// Application.openedURL still holds the earlier link, so pressing with an empty PC link
		// opens nothing new.
		Assert.Equal(opened, Application.openedURL);
	}

	[Fact]
	public void BothBackButtonsReturnToTheResults()
	{
		foreach ((UIInGameMenu.GamePanels panel, Button back) in new[] {
			(UIInGameMenu.GamePanels.HIGH_SCORES_MENU, m_menu.m_uIBtnHighScoresBack),
			(UIInGameMenu.GamePanels.STORE_MENU, m_menu.m_uIBtnUpgradeBack) })
		{
			m_menu.SwitchPanels(panel);
			// The second of waiting lets the panel switch and its fades complete before the
			// results panel is checked.
			Run(1f);
			Assert.False(m_menu.m_uIPanelResults.gameObject.activeSelf);
			back.onClick.Invoke();
			Run(1f);
			Assert.True(m_menu.m_uIPanelResults.IsShowing);
			Assert.False(m_menu.m_uIPanelHighScores.gameObject.activeSelf || m_menu.m_uIPanelStore.gameObject.activeSelf);
		}
	}

	[Fact]
	public void CubeButtonsStoreTheirStatAndTakeTheHighlightWhichARetryKeeps()
	{
		foreach ((Button button, Player.PlayerStat stat) in new[] {
			(m_menu.m_uIBtnCubeRed, Player.PlayerStat.FAST), (m_menu.m_uIBtnCubePurple, Player.PlayerStat.ROTA),
			(m_menu.m_uIBtnCubeGreen, Player.PlayerStat.MAGI), (m_menu.m_uIBtnCubeBlack, Player.PlayerStat.BLAK),
			(m_menu.m_uIBtnCubeBlue, Player.PlayerStat.BLUE) })
		{
			button.onClick.Invoke();
			Assert.Equal(stat, Game.Instance.GetPlayerStat());
			// The highlight is expected to move onto the position of the button just pressed.
			Assert.Equal(button.transform.position, m_menu.m_uICubeBtnBG.transform.position);
		}

		m_menu.m_uIBtnCubePurple.onClick.Invoke();
		m_menu.m_uIBtnRetry.onClick.Invoke();
		Engine.Frame(FrameTime);
		UIInGameMenu menu = UIInGameMenu.Instance;
		// After the retry the new menu's highlight sits on purple, so the chosen stat survives the
		// reload.
		Assert.Equal(menu.m_uIBtnCubePurple.transform.position, menu.m_uICubeBtnBG.transform.position);
	}
}
