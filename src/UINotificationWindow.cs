using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Single pop-up notice with an optional heading and an optional timed auto-hide. It hides itself
/// in Awake.
/// </summary>
public class UINotificationWindow : MonoBehaviour
{
	public static UINotificationWindow Instance { get; set; }

	public Text m_heading;
	public Text m_body;
	public Button m_buttonClose;

	void Awake()
	{
		if(Instance != null)
		{
			Destroy(this);
			return;
		}

		Instance = this;

		if(m_buttonClose)
		{
			m_buttonClose.onClick.AddListener(UIOnClickButtonClose);
		}

		Hide(true);
	}
	
	/// <summary>
	/// The heading is replaced only when a_useHeaderText is true, otherwise the previous heading
	/// stays. Auto-hide happens only when a_useDuration is true.
	/// </summary>
	public void Show(string a_heading, string a_body, float aDuration = 3.0f, bool a_useHeaderText = false, bool a_useDuration = false)
	{
		StartCoroutine(ProcessShow(a_heading, a_body, aDuration, a_useHeaderText, a_useDuration));
	}

	public IEnumerator ProcessShow(string a_heading, string a_body, float aDuration = 3.0f, bool a_useHeaderText = false, bool a_useDuration = false)
	{
		if(m_heading && a_useHeaderText == true)
		{
			m_heading.text = a_heading;
		}
		if(m_body)
		{
			m_body.text = a_body;
		}

		gameObject.SetActive(true);
		SoundManager.Instance.PlaySound("sndUI", "Slide", 0.5f, 1.0f, Time.time, 0.0f, false);
		yield return null;

		if(a_useDuration == true)
		{
			float aTimer = 0.0f;
			// Time.deltaTime is scaled, so with timeScale at 0 the window stays open.
			while(aTimer < aDuration)
			{
				aTimer += Time.deltaTime;

				yield return null;
			}

			Hide(true);
		}
	}

	public void Hide(bool a_processSound)
	{
		if(a_processSound == true)
		{
			SoundManager.Instance.PlaySound("sndUI", "Slide", 0.5f, 1.0f, Time.time, 0.0f, false);

		}

		gameObject.SetActive(false);
	}

	void UIOnClickButtonClose()
	{
		if(SoundManager.Instance)
		{
			SoundManager.Instance.PlayButtonSound();
		}

		Hide(true);
	}
}
