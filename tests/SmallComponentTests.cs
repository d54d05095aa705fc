/*
 * Builds single components in the test engine, drives them through enables, frames or direct
 * messages, and checks one observable effect each. The cases cover an air current's push, mesh
 * sharing, particle emission at low quality, an enable-time move, a child selector, roll
 * cancelling, animator collection and chapter copying.
 */
using AnimationTracker;
using selsavio;
using TypoStory;
using UnityEngine;
using Xunit;

public class SmallComponentTests : EngineTest
{
	[Fact]
	public void AirCurrentPushesAlongTheBoxsRight()
	{
		AeraEffector effector = Add<AeraEffector>();
		effector.forceMode = ForceMode.VelocityChange;
		effector.force = 2;
		// Rotated 90° about z, the box's right axis points along world +y, so the push lands on y.
		effector.transform.localRotation = Quaternion.Euler(0, 0, 90);
		Rigidbody body = Add<Rigidbody>();
		// The collider sits on a child, so the push is expected to reach the Rigidbody on its
		// parent.
		Collider collider = Add<Collider>("child", body.gameObject);

		effector.gameObject.SendMessage("OnTriggerStay", collider);
		Assert.Equal(new Vector3(0, 2, 0), body.velocity);
		effector.forceMode = ForceMode.Impulse;
		body.mass = 4;
		effector.gameObject.SendMessage("OnTriggerStay", collider);
		// An impulse of 2 on mass 4 adds 2 / 4 = 0.5, taking y from 2 to 2.5.
		Assert.Equal(new Vector3(0, 2.5f, 0), body.velocity);
		effector.enabled = false;
		effector.gameObject.SendMessage("OnTriggerStay", collider);
		Assert.Equal(new Vector3(0, 2.5f, 0), body.velocity);
	}

	[Fact]
	public void SlaveFollowsTheMastersMesh()
	{
		ShareMesh share = Add<ShareMesh>();
		share.master = Add<MeshFilter>();
		share.slave = Add<MeshFilter>();
		share.master.sharedMesh = new Mesh();
		// The master's mesh is set after wiring, so one frame must carry it over.
		Frames();
		Assert.Same(share.master.sharedMesh, share.slave.sharedMesh);
	}

	static ParticleSystem.MinMaxCurve Particles(int quality)
	{
		QualitySettings.SetQualityLevel(quality);
		GameObject o = Inactive("particles");
		ParticleSystem particles = o.AddComponent<ParticleSystem>();
		ParticleSystem.EmissionModule emission = particles.emission;
		emission.rate = new ParticleSystem.MinMaxCurve { constantMin = 20, constantMax = 40, curveScalar = 2 };
		o.AddComponent<VeryLowEndParticles>();
		o.SetActive(true);
		// Enabling three times shows the halving happens once: 20, 40 and 2 become 10, 20 and 1,
		// not a quarter.
		o.SetActive(false);
		o.SetActive(true);
		return particles.emission.rate;
	}

	[Fact]
	public void LowestQualityHalvesTheEmissionOnce()
	{
		ParticleSystem.MinMaxCurve low = Particles(0), other = Particles(1);
		Assert.Equal((10f, 20f, 1f), (low.constantMin, low.constantMax, low.curveScalar));
		Assert.Equal((20f, 40f, 2f), (other.constantMin, other.constantMax, other.curveScalar));
	}

