using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class Halloween_RandPos : FsmStateAction
	{
		public override void OnEnter()
		{
			Vector3 position = base.Owner.transform.position;
			// Draws again until the point lies inside the camera view inset by 200 and at least 50
			// draws have been made. i is kept between entries. After 1000 draws on this entry the
			// last one is moved to the nearest point of the inset view.
			for (int tries = 1; ; tries++)
			{
				// Example: camera at 0, orthographicSize 540, aspect 16/9 gives x in [-760, 760]
				// and y in [-340, 340].
				float right = Camera.main.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect - 200f;
				float left = Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect + 200f;
				float top = Camera.main.transform.position.y + Camera.main.orthographicSize - 200f;
				float bottom = Camera.main.transform.position.y - Camera.main.orthographicSize + 200f;
				// Random offset of up to ±distance on x and y around the owner. z is unchanged.
				this.resPos.Value = new Vector3(position.x + UnityEngine.Random.Range(-this.distance.Value, this.distance.Value), position.y + UnityEngine.Random.Range(-this.distance.Value, this.distance.Value), position.z);
				this.i++;
				if (tries >= 1000)
				{
					this.resPos.Value = new Vector3(Mathf.Clamp(this.resPos.Value.x, left, right), Mathf.Clamp(this.resPos.Value.y, bottom, top), position.z);
					break;
				}
				if (this.resPos.Value.x <= right && this.resPos.Value.x >= left && this.resPos.Value.y <= top && this.resPos.Value.y >= bottom && this.i >= 50)
				{
					break;
				}
			}
			base.Finish();
		}

		public FsmVector3 resPos;

		public FsmFloat distance;

		private int i;
	}
}
