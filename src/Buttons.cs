/*
 * UI button handlers: one quits the application, the other sets the static play flag that
 * GameMenager and the shuriken spawner read.
 */
using System;
using UnityEngine;

[Serializable]
public class Buttons : MonoBehaviour
{
    public Buttons() {}

    new public void Start() {}

    new public void Update() {}
    new public void Exit() => Application.Quit();

    new public void Play() => GameMenager.isPlay = true;
}
