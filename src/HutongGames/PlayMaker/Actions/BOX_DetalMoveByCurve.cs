/*
 * Moves the owner along a ballistic arc from its position on entry to TargetPosition, peaking
 * Height above the higher of the two endpoints. OnEnter solves the launch speeds and the flight
 * time from Gravity and writes that time to storeTime. OnUpdate then advances x at constant speed
 * and y under gravity each frame. Halfway through the flight the depth switches once to the
 * target's z. Once the flight time has passed, the object snaps onto the target, FinishEvent is
 * sent if set, and the action ends.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("BOX_Transform")]
	public class BOX_DetalMoveByCurve : FsmStateAction
	{
		public override void OnEnter()
		{
			this.time = 0f;
			this.once = true;
			this.go = base.Fsm.GetOwnerDefaultTarget(this.gameObject);
			Vector3 position = this.go.transform.position;
			Vector3 target = this.TargetPosition.Value;
			this.x1 = position.x;
			this.x2 = target.x;
			this.y1 = position.y;
			this.y2 = target.y;
			this.z = position.z;
			this.ym = Mathf.Max(this.y1, this.y2) + this.Height.Value;
			this.h = Mathf.Abs(this.ym - this.y1);
			this.dh = Mathf.Abs(this.ym - this.y2);
			this.g = this.Gravity.Value;
			// The launch speed needed to rise h under gravity g is sqrt(2gh); for example, h = 8
			// and g = 4 give vy1 = 8 and a rise time t1 = 2.
			this.vy1 = Mathf.Sqrt(this.h * (2f * this.g));
			this.vy2 = Mathf.Sqrt(this.dh * (2f * this.g));
			this.t1 = this.vy1 / this.g;
			this.t2 = this.vy2 / this.g;
			this.t = this.t1 + this.t2;
			this.vx = (this.x2 - this.x1) / this.t;
			this.xm = this.x1 + this.vx * this.t1;
			this.storeTime.Value = this.t;
		}

		public override void OnUpdate()
		{
			this.time += Time.deltaTime;
			if (this.time > this.t)
			{
				this.go.transform.position = this.TargetPosition.Value;
				if (this.FinishEvent != null)
				{
					base.Fsm.Event(this.FinishEvent);
				}
				base.Finish();
				return;
			}
			if (this.time > this.t / 2f && this.once)
			{
				this.z = this.TargetPosition.Value.z;
				this.once = false;
			}
			float x = this.x1 + this.vx * this.time;
			float y = this.y1 + this.vy1 * this.time - this.g * this.time * this.time / 2f;
			this.go.transform.position = new Vector3(x, y, this.z);
		}

		public FsmOwnerDefault gameObject;

		public FsmVector3 TargetPosition;

		public FsmFloat Gravity;

		public FsmFloat storeTime;

		public FsmEvent FinishEvent;

		public FsmFloat Height;

		private GameObject go;

		private float x1;

		private float x2;

		private float xm;

		private float y1;

		private float y2;

		private float ym;

		private float h;

		private float dh;

		private float vx;

		private float vy1;

		private float vy2;

		private float t;

		private float t1;

		private float t2;

		private float g;

		private float z;

		private float time;

		private bool once = true;
	}
}
