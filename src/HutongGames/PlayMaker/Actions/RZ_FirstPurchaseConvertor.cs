/*
 * Turns the first-purchase timings into bucket labels in three FSM strings. It reads the ticker's
 * play seconds, the time elapsed since the stamped first launch, and the global "Total/IAPwait"
 * count. The wait count is then reset to 0. Everything runs in OnEnter, and the action finishes in
 * the same frame.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;

namespace HutongGames.PlayMaker.Actions
{
    public class RZ_FirstPurchaseConvertor : FsmStateAction
    {

        public FsmString PlayTimeSeconds;
        public FsmString PlayTimeDays;
        public FsmString WaitTime;

        int seconds;
        int day;
        int minute;
        int hour;
        int month;
        int year;
        int seporatorIndexM;
        int seporatorIndexD;
        int seporatorIndexH;
        int seporatorIndexMin;
        
        public override void OnEnter()
        {
            seconds = PlayerPrefs.GetInt("Total/TimeToFirstPurchase", 0);

            // Each upper bound is inclusive. For example, 600 seconds gives "0-10 minutes" and 601
            // gives "10-30 minutes".
            if (seconds <= 600)
            {
                PlayTimeSeconds.Value = "0-10 minutes";
            }
            else if (seconds <= 1800)
            {
                PlayTimeSeconds.Value = "10-30 minutes";
            }
            else if (seconds <= 3600)
            {
                PlayTimeSeconds.Value = "30-60 minutes";
            }
            else if (seconds <= 7200)
            {
                PlayTimeSeconds.Value = "1-2 hour";
            }
            else if (seconds <= 10800)
            {
                PlayTimeSeconds.Value = "2-3 hour";
            }
            else if (seconds <= 18000)
            {
                PlayTimeSeconds.Value = "3-5 hour";
            }
            else if (seconds <= 36000)
            {
                PlayTimeSeconds.Value = "5-10 hour";
            }
            else if (seconds <= 72000)
            {
                PlayTimeSeconds.Value = "10-20 hour";
            }
            else
            {
                PlayTimeSeconds.Value = "20+ hour";
            }

            // An empty or missing stamp makes the Substring calls throw, so FirstPurchaseTicker
            // must have stored the stamp first.
            string firstDay = PlayerPrefs.GetString("Total/FirstGameDay");

            // The year is the first four characters, and month, day, hour and minute each end at
            // the next underscore. For example, if the month is 3, index 5 holds "3" and the next
            // underscore is at 6, so the month is the one character between them. The trailing
            // underscore after the minute gives the last IndexOf its end.
            year = Int32.Parse(firstDay.Substring(0, 4));
            seporatorIndexM = firstDay.IndexOf("_", 5);
            month = Int32.Parse(firstDay.Substring(5, seporatorIndexM - 5));
            seporatorIndexD = firstDay.IndexOf("_", seporatorIndexM + 1);
            day = Int32.Parse(firstDay.Substring(seporatorIndexM + 1, seporatorIndexD - (seporatorIndexM + 1)));
            seporatorIndexH = firstDay.IndexOf("_", seporatorIndexD + 1);
            hour = Int32.Parse(firstDay.Substring(seporatorIndexD + 1, seporatorIndexH - (seporatorIndexD + 1)));
            seporatorIndexMin = firstDay.IndexOf("_", seporatorIndexH + 1);
            minute = Int32.Parse( firstDay.Substring(seporatorIndexH + 1, seporatorIndexMin - (seporatorIndexH + 1)) );


            // Seconds are set to 0 because the stamp keeps minute precision. Both sides of the
            // subtraction use local time from DateTime.Now.
            DateTime firstGameDay = new DateTime(year, month, day, hour, minute, 0);

            TimeSpan timeBetweenNow = DateTime.Now - firstGameDay;

            // Within the first day the Hours component is the whole hours elapsed; from 24 hours on
            // the span is labelled by whole days.
            if (timeBetweenNow.Days < 1)
            {
                // Hours counts whole hours, so 3 h 59 m still gives "0-3 hour" and 4 h 30 m gives
                // "3-5 hour".
                if ((DateTime.Now - firstGameDay).Hours <= 3)
                {
                    PlayTimeDays.Value = "0-3 hour";
                }
                else if ((DateTime.Now - firstGameDay).Hours <= 5)
                {
                    PlayTimeDays.Value = "3-5 hour";
                }
                else if ((DateTime.Now - firstGameDay).Hours <= 10)
                {
                    PlayTimeDays.Value = "5-10 hour";
                }
                else if ((DateTime.Now - firstGameDay).Hours <= 23)
                {
                    PlayTimeDays.Value = "10-23 hour";
                }
            }
            else
            {
                // Days is at least 1 in this branch, so "2-3 days" covers 1 to 3 whole days, the
                // second day on.
                if ((DateTime.Now - firstGameDay).Days <= 3)
                {
                    // For example, 8 days and 2 hours has Days 8, which falls through to "7-10
                    // days".
                    PlayTimeDays.Value = "2-3 days";
                }
                else if ((DateTime.Now - firstGameDay).Days <= 7)
                {
                    PlayTimeDays.Value = "3-7 days";
                }
                else if ((DateTime.Now - firstGameDay).Days <= 10)
                {
                    PlayTimeDays.Value = "7-10 days";
                }
                else if ((DateTime.Now - firstGameDay).Days <= 15)
                {
                    PlayTimeDays.Value = "10-15 days";
                }
                else if ((DateTime.Now - firstGameDay).Days <= 30)
                {
                    PlayTimeDays.Value = "15-30 days";
                }
                else if ((DateTime.Now - firstGameDay).Days >= 30)
                {
                    PlayTimeDays.Value = "30+ days";
                }
            }

            // The global wait count is bucketed like the play seconds. It is then zeroed, so the
            // next conversion starts from a fresh count.
            seconds = FsmVariables.GlobalVariables.GetFsmInt("Total/IAPwait").Value;
            if (seconds <= 10)
            {
                WaitTime.Value = "0-10 seconds";
            }
            else if (seconds <= 30)
            {
                WaitTime.Value = "10-30 seconds";
            }
            else if (seconds <= 60)
            {
                WaitTime.Value = "30-60 seconds";
            }
            else if (seconds <= 90)
            {
                WaitTime.Value = "60-90 seconds";
            }
            else if (seconds <= 120)
            {
                WaitTime.Value = "90-120 seconds";
            }
            else if (seconds <= 150)
            {
                WaitTime.Value = "120-150 seconds";
            }
            else if (seconds <= 180)
            {
                WaitTime.Value = "150-180 seconds";
            }
            else if (seconds <= 600)
            {
                WaitTime.Value = "180-600 seconds";
            }
            else if (seconds > 600)
            {
                WaitTime.Value = ">600 seconds";
            }
            FsmVariables.GlobalVariables.GetFsmInt("Total/IAPwait").Value = 0;

            PlayerPrefs.Save();

            Finish();
        }
    }

}
