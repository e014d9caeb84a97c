/*
 * Spawner starts a coroutine that, while a round is running, creates one shuriken every 1.5
 * seconds at one of four fixed spots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShurikenSpawner : MonoBehaviour
{
    public GameObject ShurikenR;
    public GameObject ShurikenL;
    public int los;

    new public void Start() {}

    new public void Spawner() => StartCoroutine(Spawn());

    new public IEnumerator Spawn()
    {
        // isPlay is checked before each wait, so one more shuriken can still appear after a loss.
        while (GameMenager.isPlay == true)
        {
            yield return new WaitForSeconds(1.5f);
            // Random.Range on ints excludes its upper bound, so los is 1 to 4: 1 and 2 place
            // ShurikenL at x = -4 (y 0 or -1.15), 3 and 4 place ShurikenR at x = 4.
            los = UnityEngine.Random.Range(1,5);
            if (los == 1) Instantiate(ShurikenL, new Vector2(-4, 0), Quaternion.identity);
            else if (los == 2) Instantiate(ShurikenL, new Vector2(-4, -1.15f), Quaternion.identity);
            else if (los == 3) Instantiate(ShurikenR, new Vector2(4, -1.15f), Quaternion.identity);
            else if (los == 4) Instantiate(ShurikenR, new Vector2(4, 0), Quaternion.identity);
        }
    }
}
