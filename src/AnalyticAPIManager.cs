/*
 * Fans each analytics call out to every adapter in Adapters, in list order, passing the arguments
 * through unchanged. Adapters register themselves, as GoogleAnalyticAPIAdapter does when enabled
 * and removes itself when disabled, so the list can be empty and every call is then a no-op. No
 * method buffers calls or checks results, and an exception from one adapter ends the loop, so the
 * adapters after it miss that call. Awake keeps a single instance through the singleton base.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticAPIManager : Singleton<AnalyticAPIManager> 
{
    /// <summary>
    /// Filled at runtime by the adapters themselves; List allows duplicates, so an adapter added
    /// twice receives each call twice.
    /// </summary>
    public List<IAnalyticAPIAdapter> Adapters = new List<IAnalyticAPIAdapter>();

    void Awake()
    {
        DestroIfDuplicate(this);
    }

    public void StartSession()
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].StartSession();
        }
    }

    public void StopSession()
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].StopSession();
        }
    }

    public void LogScreen(string title)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogScreen(title);
        }
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogEvent(eventCategory, eventAction, eventLabel, value);
        }
    }

    /// <summary>
    /// Short form for events without label or value; each adapter decides what to send in their
    /// place, and GoogleAnalyticAPIAdapter sends only category and action.
    /// </summary>
    public void LogEvent(string eventCategory, string eventAction)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogEvent(eventCategory, eventAction);
        }
    }

    public void LogException(string exceptionDescription, bool isFatal)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogException(exceptionDescription, isFatal);
        }
    }

    /// <summary>
    /// The one-argument form leaves fatality to the adapter; GoogleAnalyticAPIAdapter reports it as
    /// non-fatal.
    /// </summary>
    public void LogException(string exceptionDescription)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogException(exceptionDescription);
        }
    }

    public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogTiming(timingCategory, timingInterval, timingName, timingLabel);
        }
    }

    public void LogSocial(string socialNetwork, string socialAction, string socialTarget)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogSocial(socialNetwork, socialAction, socialTarget);
        }
    }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogTransaction(transID, affiliation, revenue, tax, shipping);
        }
    }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogTransaction(transID, affiliation, revenue, tax, shipping, currencyCode);
        }
    }

    public void LogItem(string transID, string name, string SKU, string category, double price, long quantity)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogItem(transID, name, SKU, category, price, quantity);
        }
    }

    public void LogItem(string transID, string name, string SKU, string category, double price, long quantity, string currencyCode)
    {
        for (int a = 0; a < Adapters.Count; a++)
        {
            Adapters[a].LogItem(transID, name, SKU, category, price, quantity, currencyCode);
        }
    }
}
