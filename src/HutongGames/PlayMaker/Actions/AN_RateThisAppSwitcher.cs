/*
 * On entering the state, sets successShow to false and finishes at once, so anything reading that
 * variable afterwards sees false.
 */
namespace HutongGames.PlayMaker.Actions {
	public class AN_RateThisAppSwitcher : FsmStateAction {
		public FsmInt oldMode;
		public FsmGameObject RateThisAppOld;
		public FsmOwnerDefault _go;
		public FsmInt prevCount;
		public FsmBool successShow;

		public override void OnEnter() {
			successShow.Value = false;
			Finish();
		}
	}
}
