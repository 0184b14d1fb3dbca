/*
 * Measures how long its state stays active. Entering clears timer and records the local clock;
 * exiting writes the elapsed seconds rounded to one decimal, for example "2.4". The action never
 * finishes on its own.
 */
using UnityEngine;
using System;
using Math = System.Math;

namespace HutongGames.PlayMaker.Actions
{
	public class RN_Timer : FsmStateAction
	{
		public FsmString timer;
		DateTime enterTime;
		
		public override void OnEnter ()
		{
			enterTime = DateTime.Now;
			timer.Value = string.Empty;
		}
		
		public override void OnExit ()
		{
			timer.Value = ((float)Math.Round((DateTime.Now - enterTime).TotalSeconds,1)).ToString ();
		}
	}
}
