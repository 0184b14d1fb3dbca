/*
 * Picks a slot object from the global TanecGO by the global index. Indices 1–3 fall in child 0,
 * 4–6 in child 1 and 7–9 in child 2, each under that group's first child. For example, index 5
 * gives group 1, slot 1. Indices above 9 leave parent unchanged.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class Halloween_Reparent : FsmStateAction
	{
		public override void OnEnter()
		{
			int index = FsmVariables.GlobalVariables.GetFsmInt("Velverel_Halloween_Index").Value;
			GameObject tanecGO = FsmVariables.GlobalVariables.GetFsmGameObject("Velverel_Halloween_TanecGO").Value;
			if (index <= 3)
			{
				this.parent.Value = tanecGO.transform.GetChild(0).GetChild(0).GetChild(index - 1).gameObject;
			}
			if (index <= 6 && index > 3)
			{
				this.parent.Value = tanecGO.transform.GetChild(1).GetChild(0).GetChild(index - 4).gameObject;
			}
			if (index <= 9 && index > 6)
			{
				this.parent.Value = tanecGO.transform.GetChild(2).GetChild(0).GetChild(index - 7).gameObject;
			}
			base.Finish();
		}

		public FsmGameObject parent;
	}
}
