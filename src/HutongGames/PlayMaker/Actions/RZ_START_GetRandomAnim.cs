/*
 * Picks a random child of the owner whose x position lies strictly inside the main orthographic
 * camera's visible width, avoiding recent picks. It exposes that child's animated object and an
 * animation state name. Any exception during the pick is caught and finishes the action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class RZ_START_GetRandomAnim : FsmStateAction
	{
		public FsmGameObject gameObject;
		public FsmString name;
		private Animation anim;
		private int randIndex;
		/// <summary>
		/// Holds every pick so far, in order. It is never cleared, so it grows by one on each
		/// entry, and the switch reads only its tail.
		/// </summary>
		List<int> randIndexes = new List<int>();
		
		public override void OnEnter ()
		{
			try {
				Camera cam = Camera.main;
				float leftBound = cam.transform.position.x - cam.orthographicSize * cam.aspect;// get left visible bound of screen
				float rightBound = cam.transform.position.x + cam.orthographicSize * cam.aspect;// get right visible bound of screen

				// The history length sets how many recent picks are excluded: none, the last one,
				// the last two, or the last three once three or more picks exist.
				switch (randIndexes.Count) {
				case 0:
					do {// onscreen
						// Random.Range with ints excludes its upper bound, so 10 children give
						// draws from 0 to 7. Each loop repeats until a draw passes every check, so
						// enough on-screen children outside the excluded picks must exist for it
						// to end.
						randIndex = UnityEngine.Random.Range (0, Owner.transform.childCount-2);
					} while (!(Owner.transform.GetChild (randIndex).transform.position.x > leftBound &&
						Owner.transform.GetChild (randIndex).transform.position.x < rightBound));// onscreen
					break;
				case 1:
					do {
						randIndex = UnityEngine.Random.Range (0, Owner.transform.childCount-2);// -2 skips the last children (ground, map), which have no animation
					} while (randIndexes [randIndexes.Count -1] == randIndex || // is not last item
					(!(Owner.transform.GetChild (randIndex).transform.position.x > leftBound &&
					Owner.transform.GetChild (randIndex).transform.position.x < rightBound)));// onscreen
					break;
				case 2:
					do {
						randIndex = UnityEngine.Random.Range (0, Owner.transform.childCount-2);
					} while (randIndexes [randIndexes.Count -1] == randIndex || // is last item
						randIndexes [randIndexes.Count -2] == randIndex || // is second last item
					(!(Owner.transform.GetChild (randIndex).transform.position.x > leftBound &&
					Owner.transform.GetChild (randIndex).transform.position.x < rightBound)));// onscreen
					break;
				default:
					do {
						randIndex = UnityEngine.Random.Range (0, Owner.transform.childCount-2);
					} while (randIndexes [randIndexes.Count -1] == randIndex || // is last item
						randIndexes [randIndexes.Count -3] == randIndex || // in the three last items
						randIndexes [randIndexes.Count -2] == randIndex ||
						!(Owner.transform.GetChild (randIndex).transform.position.x > leftBound &&
					Owner.transform.GetChild (randIndex).transform.position.x < rightBound));// onscreen
					break;
				}
				randIndexes.Add (randIndex);
				// The exposed object is the first child of the picked child's MASK child. A
				// failure anywhere in this chain is caught and finishes the action.
				GameObject g = Owner.transform.GetChild (randIndex).gameObject.GetChildByName ("MASK").transform.GetChild (0).gameObject;
				gameObject.Value = g;
					
				if ((anim = g.GetComponent<Animation> ())) {
					// With several states, name keeps only the last one enumerated. Without an
					// Animation component, name keeps its old value.
					foreach (AnimationState state in anim) {
						name.Value = state.name;
					}
				}
			} catch {
				Finish ();
			}
			Finish ();
		}
	}
}
