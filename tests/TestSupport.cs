/*
 * Base for the scene tests, which resets static engine and app state for each test and supplies
 * FSM, camera, child and frame helpers.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Engine state is static: one test at a time, each from a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	/// <summary>
	/// xUnit builds a new instance per test, so this runs before each one, and API level 0 and a
	/// reachable network form the baseline that tests change.
	/// </summary>
	protected SceneTest()
	{
		SceneManager.LoadScene("Test");
		PlayerPrefs.DeleteAll();
		FsmVariables.GlobalVariables = new FsmVariables();
		UnityEngine.Analytics.Analytics.sentEvents.Clear();
		Application.openedURLs.Clear();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		RemoteSettings.values.Clear();
		ReviewRequestProxy.requests.Clear();
		SysUtilsProxy.apiLevel = 0;
		InAppProducts.instance.CountryCode = MageAppCountryCode.none;
		I2.Loc.LocalizationManager.CurrentLanguageCode = "en";
		AppState.instance.currentLang = MageAppUILang.en;
	}

	/// <summary>An FSM on the owner (a new object when none) entering a state of these actions.</summary>
	protected static PlayMakerFSM Run(GameObject owner, params FsmStateAction[] actions)
	{
		// The FSM is returned so that a test can re-enter the state.
		PlayMakerFSM fsm = (owner ?? new GameObject("FSM")).AddComponent<PlayMakerFSM>();
		fsm.Fsm.EnterState(actions);
		return fsm;
	}

	protected static Camera MainCamera()
	{
		// Size 540 at a 16:9 aspect gives a 1920 by 1080 view.
		Camera camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 540;
		camera.aspect = 16f / 9f;
		return camera;
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// False keeps the default local transform, which places the child at the parent's origin.
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	protected static void Frames(int count, float deltaTime = 1f / 60f)
	{
		// The default is 1/60 s per frame.
		for (int i = 0; i < count; i++) Engine.Step(deltaTime);
	}
}
