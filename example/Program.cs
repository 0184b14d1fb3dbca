// The start: does the host's part (what Unity and a scene file would) and no more. It builds one
// small scene of the game's own components and FSM actions, steps frames and prints what they did.
using System;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

static class Program
{
	static void Main()
	{
		// Camera.main looks for an active object with this tag, so game code asking for the main
		// camera finds this one. Orthographic size 540 is half the view height, so the view is
		// 1080 units high and 1080 × 16/9 = 1920 wide.
		GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 540;
		camera.aspect = 16f / 9f;

		PlayMakerFSM language = new GameObject("Language").AddComponent<PlayMakerFSM>();
		// EnterState calls the action's OnEnter at once, so the language action has done its entry
		// work before the rest of the scene exists.
		language.Fsm.EnterState(new Total_SetSystemLanguage());

		LorrysPos lorry = new LorrysPos { Level = 1, IndexX = 0, IndexY = 0 };
		new GameObject("Lorry").AddComponent<PlayMakerFSM>().Fsm.EnterState(lorry);

		GameObject detal = new GameObject("Detal");
		detal.transform.position = new Vector3(-600, -200, -100);
		BOX_DetalMoveByCurve flight = new BOX_DetalMoveByCurve
		{
			TargetPosition = new Vector3(400, -300, -400), Gravity = 1000f, Height = 200f, FinishEvent = new FsmEvent("LANDED"),
		};
		PlayMakerFSM flightFsm = detal.AddComponent<PlayMakerFSM>();
		flightFsm.Fsm.EnterState(flight);

		GameObject animals = new GameObject("Animals");
		GameObject template = new GameObject("AnimalTemplate");
		template.AddComponent<BoxCollider>().size = new Vector3(300, 400, 1);
		template.AddComponent<PlayMakerFSM>().SetFsmTemplate(new FsmTemplate { name = "AnimalTouch" });
		new GameObject("Spawner").AddComponent<PlayMakerFSM>().Fsm.EnterState(
			new PE_LoadPers { gameObjectsParent = animals, count = 3, templateObject = template });

		new GameObject("Ticker").AddComponent<FirstPurchaseTicker>();

		int frames = 0;
		// Only the flight action's own Finish ends this loop; frames counts the 1/60 s steps it
		// took.
		while (!flight.Finished)
		{
			Engine.Step(1f / 60f);
			frames++;
		}
		// One more second of frames lets the other components, such as the ticker, keep running
		// after the landing.
		for (int i = 0; i < 60; i++) Engine.Step(1f / 60f);

		Console.WriteLine("Language: {0}, I2 code {1}", PlayerPrefs.GetString("Total/GameLang"), I2.Loc.LocalizationManager.CurrentLanguageCode);
		Console.WriteLine("Lorry: at {0}, starts from {1}", lorry.LorryPos.Value, lorry.StartLorryPos.Value);
		Console.WriteLine("Flight: landed at {0} after {1} frames ({2:F2} s), event {3}", detal.transform.position, frames, flight.storeTime.Value, flightFsm.Fsm.LastEvent.Name);
		// A Transform enumerates its children untyped, hence the Cast.
		Console.WriteLine("Animals: {0}", string.Join(", ", animals.transform.Cast<Transform>().Select(t => t.name + " [" + t.tag + "]")));
		Console.WriteLine("Ticker: {0} s counted, first day {1}", PlayerPrefs.GetInt("Total/TimeToFirstPurchase"), PlayerPrefs.GetString("Total/FirstGameDay"));
	}
}
