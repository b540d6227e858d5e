/*
 * Stand-ins for the outside services the game calls (not the SDKs themselves): Facebook
 * (Facebook.Unity), Firebase Analytics, Unity Ads (UnityEngine.Advertisements), the Android
 * notifications plug-in (Assets.SimpleAndroidNotifications), UnbiasedTime and the GoSheets
 * namespace. Each only records what it was given; a rewarded ad finishes; UnbiasedTime's Now()
 * is the host's clock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);
    public delegate void InitDelegate();
    public interface IResult { string Error { get; } bool Cancelled { get; } }
    public interface IShareResult : IResult { string PostId { get; } }
    public class ShareResult : IShareResult { public string Error { get; set; } public bool Cancelled { get; set; } public string PostId { get; set; } }

    public static class FB
    {
        public static readonly List<string> Shared = new List<string>();
        public static bool IsInitialized { get; private set; }
        public static void Init(InitDelegate onInit = null) { IsInitialized = true; onInit?.Invoke(); }
        public static void ActivateApp() { }
        /// <summary>
        /// Unlike the Facebook SDK, which opens a share dialog and reports later, this stub records
        /// the link and calls back at once with no error, never cancelled, and a PostId that is the
        /// share count.
        /// </summary>
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Shared.Add(contentURL?.ToString());
            callback?.Invoke(new ShareResult { PostId = Shared.Count.ToString() });
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name;
        public readonly object Value;
        public Parameter(string name, string value) { Name = name; Value = value; }
        public Parameter(string name, long value) { Name = name; Value = value; }
        public Parameter(string name, double value) { Name = name; Value = value; }
    }

    public static class FirebaseAnalytics
    {
        public static readonly List<string> Events = new List<string>();
        public static readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();
        public static void LogEvent(string name) { Events.Add(name); }
        public static void LogEvent(string name, params Parameter[] parameters) { Events.Add(name); }
        public static void LogEvent(string name, string parameterName, string value) { Events.Add(name); }
        public static void LogEvent(string name, string parameterName, double value) { Events.Add(name); }
        public static void LogEvent(string name, string parameterName, long value) { Events.Add(name); }
        public static void SetUserProperty(string name, string value) { UserProperties[name] = value; }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static readonly List<string> Shown = new List<string>();
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }
        /// <summary>
        /// Always true here, whereas Unity Ads reports whether an ad for the placement has loaded.
        /// </summary>
        public static bool IsReady(string placementId = null) { return true; }
        /// <summary>
        /// Shows nothing and reports Finished at once; Unity Ads reports only after the ad closes
        /// and can also report Skipped or Failed.
        /// </summary>
        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Shown.Add(placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Message, Bell, Clock }

    public static class NotificationManager
    {
        public static readonly Dictionary<int, string> Scheduled = new Dictionary<int, string>();
        static int next;
        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            Scheduled[++next] = message;
            return next;
        }
        public static void Cancel(int id) { Scheduled.Remove(id); }
    }
}

namespace GoSheets
{
    /// <summary>The namespace that the game imports; it calls nothing in it.</summary>
    internal static class Sheets { }
}

public class UnbiasedTime : MonoBehaviour
{
    static UnbiasedTime instance;
    public static UnbiasedTime Instance { get { return instance ?? (instance = new UnbiasedTime()); } }
    public DateTime Now() { return Engine.Now; }
}
