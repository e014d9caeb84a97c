/*
 * show_swipe activates the Swipe object only while the stored best score is below 9.
 */
using System;
using UnityEngine;

[Serializable]
public class swipe : MonoBehaviour
{
    public GameObject Swipe;

    new public void Start() {}

    new public void Update() {}

    new public void show_swipe()
    {
        if (PlayerPrefs.GetInt("BestScore") < 9) Swipe.SetActive(true);
    }
}
