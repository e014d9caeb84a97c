// Replacement for the SimpleGesture asset: a listener object, made on first use and gone with the scene,
// turns a mouse press and release that moved mostly along y into a swipe up or down.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimpleGesture : MonoBehaviour
{
    List<Action> up = new(), down = new();
    Vector3 press;

    static SimpleGesture Listener() => GameObject.Find("SimpleGesture")?.GetComponent<SimpleGesture>()
        ?? new GameObject("SimpleGesture").AddComponent<SimpleGesture>();
    public static void On4AxisSwipeUp(Action action) => Listener().up.Add(action);
    public static void On4AxisSwipeDown(Action action) => Listener().down.Add(action);

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) press = Input.mousePosition;
        if (!Input.GetMouseButtonUp(0)) return;
        var move = Input.mousePosition - press;
        if (Math.Abs(move.y) > Math.Abs(move.x)) foreach (var action in move.y > 0 ? up : down) action();
    }
}
