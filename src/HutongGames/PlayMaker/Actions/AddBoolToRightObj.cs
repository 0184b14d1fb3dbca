/*
 * Sorts a clicked object by the number at the start of its name. When that number equals
 * CorrectNum, the object gets an "R" prefix and moves under CorrectGObjParent; otherwise it gets
 * an "N" prefix and moves under InCorrectGObjParent. The action finishes within the same OnEnter.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monster_Logic")]
	[Tooltip("Script that assign right/unright bool to obj")]
	public class AddBoolToRightObj : FsmStateAction
	{
		[RequiredField]
		[Tooltip("The GameObject Clicked")]
		public FsmOwnerDefault gameObject;
		[RequiredField]
		[Tooltip("The Correct Number")]
		public FsmInt CorrectNum;
		[RequiredField]
		[Tooltip("The Correct GObj Parent")]
		public FsmGameObject CorrectGObjParent;
		[RequiredField]
		[Tooltip("The InCorrect GObj Parent")]
		public FsmGameObject InCorrectGObjParent;

		public override void OnEnter()
		{
			//Locals
			UnityEngine.GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			// Only one digit is read, and a '0' as the second character turns it into 10: "7b"
			// gives 7 and "10x" gives 10. The name needs at least two characters and a leading
			// digit, or the indexing or int.Parse throws.
			int number = int.Parse (string.Empty + go.name[0]);
			if(go.name[1] == '0')
				number = 10;

			//Check
			bool isCorrect = number == CorrectNum.Value;
					
			//Is Correct
			if(isCorrect)
			{
				go.name = "R" + go.name;
				go.transform.parent = CorrectGObjParent.Value.transform;
			}
			else
			{
				go.name = "N" + go.name;
				go.transform.parent = InCorrectGObjParent.Value.transform;
			}
			
			Finish();
		}	
	}
}
