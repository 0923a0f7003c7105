/*
 * Drives one slot in the in-app purchase store, covering both paid store items and free reward
 * actions. The Populate overload used decides the slot's type: the free overload goes to
 * HandleFreeButtons, and the paid overload reads a StoreDataItem and draws its offer state through
 * UpdateSlot. BuyButton sends free types to their click handlers, which grant currency, mark the
 * reward claimed and report an analytics event. Paid types go to Unibill instead. While an offer
 * from RGGameOfWhalesManager is running, LateUpdate counts down its timer, and when it ends it
 * raises RefreshOfferItemEvent so every slot showing that product redraws.
 */
using UnityEngine;
using Unibill;
using UnityEngine.UI;
using System;
using BravomexAssets.Gameplay;
using System.Collections.Generic;
using RGPlugins.Utilities;
using RGPlugins;

public class SmartIAPSlot : MonoBehaviour 
{
	public Image bgImage = null;
	public Text txtValue = null;
	public Image icon = null;
	public Text txtDesc = null;
	public Text btnIapvaluetxt = null;
	public Button btnBuy = null;

	[Space]
	public Text m_bonusText = null;
	public Text m_offerText = null;
	public Text m_oldValueText = null;
	public Text m_TimerText = null;
	public GameObject m_StrikeThruObject = null;
	public GameObject m_GOWSectionObject = null;
	public GameObject m_offerObject = null;
	public GameObject m_claimedObject = null;
	public Image m_smallGoldImage = null;

    /// <summary>
    /// Set only by the paid Populate overload and used by BuyButton for the purchase, so a paid
    /// slot must be populated before it can be bought.
    /// </summary>
    private PurchasableItem item = null;	
    public int slotGold = 0;
    public SmartIAPPopup m_popupRef = null;
	public NotificationBadgeHandler m_notificationHandler = null;

	/// <summary>
	/// Defaults to FACEBOOK, which BuyButton treats as a free type until Populate overwrites it.
	/// </summary>
	private IAPDataType m_myType = IAPDataType.FACEBOOK;
	public bool initialized = false;

	/// <summary>
	/// Offer and reward data for the paid item; it stays null for free slots, which turns off
	/// UpdateSlot, RefreshSlot and the LateUpdate timer.
	/// </summary>
	private StoreDataItem StoreItem = null;

	void Start () 
	{
		// Subscribes only when the offer system is enabled; OnDestroy checks the same flag before
		// unsubscribing, so the two stay matched.
		if(RGGameOfWhalesManager.IsGameOfWhalesEnable)
			RGGameOfWhalesManager.RefreshOfferItemEvent+= RefreshSlot;
	}

	void OnDestroy()
	{
		if(RGGameOfWhalesManager.IsGameOfWhalesEnable)
			RGGameOfWhalesManager.RefreshOfferItemEvent-= RefreshSlot;
		// Removes the offer-wall credit handler that ShowOfferWallAds may have added, so a
		// destroyed slot is not called back.
		IronSourceEvents.onOfferwallAdCreditedEvent -= OnOfferwallRequestResult;
	}

	/// <summary>
	/// Populate overload for free reward slots: it applies the art, and the gold argument is not
	/// read, because HandleFreeButtons takes the displayed values from saved flags and game
	/// variables.
	/// </summary>
	public void Populate(IAPDataAssets asset, int gold)
	{
		m_myType = asset.type;
		if(null != asset.bgTexture)
			bgImage.sprite = asset.bgTexture;
		else
			bgImage.gameObject.SetActive(false);

		if(null != asset.iconTexture)
			icon.sprite = asset.iconTexture;
		else
			icon.gameObject.SetActive(false);

		// Resizes to the sprite's own pixel size; a hidden image is still resized, but this has no
		// visible effect.
		bgImage.SetNativeSize();
		icon.SetNativeSize();

		HandleFreeButtons();
	}	

