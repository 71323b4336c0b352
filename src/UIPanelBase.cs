using UnityEngine;
using System.Collections;

public class UIPanelBase : MonoBehaviour
{
	public CanvasGroup m_canvasGroup;
	private Animator menuAnim;

	public bool IsShowing { get; set; }

	public bool m_startEnabled;
	public float m_fadeOutSpeed;
	public float m_fadeInSpeed = 0.5f;
    
	virtual public void Awake()
	{
		if (GetComponent<Animator>())
		{
			menuAnim = GetComponent<Animator>();
		}
		IsShowing = true;
		if (!m_startEnabled)
		{
			Hide();
		}
		else
		{
			Show ();
		}
	}//End Awake

    virtual public void Show()
    {
		gameObject.SetActive(true);
		IsShowing = true;
		StartCoroutine(FadeIn());
    }//End Show
    
    IEnumerator FadeIn()
    {
		while (IsShowing && m_canvasGroup.alpha < 1.0f)
		{
		    // This is the fade time in seconds: at 0.5, alpha goes from 0 to 1 in half a second.
		    m_canvasGroup.alpha += Time.deltaTime / m_fadeInSpeed;
			if (m_canvasGroup.alpha > 1.0f)
			{
				m_canvasGroup.alpha = 1.0f;
			}
			yield return null;
		}
    }//End FadeIn

    virtual public void Hide(bool a_disableObj = true)
    {	
		IsShowing = false;
		// Coroutines cannot start on an inactive object.
		if (!gameObject.activeSelf)
		{
		    return;
		}
		StartCoroutine(FadeOut(a_disableObj));
    }//End Hide

    IEnumerator FadeOut(bool a_disableObj)
    {
        while (!IsShowing && m_canvasGroup.alpha > 0.0f)
		{
		    // A zero m_fadeOutSpeed gives an infinite step, so the fade ends in one frame.
		    m_canvasGroup.alpha -= Time.deltaTime / m_fadeOutSpeed;
			if (m_canvasGroup.alpha < 0.0f)
			{
				m_canvasGroup.alpha = 0.0f;
			}
			yield return null;
		}
		// Deactivating stops this object's coroutines, so it happens only when asked for, and not
		// once a Show has ended the fade early.
		if (a_disableObj && !IsShowing)
		{
			gameObject.SetActive(false);
		}
    }//End FadeOut
}//End Class
