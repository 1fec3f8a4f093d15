// Stand-in for the Facebook SDK for Unity (Facebook.Unity) and its Graph API: logged in when the working
// directory holds facebook.json, a Graph snapshot: a JSON object keyed by query path ("/me/apprequests",
// "/me/friends", "/me/invitable_friends"), each value the JSON the Graph returns, like {"data":[...]}.
// FB.API answers GETs from it; a DELETE of "/ID" removes the item with that id from whichever "data" list
// holds it and writes the file back. App requests are printed.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook.Unity
{
	public enum HttpMethod { GET, DELETE }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface IGraphResult : IResult { }
	public interface IAppRequestResult : IResult { }

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	class GraphResult : IGraphResult, IAppRequestResult
	{
		public string Error { get; private set; }
		public string RawResult { get; private set; }
		public GraphResult(string error, string rawResult) { Error = error; RawResult = rawResult; }
	}

	public static class FB
	{
		const string SnapshotFile = "facebook.json";

		public static bool IsLoggedIn { get { return File.Exists(SnapshotFile); } }

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			GraphResult result = Graph(query.Split('?')[0], method);
			Debug.Log("Facebook: " + method + " " + query + (result.Error != null ? " failed: " + result.Error : ""));
			if (callback != null) callback(result);
		}

		static GraphResult Graph(string path, HttpMethod method)
		{
			if (!IsLoggedIn) return new GraphResult("not logged in", "{\"error\":\"not logged in\"}");
			JsonObject snapshot = JsonNode.Parse(File.ReadAllText(SnapshotFile)).AsObject();
			if (method == HttpMethod.GET) {
				if (snapshot.TryGetPropertyValue(path, out JsonNode answer) && answer != null)
					return new GraphResult(null, answer.ToJsonString());
			} else if (method == HttpMethod.DELETE) {
				string id = path.TrimStart('/');
				foreach (var entry in snapshot) {
					if (!(entry.Value is JsonObject list) || !(list["data"] is JsonArray items)) continue;
					for (int i = 0; i < items.Count; i++) {
						if (items[i] is JsonObject item && item["id"] != null && item["id"].ToString() == id) {
							items.RemoveAt(i);
							File.WriteAllText(SnapshotFile, snapshot.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
							return new GraphResult(null, "{\"success\":true}");
						}
					}
				}
			}
			return new GraphResult("no such object: " + path, "{\"error\":\"no such object\"}");
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			string toList = to == null ? "" : string.Join(",", to);
			Debug.Log("Facebook: app request '" + title + "' to " + toList + ", data " + data + ", message '" + message + "'");
			if (callback != null) callback(new GraphResult(null, "{\"to\":\"" + toList + "\"}"));
		}
	}
}
