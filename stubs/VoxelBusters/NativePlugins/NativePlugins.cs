// Replacement for Cross Platform Native Plugins: a cloud store kept in a local JSON file, sign-in
// by the PLAYER_ID setting, leaderboards kept in memory, and dialogs printed and answered at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eCloudDataStoreValueChangeReason
    {
        SERVER,
        INITIAL_SYNC,
        QUOTA_VIOLATION,
        STORE_ACCOUNT_CHANGED
    }

    public enum eLeaderboardTimeScope
    {
        TODAY,
        WEEK,
        ALL_TIME
    }

    public static class NPBinding
    {
        public static CloudServices CloudServices { get; } = new CloudServices();
        public static GameServices GameServices { get; } = new GameServices();
        public static UI UI { get; } = new UI();
    }

    /// <summary>
    /// Key-value store read from the file at CLOUD_SAVE_FILE (else cloud-save.json) by Initialise and
    /// written on every set; a missing key reads as null, 0 or false.
    /// </summary>
    public class CloudServices
    {
        public static event Action<bool> KeyValueStoreDidInitialiseEvent;
        public static event Action<bool> KeyValueStoreDidSynchroniseEvent;
        public static event Action<eCloudDataStoreValueChangeReason, string[]> KeyValueStoreDidChangeExternallyEvent;

        private Dictionary<string, object> store = new Dictionary<string, object>();

        private static string FilePath => Environment.GetEnvironmentVariable("CLOUD_SAVE_FILE") ?? "cloud-save.json";

        public void Initialise()
        {
            store = File.Exists(FilePath) ? (Dictionary<string, object>)Read(JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement) : new Dictionary<string, object>();
            KeyValueStoreDidInitialiseEvent?.Invoke(true);
        }

        public void Synchronise()
        {
            // Success is raised at once with nothing exchanged, whereas the plugin synchronises
            // with the platform's cloud store before raising this event.
            KeyValueStoreDidSynchroniseEvent?.Invoke(true);
        }

        private static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    return e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
                case JsonValueKind.Array:
                    return e.EnumerateArray().Select(Read).ToList();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    return e.GetDouble();
                default:
                    return e.ValueKind == JsonValueKind.True ? true : e.ValueKind == JsonValueKind.False ? (object)false : null;
            }
        }

        private object Get(string key)
        {
            return store.TryGetValue(key, out object value) ? value : null;
        }

        private void Set(string key, object value)
        {
            store[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        public string GetString(string key) => Get(key) as string;
        public double GetDouble(string key) => Get(key) is double value ? value : 0;
        public bool GetBool(string key) => Get(key) is bool value && value;
        public IDictionary GetDictionary(string key) => Get(key) as IDictionary;
        public IList GetList(string key) => Get(key) as IList;
        public void SetString(string key, string value) => Set(key, value);
        public void SetDouble(string key, double value) => Set(key, value);
        public void SetBool(string key, bool value) => Set(key, value);
        public void SetDictionary(string key, IDictionary value) => Set(key, value);
        public void SetList(string key, IList value) => Set(key, value);
    }

    public class LocalUser
    {
        public string Identifier { get; private set; }
        public bool IsAuthenticated => Identifier != null;

        /// <summary>
        /// Signs in the player named by the setting PLAYER_ID; fails when it is unset.
        /// </summary>
        public void Authenticate(Action<bool, string> _onCompletion)
        {
            Identifier = Environment.GetEnvironmentVariable("PLAYER_ID");
            _onCompletion(IsAuthenticated, IsAuthenticated ? null : "PLAYER_ID is not set");
        }
    }

    /// <summary>
    /// Keeps the best score of each player on each leaderboard.
    /// </summary>
    public class GameServices
    {
        private readonly Dictionary<string, Dictionary<string, long>> leaderboards = new Dictionary<string, Dictionary<string, long>>();

        public LocalUser LocalUser { get; } = new LocalUser();

        public void ReportScoreWithGlobalID(string _globalID, long _score, Action<bool, string> _onCompletion)
        {
            if (!LocalUser.IsAuthenticated)
            {
                _onCompletion(false, "not signed in");
                return;
            }
            if (!leaderboards.TryGetValue(_globalID, out Dictionary<string, long> scores))
                leaderboards[_globalID] = scores = new Dictionary<string, long>();
            if (!scores.TryGetValue(LocalUser.Identifier, out long best) || _score > best)
                scores[LocalUser.Identifier] = _score;
            _onCompletion(true, null);
        }

        public void ShowLeaderboardUIWithGlobalID(string _globalID, eLeaderboardTimeScope _timeScope, Action<string> _onCompletion)
        {
            // The time scope is ignored and every reported best score is listed, whereas the
            // plugin's leaderboard view filters by it.
            Debug.Log("Leaderboard " + _globalID + ":");
            if (leaderboards.TryGetValue(_globalID, out Dictionary<string, long> scores))
            {
                foreach (KeyValuePair<string, long> score in scores.OrderByDescending(s => s.Value))
                    Debug.Log("  " + score.Key + " " + score.Value);
            }
            _onCompletion(null);
        }

        public void ShowAchievementsUI(Action<string> _onCompletion)
        {
            // A fixed message stands in for the platform's achievements view, whatever has been
            // reported.
            Debug.Log("Achievements: none unlocked");
            _onCompletion(null);
        }
    }

    public class UI
    {
        /// <summary>
        /// Prints the dialog and answers with its one button, as the player pressing it.
        /// </summary>
        public void ShowAlertDialogWithSingleButton(string _title, string _message, string _button, Action<string> _onCompletion)
        {
            Debug.Log("[" + _title + "] " + _message + " [" + _button + "]");
            // The plugin shows a native dialog and calls back only once it is dismissed. Here the
            // callback runs before this method returns.
            _onCompletion(_button);
        }
    }
}
