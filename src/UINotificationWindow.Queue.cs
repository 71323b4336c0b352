using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows one message at a time; messages that arrive while it is busy wait in a queue.
/// </summary>
public partial class UINotificationWindow : UIPanelBase
{
	public static UINotificationWindow Instance { get; set; }

	// Children
	public Text m_labelHeading;
	public Text m_labelBody;
	private Vector3 m_labelBodyOriginalPos = Vector3.zero;

	private bool m_transitioning;
	private ArrayList m_notifications = new ArrayList();
	public bool m_disableOnHide;

	public enum NotificatoinType
	{
		MESSAGE_0,
		MESSAGE_1,
	}

	override public void Awake()
	{
		if (Instance != null)
		{
			// Removes only the duplicate component, not its GameObject.
			GameObject.Destroy(this);
			return;
		}
		Instance = this;
		if (m_buttonClose)
		{
			m_buttonClose.onClick.AddListener(UIOnClickButtonClose);
		}
		StartCoroutine(ProcessNotifications());
		Hide(m_disableOnHide);
	}//End Awake
	
	void Start()
    {
		if (Instance != this)
		{
			return;
		}
	}//End Start
	
	/// <summary> Shows the specified title. </summary>
	public void Show(string a_heading, string a_body, float a_displayDuration = 0.0f, bool a_persistant = true, bool a_deleteNotificationFromStorage = false)
	{
		base.Show();

		if (!m_transitioning)
		{
			if (m_labelHeading)
			{
				m_labelHeading.text = a_heading;
			}
			if (m_labelBody)
			{
				m_labelBody.text = a_body;
			}
			m_transitioning = true;
			StartCoroutine(ProcessShow(a_displayDuration));

			// Queued entries leave the list only once shown, so one that meets a busy panel stays
			// at the head for the next poll.
			if (a_deleteNotificationFromStorage == true)
			{
				if (m_notifications.Count > 0)
				{
					m_notifications.RemoveAt(0);
				}
			}
		}
		else if (a_persistant == true)
		{
			// While the panel is busy, persistent messages are queued and other messages are
			// dropped.
			Notification notification = new Notification();
			notification.m_heading = a_heading;
			notification.m_body = a_body;
			notification.m_displayDuration = a_displayDuration;
			m_notifications.Add(notification);
		}
	}//End Show

	/// <summary> ProcessShow. </summary>
	IEnumerator ProcessShow(float a_displayDuration)
	{
		// This runs inside StartCoroutine, so a zero duration clears the busy flag at once with no
		// auto-hide, and the next message overwrites this one.
		if (a_displayDuration != 0.0f)
		{
			yield return new WaitForSeconds(a_displayDuration);
			Hide(m_disableOnHide);
		}
		m_transitioning = false;
		yield return null;
	}//End ProcessShow

	/// <summary> ProcessMessage. </summary>
	public string ProcessMessage(NotificatoinType a_type, string a_value)
	{
		string rVal = string.Empty;
		switch (a_type)
		{
		// Only MESSAGE_1 yields text; other types return an empty string.
		case NotificatoinType.MESSAGE_1:
			{
				int value = 1;
				rVal = string.Format("You just received {0} something!", value);
				break;
			}
		}
		return rVal;
	}//End ProcessMessage

	/// <summary> Proceses notifications that occur while the text box is NOT showing. </summary>
	IEnumerator ProcessNotifications()
	{
		while (true)
		{
			// Polls every 2 s, so at most one queued message starts per tick.
			yield return new WaitForSeconds(2f);
			if (m_notifications.Count > 0)
			{
				Notification notification = m_notifications[0] as Notification;
				if (notification != null)
				{
					Show(notification.m_heading, notification.m_body, notification.m_displayDuration, false, true);// Dont actually remove from the Notifications list, as we will remove it after it has shown
				}
			}
		}
	}//End ProcessNotifications
}
