// Stands in for the store (PurchaseInappHandler): every purchase answers unpaid unless a test sets TestAnswerPaid.
using System.Collections.Generic;
using UnityEngine.Events;

public class PurchaseInappHandler
{
    public static PurchaseInappHandler mInstance = new PurchaseInappHandler();

    // Set by a test to make purchases succeed; off by default.
    public static bool TestAnswerPaid;

    // Every product id asked for, in order.
    public readonly List<string> Requested = new List<string>();

    public void Purchase(UnityEvent onSuccess, string productId)
    {
        Requested.Add(productId);
        if (TestAnswerPaid && onSuccess != null) onSuccess.Invoke();
    }
}
