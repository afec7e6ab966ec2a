// Stand-in for the Google Analytics V3 plugin (an analytics service that can't be reached here):
// each hit is printed with Debug.Log and the last 100 are kept in Hits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class EventHitBuilder
{
    public string EventCategory { get; private set; }
    public string EventAction { get; private set; }

    public EventHitBuilder SetEventCategory(string category)
    {
        EventCategory = category;
        return this;
    }

    public EventHitBuilder SetEventAction(string action)
    {
        EventAction = action;
        return this;
    }
}

public class GoogleAnalyticsV3
{
    public static readonly GoogleAnalyticsV3 Instance = new GoogleAnalyticsV3();
    public static List<string> Hits = new List<string>();

    public static void Reset()
    {
        Hits.Clear();
    }

    public void StartSession()
    {
        Hit("session", "start");
    }

    public void StopSession()
    {
        Hit("session", "stop");
    }

    public void LogScreen(string title)
    {
        Hit("screen", title);
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Hit("event", category, action, label, value);
    }

    /// <summary>
    /// Only category and action reach the hit; the plugin's EventHitBuilder also carries a label
    /// and a value, which this builder lacks.
    /// </summary>
    public void LogEvent(EventHitBuilder builder)
    {
        Hit("event", builder.EventCategory, builder.EventAction);
    }

    public void LogException(string description, bool isFatal)
    {
        Hit("exception", description, isFatal ? "fatal" : "non-fatal");
    }

    public void LogTiming(string category, long interval, string name, string label)
    {
        Hit("timing", category, interval, name, label);
    }

    public void LogSocial(string network, string action, string target)
    {
        Hit("social", network, action, target);
    }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping)
    {
        Hit("transaction", transID, affiliation, revenue, tax, shipping);
    }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    {
        Hit("transaction", transID, affiliation, revenue, tax, shipping, currencyCode);
    }

    public void LogItem(string transID, string name, string SKU, string category, double price, long quantity)
    {
        Hit("item", transID, name, SKU, category, price, quantity);
    }

    public void LogItem(string transID, string name, string SKU, string category, double price, long quantity, string currencyCode)
    {
        Hit("item", transID, name, SKU, category, price, quantity, currencyCode);
    }

    private static void Hit(string kind, params object[] values)
    {
        string line = "Analytics " + kind + ": " + string.Join(" / ", values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));
        if (Hits.Count >= 100)
        {
            Hits.RemoveAt(0);
        }
        Hits.Add(line);
        Debug.Log(line);
    }
}
