/*
 * Drives the player: swipe gestures call Jump and Crouching, and collisions decide when it is
 * grounded or dies. Three pose objects (Idle, Fly, Crouch) are switched together, and Update
 * brings back the idle pose whenever it is grounded and not crouching. A jump clears isGrounded,
 * and only touching a Floor-tagged collider sets it again, so a second jump cannot start in
 * mid-air.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Control : MonoBehaviour
{
    public Rigidbody2D Player;
    public int moc_skoku;
    public GameObject Gracz;
    public GameObject Idle;
    public GameObject Fly;
    public GameObject Crouch;
    public bool isGrounded = false;
    public bool isCrouching = false;

    new public void Start()
    {
        SimpleGesture.On4AxisSwipeUp(Jump);
        SimpleGesture.On4AxisSwipeDown(Crouching);
    }

    new public void Update()
    {
        if(!isCrouching && isGrounded)
        {
            Idle.SetActive(true);
            Crouch.SetActive(false);
            Fly.SetActive(false);
        }

        Vector3 pos = transform.position;
        // Resets x to 0 every frame so sideways pushes do not carry the player off its column.
        pos.x = 0;
        transform.position = pos;
    }

    new public void Jump()
    {
        if(isGrounded)      
        {
            isGrounded = false;
            // The force is transform.up scaled by moc_skoku; for example, moc_skoku 300 pushes
            // upward with a force of 300.
            Player.AddForce(transform.up * moc_skoku);
            Idle.SetActive(false);
            Crouch.SetActive(false);
            Fly.SetActive(true);
        }
    }

    new public void Crouching()
    {
        // The isCrouching check keeps a second swipe from starting an overlapping crouch
        // coroutine.
        if(isGrounded && !isCrouching) StartCoroutine(Kucaj());
    }

    new public IEnumerator Kucaj()
    {
        isCrouching = true;
        Idle.SetActive(false);
        Crouch.SetActive(true);
        Fly.SetActive(false);
        // The crouch pose lasts 0.55 seconds, then the idle pose returns, or the fly pose in the air.
        yield return new WaitForSeconds(0.55f);
        Idle.SetActive(isGrounded);
        Crouch.SetActive(false);
        Fly.SetActive(!isGrounded);
        isCrouching = false;
    }

    new public void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Floor") isGrounded = true;
        // A solid Hit collider ends the round through the static die.
        if(coll.gameObject.tag == "Hit") GameMenager.die();
    }

    new public void OnTriggerEnter2D(Collider2D other) 
    {
        if(other.gameObject.tag == "Hit")
        {
            // Jump only acts if grounded; then Gracz's collider is switched off, so later Floor
            // and Hit collisions no longer register.
            Jump();
            Gracz.GetComponent<Collider2D>().enabled = false;
        }
    }
}
