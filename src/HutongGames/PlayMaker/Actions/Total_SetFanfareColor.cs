/*
 * Picks one hue, either a random entry of Hparameter or, if the array is empty, a random value
 * from 0 to 1. It writes that hue to "_H" on every child MeshRenderer whose shader name contains
 * "HSV", then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    public class Total_SetFanfareColor : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
        public FsmFloat[] Hparameter;
		
        public override void OnEnter()
        {
            GameObject thisGameObject = Fsm.GetOwnerDefaultTarget(gameObject);
            float hue;

            if (Hparameter.Length > 0)
            {
                // The integer overload of Random.Range excludes its maximum, so every index from 0
                // to Length - 1 can be picked.
                hue = Hparameter[Random.Range(0, Hparameter.Length)].Value;
            }
            else
            {
                hue = Random.Range(0f, 1f);
            }

            MeshRenderer[] renderers = thisGameObject ? thisGameObject.GetComponentsInChildren<MeshRenderer>() : null;

            if (thisGameObject)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    // Reading material gives the renderer its own instance, so only this object's
                    // renderers take the new hue.
                    if (renderers[i].material.shader.name.Contains("HSV"))
                    {
                        renderers[i].material.SetFloat("_H", hue);
                    }
                }
            }

            Finish();
        }
    }
}
