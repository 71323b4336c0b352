using UnityEngine;

public class Player : MonoBehaviour
{
	public static Player Instance { get; private set; }

	/// <summary>
	/// The cube chosen in the menu's picker.
	/// </summary>
	public enum PlayerStat
	{
		BLUE,
		FAST,
		ROTA,
		MAGI,
		BLAK,
	}

	void Awake()
	{
		Instance = this;
	}
}
