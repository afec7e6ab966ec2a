// Stand-in for the Facebook SDK (a sign-in service): signs in as the user named by FB_USER_ID and
// FB_USER_NAME, and remembers signed-in users in fb_users.json in the data folder.
using System;
using System.Collections.Generic;
using System.Text.Json;
using Facebook;

namespace Facebook
{
    public enum HttpMethod
    {
        GET, POST, DELETE
    }
}

public class FBResult
{
    public string Error { get; private set; }
    public string Text { get; private set; }

    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }
}

public static class FB
{
    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; }
    public static string AccessToken { get; private set; }

    public static void Reset()
    {
        IsInitialized = false;
        Logout();
    }

    /// <summary>
    /// onHideUnity is never called here; the Facebook SDK calls it when its own UI is shown over
    /// the game or hidden again.
    /// </summary>
    public static void Init(Action onInit, Action<bool> onHideUnity)
    {
        IsInitialized = true;
        if (onInit != null)
        {
            onInit();
        }
    }

    /// <summary>
    /// scope is ignored and no dialog appears; the token is built from the user ID rather than
    /// issued by Facebook.
    /// </summary>
    public static void Login(string scope, Action<FBResult> callback)
    {
        string id = Environment.GetEnvironmentVariable("FB_USER_ID");
        FBResult result;
        if (string.IsNullOrEmpty(id))
        {
            Logout();
            result = new FBResult(null, "Login cancelled");
        }
        else
        {
            string name = Environment.GetEnvironmentVariable("FB_USER_NAME") ?? "";
            Dictionary<string, string> users = KnownUsers();
            users[id] = name;
            UnityEngine.DataFile.Write("fb_users.json", users);
            IsLoggedIn = true;
            UserId = id;
            AccessToken = "token-" + id;
            result = new FBResult(Profile(id, name));
        }
        if (callback != null)
        {
            callback(result);
        }
    }

    public static void Logout()
    {
        IsLoggedIn = false;
        UserId = null;
        AccessToken = null;
    }

    public static void API(string query, HttpMethod method, Action<FBResult> callback)
    {
        Dictionary<string, string> users = KnownUsers();
        string id = query.StartsWith("/") ? query.Substring(1) : query;
        FBResult result = method == HttpMethod.GET && users.ContainsKey(id)
            ? new FBResult(Profile(id, users[id]))
            : new FBResult(null, "Unknown user");
        if (callback != null)
        {
            callback(result);
        }
    }

    // Users who have signed in through this stand-in: id -> name.
    internal static Dictionary<string, string> KnownUsers()
    {
        return UnityEngine.DataFile.Read<Dictionary<string, string>>("fb_users.json");
    }

    private static string Profile(string id, string name)
    {
        return JsonSerializer.Serialize(new Dictionary<string, string> { { "id", id }, { "name", name } });
    }
}
