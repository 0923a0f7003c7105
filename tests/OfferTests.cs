/*
 * Checks how the offer manager picks, shows and times pack offers, and how tier data feeds the
 * tier reward manager and the tier-locked popup. Each test but one starts from World.Load. The
 * saved-config test writes its own featured config before loading and writes the shipped file back
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using RGPlugins;
using UnityEngine;
using Xunit;

public class OfferTests
{
	/// <summary>
	/// A shortcut to the offer manager held by GlobalManager.
	/// </summary>
	static OfferManager Offers { get { return GlobalManager.Get.m_offerManager; } }

	[Fact]
	public void OneTimeOfferOpensOncePerMissionAndSkipsOwnedPacks()
	{
		World.Load();
		OneTimeOfferController _popup = World.Popup<OneTimeOfferController>();
		// The mission's one-time-offer flag is cleared, so only the owned pack decides whether the
		// offer opens.
		DataSaveUtility.Instance.SetBool("MISSION_1OTO", false);
		GlobalManager.Get.m_playerProfile.PacksBought.Add("HA_1_STARTER");

		Offers.CheckIfOneTimeOfferIsValid("MISSION_1");
		Assert.False(_popup.gameObject.activeSelf);

		GlobalManager.Get.m_playerProfile.PacksBought.Clear();
		Offers.CheckIfOneTimeOfferIsValid("MISSION_1");
		Assert.True(_popup.gameObject.activeSelf);
		Assert.Equal("HA_1_STARTER", Offers.m_currentPack.Key);
		Assert.Equal(20f, Offers.m_currDiscount);

		// Once shown, the offer stays closed for that mission, and MISSION_2 does not open one
		// either.
		PopupController.Instance.DeactivatePopup();
		Offers.CheckIfOneTimeOfferIsValid("MISSION_1");
		Offers.CheckIfOneTimeOfferIsValid("MISSION_2");
		Assert.False(_popup.gameObject.activeSelf);
	}

	[Fact]
	public void OneTimeOfferTestHelpersOpenTheirEntries()
	{
		World.Load();
		(Action helper, string pack, float discount)[] _helpers = {
			(Offers.CheckIfOneTimeOfferIsValidTEST, "LA_2_ALL", 5f),
			(Offers.CheckIfOneTimeOfferIsValidTEST1, "LA_2_ALL", 10f),
			(Offers.CheckIfOneTimeOfferIsValidTEST2, "BOMB_PACK", 15f),
		};
		// Each helper opens the popup with its fixed pack and discount, and the popup is closed
		// before the next helper runs.
		foreach (var _entry in _helpers)
		{
			_entry.helper();
			Assert.True(World.Popup<OneTimeOfferController>().gameObject.activeSelf);
			Assert.Equal((_entry.pack, _entry.discount), (Offers.m_currentPack.Key, Offers.m_currDiscount));
			PopupController.Instance.DeactivatePopup();
		}
	}

	[Fact]
	public void FeaturedPackDropsBoughtPacksSpreadsTheirWeightAndPicksByWeight()
	{
		World.Load();
		Assert.Equal(7200f, Offers.BreathingTime);
		GlobalManager.Get.m_playerProfile.PacksBought.Add("HA_1_STARTER");

		// With HA_1_STARTER bought, it is dropped from the list and the two packs left hold
		// weights of 55 and 45.
		string _picked = Offers.GetFeaturedPack().Key;
		Assert.Contains(_picked, new[] { "LA_2_ALL", "BOMB_PACK" });
		Assert.Equal(new[] { 55f, 45f }, Offers.FeaturedOfferPackList.Select(_pack => _pack.m_Probability));

		// Weights of 100 and 0 make the pick certain, so the test can check the pick and its 10%
		// discount.
		Offers.FeaturedOfferPackList[0].m_Probability = 100;
		Offers.FeaturedOfferPackList[1].m_Probability = 0;
		Assert.Equal("LA_2_ALL", Offers.GetFeaturedPack().Key);
		Assert.Equal(10f, Offers.m_currDiscount);
	}

	[Fact]
	public void FeaturedOfferBlocksUntilItsCooldownEnds()
	{
		World.Load();
		TimerManager _timers = AsyncController.Instance.m_timeManager;
		OneTimeOfferController _popup = World.Popup<OneTimeOfferController>();

		Offers.ShowFeaturedOffer();
		// While the featured offer is showing, no other featured pack is handed out.
		Assert.True(_popup.gameObject.activeSelf && _popup.isbNotOneTimeOffer);
		Assert.Null(Offers.GetFeaturedPack());

		_popup.Close();
		Assert.False(_popup.isbNotOneTimeOffer);
		// Closing starts the 7200 s cooldown, and running the timer setup again keeps it rather
		// than resetting it.
		Assert.InRange(_timers.GetTimeRemainingInSeconds(OfferManager.FeaturedPackTimerKey), 7199f, 7200f);

		Offers.IntailiseTimerVariables();
		Assert.Null(Offers.GetFeaturedPack());
		Assert.InRange(_timers.GetTimeRemainingInSeconds(OfferManager.FeaturedPackTimerKey), 7199f, 7200f);

		// The timer is registered again with 0.1 s. The 150 ms sleep lets it run out, and the next
		// frame delivers OnTimerUp, after which a pack is available again.
		_timers.RegisterTimeEvent(OfferManager.FeaturedPackTimerKey, Offers.OnTimerUp, TimerManager.eUnitType.SECONDS, 0.1f, true);
		Assert.InRange(_timers.GetTimeRemainingInSeconds(OfferManager.FeaturedPackTimerKey), 0f, 0.1f);
		Thread.Sleep(150);
		PlayerLoop.Frame();
		Assert.NotNull(Offers.GetFeaturedPack());
	}

	[Fact]
	public void SavedFeaturedConfigIsWhatOfferManagerReadsBack()
	{
		string _file = Path.Combine(Application.dataPath, "Resources/SeldeTroData/game_variable_api_files/cdn_files/FeaturedOffer/FeaturedOfferConfig.txt");
		string _shipped = File.ReadAllText(_file);
		// The working directory is set to the test output folder before the config is saved.
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		try
		{
			FeaturedOfferConfig _config = new FeaturedOfferConfig { m_BreathingTime = 0.5f };
			_config.lstFeaturedOfferPacks.Add(new OfferPackData { m_PackKey = "BOMB_PACK", m_DiscountPercent = 30, m_Probability = 100 });
			_config.SaveJson();
			World.Load();
			// The breathing time is saved as 0.5 and read back as 0.5 × 3600 = 1800 s. The shipped
			// 7200 s is two hours.
			Assert.Equal(1800f, Offers.BreathingTime);
			Assert.Equal("BOMB_PACK", Offers.GetFeaturedPack().Key);
			Assert.Equal(30f, Offers.m_currDiscount);
		}
		finally
		{
			// The shipped text is written back even when an assert fails, so later loads read the
			// original config.
			File.WriteAllText(_file, _shipped);
		}
	}

	[Fact]
	public void TierRewardsAreParsedAndGroupedByTier()
	{
		World.Load();
		TierRewardManager _rewards = GlobalManager.Get.m_tierRewardManager;
		// Tier 1 holds two rewards, with counts of 500 and 2. Tier 2 holds one, with a count of 0.
		// Tier 3 and a new, unloaded manager hold none.
		Assert.Equal(new[] { 500, 2 }, _rewards.GetRewardsForTier(1).Select(_reward => _reward.ItemCount));
		Assert.Equal(0, _rewards.GetRewardsForTier(2).Single().ItemCount);
		Assert.Empty(_rewards.GetRewardsForTier(3));
		Assert.Empty(new TierRewardManager().GetRewardsForTier(1));
	}

	[Fact]
	public void TierLockedPopupShowsTheTierAndKeepsFieldsItCannotFill()
	{
		World.Load();
		TierLockedPopUp _popup = (TierLockedPopUp)PopupController.Instance.ActivatePopup("TierLockedPopUp");
		// White and (1, 0.5, 0) appear in the name markup as #FFFFFF and #FF8000, since 0.5
		// becomes hex 80, which is 128.
		_popup.m_tierNamePart1Color = new Color(1, 1, 1);
		_popup.m_tierNamePart2Color = new Color(1, 0.5f, 0);

		_popup.SetPopUpInfo(2);
		Assert.Equal("Tier2_Image", _popup.m_tierImage.sprite.name);
		Assert.Equal("Tier2_Icon", _popup.m_tierIcon.sprite.name);
		Assert.Equal("<color=#FFFFFF>Vet</color><color=#FF8000>eran</color>", _popup.m_tierName.text);
		Assert.Equal("Recruit", _popup.m_previousTierName.text);
		Assert.Equal("Complete all Tier 1 missions", _popup.m_tierMissions.text);
		Assert.Equal("Defeat the Tier 1 boss", _popup.m_tierBossMissions.text);

		_popup.SetPopUpInfo(3);
		Assert.Equal("Complete all Tier 2 missions", _popup.m_tierMissions.text);
		// Tier 1 has no tier before it: an error is logged for index 0 and the previous-tier
		// fields keep the text from the tier 3 call.
		string _log = World.Output(() => _popup.SetPopUpInfo(1));
		Assert.Contains("Tier data for tier index 0 not found", _log);
		Assert.Equal("Veteran", _popup.m_previousTierName.text);
		Assert.Equal("Complete all Tier 2 missions", _popup.m_tierMissions.text);

		// For tier 4, the missing image falls back to Tier1_Image and the name falls back to
		// Recruit, with an error logged for each.
		_log = World.Output(() => _popup.SetPopUpInfo(4));
		Assert.Contains("Tier4_Image not found", _log);
		Assert.Contains("Tier data for tier index 4 not found", _log);
		Assert.Equal("Tier1_Image", _popup.m_tierImage.sprite.name);
		Assert.Equal("<color=#FFFFFF>Rec</color><color=#FF8000>ruit</color>", _popup.m_tierName.text);

		_popup.CloseCurrentPopup();
		Assert.False(_popup.gameObject.activeSelf);
	}
}
