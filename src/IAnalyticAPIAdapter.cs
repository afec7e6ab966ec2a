/// <summary>
/// Declares the analytics calls a back end must accept: sessions, screens, events, exceptions,
/// timings, social actions, and transactions with their items. The shorter overloads of LogEvent
/// and LogException take fewer fields, while the longer ones of LogTransaction and LogItem add a
/// currency code.
/// </summary>
public interface IAnalyticAPIAdapter
{
    void StartSession();
    void StopSession();
    void LogScreen(string title);
    void LogEvent(string eventCategory, string eventAction, string eventLabel, long value);
    void LogEvent(string eventCategory, string eventAction);
    void LogException(string exceptionDescription, bool isFatal);
    void LogException(string exceptionDescription);
    void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel);
    void LogSocial(string socialNetwork, string socialAction, string socialTarget);
    void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping);
    void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode);
    void LogItem(string transID, string name, string SKU, string category, double price, long quantity);
    void LogItem(string transID, string name, string SKU, string category, double price, long quantity, string currencyCode);
}
