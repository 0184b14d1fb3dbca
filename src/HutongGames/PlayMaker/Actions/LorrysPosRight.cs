using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class LorrysPosRight : FsmStateAction
	{
		/// <summary>
		/// Right-side version of LorrysPos with R-suffixed variables. The row height and z per
		/// column are the same.
		/// </summary>
		public override void OnEnter()
		{
			if (this.LevelR.Value == 3)
			{
				this.LorryPosR.Value = Vector3.zero;
				this.StartLorryPosR.Value = Vector3.zero;
				float orthographicSize = Camera.main.orthographicSize;
				float aspect = Camera.main.aspect;
				int num = this.IndexXR.Value + 1;
				int num2 = this.IndexYR.Value + 1;
				float num3 = orthographicSize * aspect * 2f;
				float num4 = orthographicSize * 2f;
				// Level 3 starts right of the view. Columns step a quarter width after an
				// eighth-width margin from the left edge. Example: width 1920, IndexX 0 gives −960
				// + 240 + 480 = −240.
				float x = Camera.main.transform.position.x + orthographicSize * aspect + orthographicSize;
				float num5 = Camera.main.transform.position.x - orthographicSize * aspect + num3 / 8f + num3 / 4f * (float)num;
				float y = Camera.main.transform.position.y - orthographicSize + num4 / 4f + num4 / 12f * (float)num2;
				this.LorryPosR.Value = new Vector3(num5, y, (float)(-300 + num * -100));
				this.StartLorryPosR.Value = new Vector3(x, y, (float)(-300 + num * -100));
				base.Finish();
				return;
			}
			this.LorryPosR.Value = Vector3.zero;
			this.StartLorryPosR.Value = Vector3.zero;
			float orthographicSize2 = Camera.main.orthographicSize;
			float aspect2 = Camera.main.aspect;
			int num6 = this.IndexXR.Value + 1;
			int num7 = this.IndexYR.Value + 1;
			float num8 = orthographicSize2 * aspect2 * 2f;
			float num9 = orthographicSize2 * 2f;
			float x2 = Camera.main.transform.position.x + orthographicSize2 * aspect2 + orthographicSize2;
			// Outside level 3 the columns step width/2.5 from the left edge, as in LorrysPos.
			float x3 = Camera.main.transform.position.x - orthographicSize2 * aspect2 + num8 / 2.5f * (float)num6;
			float y2 = Camera.main.transform.position.y - orthographicSize2 + num9 / 4f + num9 / 12f * (float)num7;
			this.LorryPosR.Value = new Vector3(x3, y2, (float)(-300 + num6 * -100));
			this.StartLorryPosR.Value = new Vector3(x2, y2, (float)(-300 + num6 * -100));
			base.Finish();
		}

		public FsmInt LevelR;

		public FsmInt IndexXR;

		public FsmInt IndexYR;

		public FsmVector3 LorryPosR;

		public FsmVector3 StartLorryPosR;
	}
}
