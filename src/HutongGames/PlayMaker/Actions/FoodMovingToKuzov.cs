using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class FoodMovingToKuzov : FsmStateAction
	{
		/// <summary>
		/// Places the food relative to the lorry. Level 2 puts x 100 to the right, other levels 100
		/// to the left. The raised point is 600 up and 800 lower in z. The drop point is 300 up and
		/// 100 higher in z. The final z is 300 above the lorry's.
		/// </summary>
		public override void OnEnter()
		{
			Vector3 position = this.Lorry.Value.transform.position;
			if (this.Level.Value == 2)
			{
				float x = position.x + 100f;
				float y = position.y + 600f;
				float z = position.z - 800f;
				this.FoodPosUp.Value = new Vector3(x, y, z);
				float x2 = position.x + 100f;
				float y2 = position.y + 300f;
				float num = position.z + 100f;
				this.FoodPosDown.Value = new Vector3(x2, y2, num);
				this.DownPosZ.Value = num;
				this.ResPosZ.Value = position.z + 300f;
				return;
			}
			float x3 = position.x - 100f;
			float y3 = position.y + 600f;
			float z2 = position.z - 800f;
			this.FoodPosUp.Value = new Vector3(x3, y3, z2);
			float x4 = position.x - 100f;
			float y4 = position.y + 300f;
			float num2 = position.z + 100f;
			this.FoodPosDown.Value = new Vector3(x4, y4, num2);
			this.DownPosZ.Value = num2;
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
