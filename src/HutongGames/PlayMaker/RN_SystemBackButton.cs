/*
 * On each frame, watches for the Escape key, which Unity also reports for the Android back button,
 * and sends Total/SystemCloseForm to whichever form should close. In START and MAP it tries the
 * named objects in order and targets the first one's CLOSE child. When none is found, it falls
 * back to a fixed FSM. Any other scene always uses the FSM on the first child of the
 * Total/MigrationObject global.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace HutongGames.PlayMaker
{
    using Actions;

	public class RN_SystemBackButton : FsmStateAction
    {
        public string[] StartGameObjectNames;
        public string[] MapGameObjectNames;
        GameObject go;

        public override void OnUpdate()
        {
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                // The reset keeps an object found on an earlier press from blocking the fallback
                // checks below.
                go = null;
                Scene scene = SceneManager.GetActiveScene();
                if (scene.name == "START")
                {
                    for (int i = 0; i < StartGameObjectNames.Length; i++)
                    {
                        // GameObject.Find only returns active objects, so only a form that is
                        // currently shown can be matched.
                        go = GameObject.Find(StartGameObjectNames[i]);
                        if (go != null)
                        {
                            go.GetChildByName("CLOSE").GetComponent<PlayMakerFSM>().SendEvent("Total/SystemCloseForm");
                            break;
                        }
                    }
                    // The fallback is the owner's third PlayMakerFSM, so the owner must carry at
                    // least three.
                    if (!go)
                        Owner.GetComponents<PlayMakerFSM>()[2].SendEvent("Total/SystemCloseForm");
                }

                else if(scene.name == "MAP")
                {
                    // On MAP the press is handled only while the camera's first child has no
                    // children; otherwise it is ignored.
                    if (Camera.main.transform.GetChild(0).childCount == 0)
                    {
                        for (int i = 0; i < MapGameObjectNames.Length; i++)
                        {
                            go = GameObject.Find(MapGameObjectNames[i]);
                            if (go != null)
                            {
                                go.GetChildByName("CLOSE").GetComponent<PlayMakerFSM>().SendEvent("Total/SystemCloseForm");
                                break;
                            }
                        }
                        if (!go)
                            FsmVariables.GlobalVariables.GetFsmGameObject("Total/MigrationObject").Value.transform.GetChild(0).GetComponent<PlayMakerFSM>().SendEvent("Total/SystemCloseForm");
                    }
                }

                else
                {
                    FsmVariables.GlobalVariables.GetFsmGameObject("Total/MigrationObject").Value.transform.GetChild(0).GetComponent<PlayMakerFSM>().SendEvent("Total/SystemCloseForm");
                }
            }
        }
    }
}
