// Stand-in for the Facebook SDK, which can't be had here: no network; dialogs print what they carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity {
	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isUnityShown);
	public delegate void FacebookDelegate<T> (T result);
	public enum HttpMethod { GET }
	public interface IGraphResult { string RawResult { get; } string Error { get; } }

	public static class FB {
		record GraphResult (string RawResult, string Error) : IGraphResult;
		static HideUnityDelegate hideUnity;
		public static bool IsInitialized, IsLoggedIn;

		static void Dialog (string carried)
		{
			hideUnity (false);
			Console.WriteLine ($"Facebook {carried} (timeScale {Time.timeScale})");
			hideUnity (true);
		}

		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			hideUnity = onHideUnity;
			IsInitialized = true;
			onInitComplete ();
		}
		public static void ActivateApp () { }
		public static void LogInWithReadPermissions (IEnumerable<string> permissions) { Dialog ("log in: " + string.Join (", ", permissions)); IsLoggedIn = true; }
		public static void LogOut () => IsLoggedIn = false;
		public static void ShareLink (Uri contentURL, string contentTitle, string contentDescription) => Dialog ($"share: {contentURL} {contentTitle}, {contentDescription}");
		public static void AppRequest (string message, string data, string title) => Dialog ($"request: {title}, {message}");
		public static class Mobile {
			public static void AppInvite (Uri appLinkUrl) => Dialog ($"invite: {appLinkUrl}");
		}
		/// <summary>
		/// In this stub, a Graph query reads graph/&lt;query&gt;.json from the working directory
		/// and calls back at once instead of requesting the Graph API; a missing file gives an
		/// error result.
		/// </summary>
		public static void API (string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			var path = Path.Combine ("graph", query + ".json");
			callback (File.Exists (path) ? new GraphResult (File.ReadAllText (path), null) : new GraphResult ("{\"error\": {}}", "no " + path));
		}
	}
}

namespace Facebook.MiniJSON {
	public static class Json {
		public static object Deserialize (string json) => Convert (JsonDocument.Parse (json).RootElement);
		static object Convert (JsonElement e) => e.ValueKind switch {
			JsonValueKind.Object => e.EnumerateObject ().ToDictionary (p => p.Name, p => Convert (p.Value)),
			JsonValueKind.Array => e.EnumerateArray ().Select (Convert).ToList (),
			JsonValueKind.String => e.GetString (),
			JsonValueKind.Number => e.GetDouble (),
			JsonValueKind.True => true,
			JsonValueKind.False => false,
			_ => null
		};
	}
}
