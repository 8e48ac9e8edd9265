// Stand-in for the game engine, not a rebuild: logging, the device's info and keyboard, and web requests
// (a real HTTP GET through HttpClient, which honours the standard http_proxy setting).
using System;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class GUILayout
	{
		public static void Box(string text) => Console.WriteLine(text);
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static string deviceModel => RuntimeInformation.OSDescription + " " + RuntimeInformation.OSArchitecture;
		/// <summary>
		/// Always Desktop here; Unity reports the type of device the game runs on.
		/// </summary>
		public static DeviceType deviceType => DeviceType.Desktop;
		public static string deviceName => Environment.MachineName;
	}

	public enum iPhoneKeyboardType { Default }

	public class iPhoneKeyboard
	{
		internal static iPhoneKeyboard open;
		public string text;

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) =>
			open = new iPhoneKeyboard { text = text };
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task request;

		public WWW(string url) { request = Get(url); }

		async Task Get(string url)
		{
			try
			{
				var response = await client.GetAsync(url);
				data = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone => request.IsCompleted;
		public string data { get; private set; }
		public string error { get; private set; }

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
