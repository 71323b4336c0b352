using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Drives the in-game HUD labels, the results panel with its retry, rate and sound buttons, and the
/// cube colour picker. Panels are shown and hidden only through SwitchPanels.
/// </summary>
public class UIInGameMenu : MonoBehaviour
{
    public static UIInGameMenu Instance { get; set; }

    /// <summary>
    /// Only RESULTS_MENU, HIGH_SCORES_MENU and STORE_MENU change panels in SwitchPanels. PAUSE_MENU
    /// and NONE leave every panel as it is.
    /// </summary>
    public enum GamePanels
    {
        PAUSE_MENU = 0,
        RESULTS_MENU,
        STORE_MENU,
        HIGH_SCORES_MENU,
        NONE
    }

    // results menu
    public UIPanelBase m_uIPanelResults = null;
    public Button m_uIBtnRetry = null;
    public Button m_uIBtnRateApp = null;
    public Button m_uIBtnUpgrade = null;
    public Button m_uIBtnUpgradeBack = null;

    // pause menu
    public Button m_uIBtnSound = null;
    public Sprite m_uIBtnSoundOnSprite = null;
    public Sprite m_uIBtnSoundOffSprite = null;

    // high scores
    public UIPanelBase m_uIPanelHighScores = null;
    public Button m_uIBtnHighScores = null;
    public Button m_uIBtnHighScoresBack = null;

    // store
    public UIPanelBase m_uIPanelStore = null;
    public Button m_btnStoreBack;

    // HUD
    public UIPanelBase m_uIPanelHUD = null;
    public Text m_labelStars;
    public Text m_labelDistance;
    public GameObject m_scoreContainer;
    public Text m_labelScore = null;
    public Text m_labelBestScore = null;

    public Button m_uIBtnCubeBlue;
    public Button m_uIBtnCubeRed;
    public Button m_uIBtnCubePurple;
    public Button m_uIBtnCubeGreen;
    public Button m_uIBtnCubeBlack;
    public Image m_uICubeBtnBG;

    public string m_urlAndroid = string.Empty;
    public string m_urliOS = string.Empty;
    public string m_urlPC = string.Empty;

    /// <summary>
    /// Seconds between a ShowResults call and the results panel appearing.
    /// </summary>
    public float m_showGameOverMenuWaitTime = 1.0f;

    /// <summary>
    /// Stays true while the results coroutine waits, so repeated ShowResults calls start only one
    /// coroutine.
    /// </summary>
    private bool m_processShowResults = false;
    private bool m_processShowUpgradeNotification = true;

    void Awake()
    {
        // Unity's null check treats a destroyed object as null, so after a scene reload the new
        // copy takes over. A second live copy removes only its own component and leaves Instance
        // on the first.
        if (Instance != null)
        {
            Destroy(this);
            return;
        }

        Instance = this;
        // NONE matches no case in SwitchPanels, so no panel is shown or hidden here.
        SwitchPanels(GamePanels.NONE);

        // Every button is optional here, and an unassigned one simply gets no listener.
        if (m_uIBtnRetry)
        {
            m_uIBtnRetry.onClick.AddListener(UIOnClickBtnRetry);
        }
        if (m_uIBtnRateApp)
        {
            m_uIBtnRateApp.onClick.AddListener(UIOnClickBtnRateApp);
        }
        if (m_uIBtnHighScores)
        {
            m_uIBtnHighScores.onClick.AddListener(UIOnClickBtnHighScores);
        }
        if (m_uIBtnUpgrade)
        {
            m_uIBtnUpgrade.onClick.AddListener(UIOnClickBtnUpgrade);
        }
        if (m_uIBtnSound)
        {
            m_uIBtnSound.onClick.AddListener(UIOnClickBtnSound);
        }
        if (m_uIBtnHighScoresBack)
        {
            m_uIBtnHighScoresBack.onClick.AddListener(UIOnClickBtnHighScoresBack);
        }
        if (m_uIBtnUpgradeBack)
        {
            m_uIBtnUpgradeBack.onClick.AddListener(UIOnClickBtnUpgradeBack);
        }
        if (m_uIBtnCubeBlue)
        {
            m_uIBtnCubeBlue.onClick.AddListener(UIOnClickBtnCubeBlue);
        }
        if (m_uIBtnCubeRed)
        {
            m_uIBtnCubeRed.onClick.AddListener(UIOnClickBtnCubeRed);
        }
        if (m_uIBtnCubePurple)
        {
            m_uIBtnCubePurple.onClick.AddListener(UIOnClickBtnCubePurple);
        }
        if (m_uIBtnCubeGreen)
        {
            m_uIBtnCubeGreen.onClick.AddListener(UIOnClickBtnCubeGreen);
        }
        if (m_uIBtnCubeBlack)
        {
            m_uIBtnCubeBlack.onClick.AddListener(UIOnClickBtnCubeBlack);
        }

    }

