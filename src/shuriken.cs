/*
 * A horizontal projectile that handles scoring and losing. Passing a Point trigger adds a point
 * and plays a sound. Hitting the Player plays the lose sound, ends the round and raises the stored
 * death count that ShowAD reads. It destroys itself after three seconds, or as soon as koniec is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class shuriken : MonoBehaviour
{
    public int kierunek;
    public GameObject camers;
    public AudioSource audio_source;
    public AudioClip lose_audio;
    public AudioClip point_audio;

    new public IEnumerator Start()
    {
        // Both sounds play through the AudioSource on the object named Main Camera.
        camers = GameObject.Find("Main Camera");
        audio_source = camers.GetComponent<AudioSource>();
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }

    new public void Update()
    {
        // kierunek -1 moves right at speed 4 and 1 moves left; any other value leaves the velocity
        // as it is.
        if (kierunek == -1) gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.right * 4;
        else if (kierunek == 1) gameObject.GetComponent<Rigidbody2D>().velocity = -Vector2.right * 4;
        if (GameMenager.koniec == true) Destroy(gameObject);
    }

    new public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Point")
        {
            GameMenager.Points ++;
            audio_source.PlayOneShot(point_audio, 0.7f);
        }
        if(other.gameObject.tag == "Player") 
        {
            audio_source.PlayOneShot(lose_audio, 0.7f);
            GameMenager.die();
            Destroy(gameObject);
            PlayerPrefs.SetInt("Dies",PlayerPrefs.GetInt("Dies")+1);
        }
    }
}
