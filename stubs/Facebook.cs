// Stand-in for the Facebook Unity SDK: a sign-in service, not rebuilt. Login signs in at once and
// calls back; Feed and AppRequest only log what they would post.
using System.Collections.Generic;
using System.Text.Json;

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text { get; private set; }

	public FBResult(string text)
	{
		Text = text;
	}
}

public static class FB
{
	public static string AppId { get { return "standin"; } }

	public static bool IsLoggedIn { get; internal set; }

	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		UnityEngine.Debug.Log("Facebook: signed in with permissions " + scope);
		if (callback != null)
			callback(new FBResult("{}"));
	}

	// Every argument but the link and its texts is taken and ignored.
	public static void Feed(string toId, string link, string linkName, string linkCaption,
		string linkDescription, string picture, string mediaSource, string actionName,
		string actionLink, string reference, Dictionary<string, string[]> properties,
		FacebookDelegate callback)
	{
		UnityEngine.Debug.Log("Facebook: would post to feed: " + linkName + " / " + linkCaption + " / " + link);
		if (callback != null)
			callback(new FBResult("{}"));
	}

	public static void AppRequest(string message, string[] to, List<object> filters,
		string[] excludeIds, int? maxRecipients, string data, string title,
		FacebookDelegate callback)
	{
		UnityEngine.Debug.Log("Facebook: would send app request \"" + title + "\": " + message);
		if (callback != null)
			callback(new FBResult("{}"));
	}
}

public static class Util
{
	// Reads a JSON list of score entries (or an object holding one under "data") into lists,
	// dictionaries, strings, doubles and bools.
	public static List<object> DeserializeScores(string text)
	{
		var scores = new List<object>();
		if (string.IsNullOrEmpty(text))
			return scores;
		using (JsonDocument doc = JsonDocument.Parse(text))
		{
			JsonElement root = doc.RootElement;
			JsonElement list;
			if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("data", out list))
				root = list;
			if (root.ValueKind == JsonValueKind.Array)
				foreach (JsonElement e in root.EnumerateArray())
					scores.Add(ToObject(e));
		}
		return scores;
	}

	static object ToObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				var dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					dict[p.Name] = ToObject(p.Value);
				return dict;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(ToObject(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
