/*
 * Builds the game's level in code. Load registers Build under the level name and has the engine
 * load it. The engine raises its loading counter while Build runs, so no component added here
 * wakes until Build returns and every field is already wired. After that, the new objects wake in
 * the order they were created. The helpers below create each object, place it under its parent and
 * attach the one component the caller asks for.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code in place of a Unity scene file: the objects it holds, with their
/// fields wired as the inspector would. Clips and sprites are blank placeholders.
/// </summary>
public static class GameScene
{
	public const string Name = "Game";

	/// <summary>
	/// Registers the scene with the engine stand-in and loads it.
	/// </summary>
	public static void Load()
	{
		// Registering has to come first, because LoadLevel looks the builder up by name, and
		// registering again only replaces it.
		Engine.RegisterLevel(Name, Build);
		// Before it calls Build, this removes every root object not marked by DontDestroyOnLoad,
		// so each load starts from the scene's own objects.
		Application.LoadLevel(Name);
	}

	/// <summary>
	/// The parent setter keeps the world position, which is zero for a new object. Resetting
	/// localPosition afterwards puts the child on its parent: under a parent at (0, 0, 20), the
	/// child ends at (0, 0, 20).
	/// </summary>
	static T Add<T>(string a_name, Transform a_parent = null) where T : Component, new()
	{
		GameObject obj = new GameObject(a_name);
		obj.transform.parent = a_parent;
		obj.transform.localPosition = Vector3.zero;
		return obj.AddComponent<T>();
	}

	static AudioClip Clip(string a_name, float a_seconds)
	{
		// The clip's length is its samples divided by the frequency. For example, 0.2 s gives 8820
		// samples, and 8820 / 44100 is a length of 0.2 s.
		return AudioClip.Create(a_name, (int)(a_seconds * 44100), 2, 44100, false);
	}

	static Button MakeButton(string a_name, Transform a_parent, float a_x = 0f)
	{
		Button button = Add<Button>(a_name, a_parent);
		// The button's image is the Image on its own object, so the button and the image always
		// share one GameObject.
		button.image = button.gameObject.AddComponent<Image>();
		// This sets the world position, not the local one. The button sits at x = a_x and y = -3
		// wherever its parent is.
		button.transform.position = new Vector3(a_x, -3f);
		return button;
	}

	static T MakePanel<T>(string a_name, Transform a_parent, bool a_startEnabled) where T : UIPanelBase, new()
	{
		T panel = Add<T>(a_name, a_parent);
		// Each panel gets its own CanvasGroup. Program reads the results panel's alpha from it to
		// tell when that panel has faded in.
		panel.m_canvasGroup = panel.gameObject.AddComponent<CanvasGroup>();
		panel.m_startEnabled = a_startEnabled;
		panel.m_fadeOutSpeed = 0.5f;
		return panel;
	}

	public static void Build()
	{
		SoundManager sound = Add<SoundManager>("SoundManager");
		sound.m_music = new[] { Clip("Music1", 90f), Clip("Music2", 90f), Clip("Music3", 90f) };
		sound.m_sFXBtn = Clip("Button", 0.2f);
		sound.m_sFXCollision = Clip("Collision", 0.5f);
		sound.m_sFXStarCollected = Clip("Star", 0.3f);
		sound.m_sFXHighScore = Clip("HighScore", 1f);

		// Waking follows the order of creation. Game and Player therefore set their Instance in
		// Awake before any object created after them wakes.
		Add<Game>("Game");
		Player player = Add<Player>("Player");

		ColorManager colors = Add<ColorManager>("ColorManager");
		colors.sprite = colors.gameObject.AddComponent<SpriteRenderer>();
		colors.sprite.color = new Color(0.2f, 0.6f, 1f);

		Camera camera = Add<Camera>("Main Camera");
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		// An orthographic size of 5 with an aspect of 0.5 gives a view 5 units wide and 10 tall.
		// Viewport (1, 0.5) maps to x = 2.5 at the camera's height.
		camera.aspect = 0.5f;
		camera.transform.position = new Vector3(0f, 0f, -10f);
		MainCameraManager follow = camera.gameObject.AddComponent<MainCameraManager>();
		follow.player = player.transform;
		follow.left = Add<SpriteRenderer>("LeftWall", camera.transform).transform;
		follow.right = Add<SpriteRenderer>("RightWall", camera.transform).transform;
		// As children of the camera, the walls move with it. Their 1 by 20 scale is also their
		// sprite bounds.
		follow.left.localScale = follow.right.localScale = new Vector3(1f, 20f, 1f);
		follow.bestText = Add<Text>("BestText", camera.transform).transform;

		// The UI
		UIInGameMenu menu = Add<UIInGameMenu>("UI");
		Transform ui = menu.transform;
		menu.m_uIPanelHUD = MakePanel<UIPanelBase>("HUD", ui, true);
		Transform hud = menu.m_uIPanelHUD.transform;
		menu.m_labelStars = Add<Text>("Stars", hud);
		menu.m_labelDistance = Add<Text>("Distance", hud);
		menu.m_labelBestScore = Add<Text>("BestScore", hud);
		menu.m_uIBtnSound = MakeButton("Sound", hud);
		menu.m_uIBtnSoundOnSprite = new Sprite { name = "SoundOn" };
		menu.m_uIBtnSoundOffSprite = new Sprite { name = "SoundOff" };

		menu.m_uIPanelResults = MakePanel<UIPanelBase>("Results", ui, false);
		Transform results = menu.m_uIPanelResults.transform;
		menu.m_scoreContainer = new GameObject("ScoreContainer");
		menu.m_scoreContainer.transform.parent = results;
		menu.m_labelScore = Add<Text>("Score", menu.m_scoreContainer.transform);
		menu.m_uIBtnRetry = MakeButton("Retry", results);
		menu.m_uIBtnRateApp = MakeButton("Rate", results);
		menu.m_uIBtnUpgrade = MakeButton("Upgrade", results);
		menu.m_uIBtnHighScores = MakeButton("HighScores", results);
		menu.m_uIBtnCubeBlue = MakeButton("CubeBlue", results, -2f);
		menu.m_uIBtnCubeRed = MakeButton("CubeRed", results, -1f);
		menu.m_uIBtnCubePurple = MakeButton("CubePurple", results, 0f);
		menu.m_uIBtnCubeGreen = MakeButton("CubeGreen", results, 1f);
		menu.m_uIBtnCubeBlack = MakeButton("CubeBlack", results, 2f);
		menu.m_uICubeBtnBG = Add<Image>("CubeHighlight", results);
		menu.m_urlPC = "https://example.com/rate";

		menu.m_uIPanelHighScores = MakePanel<UIPanelBase>("HighScoresPanel", ui, false);
		menu.m_uIBtnHighScoresBack = MakeButton("Back", menu.m_uIPanelHighScores.transform);
		menu.m_uIPanelStore = MakePanel<UIPanelBase>("Store", ui, false);
		menu.m_uIBtnUpgradeBack = MakeButton("Back", menu.m_uIPanelStore.transform);
		// Both fields hold the same Button, so a listener added through either one is on the
		// store's single Back button.
		menu.m_btnStoreBack = menu.m_uIBtnUpgradeBack;

		UINotificationWindow window = MakePanel<UINotificationWindow>("NotificationWindow", ui, false);
		window.m_labelHeading = Add<Text>("Heading", window.transform);
		window.m_labelBody = Add<Text>("Body", window.transform);
		window.m_buttonClose = MakeButton("Close", window.transform);

		UpdateButtonColor themed = MakeButton("Play", ui).gameObject.AddComponent<UpdateButtonColor>();
		themed.image = themed.GetComponent<Image>();

		ObjGUIMove title = Add<ObjGUIMove>("Title", ui);
		title.m_moveToPos = new Vector3(0.5f, 0.5f, 0f);
		title.m_moveFromPos = new Vector3(-0.25f, -0.25f, 0f);
		title.m_delayOnTransition = 0.5f;
		title.m_delayBetweenTransitions = 0.25f;
		title.m_transitionTime = 1f;

		// A stage of the run, ahead of the player
		Stage stage = Add<Stage>("Stage");
		stage.transform.position = new Vector3(0f, 0f, 20f);
		Add<ObjBase>("Block", stage.transform).transform.localPosition = new Vector3(1f, 0f, 0f);
		Add<ObjBase>("LevelTwoBlock", stage.transform).m_levelToShow = 2;

		iTweenPath path = Add<iTweenPath>("Mover", stage.transform);
		path.nodes.Add(new Vector3(-2f, 1f, 20f));
		path.nodes.Add(new Vector3(2f, 1f, 20f));
		path.nodes.Add(new Vector3(2f, 3f, 20f));
		ObjPathing pathing = path.gameObject.AddComponent<ObjPathing>();
		pathing.m_timeToTraversePath = 2f;
		pathing.m_startDelayTimeMin = pathing.m_startDelayTimeMax = 0.5f;
		pathing.m_delayTimeMin = pathing.m_delayTimeMax = 0.25f;

		// A prefab is not a scene object: it waits under an inactive holder, so that it never wakes.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		StageSpawnContainer container = Add<StageSpawnContainer>("SpawnContainer", stage.transform);
		// The Star is active but its holder is not, so it never wakes. Instantiate copies the
		// Star's own active flag and gives the clone no parent, so each clone is active and wakes
		// when it is spawned.
		container.m_prefab = Add<SpriteRenderer>("Star", prefabs.transform).gameObject;

		Add<SpriteRenderer>("StagePassed", stage.transform).gameObject.AddComponent<StagePassed>();

		// Below the run: removes what falls out of it.
		ObstacleDestroyer destroyer = Add<ObstacleDestroyer>("ObstacleDestroyer");
		// Together with the scale, this gives a box that spans x from -10 to 10 and y from -10.5
		// to -9.5. A unit box at (0, -9.2) overlaps it, because 0.3 × 2 = 0.6 is less than 2.
		destroyer.transform.position = new Vector3(0f, -10f, 0f);
		destroyer.transform.localScale = new Vector3(20f, 1f, 1f);
		// Contacts only tests pairs in which at least one collider is a trigger. Without this
		// flag, falling objects would never reach OnTriggerEnter2D here.
		destroyer.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
	}
}