	public void Populate(IAPDataAssets asset, int goldvalue, PurchasableItem slotItem)
	{
		m_myType = asset.type;
		if(null != asset.bgTexture)
			bgImage.sprite = asset.bgTexture;
		else
			bgImage.gameObject.SetActive(false);
		
		if(null != asset.iconTexture)
			icon.sprite = asset.iconTexture;
		else
			icon.gameObject.SetActive(false);
		
		bgImage.SetNativeSize();
		icon.SetNativeSize();

	    slotGold = goldvalue;
	    txtValue.text = goldvalue.ToString();
	    // An empty localized price, which can happen before store prices load, falls back to a
	    // localized "get" label.
	    btnIapvaluetxt.text = (string.IsNullOrEmpty(slotItem.localizedPriceString)? I2.Loc.ScriptLocalization.Get("key_getWeapon"): slotItem.localizedPriceString);
		        
		// StoreItem must be assigned before UpdateSlot runs, because UpdateSlot replaces the
		// goldvalue text with the store item's reward quantity.
		StoreItem = UnibillIAPManager.Instance.GetStoreDataItem(slotItem.LocalId);
		UpdateSlot();

		// The notification badge is shown only when this product's Id is in the notification
		// manager's IAP offer list and a handler is wired in the inspector.
		if(SingletonManager<GlobalManager>.Get.m_notificationManager.IAPOffers.Contains(slotItem.Id) && null != m_notificationHandler)
		{
			m_notificationHandler.gameObject.SetActive(true);
			m_notificationHandler.CheckForNotification();
		}
	    item = slotItem;
	}

	/// <summary>
	/// Redraws the reward amount and offer banner from StoreItem. The type check uses the
	/// declaration order of IAPDataType: types up to GIFT_ITEM are store items. When both a regular
	/// offer and a GOW offer apply, the GOW offer's percentage and colors win. For example, with
	/// m_offerQty 20 and no GOW offer, the banner reads "20% MORE FREE" in blue on the regular
	/// offer color, and the strike-through base reward is shown.
	/// </summary>
	private void UpdateSlot()
	{
		if(m_myType <= IAPDataType.GIFT_ITEM && StoreItem != null)
		{
			slotGold = StoreItem.GetRewardQuantity();
			txtValue.text = slotGold.ToString();

			if(StoreItem != null)
			{
				bool isOfferItemVisible = StoreItem.m_offerQty > 0;
				bool isGOWOfferItemVisible = StoreItem.m_IsGOWOfferItemVisible;
				m_offerObject.SetActive(isOfferItemVisible || isGOWOfferItemVisible);

				string offerstring =( isGOWOfferItemVisible ? StoreItem.m_GOWofferQty.ToString() :StoreItem.m_offerQty.ToString())  + "% MORE FREE";
				m_offerObject.GetComponent<Image>().color = isGOWOfferItemVisible ? SingletonManager<ColorManager>.Get.m_IapSlotGOWOffer_color : SingletonManager<ColorManager>.Get.m_IapSlotOffer_color;
				m_offerText.text = SingletonManager<ColorManager>.Get.SetColor(isGOWOfferItemVisible ? SingletonManager<ColorManager>.Get.White_Color :SingletonManager<ColorManager>.Get.Blue_Color, offerstring);	
				// The struck-through old value appears only for a regular offer, not for a
				// GOW-only offer.
				m_StrikeThruObject.SetActive(isOfferItemVisible);
				m_oldValueText.text = StoreItem.m_iBaseRewardQty.ToString();

				m_GOWSectionObject.SetActive(isGOWOfferItemVisible);
				// With a GOW offer, the price text moves to the left, which leaves room for the
				// GOW section.
				btnIapvaluetxt.alignment = isGOWOfferItemVisible? TextAnchor.MiddleLeft :TextAnchor.MiddleCenter;
            }
		}
	}

	/// <summary>
	/// Handler for RefreshOfferItemEvent. Every subscribed slot receives every product id, so it
	/// redraws only when the id matches its own store item.
	/// </summary>
	private void RefreshSlot(string prodid)
	{
		if(StoreItem != null)
		{
			if(prodid == StoreItem.m_ItemID)
			{
				UpdateSlot();
			}
		}
	}

