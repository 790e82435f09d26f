// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity): a sign-in service without a network.
// Init calls back at once; a log-in (a dialog: it answers on the next frame) grants what it asks for, or a cancel
// declines it; "/me/permissions" lists what was granted and declined;
// "me/photos" posts the image of a form's "photo" field, only with publish_actions, each post with its own id;
// Canvas.Pay (billing) never pays.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	/// <summary>
	/// Permissions granted and declined, the log-in flag and the post count are static fields
	/// shared by every call. Permissions stay until LogOut clears them, and the post count is never
	/// reset. Unlike the SDK, nothing here opens a dialog or goes over the network: the outcome of
	/// a log-in comes from nextLoginResult, not from the user.
	/// </summary>
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST
	}

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
	}

	public interface IPayResult : IResult
	{
	}

	class Result : ILoginResult, IGraphResult, IPayResult
	{
		public string Error { get; private set; }
		public string RawResult { get; private set; }

		public Result(string error, string rawResult)
		{
			Error = error;
			RawResult = rawResult;
		}

		public override string ToString()
		{
			return "Result { Error = " + (Error ?? "null") + ", RawResult = " + RawResult + " }";
		}
	}

	public static class FB
	{
		// a test's own call: null = the next log-in succeeds, "cancel" = the user cancels it, "error" = it fails
		public static string nextLoginResult;

		static List<string> granted = new List<string>();
		static List<string> declined = new List<string>();
		static int posts;

		public static bool IsLoggedIn { get; private set; }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(permissions, callback);
		}

		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			string outcome = nextLoginResult;
			nextLoginResult = null;
			Result result;
			if (outcome == "cancel")
			{
				if (permissions != null)
				{
					foreach (string permission in permissions)
					{
						if (!granted.Contains(permission) && !declined.Contains(permission))
						{
							declined.Add(permission);
						}
					}
				}
				result = new Result(null, "{\"cancelled\":true}");
			}
			else if (outcome == "error")
			{
				result = new Result("Login failed", "{\"error\":\"Login failed\"}");
			}
			else
			{
				IsLoggedIn = true;
				if (permissions != null)
				{
					foreach (string permission in permissions)
					{
						if (!granted.Contains(permission))
						{
							granted.Add(permission);
						}
						declined.Remove(permission);
					}
				}
				result = new Result(null, "{\"granted_permissions\":\"" + string.Join(",", granted) + "\"}");
			}
			if (callback != null)
			{
				Player.later.Add(() => callback(result));
			}
		}

		public static void LogOut()
		{
			IsLoggedIn = false;
			granted.Clear();
			declined.Clear();
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
		{
			string path = query.TrimStart('/');
			Result result;
			if (!IsLoggedIn)
			{
				result = new Result("Not logged in", "{\"error\":\"Not logged in\"}");
			}
			else if (path == "me/permissions" && method == HttpMethod.GET)
			{
				List<string> data = new List<string>();
				foreach (string permission in granted)
				{
					data.Add("{\"permission\":\"" + permission + "\",\"status\":\"granted\"}");
				}
				foreach (string permission in declined)
				{
					data.Add("{\"permission\":\"" + permission + "\",\"status\":\"declined\"}");
				}
				result = new Result(null, "{\"data\":[" + string.Join(",", data) + "]}");
			}
			else if (path == "me/photos" && method == HttpMethod.POST)
			{
				if (!granted.Contains("publish_actions"))
				{
					result = new Result("Requires publish_actions permission", "{\"error\":\"Requires publish_actions permission\"}");
				}
				else if (formData == null || !formData.binaryData.TryGetValue("photo", out byte[] photo) || !new Texture2D(2, 2).LoadImage(photo))
				{
					result = new Result("Requires upload file", "{\"error\":\"Requires upload file\"}");
				}
				else
				{
					posts++;
					result = new Result(null, "{\"id\":\"" + posts + "\",\"post_id\":\"" + posts + "\"}");
				}
			}
			else
			{
				result = new Result("Unknown request " + method + " " + query, "{\"error\":\"Unknown request\"}");
			}
			if (callback != null)
			{
				// Unlike the SDK, whose Graph requests answer only after a web round trip, this
				// callback runs before API returns.
				callback(result);
			}
		}

		public static class Canvas
		{
			public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
			{
				if (callback != null)
				{
					callback(new Result("Payment not completed", "{\"error\":\"Payment not completed\"}"));
				}
			}
		}
	}
}
