using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class LorrysPos : FsmStateAction
	{
		/// <summary>
		/// Puts lorry (IndexX, IndexY) in a screen grid and gives it an off-screen start on the
		/// same row. z drops by 100 per column: column 0 gets -400, column 1 gets -500.
		/// </summary>
		public override void OnEnter()
		{
			if (this.Level.Value == 3)
			{
				this.LorryPos.Value = Vector3.zero;
				this.StartLorryPos.Value = Vector3.zero;
				float orthographicSize = Camera.main.orthographicSize;
				float aspect = Camera.main.aspect;
				int num = this.IndexX.Value + 1;
				int num2 = this.IndexY.Value + 1;
				float num3 = orthographicSize * aspect * 2f;
				float num4 = orthographicSize * 2f;
				// Level 3 starts left of the view and fills columns leftward from the right edge.
				// Example: camera 0, size 540, aspect 16/9: IndexX 0 gives x = 960 − 192 − 480 =
				// 288, and IndexY 0 gives y = −540 + 270 + 90 = −180.
				float x = Camera.main.transform.position.x - orthographicSize * aspect - orthographicSize;
				float num5 = Camera.main.transform.position.x + orthographicSize * aspect - num3 / 10f - num3 / 4f * (float)num;
				float y = Camera.main.transform.position.y - orthographicSize + num4 / 4f + num4 / 12f * (float)num2;
				this.LorryPos.Value = new Vector3(num5, y, (float)(-300 + num * -100));
				this.StartLorryPos.Value = new Vector3(x, y, (float)(-300 + num * -100));
				base.Finish();
				return;
			}
			this.LorryPos.Value = Vector3.zero;
			this.StartLorryPos.Value = Vector3.zero;
			float orthographicSize2 = Camera.main.orthographicSize;
			float aspect2 = Camera.main.aspect;
			int num6 = this.IndexX.Value + 1;
			int num7 = this.IndexY.Value + 1;
			float num8 = orthographicSize2 * aspect2 * 2f;
			float num9 = orthographicSize2 * 2f;
			float x2 = Camera.main.transform.position.x + orthographicSize2 * aspect2 + orthographicSize2;
			// Other levels start right of the view, and columns step width/2.5 from the left edge:
			// IndexX 0 gives −960 + 768 = −192.
			float x3 = Camera.main.transform.position.x - orthographicSize2 * aspect2 + num8 / 2.5f * (float)num6;
			float y2 = Camera.main.transform.position.y - orthographicSize2 + num9 / 4f + num9 / 12f * (float)num7;
			this.LorryPos.Value = new Vector3(x3, y2, (float)(-300 + num6 * -100));
			this.StartLorryPos.Value = new Vector3(x2, y2, (float)(-300 + num6 * -100));
			base.Finish();
		}

		public FsmInt Level;

		public FsmInt IndexX;

		public FsmInt IndexY;

		public FsmVector3 LorryPos;

		public FsmVector3 StartLorryPos;
	}
}
