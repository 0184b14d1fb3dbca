/*
 * Builds one string from the before-parts, a language code and the after-parts, and writes it to
 * storeResult. This happens once on entering the state, or again on every update when everyFrame
 * is set.
 */
using System;
using System.Linq;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    public class RZ_BuildReadyLangString : FsmStateAction
    {
		[RequiredField]
        public FsmString[] stringPartsBeforeLang;

		[RequiredField]
		public FsmString langStringPart;

		
		public FsmString[] stringPartsAfterLang;

		[UIHint(UIHint.Variable)]
		[RequiredField]
		public FsmString storeResult;

		public bool everyFrame;

		string result;
		
		public override void Reset() 
		{
			// Defaults to three empty slots before the language and none after it.
			stringPartsBeforeLang = new FsmString[3];
			stringPartsAfterLang = new FsmString[] {};
			everyFrame = false;
		}

		public override void OnEnter() 
		{
			DoBuildString();

			if (!everyFrame)
			{
				Finish();
			}
		}
		
		public override void OnUpdate() 
		{
			DoBuildString();
		}

		void DoBuildString()
		{
			if (storeResult == null) return;
				
			result = string.Empty;

			for(int i = 0; i < stringPartsBeforeLang.Length; i++)
			{
				result += stringPartsBeforeLang[i];
			}

			// The current language is lowercased and appended only when it exactly equals one of
			// the ReadyLanguages enum names; otherwise "en" is appended. For example, "FR" becomes
			// "fr" only when a name "fr" exists.
			string[] strarr = System.Enum.GetNames(typeof(ReadyLanguages));
			result += strarr.Contains(GlobalSingletonBehaviour<AppState>.instance.currentLangStr.ToLower()) ? GlobalSingletonBehaviour<AppState>.instance.currentLangStr.ToLower() : "en";
			
			for(int i = 0; i < stringPartsAfterLang.Length; i++)
			{
				result += stringPartsAfterLang[i];
			}

			
			
			storeResult.Value = result;
		}
    }

}
