/*
 * Exercises the parental gate, review, store page, purchase message, banner log and tile order
 * actions. Taps are sent as OnMouseDown messages, and results are read from the lists and state
 * the base class resets: review requests, opened URLs, the console and PlayerPrefs. The gate is
 * found by its object name.
 */
using System;
using System.IO;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
	/// <summary>
	/// The message reaches every behaviour on the button that handles a press.
	/// </summary>
	static void Touch(GameObject button) { button.SendMessage("OnMouseDown"); }

	[Fact]
	public void Total_CallPG_opens_the_parental_gate_when_the_widget_asks_for_it()
	{
		GameObject button = new GameObject("Parents");
		Total_CallPG callPG = button.AddComponent<Total_CallPG>();
		callPG.widgetSettings.parentalGate = false;
		Touch(button);
		// With the gate off, no gate object appears.
		Assert.Null(GameObject.Find("ParentalGate"));

		callPG.widgetSettings.parentalGate = true;
		Touch(button);
		Assert.NotNull(GameObject.Find("ParentalGate").GetComponent<ParentalGateView>());
	}

	[Fact]
	public void Closing_the_parental_gate_calls_back_with_the_view()
	{
		MonoBehaviour closed = null;
		// The callback fires when the gate object is destroyed and receives the gate's view.
		AppState.instance.parentalGateSvc.CreateUIView(view => closed = view);
		ParentalGateView gate = GameObject.Find("ParentalGate").GetComponent<ParentalGateView>();
		Assert.Null(closed);
		UnityEngine.Object.Destroy(gate.gameObject);
		Assert.Same(gate, closed);
	}

	[Fact]
	public void RN_System_RW_Control_asks_for_a_review_once_then_opens_the_store_page()
	{
		GameObject button = new GameObject("Rate");
		RN_System_RW_Control control = button.AddComponent<RN_System_RW_Control>();
		SysUtilsProxy.apiLevel = 103;
		// Here the gate comes first, the review request waits until it closes, and no URL opens.
		Touch(button);
		Assert.Empty(ReviewRequestProxy.requests);
		UnityEngine.Object.Destroy(GameObject.Find("ParentalGate"));
		Assert.Single(ReviewRequestProxy.requests);
		Assert.Empty(Application.openedURLs);

		control.widgetSettings.parentalGate = false;
		// After one review has been requested, the next tap opens the store page directly.
		Touch(button);
		Assert.Equal(new[] { "market://details?id=com.publisher.gamefull" }, Application.openedURLs);
		Assert.Null(GameObject.Find("ParentalGate"));

		ReviewRequestProxy.requests.Clear();
		SysUtilsProxy.apiLevel = 102;
		Touch(button);
		Application.internetReachability = NetworkReachability.NotReachable;
		SysUtilsProxy.apiLevel = 103;
		Touch(button);
		Assert.Empty(ReviewRequestProxy.requests);
		// At the lower level, and when offline at the higher level, each tap opens the store page,
		// giving three URLs in all.
		Assert.Equal(3, Application.openedURLs.Count);
	}

	[Fact]
	public void Total_ShowSystemRW_asks_for_a_review_only_when_it_may()
	{
		// The first run uses API level 0 from the base constructor and the second runs offline, so
		// neither makes a request.
		Run(null, new Total_ShowSystemRW());
		SysUtilsProxy.apiLevel = 200;
		Application.internetReachability = NetworkReachability.NotReachable;
		Run(null, new Total_ShowSystemRW());
		Assert.Empty(ReviewRequestProxy.requests);

		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		// Two actions entering together still make only one request and open nothing.
		Run(null, new Total_ShowSystemRW(), new Total_ShowSystemRW());
		Assert.Single(ReviewRequestProxy.requests);
		Assert.Empty(Application.openedURLs);
	}

	[Fact]
	public void AN_destroyInapp_sends_close_to_the_purchase_ui()
	{
		IAPAction? received = null;
		Action<IAPAction, string> listener = (action, product) => received = action;
		Messenger.AddListener("mg_iapUICommand", listener);
		try
		{
			AN_destroyInapp destroy = new AN_destroyInapp();
			Run(null, destroy);
			Assert.Equal(IAPAction.Close, received);
			Assert.True(destroy.Finished);
		}
		finally
		{
			// The listener is removed in finally because the messenger outlives the test and is
			// not reset.
			Messenger.RemoveListener("mg_iapUICommand", listener);
		}
	}

	[Fact]
	public void RN_CrossAfterIAPRegisterPurchase_logs_the_buttons_product_without_an_iap()
	{
		GameObject button = new GameObject("Buy");
		button.AddComponent<IAPUICommandButton>().productName = "all_games";
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Output is captured and restored in finally, and the exact log shows one line for the
		// button's product and none for the object without a button.
		Console.SetOut(log);
		try
		{
			Run(button, new RN_CrossAfterIAPRegisterPurchase());
			Run(new GameObject("NoButton"), new RN_CrossAfterIAPRegisterPurchase { iap = "all_games" });
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal("--------productName for banner: all_games" + Environment.NewLine, log.ToString());
	}

	[Fact]
	public void Total_IAPGamesOrder_gives_the_tiles_the_materials_in_the_saved_order()
	{
		// The saved keys set the tile order, and each tile gets the material with the matching
		// name whatever the material array's order.
		PlayerPrefs.SetString("Total/GamesOrder", "NUM_FUN_ROL");
		FsmGameObject[] tiles = new FsmGameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// GameObject and Material convert implicitly to their Fsm wrappers.
			tiles[i] = new GameObject("Tile" + i);
			tiles[i].Value.AddComponent<UnityEngine.UI.Image>();
		}
		FsmMaterial[] materials = new FsmMaterial[3];
		string[] names = { "ROL", "NUM", "FUN" };
		for (int i = 0; i < 3; i++) materials[i] = new Material(Shader.Find("UI/Default")) { name = names[i] };

		Total_IAPGamesOrder order = new Total_IAPGamesOrder { gameObjects = tiles, gameMaterials = materials };
		PlayMakerFSM fsm = Run(null, order);
		Assert.Equal(new[] { "NUM", "FUN", "ROL" }, Array.ConvertAll(tiles, t => t.Value.GetComponent<UnityEngine.UI.Image>().material.name));

		PlayerPrefs.SetString("Total/GamesOrder", "FUN_ROL_NUM");
		// Re-entering the state rereads the preference.
		fsm.Fsm.EnterState(order);
		Assert.Equal(new[] { "FUN", "ROL", "NUM" }, Array.ConvertAll(tiles, t => t.Value.GetComponent<UnityEngine.UI.Image>().material.name));
	}

	[Fact]
	public void The_rate_and_banner_actions_finish_as_their_code_says()
	{
		AN_RateThisAppSwitcher switcher = new AN_RateThisAppSwitcher { successShow = true };
		AN_CheckNewRateThisAppStatus status = new AN_CheckNewRateThisAppStatus();
		RN_CrossAfterIAPShowBanner banner = new RN_CrossAfterIAPShowBanner();
		AddSpot spot = new AddSpot();
		Run(null, switcher, status, banner, spot);
		// The switcher clears successShow, and the switcher, banner and spot actions finish on
		// entry, while the status action finishes after one frame.
		Assert.False(switcher.successShow.Value);
		Assert.True(switcher.Finished && banner.Finished && spot.Finished);
		Assert.False(status.Finished);
		Engine.Step(0.1f);
		Assert.True(status.Finished);
	}
}
