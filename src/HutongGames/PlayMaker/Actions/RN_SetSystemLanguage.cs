/*
 * Reads the saved game language from PlayerPrefs, or on first use takes the app's current language
 * and saves it, then writes it into both FSM string outputs and finishes at once; the global FSM
 * string of the same key is cleared first.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    public class RN_SetSystemLanguage : FsmStateAction
    {
        public FsmString activeLang;
        public FsmString activeLangForSound;

        public override void OnEnter()
        {
            string savedLang = string.Empty;

            FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value = string.Empty;

            savedLang = PlayerPrefs.GetString("Total/GameLang");

            // PlayerPrefs.GetString returns an empty string for a missing key, so this branch runs
            // when nothing was saved, and storing the value sends later calls to the else branch.
            if (savedLang.Length == 0)
            {
                savedLang = GlobalSingletonBehaviour<AppState>.instance.currentLang.ToString();
                UnityEngine.Debug.Log(savedLang);

                PlayerPrefs.SetString("Total/GameLang", savedLang);
                activeLang.Value = savedLang;
                activeLangForSound.Value = savedLang;
            }
            else
            {
                activeLang.Value = savedLang;
                activeLangForSound.Value = savedLang;
            }

            Finish();
        }
    }
}