    /// <summary>
    /// Runs after the Awake of scene objects, so singletons set in their Awake can be read here.
    /// </summary>
    void Start()
    {
        DetermineSoundOnOffEffects();
        UpdateStats();
        UpdatePlayer(Game.Instance.GetPlayerStat());
    }

    /// <summary>
    /// Each cube button stores its stat in Game, then moves the highlight. Red maps to FAST, purple
    /// to ROTA, green to MAGI and black to BLAK.
    /// </summary>
    void UIOnClickBtnCubeBlue()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

        Game.Instance.SetPlayerStat(Player.PlayerStat.BLUE);
        UpdatePlayer(Player.PlayerStat.BLUE);
    }

    void UIOnClickBtnCubeRed()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

        Game.Instance.SetPlayerStat(Player.PlayerStat.FAST);
        UpdatePlayer(Player.PlayerStat.FAST);
    }

    void UIOnClickBtnCubePurple()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

        Game.Instance.SetPlayerStat(Player.PlayerStat.ROTA);
        UpdatePlayer(Player.PlayerStat.ROTA);
    }

    void UIOnClickBtnCubeGreen()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

        Game.Instance.SetPlayerStat(Player.PlayerStat.MAGI);
        UpdatePlayer(Player.PlayerStat.MAGI);
    }

    void UIOnClickBtnCubeBlack()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

        Game.Instance.SetPlayerStat(Player.PlayerStat.BLAK);
        UpdatePlayer(Player.PlayerStat.BLAK);
    }

    void UIOnClickBtnRetry()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

        // Reloading the active scene restarts the run and rebuilds this menu with it.
        Application.LoadLevel(Application.loadedLevelName);
    }

    void UIOnClickBtnHighScores()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

        if (UINotificationWindow.Instance)
		{
			UINotificationWindow.Instance.Show(string.Empty, "Show a custom high scores UI", 3.0f, true, false);
		}
    }

    void UIOnClickBtnRateApp()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }
        if (UINotificationWindow.Instance)
		{
			UINotificationWindow.Instance.Show(string.Empty, "Link your app to the app store for ratings", 3.0f, true, false);
		}

        string url = m_urlPC;
#if UNITY_ANDROID
            url = m_urlAndroid;
#elif UNITY_IOS
            url = m_urliOS;
