// Stand-in for Unity's Social API, the sign-in and leaderboard service: sign-in succeeds at once,
// each leaderboard keeps its best score for the run, and the leaderboard view is a line a board on
// the host's screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class LocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			callback(true);
		}
	}

	public static class Social
	{
		internal static Dictionary<string,long> boards = new Dictionary<string,long>();

		public static LocalUser localUser { get; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if(!boards.ContainsKey(board) || boards[board] < score){
				boards[board] = score;
			}
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			foreach(KeyValuePair<string,long> board in boards){
				Engine.shown.Add("leaderboard " + board.Key + ": " + board.Value);
			}
		}
	}
}
