using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using bravomex.valvarex.shadowstrike;

/// <summary>
/// The store's items, loaded from the CDN data.
/// </summary>
public class UnibillIAPManager
{
	public static readonly UnibillIAPManager Instance = new UnibillIAPManager();

	List<StoreDataItem> m_storeItems;

	public void Initialise()
	{
		m_storeItems = DataWarehouse.Load<StoreDataItem>("StoreData/StoreItemsInfo.txt");
	}

	public StoreDataItem GetStoreDataItem(string _itemID)
	{
		return m_storeItems.Find(_item => _item.m_ItemID == _itemID);
	}
}

/// <summary>
/// A store product. The timed (GOW) offer's fields are set at run time.
/// </summary>
[Serializable]
public class StoreDataItem : ExclusiveDataItem
{
	[XmlAttribute]
	public string m_ItemID;
	[XmlAttribute]
	public int m_iBaseRewardQty;
	[XmlAttribute]
	public int m_offerQty;
	[XmlIgnore]
	public int m_GOWofferQty;
	[XmlIgnore]
	public bool m_IsGOWOfferItemVisible;
	[XmlIgnore]
	public DateTime m_GOWofferEndTime;

	/// <summary>
	/// The base quantity plus the percentage shown on the slot: the timed offer's while it runs,
	/// else the store offer's.
	/// </summary>
	public int GetRewardQuantity()
	{
		int _percentage = m_IsGOWOfferItemVisible ? m_GOWofferQty : m_offerQty;
		return m_iBaseRewardQty + m_iBaseRewardQty * _percentage / 100;
	}

	public double GetRemainingOfferTime()
	{
		return (m_GOWofferEndTime - DateTime.Now).TotalSeconds;
	}
}
