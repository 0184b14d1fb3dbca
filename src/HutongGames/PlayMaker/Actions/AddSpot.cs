/*
 * Resolves the owner-default target GameObject and finishes as soon as the state is entered,
 * without changing the object.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_GameObject")]
	[Tooltip("Verification Correct Number Click")]
	public class AddSpot : FsmStateAction
	{
		[RequiredField]
		[Tooltip("The GameObject Clicked")]
		public FsmOwnerDefault gameObject;

		public override void OnEnter()
		{
			//Locals
			UnityEngine.GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);	
			Finish();
		}	
	}
}
