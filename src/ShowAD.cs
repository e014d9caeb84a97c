/*
 * Each frame, once the stored death count reaches seven, shows an advertisement and resets the
 * count to zero.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

[Serializable]
public class ShowAD : MonoBehaviour
{
    public ShowAD() {}

    new public void Start() {}

    new public void Update()
    {
        if (PlayerPrefs.GetInt("Dies") >= 7)
        {
            Advertisement.Show();
            PlayerPrefs.SetInt("Dies", 0);
        }
    }
}
