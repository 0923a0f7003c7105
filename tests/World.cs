using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static singletons, as Unity scripts do.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
	/// <summary>
	/// Loads the "bootstrap" scene as the program does and runs its first frame, for a new player.
	/// </summary>
	public static void Load()
	{
		PlayerLoop.Clear();
		GlobalManager.Get.m_playerProfile = new PlayerProfile();
		GlobalManager.Get.m_gameData = new GameData();
		GlobalManager.Get.m_notificationManager = new NotificationManager();
		Program.LoadBootstrapScene();
		PlayerLoop.Frame();
	}

	public static T Popup<T>() where T : PopUp
	{
		return PopupController.Instance.m_popups.OfType<T>().Single();
	}

	/// <summary>
	/// What _action prints.
	/// </summary>
	public static string Output(Action _action)
	{
		TextWriter _console = Console.Out;
		StringWriter _output = new StringWriter();
		Console.SetOut(_output);
		try
		{
			_action();
		}
		finally
		{
			Console.SetOut(_console);
		}
		return _output.ToString();
	}
}
