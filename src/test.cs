/*
 * Holds the same jump logic as Control. When grounded, Jump adds the upward force and switches to
 * the fly pose, and touching a Floor collider sets the player grounded again. It has no gestures,
 * crouch or death handling.
 */
using System;
using UnityEngine;

[Serializable]
public class test : MonoBehaviour
{
    public Rigidbody2D Player;
    public int moc_skoku;
    public GameObject Idle;
    public GameObject Fly;
    public GameObject Crouch;
    public bool isGrounded = false;

    new public void Start() {}

    new public void Update() {}

    new public void Jump()
    {
        if(isGrounded)      
        {
            isGrounded = false;
            Player.AddForce(transform.up * moc_skoku);
            Idle.SetActive(false);
            Crouch.SetActive(false);
            Fly.SetActive(true);
        }
    }

    new public void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Floor") isGrounded = true;
    }
}
