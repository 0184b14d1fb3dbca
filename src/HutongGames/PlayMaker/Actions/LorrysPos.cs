/*
 * Places a lorry in a grid over the main orthographic camera view, with IndexX plus one as the
 * column and IndexY plus one as the row. LorryPos is the slot. StartLorryPos is a point at the
 * same height and depth that lies outside the view, past the left edge on level 3 and past the
 * right edge otherwise. Higher columns get lower z.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class LorrysPos : FsmStateAction
	{
		public override void OnEnter()
		{
			if (this.Level.Value == 3)
			{
				this.LorryPos.Value = Vector3.zero;
				this.StartLorryPos.Value = Vector3.zero;
				float orthographicSize = Camera.main.orthographicSize;
				float aspect = Camera.main.aspect;
				int column = this.IndexX.Value + 1;
				int row = this.IndexY.Value + 1;
				float viewWidth = orthographicSize * aspect * 2f;
				float viewHeight = orthographicSize * 2f;
				float startX = Camera.main.transform.position.x - orthographicSize * aspect - orthographicSize;
				float lorryX = Camera.main.transform.position.x + orthographicSize * aspect - viewWidth / 10f - viewWidth / 4f * column;
				// Rows start a quarter of the view height above the bottom and step by a twelfth;
				// for example, height 1000 and row 2 give bottom + 250 + 167.
				float y = Camera.main.transform.position.y - orthographicSize + viewHeight / 4f + viewHeight / 12f * row;
				// Depth is -300 minus 100 per column, so column 1 sits at z -400 and column 2 at
				// -500.
				this.LorryPos.Value = new Vector3(lorryX, y, -300 + column * -100);
				this.StartLorryPos.Value = new Vector3(startX, y, -300 + column * -100);
				base.Finish();
				return;
			}
			this.LorryPos.Value = Vector3.zero;
			this.StartLorryPos.Value = Vector3.zero;
			float orthographicSize2 = Camera.main.orthographicSize;
			float aspect2 = Camera.main.aspect;
			int column2 = this.IndexX.Value + 1;
			int row2 = this.IndexY.Value + 1;
			float viewWidth2 = orthographicSize2 * aspect2 * 2f;
			float viewHeight2 = orthographicSize2 * 2f;
			float startX2 = Camera.main.transform.position.x + orthographicSize2 * aspect2 + orthographicSize2;
			// On other levels, columns count rightward from the left edge in steps of width / 2.5;
			// for example, width 2000 and column 1 give left + 800.
			float lorryX2 = Camera.main.transform.position.x - orthographicSize2 * aspect2 + viewWidth2 / 2.5f * column2;
			float y2 = Camera.main.transform.position.y - orthographicSize2 + viewHeight2 / 4f + viewHeight2 / 12f * row2;
			this.LorryPos.Value = new Vector3(lorryX2, y2, -300 + column2 * -100);
			this.StartLorryPos.Value = new Vector3(startX2, y2, -300 + column2 * -100);
			base.Finish();
		}

		public FsmInt Level;

		public FsmInt IndexX;

		public FsmInt IndexY;

		public FsmVector3 LorryPos;

		public FsmVector3 StartLorryPos;
	}
}
