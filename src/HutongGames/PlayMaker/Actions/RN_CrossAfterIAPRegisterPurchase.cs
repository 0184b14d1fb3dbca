/*
 * When iap is null or empty, logs the productName of the owner's IAPUICommandButton component. In
 * every case it then finishes.
 */
namespace HutongGames.PlayMaker.Actions {
	public class RN_CrossAfterIAPRegisterPurchase : FsmStateAction {
		public FsmString iap = string.Empty;
		public override void OnEnter() {
			if(string.IsNullOrEmpty(iap.Value)) {
				UnityEngine.Debug.Log("--------productName for banner: " + Owner.GetComponent<IAPUICommandButton>().productName);
			}
			Finish();
		}

	}
}
