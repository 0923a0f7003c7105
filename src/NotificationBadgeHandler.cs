using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Badge with the number of IAP offers.
/// </summary>
public class NotificationBadgeHandler : MonoBehaviour
{
	public Text m_countText;

	public void CheckForNotification()
	{
		m_countText.text = SingletonManager<GlobalManager>.Get.m_notificationManager.IAPOffers.Count.ToString();
	}
}
