namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Waits for a number of frames to pass. Can optionally send an event.
	/// </summary>
	[ActionCategory ("FF2_Garrovex")]
	public class RZ_WaitFrames : FsmStateAction
	{
		[RequiredField]
		public FsmInt frames;
		public FsmEvent finishEvent;
		int counter = 0;
		public override void Reset ()
		{
			frames = 1;
			finishEvent = null;
		}
		
		public override void OnEnter ()
		{
			// counter starts at 1 and OnUpdate increments before comparing, so frames = 3 finishes
			// on the second update.
			counter = 1;
			
			// Zero or negative frames finish at once, without waiting for an update.
			if (frames.Value <= 0) {
				Fsm.Event (finishEvent);
				Finish ();
				return;
			}
		}

		public override void OnUpdate ()
		{
			counter++;
			if (counter > frames.Value) {
				Finish ();
				// Finish runs before the event is sent, and the event is skipped when it is null.
				if (finishEvent != null) {
					Fsm.Event (finishEvent);
				}
			}
		}
	}
}
