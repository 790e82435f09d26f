// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity): a sign-in service without a network.
// Init calls back at once; a log-in grants what it asks for; "/me/permissions" lists what was granted;
// "me/photos" posts the image of a form's "photo" field, only with publish_actions, each post with its own id;
// Canvas.Pay (billing) never pays.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Facebook.Unity
{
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
					}
				}
				result = new Result(null, "{\"granted_permissions\":\"" + string.Join(",", granted) + "\"}");
			}
			if (callback != null)
			{
				callback(result);
			}
		}

		public static void LogOut()
		{
			IsLoggedIn = false;
			granted.Clear();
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
				StringBuilder data = new StringBuilder("{\"data\":[");
				for (int i = 0; i < granted.Count; i++)
				{
					if (i > 0)
					{
						data.Append(",");
					}
					data.Append("{\"permission\":\"" + granted[i] + "\",\"status\":\"granted\"}");
				}
				data.Append("]}");
				result = new Result(null, data.ToString());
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
