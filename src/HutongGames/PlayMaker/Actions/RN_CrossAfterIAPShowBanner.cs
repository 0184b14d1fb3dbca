/*
 * Finishes as soon as the state is entered and does nothing else.
 */
namespace HutongGames.PlayMaker.Actions {
	public class RN_CrossAfterIAPShowBanner : FsmStateAction {

		public override void OnEnter() {
			Finish();
		}
	}
} 
