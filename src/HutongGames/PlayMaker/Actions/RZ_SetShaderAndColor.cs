/*
 * Sets an optional shader and an RGBA colour on the MeshRenderer of the owner target, and on its
 * descendants when isRecursive is set. Channels are clamped to 0 to 1 on entry. With everyFrame,
 * OnUpdate reapplies both every frame to the transform cached on entry.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Replaces shaders of an object's Renderer component.
	/// </summary>
	[ActionCategory ("FF2_Garrovex")]
	public class RZ_SetShaderAndColor : FsmStateAction
	{
		public FsmOwnerDefault owner;
		public FsmBool isRecursive = true;
		public FsmString shaderName;
		public FsmFloat R;
		public FsmFloat G;
		public FsmFloat B;
		public FsmFloat A;
		public FsmBool everyFrame = false;

		private Transform tr;

		void SetShaderAndColor (Transform trans)
		{
			// Only a MeshRenderer is looked up, so objects with other renderer types are passed
			// over.
			Renderer renderer = trans.GetComponent<MeshRenderer> ();

			if (renderer != null) {

				if (!shaderName.IsNone && shaderName.Value != null && shaderName.Value.Length > 0) {

					//patch. replace RGBA with RGB+A
					if (shaderName.Value.Contains ("RGBA")) {
						// The replacement is written back into shaderName itself, so later calls
						// and other readers of that variable see the RGB+A name.
						shaderName.Value = shaderName.Value.Replace ("RGBA", "RGB+A");
					}

					// Reading renderer.material gives this renderer its own material instance, so
					// shared materials on other objects keep their shader and colour.
					renderer.material.shader = Shader.Find (shaderName.Value);
				}

				renderer.material.color = new Color (R.Value, G.Value, B.Value, A.Value);

			}
		}

		void RecursiveSetShaderAndColor (Transform trans)
		{
			SetShaderAndColor (trans);

			for (int i = 0; i < trans.transform.childCount; i++) {

				SetShaderAndColor (trans.GetChild (i));

				RecursiveSetShaderAndColor (trans.GetChild (i));
			}
		}

		public override void OnEnter ()
		{
			tr = Fsm.GetOwnerDefaultTarget (owner).transform;

			// Each channel is clamped and stored back into its variable, for example an R of 1.4
			// becomes 1 and a B of -0.2 becomes 0.
			if (R.Value > 1) {
				R.Value = 1;
			}
			if (R.Value < 0) {
				R.Value = 0;
			}
			if (G.Value > 1) {
				G.Value = 1;
			}
			if (G.Value < 0) {
				G.Value = 0;
			}
			if (B.Value > 1) {
				B.Value = 1;
			}
			if (B.Value < 0) {
				B.Value = 0;
			}
			if (A.Value > 1) {
				A.Value = 1;
			}
			if (A.Value < 0) {
				A.Value = 0;
			}

			if (isRecursive.Value) {
				RecursiveSetShaderAndColor (tr);
			} else {
				SetShaderAndColor (tr);
			}

			// Without everyFrame the action finishes now. Otherwise it stays active and OnUpdate
			// repeats the same call on tr.
			if (!everyFrame.Value) {
				Finish ();
			}
		}

		public override void OnUpdate ()
		{
			if (isRecursive.Value) {
				RecursiveSetShaderAndColor (tr);
			} else {
				SetShaderAndColor (tr);
			}
		}
	}
}
