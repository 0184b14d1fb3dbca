/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;
using HutongGames.PlayMaker;


public class ScreenShot : MonoBehaviour
{

}
