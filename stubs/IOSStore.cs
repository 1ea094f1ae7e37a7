// Stand-in for the iOS store plugin (in-app purchases and native dialogs), outside code and a billing
// service that is not rebuilt here. The store answers unpaid: every purchase fails, unless a test's
// own call to AnswerPaidForTest says otherwise. Native dialogs are printed on standard output.
using System;
using System.Collections.Generic;

public class CEvent
{
    public string name;
    public object data;
    public CEvent(string name, object data) { this.name = name; this.data = data; }
}

public class IOSStoreKitResponce
{
    public string productIdentifier = string.Empty;
    public string receipt = string.Empty;
    public string error = string.Empty;
}

public class IOSStoreKitVerificationResponce
{
    public int status;
    public string orijinalJSON = string.Empty;
}

public class InAppPurchaseManager
{
    static InAppPurchaseManager current;
    readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();
    bool answersPaid;

    public static InAppPurchaseManager instance { get { return current ?? (current = new InAppPurchaseManager()); } }
    public bool IsStoreLoaded { get; private set; }

    public void addEventListener(string eventName, EventHandlerFunction handler) { Listen(eventName, handler); }
    public void addEventListener(string eventName, DataEventHandlerFunction handler) { Listen(eventName, handler); }

    public void loadStore() { IsStoreLoaded = true; }

    public void buyProduct(string productId)
    {
        if (answersPaid)
            Dispatch("product_bought", new IOSStoreKitResponce { productIdentifier = productId, receipt = "test receipt" });
        else
            Dispatch("transaction_failed", new IOSStoreKitResponce { productIdentifier = productId, error = "Payment for " + productId + " was not made" });
    }

    /// <summary>For a test only: the next purchases are answered as paid.</summary>
    public void AnswerPaidForTest() { answersPaid = true; }

    void Listen(string eventName, Delegate handler)
    {
        if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Delegate>();
        listeners[eventName].Add(handler);
    }

    void Dispatch(string eventName, object data)
    {
        if (!listeners.ContainsKey(eventName)) return;
        foreach (Delegate handler in listeners[eventName].ToArray())
        {
            if (handler is DataEventHandlerFunction withData) withData(new CEvent(eventName, data));
            else ((EventHandlerFunction)handler)();
        }
    }

    internal static void Reset() { current = null; }
}

public static class IOSNative
{
    public static void showMessage(string title, string message) { Console.WriteLine(title + ": " + message); }
}
