/*
 * On login through SocialAPIManager, fetches the user's App42 score and reconciles it with the
 * local best. The higher value ends up in PlayerPrefs, and it is published when the local one
 * wins. Save records a score locally and publishes it when it is a new best and Facebook is logged
 * in. Leaderboard requests turn App42 results into UserScore arrays and raise OnGlobalLeaderboard
 * or OnFriendLeaderboard. A failure raises the event with an empty array. App42 answers arrive
 * asynchronously through callback objects.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;

/// <summary>
/// Keeps the best score on the device in PlayerPrefs under scoreKey and mirrors it to the
/// App42 score board named by gameName.
/// </summary>
public class ScoreManager : Singleton<ScoreManager> {
		
		private ServiceAPI serviceAPI;
		private ScoreBoardService scoreBoardService;
//		Replace these values For Score board Service
		private string gameName = "Score";
		/// <summary>
		/// Number of top rankers requested for the global and friend leaderboards.
		/// </summary>
		private int MAX_GLOBAL = 50;
		private int MAX_FRIEND = 50;

		/// <summary>
		/// PlayerPrefs key that holds the local best score.
		/// </summary>
		private string scoreKey = "score";

		public class App42ScoreCallback : App42CallBack
		{
				public delegate void Callback(float score);

				private Callback callback;

				public App42ScoreCallback (Callback callback)
				{
						this.callback = callback;
				}

				/// <summary>
				/// Only the first entry of the score list is used. An empty list or an exception
				/// reports 0, which loses to any positive local best in OnGetScore.
				/// </summary>
				public void OnSuccess (object response)
				{
						Game game = (Game)response;
						if (game.GetScoreList ().Count > 0) {
								callback ((float)game.GetScoreList () [0].GetValue ());
						} else {
								callback (0);
						}
				}

				public void OnException (System.Exception e)
				{
						callback (0);
				}
		}

		public class App42PublishScoreCallback : App42CallBack
		{
				public App42PublishScoreCallback ()
				{
				}

				public void OnSuccess (object response)
				{}

				public void OnException (System.Exception e)
				{
    
				}
		}

		public delegate void ScoreCallback (UserScore[] userScores);

		public class UserScore
		{
				public string UserId;
				public string Name;
				public float Score;

				/// <summary>
				/// Rounds to two decimals: 3.14159 becomes RoundToInt(314.159) = 314, then 3.14.
				/// </summary>
				public UserScore (string userId, string name, float score)
				{
						UserId = userId;
						Name = name;
						Score = Mathf.RoundToInt (score * 100) / 100f;
				}
		}

		public event ScoreCallback OnFriendLeaderboard;

		public event ScoreCallback OnGlobalLeaderboard;

		public class App42GetLeaderboardCallback : App42CallBack
		{
				private ScoreCallback callback;

				public App42GetLeaderboardCallback (ScoreCallback callback)
				{
						this.callback = callback;
				}

				public void OnSuccess (object response)
				{

						Game game = (Game)response;
						UserScore[] userScore = new UserScore[game.GetScoreList ().Count];
						for (int i = 0; i < game.GetScoreList().Count; i++) {
								// Entries without a Facebook profile carry the App42 user name as
								// UserId and a null Name.
								if (game.GetScoreList () [i].GetFacebookProfile () == null) {
										userScore [i] = new UserScore (game.GetScoreList () [i].userName, null, (float)game.GetScoreList () [i].GetValue ());
								} else {
										userScore [i] = new UserScore (game.GetScoreList () [i].GetFacebookProfile ().id, game.GetScoreList () [i].GetFacebookProfile ().name, (float)game.GetScoreList () [i].GetValue ());
								}
						}

						if (callback != null)
								callback (userScore);
				}

				public void OnException (System.Exception e)
				{
						UserScore[] userScore = new UserScore[0];
						if (callback != null)
								callback (userScore);
				}
		}

		/// <summary>
		/// A duplicate instance stops here, so it never builds a service or subscribes to login.
		/// </summary>
		void Awake ()
		{
				if (DestroIfDuplicate (this))
						return;
				
				serviceAPI = new ServiceAPI (
						"YOUR_APP42_API_KEY",
						"YOUR_APP42_SECRET_KEY");
				scoreBoardService = serviceAPI.BuildScoreBoardService ();

				Singleton<SocialAPIManager>.Instance.OnLogin += Singleton<ScoreManager>.Instance.OnLogin;
		}

		public void OnLogin (bool isLogin, string userID)
		{
				if (isLogin) {
						GetScore (userID);
				}
		}

		void Start ()
		{
				// Awake has subscribed already; removing that one first keeps a single handler.
				Singleton<SocialAPIManager>.Instance.OnLogin -= OnLogin;
				Singleton<SocialAPIManager>.Instance.OnLogin += OnLogin;
		}

		private void GetScore (string UserId)
		{
				// Queries scores for the currently logged-in Facebook user, FB.UserId.
				scoreBoardService.GetScoresByUser (gameName, FB.UserId, new App42ScoreCallback (OnGetScore));
		}

		/// <summary>
		/// SaveLocal stores the remote score when it ties or beats the local best. Otherwise the
		/// local best is higher and is published. Example: local 12.5 and remote 10 publishes 12.5;
		/// remote 15 is stored and nothing is sent.
		/// </summary>
		private void OnGetScore (float score)
		{
				if (!SaveLocal (score)) {
						PublishScore (FB.UserId, Get ());
				}
		}

		public void GetGlobalLeaderboard ()
		{
				scoreBoardService.GetTopNRankers (gameName, MAX_GLOBAL, new App42GetLeaderboardCallback (OnGlobalLeaderboard));
				Debug.Log ("GetGlobalLeaderboard");
		}

		public void GetFriendLeaderboard ()
		{
				scoreBoardService.GetTopNRankersFromFacebook (gameName, FB.AccessToken, MAX_FRIEND, new App42GetLeaderboardCallback (OnFriendLeaderboard));
				Debug.Log ("GetFriendLeaderboard");
		}

		private void OnGetScoreWhenRefreshLeaderboard (float score)
		{
				if (!SaveLocal (score)) {
						PublishScore (FB.UserId, Get ());
				}
		}

		/// <summary>
		/// The second SaveLocal call sees the value the first one just stored, so it gives the same
		/// answer. Publishing therefore happens only for a new best while logged in, and the
		/// returned flag reports whether it was a new best.
		/// </summary>
		public bool Save (float score)
		{
		
				bool result = SaveLocal (score);
		
				if (SaveLocal (score) && FB.IsLoggedIn) {
						PublishScore (FB.UserId, Get ());
				}
		
				return result;
		}

		protected void PublishScore (string UserId, float score)
		{
				scoreBoardService.SaveUserScore (gameName, FB.UserId, score, new App42PublishScoreCallback ());
		}

		/// <summary>
		/// A tie counts as a new best and is rewritten: with 7 stored, saving 7 returns true and 6
		/// returns false. The first score ever saved always returns true.
		/// </summary>
		protected bool SaveLocal (float score)
		{
		
				if (PlayerPrefs.HasKey (scoreKey)) {
			
						if (PlayerPrefs.GetFloat (scoreKey) <= score) {
								PlayerPrefs.SetFloat (scoreKey, score);
								PlayerPrefs.Save ();
								return true;
						}
				} else {
						PlayerPrefs.SetFloat (scoreKey, score);
						PlayerPrefs.Save ();
						return true;
				}
		
				return false;
		}

		/// <summary>
		/// Returns 0 when nothing has been saved yet.
		/// </summary>
		public float Get ()
		{
				if (!PlayerPrefs.HasKey (scoreKey))
						return 0;
				return PlayerPrefs.GetFloat (scoreKey);
		}
}
