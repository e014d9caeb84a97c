/*
 * Tap reloads the currently loaded scene, which restarts the game.
 */
using System;
using UnityEngine;

[Serializable]
public class Lose_win : MonoBehaviour
{
    public Lose_win() {}

    new public void Start() {}

    new public void Tap() => Application.LoadLevel(Application.loadedLevel);
}
