// Stand-in for the Unity engine: Time, Screen, SystemInfo, Application, Debug, Input and their enums,
// answered from this machine and from the frame the host runs.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Seconds since the scene was loaded; each frame adds deltaTime.
		/// </summary>
		public static float time { get; internal set; }

		public static float deltaTime
		{
			get { return 0.02f; }
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1536; }
		}

		public static int height
		{
			get { return 2048; }
		}
	}

	public enum DeviceType
	{
		Desktop
	}

	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return RuntimeInformation.OSDescription; }
		}

		public static string deviceName
		{
			get { return Environment.MachineName; }
		}

		public static string deviceUniqueIdentifier
		{
			get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
		}

		public static DeviceType deviceType
		{
			get { return DeviceType.Desktop; }
		}
	}

	public enum SystemLanguage
	{
		Chinese,
		English,
		ChineseSimplified,
		ChineseTraditional,
		Unknown
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		LinuxPlayer
	}

	public static class Application
	{
		/// <summary>
		/// A folder named after the program under the user's local data folder, made if missing.
		/// </summary>
		public static string persistentDataPath
		{
			get {
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), Assembly.GetEntryAssembly().GetName().Name);
				Directory.CreateDirectory(folder);
				return folder;
			}
		}

		/// <summary>
		/// From the current culture, which LANG sets: zh_CN gives ChineseSimplified.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get {
				CultureInfo culture = CultureInfo.CurrentCulture;
				if(culture.TwoLetterISOLanguageName == "zh"){
					return culture.Name == "zh-TW" || culture.Name == "zh-HK" || culture.Name.StartsWith("zh-Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				}
				return culture.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static void OpenURL(string url)
		{
			Engine.shown.Add("url: " + url);
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("exception: " + exception);
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public struct Touch
	{
		public Vector2 deltaPosition;
	}

	/// <summary>
	/// The input of the current frame, as the host set it.
	/// </summary>
	public static class Input
	{
		public static int touchCount
		{
			get { return Engine.touchCount; }
		}

		public static Touch GetTouch(int index)
		{
			return new Touch { deltaPosition = Engine.touchDelta };
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && Engine.mouseHeld;
		}

		public static float GetAxis(string axisName)
		{
			if(axisName == "Mouse X"){
				return Engine.mouseDelta.x;
			}
			return axisName == "Mouse Y" ? Engine.mouseDelta.y : 0;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && key == Engine.keyDown;
		}
	}
}
