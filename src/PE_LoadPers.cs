/*
 * Spawns up to count animal prefabs, with names drawn at random without repeats, under the parent
 * object, one per frame in a coroutine. Each spawn gets a copy of the template's box collider and
 * the PlayMaker FSM templates found on the template's root, first child and first grandchild. The
 * action finishes only after the loop, so the state stays active until every spawn is done; a zero
 * count or missing template finishes immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PE_LoadPers : HutongGames.PlayMaker.FsmStateAction
{
    public HutongGames.PlayMaker.FsmOwnerDefault gameObjectsParent;
    public HutongGames.PlayMaker.FsmInt count;
    public HutongGames.PlayMaker.FsmGameObject templateObject;

    /// <summary>
    /// Each entry is a prefab name under the Resources folder used below, and it also becomes the
    /// spawned object's name and tag suffix.
    /// </summary>
    string[] _arrNames = new string[]
    {
        "TIGER",
        "MONKEY",
        "DOG",
        "KAT",
        "LION",
        "PANDA",
        "RACCOON"
    };

    public override void OnEnter()
    {
        // Finishing here keeps the coroutine from running with nothing to spawn or a null
        // template.
        if (count.Value == 0 || templateObject.Value == null)
        {
            Finish();
            return;
        }

        StartCoroutine(ILoadPers(count.Value, Fsm.GetOwnerDefaultTarget(gameObjectsParent), templateObject.Value));
    }

    /// <summary>
    /// The loop stops at whichever is smaller, count or the seven names: for example, a count of 10
    /// spawns 7 animals.
    /// </summary>
    IEnumerator ILoadPers(int count, GameObject parent, GameObject template)
    {
        Vector3 size = Vector3.zero;
        Vector3 center = Vector3.zero;
        Vector2 offset = Vector2.zero;

        List<string> _lstUsingName = new List<string>();

        // The 2D collider is checked first, so a template with both kinds has only its 2D size and
        // offset copied.
        if (template.GetComponent<BoxCollider2D>() != null)
        {
            size = template.GetComponent<BoxCollider2D>().size;
            offset = template.GetComponent<BoxCollider2D>().offset;
        }
        else if (template.GetComponent<BoxCollider>() != null)
        {
            size = template.GetComponent<BoxCollider>().size;
            center = template.GetComponent<BoxCollider>().center;
        }

        for (int i = 0; i < count && i < _arrNames.Length; i++)
        {
            string name;

            // Indices 0 to 6 cover all seven names. Repeats are redrawn, so no two spawns use the
            // same prefab, and at most seven are spawned.
            do
            {
                name = _arrNames[Random.Range(0, _arrNames.Length)];
            } while (_lstUsingName.Contains(name));

            _lstUsingName.Add(name);

            GameObject _go = Instantiate(Resources.Load<GameObject>("Prefabs/_ANIMALS/" + name), parent.transform);

            _go.name = name;

            if (template.GetComponent<BoxCollider2D>() != null)
            {
                BoxCollider2D _bc2d = _go.AddComponent<BoxCollider2D>();
                _bc2d.size = size;
                _bc2d.offset = offset;
            }
            else if (template.GetComponent<BoxCollider>() != null)
            {
                BoxCollider _bc = _go.AddComponent<BoxCollider>();
                _bc.size = size;
                _bc.center = center;
            }

            PlayMakerFSM _fsm;

            if (template.GetComponent<PlayMakerFSM>() != null)
            {
                _fsm = _go.AddComponent<PlayMakerFSM>();

                if (template.GetComponent<PlayMakerFSM>().FsmTemplate != null)
                {
                    _fsm.SetFsmTemplate(template.GetComponent<PlayMakerFSM>().FsmTemplate);
                    // Setting enabled to false and then true makes Unity call the component's
                    // OnDisable and OnEnable after the new template has been set.
                    _fsm.enabled = false;
                    _fsm.enabled = true;
                }
                else
                {
                    Debug.LogError("Do not have FSM_TEMPLATE !!!");
                }
            }
            // The template's first child holds a second FSM template, which goes onto the spawn's
            // first child, adding a PlayMakerFSM there if it has none.
            if (template.transform.childCount > 0 && template.transform.GetChild(0).GetComponent<PlayMakerFSM>() != null && template.transform.GetChild(0).GetComponent<PlayMakerFSM>().FsmTemplate != null)
            {
                if (_go.transform.GetChild(0).GetComponent<PlayMakerFSM>() == null)
                {
                    _go.transform.GetChild(0).gameObject.AddComponent<PlayMakerFSM>();
                }

                _fsm = _go.transform.GetChild(0).GetComponent<PlayMakerFSM>();
                _fsm.SetFsmTemplate(template.transform.GetChild(0).GetComponent<PlayMakerFSM>().FsmTemplate);
                _fsm.enabled = false;
                _fsm.enabled = true;
            }

            if (template.transform.childCount > 0 && template.transform.GetChild(0).childCount > 0 && template.transform.GetChild(0).GetChild(0).GetComponent<PlayMakerFSM>() != null && template.transform.GetChild(0).GetChild(0).GetComponent<PlayMakerFSM>().FsmTemplate != null)
            {
                // The grandchild's template is put on the child found by this name, not by index.
                _fsm = _go.GetChildByName("GOLOVA").GetComponent<PlayMakerFSM>();
                _fsm.SetFsmTemplate(template.transform.GetChild(0).GetChild(0).GetComponent<PlayMakerFSM>().FsmTemplate);
                _fsm.enabled = false;
                _fsm.enabled = true;
            }

            // Unity accepts only tags defined in the project's tag list, so each "_ANIMALS/" name
            // needs a matching tag.
            _go.tag = "_ANIMALS/" + name;

            yield return new WaitForEndOfFrame();
        }

        Finish();
    }
}
