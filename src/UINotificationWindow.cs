/*
 * Closes the notification panel on button press, playing the button sound only when a SoundManager
 * instance exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class UINotificationWindow : UIPanelBase
{
	public Text m_heading;
	public Text m_body;
	public Button m_buttonClose;

	void UIOnClickButtonClose()
	{
		if(SoundManager.Instance)
		{
			SoundManager.Instance.PlayButtonSound();
		}

		Hide(m_disableOnHide);
	}
}
