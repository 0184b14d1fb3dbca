/*
 * On entering the state, broadcasts a Close command with an empty string on the mg_iapUICommand
 * channel through Messenger, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	public class AN_destroyInapp : FsmStateAction {
		public FsmOwnerDefault own;
		GameObject _go;

		public override void OnEnter() {
			_go = Fsm.GetOwnerDefaultTarget(own);

			Messenger.Broadcast<IAPAction, string>("mg_iapUICommand", IAPAction.Close, string.Empty);
			Finish();
		}
	}
}
