// Plain stand-in for the app store's billing service behind MgrUnlock. It answers unpaid: a purchase asked
// for stays unanswered, and only a test's own call to RecordPurchase records one.
using System;
using System.Collections.Generic;

public static class Store
{
    static readonly List<Action<bool>> asked = new List<Action<bool>>();

    public static bool IsBought { get; private set; }

    /// <summary>Asks the store to buy the game; done hears whether it was paid.</summary>
    public static void Buy(Action<bool> done) => asked.Add(done);

    /// <summary>For a test only: records the purchase and tells those who asked.</summary>
    public static void RecordPurchase()
    {
        IsBought = true;
        foreach (Action<bool> done in asked.ToArray()) done(true);
        asked.Clear();
    }

    /// <summary>For a test only: forgets the purchase and what was asked.</summary>
    public static void Reset()
    {
        IsBought = false;
        asked.Clear();
    }
}
