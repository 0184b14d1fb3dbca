/*
 * Replaces the material on the owner's mesh renderers with a new tinted one, built from a named or
 * default shader. The new material keeps the old main texture, optionally the old alpha textures,
 * and takes its color from the action. With isRecursive the child hierarchy is processed too. With
 * everyFrame the swap repeats on every update, using the transform cached in OnEnter.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("FF2_Garrovex")]
    public class RZ_CreateShadowObject : FsmStateAction
    {
        public FsmOwnerDefault obj;
		public FsmColor color;
        public FsmBool isRecursive = true;
		public FsmBool sourceName;
		public FsmBool Alpha;
		public FsmBool everyFrame = false;
		
		public FsmString OptionallyShader;
		Transform tr;
		
        public override void OnEnter()
        {
			tr = Fsm.GetOwnerDefaultTarget(obj).transform;
			
			if (isRecursive.Value)
			{
				RecursiveCreateShadowObject(tr);
			} 
			else
			{
				CreateShadowObject(tr);
			}
			
			if (!everyFrame.Value) Finish();
		}
		
		public override void OnUpdate()
		{
			if (isRecursive.Value)
			{
				RecursiveCreateShadowObject(tr);
			} 
			else
			{
				CreateShadowObject(tr);
			}
		}

		void CreateShadowObject(Transform trans)
		{
			MeshRenderer rend;
			
			if ((rend = trans.GetComponent<MeshRenderer>()) != null)
			{
				
				if(!sourceName.Value)
					trans.name = "SHADOW";

				Material mOrigin = rend.material;
				Material mNew = rend.material;
				
				if (!string.IsNullOrEmpty(OptionallyShader.Value))
				{
					string has_Shader = string.Empty;
					// The "RGBA" to "RGB+A" rewrite is written back into the FSM variable, so
					// later runs and other readers of that variable see the rewritten shader name.
					if(OptionallyShader.Value.Contains("RGBA"))
					{
						OptionallyShader.Value = OptionallyShader.Value.Replace("RGBA", "RGB+A");
					}
					
					mNew = new Material(Shader.Find(OptionallyShader.Value));
				} 
				else
                {
					mNew = new Material(Shader.Find("BiniUber/RGB+A/TC/Blend: Alpha"));
				}
				// The suffix is a random ID from 0 up to an exclusive upper end, which itself
				// varies between 32717 and 33144 because of the inner Random.Range.
				mNew.name = string.Format("{0}_ID{1}_mat", trans.name, Random.Range(0, 32767 + Random.Range(-50,378)));

				
				mNew.color = color.Value;
				mNew.mainTexture = mOrigin.mainTexture;



				// With Alpha set, the new material copies _AlphaMap from the old one. It fills
				// _MainTex_Alpha from the old _MainTex_Alpha, or from the old _AlphaMap when the
				// old shader lacks that property.
				if (Alpha.Value)
				{
					if(mNew.HasProperty("_AlphaMap"))
					{
						mNew.SetTexture("_AlphaMap", mOrigin.GetTexture("_AlphaMap"));
					}

					if(mNew.HasProperty("_MainTex_Alpha"))
					{
						if(mOrigin.HasProperty("_MainTex_Alpha"))
						{
						mNew.SetTexture("_MainTex_Alpha", mOrigin.GetTexture("_MainTex_Alpha"));
						}
						else
						{
						mNew.SetTexture("_MainTex_Alpha", mOrigin.GetTexture("_AlphaMap"));
						}

					}
				}

				mNew.SetFloat("_OutlineSize", 0f);
				mNew.SetFloat("_TexInfluence", 0f);
				mNew.SetVector("_OutlineColor", new Vector4(0,0,0,0));
				rend.material = mNew;
				// The replaced material was this renderer's own copy; it is released so that
				// repeated runs do not pile up materials.
				Object.Destroy(mOrigin);
			}
		}
		
		/// <summary>
		/// Visits the given transform and then its descendants depth-first.
		/// </summary>
		void RecursiveCreateShadowObject(Transform trans)
		{
			CreateShadowObject(trans);
			
			for(int i = 0; i < trans.childCount; i++)
			{
				CreateShadowObject(trans.GetChild(i));
				RecursiveCreateShadowObject(trans.GetChild(i));
			}
		}

    }
}
