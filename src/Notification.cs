/*
 * Plain data holder for a notification's heading, body text and display duration.
 */
using UnityEngine;

public class Notification
{
	public string m_heading = string.Empty;
	public string m_body = string.Empty;
	public float m_displayDuration = 0.0f;
}
