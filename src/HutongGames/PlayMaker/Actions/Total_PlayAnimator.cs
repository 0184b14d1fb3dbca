/*
 * Finds the Animator on the gameObjectAnim target and, on every update, destroys the
 * gameObjectDestroy target whenever layer 0's current state is not named like that object. The
 * action finishes only when no Animator is found.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class Total_PlayAnimator : FsmStateAction
    {
		
		public FsmOwnerDefault gameObjectAnim;
		public FsmOwnerDefault gameObjectDestroy;
		
		private GameObject go;
        private Animator anim;
		
        public override void OnEnter()
		{
			go = Fsm.GetOwnerDefaultTarget(gameObjectAnim);
            anim = go.GetComponent<Animator>();

            if (anim == null)
                Finish();
		}
		
        public override void OnUpdate()
		{
            // The test uses the animating object's own name as the state name.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName(go.name))
            {
                Object.Destroy(Fsm.GetOwnerDefaultTarget(gameObjectDestroy));
            }
		}
	}
}
