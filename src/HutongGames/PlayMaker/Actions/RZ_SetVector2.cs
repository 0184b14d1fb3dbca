/*
 * Copies Vector2Value into Vector2Variable, then replaces x or y with whichever of those floats is
 * set, and finishes. For example, (1, 2) with x set to 5 gives (5, 2).
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class RZ_SetVector2 : FsmStateAction
	{
		public FsmVector2 Vector2Variable;
		public FsmVector2 Vector2Value;
		public FsmFloat x;
		public FsmFloat y;

		public override void OnEnter ()
		{
			Vector2Variable.Value = Vector2Value.Value;

			if(!x.IsNone) {
				Vector2Variable.Value = new Vector2 (x.Value, Vector2Variable.Value.y);
			}
			if(!y.IsNone) {
				Vector2Variable.Value = new Vector2 (Vector2Variable.Value.x, y.Value);
			}
			
			Finish ();
		}
	}
}
