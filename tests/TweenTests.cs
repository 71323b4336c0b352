/*
 * Checks ObjPathing and ObjGUIMove as they drive the iTween replacement: path delays, legs and
 * looping, stopping and restarting the path, and the title's scale punch. Tweens counts iTween
 * components on an object, so the tests can see that a restart leaves just one tween.
 */
using UnityEngine;
using Xunit;

public class TweenTests : SceneTest
{
	readonly ObjPathing m_mover;
	readonly ObjGUIMove m_title;

	public TweenTests()
	{
		m_mover = Find<ObjPathing>();
		m_title = Find<ObjGUIMove>();
	}

	int Tweens(Component a_component) { return a_component.gameObject.GetComponents<iTween>().Length; }

	[Fact]
	public void PathingFollowsThePathAfterItsDelaysAndLoops()
	{
		// Path (-2, 1) to (2, 1) to (2, 3) in 2 s, after a 0.5 s start delay and a 0.25 s delay.
		Run(0.7f);
		// At 0.7 s (42 frames) the 0.75 s of delays has not passed, so the mover is still at its
		// start.
		Assert.Equal(new Vector3(0f, 0f, 20f), m_mover.transform.position);
		Run(1f);
		Assert.Equal(1f, m_mover.transform.position.y);
		// At 1.7 s the tween is 0.95 s into 2 s, so leg 0.95 gives x = -2 + 4 × 0.95 = 1.8 on the
		// first leg.
		Assert.InRange(m_mover.transform.position.x, 1f, 2f);
		Run(1f);
		Assert.Equal(2f, m_mover.transform.position.x);
		// At 2.7 s, done is 0.975 and leg is 1.95, so y = 1 + 2 × 0.95 = 2.9 on the second leg.
		Assert.InRange(m_mover.transform.position.y, 2.5f, 3f);
		Run(0.5f);
		Assert.Equal(1f, m_mover.transform.position.y);
		// The loop restarts at the tween's delay without waiting again, so 0.45 s into the new
		// pass x is -2 + 4 × 0.45 = -0.2.
		Assert.InRange(m_mover.transform.position.x, -1f, 0f);
	}

	[Fact]
	public void PathingStopsHidesAndStartsAgain()
	{
		Run(1.5f);
		m_mover.StopPathing();
		Vector3 stopped = m_mover.transform.position;
		Run(0.5f);
		Assert.Equal(stopped, m_mover.transform.position);

		m_mover.DisableObj();
		Assert.False(m_mover.gameObject.activeSelf);
		m_mover.EnableObj();
		Assert.True(m_mover.gameObject.activeSelf);
		// Re-enabling puts the mover back at local y 0.
		Assert.Equal(0f, m_mover.transform.localPosition.y);
		Run(1.2f);
		Assert.Equal(1, Tweens(m_mover));
		Assert.NotEqual(stopped, m_mover.transform.position);

		m_mover.RepathWithSpeed(1f, true);
		Run(1f);
		Assert.Equal(1, Tweens(m_mover));

		// Hidden and shown again while the next start still waits out its delay.
		m_mover.RepathWithSpeed(1f, true);
		Run(0.2f);
		m_mover.DisableObj();
		m_mover.EnableObj();
		Run(1.2f);
		// Hiding during the wait still leaves a single tween afterwards.
		Assert.Equal(1, Tweens(m_mover));
	}

	[Fact]
	public void GuiMovePunchesTheScaleAfterItsDelaysSettlesBackAndStopsOnDisable()
	{
		Vector3 one = new Vector3(1f, 1f, 1f);
		Transform title = m_title.transform;
		m_title.MoveTo();
		m_title.MoveTo();
		Run(0.7f);
		Assert.Equal(one, title.localScale);
		Run(0.2f);
		Assert.True(title.localScale.x > 1f);
		// Two MoveTo calls still leave only one tween running.
		Assert.Equal(1, Tweens(m_title));
		Run(1f);
		Assert.Equal(one, title.localScale);
		// By 1.9 s the punch has settled on the start scale and its component has been removed.
		Assert.Equal(0, Tweens(m_title));

		m_title.MoveFrom();
		Run(0.8f);
		Vector3 punched = title.localScale;
		Assert.True(punched.x < 1f);
		m_title.Disable();
		Run(1f);
		// Disable ends the tween and leaves the scale where the punch had it.
		Assert.Equal(punched, title.localScale);
		Assert.Equal(0, Tweens(m_title));
	}
}
