// Replacement for the maker's RGPlugins, which can't be had: CDN files and game variables read from
// the game's shipped files, an in-memory key-value store, ads always allowed, and analytics events
// and logs printed. The offer manager (GameOfWhales) is off unless a test turns it on.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace RGPlugins
{
	public static class PluginsManager
	{
		static Dictionary<string, string> s_variables;

		static string Folder { get { return Path.Combine(Application.dataPath, "Resources", "SeldeTroData", "game_variable_api_files"); } }

		/// <summary>
		/// Null when the file is absent.
		/// </summary>
		public static string GetFileData(string _path)
		{
			string _file = Path.Combine(Folder, "cdn_files", _path);
			Console.WriteLine("CDN file " + _path + (File.Exists(_file) ? "" : ": none"));
			return File.Exists(_file) ? File.ReadAllText(_file) : null;
		}

		/// <summary>
		/// Null when the variable is absent.
		/// </summary>
		public static string GetVariableValue(string _key)
		{
			if (null == s_variables)
				s_variables = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(Folder, "GameVariables.txt")));
			string _value;
			return s_variables.TryGetValue(_key, out _value) ? _value : null;
		}
	}

	public class DataSaveUtility
	{
		public static readonly DataSaveUtility Instance = new DataSaveUtility();

		Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

		public bool GetBool(string _key, bool _default)
		{
			bool _value;
			return m_bools.TryGetValue(_key, out _value) ? _value : _default;
		}

		public void SetBool(string _key, bool _value)
		{
			m_bools[_key] = _value;
		}
	}

	public static class RGAdSupportManager
	{
		public static bool IsDeviceCapableToShowAds()
		{
			return true;
		}

		public static bool CanShowAds()
		{
			return true;
		}

		public static void ReleaseOfferWallRewardReward(string _currency, int _credits)
		{
			Console.WriteLine("RGAdSupport: offer wall reward released: " + _credits + " " + _currency);
		}
	}

	public class RGAEvent
	{
		public string EventName, Param_0, Param_1, Param_2, Param_3, Param_4, Param_5, Param_6, Param_7, Param_8, Param_9;
		public string currencyID, currencyAmount, accountBalance;

		public void SendEvent()
		{
			List<string> _fields = new List<string>();
			foreach (var _field in GetType().GetFields())
				_fields.Add(_field.Name + "=" + _field.GetValue(this));
			Console.WriteLine("RGAEvent " + string.Join(" ", _fields));
		}
	}
}

namespace RGPlugins.Utilities
{
	public static class RGPluginsLogs
	{
		public static void Log(string _message)
		{
			Console.WriteLine(_message);
		}
	}

	public static class RGGameOfWhalesManager
	{
		public static bool IsGameOfWhalesEnable;
		public static Action<string> RefreshOfferItemEvent;
		public static int iRunningOfferCnt;

		public static string GetTimeRemainingText(double _seconds)
		{
			return TimeSpan.FromSeconds(_seconds).ToString(@"hh\:mm\:ss");
		}
	}
}
