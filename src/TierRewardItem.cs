using System.Xml.Serialization;
using System;
using bravomex.valvarex.shadowstrike;

/// <summary>
/// Tier reward entry read from XML. Attributes arrive as strings and InitData converts them to
/// ints.
/// </summary>
[Serializable]
public class TierRewardItem : ExclusiveDataItem
{
    [XmlAttributeAttribute]
    public string m_tierIndexStr;   // We are using this member as because we will be loading data using xml file and we will get all the columns in string format.
    [XmlAttributeAttribute]
    public string m_itemCountStr;   // We are using this member as because we will be loading data using xml file and we will get all the columns in string format.

    private int m_tierIndex = 0;
    private int m_itemCount = 0;

    /// <summary>
    /// Tier index related to tier reward item
    /// </summary>
    public int TierIndex
    {
        get
        {
            return m_tierIndex;
        }
        set
        {
            m_tierIndex = value;
        }
    }

    /// <summary>
    /// Item count related to tier reward item
    /// </summary>
    public int ItemCount
    {
        get
        {
            return m_itemCount;
        }
        set
        {
            m_itemCount = value;
        }
    }


    /// <summary>
    /// This method will be executed only once at the start of the game
    /// </summary>
    public override void    InitData()
    {
        // TryParse already sets the out value to 0 when it fails, so missing or non-numeric text
        // such as "x" ends as 0.
        if (!int.TryParse(m_tierIndexStr, out m_tierIndex))
        {
            TierIndex = 0;
        }
        if (!int.TryParse(m_itemCountStr, out m_itemCount))
        {
            ItemCount = 0;
        }
        base.InitData();
    }

}
