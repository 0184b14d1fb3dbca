/*
 * Copies stringValue into stringVariable once, or every frame when everyFrame is set.
 */
using System;
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("FF2_Garrovex")]
	public class RZ_SetStringValue : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmString stringVariable;
		
		public FsmString stringValue;
		
		public bool everyFrame;
		
		public override void Reset()
		{
			stringVariable = null;
			stringValue = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			DoSetStringValue();
			
			if (!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			DoSetStringValue();
		}

		private void DoSetStringValue()
		{
			if (stringVariable == null)
				return;
			// A missing, none or empty source writes String.Empty instead of skipping, so the
			// target is always overwritten.
			if (stringValue == null||stringValue.IsNone||String.IsNullOrEmpty(stringValue.Value))
			{
				stringVariable.Value = String.Empty;
				return;
			}

			stringVariable.Value = stringValue.Value;
		}
	}

}
