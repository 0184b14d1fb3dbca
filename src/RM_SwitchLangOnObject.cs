/*
 * Shows only the direct child named after the current language and hides the others. The language
 * comes either from a global FSM string or from the app state. The choice runs in OnEnable and
 * again in Start. Unless dontDestroy is set, the component then removes itself, so later enables
 * no longer switch the children.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class RM_SwitchLangOnObject : MonoBehaviour 
{
	public bool isTakeFromAppLangVariable;
	public bool dontDestroy;
	
	GameObject needLangObj;

	/// <summary>
	/// Matches case-insensitively among direct children only, and returns null when none match.
	/// </summary>
	GameObject FindChild(GameObject parent, string childName)
	{
		for(int i = 0; i < parent.transform.childCount; i++)
		{
			if (parent.transform.GetChild(i).name.ToLower() == childName.ToLower())
			{
				return(parent.transform.GetChild(i).gameObject);
			}
		}

		return(null);
	}

	void Start()
	{
		if (isTakeFromAppLangVariable)
		{
			needLangObj = FindChild(transform.gameObject, FsmVariables.GlobalVariables.GetFsmString("FunnyFoods/AppLangForTextOnly").Value);
		}
		else
		{
			needLangObj = FindChild(transform.gameObject, GlobalSingletonBehaviour<AppState>.instance.currentLangStr);
		}

		// When no child matches, every child keeps its current active state.
		if (needLangObj != null)
		{
			for(int i = 0; i < transform.childCount;i++)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}

			needLangObj.SetActive(true);
		}

		if (!dontDestroy)
		{
			RM_SwitchLangOnObject script = transform.GetComponent<RM_SwitchLangOnObject>();
			Destroy(script);
		}
	}

	void OnEnable()
	{
		if (isTakeFromAppLangVariable)
		{
			needLangObj = FindChild(transform.gameObject, FsmVariables.GlobalVariables.GetFsmString("FunnyFoods/AppLangForTextOnly").Value);
		}
		else
		{
			needLangObj = FindChild(transform.gameObject, GlobalSingletonBehaviour<AppState>.instance.currentLangStr);
		}
		
		if (needLangObj != null)
		{
			for(int i = 0; i < transform.childCount;i++)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
			
			needLangObj.SetActive(true);
		}
	}
}
