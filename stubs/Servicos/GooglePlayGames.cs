// Stand-in for Google Play Games, the sign-in service (GooglePlayGames.PlayGamesPlatform behind
// UnityEngine.Social): sign-in succeeds after half a second of game time and the achievements download
// answers after two; reported scores and achievements are kept in memory; screens only print.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ReportScore (long score, string board, Action<bool> callback);
		void LoadAchievements (Action<IAchievement[]> callback);
		void ShowAchievementsUI ();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class Ninguem : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public void Authenticate (Action<bool> callback) { callback (false); }
		}

		public static ISocialPlatform Active { get; set; }
		/// <summary>
		/// Unlike Unity, whose Social.Active falls back to a built-in platform, a null Active here
		/// gives a user who is never signed in, and every other Social call throws.
		/// </summary>
		public static ILocalUser localUser { get { return Active != null ? Active.localUser : new Ninguem (); } }
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) { Active.ReportProgress (achievementID, progress, callback); }
		public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore (score, board, callback); }
		public static void LoadAchievements (Action<IAchievement[]> callback) { Active.LoadAchievements (callback); }
		public static void ShowAchievementsUI () { Active.ShowAchievementsUI (); }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform instancia;
		public static PlayGamesPlatform Instance { get { return instancia ?? (instancia = new PlayGamesPlatform ()); } }

		bool conectado;
		/// <summary>O que o servico guardou: progresso de cada conquista e melhor pontuacao de cada placar.</summary>
		public readonly Dictionary<string, double> conquistas = new Dictionary<string, double> ();
		public readonly Dictionary<string, long> placares = new Dictionary<string, long> ();

		public static PlayGamesPlatform Activate ()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return conectado; } }

		public void Authenticate (Action<bool> callback)
		{
			// Sign-in here always succeeds, half a second of game time later; the real service can
			// answer false.
			Motor.Adiar (0.5f, () => {
				conectado = true;
				Console.WriteLine ("social: signed in");
				callback (true);
			});
		}

		public void SignOut ()
		{
			conectado = false;
			Console.WriteLine ("social: signed out");
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			if (conectado) conquistas [achievementID] = Math.Max (progress, conquistas.GetValueOrDefault (achievementID));
			Console.WriteLine ("social: achievement " + achievementID + " " + progress + (conectado ? "" : " refused, signed out"));
			callback (conectado);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			if (conectado) placares [board] = Math.Max (score, placares.GetValueOrDefault (board));
			Console.WriteLine ("social: score " + score + " on " + board + (conectado ? "" : " refused, signed out"));
			callback (conectado);
		}

		public void LoadAchievements (Action<IAchievement[]> callback)
		{
			// Only completed achievements come back here, and none at all while signed out.
			Motor.Adiar (2f, () => callback (conectado ? conquistas.Where (c => c.Value >= 100).Select (c => (IAchievement)new Conquista { id = c.Key, percentCompleted = c.Value }).ToArray () : new IAchievement[0]));
		}

		public void ShowAchievementsUI () { Console.WriteLine ("social: achievements screen shown"); }
		public void ShowLeaderboardUI (string leaderboardId) { Console.WriteLine ("social: leaderboard " + leaderboardId + " shown"); }

		class Conquista : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100; } }
		}
	}
}
