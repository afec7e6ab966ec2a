// Stand-in for the App42 cloud SDK (a game's server): keeps each game's scores in scores.json in the
// data folder, read and written on each call; callbacks run at once, inside the call.
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp.game;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public interface App42CallBack
    {
        void OnSuccess(object response);
        void OnException(Exception e);
    }

    public class ServiceAPI
    {
        /// <summary>
        /// The keys are ignored here; the App42 SDK uses them to sign its requests to the server.
        /// </summary>
        public ServiceAPI(string apiKey, string secretKey)
        {
        }

        public ScoreBoardService BuildScoreBoardService()
        {
            return new ScoreBoardService();
        }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.game
{
    public class Game
    {
        public class FacebookProfile
        {
            public string id;
            public string name;
        }

        public class Score
        {
            public string userName;
            public double value;
            public FacebookProfile facebookProfile;

            public double GetValue()
            {
                return value;
            }

            public FacebookProfile GetFacebookProfile()
            {
                return facebookProfile;
            }
        }

        public string name;
        public List<Score> scoreList = new List<Score>();

        public List<Score> GetScoreList()
        {
            return scoreList;
        }
    }

    public class ScoreBoardService
    {
        private class Entry
        {
            public string user { get; set; }
            public double value { get; set; }
        }

        public void SaveUserScore(string gameName, string userName, double score, App42CallBack cb)
        {
            Dictionary<string, List<Entry>> all = Load();
            if (!all.ContainsKey(gameName))
            {
                all[gameName] = new List<Entry>();
            }
            all[gameName].Add(new Entry { user = userName, value = score });
            UnityEngine.DataFile.Write("scores.json", all);
            Succeed(cb, gameName, new[] { new Game.Score { userName = userName, value = score } });
        }

        public void GetScoresByUser(string gameName, string userName, App42CallBack cb)
        {
            Game.Score[] scores = Entries(gameName).Where(e => e.user == userName)
                .OrderByDescending(e => e.value)
                .Select(e => new Game.Score { userName = e.user, value = e.value }).ToArray();
            if (scores.Length == 0)
            {
                Fail(cb, "No scores found for user " + userName + " in game " + gameName);
                return;
            }
            Succeed(cb, gameName, scores);
        }

        public void GetTopNRankers(string gameName, int max, App42CallBack cb)
        {
            Succeed(cb, gameName, Ranking(Entries(gameName), max, null));
        }

        /// <summary>
        /// Here any user who ever signed in through FB.Login is ranked, and the token is only
        /// checked for emptiness; the App42 SDK ranks the token owner's Facebook friends.
        /// </summary>
        public void GetTopNRankersFromFacebook(string gameName, string accessToken, int max, App42CallBack cb)
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                Fail(cb, "Invalid Facebook access token");
                return;
            }
            Dictionary<string, string> users = FB.KnownUsers();
            Succeed(cb, gameName, Ranking(Entries(gameName).Where(e => users.ContainsKey(e.user)), max, users));
        }

        // Each user's best, highest first; with users given, each score carries a Facebook profile.
        private static IEnumerable<Game.Score> Ranking(IEnumerable<Entry> entries, int max, Dictionary<string, string> users)
        {
            return entries.GroupBy(e => e.user)
                .Select(g => g.OrderByDescending(e => e.value).First())
                .OrderByDescending(e => e.value).Take(Math.Max(max, 0))
                .Select(e => new Game.Score
                {
                    userName = e.user,
                    value = e.value,
                    facebookProfile = users == null ? null : new Game.FacebookProfile { id = e.user, name = users[e.user] }
                });
        }

        private static void Succeed(App42CallBack cb, string gameName, IEnumerable<Game.Score> scores)
        {
            Game game = new Game { name = gameName };
            game.scoreList.AddRange(scores);
            if (cb != null)
            {
                cb.OnSuccess(game);
            }
        }

        private static void Fail(App42CallBack cb, string message)
        {
            if (cb != null)
            {
                cb.OnException(new Exception(message));
            }
        }

        private static List<Entry> Entries(string gameName)
        {
            List<Entry> entries;
            return Load().TryGetValue(gameName, out entries) ? entries : new List<Entry>();
        }

        private static Dictionary<string, List<Entry>> Load()
        {
            return UnityEngine.DataFile.Read<Dictionary<string, List<Entry>>>("scores.json");
        }
    }
}
