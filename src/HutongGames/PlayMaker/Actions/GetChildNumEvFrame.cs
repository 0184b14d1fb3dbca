/*
 * Stores a child of the target GameObject, picked by childIndex, in store. This happens once on
 * entry, or on entry and then every frame when EveryFrame is set. Because the index wraps by the
 * child count, an iterating integer can keep running past the last child.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GameObject)]
	[Tooltip("Gets the Child of a GameObject by Index.\nE.g., O to get the first child. HINT: Use this with an integer variable to iterate through children.")]
	public class GetChildNumEvFrame : FsmStateAction
	{
		public override void Reset()
		{
			this.gameObject = null;
			this.childIndex = 0;
			this.store = null;
		}

		public override void OnEnter()
		{
			this.store.Value = this.DoGetChildNum(base.Fsm.GetOwnerDefaultTarget(this.gameObject));
			if (!this.EveryFrame)
			{
				base.Finish();
			}
		}

		public override void OnUpdate()
		{
			this.store.Value = this.DoGetChildNum(base.Fsm.GetOwnerDefaultTarget(this.gameObject));
		}

		private GameObject DoGetChildNum(GameObject go)
		{
			// A null target stores null. Otherwise the index wraps around the child count: with 3
			// children, index 7 picks child 7 % 3 = 1.
			return (go == null) ? null : go.transform.GetChild(this.childIndex.Value % go.transform.childCount).gameObject;
		}

		[RequiredField]
		[Tooltip("The GameObject to search.")]
		public FsmOwnerDefault gameObject;

		[RequiredField]
		[Tooltip("The index of the child to find.")]
		public FsmInt childIndex;

		[RequiredField]
		[UIHint(UIHint.Variable)]
		[Tooltip("Store the child in a GameObject variable.")]
		public FsmGameObject store;

		public bool EveryFrame;
	}
}
