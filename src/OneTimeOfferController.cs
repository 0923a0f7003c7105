/// <summary>
/// The offer popup for OfferManager's current pack and discount. A featured offer starts the
/// featured cooldown when it closes.
/// </summary>
public class OneTimeOfferController : PopUp
{
	public bool isbNotOneTimeOffer;

	public override void OnDisable()
	{
		base.OnDisable();
		if (isbNotOneTimeOffer)
		{
			OfferManager _offerManager = SingletonManager<GlobalManager>.Get.m_offerManager;
			AsyncController.Instance.m_timeManager.RegisterTimeEvent(OfferManager.FeaturedPackTimerKey, _offerManager.OnTimerUp, TimerManager.eUnitType.SECONDS, _offerManager.BreathingTime, true);
			isbNotOneTimeOffer = false;
		}
	}
}
