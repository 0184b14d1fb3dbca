/*
 * Runs small PlayMaker actions, the back-button action, lifecycle components and GameObject
 * extension helpers against objects built in a scene, then checks the values, events and active
 * states they leave behind. Sent events are observed only through each FSM's LastEvent, so an
 * assertion proves just that the most recent event reaching that FSM had the expected name. Each
 * test sets up the state an action reads by writing PlayerPrefs or global FSM variables directly.
 * It then runs the action or steps a frame before asserting.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PrefsActionTests : SceneTest
{
	[Fact]
	public void AN_PlayerPrefsGetDefault_reads_ints_with_the_default_or_variable_as_fallback()
	{
		// Only "stars" is stored, which explains the expected {5, 3, 3}. "stars" reads the stored
		// 5. "lives" has a None default, so its variable keeps its own 3. "gems" has no stored
		// value and takes its default 3.
		PlayerPrefs.SetInt("stars", 5);
		// A None FsmInt in a default slot means no default is given for that key.
		FsmInt none = new FsmInt { IsNone = true };
		AN_PlayerPrefsGetDefault get = new AN_PlayerPrefsGetDefault
		{
			keys = new FsmString[] { "stars", "lives", "gems" },
			variables = new FsmInt[] { 0, 3, 0 },
			defaultValue = new FsmInt[] { 0, none, 3 },
		};
		Run(null, get);
		Assert.Equal(new[] { 5, 3, 3 }, System.Array.ConvertAll(get.variables, v => v.Value));
	}

	[Fact]
	public void An_hasKey_and_AN_switch_act_only_on_a_stored_1()
	{
		PlayerPrefs.SetInt("one", 1);
		PlayerPrefs.SetInt("two", 2);
		// "one" stores 1, "two" stores 2 and "missing" has no key at all. Only the stored 1 may
		// send ONE and leave the object active, so both asserts compare against key == "one".
		foreach (string key in new[] { "one", "two", "missing" })
		{
			GameObject go = new GameObject(key);
			PlayMakerFSM fsm = Run(go, new An_hasKey { prefs = key, equalOne = new FsmEvent("ONE") }, new AN_switch { prefs = key });
			// LastEvent stays null unless An_hasKey actually sent its equalOne event.
			Assert.Equal(key == "one", fsm.Fsm.LastEvent != null);
			Assert.Equal(key == "one", go.activeSelf);
		}
	}

	[Fact]
	public void RZ_SetStringValue_and_RZ_SetVector2_copy_their_values()
	{
		RZ_SetStringValue text = new RZ_SetStringValue { stringVariable = "old", stringValue = "new" };
		// A None source value must leave an empty string, not the previous "old".
		RZ_SetStringValue empty = new RZ_SetStringValue { stringVariable = "old", stringValue = new FsmString { IsNone = true } };
		// x replaces only the X component: (3, 4) with x = 9 must give (9, 4).
		RZ_SetVector2 vector = new RZ_SetVector2 { Vector2Value = new Vector2(3, 4), x = 9f };
		Run(null, text, empty, vector);
		Assert.Equal("new", text.stringVariable.Value);
		Assert.Equal("", empty.stringVariable.Value);
		Assert.Equal(new Vector2(9, 4), vector.Vector2Variable.Value);
	}

	[Fact]
	public void RZ_WaitFrames_finishes_after_its_frames_or_at_once_for_none()
	{
		RZ_WaitFrames wait = new RZ_WaitFrames { frames = 3, finishEvent = new FsmEvent("DONE") };
		PlayMakerFSM fsm = Run(null, wait);
		// With frames = 3, two frames leave the action unfinished and the next step finishes it
		// and sends DONE.
		Frames(2);
		Assert.False(wait.Finished);
		Engine.Step(0.1f);
		Assert.True(wait.Finished);
		Assert.Equal("DONE", fsm.Fsm.LastEvent.Name);

		// frames = 0 finishes in the same run, while RZ_GC_Collect run beside it stays unfinished.
		RZ_WaitFrames none = new RZ_WaitFrames { frames = 0 };
		RZ_GC_Collect collect = new RZ_GC_Collect();
		Run(null, none, collect);
		Assert.True(none.Finished);
		Assert.False(collect.Finished);
	}
}

public class BackButtonTests : SceneTest
{
	/// <summary>
	/// The FSM sits on a "CLOSE" child of the form root. The tests hide a form by deactivating that
	/// root and expect the close event on the child's FSM.
	/// </summary>
	static PlayMakerFSM Form(string name)
	{
		GameObject form = new GameObject(name);
		GameObject close = new GameObject("CLOSE");
		close.transform.SetParent(form.transform, false);
		return close.AddComponent<PlayMakerFSM>();
	}

	static PlayMakerFSM Migration()
	{
		PlayMakerFSM fsm = Form("Migration");
		// The global variable holds the form root, yet the assertions expect the close event on
		// the root's CLOSE child FSM.
		FsmVariables.GlobalVariables.GetFsmGameObject("Total/MigrationObject").Value = fsm.transform.parent.gameObject;
		return fsm;
	}

	/// <summary>
	/// A form counts as closed only by the name of the last event its FSM received.
	/// </summary>
	static bool Closed(PlayMakerFSM fsm) { return fsm.Fsm.LastEvent != null && fsm.Fsm.LastEvent.Name == "Total/SystemCloseForm"; }

	/// <summary>
	/// One frame with Escape pressed.
	/// </summary>
	static void Back() { Engine.Step(0.1f, KeyCode.Escape); }

	[Fact]
	public void RN_SystemBackButton_in_START_closes_the_first_open_form_else_tells_the_menu()
	{
		SceneManager.LoadScene("START");
		GameObject owner = new GameObject("Menu");
		// Only "Shop" of the listed names exists later. "Settings" is never created, so the first
		// open form found must be Shop.
		RN_SystemBackButton back = new RN_SystemBackButton { StartGameObjectNames = new[] { "Settings", "Shop" } };
		Run(owner, back);
		// The action's FSM comes first on the owner and two more FSMs follow. The fallback is
		// expected to reach the third one.
		owner.AddComponent<PlayMakerFSM>();
		PlayMakerFSM third = owner.AddComponent<PlayMakerFSM>();
		PlayMakerFSM shop = Form("Shop");
		// A step without Escape must not close anything.
		Engine.Step(0.1f);
		Assert.False(Closed(shop));
		Back();
		Assert.True(Closed(shop));
		Assert.False(Closed(third));

		// With the Shop root inactive no listed form is open, so the next Back falls through to
		// the owner's third FSM.
		shop.transform.parent.gameObject.SetActive(false);
		Back();
		Assert.True(Closed(third));
	}

	[Fact]
	public void RN_SystemBackButton_in_MAP_waits_for_the_camera_and_falls_back_to_the_migration_object()
	{
		SceneManager.LoadScene("MAP");
		Camera camera = MainCamera();
		GameObject holder = Child(camera.gameObject, "Holder");
		PlayMakerFSM migration = Migration();
		Run(null, new RN_SystemBackButton { MapGameObjectNames = new[] { "Map Settings" } });
		// While the camera's Holder has a child, Back does nothing. After it is removed, Back
		// reaches the migration object, and once "Map Settings" exists that form is closed
		// instead.
		Child(holder, "Popup");
		Back();
		Assert.False(Closed(migration));

		Object.Destroy(holder.transform.GetChild(0).gameObject);
		Back();
		Assert.True(Closed(migration));
		PlayMakerFSM settings = Form("Map Settings");
		Back();
		Assert.True(Closed(settings));
	}

	[Fact]
	public void RN_SystemBackButton_in_other_scenes_tells_the_migration_object()
	{
		SceneManager.LoadScene("GAME");
		PlayMakerFSM migration = Migration();
		// No name lists are set. In a scene other than START or MAP, Back goes straight to the
		// migration object.
		Run(null, new RN_SystemBackButton());
		Back();
		Assert.True(Closed(migration));
	}
}

public class LifecycleTests : SceneTest
{
	[Fact]
	public void RZ_ApplicationStateSender_broadcasts_pause_and_resume()
	{
		GameObject app = new GameObject("App");
		RZ_ApplicationStateSender sender = app.AddComponent<RZ_ApplicationStateSender>();
		sender.closeEventName = "Close";
		PlayMakerFSM a = new GameObject("A").AddComponent<PlayMakerFSM>(), b = new GameObject("B").AddComponent<PlayMakerFSM>();
		// A pause sends closeEventName to every FSM, here both A and B. A resume then sends
		// openEventName.
		app.SendMessage("OnApplicationPause", true);
		Assert.Equal("Close", a.Fsm.LastEvent.Name);
		Assert.Equal("Close", b.Fsm.LastEvent.Name);
		sender.openEventName = "Open";
		app.SendMessage("OnApplicationPause", false);
		Assert.Equal("Open", b.Fsm.LastEvent.Name);
	}

	[Fact]
	public void Start_components_hide_the_hand_and_the_cross_promotion_places()
	{
		GameObject hand = new GameObject("Hand");
		hand.AddComponent<RZ_HandKiller>();
		GameObject app = new GameObject("NewApp");
		app.AddComponent<checkPlatformNewApp>();
		GameObject[] places = { new GameObject("Place1"), new GameObject("Place2") };
		new GameObject("Cross").AddComponent<ZB_CrossIcoLoader>().goPlace = places;
		// One step must deactivate Hand and remove its RZ_HandKiller, leave NewApp active and hide
		// every goPlace entry.
		Engine.Step(0.1f);
		Assert.False(hand.activeSelf);
		Assert.Null(hand.GetComponent<RZ_HandKiller>());
		Assert.True(app.activeSelf);
		Assert.False(places[0].activeSelf || places[1].activeSelf);
	}
}

public class ExtensionTests : SceneTest
{
	[Fact]
	public void SetGlobalScale_divides_by_the_parent_scale()
	{
		GameObject parent = new GameObject("Parent");
		parent.transform.localScale = new Vector3(2, 4, 1);
		GameObject child = Child(parent, "Child");
		// The parent has no parent, so its global scale is its local scale. For the child, 4 is
		// divided by the parent's (2, 4, 1): (4/2, 4/4, 4/1) = (2, 1, 4).
		child.SetGlobalScale(4, 4, 4);
		Assert.Equal(new Vector3(2, 1, 4), child.transform.localScale);
		parent.SetGlobalScale(new Vector3(3, 3, 3));
		Assert.Equal(new Vector3(3, 3, 3), parent.transform.localScale);
		((GameObject)null).SetGlobalScale(1, 1, 1);
	}

	[Fact]
	public void Animation_helpers_find_and_reset_playing_clips()
	{
		GameObject root = new GameObject("Root");
		GameObject child = Child(root, "Child"), grandchild = Child(child, "Grandchild");
		// The child and the grandchild both play "run" at time 1.5. The root has no Animation of
		// its own.
		foreach (GameObject go in new[] { child, grandchild })
		{
			Animation anim = go.AddComponent<Animation>();
			anim.AddClip(new AnimationClip(), "run");
			anim.Play("run");
			foreach (AnimationState state in anim) state.time = 1.5f;
		}
		// Without the recursive flag the root alone is checked and reports false. With it, a
		// playing child is found, while "jump" plays nowhere.
		Assert.False(root.IsAnimationPlaying("run"));
		Assert.True(root.IsAnimationPlaying("run", true));
		Assert.False(root.IsAnimationPlaying("jump", true));
		Assert.True(child.IsAnimationPlaying());

		// The reset must stop the child and rewind it to time 0, yet the grandchild keeps playing.
		root.RecursiveResetAnimation();
		Assert.False(child.IsAnimationPlaying());
		foreach (AnimationState state in child.GetComponent<Animation>()) Assert.Equal(0f, state.time);
		Assert.True(grandchild.IsAnimationPlaying("run"));
	}

	[Fact]
	public void SetAlpha_changes_alpha_and_swaps_shaders_without_a_color()
	{
		GameObject root = new GameObject("Root");
		// The root's material already has a color, so only its alpha changes and its shader stays
		// Standard. The grandchild's default material gets the alpha shader swapped in and still
		// receives alpha 0.25.
		root.AddComponent<MeshRenderer>().material.color = new Color(1, 0, 0, 1);
		GameObject grandchild = Child(Child(root, "Child"), "Grandchild");
		grandchild.AddComponent<MeshRenderer>();
		root.RecursiveSetAlpha(0.25f);
		Assert.Equal(new Color(1, 0, 0, 0.25f), root.GetComponent<MeshRenderer>().material.color);
		Assert.Equal("Standard", root.GetComponent<MeshRenderer>().material.shader.name);
		Material swapped = grandchild.GetComponent<MeshRenderer>().material;
		Assert.Equal("Unlit/AlphaSelfIllumWithFade", swapped.shader.name);
		Assert.Equal(0.25f, swapped.color.a);
	}

	[Fact]
	public void Events_reach_the_object_and_its_direct_children()
	{
		GameObject root = new GameObject("Root");
		GameObject child = Child(root, "Child"), grandchild = Child(child, "Grandchild");
		PlayMakerFSM[] fsms = { root.AddComponent<PlayMakerFSM>(), child.AddComponent<PlayMakerFSM>(), grandchild.AddComponent<PlayMakerFSM>() };
		// An empty event name sends nothing.
		root.SendEventToGameObject("");
		Assert.Null(fsms[0].Fsm.LastEvent);
		// The child's "Hello" is then overwritten by "Go". The grandchild gets no event, so the
		// recursive send reaches the object and its direct children only.
		child.SendEventToGameObject("Hello");
		root.RecursiveSendEventToGameObject("Go");
		Assert.Equal(new[] { "Go", "Go", null }, System.Array.ConvertAll(fsms, f => f.Fsm.LastEvent?.Name));
	}

	[Fact]
	public void GetChildByName_searches_depth_first_and_Contains_compares_elements()
	{
		GameObject root = new GameObject("Root");
		// The nested "X" under "A" is returned before the later top-level "X", which is the
		// depth-first order.
		GameObject deep = Child(Child(root, "A"), "X");
		Child(root, "X");
		Assert.Same(deep, root.GetChildByName("X"));
		Assert.Null(root.GetChildByName("Y"));
		Assert.True(new[] { "a", "b" }.Contains("b"));
		Assert.False(new[] { 1, 2 }.Contains(3));
	}
}
