/*
 * Extension helpers for arrays and GameObjects: a linear array search, world-scale setting,
 * animation checks and rewinding, alpha changes, FSM event sending, child lookup by name, and
 * sound loading from a bundle held in a global FSM variable. The "Recursive" helpers reach
 * different depths, so check each one before relying on it.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public static class RZExtensions
{
	/// <summary>
	/// Compares with Equals from index 0 and stops at the first match. An empty array gives false,
	/// and a null element met before a match throws.
	/// </summary>
	public static bool Contains<T>(this T[] array, T element)
	{
		for(int i = 0; i < array.Length; i++)
		{
			if(array[i].Equals(element))
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Divides the target scale by the parent's lossyScale on each axis: parent (2,4,1) and target
	/// (1,1,1) give local (0.5,0.25,1). A parent axis scale of zero yields infinity or NaN, and a
	/// null GameObject is ignored.
	/// </summary>
	public static void SetGlobalScale(this GameObject go, float x, float y, float z)
	{
		if (go != null)
		{

			if (go.transform.parent != null)
			{
				var pScale = go.transform.parent.lossyScale;
				go.transform.localScale = new Vector3(x / pScale.x, y / pScale.y, z / pScale.z);
			}
			else
			{
				go.transform.localScale = new Vector3(x, y, z);
			}
		}
	}
	
	/// <summary>
	/// Works like the float overload but dereferences go without a null check.
	/// </summary>
	public static void SetGlobalScale(this GameObject go, Vector3 scale)
	{
		if (go.transform.parent != null)
		{
			var pScale = go.transform.parent.lossyScale;
			go.transform.localScale = new Vector3(scale.x / pScale.x, scale.y / pScale.y, scale.z / pScale.z);
		}
		else
		{
			go.transform.localScale = new Vector3(scale.x, scale.y, scale.z);
		}
	}
	
	
	/// <summary>
	/// Checks this object, then each descendant depth-first when isRecursive is set, and returns
	/// true on the first playing animation. An empty name means any clip counts.
	/// </summary>
	public static bool IsAnimationPlaying(this GameObject go, string name = "", bool isRecursive = false)
	{
		bool retVal = false;
		
		retVal = IsAnimationPlay(go, name);
		
		if (retVal) return retVal;
		
		if (isRecursive)
		{
			for(int i = 0; i < go.transform.childCount; i++)
			{
				retVal = IsAnimationPlaying(go.transform.GetChild(i).gameObject, name, true);
				
				if (retVal) return retVal;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns false when the object has no Animation component.
	/// </summary>
	static bool IsAnimationPlay(GameObject go, string name = "")
	{
		Animation anim;
		
		if ((anim = go.GetComponent<Animation>()) != null)
		{
			if (!string.IsNullOrEmpty(name))
			{
				return anim.IsPlaying(name);
			}
			
			return anim.isPlaying;
		}
			
		return false;
	}
	
	public static void SetAlpha(this GameObject go, float alpha)
	{
		if (go)
		{
			MeshRenderer rend = go.GetComponent<MeshRenderer>();
			
			if(rend != null)
			{
				// A material without _Color gets a different shader so its alpha can be set.
				// Accessing rend.material gives this renderer its own material instance.
				if (!rend.material.HasProperty("_Color"))
				{
					rend.material.shader = Shader.Find("Unlit/AlphaSelfIllumWithFade");
				}
				
				Color col = rend.material.color;
				
				col.a = alpha;
				rend.material.color = col;
			}
		}
	}
	
	/// <summary>
	/// Recursive alpha changer for gameObject
	/// parent first, childs next
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	/// <param name='alpha'>
	/// Alpha.
	/// </param>
	public static void RecursiveSetAlpha(this GameObject go, float alpha)
	{
		if (go)
		{
			go.SetAlpha(alpha);
			
			for(int i = 0; i < go.transform.childCount; i++)
			{
				go.transform.GetChild(i).gameObject.SetAlpha(alpha);
				go.transform.GetChild(i).gameObject.RecursiveSetAlpha(alpha);
			}
		}
	}
	
	public static void ResetAnimation(this GameObject go)
	{
		if (go != null)
		{
			Animation anim;
			if ((anim = go.GetComponent<Animation>()) != null)
			{
				// Each playing state is rewound to time 0 and sampled once, so the object shows
				// the first frame. The state is then disabled, so it no longer advances.
				foreach(AnimationState anims in anim)
				{
					string animname = anims.name;
					if (anim.IsPlaying(animname))
					{
						anims.time = 0.0f;
						anims.enabled = true;
						anim.Sample();
						anims.enabled = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Resets only this object and its direct children, not deeper descendants.
	/// </summary>
	public static void RecursiveResetAnimation(this GameObject go)
	{
		if (go)
		{
			go.ResetAnimation();
			
			for(int i = 0; i < go.transform.childCount; i++)
			{
				go.transform.GetChild(i).gameObject.ResetAnimation();
			}
		}
	}
	
	public static void SendEventToGameObject(this GameObject go, string eventName)
	{
		if (go && !string.IsNullOrEmpty(eventName))
		{
			PlayMakerFSM fsm = null;
			
			// Only the PlayMakerFSM returned by GetComponent receives the event.
			if((fsm = go.GetComponent<PlayMakerFSM>()))
			{
				fsm.SendEvent(eventName);
			}
		}
	}
	
	/// <summary>
	/// Sends the event to this object and its direct children only.
	/// </summary>
	public static void RecursiveSendEventToGameObject(this GameObject go, string eventName)
	{
		if (go && !string.IsNullOrEmpty(eventName))
		{
			go.SendEventToGameObject(eventName);
			
			for(int i = 0; i < go.transform.childCount; i++)
			{
				go.transform.GetChild(i).gameObject.SendEventToGameObject(eventName);
			}
		}
	}
	
	
	/// <summary>
	/// Searches depth-first in pre-order and returns the first match. An empty or null name never
	/// matches, so the search visits the whole hierarchy and returns null.
	/// </summary>
	public static GameObject GetChildByName(this GameObject go, string name)
	{
		if (go == null) return null;
		
		GameObject retVar;
		
		foreach(Transform tr in go.transform)
		{
			if (!string.IsNullOrEmpty(name) && tr.name == name) return tr.gameObject;
			
			retVar = tr.gameObject.GetChildByName(name);
			
			if (retVar != null) return retVar;
		}
		
		return null;
	}

	/// <summary>
	/// Looks for a .wav clip and then an .ogg clip under "assets/resources/sounds/", using the file
	/// name lowercased: "Jump" first tries "assets/resources/sounds/jump.wav". It returns null when
	/// the global variable is not an AssetBundle, the bundle lists no assets, neither path is
	/// listed, or loading yields no clip.
	/// </summary>
	public static AudioClip GetSoundFromAssetBundle(string fileName)
	{
		AudioClip clip;

		AssetBundle obj = FsmVariables.GlobalVariables.GetFsmObject("Total/AssetBandleSound").Value as AssetBundle;
		if (obj == null) return null;

		string[] assetNames = obj.GetAllAssetNames();
		if (assetNames == null || assetNames.Length == 0)
		{
			Debug.LogError(string.Format("Bandle is empty"));
			return null;
		}

		string resName = "assets/resources/sounds/" + fileName.ToLower() + ".wav";

		// The .ogg path is tried only when the .wav path is not listed; a listed .wav that fails
		// to load returns null.
		if (assetNames.Contains(resName))
		{
			Debug.Log(string.Format("Try to play: {0}", resName));

			clip = obj.LoadAsset<AudioClip>(resName);

			if (clip)
			{
				return clip;
			}
		}
		else
		{
		   resName = "assets/resources/sounds/" + fileName.ToLower() + ".ogg";
		   if (assetNames.Contains(resName))
		   {
				Debug.Log(string.Format("Try to play: {0}", resName));

				clip = obj.LoadAsset<AudioClip>(resName);

				if (clip)
				{
					return clip;
				}
		   }
		   else
		   {
				Debug.Log(string.Format("No clip: {0}", resName));
				return null;
		   }
		}

		return null;
	}

	
}
