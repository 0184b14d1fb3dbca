/*
 * Derives points from the Lorry's position: FoodPosUp at y+600, z-800, FoodPosDown at y+300,
 * z+100, plus DownPosZ at z+100 and ResPosZ at z+300. Level 2 shifts both points by +100 in x and
 * any other level by -100; nothing else differs between the levels.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class FoodMovingToKuzov : FsmStateAction
	{
		public override void OnEnter()
		{
			Vector3 position = this.Lorry.Value.transform.position;
			if (this.Level.Value == 2)
			{
				this.FoodPosUp.Value = new Vector3(position.x + 100f, position.y + 600f, position.z - 800f);
				this.FoodPosDown.Value = new Vector3(position.x + 100f, position.y + 300f, position.z + 100f);
				this.DownPosZ.Value = position.z + 100f;
				this.ResPosZ.Value = position.z + 300f;
				return;
			}
			this.FoodPosUp.Value = new Vector3(position.x - 100f, position.y + 600f, position.z - 800f);
			this.FoodPosDown.Value = new Vector3(position.x - 100f, position.y + 300f, position.z + 100f);
			this.DownPosZ.Value = position.z + 100f;
			this.ResPosZ.Value = position.z + 300f;
		}

		public FsmGameObject Lorry;

		public FsmVector3 FoodPosUp;

		public FsmVector3 FoodPosDown;

		public FsmFloat DownPosZ;

		public FsmFloat ResPosZ;

		public FsmInt Level;
	}
}
