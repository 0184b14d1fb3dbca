using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class Velverel_Halloween_NameForScenario : FsmStateAction
	{
		/// <summary>
		/// The 9th character of the great-grandparent's name is the group (1–3), and the 3rd
		/// character of the parent's name is the slot. The name becomes P + slot + 3·(group−1).
		/// Example: group 2, slot 1 gives "P4" and "4_PERS". Other groups rename nothing.
		/// </summary>
		public override void OnEnter()
		{
			GameObject gameObject = base.Owner.transform.parent.parent.parent.gameObject;
			GameObject gameObject2 = base.Owner.transform.parent.gameObject;
			if (gameObject.name.Substring(8, 1) == "1")
			{
				base.Owner.name = "P" + gameObject2.name.Substring(2, 1);
				base.Owner.transform.GetChild(0).name = gameObject2.name.Substring(2, 1) + "_PERS";
				return;
			}
			if (gameObject.name.Substring(8, 1) == "2")
			{
				base.Owner.name = "P" + (int.Parse(gameObject2.name.Substring(2, 1)) + 3).ToString();
				base.Owner.transform.GetChild(0).name = (int.Parse(gameObject2.name.Substring(2, 1)) + 3).ToString() + "_PERS";
				return;
			}
			if (gameObject.name.Substring(8, 1) == "3")
			{
				base.Owner.name = "P" + (int.Parse(gameObject2.name.Substring(2, 1)) + 6).ToString();
				base.Owner.transform.GetChild(0).name = (int.Parse(gameObject2.name.Substring(2, 1)) + 6).ToString() + "_PERS";
			}
		}
	}
}
