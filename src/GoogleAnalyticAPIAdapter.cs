/*
 * Forwards analytics calls to GoogleAnalyticsV3 one for one, so AnalyticAPIManager can treat it
 * like any other adapter. It joins the manager's Adapters list whenever the component is enabled
 * and leaves it when disabled, so disabling it stops all Google Analytics logging without touching
 * callers.
 */
using UnityEngine;

public class GoogleAnalyticAPIAdapter : MonoBehaviour, IAnalyticAPIAdapter
{
    void OnEnable()
    {
        AnalyticAPIManager.Instance.Adapters.Add(this);
    }

    void OnDisable()
    {
        // Removal on disable keeps a disabled or destroyed component out of the manager's fan-out
        // loop.
        AnalyticAPIManager.Instance.Adapters.Remove(this);
    }

    public void StartSession()
    {
        GoogleAnalyticsV3.Instance.StartSession();
    }

    public void StopSession()
    {
        GoogleAnalyticsV3.Instance.StopSession();
    }

    public void LogScreen(string title)
    {
        GoogleAnalyticsV3.Instance.LogScreen(title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        GoogleAnalyticsV3.Instance.LogEvent(eventCategory, eventAction, eventLabel, value);
    }

    public void LogEvent(string eventCategory, string eventAction)
    {
        // The short form builds the hit itself with only category and action set, leaving label
        // and value out.
        GoogleAnalyticsV3.Instance.LogEvent(
            new EventHitBuilder()
            .SetEventCategory(eventCategory)
            .SetEventAction(eventAction)
            );
    }

    public void LogException(string exceptionDescription, bool isFatal)
    {
        GoogleAnalyticsV3.Instance.LogException(exceptionDescription, isFatal);
    }

    public void LogException(string exceptionDescription)
    {
        // Exceptions logged without a fatality flag are reported as non-fatal.
        GoogleAnalyticsV3.Instance.LogException(exceptionDescription, false);
    }

    public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
    {
        GoogleAnalyticsV3.Instance.LogTiming(timingCategory, timingInterval, timingName, timingLabel);
    }

    public void LogSocial(string socialNetwork, string socialAction, string socialTarget)
    {
        GoogleAnalyticsV3.Instance.LogSocial(socialNetwork, socialAction, socialTarget);
    }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping)
    {
        GoogleAnalyticsV3.Instance.LogTransaction(transID, affiliation, revenue, tax, shipping);
    }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    {
        // The currency code is passed straight through to the library.
        GoogleAnalyticsV3.Instance.LogTransaction(transID, affiliation, revenue, tax, shipping, currencyCode);
    }

    public void LogItem(string transID, string name, string SKU, string category, double price, long quantity)
    {
        GoogleAnalyticsV3.Instance.LogItem(transID, name, SKU, category, price, quantity);
    }

    public void LogItem(string transID, string name, string SKU, string category, double price, long quantity, string currencyCode)
    {
        GoogleAnalyticsV3.Instance.LogItem(transID, name, SKU, category, price, quantity, currencyCode);
    }
}
