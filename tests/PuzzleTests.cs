/*
 * Runs the puzzle input and touch-margin components inside the test engine and checks what they
 * do. Puzzle builds a camera plus a PuzzleManager wired to a screen area, Letter places square
 * colliders carrying Clickable recorders, and Press drives the mouse through a down-hold-up cycle.
 * The press tests read the shared Clickable.heard log to check order and reach, the tap tests read
 * Animator bools or the active scene, and the last two tests check collider growth and the
 * resolution cap.
 */
using System.Collections.Generic;
using selsavio;
using TypoStory;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Records each begin and end notification in a list, tagged with its label, so a test can check
/// both which components were reached and in what order.
/// </summary>
public class Clickable : AObjectThanCanReceiveClickNotification
{
	/// <summary>
	/// Static, so every instance in every test writes to one list; tests that read it clear it
	/// first.
	/// </summary>
	public static List<string> heard = new List<string>();
	public string label;
	public override void beginClick(Vector3 pointClicked) { heard.Add("begin " + label); }
	public override void endClick() { heard.Add("end " + label); }
}

public class PuzzleTests : EngineTest
{
	static readonly Vector2 center = new Vector2(640, 360);

	/// <summary>
	/// The MainCamera tag is what Unity's Camera.main looks up; the camera sits 10 units back so
	/// the z = 0 colliders are in view.
	/// </summary>
	static void Camera()
	{
		GameObject camera = new GameObject("camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
	}

	/// <summary>
	/// The object is built inactive so screenEvent is assigned before the components' enable
	/// callbacks run, then one pass of Frames lets them start before the test touches input.
	/// </summary>
	static T Puzzle<T>() where T : AScreenInteractiveArea
	{
		Camera();
		GameObject o = Inactive("puzzle");
		T area = o.AddComponent<T>();
		o.AddComponent<PuzzleManager>().screenEvent = area;
		o.SetActive(true);
		Frames();
		return area;
	}

	/// <summary>
	/// Each square is centred at the origin, so all letters overlap at the screen centre; with
	/// clickables 0 it is a bare collider for other components to use.
	/// </summary>
	static GameObject Letter(string name, float size, int clickables = 1)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		for(int i = 0; i < clickables; i++)
		{
			Clickable clickable = o.AddComponent<Clickable>();
			clickable.label = name + (i > 0 ? "2" : "");
			// Left false so the ray passes on to larger colliders underneath.
			clickable.BlockRayOnceClicked = false;
		}
		return o;
	}

	/// <summary>
	/// The hold advances in 0.05 s frames, so 0.1 s is about two frames and 0.5 s about ten;
	/// passing up releases at a different point to simulate a drag.
	/// </summary>
	static void Press(Vector2 down, float seconds = 0.1f, Vector2? up = null)
	{
		Input.mousePosition = down;
		Input.mouseDown = true;
		for(float t = 0; t < seconds; t += 0.05f) Frames(1, 0.05f);
		Input.mousePosition = up ?? down;
		Input.mouseUp = true;
		Frames();
	}

	[Fact]
	public void PressGoesSmallestFirstAndReleaseToEachCaughtComponent()
	{
		Clickable.heard.Clear();
		Puzzle<ScreenClickArea>();
		Letter("big", 4);
		Letter("double", 2, 2);
		Letter("small", 1);
		Press(center);
		// Smallest collider first (1, then 2, then 4), both Clickable components of "double" in
		// turn, and releases in the same order as the presses.
		Assert.Equal(new[] { "begin small", "begin double", "begin double2", "begin big", "end small", "end double", "end double2", "end big" }, Clickable.heard);

		Clickable.heard.Clear();
		// 72 * 1.5 px is 1.5 units right, outside the half-widths of small (0.5) and double (1)
		// but inside big (2), so only big hears it.
		Press(center + new Vector2(72 * 1.5f, 0));
		Assert.Equal(new[] { "begin big", "end big" }, Clickable.heard);
	}

	[Fact]
	public void BlockingObjectStopsTheRayAfterItsComponents()
	{
		Clickable.heard.Clear();
		ScreenTouchArea touch = Puzzle<ScreenTouchArea>();
		Letter("big", 4);
		// Only the first Clickable on double blocks, yet double2 still hears the press while big
		// below it does not, so the stop takes effect after the whole object.
		Letter("double", 2, 2).GetComponent<Clickable>().BlockRayOnceClicked = true;
		// An inactive object is not hit, so no "small" entry is expected.
		Letter("small", 1).SetActive(false);
		Input.touches.Add(new Touch { position = center, phase = TouchPhase.Began });
		Frames();
		Input.touches.Add(new Touch { position = center + Vector2.one, phase = TouchPhase.Ended });
		Frames();
		Assert.Equal(new[] { "begin double", "begin double2", "end double", "end double2" }, Clickable.heard);
		// The click location follows the touch that ended, not the one that began.
		Assert.Equal(center + Vector2.one, touch.TouchClickLocation);
	}

