using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store popup that holds the SmartIAPSlots.
/// </summary>
public class SmartIAPPopup : PopUp
{
	public GameObject m_loadingIndicator;
	public Text m_premiumCurrency;

	public void ToggleLoadingIndicator(bool _show)
	{
		m_loadingIndicator.SetActive(_show);
	}

	public void RefreshCurrency()
	{
		m_premiumCurrency.text = GlobalManager.Get.m_playerProfile.Wallet.PremiumCurrecny.ToString();
	}
}
