// Stand-in for the Android native plugin's in-app billing: every purchase answers "not paid" unless a test sets it.
using System;

public class InAppBilling
{
    public static readonly InAppBilling Instance = new InAppBilling();

    static bool paidForTests;

    public static void SetPaidForTests(bool paid)
    {
        paidForTests = paid;
    }

    public void Init(Action onReady)
    {
        onReady();
    }

    public void Purchase(string sku, Action<string, bool> onResult)
    {
        onResult(sku, paidForTests);
    }
}
