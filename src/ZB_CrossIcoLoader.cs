/*
 * In Start, counts the "1" characters in a fixed position string and logs it. It then hides every
 * goPlace object and starts Init, which only waits one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZB_CrossIcoLoader : MonoBehaviour {

	public GameObject[] goPlace;

    [Range(-1.0f, 1.0f)]
    public float coefPosX;
    [Range(-1.0f, 1.0f)]
    public float coefPosY;

    private const string ON_CROSS_POS = "1"; 
    private const string TOUCH_CTRL = "TOUCH_CTRL";

    private string _crossPromPos;
    private int _crossPromCount;

    public void Start()
	{
        // With "11" the count Cycle produces is 2.
        _crossPromPos = "11";

        Cycle();
        Debug.Log("ANDROID_CROSS_SEQUENCE : " + _crossPromPos + " ANDROID_CROSS_COUNT : " + _crossPromCount);
        for (int f = 0; f < goPlace.Length; f++)
		{
			goPlace[f].SetActive(false);
		}
		StartCoroutine(Init());
	}

	IEnumerator Init()
    {
        yield return new WaitForSeconds (1);
    }
    /// <summary>
    /// Cycle adds to _crossPromCount instead of resetting it, so each call counts the string again
    /// on top of the previous total.
    /// </summary>
    void Cycle()
    {
        for (int i = 0; i < _crossPromPos.Length; i++)
        {
            if ((_crossPromPos[i]).ToString() == ON_CROSS_POS)
            {
                _crossPromCount++;
            }
        }
    }
}
