/*
 * Checks the social-login, suggestion and support popups opened through PopupController. A
 * reflection helper counts the subscribers of AsyncController's private network event, and another
 * reads the name of the last played sound. Each test begins with World.Load.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PopupTests
{
	/// <summary>
	/// Reads the private static event field. No subscribers means a null field, which counts as 0.
	/// </summary>
	static int NetworkHandlers()
	{
		Delegate _event = (Delegate)typeof(AsyncController).GetField("OnNetworkEventTrigger", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		return null == _event ? 0 : _event.GetInvocationList().Length;
	}

	static string LastSound()
	{
		return AudioController.Instance.m_audioSource.clip.name;
	}

	[Fact]
	public void SocialLoginLinksFacebookThenClosesWithItsCallbackOnce()
	{
		World.Load();
		int _closed = 0;
		SocialLoginNotificationPopUp _popup = (SocialLoginNotificationPopUp)PopupController.Instance.ActivatePopup("SocialLoginNotificationPopUp");
		_popup.SetPopUpInfo(() => _closed++);
		// SetPopUpInfo subscribes the popup to the network event once, and the Facebook sign-in
		// removes that subscription again.
		Assert.Equal(1, NetworkHandlers());

		_popup.ButtonClickFaceBook();
		Assert.True(_popup.loading.activeSelf);
		// The sign-in finishes during the next frame. That closes both the loading indicator and
		// the popup and calls the callback once.
		Assert.Contains("Facebook: signed in", World.Output(PlayerLoop.Frame));
		Assert.False(_popup.loading.activeSelf || _popup.gameObject.activeSelf);
		Assert.Equal(1, _closed);
		Assert.Equal(0, NetworkHandlers());

		PopupController.Instance.ActivatePopup("SocialLoginNotificationPopUp");
		_popup.SetPopUpInfo(() => _closed++);
		// A plain close also calls the callback, so the count goes up to 2.
		_popup.ClosePopUp();
		Assert.Equal(2, _closed);
	}

	[Fact]
	public void SuggestionShowsTheUpgradeWarningOrTheWeaponClass()
	{
		World.Load();
		SuggestiveSystemPopup _popup = (SuggestiveSystemPopup)PopupController.Instance.ActivatePopup("SuggestiveSystemPopup");

		_popup.SetPopupInfo(true);
		Assert.True(_popup.m_UpgradeContainer.activeSelf);
		Assert.False(_popup.m_WeaponContainer.activeSelf);
		Assert.Equal("Upgrade your weapons to win this mission.", _popup.m_contentForPopup.text);

		// Every weapon group shows the weapon container and the group's name in upper case. Only
		// Bomb and AMR turn on their own images.
		foreach (TypeInfoScript.WeaponGroup _group in Enum.GetValues(typeof(TypeInfoScript.WeaponGroup)))
		{
			_popup.SetPopupInfo(false, _group);
			Assert.True(_popup.m_WeaponContainer.activeSelf);
			Assert.False(_popup.m_UpgradeContainer.activeSelf);
			Assert.Equal(_group == TypeInfoScript.WeaponGroup.Bomb, _popup.m_WeaponBombImage.gameObject.activeSelf);
			Assert.Equal(_group == TypeInfoScript.WeaponGroup.AMR, _popup.m_WeaponAMRImage.gameObject.activeSelf);
			Assert.Equal(_group.ToString().ToUpper(), _popup.m_WeaponName.text);
		}

		_popup.CloseCurrentPopup();
		Assert.Equal("close", LastSound());
		Assert.False(_popup.gameObject.activeSelf);
	}

	[Fact]
	public void SupportLinksOpenTheirPagesAndOnlyTheForumCloses()
	{
		World.Load();
		SupportScreenPopUp _popup = (SupportScreenPopUp)PopupController.Instance.ActivatePopup("SupportScreenPopUp");
		(Action click, string page)[] _links = {
			(_popup.EventPrivacyPolicyBtnClicked, "policy.php"),
			(_popup.EventTermsAndConsitionBtnClicked, "tandc.php"),
			(_popup.EventTechSupportBtnClicked, "support.php"),
		};
		foreach (var _link in _links)
		{
			// The clip is cleared before each click, so the sound checked is the one this click
			// played.
			AudioController.Instance.m_audioSource.clip = null;
			_link.click();
			Assert.EndsWith(_link.page, Application.openedURLs.Last());
			Assert.Equal("button_click", LastSound());
			Assert.True(_popup.gameObject.activeSelf);
		}

		// Only the forum link closes the popup. The other three leave it open.
		_popup.EventForumBtnClicked();
		Assert.EndsWith("forum/vcow5", Application.openedURLs.Last());
		Assert.False(_popup.gameObject.activeSelf);

		PopupController.Instance.ActivatePopup("SupportScreenPopUp");
		_popup.m_doneButton.onClick.Invoke();
		Assert.False(_popup.gameObject.activeSelf);
	}
}
