/*
 * Loads the sound asset bundle for the current language and publishes it in the global
 * "Total/AssetBandleSound". It times the load with a coroutine that adds frame time to loadTime.
 * The first timed load per language code sends a bucketed load time to analytics. The action
 * finishes as soon as both coroutines start, so the FSM does not wait for the load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace HutongGames.PlayMaker.Actions
{
    public class Total_LoadSoundBandle : FsmStateAction
    {
        FsmObject bandle;
        double loadTime;
        Coroutine timer;

        public override void OnEnter()
        {
            // The global is cleared first, so readers see null until this load succeeds. It stays
            // null if the load fails.
            FsmVariables.GlobalVariables.GetFsmObject("Total/AssetBandleSound").Value = null;

            loadTime = 0f;
            // The timer must start before the load so that loadTime covers the whole load. The
            // stored handle lets either load outcome stop it.
            timer = StartCoroutine(Timer(loadTime, 30));
            StartCoroutine(LoadBandle());

            Finish();
        }

        /// <summary>
        /// Loads "sounds_&lt;language code&gt;" from the streaming assets folder, keeps it and
        /// completes the load. A load that gives no bundle only stops the timer.
        /// </summary>
        IEnumerator LoadBandle()
        {
            AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(System.IO.Path.Combine(Application.streamingAssetsPath, "sounds_" + I2.Loc.LocalizationManager.CurrentLanguageCode));
            yield return request;
            if (request.assetBundle == null)
            {
                StopCoroutine(timer);
                yield break;
            }
            bandle = request.assetBundle;
            OnLoadComplete();
        }

        void OnLoadComplete()
        {
            FsmVariables.GlobalVariables.GetFsmObject("Total/AssetBandleSound").Value = bandle.Value;

            // Rounding to two places happens before the zero test and the bucketing. A load that
            // completes before the timer adds any frame time stays at 0 and sends nothing.
            loadTime = Math.Round(loadTime, 2);
            StopCoroutine(timer);

            if (loadTime > 0)
            {
                Debug.Log("loadTime: " + loadTime);
                // The "<code>_audioLoaded" key marks the language as reported, so each language
                // code sends the event at most once.
                if (!PlayerPrefs.HasKey(I2.Loc.LocalizationManager.CurrentLanguageCode + "_audioLoaded"))
                {
                    PlayerPrefs.SetString(I2.Loc.LocalizationManager.CurrentLanguageCode + "_audioLoaded", "load");
                    Analytics.CustomEvent("AudioBundlesLoadStatus", new Dictionary<string,object>(){{"AudioBundleLoadingTime", LoadTime(loadTime)}});
                }
            }
        }

        string LoadTime(double time)
        {
            // Each bound is exclusive and checked in rising order. For example, 2.5 gives "2<<3",
            // 3 gives "3<<5", and 30 or more gives "30>>".
            if (time < 1d) { return "0<<1"; }
            else if (time < 2d) { return "1<<2"; }
            else if (time < 3d) { return "2<<3"; }
            else if(time < 5d) { return "3<<5"; }
            else if(time < 8d) { return "5<<8"; }
            else if(time < 10d) { return "8<<10"; }
            else if(time < 15d) { return "10<<15"; }
            else if(time < 20d) { return "15<<20"; }
            else if(time < 30d) { return "20<<30"; }
            return "30>>";
        }

        IEnumerator Timer(double time, float duration)
        {
            while (true)
            {
                // This loop runs until OnLoadComplete or a failed load stops it, adding each
                // frame's deltaTime to the shared loadTime field.
                loadTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
