using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class SceneTests : SceneTest
{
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
		Assert.Equal(2 * Mathf.Sqrt(0.4f), flight.storeTime.Value, 3);

		Engine.Step(0.1f);
		Near(new Vector3(100 / flight.storeTime.Value * 0.1f, Mathf.Sqrt(400000) * 0.1f - 5, 0), detal.transform.position);
		Frames(6, 0.1f);
		Assert.Equal(-50, detal.transform.position.z);
		Assert.False(flight.Finished);

		Frames(6, 0.1f);
		Assert.Equal(new Vector3(100, 0, -50), detal.transform.position);
		Assert.True(flight.Finished);
		Assert.Equal("LANDED", fsm.Fsm.LastEvent.Name);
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
		Assert.Equal(1, parent.transform.childCount);
		Frames(2);

		Transform[] animals = parent.transform.Cast<Transform>().ToArray();
		Assert.Equal(3, animals.Select(a => a.name).Distinct().Count());
		foreach (Transform animal in animals)
		{
			Assert.Equal("_ANIMALS/" + animal.name, animal.tag);
			Assert.Equal(new Vector3(2, 3, 1), animal.GetComponent<BoxCollider>().size);
			Assert.Same(touch, animal.GetComponent<PlayMakerFSM>().FsmTemplate);
		}
	}

	[Fact]
	public void PE_LoadPers_with_no_count_spawns_nothing()
	{
		GameObject parent = new GameObject("Animals");
		PE_LoadPers load = new PE_LoadPers { gameObjectsParent = parent, count = 0, templateObject = new GameObject("Template") };
		Run(null, load);
		Frames(2);
		Assert.True(load.Finished);
		Assert.Equal(0, parent.transform.childCount);
	}
}