	/// <summary>
	/// Updates the GOW offer countdown every frame while the offer flag is set. When the remaining
	/// time reaches zero or below, the flag is cleared before the event is raised, so the
	/// running-offer counter is decremented once per offer. RefreshSlot then calls UpdateSlot,
	/// which hides the GOW section and banner.
	/// </summary>
	void LateUpdate()
	{
		if(StoreItem != null)
		{
			if(StoreItem.m_IsGOWOfferItemVisible)
			{
				double time = StoreItem.GetRemainingOfferTime();
				if(time >0)
					m_TimerText.text =  RGGameOfWhalesManager.GetTimeRemainingText(time);
				else
				{
					RGGameOfWhalesManager.iRunningOfferCnt --; 
					StoreItem.m_IsGOWOfferItemVisible = false;
					if(RGGameOfWhalesManager.RefreshOfferItemEvent != null)
						RGGameOfWhalesManager.RefreshOfferItemEvent(StoreItem.m_ItemID);
				}
			}
	    }
	}

	/// <summary>
	/// Sets the labels for free slot types. Facebook and Rate Us store their claimed state in
	/// DataSaveUtility bools, while Twitter and YouTube store it in game-data flags. A claimed slot
	/// hides its buy button and shows the claimed marker, which matches what SetToClaim does after
	/// a click. Offer wall and video slots have no claimed state.
	/// </summary>
	private void HandleFreeButtons()
	{
		// The small gold icon is switched on first, and each branch that shows no amount switches
		// it off again.
		m_smallGoldImage.gameObject.SetActive(true);
		switch (m_myType)
		{
		case IAPDataType.FACEBOOK:
			if(!DataSaveUtility.Instance.GetBool("FacebookLike_DONE", false))
			{
				txtValue.text = string.Empty;
				m_smallGoldImage.gameObject.SetActive(false);
				txtDesc.text = I2.Loc.ScriptLocalization.Get("key_GET");
				btnIapvaluetxt.text = I2.Loc.ScriptLocalization.Get("key_LIKE_US");
			}
			else
			{
			    txtValue.text = string.Empty;
			    txtDesc.text = string.Empty;
				m_smallGoldImage.gameObject.SetActive(false);
				btnBuy.gameObject.SetActive(false);
				m_claimedObject.SetActive(true);
			}
		break;

		case IAPDataType.TWITTER:
			if(!SingletonManager<GlobalManager>.Get.m_gameData.TwitterRewardClaimed)
			{
			    txtValue.text = GetValueForItem("KEY_GAMEVAR_REWARD_TW").ToString();
			    txtDesc.text = I2.Loc.ScriptLocalization.Get("key_GET");
			    btnIapvaluetxt.text = I2.Loc.ScriptLocalization.Get("key_FOLLOW");
			}
			else
			{
			    txtValue.text = string.Empty;
			    txtDesc.text = string.Empty;
				m_smallGoldImage.gameObject.SetActive(false);
        		btnBuy.gameObject.SetActive(false);
				m_claimedObject.SetActive(true);
			}
		break;

		case IAPDataType.YOUTUBE:
			if(!SingletonManager<GlobalManager>.Get.m_gameData.YoutubeRewardClaimed)
			{
			    txtValue.text =GetValueForItem("KEY_GAMEVAR_REWARD_YT").ToString();
			    txtDesc.text = I2.Loc.ScriptLocalization.Get("key_GET");
			    btnIapvaluetxt.text = I2.Loc.ScriptLocalization.Get("key_WATCH");
			}
			else
			{
			    txtValue.text = string.Empty;
			    txtDesc.text = string.Empty;
				m_smallGoldImage.gameObject.SetActive(false);
        		btnBuy.gameObject.SetActive(false);
				m_claimedObject.SetActive(true);
			}
		break;
		case IAPDataType.OFFERWALL:
			txtValue.text = string.Empty;
			txtDesc.text = I2.Loc.ScriptLocalization.Get("key_OFFERWALL_MSG");
			btnIapvaluetxt.text =I2.Loc.ScriptLocalization.Get("key_OFFERWALL");
			break;
		case IAPDataType.RATEUS:
			if(!DataSaveUtility.Instance.GetBool("Rate_DONE", false))
			{
				txtValue.text = GetValueForItem("KEY_GAMEVAR_REWARD_RU").ToString();
			    txtDesc.text =I2.Loc.ScriptLocalization.Get("key_GET");
			    btnIapvaluetxt.text = I2.Loc.ScriptLocalization.Get("key_RATE_US");
			}
			else
			{
			    txtValue.text = string.Empty;
			    txtDesc.text = string.Empty;
				m_smallGoldImage.gameObject.SetActive(false);
        		btnBuy.gameObject.SetActive(false);
				m_claimedObject.SetActive(true);
			}
			break;
		case IAPDataType.VIDEO:
			txtValue.text = GetValueForItem("KEY_GAMEVAR_REWARD_VID").ToString();
			txtDesc.text = I2.Loc.ScriptLocalization.Get("key_VIDEO_MSG");
			btnIapvaluetxt.text =I2.Loc.ScriptLocalization.Get("key_VIDEO");
			break;
	    }
	}

