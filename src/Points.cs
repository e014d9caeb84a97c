/*
 * A component whose constructor, Start and Update are all empty.
 */
using System;
using UnityEngine;
[Serializable]
public class Points : MonoBehaviour
{
    public Points() {}

    new public void Start() {}

    new public void Update() {}
}