	[Fact]
	public void MovesInFromTheTargetToItsOwnPose()
	{
		GameObject parent = new GameObject("parent");
		Transform target = new GameObject("target").transform;
		target.position = new Vector3(0, 4, 0);
		target.localScale = new Vector3(3, 3, 3);
		GameObject o = Inactive("mover", parent);
		o.transform.localPosition = new Vector3(2, 0, 0);
		o.transform.localRotation = Quaternion.Euler(0, 0, 90);
		OnEnable_MoveFrom move = o.AddComponent<OnEnable_MoveFrom>();
		move.target = target;
		move.movement.duration = 1;
		o.SetActive(true);

		// On enable the object starts at the target's position and scale.
		Assert.Equal(new Vector3(0, 4, 0), o.transform.position);
		Assert.Equal(new Vector3(3, 3, 3), o.transform.localScale);
		Frames(15);
		// After 15 frames it is expected at the midpoint of (0,4,0) and its own world position
		// (2,0,0).
		Assert.Equal(new Vector3(1, 2, 0), o.transform.position);
		Frames(20);
		// After 35 frames in all the move is over, the object is under its first parent and its
		// local pose, unit scale and 90° roll are restored.
		Assert.Same(parent.transform, o.transform.parent);
		Assert.Equal((new Vector3(2, 0, 0), Vector3.one), (o.transform.localPosition, o.transform.localScale));
		Assert.Equal(90, o.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void EachLaterEnableSelectsTheNextChild()
	{
		GameObject o = Inactive("selector");
		for(int i = 0; i < 3; i++) Inactive("child" + i, o);
		ActivationSelector selector = o.AddComponent<ActivationSelector>();
		o.AddComponent<IncrementSelectorIndexOnEnable>();
		o.SetActive(true);
		Assert.Equal(0, selector.SelectedIndex);
		o.SetActive(false);
		o.SetActive(true);
		o.SetActive(false);
		o.SetActive(true);
		// The first enable selects child 0 and each of the two later enables steps once, reaching
		// 2; only the selected child is active.
		Assert.Equal(2, selector.SelectedIndex);
		Assert.True(o.transform.GetChild(2).gameObject.activeSelf && !o.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void WorldRollIsCancelledUnlessPaused()
	{
		AnimationConstraint_CancelZRotation constraint = Add<AnimationConstraint_CancelZRotation>();
		constraint.transform.eulerAngles = new Vector3(10, 20, 30);
		gkTime.Paused = true;
		Frames();
		// While paused the 30° world roll is left alone.
		Assert.Equal(30, constraint.transform.eulerAngles.z, 3);
		gkTime.Paused = false;
		Frames();
		Vector3 euler = constraint.transform.eulerAngles;
		// Rounded to three places so float error in the Euler conversion cannot fail the check.
		Assert.Equal((10f, 20f, 0f), ((float)System.Math.Round(euler.x, 3), (float)System.Math.Round(euler.y, 3), (float)System.Math.Round(euler.z, 3)));
	}

	[Fact]
	public void AutoFillCollectsItselfAndActiveChildren()
	{
		AnimatorControllerGroup group = Add<AnimatorControllerGroup>();
		group.gameObject.AddComponent<AnimatorController>();
		Add<AnimatorController>("active", group.gameObject);
		Add<AnimatorController>("inactive", group.gameObject).gameObject.SetActive(false);
		group.AutoFill();
		// Calling twice still yields 2 entries, the group's own and the active child's, so repeats
		// add nothing and the inactive child is skipped.
		group.AutoFill();
		Assert.Equal(2, group.AnimatorControllers.Count);
	}

	[Fact]
	public void CopyFromCopiesNameSceneAndSkin()
	{
		InterludeSkinAsset skin = ScriptableObject.CreateInstance<InterludeSkinAsset>();
		Chapter chapter = new Chapter { chapterIndex = 1, chapterName = "a", sceneName = "a" };
		Chapter source = new Chapter { chapterIndex = 2, chapterName = "b", sceneName = "b", interludeSkinAsset = skin, skipInterlude = true };
		Assert.True(chapter.CopyFrom(source));
		// Name, scene and skin are copied while index and skipInterlude keep their own values.
		Assert.Equal(("b", "b", 1, false), (chapter.chapterName, chapter.sceneName, chapter.chapterIndex, chapter.skipInterlude));
		Assert.Same(skin, chapter.interludeSkinAsset);
		// A second copy changes nothing, so it returns false.
		Assert.False(chapter.CopyFrom(source));
	}
}
