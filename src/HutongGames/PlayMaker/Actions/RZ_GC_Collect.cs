/*
 * Forces a full garbage collection each time its state is entered.
 */
using HutongGames.PlayMaker;
using System;

namespace HutongGames.PlayMaker.Actions
{
	public class RZ_GC_Collect : FsmStateAction
	{
		public override void OnEnter()
		{
			GC.Collect();
		}
	}
}
