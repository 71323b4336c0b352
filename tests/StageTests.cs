/*
 * Tests a Stage with its spawn container and ObjBase children, the StagePassed marker, and the
 * destroyer trigger in the scene. Objects collects only the stage's direct children that carry an
 * ObjBase.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : SceneTest
{
	readonly Stage m_stage;
	readonly StageSpawnContainer m_container;

	public StageTests()
	{
		m_stage = Find<Stage>();
		m_container = Find<StageSpawnContainer>();
	}

	ObjBase[] Objects
	{
		get { return Enumerable.Range(0, m_stage.transform.childCount).Select(i => m_stage.transform.GetChild(i).GetComponent<ObjBase>()).Where(o => o != null).ToArray(); }
	}

	[Fact]
	public void AStageUnloadsOnceThePlayerIsMoreThanItsUnloadDistanceAhead()
	{
		m_container.Load();
		GameObject spawned = m_container.transform.GetChild(0).gameObject;
		Player.Instance.transform.position = new Vector3(0f, 0f, 30f);
		Engine.Frame(FrameTime);
		Assert.True(m_stage.gameObject.activeSelf);

		Player.Instance.transform.position = new Vector3(0f, 0f, 30.5f);
		Engine.Frame(FrameTime);
		// A player at z 30 keeps the stage and z 30.5 unloads it, so the unload threshold falls
		// between the two.
		Assert.False(m_stage.gameObject.activeSelf);
		// Unloading destroys the spawned child and leaves every object both inactive and not
		// IsObjActive.
		Assert.False(spawned);
		Assert.All(Objects, o => Assert.False(o.IsObjActive || o.gameObject.activeSelf));
	}

	[Fact]
	public void EnableObjBringsTheStageBackWithAFreshSpawnAndItsLevelsObjects()
	{
		m_stage.DisableObj();
		m_stage.EnableObj();
		Transform first = m_container.transform.GetChild(0);
		m_stage.DisableObj();
		m_stage.EnableObj();
		Assert.True(m_stage.gameObject.activeSelf && m_stage.IsObjActive);
		Assert.Equal(1, m_container.transform.childCount);
		// Each EnableObj leaves one child in the container, and it differs from the earlier one.
		Assert.NotSame(first, m_container.transform.GetChild(0));

		// Single throws unless exactly one object has m_levelToShow 2.
		ObjBase levelTwo = Objects.Single(o => o.m_levelToShow == 2);
		Assert.All(Objects.Where(o => o != levelTwo), o => Assert.True(o.IsObjActive && o.gameObject.activeSelf));
		// That level-2 object stays off while all the others are re-enabled.
		Assert.False(levelTwo.IsObjActive || levelTwo.gameObject.activeSelf);
	}

	[Fact]
	public void SetPositionAddsTheOffsetAndCanTouchGivesTheFlag()
	{
		m_stage.m_posOffset = new Vector3(0f, 1f, 0f);
		m_stage.SetPosition(new Vector3(0f, 0f, 40f));
		// The offset is added to the given position: (0,0,40) plus (0,1,0) gives (0,1,40).
		Assert.Equal(new Vector3(0f, 1f, 40f), m_stage.transform.position);

		ObjBase block = Objects[0];
		block.m_posOffset = new Vector3(2f, 0f, 0f);
		block.SetPosition(new Vector3(1f, 1f, 1f));
		// (1,1,1) plus the block's offset (2,0,0) gives (3,1,1).
		Assert.Equal(new Vector3(3f, 1f, 1f), block.transform.position);
		block.m_canTouch = true;
		Assert.True(block.CanTouch());
	}

	[Fact]
	public void ASelectedStageDrawsItsWaitLinesAndItsDespawnLineAtXMinus1()
	{
		m_stage.transform.position = new Vector3(3f, 0f, 20f);
		m_stage.gameObject.SendMessage("OnDrawGizmosSelected");
		// Gizmos.drawn is checked as (from, to, colour) lines: yellow 6 back to z 14, red 6 ahead
		// to z 26, and green at x -1 from z 20 to 10.
		Assert.Equal(new[] {
			(new Vector3(3f, 0f, 20f), new Vector3(3f, 0f, 14f), Color.yellow),
			(new Vector3(3f, 0f, 20f), new Vector3(3f, 0f, 26f), Color.red),
			(new Vector3(-1f, 0f, 20f), new Vector3(-1f, 0f, 10f), Color.green) }, Gizmos.drawn);
	}

	[Fact]
	public void AStagePassedMarkerIsThinnedMovedBackAndHiddenAsItWakes()
	{
		Transform marker = Find<StagePassed>().transform;
		Assert.Equal(0.06f, marker.localScale.z);
		Assert.Equal(-0.25f, marker.localPosition.z);
		// These values are checked right after the scene's first frame.
		Assert.False(marker.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void AnythingEnteringTheDestroyersTriggerIsDestroyed()
	{
		GameObject rock = new GameObject("Rock");
		rock.AddComponent<BoxCollider2D>();
		Engine.Frame(FrameTime);
		// At the origin the rock survives a frame.
		Assert.True(rock);

		rock.transform.position = new Vector3(4f, -10f, 0f);
		Engine.Frame(FrameTime);
		// Moved to (4,-10,0) it is inside the destroyer's trigger and is gone after one frame.
		Assert.False(rock);
	}
}
