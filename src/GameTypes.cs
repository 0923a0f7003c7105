/*
 * Declares the shared enums and small types: currency kinds with CurrencyItem, vehicle and weapon
 * groups, upgradable weapon properties, IAP slot kinds and the sprites shown for each kind.
 */
using UnityEngine;

namespace BravomexAssets.Gameplay
{
	public enum eCurrencyType
	{
		/// <summary>
		/// GlobalManager.AddCurrencyItem adds each kind to its own Wallet field.
		/// </summary>
		GRIND,
		INTEL,
		PREMIUM
	}

	public class CurrencyItem
	{
		public eCurrencyType type;
		public int value;

		public CurrencyItem(eCurrencyType _type, int _value)
		{
			type = _type;
			value = _value;
		}
	}
}

public enum eVehicleType
{
	HIGHALTITUDE,
	LOWALTITUDE
}

public class TypeInfoScript
{
	public enum WeaponGroup
	{
		Bomb,
		AMR,
		Missile
	}
}

public enum eUprgradableProps
{
	/// <summary>
	/// None is not a real property: WeaponUpgrades gives it no level, and
	/// GetTotalThreatRatingForWeapon subtracts one from the enum's count to leave it out.
	/// </summary>
	None,
	Damage,
	Range,
	Reload
}

/// <summary>
/// Paid packs up to GIFT_ITEM, free actions from FACEBOOK on: SmartIAPSlot relies on this order.
/// </summary>
public enum IAPDataType
{
	PACK_SMALL,
	PACK_MEDIUM,
	PACK_LARGE,
	GIFT_ITEM,
	FACEBOOK,
	TWITTER,
	YOUTUBE,
	RATEUS,
	OFFERWALL,
	VIDEO
}

[System.Serializable]
public class IAPDataAssets
{
	public IAPDataType type;
	public Sprite bgTexture;
	public Sprite iconTexture;
}

public enum PopupScreenType
{
	OneTimeOfferPopUp
}

public enum SlideFrom
{
	RIGHTSIDE
}

public enum NETWORK_SERVER_STATUS
{
}

public class RewardsContainer
{
}

public class StarRating
{
}

public class CurrencyContainer
{
}
