using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("PlayerPrefs")]
	[Tooltip("Returns the value corresponding to key in the preference file if it exists.")]
	public class AN_PlayerPrefsGetDefault : FsmStateAction
	{
		[Tooltip("Case sensitive key.")]
		[CompoundArray("Count", "Key", "Variable")]
		public FsmString[] keys;

		[UIHint(UIHint.Variable)]
		public FsmInt[] variables;

		[UIHint(UIHint.Variable)]
		public FsmInt[] defaultValue;

		public override void Reset()
		{
			keys = new FsmString[1];
			variables = new FsmInt[1];
		}

		public override void OnEnter()
		{
			for (var i = 0; i < keys.Length; i++)
			{
				// Only a key that is set and not empty is read.
				if (!keys[i].IsNone && !keys[i].Value.Equals(string.Empty))
				{
					// A set defaultValue is the fallback for a missing key, else the variable's
					// current value. defaultValue must be at least as long as keys.
					variables[i].Value = PlayerPrefs.GetInt(keys[i].Value, !defaultValue[i].IsNone ? defaultValue[i].Value : variables[i].Value);
				}
			}
			Finish();
		}
	}
}