	[Fact]
	public void TapSendsTheTriggerOnlyWhenQuickAndStill()
	{
		Puzzle<ScreenClickArea>();
		OnTouchSendTriggerToAnimation tap = Letter("letter", 1, 0).AddComponent<OnTouchSendTriggerToAnimation>();
		tap.triggerToSend = "Jump";
		Animator[] animators = new Animator[4];
		for(int i = 0; i < 4; i++)
		{
			// A fresh Animator is swapped in for each press, so each bool reflects that press
			// alone.
			tap.animatorsToSendTriggerOnClick.Clear();
			tap.animatorsToSendTriggerOnClick.Add(animators[i] = Add<Animator>());
			if(i == 0) Press(center);
			if(i == 1) Press(center, 0.5f);
			if(i == 2) Press(center, 0.1f, center + new Vector2(20, 0));
			// Waiting 30 idle frames first shows that time since setup does not stop a later
			// quick, still tap from counting.
			if(i == 3) { Frames(30); Press(center); }
		}
		Assert.Equal(new[] { true, false, false, true }, System.Array.ConvertAll(animators, a => a.GetBool("Jump")));
	}

	[Fact]
	public void TapChangesTheScene()
	{
		Puzzle<ScreenClickArea>();
		Letter("letter", 1, 0).AddComponent<OnTouchChangeScene>().levelToLoad = "Menu";
		// A half-second hold is not a tap, so the scene stays "Main" until the quick press.
		Press(center, 0.5f);
		Assert.Equal("Main", SceneManager.GetActiveScene().name);
		Press(center);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	// 0.5 cm at 326 dpi is 64.17 px; the camera shows 72 px a unit.
	const float defaultSkin = 0.8913f, skinAt144 = 0.3937f;

	/// <summary>
	/// Expected sizes use the 0.5 cm margin: a box gains it on each side, a circle on its radius,
	/// and each polygon corner moves by half of it along x or y, inward when flipNormal is set.
	/// </summary>
	[Fact]
	public void ShapesGrowByTheTouchMargin()
	{
		Camera();
		Add<ColliderSkinManager>();
		BoxCollider2D box = Add<BoxCollider2D>();
		box.gameObject.AddComponent<ColliderSkin>();
		CircleCollider2D circle = Add<CircleCollider2D>();
		circle.gameObject.AddComponent<ColliderSkin>();
		Vector2[] square = { new Vector2(-1, 1), new Vector2(1, 1), new Vector2(1, -1), new Vector2(-1, -1) };
		PolygonCollider2D polygon = Add<PolygonCollider2D>(), inward = Add<PolygonCollider2D>();
		polygon.points = square;
		inward.points = square;
		polygon.gameObject.AddComponent<ColliderSkin>();
		inward.gameObject.AddComponent<ColliderSkin>().flipNormal = true;
		gkRectangleShape rectangle = Add<gkRectangleShape>();
		rectangle.gameObject.AddComponent<ColliderSkin>();
		BoxCollider2D scaled = Add<BoxCollider2D>();
		scaled.transform.localScale = new Vector3(2, 2, 1);
		scaled.gameObject.AddComponent<ColliderSkin>();
		Frames();

		Assert.Equal(1 + 2 * defaultSkin, box.size.x, 3);
		Assert.Equal(0.5f + defaultSkin, circle.radius, 3);
		Assert.Equal(1 + defaultSkin / 2, polygon.points[1].x, 3);
		Assert.Equal(1 - defaultSkin / 2, inward.points[1].y, 3);
		Assert.Equal(1 + 2 * defaultSkin, rectangle.rectangle.Size.y, 3);
		// The box scaled by 2 gains only 2 * 0.8913 / 2 local units, so its world margin matches
		// the unscaled box.
		Assert.Equal(1 + defaultSkin, scaled.size.x, 3);

		// With dpi 288 and a 0.5 scale-down, 0.5 cm is 28.35 px at 144 dpi, which over 72 px a
		// unit gives the 0.3937 expected.
		Screen.dpi = 288;
		SetMaxScreenResolution_Mobile.EffectiveScreenScaleDown = 0.5f;
		Frames();
		Assert.Equal(1 + 2 * skinAt144, box.size.x, 3);
		Assert.Equal(1 + skinAt144 / 2, polygon.points[1].x, 3);
	}

	[Fact]
	public void ResolutionCapRecordsTheScaleDown()
	{
		Screen.height = 2160;
		Screen.width = 3840;
		Add<SetMaxScreenResolution_Mobile>();
		Assert.Equal((0.5f, 1920, 1080), (SetMaxScreenResolution_Mobile.EffectiveScreenScaleDown, Screen.width, Screen.height));
		// The screen is already 1920 by 1080, so this instance scales by 1 and overwrites the
		// shared value rather than compounding it.
		Add<SetMaxScreenResolution_Mobile>();
		Assert.Equal(1f, SetMaxScreenResolution_Mobile.EffectiveScreenScaleDown);
	}
}
