using UnityEngine;

/// <summary>
/// Support screen pop up.
/// Holds reference of all the buttons to manage in idle & gameplay.
/// In idle we need to vaiblise some buttons.
/// WHile in gameplay we need another set if buttons to be vaible.
/// </summary>
public class SupportScreenPopUp : DoneButtonPopup 
{
    #region event
    /// <summary>
    /// Raise Event by the Privacy policy button.
    /// </summary>
    public void EventPrivacyPolicyBtnClicked()
    {
        // Each button plays the click sound and then hands the page to the system browser through
        // Application.OpenURL.
        AudioController.Instance.PlayUISound("button_click");
        Application.OpenURL("https://game.example/shadowstrike/policy.php");
    }

    /// <summary>
    /// Raise Event by the any Terms and consition button.
    /// </summary>
    public void EventTermsAndConsitionBtnClicked()
    {
        AudioController.Instance.PlayUISound("button_click");
        Application.OpenURL("https://game.example/shadowstrike/tandc.php");
    }

    /// <summary>
    /// Raise Event by the any tech support button.
    /// </summary>
    public void EventTechSupportBtnClicked()
    {
        AudioController.Instance.PlayUISound("button_click");
        Application.OpenURL("https://game.example/shadowstrike/support.php");
    }

    /// <summary>
    /// Raise Event by the any at forum button.
    /// </summary>
    public void EventForumBtnClicked()
    {
        AudioController.Instance.PlayUISound("button_click");
        // Only the forum button closes the popup before leaving; the other buttons keep it open.
        PopupController.Instance.DeactivatePopup();
        Application.OpenURL("https://forum.example/#!forum/vcow5");
    }

    #endregion
}
