using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    public class RN_SetSystemLanguage : FsmStateAction
    {
        public FsmString activeLang;
        public FsmString activeLangForSound;

        public override void OnEnter()
        {
            string _array = string.Empty;

            FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value = string.Empty;

            // An empty saved value means first run. The app's current language is then stored, so
            // later runs keep it even if the app language changes.
            _array = (PlayerPrefs.GetString("Total/GameLang"));

            if (_array.Length == 0)
            {
                _array = GlobalSingletonBehaviour<AppState>.instance.currentLang.ToString();
                UnityEngine.Debug.Log(_array);

                PlayerPrefs.SetString("Total/GameLang", _array.ToString());
                activeLang.Value = _array.ToString();
                activeLangForSound.Value = _array.ToString();
            }
            else
            {
                activeLang.Value = (_array.ToString());
                activeLangForSound.Value = (_array.ToString());
            }

            Finish();
        }
    }
}
