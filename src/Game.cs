using UnityEngine;

/// <summary>
/// The game manager: starts and ends the run, measures its distance and keeps the best score and the
/// chosen cube in PlayerPrefs, so that both outlive the retry's reload.
/// </summary>
public class Game : MonoBehaviour
{
	public static Game Instance { get; private set; }

	public int m_level = 1;

	public event System.Action OnStarted;
	public event System.Action OnFinished;

	private float m_startZ;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The tap that starts the run.
	/// </summary>
	public void StartGame()
	{
		m_startZ = Player.Instance.transform.position.z;
		if (OnStarted != null)
			OnStarted();
	}

	/// <summary>
	/// The end of the run: keeps the distance when it beats the best, then shows the results.
	/// </summary>
	public void GameOver()
	{
		int distance = GetDistanceRan();
		if (distance > GetBestScore())
			PlayerPrefs.SetInt("best_score", distance);
		if (OnFinished != null)
			OnFinished();
		UIInGameMenu.Instance.ShowResults();
	}

	/// <summary>
	/// Whole units the player has moved along z since StartGame.
	/// </summary>
	public int GetDistanceRan()
	{
		return (int)(Player.Instance.transform.position.z - m_startZ);
	}

	public int GetBestScore()
	{
		return PlayerPrefs.GetInt("best_score", 0);
	}

	public Player.PlayerStat GetPlayerStat()
	{
		return (Player.PlayerStat)PlayerPrefs.GetInt("player_stat", 0);
	}

	public void SetPlayerStat(Player.PlayerStat a_stat)
	{
		PlayerPrefs.SetInt("player_stat", (int)a_stat);
	}
}
