using UnityEngine;

/// <summary>
/// Popup that offers Facebook account linking. The close callback runs at most once, because both
/// ClosePopUp and OnDisable call it and then clear it.
/// </summary>
public class SocialLoginNotificationPopUp : PopUp
{
    public GameObject m_btnFB;           // Reference to faceBook button.
    public GameObject m_btngplus;        // Reference to google+ button
    public GameObject loading;
    private System.Action closeCallback = null;

    /// <summary>
    /// Override Method for resetting the variables
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        loading.SetActive(false);
        // The handler is attached only while the popup is enabled and removed in OnDisable.
        AsyncController.OnNetworkEventTrigger += NetworkIssueHandler;
    }


    private void NetworkIssueHandler(NETWORK_SERVER_STATUS status)
    {
    }
    /// <summary>
    /// Method called from idle & gameplay by state machine to provide "Back" to users
    /// </summary>
    public void SetPopUpInfo(System.Action closeCallback)
    {
        this.closeCallback = closeCallback;
    }

    // this code has been added to handle instantiating multiple pop ups issue.
    public void ClosePopUp()
    {
        PopupController.Instance.DeactivatePopup();

        // If deactivation already disabled this popup, OnDisable has called and cleared the
        // callback, and this check prevents a second call.
        if (null != closeCallback)
        {
            closeCallback();
            closeCallback = null;
        }
    }
    /// <summary>
    /// Override Method for resetting the variables
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();

        AsyncController.OnNetworkEventTrigger -= NetworkIssueHandler;

        if (null != closeCallback)
        {
            closeCallback();
            closeCallback = null;
        }
    }

    public void ButtonClickGooglePlus()
    {
    }

    public void ButtonClickFaceBook()
    {

        AsyncController.Instance.TryLinkFBAccount(FacebookLinkSuccessCallback);
        // The spinner is hidden again by FacebookLinkSuccessCallback.
        loading.SetActive(true);

    }

    private void GooglePlusCallback()
    {
        loading.SetActive(false);
    }

    private void FacebookLinkSuccessCallback()
    {
        loading.SetActive(false);
        ClosePopUp();
    }
}
