/*
 * Sends equalOne when the PlayerPrefs key named by prefs exists and holds the int 1. A missing key
 * or any other stored value only finishes the action.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class An_hasKey : FsmStateAction
	{
		public FsmOwnerDefault obj;
		public FsmString prefs;
		public FsmEvent equalOne;
		GameObject go;

		public override void OnEnter()
		{
			go = Fsm.GetOwnerDefaultTarget(obj);

			 if(!PlayerPrefs.HasKey(prefs.Value))
			{               
				Finish();
			}           
			else if(PlayerPrefs.GetInt(prefs.Value) == 1)
			{
				   Fsm.Event(equalOne);
			}
			 else
				  Finish();  
			Finish();
		}
	}
}
