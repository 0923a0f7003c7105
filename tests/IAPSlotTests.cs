/*
 * Builds store slots the way a scene would and checks how each slot type is priced, labelled,
 * bought or claimed. Slot spawns the slot with the fixtures it needs, and PaidSlot and FreeSlot
 * populate it with paid store products or with free rewards; RunTimedOffer puts a timed offer on a
 * store item before a slot reads it. World.Load runs at the start of every test. Several tests set
 * static switches and set them back before their asserts, so later tests find them as before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RGPlugins;
using RGPlugins.Utilities;
using Unibill;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IAPSlotTests
{
	const string Medium = "com.game.gold_medium";

	/// <summary>
	/// Spawn fills every empty public engine-object field with a new object named after the field,
	/// so the offer object starts with only a Transform. The Image is added so its colour can be
	/// checked. The SetActive calls run while Spawn is still loading, so those objects are already
	/// inactive when activation runs and never get Awake or OnEnable.
	/// </summary>
	static SmartIAPSlot Slot()
	{
		return PlayerLoop.Spawn<SmartIAPSlot>(_slot => {
			_slot.m_offerObject.AddComponent<Image>();
			_slot.m_notificationHandler.gameObject.SetActive(false);
			_slot.m_claimedObject.SetActive(false);
			_slot.m_popupRef.m_loadingIndicator.SetActive(false);
		});
	}

	/// <summary>
	/// The single PurchasableItem is priced at 400 INR. Its localized price string is empty unless
	/// one is given, and tests check that string as the buy button's label.
	/// </summary>
	static SmartIAPSlot PaidSlot(IAPDataType _type, string _id, string _price = "")
	{
		SmartIAPSlot _slot = Slot();
		_slot.Populate(new IAPDataAssets { type = _type, bgTexture = new Sprite() }, 1, new PurchasableItem { Id = _id, LocalId = _id, localizedPriceString = _price, priceInLocalCurrency = 400, isoCurrencySymbol = "INR" });
		return _slot;
	}

	static SmartIAPSlot FreeSlot(IAPDataType _type)
	{
		SmartIAPSlot _slot = Slot();
		_slot.Populate(new IAPDataAssets { type = _type }, 0);
		return _slot;
	}

	/// <summary>
	/// A timed offer is set on the store item itself: it is made visible, given a quantity of 50
	/// and an end time that many seconds from now. Slots populated afterwards pick it up.
	/// </summary>
	static void RunTimedOffer(string _id, double _seconds)
	{
		StoreDataItem _item = UnibillIAPManager.Instance.GetStoreDataItem(_id);
		_item.m_IsGOWOfferItemVisible = true;
		_item.m_GOWofferQty = 50;
		_item.m_GOWofferEndTime = DateTime.Now.AddSeconds(_seconds);
	}

	/// <summary>
	/// The medium pack's base of 500 shows struck through, and the slot shows 600, since 500 × 1.2
	/// = 600 for the 20% offer. With the 50% timed offer it shows 500 × 1.5 = 750. Adding the
	/// medium id to IAPOffers is what gives that slot its notification badge count of 1.
	/// </summary>
	[Fact]
	public void PaidSlotShowsStoreQuantityOffersAndBadge()
	{
		World.Load();
		GlobalManager.Get.m_notificationManager.IAPOffers.Add(Medium);
		ColorManager _colors = SingletonManager<ColorManager>.Get;

		SmartIAPSlot _plain = PaidSlot(IAPDataType.PACK_SMALL, "com.game.gold_small");
		Assert.Equal("100", _plain.txtValue.text);
		Assert.Equal("GET WEAPON", _plain.btnIapvaluetxt.text);
		Assert.False(_plain.m_offerObject.activeSelf);
		Assert.False(_plain.m_notificationHandler.gameObject.activeSelf);
		Assert.True(_plain.bgImage.gameObject.activeSelf);
		Assert.False(_plain.icon.gameObject.activeSelf);

		SmartIAPSlot _offer = PaidSlot(IAPDataType.PACK_MEDIUM, Medium, "₹400");
		Assert.Equal("600", _offer.txtValue.text);
		Assert.Equal("₹400", _offer.btnIapvaluetxt.text);
		Assert.Equal("<color=#3399FF>20% MORE FREE</color>", _offer.m_offerText.text);
		Assert.Equal(_colors.m_IapSlotOffer_color, _offer.m_offerObject.GetComponent<Image>().color);
		Assert.True(_offer.m_StrikeThruObject.activeSelf);
		Assert.Equal("500", _offer.m_oldValueText.text);
		Assert.False(_offer.m_GOWSectionObject.activeSelf);
		Assert.Equal("1", _offer.m_notificationHandler.m_countText.text);
		Assert.True(_offer.m_notificationHandler.gameObject.activeSelf);

		RunTimedOffer(Medium, 3600);
		SmartIAPSlot _timed = PaidSlot(IAPDataType.PACK_MEDIUM, Medium, "₹400");
		Assert.Equal("750", _timed.txtValue.text);
		Assert.Equal("<color=#FFFFFF>50% MORE FREE</color>", _timed.m_offerText.text);
		Assert.Equal(_colors.m_IapSlotGOWOffer_color, _timed.m_offerObject.GetComponent<Image>().color);
		Assert.True(_timed.m_GOWSectionObject.activeSelf);
		Assert.Equal(TextAnchor.MiddleLeft, _timed.btnIapvaluetxt.alignment);
	}

	/// <summary>
	/// Unibiller.Initialised is set to false again right after the call, so later tests see the
	/// store as unavailable.
	/// </summary>
	[Fact]
	public void PaidBuyNeedsTheStoreAndThenAsksForThePurchase()
	{
		World.Load();
		SmartIAPSlot _slot = PaidSlot(IAPDataType.GIFT_ITEM, "com.game.gold_large");
		OKPopup _popup = World.Popup<OKPopup>();

		Unibiller.Initialised = false;
		_slot.BuyButton();
		Assert.True(_popup.gameObject.activeSelf);
		// The message depends on whether the network is available, so the expected text is chosen
		// the same way.
		Assert.Equal(AsyncController.Instance.IsNetworkAvailable ? "The store is not available right now. Please try again later." : "You are offline. Check your connection and try again.", _popup.m_message.text);
		_popup.m_okButton.onClick.Invoke();
		Assert.False(_popup.gameObject.activeSelf);
		Assert.False(_slot.m_popupRef.m_loadingIndicator.activeSelf);

		GlobalManager.Get.m_playerProfile.Wallet.PremiumCurrecny = 7;
		Unibiller.Initialised = true;
		string _log = World.Output(_slot.BuyButton);
		Unibiller.Initialised = false;
		Assert.Contains("InitiatedCheckout com.game.gold_large PREMIUM x1 5 USD", _log);
		Assert.Contains("purchase of com.game.gold_large asked for", _log);
		Assert.True(_slot.m_popupRef.m_loadingIndicator.activeSelf);
		Assert.Equal("7", _slot.m_popupRef.m_premiumCurrency.text);
		Assert.Equal(4.99f, GlobalManager.GetIAPPriceInUSD(4.99m, "USD"));
	}

	[Theory]
	[InlineData(IAPDataType.FACEBOOK, "", "LIKE US", 0, "fb_like.php", "FB_Like")]
	[InlineData(IAPDataType.TWITTER, "5", "FOLLOW", 5, "twitter.php", "Twitter_Follow")]
	[InlineData(IAPDataType.YOUTUBE, "10", "WATCH", 10, "youtube_video.php", "Youtube")]
	[InlineData(IAPDataType.RATEUS, "15", "RATE US", 15, "rateus_android.php", "Rate_Us")]
	public void FreeSlotClaimsItsRewardOnce(IAPDataType _type, string _value, string _label, int _reward, string _page, string _event)
	{
		World.Load();
		// Both saved flags are cleared so a claim from an earlier run cannot make the new slot
		// start as claimed.
		DataSaveUtility.Instance.SetBool("FacebookLike_DONE", false);
		DataSaveUtility.Instance.SetBool("Rate_DONE", false);
		SmartIAPSlot _slot = FreeSlot(_type);
		Assert.Equal(_value, _slot.txtValue.text);
		Assert.Equal(_label, _slot.btnIapvaluetxt.text);

		string _log = World.Output(_slot.BuyButton);
		Assert.True(_slot.m_claimedObject.activeSelf);
		Assert.False(_slot.btnBuy.gameObject.activeSelf);
		Assert.Equal(_reward, GlobalManager.Get.m_playerProfile.Wallet.PremiumCurrecny);
		Assert.Equal(_reward.ToString(), _slot.m_popupRef.m_premiumCurrency.text);
		Assert.EndsWith(_page, Application.openedURLs.Last());
		Assert.Contains("EventName=Free_Coins_Explore Param_0=" + _event + " ", _log);
		Assert.Contains("currencyID=3 currencyAmount=" + _reward + " accountBalance=" + _reward, _log);

		// A second slot of the same type starts out claimed, so the claim outlives the slot that
		// made it.
		SmartIAPSlot _again = FreeSlot(_type);
		Assert.True(_again.m_claimedObject.activeSelf);
		Assert.False(_again.btnBuy.gameObject.activeSelf);
	}

	[Fact]
	public void OfferWallPaysOnlyWhenShownAndCredited()
	{
		World.Load();
		// The handler is cleared first, so the later null checks show what this slot registered.
		IronSourceEvents.onOfferwallAdCreditedEvent = null;
		SmartIAPSlot _video = FreeSlot(IAPDataType.VIDEO);
		Assert.Equal("2", _video.txtValue.text);
		Assert.Equal("PLAY", _video.btnIapvaluetxt.text);
		SmartIAPSlot _slot = FreeSlot(IAPDataType.OFFERWALL);
		Assert.Equal("EARN", _slot.btnIapvaluetxt.text);

		// Without an available offer wall, nothing is shown and no credit handler is registered.
		Assert.DoesNotContain("offer wall shown", World.Output(_slot.BuyButton));
		Assert.Null(IronSourceEvents.onOfferwallAdCreditedEvent);

		IronSource.Agent.OfferwallAvailable = true;
		string _log = World.Output(_slot.BuyButton);
		IronSource.Agent.OfferwallAvailable = false;
		Assert.Contains("offer wall shown for iap_store_offerwall", _log);
		Assert.Contains("Param_0=Offerwall ", _log);
		Assert.Contains("currencyID= currencyAmount= accountBalance=", _log);
		Assert.False(_slot.m_claimedObject.activeSelf);

		// Only the handler's call with 7 credits pays and marks the slot claimed. Showing the wall
		// alone leaves it unclaimed.
		_log = World.Output(() => IronSourceEvents.onOfferwallAdCreditedEvent(new Dictionary<string, object> { { "credits", 7 }, { "totalCredits", 9 } }));
		Assert.Contains("offer wall reward released: 7 PREMIUM", _log);
		Assert.True(_slot.m_claimedObject.activeSelf);

		// Destroy sends OnDisable and OnDestroy to the slot's behaviours, and after that the
		// credit handler is gone.
		UnityEngine.Object.Destroy(_slot.gameObject);
		Assert.Null(IronSourceEvents.onOfferwallAdCreditedEvent);
	}

	[Fact]
	public void TimedOfferCountsDownAndEndsOnceForItsProduct()
	{
		World.Load();
		RGGameOfWhalesManager.RefreshOfferItemEvent = null;
		RGGameOfWhalesManager.IsGameOfWhalesEnable = true;
		RGGameOfWhalesManager.iRunningOfferCnt = 1;
		// The extra 0.9 s keeps at least an hour left when the frame draws the timer, so it reads
		// 01:00:00.
		RunTimedOffer(Medium, 3600.9);
		SmartIAPSlot _slot = PaidSlot(IAPDataType.PACK_MEDIUM, Medium);
		SmartIAPSlot _same = PaidSlot(IAPDataType.PACK_MEDIUM, Medium);
		SmartIAPSlot _other = PaidSlot(IAPDataType.PACK_LARGE, "com.game.gold_large");
		PlayerLoop.Frame();
		Assert.Equal("01:00:00", _slot.m_TimerText.text);

		// Ending the offer now lets the next frame close it. The other product's text is set to a
		// marker so the test can show that the end leaves that slot alone.
		UnibillIAPManager.Instance.GetStoreDataItem(Medium).m_GOWofferEndTime = DateTime.Now;
		_other.m_offerText.text = "untouched";
		PlayerLoop.Frame();
		// The switch is turned off before the asserts, so a failing assert cannot leave it on for
		// later tests.
		RGGameOfWhalesManager.IsGameOfWhalesEnable = false;
		Assert.Equal(0, RGGameOfWhalesManager.iRunningOfferCnt);
		Assert.False(UnibillIAPManager.Instance.GetStoreDataItem(Medium).m_IsGOWOfferItemVisible);
		Assert.Equal("<color=#3399FF>20% MORE FREE</color>", _same.m_offerText.text);
		Assert.False(_same.m_GOWSectionObject.activeSelf);
		Assert.Equal("untouched", _other.m_offerText.text);
	}
}
