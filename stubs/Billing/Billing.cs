// Stand-in for in-app billing (API of our own): every purchase answers unpaid on the next frame unless a test called TestAnswerPaid(true).
using System;
using UnityEngine;

public static class Billing
{
    static bool answerPaid;

    // Only a test may call this; the answer stays until changed.
    public static void TestAnswerPaid(bool paid)
    {
        answerPaid = paid;
    }

    public static void Purchase(string productId, Action<bool> onDone)
    {
        bool paid = answerPaid;
        Debug.Log("[Billing] purchase(" + productId + ") -> " + (paid ? "paid" : "unpaid"));
        PluginRunner.NextFrame(() => onDone(paid));
    }
}