    /// <summary>
    /// Buy button method 
    /// </summary>
    public void BuyButton()
    {
        AudioController.Instance.PlayUISound("button_click");

        // Relies on enum order: FACEBOOK and every later type is a free action. Lower values are
        // store purchases.
        if (m_myType >= IAPDataType.FACEBOOK)
        {
            HandleFreeBuy();
        }
        else
        {
            // If Unibill is not initialised, a popup tells the user whether the network is down or
            // the store failed. The method then returns early, which skips the currency refresh
            // below.
            if (!Unibiller.Initialised)
            {
                if (!AsyncController.Instance.IsNetworkAvailable)
                {
                    ShowOKPopUp(I2.Loc.ScriptLocalization.Get("key_network"), I2.Loc.ScriptLocalization.Get("key_disconnected"));
                }
                else
                {
                    ShowOKPopUp(string.Empty, I2.Loc.ScriptLocalization.Get("key_IAPError"));
                }
                return;
            }

            RGPluginsLogs.Log("RGUNIBILL item" + item);
            // facebook events
            FacebookController.Instance.LogInitiatedCheckoutEvent(item.LocalId, eCurrencyType.PREMIUM.ToString(), 1, true, "USD", GlobalManager.GetIAPPriceInUSD(item.priceInLocalCurrency, item.isoCurrencySymbol));

            Unibiller.initiatePurchase(item,"");
            if (null != m_popupRef)
            {
                // The loading indicator is left on; nothing in this class turns it off after the
                // purchase.
                m_popupRef.ToggleLoadingIndicator(true);
            }
        }

        // Runs after both free claims and purchase starts, so free rewards granted synchronously
        // show up in the popup's currency display at once.
        if (null != m_popupRef)
        {
            m_popupRef.RefreshCurrency();
        }
    }

    /// <summary>
    /// Handles the free buy.
    /// </summary>
    private void HandleFreeBuy()
    {
        switch (m_myType)
        {
            case IAPDataType.FACEBOOK:
                {
                    OnClickFacebook();
                    break;
                }
            case IAPDataType.TWITTER:
                {
                    OnClickTwitter();
                    break;
                }
            case IAPDataType.YOUTUBE:
                {
                    OnClickYoutube();
                    break;
                }
            case IAPDataType.RATEUS:
                {
                    OnClickRateus();
                    break;
                }
			case IAPDataType.OFFERWALL:
				{
					OnOfferWall ();
					break;
				}
			case IAPDataType.VIDEO:
				{
					OnVideoClick ();
					break;
				}
        }

    }

