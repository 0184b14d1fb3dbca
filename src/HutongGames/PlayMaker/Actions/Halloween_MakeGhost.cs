/*
 * Swaps shaders on parts of a hierarchy under the target's first child. One shader or the other is
 * applied depending on makeNormal. The targets are that child's first child, those of its children
 * whose names contain "GOLOVA", and the children of its second child whose names contain "HAIR".
 * The action then finishes.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class Halloween_MakeGhost : FsmStateAction
	{
		public override void OnEnter()
		{
			this.count = this.gameObject.Value.transform.GetChild(0).GetChild(0).childCount;
			this.SetShaderParameters(this.gameObject.Value.transform.GetChild(0).GetChild(0).gameObject);
			for (int i = 0; i < this.count; i++)
			{
				if (this.gameObject.Value.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.name.Contains("GOLOVA"))
				{
					this.SetShaderParameters(this.gameObject.Value.transform.GetChild(0).GetChild(0).GetChild(i).gameObject);
				}
			}
			this.count = this.gameObject.Value.transform.GetChild(0).GetChild(1).childCount;
			for (int j = 0; j < this.count; j++)
			{
				if (this.gameObject.Value.transform.GetChild(0).GetChild(1).GetChild(j).gameObject.name.Contains("HAIR"))
				{
					this.SetShaderParameters(this.gameObject.Value.transform.GetChild(0).GetChild(1).GetChild(j).gameObject);
				}
			}
			base.Finish();
		}

		private void SetShaderParameters(GameObject go)
		{
			// Objects without a MeshRenderer are skipped. Reading .material gives the renderer its
			// own material instance, so the shader and colour change only this object.
			if (go.GetComponent<MeshRenderer>())
			{
				this.mat = go.GetComponent<MeshRenderer>().material;
			}
			else
			{
				return;
			}
			if (this.makeNormal)
			{
				this.mat.shader = Shader.Find("Unlit/AndroidTransparentCaltavel");
				this.mat.color = new Color(0f, 0f, 0f, 1f);
				return;
			}
			this.mat.shader = Shader.Find("BiniUber/RGBA/TC/Blend: Alpha");
		}

		public FsmGameObject gameObject;

		private Material mat;

		public bool makeNormal;

		private int count;
	}
}
