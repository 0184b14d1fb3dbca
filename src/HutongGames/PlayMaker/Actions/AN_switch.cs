/*
 * Shows the owner target only when the PlayerPrefs key named by prefs exists and holds the int 1.
 * A missing key or any other value hides it, then the action finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class AN_switch : FsmStateAction
	{
		public FsmOwnerDefault obj;
		public FsmString prefs;
		
		GameObject go;
		
		public override void OnEnter() {
			go = Fsm.GetOwnerDefaultTarget(obj);
			
			if(!PlayerPrefs.HasKey(prefs.Value))
			{
				go.SetActive(false);
				
			}
			else {
					if(PlayerPrefs.GetInt(prefs.Value) == 1)
					{
						go.SetActive(true);
					}
					else {
						go.SetActive(false);
					}
				}
			
			Finish();  
		}
	}
}
