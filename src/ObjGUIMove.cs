using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Punches the scale by m_moveToPos or m_moveFromPos, used as punch amounts rather than positions,
/// then settles back to the starting scale.
/// </summary>
public class ObjGUIMove : MonoBehaviour
{
    /// <summary>
	/// Set this to true if you want the object to start punching on start
	/// </summary>
	public bool m_enableOnStart = false;

    /// <summary>
    /// Position from which the object moves from
    /// </summary>
    public Vector3 m_moveFromPos = new Vector3(0, 0, 0);

    /// <summary>
    /// Position at which the object moves to
    /// </summary>
    public Vector3 m_moveToPos = new Vector3(0, 0, 0);

    /// <summary>
    /// If true, this object will use a localposition instead of a worldposition
    /// </summary>
    public bool m_useLocalPos = true;

    /// <summary>
    /// Delay before the punch is started
    /// </summary>
    public float m_delayOnTransition;

    /// <summary>
    /// Delay between each punch
    /// </summary>
    public float m_delayBetweenTransitions;

    /// <summary>
    /// The transition time for the object to punch
    /// </summary>
    public float m_transitionTime = 2.0f;

    /// <summary>
    /// The speed that the object transitions between punches
    /// </summary>
    public iTween.EaseType m_easeType = iTween.EaseType.linear;

    /// <summary>
    /// How the punch loops
    /// </summary>
    public iTween.LoopType m_loopType = iTween.LoopType.none;

    //a check to see if the object is running the Coroutine.
    //we use a flag here instead of checking for a running coroutine because it is much 
    //quicker to perform an early return inside the event trigger before calling the coroutine
    private bool m_processing = false;

    //function executed automatically right before the first frame
    public void Start()
    {
        if (m_enableOnStart)
        {
            MoveTo();
        }
    }

    public void MoveTo()
    {
        // Calls made while a delay is still counting down are ignored, so one call starts only one
        // punch.
        if (!m_processing)
        {
            m_processing = true;
            StartCoroutine(ProcessMoveTo());
        }
    }

    IEnumerator ProcessMoveTo()
    {
        //set delay
        yield return new WaitForSeconds(m_delayOnTransition);

        // The iTween delay comes after the coroutine's wait, so with 0.5 and 1.0 the punch begins
        // 1.5 seconds after the call.
        iTween.PunchScale(
            gameObject,
            iTween.Hash(
            "name", "punch" + gameObject.name,
            "amount", m_moveToPos,
            "time", m_transitionTime,
            "looptype", m_loopType,
            "easetype", m_easeType,
            "islocal", m_useLocalPos,
            "delay", m_delayBetweenTransitions,
            "oncompletetarget", gameObject,
            "oncomplete", "OnCompleteMoveTo"
            )
            );
        // The flag clears once iTween has the tween, not when the punch ends, so another call can
        // start a punch during this one.
        m_processing = false;
    }

    /// <summary>
    /// iTween calls this by the "oncomplete" string, so a rename must update that string too.
    /// </summary>
    private void OnCompleteMoveTo()
    {
    }

    public void MoveFrom()
    {
        if (!m_processing)
        {
            m_processing = true;
            StartCoroutine(ProcessMoveFrom());
        }
    }

    /// <summary>
    /// Same steps as ProcessMoveTo, with m_moveFromPos as the amount and its own completion
    /// callback.
    /// </summary>
    IEnumerator ProcessMoveFrom()
    {
        //set delay
        yield return new WaitForSeconds(m_delayOnTransition);

        iTween.PunchScale(
            gameObject,
            iTween.Hash(
            "name", "punch" + gameObject.name,
            "amount", m_moveFromPos,
            "time", m_transitionTime,
            "looptype", m_loopType,
            "easetype", m_easeType,
            "islocal", m_useLocalPos,
            "delay", m_delayBetweenTransitions,
            "oncompletetarget", gameObject,
            "oncomplete", "OnCompleteMoveFrom"
            )
            );
        m_processing = false;
    }

    private void OnCompleteMoveFrom()
    {
    }

    //stops any running tween on this object
    public void Disable()
    {
        //disable iTween
        iTween.Stop(gameObject);
    }
}
