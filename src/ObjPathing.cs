using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The path is read from this component each time pathing starts.
/// </summary>
[RequireComponent(typeof(iTweenPath))]
public class ObjPathing : ObjBase
{
    //set to true if you want this object to be pathing at start
    public bool m_OnStartEnablePathing = true;
    /// <summary>
    /// The time required for the object to move along the path
    /// </summary>
    public float m_timeToTraversePath = 10.0f;

    /// <summary>
    /// The direction of which the object rotate towards
    /// </summary>
    public bool m_orientToPath = false;

    /// <summary>
    /// How long before rotating to the vector's direction
    /// </summary>
    public float m_lookTime = 0.0f;

    /// <summary>
    /// The start delay is rolled in this range; equal bounds give a fixed delay, and both at zero
    /// start at once.
    /// </summary>
    public float m_startDelayTimeMin = 0.0f;
    public float m_startDelayTimeMax = 0.0f;
    private float m_startDelay = 0.0f;

    /// <summary>
    /// This delay goes to iTween and runs after the start delay, so 1 and 2 give 3 seconds before
    /// motion.
    /// </summary>
    public float m_delayTimeMin = 0.0f;
    public float m_delayTimeMax = 0.0f;
    private float m_delay = 0.0f;


    /// <summary>
    /// How fast or slow the object gets under way and comes to a stop
    /// </summary>
    public iTween.EaseType m_easeType = iTween.EaseType.linear;
    /// <summary>
    /// How the object should perform the motion
    /// </summary>
    public iTween.LoopType m_loopType = iTween.LoopType.loop;

    public bool m_destroyOnPathEnd;


    //a check to see if the object is running the Coroutine
    private bool m_processing = false;

    //position
    private Vector3 m_originalPos = Vector3.zero;
    //localposition
    private Vector3 m_originalPosLocal = Vector3.zero;
    /// <summary>
    /// The delays are rolled before base.Awake, so the first start already has values; the position
    /// is stored afterwards.
    /// </summary>
    public override void Awake()
    {
        GenerateRandomWaitTime();
        base.Awake();

        m_originalPos = transform.position;
        m_originalPosLocal = transform.localPosition;
    }

    public override void Start()
    {
        base.Start();

        if(m_OnStartEnablePathing)
        {
            StartPathing();
        }
    }

    /// <summary>
    /// Use this if you want to start this object's pathing function
    /// </summary>
    public void StartPathing()
    {
        // Pathing starts only while the object is active and no earlier start is still waiting out
        // its delay.
        if (!m_processing && IsObjActive)
        {
            m_processing = true;
            StartCoroutine(ProcessPathing());
        }
    }

    IEnumerator ProcessPathing()
    {
        yield return new WaitForSeconds(m_startDelay);
        //start pathing
        iTween.MoveTo(
            gameObject,
            iTween.Hash(
                "path",
                GetComponent<iTweenPath>().GetPath(),
                "time",
                m_timeToTraversePath,
                "orienttopath",
                m_orientToPath,
                "looktime",
                m_lookTime,
                "easetype",
                m_easeType,
                "looptype",
                m_loopType,
                "delay",
                m_delay,
                "oncompletetarget",
                gameObject,
                "oncomplete",
                "PathingEnded"
                )
            );

        //generate random wait time
        GenerateRandomWaitTime();

        // Values rolled above apply only to the next start; the running tween keeps the ones it
        // was given.
        m_processing = false;
        yield return null;
    }

    /// <summary>
    /// iTween calls this by its "oncomplete" name, so a rename must update that string too.
    /// </summary>
    private void PathingEnded()
    {
        GenerateRandomWaitTime();
    }

    /// <summary>
    /// Use this if you want to stop this object's pathing function
    /// </summary>
    public void StopPathing()
    {
        iTween.Stop(gameObject);
    }

    //generates a random wait time between start and end time
    private void GenerateRandomWaitTime()
    {
        m_startDelay = Random.Range(m_startDelayTimeMin, m_startDelayTimeMax);
        m_delay = Random.Range(m_delayTimeMin, m_delayTimeMax);
    }

    /// <summary>
    /// Restarts the pathing of the object
    /// </summary>
    /// <param name="a_traverseSpeed">Not applied to the path</param>
    /// <param name="a_stopAllTweensFirst">Will be true if you want to stop this object from ANY tweening action</param>
    public void RepathWithSpeed(float a_traverseSpeed, bool a_stopAllTweensFirst = false)
    {
        // Without this stop, the new path tween is added beside any tween still running.
        if (a_stopAllTweensFirst)
            iTween.Stop(gameObject);
        StartPathing();
    }
    public override void DisableObj()
    {
        StopPathing();
        // Deactivation ends a ProcessPathing still waiting out its delay, so its flag goes with it.
        m_processing = false;
        base.DisableObj();
    }

    /// <summary>
    /// Only the local y is reset; x and z stay where the path left them, and the path restarts from
    /// there.
    /// </summary>
    public override void EnableObj()
    {
        base.EnableObj();

        //set position to original y
        transform.localPosition = new Vector3(transform.localPosition.x, m_originalPosLocal.y, transform.localPosition.z);
        StartPathing();
    }
}