    /// <summary>
    /// set free gold claimed
    /// </summary>
    private void SetToClaim()
    {
        txtDesc.text = string.Empty;
        txtValue.text = string.Empty;
		m_smallGoldImage.gameObject.SetActive(false);
        m_claimedObject.SetActive(true);
        btnBuy.gameObject.SetActive(false);
    }

    
    /// <summary>
    /// Raises the click facebook event.
    /// </summary>
    private void OnClickFacebook()
    {
        SetToClaim();

		// The Facebook like grants a premium currency item of value 0, but the item is still added
		// and passed to analytics.
		CurrencyItem item = new CurrencyItem(eCurrencyType.PREMIUM,0);
        SingletonManager<GlobalManager>.Get.AddCurrencyItem(item);
        DataSaveUtility.Instance.SetBool("FacebookLike_DONE",true);
        Application.OpenURL("https://game.example/shadowstrike/fb_like.php");

        SendRGAFreeEvent("FB_Like",item);
    }

    /// <summary>
    /// Raises the click twitter event.
    /// </summary>
    private void OnClickTwitter()
    {
        SetToClaim();
        // The Twitter reward amount comes from a game variable through GetValueForItem and is
        // truncated to int; with no variable set, it is 3.
        CurrencyItem item = new CurrencyItem(eCurrencyType.PREMIUM,(int)GetValueForItem("KEY_GAMEVAR_REWARD_TW"));
        SingletonManager<GlobalManager>.Get.AddCurrencyItem(item);
        SingletonManager<GlobalManager>.Get.m_gameData.TwitterRewardClaimed = true;
        Application.OpenURL("https://game.example/shadowstrike/twitter.php");

        SendRGAFreeEvent("Twitter_Follow",item);
    }

    /// <summary>
    /// Raises the click youtube event.
    /// </summary>
    private void OnClickYoutube()
    {
        SetToClaim();
		CurrencyItem item = new CurrencyItem(eCurrencyType.PREMIUM,(int)GetValueForItem("KEY_GAMEVAR_REWARD_YT"));
        SingletonManager<GlobalManager>.Get.AddCurrencyItem(item);
        SingletonManager<GlobalManager>.Get.m_gameData.YoutubeRewardClaimed = true;
        Application.OpenURL("https://game.example/shadowstrike/youtube_video.php");

        SendRGAFreeEvent("Youtube",item);

    }

