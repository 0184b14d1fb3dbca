/*
 * Renames the owner and its first child. The 9th character of the great-grandparent's name picks
 * group 1–3, and the 3rd character of the parent's name is the slot digit. Group 1 keeps the
 * digit, group 2 adds 3 and group 3 adds 6. For example, slot "2" in group 2 gives P5 and 5_PERS.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class Velverel_Halloween_NameForScenario : FsmStateAction
	{
		public override void OnEnter()
		{
			GameObject groupGO = base.Owner.transform.parent.parent.parent.gameObject;
			GameObject slotGO = base.Owner.transform.parent.gameObject;
			if (groupGO.name.Substring(8, 1) == "1")
			{
				base.Owner.name = "P" + slotGO.name.Substring(2, 1);
				base.Owner.transform.GetChild(0).name = slotGO.name.Substring(2, 1) + "_PERS";
				return;
			}
			if (groupGO.name.Substring(8, 1) == "2")
			{
				base.Owner.name = "P" + (int.Parse(slotGO.name.Substring(2, 1)) + 3);
				base.Owner.transform.GetChild(0).name = (int.Parse(slotGO.name.Substring(2, 1)) + 3) + "_PERS";
				return;
			}
			if (groupGO.name.Substring(8, 1) == "3")
			{
				base.Owner.name = "P" + (int.Parse(slotGO.name.Substring(2, 1)) + 6);
				base.Owner.transform.GetChild(0).name = (int.Parse(slotGO.name.Substring(2, 1)) + 6) + "_PERS";
			}
		}
	}
}
