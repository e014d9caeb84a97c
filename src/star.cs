/*
 * Spawns stars for as long as the object lives: each cycle waits 2 seconds, creates one of three
 * star prefabs at its own fixed point, then waits 6 seconds, so one star appears every 8 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class star : MonoBehaviour
{
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    new public IEnumerator Start()
    {
        while(true)
        {
            yield return new WaitForSeconds(2);
            // Range(1, 4) gives 1, 2 or 3, so exactly one branch runs.
            int los = UnityEngine.Random.Range(1, 4);
            if(los == 1) Instantiate(star1, new Vector2(7.5f, 7), Quaternion.identity);
            else if(los == 2) Instantiate(star2, new Vector2(7.75f, 10.5f), Quaternion.identity);
            else if(los == 3) Instantiate(star3, new Vector2(7.75f, 5.5f), Quaternion.identity);
            yield return new WaitForSeconds(6);
        }
    }

    new public void Update() {}
}