    /// <summary>
    /// Raises the click rateus event.
    /// </summary>
    private void OnClickRateus()
    {
        SetToClaim();
        CurrencyItem item = new CurrencyItem(eCurrencyType.PREMIUM,(int)GetValueForItem("KEY_GAMEVAR_REWARD_RU"));
        SingletonManager<GlobalManager>.Get.AddCurrencyItem(item);
        DataSaveUtility.Instance.SetBool("Rate_DONE", true);
        Application.OpenURL("https://game.example/shadowstrike/rateus_android.php");

        SendRGAFreeEvent("Rate_Us",item);
    }
	void OnOfferWall()
	{
		// The offer wall opens only when the device can show ads, ads are currently allowed and
		// IronSource reports an offer wall available. Otherwise the click does nothing.
		if (RGAdSupportManager.IsDeviceCapableToShowAds() && RGAdSupportManager.CanShowAds() && IsOfferwallEnabled())
		{
			ShowOfferWallAds ("iap_store_offerwall");
            // Passes a null item, so the analytics event has no currency fields.
            SendRGAFreeEvent("Offerwall",null);
        }
	}
	public bool IsOfferwallEnabled()
	{
		return IronSource.Agent.isOfferwallAvailable();
	}
	private void ShowOfferWallAds(string placement)
	{
		// Removing the handler before adding it keeps at most one subscription from this slot,
		// however many times the offer wall is opened.
		IronSourceEvents.onOfferwallAdCreditedEvent -= OnOfferwallRequestResult;
		IronSourceEvents.onOfferwallAdCreditedEvent += OnOfferwallRequestResult;
		IronSource.Agent.showOfferwall (placement);
	}
	/// <summary>
	/// IronSource credit callback: it grants the credited amount as premium currency. The
	/// dictionary must contain "credits" and "totalCredits"; a missing key throws.
	/// </summary>
	void OnOfferwallRequestResult(Dictionary<string,object> dict)
	{
		RGPluginsLogs.Log ("I got OfferwallAdCreditedEvent, current credits = " + dict ["credits"] + " totalCredits = " + dict ["totalCredits"]);
		RGAdSupportManager.ReleaseOfferWallRewardReward (eCurrencyType.PREMIUM.ToString (), Convert.ToInt32 (dict ["credits"]));
		SetToClaim ();
	}
	private void OnVideoClick()
	{
		
	}
    /// <summary>
    /// Gets the value for item.
    /// </summary>
    /// <returns>The value for item.</returns>
    /// <param name="_key">Key.</param>
	private static float GetValueForItem(string _key)
    {
        if (!string.IsNullOrEmpty(PluginsManager.GetVariableValue(_key)))
        {
            return float.Parse(PluginsManager.GetVariableValue(_key));
        }
        return 3;
    }
    /// <summary>
    /// Shows the ok pop up.
    /// </summary>
    /// <param name="title">Title.</param>
    /// <param name="msg">Message.</param>
    /// <param name="method">Method.</param>
    private void ShowOKPopUp(string title, string msg, Action method = null)
    {
        var temp = PopupController.Instance.ActivatePopup("OkPopup", null, SlideFrom.RIGHTSIDE) as OKPopup;
        if (null == method)
        {
            // With no callback given, the OK button just closes the popup.
            temp.SetPopUpInformation(title, msg, DeactivatePopup,string.Empty, string.Empty);
        }
        else
        {
            temp.SetPopUpInformation(title, msg, method, string.Empty, string.Empty);
        }
    }



  void OnPurchaseFail(PurchaseFailedEvent _event)

	{

		Debug.LogError("################ PURCHASE FAILED");

	}

    /// <summary>
    /// Deactivates the popup.
    /// </summary>
    private void DeactivatePopup()
    {
        PopupController.Instance.DeactivatePopup();
    }

    /// <summary>
    /// Sends the rga free event.
    /// </summary>
    /// <param name="_key">Key.</param>    
    private void SendRGAFreeEvent(string _key,CurrencyItem item)
    {
		RGAEvent rgaevent = new RGAEvent ();
		rgaevent.EventName = "Free_Coins_Explore";
		rgaevent.Param_0 = _key;
		rgaevent.Param_5 = GlobalManager.Get.m_playerProfile.LastPlayedMission;
		rgaevent.Param_6 = GlobalManager.Get.m_playerProfile.LastMissionResult;
		rgaevent.Param_7 = GlobalManager.Get.m_playerProfile.LastPlayedBoss;
		rgaevent.Param_9 = "Source";
		rgaevent.Param_8 = GlobalManager.Get.m_playerProfile.LastPlayedWinMission;

        if (item != null)
        {
            switch (item.type)
            {
                case eCurrencyType.GRIND:
                    {
                        rgaevent.currencyID = "1";
                        rgaevent.currencyAmount = ""+item.value;
                        rgaevent.accountBalance = "" + GlobalManager.Get.m_playerProfile.Wallet.GrindCurrency;
                    }
                    break;
                case eCurrencyType.INTEL:
                    {
                        rgaevent.currencyID = "2";
                        rgaevent.currencyAmount = ""+item.value;
                        rgaevent.accountBalance = "" + GlobalManager.Get.m_playerProfile.Wallet.IntelCurrency;

                    }
                    break;
                case eCurrencyType.PREMIUM:
                    {
                        rgaevent.currencyID = "3";
                        rgaevent.currencyAmount = ""+item.value;
                        rgaevent.accountBalance = "" + GlobalManager.Get.m_playerProfile.Wallet.PremiumCurrecny;
                    }
                        break;
            }
        }
        rgaevent.SendEvent ();
    }

}
