/*
 * Stamps the first launch time once and counts whole seconds of play time in PlayerPrefs.
 * RZ_FirstPurchaseConvertor later reads both keys. Start writes the stamp only if none exists and
 * resumes the stored count. Update adds one second for each full second of frame time and saves
 * every frame.
 */
using System;
using UnityEngine;

public class FirstPurchaseTicker : MonoBehaviour {

    int seconds;
    int day;
    int minute;
    int hour;
    int month;
    int year;
    float ticker;

    string firstDay;
    string dayS;
    DateTime date;


    void Start()
    {
        dayS = PlayerPrefs.GetString("Total/FirstGameDay");
        // GetString returns an empty string for a missing key, so the stamp is written only on the
        // first run.
        if (dayS.Length == 0)
        {
            minute = System.DateTime.Now.Minute;
            hour = System.DateTime.Now.Hour;
            day = System.DateTime.Now.Day;
            month = System.DateTime.Now.Month;
            year = System.DateTime.Now.Year;

            // Fields are not zero-padded and each one ends with an underscore, so a one-digit
            // month takes a single character. The convertor finds each field by searching for the
            // next underscore.
            firstDay = year + "_" + month + "_" + day + "_" + hour + "_" + minute + "_";

            PlayerPrefs.SetString("Total/FirstGameDay", firstDay);
        }

        seconds = PlayerPrefs.GetInt("Total/TimeToFirstPurchase", 0);

        PlayerPrefs.Save();
    }
    
    void Update()
    {
        ticker += Time.deltaTime;

        // Each full second is counted; the part past it carries over to the next.
        if (ticker >= 1)
        {
            PlayerPrefs.SetInt("Total/TimeToFirstPurchase", ++seconds);
            ticker -= 1;
        }

        PlayerPrefs.Save();
    }
}
