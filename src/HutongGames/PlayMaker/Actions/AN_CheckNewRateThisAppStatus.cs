/*
 * On its first update after the state is entered, the action finishes without sending any event.
 */
namespace HutongGames.PlayMaker.Actions {
	public class AN_CheckNewRateThisAppStatus : FsmStateAction {
		public FsmInt prevCountNewRateThisApp;
		public FsmString countShowNewRateThisApp;
		public FsmBool successShow;
		public FsmEvent succeess, showAnother;
		
		public override void OnUpdate() {
			Finish();
		}
	}
}
