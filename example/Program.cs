// The host's part: loads the first scene (ChangeScene), runs frames until it asks for "bootstrap",
// then loads that scene's objects and runs a frame.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main()
	{
		PlayerLoop.Spawn<ChangeScene>();
		for (int _frame = 1; SceneManager.GetActiveScene().name != "bootstrap"; _frame++)
		{
			Debug.Log("Frame " + _frame);
			PlayerLoop.Frame();
		}
		PlayerLoop.Clear();
		LoadBootstrapScene();
		PlayerLoop.Frame();
	}

	/// <summary>
	/// The objects of the "bootstrap" scene; its popups start hidden.
	/// </summary>
	public static void LoadBootstrapScene()
	{
		PlayerLoop.Spawn<AsyncController>();
		PlayerLoop.Spawn<PopupController>(_controller => _controller.m_popups.AddRange(new List<PopUp> {
			Popup<OKPopup>("OkPopup"),
			Popup<OneTimeOfferController>(PopupScreenType.OneTimeOfferPopUp.ToString()),
			Popup<SmartIAPPopup>("SmartIAPPopup"),
			Popup<SocialLoginNotificationPopUp>("SocialLoginNotificationPopUp"),
			Popup<SuggestiveSystemPopup>("SuggestiveSystemPopup"),
			Popup<SupportScreenPopUp>("SupportScreenPopUp"),
			Popup<TierLockedPopUp>("TierLockedPopUp"),
		}));
		PlayerLoop.Spawn<AudioController>();
		PlayerLoop.Spawn<UIManager>();
		PlayerLoop.Spawn<Bootstrap>();
	}

	static PopUp Popup<T>(string _name) where T : PopUp
	{
		return PlayerLoop.Spawn<T>(_popup => {
			_popup.name = _name;
			_popup.gameObject.SetActive(false);
		});
	}
}
