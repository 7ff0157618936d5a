using System;
using System.Collections.Generic;
using UnityEngine;

public static class Util
{
    // Runs on the tween clock, so it waits in game time and stops while the game is paused.
    public static void DelayedCall(float delay, Action callback)
    {
        LeanTween.delayedCall(delay, callback);
    }

    public static void Shuffle<T>(IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }

    // Stands in for opening the device's mail client with a message to support: it only logs.
    public static void SendMail()
    {
        Debug.Log("Util.SendMail: the mail client would open with a message to support");
    }
}