#endif

        // An empty URL opens nothing. The notice above is shown either way.
        if (url != string.Empty)
        {
            Application.OpenURL(url);
        }
    }

    void UIOnClickBtnUpgrade()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

		if (UINotificationWindow.Instance)
		{
			UINotificationWindow.Instance.Show(string.Empty, "Show a custom upgrade menu", 3.0f, true, false);
		}
    }

    void UIOnClickBtnSound()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

        // The sprite is refreshed afterwards from the new state rather than flipped, so it cannot
        // drift from SoundManager.
        if (SoundManager.Instance)
        {
            if (SoundManager.Instance.IsSoundEnabled())
            {
                SoundManager.Instance.DisableAllSound();
            }
            else
            {
                SoundManager.Instance.EnableAllSound();
            }
        }

        DetermineSoundOnOffEffects();
    }

    void UIOnClickBtnHighScoresBack()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

        // Both back buttons return to results, which also hides the high scores and store panels.
        SwitchPanels(GamePanels.RESULTS_MENU);
    }

    void UIOnClickBtnUpgradeBack()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayButtonSound();
        }

        SwitchPanels(GamePanels.RESULTS_MENU);
    }

    /// <summary>
    /// Moves the highlight image onto the chosen button. Unlike the listeners, this needs
    /// m_uICubeBtnBG and all five buttons assigned. A stat with no case leaves the highlight where
    /// it is.
    /// </summary>
    void UpdatePlayer(Player.PlayerStat a_playerStat)
    {
        switch (a_playerStat)
        {
            case Player.PlayerStat.BLUE:
                m_uICubeBtnBG.transform.position = m_uIBtnCubeBlue.transform.position;
                break;

            case Player.PlayerStat.MAGI:
                m_uICubeBtnBG.transform.position = m_uIBtnCubeGreen.transform.position;
                break;

            case Player.PlayerStat.FAST:
                m_uICubeBtnBG.transform.position = m_uIBtnCubeRed.transform.position;
                break;

            case Player.PlayerStat.ROTA:
                m_uICubeBtnBG.transform.position = m_uIBtnCubePurple.transform.position;
                break;
            case Player.PlayerStat.BLAK:
                m_uICubeBtnBG.transform.position = m_uIBtnCubeBlack.transform.position;
                break;
        }
    }

    public void ShowResults()
    {
        if (!m_processShowResults)
        {
            m_processShowResults = true;
            StartCoroutine(ProcessShowResults());
        }
    }

    IEnumerator ProcessShowResults()
    {
        DetermineSoundOnOffEffects();

        if (m_labelScore)
        {
            // The score label shows the distance ran. It is set before the wait, so it is already
            // correct when the panel appears.
            m_labelScore.text = Game.Instance.GetDistanceRan().ToString();
        }

        yield return new WaitForSeconds(m_showGameOverMenuWaitTime);

        SwitchPanels(GamePanels.RESULTS_MENU);

        // Cleared only after the switch, so calls made during the wait are dropped rather than
        // queued.
        m_processShowResults = false;
    }

    public void SwitchPanels(GamePanels a_panel)
    {
        switch (a_panel)
        {
            case GamePanels.PAUSE_MENU:
                break;

            case GamePanels.RESULTS_MENU:
                if (m_uIPanelHighScores)
                {
                    m_uIPanelHighScores.Hide(true);
                }
                if (m_uIPanelStore)
                {
                    m_uIPanelStore.Hide(true);
                }
                
                if (m_uIPanelResults)
                {
                    m_uIPanelResults.Show();
                }
                break;

            case GamePanels.HIGH_SCORES_MENU:

                if (m_uIPanelResults)
                {
                    m_uIPanelResults.Hide(true);
                }

                if (m_uIPanelHighScores)
                {
                    m_uIPanelHighScores.Show();
                }
                break;

            case GamePanels.STORE_MENU:

                if (m_uIPanelResults)
                {
                    m_uIPanelResults.Hide(true);
                }

                if (m_uIPanelStore)
                {
                    m_uIPanelStore.Show();
                }
                break;
        }
    }

    /// <summary>
    /// Needs m_uIBtnSound assigned whenever SoundManager exists. Without SoundManager the sprite is
    /// left unchanged.
    /// </summary>
    void DetermineSoundOnOffEffects()
    {
        if (SoundManager.Instance)
        {
            if (SoundManager.Instance.IsSoundEnabled())
            {
                m_uIBtnSound.image.sprite = m_uIBtnSoundOnSprite;
            }
            else
            {
                m_uIBtnSound.image.sprite = m_uIBtnSoundOffSprite;
            }
        }
    }

    public void UpdateStats()
    {
        UpdateBestScore();
    }

    /// <summary>
    /// Writes the running score to m_labelStars. m_labelScore is kept for the distance on the
    /// results panel.
    /// </summary>
    public void UpdateScore(int a_score)
    {
        if (m_labelStars)
        {
            m_labelStars.text = a_score.ToString();
        }
    }

    /// <summary>
    /// The distance label shows a stage count.
    /// </summary>
    public void UpdateDistance(int a_stageCount)
    {
        if (m_labelDistance)
        {
            m_labelDistance.text = a_stageCount.ToString();
        }
    }

    public void UpdateBestScore()
    {
        if (m_labelBestScore)
        {
            m_labelBestScore.text = Game.Instance.GetBestScore().ToString();
        }
    }
}
