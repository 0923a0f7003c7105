using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using bravomex.valvarex.shadowstrike;

/// <summary>
/// The game's static data, loaded from the CDN files.
/// </summary>
public class DataWarehouse
{
	public WeaponDataManager WeaponDataManager = new WeaponDataManager();
	public PacksDataManager PacksDataManager = new PacksDataManager();
	public MissionDataManager MissionDataManager = new MissionDataManager();

	/// <summary>
	/// Loads a list through the CDN and runs InitData on each item, as TierRewardManager does.
	/// </summary>
	public static List<T> Load<T>(string _path) where T : ExclusiveDataItem
	{
		List<T> _items = (List<T>)new iCDN().GetObject(_path, typeof(List<T>));
		foreach (T _item in _items)
		{
			_item.InitData();
		}
		return _items;
	}
}

public class WeaponDataManager
{
	List<WeaponData> m_weapons = DataWarehouse.Load<WeaponData>("WeaponsData/WeaponsInfo.txt");

	public WeaponData GetWeaponForKey(string _key)
	{
		return m_weapons.Find(_weapon => _weapon.Key == _key);
	}

	/// <summary>
	/// A copy of the weapon whose threat rating has ThreatPerUpgrade added for each upgrade level.
	/// </summary>
	public WeaponData GetWeaponWithUpgrade(string _key, Dictionary<eUprgradableProps, int> _upgrades)
	{
		return GetWeaponForKey(_key).WithUpgrades(_upgrades.Values.Sum());
	}
}

public class PacksDataManager
{
	List<PacksData> m_packs = DataWarehouse.Load<PacksData>("PacksData/PacksInfo.txt");

	public PacksData GetPackForKey(string _key)
	{
		return m_packs.Find(_pack => _pack.Key == _key);
	}
}

public class MissionDataManager
{
	List<TierData> m_tiers = DataWarehouse.Load<TierData>("MissionData/TiersInfo.txt");

	public TierData GetTierForIndex(int _tierIndex)
	{
		return m_tiers.Find(_tier => _tier.TierIndex == _tierIndex);
	}
}

/// <summary>
/// Name and WeaponDesc are localisation terms.
/// </summary>
[Serializable]
public class WeaponData : ExclusiveDataItem
{
	public const int MaxUpgradeLevel = 5;

	[XmlAttribute]
	public string Name { get; set; }
	[XmlAttribute]
	public string WeaponDesc { get; set; }
	[XmlAttribute]
	public string ModelName { get; set; }
	[XmlAttribute]
	public int ThreatRating { get; set; }
	[XmlAttribute]
	public int ThreatPerUpgrade { get; set; }

	/// <summary>
	/// The rating when fully upgraded: MaxUpgradeLevel in every upgradable property.
	/// </summary>
	public int GetTotalThreatRatingForWeapon()
	{
		return WithUpgrades(MaxUpgradeLevel * (Enum.GetValues(typeof(eUprgradableProps)).Length - 1)).ThreatRating;
	}

	internal WeaponData WithUpgrades(int _levels)
	{
		WeaponData _copy = (WeaponData)MemberwiseClone();
		_copy.ThreatRating += ThreatPerUpgrade * _levels;
		return _copy;
	}
}

[Serializable]
public class PacksData : ExclusiveDataItem
{
	[XmlAttribute]
	public bool CanBeRebought { get; set; }
}

/// <summary>
/// TierName is a localisation term.
/// </summary>
[Serializable]
public class TierData : ExclusiveDataItem
{
	[XmlAttribute]
	public int TierIndex { get; set; }
	[XmlAttribute]
	public string TierName { get; set; }
}

[Serializable]
public class OneTimeOfrMetaInfo
{
	[XmlAttribute]
	public string m_missionKey;
	[XmlAttribute]
	public string m_packKey;
	[XmlAttribute]
	public float m_discountPercentage;
}
