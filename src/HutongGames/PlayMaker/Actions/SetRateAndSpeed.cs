/*
 * Finds the owner target's ParticleSystem on entry, then copies emissionRate and size into its
 * emission rate and start size every frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class SetRateAndSpeed : FsmStateAction
	{
		public override void OnEnter()
		{
			this.part = base.Fsm.GetOwnerDefaultTarget(this.gameObject).GetComponent<ParticleSystem>();
		}

		public override void OnUpdate()
		{
			this.part.emissionRate = this.emissionRate.Value;
			this.part.startSize = this.size.Value;
		}

		public FsmOwnerDefault gameObject;

		public FsmFloat emissionRate;

		public FsmFloat size;

		private ParticleSystem part;
	}
}
