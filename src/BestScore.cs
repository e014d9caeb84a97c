/*
 * Every frame, copies the stored best score from player preferences into two text labels, one of
 * them with a heading.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class BestScore : MonoBehaviour
{
    public Text BestLose;
    public Text BestMenu;

    public BestScore() {}

    new public void Start() {}

    new public void Update()
    {
        BestLose.text = "" + PlayerPrefs.GetInt("BestScore");
        BestMenu.text = "High Score \n" + PlayerPrefs.GetInt("BestScore");
    }
}
