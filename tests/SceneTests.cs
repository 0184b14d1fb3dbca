/*
 * Drives scene actions through SceneTest's helpers: each test builds objects, enters a state with
 * the actions through Run, steps the engine with Engine.Step or Frames, then checks positions,
 * names, parents and finish flags read from the actions' Fsm variables. Tests whose expectations
 * depend on the view create the 1920 by 1080 orthographic camera before Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class SceneTests : SceneTest
{
	/// <summary>
	/// A squared distance under 0.01 means the two points are within 0.1 units of each other.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).x * (expected - actual).x + (expected - actual).y * (expected - actual).y
			+ (expected - actual).z * (expected - actual).z < 0.01f, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void LorrysPos_places_lorries_on_the_screen_grid_per_level()
	{
		MainCamera();
		LorrysPos level3 = new LorrysPos { Level = 3, IndexX = 0, IndexY = 0 };
		LorrysPos other = new LorrysPos { Level = 1, IndexX = 1, IndexY = 1 };
		Run(null, level3, other);

		// Level 3 starts off the left edge at x -1500, while level 1 starts off the right edge at
		// 1500.
		Near(new Vector3(288, -180, -400), level3.LorryPos.Value);
		Near(new Vector3(-1500, -180, -400), level3.StartLorryPos.Value);
		Near(new Vector3(576, -90, -500), other.LorryPos.Value);
		Near(new Vector3(1500, -90, -500), other.StartLorryPos.Value);
	}

	[Fact]
	public void BOX_DetalMoveByCurve_flies_over_frames_and_lands_on_the_target()
	{
		GameObject detal = new GameObject("Detal");
		BOX_DetalMoveByCurve flight = new BOX_DetalMoveByCurve
		{
			TargetPosition = new Vector3(100, 0, -50), Gravity = 1000f, Height = 200f, FinishEvent = new FsmEvent("LANDED"),
		};
		PlayMakerFSM fsm = Run(detal, flight);
		// The airtime is twice the rise time sqrt(2·200/1000) = sqrt(0.4), about 1.265 s.
		Assert.Equal(2 * Mathf.Sqrt(0.4f), flight.storeTime.Value, 3);

		Engine.Step(0.1f);
		// After 0.1 s, x has covered 0.1/1.265 of the 100 and y is 632.5·0.1 minus the 1000·0.01/2
		// = 5 drop, while z is still 0.
		Near(new Vector3(100 / flight.storeTime.Value * 0.1f, Mathf.Sqrt(400000) * 0.1f - 5, 0), detal.transform.position);
		// The depth reaches -50 by 0.7 s, before the object lands.
		Frames(6, 0.1f);
		Assert.Equal(-50, detal.transform.position.z);
		Assert.False(flight.Finished);

		// At 1.3 s the airtime is over, so the object sits exactly on the target.
		Frames(6, 0.1f);
		Assert.Equal(new Vector3(100, 0, -50), detal.transform.position);
		Assert.True(flight.Finished);
		Assert.Equal("LANDED", fsm.Fsm.LastEvent.Name);

		flight.TargetPosition = new Vector3(0, 0, -90);
		fsm.Fsm.EnterState(flight);
		Frames(7, 0.1f);
		Assert.Equal(-90, detal.transform.position.z);
	}

	[Fact]
	public void PE_LoadPers_spawns_distinct_animals_one_per_frame_like_the_template()
	{
		GameObject parent = new GameObject("Animals");
		GameObject template = new GameObject("Template");
		template.AddComponent<BoxCollider>().size = new Vector3(2, 3, 1);
		FsmTemplate touch = new FsmTemplate { name = "Touch" };
		template.AddComponent<PlayMakerFSM>().SetFsmTemplate(touch);

		PE_LoadPers load = new PE_LoadPers { gameObjectsParent = parent, count = 3, templateObject = template };
		Run(null, load);
		// One animal spawns on entry and then one per frame, giving three after two frames.
		Assert.Equal(1, parent.transform.childCount);
		Frames(2);

		Transform[] animals = parent.transform.Cast<Transform>().ToArray();
		Assert.Equal(3, animals.Select(a => a.name).Distinct().Count());
		foreach (Transform animal in animals)
		{
			// Each spawn is tagged after its own name, copies the collider size and shares the
			// same template object.
			Assert.Equal("_ANIMALS/" + animal.name, animal.tag);
			Assert.Equal(new Vector3(2, 3, 1), animal.GetComponent<BoxCollider>().size);
			Assert.Same(touch, animal.GetComponent<PlayMakerFSM>().FsmTemplate);
		}
	}

	[Fact]
	public void PE_LoadPers_spawns_at_most_the_seven_animals_and_finishes()
	{
		GameObject parent = new GameObject("Animals");
		GameObject template = new GameObject("Template");
		Child(Child(template, "Body"), "Head");
		PE_LoadPers load = new PE_LoadPers { gameObjectsParent = parent, count = 8, templateObject = template };
		// The ten second wait turns a hang into a failure, and asking for eight still gives seven.
		Assert.True(Task.Run(() => { Run(null, load); Frames(8); }).Wait(10000));
		Assert.Equal(7, parent.transform.childCount);
		Assert.True(load.Finished);
	}

	[Fact]
	public void PE_LoadPers_with_no_count_spawns_nothing()
	{
		GameObject parent = new GameObject("Animals");
		PE_LoadPers load = new PE_LoadPers { gameObjectsParent = parent, count = 0, templateObject = new GameObject("Template") };
		// A zero count finishes without creating any child.
		Run(null, load);
		Frames(2);
		Assert.True(load.Finished);
		Assert.Equal(0, parent.transform.childCount);
	}

	[Fact]
	public void LorrysPosRight_and_FoodMovingToKuzov_place_from_the_right_and_by_the_lorry()
	{
		MainCamera();
		LorrysPosRight level3 = new LorrysPosRight { LevelR = 3, IndexXR = 0, IndexYR = 0 };
		LorrysPosRight other = new LorrysPosRight { LevelR = 2, IndexXR = 0, IndexYR = 0 };
		GameObject lorry = new GameObject("Lorry");
		lorry.transform.position = new Vector3(10, 20, 30);
		FoodMovingToKuzov level2 = new FoodMovingToKuzov { Lorry = lorry, Level = 2 };
		FoodMovingToKuzov food = new FoodMovingToKuzov { Lorry = lorry, Level = 1 };
		Run(null, level3, other, level2, food);

		// Spawning from the right, level 3 sits at x -240 and level 2 at -192.
		Near(new Vector3(-240, -180, -400), level3.LorryPosR.Value);
		Near(new Vector3(1500, -180, -400), level3.StartLorryPosR.Value);
		Near(new Vector3(-192, -180, -400), other.LorryPosR.Value);
		Assert.True(level3.Finished && other.Finished);
		// For level 2 the offsets from the lorry are (100, 600, -800) up and (100, 300, 100) down,
		// and level 1 uses -100 in x.
		Near(new Vector3(110, 620, -770), level2.FoodPosUp.Value);
		Near(new Vector3(110, 320, 130), level2.FoodPosDown.Value);
		Assert.Equal(new[] { 130f, 330f }, new[] { level2.DownPosZ.Value, level2.ResPosZ.Value });
		Near(new Vector3(-90, 620, -770), food.FoodPosUp.Value);
		Near(new Vector3(-90, 320, 130), food.FoodPosDown.Value);
	}

	[Fact]
	public void Halloween_RandPos_draws_a_point_near_the_owner_inside_the_view()
	{
		MainCamera();
		GameObject ghost = new GameObject("Ghost");
		ghost.transform.position = new Vector3(700, -300, 5);
		// The bounds are the owner's ±100 box cut at x 760 and y -340, which lie 200 inside the
		// half extents 960 and 540, and z is kept.
		for (int i = 0; i < 20; i++)
		{
			Halloween_RandPos rand = new Halloween_RandPos { distance = 100f };
			Run(ghost, rand);
			Vector3 p = rand.resPos.Value;
			Assert.True(p.x >= 600 && p.x <= 760 && p.y >= -340 && p.y <= -200 && p.z == 5, p.ToString());
		}

		// Far off screen, the point is clamped to x 760, and the wait makes a hang fail instead.
		ghost.transform.position = new Vector3(5000, 0, 5);
		Halloween_RandPos far = new Halloween_RandPos { distance = 100f };
		Assert.True(Task.Run(() => Run(ghost, far)).Wait(10000));
		Assert.Equal(760f, far.resPos.Value.x, 2);
	}

	[Fact]
	public void Halloween_Reparent_and_NameForScenario_pick_the_slot_of_the_index()
	{
		GameObject dance = new GameObject("Dance");
		for (int group = 0; group < 3; group++)
		{
			GameObject row = Child(Child(dance, "Group" + group), "Row");
			for (int slot = 0; slot < 3; slot++) Child(row, "PL" + (slot + 1));
		}
		// Index 5 gives group 1, slot 1, which matches counting from one: 4 / 3 = 1 and 4 % 3 = 1.
		FsmVariables.GlobalVariables.GetFsmGameObject("Velverel_Halloween_TanecGO").Value = dance;
		FsmVariables.GlobalVariables.GetFsmInt("Velverel_Halloween_Index").Value = 5;
		Halloween_Reparent reparent = new Halloween_Reparent();
		Run(null, reparent);
		Assert.Same(dance.transform.GetChild(1).GetChild(0).GetChild(1).gameObject, reparent.parent.Value);

		GameObject scenario = new GameObject("Scenario2");
		GameObject slotParent = Child(Child(scenario, "Stage"), "PL1");
		GameObject pers = Child(slotParent, "Pers");
		Child(pers, "Body");
		// Under Scenario2/Stage/PL1 the object becomes P4 and its first child 4_PERS, and renaming
		// the root to Scenario4 keeps P4.
		Run(pers, new Velverel_Halloween_NameForScenario());
		Assert.Equal("P4", pers.name);
		Assert.Equal("4_PERS", pers.transform.GetChild(0).name);

		scenario.name = "Scenario4";
		Run(pers, new Velverel_Halloween_NameForScenario());
		Assert.Equal("P4", pers.name);
	}

	[Fact]
	public void AddBoolToRightObj_sorts_the_tapped_number_under_its_parent()
	{
		GameObject right = new GameObject("Right"), wrong = new GameObject("Wrong");
		GameObject three = new GameObject("3x"), ten = new GameObject("10");
		// The name 3x counts as 3, so it gets an R prefix and the correct parent, while 10 gets N
		// and the wrong parent.
		Run(three, new AddBoolToRightObj { CorrectNum = 3, CorrectGObjParent = right, InCorrectGObjParent = wrong });
		Run(ten, new AddBoolToRightObj { CorrectNum = 3, CorrectGObjParent = right, InCorrectGObjParent = wrong });
		Assert.Equal("R3x", three.name);
		Assert.Same(right.transform, three.transform.parent);
		Assert.Equal("N10", ten.name);
		Assert.Same(wrong.transform, ten.transform.parent);
	}

	[Fact]
	public void GetChildNumEvFrame_wraps_the_index_and_refreshes_every_frame()
	{
		GameObject parent = new GameObject("Parent");
		for (int i = 0; i < 3; i++) Child(parent, "C" + i);
		// 5 % 3 = 2 gives C2, and after a fourth child is added the next frame gives 5 % 4 = 1,
		// which is C1.
		GetChildNumEvFrame get = new GetChildNumEvFrame { childIndex = 5, EveryFrame = true };
		Run(parent, get);
		Assert.Equal("C2", get.store.Value.name);
		Child(parent, "C3");
		Engine.Step(0.1f);
		Assert.Equal("C1", get.store.Value.name);
	}

	[Fact]
	public void RZ_START_GetRandomAnim_picks_an_onscreen_animal_not_among_the_last_picks()
	{
		MainCamera();
		GameObject map = new GameObject("Map");
		// Only the animals at x -500, 0, 300 and 900 (indices 0 to 3) are expected as picks.
		float[] xs = { -500, 0, 300, 900, 5000, 0, 0 };
		for (int i = 0; i < xs.Length; i++)
		{
			GameObject animal = Child(map, "A" + i);
			animal.transform.position = new Vector3(xs[i], 0, 0);
			// Each animal has an idle clip and a clip named jump plus its index, so the chosen
			// clip name identifies the animal.
			Animation anim = Child(Child(animal, "MASK"), "Anim" + i).AddComponent<Animation>();
			anim.AddClip(new AnimationClip(), "idle");
			anim.AddClip(new AnimationClip(), "jump" + i);
		}
		RZ_START_GetRandomAnim pick = new RZ_START_GetRandomAnim();
		PlayMakerFSM fsm = Run(map, pick);
		List<int> picks = new List<int>();
		for (int n = 0; n < 8; n++)
		{
			if (n > 0) fsm.Fsm.EnterState(pick);
			int index = int.Parse(pick.gameObject.Value.name.Substring(4));
			Assert.InRange(index, 0, 3);
			// A pick may not repeat any of the three picks before it.
			Assert.DoesNotContain(index, picks.Skip(Math.Max(0, picks.Count - 3)));
			Assert.Equal("jump" + index, pick.name.Value);
			picks.Add(index);
		}
	}
}
