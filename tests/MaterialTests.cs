/*
 * Checks actions and components that rebuild materials, shaders and particle settings. They cover
 * a dark render-texture silhouette, shader and color setters, shadow copies, hue and ghost shader
 * swaps, and effects driven by animator state, particles or collision messages. Drawn gives each
 * object its own renderer and material, so a test can read the shader name and color after a run
 * or a frame step. Unity objects are tested through their bool conversion, so a false object means
 * it was destroyed.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class MaterialTests : SceneTest
{
	static Material Mat(GameObject go) { return go.GetComponent<MeshRenderer>().material; }

	static GameObject Drawn(GameObject parent, string name, string shader = "Standard")
	{
		GameObject go = parent == null ? new GameObject(name) : Child(parent, name);
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find(shader));
		return go;
	}

	[Fact]
	public void RM_RenderTexture_builds_a_dark_silhouette_and_then_removes_its_camera()
	{
		GameObject pers = new GameObject("Pers");
		GameObject body = Drawn(pers, "Body");
		// The mesh spans (-2, -1) to (2, 1), so its bounds are 4 by 2. That gives a 4×2 texture, a
		// quad with corners on the bounds, an orthographic size of 1 (half of 2) and an aspect of
		// 2 (4/2).
		body.transform.position = new Vector3(10, 5, 0);
		body.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(-2, -1, 0), new Vector3(2, 1, 0) } };
		GameObject holder = new GameObject("Holder");
		FsmTemplate template = new FsmTemplate { name = "Dark" };
		holder.AddComponent<PlayMakerFSM>().SetFsmTemplate(template);
		body.AddComponent<RM_RenderTexture>().GOWithFSMTemplate = holder;

		Engine.Step(0.1f);
		// The silhouette child is named after the root "Pers", not after Body. It starts inactive
		// and carries the holder's FSM template.
		GameObject dark = body.GetChildByName("Pers_DARK");
		Assert.False(dark.activeSelf);
		Assert.Same(template, dark.GetComponent<PlayMakerFSM>().FsmTemplate);
		Material material = Mat(dark);
		Assert.Equal(new Color(0, 0, 0, 1), material.color);
		RenderTexture texture = (RenderTexture)material.mainTexture;
		Assert.Equal(new[] { 4, 2 }, new[] { texture.width, texture.height });
		Assert.Equal(new Vector3[] { new Vector3(-2, -1, 0), new Vector3(-2, 1, 0), new Vector3(2, 1, 0), new Vector3(2, -1, 0) },
			dark.GetComponent<MeshFilter>().mesh.vertices);
		Camera camera = Object.FindObjectOfType<Camera>();
		Assert.Equal(new[] { 1f, 2f }, new[] { camera.orthographicSize, camera.aspect });

		// After 50 frames the camera must be gone and the component removed.
		Frames(50);
		Assert.False(camera);
		Assert.Null(body.GetComponent<RM_RenderTexture>());

		// The group has no renderer of its own, so the texture width of 4 must come from the mesh
		// of its child "Part".
		GameObject group = Child(pers, "Group");
		Drawn(group, "Part").AddComponent<MeshFilter>().mesh = body.GetComponent<MeshFilter>().mesh;
		group.AddComponent<RM_RenderTexture>().GOWithFSMTemplate = holder;
		Engine.Step(0.1f);
		Assert.Equal(4, Mat(group.GetChildByName("Pers_DARK")).mainTexture.width);
	}

	[Fact]
	public void RZ_SetShaderAndColor_clamps_the_channels_and_renames_RGBA_shaders()
	{
		GameObject root = Drawn(null, "Root");
		GameObject child = Drawn(root, "Child");
		// The channels clamp: 1.4 becomes 1, -0.2 becomes 0 and 2 becomes 1. "RGBA" in the shader
		// name becomes "RGB+A", and the new name is written back into shaderName.
		RZ_SetShaderAndColor set = new RZ_SetShaderAndColor { shaderName = "BiniUber/RGBA/TC", R = 1.4f, G = 0.5f, B = -0.2f, A = 2f };
		Run(root, set);
		Assert.Equal("BiniUber/RGB+A/TC", set.shaderName.Value);
		foreach (GameObject go in new[] { root, child })
		{
			Assert.Equal("BiniUber/RGB+A/TC", Mat(go).shader.name);
			Assert.Equal(new Color(1, 0.5f, 0, 1), Mat(go).color);
		}

		GameObject single = Drawn(null, "Single");
		GameObject untouched = Drawn(single, "Untouched");
		// Not recursive and with no shader name: only Single's color changes and its shader stays
		// Standard. The child's material never gets _Color.
		Run(single, new RZ_SetShaderAndColor { isRecursive = false, R = 0f, G = 0f, B = 1f, A = 1f });
		Assert.Equal(new Color(0, 0, 1, 1), Mat(single).color);
		Assert.Equal("Standard", Mat(single).shader.name);
		Assert.False(Mat(untouched).HasProperty("_Color"));
	}

	[Fact]
	public void RZ_CreateShadowObject_gives_each_mesh_a_flat_tinted_copy_with_its_texture()
	{
		GameObject root = Drawn(null, "Root");
		Texture texture = new Texture { name = "skin" };
		Mat(root).mainTexture = texture;
		GameObject child = Drawn(root, "Child");
		Color shadow = new Color(0, 0, 0, 0.5f);
		// With sourceName false every copy is renamed "SHADOW". Root and child get the alpha-blend
		// shader, the shadow color and an outline size of 0, and the root keeps its texture.
		Run(root, new RZ_CreateShadowObject { color = shadow, sourceName = false });
		foreach (GameObject go in new[] { root, child })
		{
			Assert.Equal("SHADOW", go.name);
			Assert.Equal("BiniUber/RGB+A/TC/Blend: Alpha", Mat(go).shader.name);
			Assert.Equal(shadow, Mat(go).color);
			Assert.Equal(0f, Mat(go).GetFloat("_OutlineSize"));
		}
		Assert.Same(texture, Mat(root).mainTexture);

		GameObject named = Drawn(null, "Named");
		Texture alpha = new Texture { name = "alpha" };
		Mat(named).SetTexture("_AlphaMap", alpha);
		// Giving "My/RGB+A" both alpha texture properties lets both receive the source's
		// _AlphaMap. The requested "My/RGBA" is renamed to "My/RGB+A" as above.
		Shader.Find("My/RGB+A").properties.UnionWith(new[] { "_AlphaMap", "_MainTex_Alpha" });
		RZ_CreateShadowObject custom = new RZ_CreateShadowObject { color = shadow, sourceName = true, isRecursive = false, OptionallyShader = "My/RGBA", Alpha = true };
		Run(named, custom);
		Assert.Equal("Named", named.name);
		Assert.Equal("My/RGB+A", Mat(named).shader.name);
		Assert.Same(alpha, Mat(named).GetTexture("_AlphaMap"));
		Assert.Same(alpha, Mat(named).GetTexture("_MainTex_Alpha"));

		GameObject blob = Drawn(null, "Blob");
		Material original = Mat(blob);
		// With everyFrame each run makes a new material. The original and the first copy are
		// destroyed, and only the current one is alive.
		Run(blob, new RZ_CreateShadowObject { color = shadow, everyFrame = true });
		Material first = Mat(blob);
		Engine.Step(0.1f);
		Assert.False(original || first);
		Assert.True(Mat(blob));
	}

	[Fact]
	public void Total_SetFanfareColor_sets_the_hue_of_HSV_materials_only()
	{
		GameObject fanfare = new GameObject("Fanfare");
		GameObject hsv = Drawn(fanfare, "Hsv", "Custom/HSV Tint");
		GameObject plain = Drawn(fanfare, "Plain");
		// H is set to 0.3 on the HSV material only. With an empty Hparameter array the value must
		// still land in 0..1.
		Run(fanfare, new Total_SetFanfareColor { Hparameter = new FsmFloat[] { 0.3f } });
		Assert.Equal(0.3f, Mat(hsv).GetFloat("_H"));
		Assert.False(Mat(plain).HasProperty("_H"));

		Run(fanfare, new Total_SetFanfareColor { Hparameter = new FsmFloat[0] });
		Assert.InRange(Mat(hsv).GetFloat("_H"), 0f, 1f);
	}

	[Fact]
	public void Halloween_MakeGhost_switches_the_head_and_hair_shaders()
	{
		GameObject pers = new GameObject("Pers");
		GameObject body = Child(pers, "Body");
		GameObject front = Drawn(body, "Front");
		GameObject back = Child(body, "Back");
		GameObject head = Drawn(front, "GOLOVA_1"), hand = Drawn(front, "HAND"), hair = Drawn(back, "HAIR");
		// Front, GOLOVA_1 and Back/HAIR get the alpha-blend shader, while HAND keeps Standard.
		// makeNormal then gives the hair another shader and black.
		Run(null, new Halloween_MakeGhost { gameObject = pers });
		foreach (GameObject go in new[] { front, head, hair })
			Assert.Equal("BiniUber/RGBA/TC/Blend: Alpha", Mat(go).shader.name);
		Assert.Equal("Standard", Mat(hand).shader.name);

		Run(null, new Halloween_MakeGhost { gameObject = pers, makeNormal = true });
		Assert.Equal("Unlit/AndroidTransparentCaltavel", Mat(hair).shader.name);
		Assert.Equal(new Color(0, 0, 0, 1), Mat(hair).color);

		GameObject ghost = new GameObject("Ghost");
		GameObject bare = Child(Child(ghost, "Body"), "Front");
		Child(bare.transform.parent.gameObject, "Back");
		GameObject face = Drawn(bare, "GOLOVA");
		// A head named plain "GOLOVA", without the suffix, is matched too.
		Run(null, new Halloween_MakeGhost { gameObject = ghost });
		Assert.Equal("BiniUber/RGBA/TC/Blend: Alpha", Mat(face).shader.name);
	}
}

public class EffectTests : SceneTest
{
	[Fact]
	public void Total_PlayAnimator_destroys_its_target_when_the_animator_leaves_the_state()
	{
		GameObject dance = new GameObject("Dance");
		Animator animator = dance.AddComponent<Animator>();
		animator.Play("Dance");
		GameObject target = new GameObject("Target");
		Total_PlayAnimator play = new Total_PlayAnimator { gameObjectDestroy = target };
		Run(dance, play);
		// While the animator stays in Dance the target survives. Once it plays Idle the target is
		// destroyed, and the Dance object itself stays.
		Engine.Step(0.1f);
		Assert.True(target);
		animator.Play("Idle");
		Engine.Step(0.1f);
		Assert.False(target);
		Engine.Step(0.1f);
		Assert.True(dance);

		// With no Animator on the object the action finishes at once.
		Total_PlayAnimator without = new Total_PlayAnimator();
		Run(new GameObject("NoAnimator"), without);
		Assert.True(without.Finished);
	}

	[Fact]
	public void SetRateAndSpeed_pushes_rate_and_size_every_frame()
	{
		GameObject fountain = new GameObject("Fountain");
		ParticleSystem particles = fountain.AddComponent<ParticleSystem>();
		SetRateAndSpeed set = new SetRateAndSpeed { emissionRate = 20f, size = 3f };
		Run(fountain, set);
		Engine.Step(0.1f);
		Assert.Equal(new[] { 20f, 3f }, new[] { particles.emissionRate, particles.startSize });
		// Both values are pushed every frame, so raising the rate to 40 shows on the next step.
		set.emissionRate.Value = 40;
		Engine.Step(0.1f);
		Assert.Equal(40f, particles.emissionRate);
	}

	[Fact]
	public void Brizgi_turns_on_its_splash_for_box_collider_hits_only()
	{
		GameObject water = new GameObject("Water");
		GameObject splash = Child(water, "Splash");
		splash.SetActive(false);
		water.AddComponent<Brizgi>();
		GameObject ball = new GameObject("Ball");
		ball.AddComponent<SphereCollider>();
		// A sphere collider hit leaves the splash off, and only the box collider turns it on.
		water.SendMessage("OnParticleCollision", ball);
		Assert.False(splash.activeSelf);
		GameObject box = new GameObject("Box");
		box.AddComponent<BoxCollider>();
		water.SendMessage("OnParticleCollision", box);
		Assert.True(splash.activeSelf);
	}

	[Fact]
	public void Dirka_resets_all_its_particles_after_a_hit_at_its_level()
	{
		GameObject ps = new GameObject("PS");
		ParticleSystem particles = ps.AddComponent<ParticleSystem>();
		ParticleSystem.Particle At(float y) { return new ParticleSystem.Particle { position = new Vector3(0, y, 0) }; }
		// The hole sits at y = 2. The first hit has all particles above it, while the second has
		// one at y = 1. The particle count must stay 3 in both cases.
		particles.SetParticles(new[] { At(5), At(6) }, 2);
		GameObject hole = new GameObject("Hole");
		hole.transform.position = new Vector3(0, 2, 0);
		hole.AddComponent<Dirka>().PS = ps;
		Engine.Step(0.1f);

		particles.SetParticles(new[] { At(5), At(6), At(7) }, 3);
		hole.SendMessage("OnParticleCollision", ps);
		Engine.Step(0.1f);
		Assert.Equal(3, particles.particleCount);

		particles.SetParticles(new[] { At(1), At(6), At(7) }, 3);
		hole.SendMessage("OnParticleCollision", ps);
		Engine.Step(0.1f);
		Assert.Equal(3, particles.particleCount);
	}

	[Fact]
	public void RM_StartBackgroundSound_plays_on_start()
	{
		AudioSource source = new GameObject("Music").AddComponent<AudioSource>();
		source.gameObject.AddComponent<RM_StartBackgroundSound>();
		// Nothing plays right after AddComponent, and playback starts with the first step.
		Assert.False(source.isPlaying);
		Engine.Step(0.1f);
		Assert.True(source.isPlaying);
	}
}
