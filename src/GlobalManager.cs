/*
 * Holds the game's data, player profile and managers behind one SingletonManager instance. When
 * the bootstrap scene starts, Bootstrap calls Initialise, which loads the store items and then
 * sets up the tier rewards and the offers, in that order. The profile keeps bought keys, the
 * wallet and the upgrade levels of each weapon, created on demand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BravomexAssets.Gameplay;
using RGPlugins;

/// <summary>
/// Holds the game's data and managers; Bootstrap initialises it.
/// </summary>
public class GlobalManager
{
	/// <summary>
	/// The field initialisers run when the singleton is first built, so that first Get already
	/// reads the weapon, pack and tier files.
	/// </summary>
	public DataWarehouse m_dataWarehouse = new DataWarehouse();
	public PlayerProfile m_playerProfile = new PlayerProfile();
	public GameData m_gameData = new GameData();
	public NotificationManager m_notificationManager = new NotificationManager();
	public OfferManager m_offerManager = new OfferManager();
	public TierRewardManager m_tierRewardManager = new TierRewardManager();

	public static GlobalManager Get
	{
		get { return SingletonManager<GlobalManager>.Get; }
	}

	public void Initialise()
	{
		UnibillIAPManager.Instance.Initialise();
		m_tierRewardManager.Initialise();
		m_offerManager.Initialise();
		m_offerManager.IntailiseTimerVariables();
	}

	public void AddCurrencyItem(CurrencyItem _item)
	{
		// The value is added as given, so a negative one lowers the balance; a type outside these
		// three cases changes nothing.
		switch (_item.type)
		{
			case eCurrencyType.GRIND:
				m_playerProfile.Wallet.GrindCurrency += _item.value;
				break;
			case eCurrencyType.INTEL:
				m_playerProfile.Wallet.IntelCurrency += _item.value;
				break;
			case eCurrencyType.PREMIUM:
				m_playerProfile.Wallet.PremiumCurrecny += _item.value;
				break;
		}
	}

	/// <summary>
	/// Prices in another currency are divided by its game variable KEY_GAMEVAR_USDRATE_<iso>.
	/// </summary>
	public static float GetIAPPriceInUSD(decimal _price, string _isoCurrencySymbol)
	{
		// A USD price is returned unchanged; for example, 149 at a USDRATE of 74.5 gives 2.
		if (_isoCurrencySymbol == "USD")
		{
			return (float)_price;
		}
		// The rate is parsed with the invariant culture, so it is read with a dot decimal
		// separator whatever the device locale.
		return (float)_price / float.Parse(PluginsManager.GetVariableValue("KEY_GAMEVAR_USDRATE_" + _isoCurrencySymbol), CultureInfo.InvariantCulture);
	}

	public string GetWeaponClassNameByWeaponGroup(TypeInfoScript.WeaponGroup _group)
	{
		// Bomb gives "BOMB", and AMR stays "AMR".
		return _group.ToString().ToUpper();
	}
}

public class PlayerProfile
{
	public List<string> WeaponsBought = new List<string>();
	public List<string> PacksBought = new List<string>();
	public Wallet Wallet = new Wallet();
	public string LastPlayedMission;
	public string LastMissionResult;
	public string LastPlayedBoss;
	public string LastPlayedWinMission;
	Dictionary<string, WeaponLoadout> m_loadouts = new Dictionary<string, WeaponLoadout>();

	public bool IsWeaponBought(string _key)
	{
		return WeaponsBought.Contains(_key);
	}

	/// <summary>
	/// Made on first ask, with every upgradable property at level 0.
	/// </summary>
	public WeaponLoadout GetWeaponLoadoutForKey(string _key)
	{
		// The new loadout is stored under the key, so later changes to its levels persist between
		// calls.
		if (!m_loadouts.ContainsKey(_key))
		{
			m_loadouts[_key] = new WeaponLoadout();
		}
		return m_loadouts[_key];
	}
}

public class WeaponLoadout
{
	public WeaponUpgrades WeaponUpgrades = new WeaponUpgrades();
}

public class WeaponUpgrades
{
	public Dictionary<eUprgradableProps, int> AllUpgrades = new Dictionary<eUprgradableProps, int>();

	public WeaponUpgrades()
	{
		// Every property except None starts at 0, so a new loadout has three entries and its
		// minimum level is 0.
		foreach (eUprgradableProps _prop in Enum.GetValues(typeof(eUprgradableProps)))
		{
			if (_prop != eUprgradableProps.None)
			{
				AllUpgrades[_prop] = 0;
			}
		}
	}
}

public class Wallet
{
	public int GrindCurrency;
	public int IntelCurrency;
	public int PremiumCurrecny;
}

public class GameData
{
	public bool TwitterRewardClaimed;
	public bool YoutubeRewardClaimed;
}

public class NotificationManager
{
	public List<string> IAPOffers = new List<string>();
}
