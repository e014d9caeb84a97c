/*
 * Sets a constant down-left velocity of (-6, -6) every frame and destroys its object three seconds
 * after Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class gwiazda : MonoBehaviour
{
    public gwiazda() {}

    new public IEnumerator Start()
    {
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }

    new public void Update()
    {
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1,-1) * 6;
    }
}
