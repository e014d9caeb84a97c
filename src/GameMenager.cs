/*
 * Keeps the round state in static fields that other scripts share: isPlay (a round is running),
 * koniec (the round was lost) and Points. Update refreshes the score labels every frame, shows the
 * lose window after a loss and handles Escape. die ends a round and records a new best score
 * before setting koniec.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GameMenager : MonoBehaviour
{
    public Text BestLose;
    public Text BestMenu;
    public static bool isPlay;
    public Text Points_txt;
    public Text Points_txt2;
    public GameObject lose_window;
    public static int Points;
    public GameObject Pause_win;
    public static bool koniec;

    new public void Start()
    {
        // Static fields survive a scene reload, so Start resets them each time the scene loads.
        isPlay = false;
        koniec = false;
        Points = 0;
    }

    new public void Update()
    {
        BestLose.text =  "Best Score: "+ PlayerPrefs.GetInt("BestScore");
        BestMenu.text = "High Score\n"+PlayerPrefs.GetInt("BestScore");
        Points_txt2.text = ""+ Points;
        if (isPlay == true)
        {
            Points_txt.text = "" + Points;
            Pause_win.SetActive(false);
        }
        else if (isPlay == false) Points_txt.text = "";
        if (koniec == true)
        {
            lose_window.SetActive(true);
            // After a loss, Escape reloads the current scene to restart.
            if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel(Application.loadedLevel);
        }
        // Escape quits only when no round is running and none was lost, that is, on the menu.
        if (isPlay == false && koniec == false && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
            Debug.Log("ZAMYKAM!");
        }
    }

    public static void die()
    {
        isPlay = false;
        BestScoreMaker();
        koniec = true;
        Handheld.Vibrate();
    }
    public static void BestScoreMaker()
    {
        // Saves only a strictly higher score: with a best of 12, 12 points leave it as it is and
        // 13 points write 13.
        if (Points > PlayerPrefs.GetInt("BestScore")){PlayerPrefs.SetInt("BestScore", Points); PlayerPrefs.Save();}
    }
}
