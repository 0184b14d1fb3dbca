/*
 * Places a lorry in a grid over the main orthographic camera view, with IndexXR plus one as the
 * column and IndexYR plus one as the row. LorryPosR is the slot. StartLorryPosR is a point at the
 * same height and depth, one orthographic size beyond the right edge, in both branches. Higher
 * columns get lower z.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class LorrysPosRight : FsmStateAction
	{
		public override void OnEnter()
		{
			if (this.LevelR.Value == 3)
			{
				this.LorryPosR.Value = Vector3.zero;
				this.StartLorryPosR.Value = Vector3.zero;
				float orthographicSize = Camera.main.orthographicSize;
				float aspect = Camera.main.aspect;
				int column = this.IndexXR.Value + 1;
				int row = this.IndexYR.Value + 1;
				float viewWidth = orthographicSize * aspect * 2f;
				float viewHeight = orthographicSize * 2f;
				float startX = Camera.main.transform.position.x + orthographicSize * aspect + orthographicSize;
				// On level 3, columns count rightward from the left edge in quarter widths after
				// an eighth; for example, width 2000 and column 1 give left + 250 + 500.
				float lorryX = Camera.main.transform.position.x - orthographicSize * aspect + viewWidth / 8f + viewWidth / 4f * column;
				float y = Camera.main.transform.position.y - orthographicSize + viewHeight / 4f + viewHeight / 12f * row;
				this.LorryPosR.Value = new Vector3(lorryX, y, -300 + column * -100);
				this.StartLorryPosR.Value = new Vector3(startX, y, -300 + column * -100);
				base.Finish();
				return;
			}
			this.LorryPosR.Value = Vector3.zero;
			this.StartLorryPosR.Value = Vector3.zero;
			float orthographicSize2 = Camera.main.orthographicSize;
			float aspect2 = Camera.main.aspect;
			int column2 = this.IndexXR.Value + 1;
			int row2 = this.IndexYR.Value + 1;
			float viewWidth2 = orthographicSize2 * aspect2 * 2f;
			float viewHeight2 = orthographicSize2 * 2f;
			float startX2 = Camera.main.transform.position.x + orthographicSize2 * aspect2 + orthographicSize2;
			// Other levels step width / 2.5 per column, so width 2000 and column 2 give left +
			// 1600.
			float lorryX2 = Camera.main.transform.position.x - orthographicSize2 * aspect2 + viewWidth2 / 2.5f * column2;
			float y2 = Camera.main.transform.position.y - orthographicSize2 + viewHeight2 / 4f + viewHeight2 / 12f * row2;
			this.LorryPosR.Value = new Vector3(lorryX2, y2, -300 + column2 * -100);
			this.StartLorryPosR.Value = new Vector3(startX2, y2, -300 + column2 * -100);
			base.Finish();
		}

		public FsmInt LevelR;

		public FsmInt IndexXR;

		public FsmInt IndexYR;

		public FsmVector3 LorryPosR;

		public FsmVector3 StartLorryPosR;
	}
}
