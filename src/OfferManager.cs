/*
 * Loads one-time offer rules and a weighted featured-offer configuration, matches them to pack
 * data and opens the offer popup. Initialise fills the one-time condition list and a pack list
 * that shares its indexes, then reads the featured config. The featured path is gated by
 * _bTimercondition: ShowFeaturedOffer clears it, and OnTimerUp or IntailiseTimerVariables sets it
 * again. GetFeaturedPack prunes bought packs, rolls a weighted pick and stores the choice in
 * m_currentPack and m_currDiscount, as the one-time path also does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using RGPlugins;
using UnityEngine;

public class OfferManager
{
    /// <summary>
    /// Single key used to query, register and remove the featured regeneration timer.
    /// </summary>
    public const string FeaturedPackTimerKey = "FeaturedPackRegenerationTimerkey";
    public List<OneTimeOfrMetaInfo> m_OTOConditionList;
    public RewardsContainer m_rewardContainer;
    /// <summary>
    /// Filled so that entry i holds the pack for condition i, which CheckIfOneTimeOfferIsValid
    /// relies on.
    /// </summary>
    public List<PacksData> m_packsDataList;
    public PacksData m_currentPack;
    public float m_currDiscount;
    /// <summary>
    /// Held in hours as read from config; BreathingTime converts it to seconds.
    /// </summary>
    private float _breathingTime;
    private List<OfferPackData> _featuredOfferPackList;
    /// <summary>
    /// Starts true, so a featured pack can be picked before any timer has been checked.
    /// </summary>
    private bool _bTimercondition=true;
    public OfferManager()
    {
    }
    
    public void Initialise()
    {        
        PopulateOTOList();
        PopulateFeaturePackOfferData();
    }
    
    public void PopulateOTOList()
    {
        iCDN cdnObject = new iCDN();
        
        m_OTOConditionList=(List<OneTimeOfrMetaInfo>) cdnObject.GetObject("OneTimeOfferMeta/OTOMetaInfo.txt",typeof(List<OneTimeOfrMetaInfo>));
        m_packsDataList = new List<PacksData>();
        for (int i = 0; i < m_OTOConditionList.Count; i++)
        {
            // Added even when the lookup gives nothing, so the index pairing with
            // m_OTOConditionList is kept.
            m_packsDataList.Add(SingletonManager<GlobalManager>.Get.m_dataWarehouse.PacksDataManager.GetPackForKey(m_OTOConditionList[i].m_packKey));
        }
    }
    
    public void CheckIfOneTimeOfferIsValid(string a_key)
    {
        Debug.Log("Checking if OTO should be showed, with mission key "+a_key);
        for (int i = 0; i < m_OTOConditionList.Count; i++)
        {
            Debug.Log(m_OTOConditionList[i].m_missionKey);
            // Each mission key has its own saved flag, the key plus "OTO", so a shown offer is
            // skipped on later calls.
            if (m_OTOConditionList[i].m_missionKey == a_key && !DataSaveUtility.Instance.GetBool(a_key+"OTO",false))
            {
                // Entries with no pack data, or whose pack is already owned and cannot be rebought,
                // are skipped without setting the flag, so they are checked again on a later call.
                if (null == m_packsDataList[i] || SingletonManager<GlobalManager>.Get.m_playerProfile.PacksBought.Contains(m_packsDataList[i].Key)&&!m_packsDataList[i].CanBeRebought)
                {
                    continue;
                }
                Debug.Log("Mission key match "+m_OTOConditionList[i].m_missionKey+" and "+a_key);
                m_currentPack = m_packsDataList[i];
                m_currDiscount = m_OTOConditionList[i].m_discountPercentage;
                StartOTOPopUp();
                // Set only after the popup is started for a valid, unowned or rebuyable pack.
                DataSaveUtility.Instance.SetBool(a_key+"OTO",true);
            }
        }
    }

    /// <summary>
    /// Shows a fixed pack with a 5 percent discount, ignoring saved flags and ownership.
    /// </summary>
    public void CheckIfOneTimeOfferIsValidTEST()
    {
        Debug.Log(m_OTOConditionList[0].m_missionKey);
        m_currentPack = SingletonManager<GlobalManager>.Get.m_dataWarehouse.PacksDataManager.GetPackForKey("LA_2_ALL");
        m_currDiscount = 5f;
        StartOTOPopUp();
    }

    public void CheckIfOneTimeOfferIsValidTEST1()
    {
        // Needs at least two loaded conditions, since index 1 is read directly.
        m_currentPack = m_packsDataList[1];
        m_currDiscount = m_OTOConditionList[1].m_discountPercentage;
        StartOTOPopUp();
    }

    public void CheckIfOneTimeOfferIsValidTEST2()
    {
        Debug.Log(m_OTOConditionList[0].m_missionKey);
        // Needs at least three entries in both lists.
        m_currentPack = m_packsDataList[2];
        m_currDiscount = m_OTOConditionList[2].m_discountPercentage;
        StartOTOPopUp();
    }

    public void StartOTOPopUp()
    {
        PopupController.Instance.ActivatePopup(PopupScreenType.OneTimeOfferPopUp.ToString());
    }

    public float BreathingTime
    {
        // Converts hours to seconds, for example 2 hours gives 2 * 3600 = 7200.
        get { return _breathingTime * 60*60; }
    }

    public List<OfferPackData> FeaturedOfferPackList
    {
        get { return _featuredOfferPackList; }
    }
    
    private void PopulateFeaturePackOfferData()
    {
        _featuredOfferPackList = new List<OfferPackData>();
        string path = "FeaturedOffer/FeaturedOfferConfig.txt";
        // If no data comes back, the list stays empty and breathing time stays 0, so
        // GetFeaturedPack returns null.
        string data = PluginsManager.GetFileData(path);
        if (data != null)
        {
            FeaturedOfferConfig featuredOfferConfig = JsonConvert.DeserializeObject<FeaturedOfferConfig>(data);
            _breathingTime = featuredOfferConfig.m_BreathingTime;
            _featuredOfferPackList = featuredOfferConfig.lstFeaturedOfferPacks;
        }
    }

    public void IntailiseTimerVariables()
    {
        float timeForRegeneration = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds(FeaturedPackTimerKey);
        // A remaining time of zero or less means the wait is over, so the gate opens at once.
        if (timeForRegeneration <= 0)
            OnTimerUp();
        else
        {
            _bTimercondition=false;
            // Closes the gate until the registered callback runs OnTimerUp.
            AsyncController.Instance.m_timeManager.RegisterTimeEvent(FeaturedPackTimerKey, OnTimerUp,TimerManager.eUnitType.SECONDS,1f, false);
        }
    }
    
    private void RemovedPurchasedPackFromFeatureList()
    {
        float newProbability = 0;
        
        // Runs backwards so RemoveAt does not shift entries that are still to be checked.
        for (var i =  _featuredOfferPackList.Count-1; i >= 0; i--)
        {
            var data = SingletonManager<GlobalManager>.Get.m_dataWarehouse.PacksDataManager.GetPackForKey(_featuredOfferPackList[i].m_PackKey);
            
            if (data == null || SingletonManager<GlobalManager>.Get.m_playerProfile.PacksBought.Contains(data.Key)&&!data.CanBeRebought)
            {
                // Weights of removed entries are collected to be shared among the rest.
                newProbability += _featuredOfferPackList[i].m_Probability;
                _featuredOfferPackList.RemoveAt(i);                        
            }
        }
        // With no entries left nothing is shared, which also avoids dividing by zero.
        if (_featuredOfferPackList.Count > 0)
        {
            // Shares the freed weight equally, keeping the total. With weights 40, 30 and 30 and
            // the middle one removed, 30 / 2 = 15 gives 55 and 45.
            newProbability = newProbability / _featuredOfferPackList.Count;
            for (var i = 0; i < _featuredOfferPackList.Count; i++)
            {
                // Changes the stored entries, so later calls share only weight freed by newly
                // removed packs.
                _featuredOfferPackList[i].m_Probability += newProbability;
            }
        }
    }
    
    public PacksData GetFeaturedPack()
    {
        if (_bTimercondition && _featuredOfferPackList.Count > 0)
        {
            RemovedPurchasedPackFromFeatureList();
            // The integer Range excludes its upper bound, so the roll is 0 to 99 and is compared
            // against a running sum of the weights. With weights 55 and 45 a roll below 55 picks
            // the first pack. If the weights add up to no more than the roll, no pack matches and
            // null is returned.
            var randomValue = UnityEngine.Random.Range(0, 100);
            float totalSum = 0;
            for (int i = 0; i < _featuredOfferPackList.Count; i++)
            {
                totalSum += _featuredOfferPackList[i].m_Probability;
                if (randomValue < totalSum)
                {
                    // The pack is looked up again by key, so the result can be null if the key has
                    // no pack.
                    m_currentPack = SingletonManager<GlobalManager>.Get.m_dataWarehouse.PacksDataManager.GetPackForKey(_featuredOfferPackList[i].m_PackKey);
                    m_currDiscount = _featuredOfferPackList[i].m_DiscountPercent;
                    return m_currentPack;
                }
            }
        }
        return null;
    }

    public void OnTimerUp()
    {
        _bTimercondition = true;
        // Clears the timer in both the callback and the immediate path.
        AsyncController.Instance.m_timeManager.RemoveTimerForKey(FeaturedPackTimerKey);
    }

    public void ShowFeaturedOffer()
    {
        // Closes the gate, so GetFeaturedPack returns null until OnTimerUp runs again.
        _bTimercondition = false;
        // The cast requires the one-time offer popup to be a OneTimeOfferController; the flag then
        // marks it as a featured offer.
        var popup = (OneTimeOfferController)PopupController.Instance.ActivatePopup(PopupScreenType.OneTimeOfferPopUp.ToString());
        popup.isbNotOneTimeOffer = true;
    }
}

/// <summary>
/// One weighted featured entry. Probability is on the same 0 to 100 scale as the roll in
/// GetFeaturedPack, and the discount is a whole percent.
/// </summary>
[System.Serializable]
public class OfferPackData
{
    public string m_PackKey;
    public int m_DiscountPercent;
    public float m_Probability;

    public OfferPackData()
    {
        m_PackKey = string.Empty;
        m_DiscountPercent = 0;
        m_Probability = 0;
    }
}

/// <summary>
/// Script creates featured Offer 
/// </summary>
[CreateAssetMenu(fileName = "FeaturedOfferConfig", menuName = "ScriptableObject/FeaturedOfferConfig", order = 3)]
public class FeaturedOfferConfig : ScriptableObject
{
    [Header("Breathing Time in between two Featured Offers (Hrs)")]
    [SerializeField]
    public float m_BreathingTime;

    /// <summary>
    /// Folder where SaveJson writes, matching the FeaturedOffer folder that
    /// PopulateFeaturePackOfferData reads from.
    /// </summary>
    private string AssetPath =
        "Assets/Resources/SeldeTroData/game_variable_api_files/cdn_files/FeaturedOffer";

    [Header("Below List probability Addition must be 100")]
    public List<OfferPackData> lstFeaturedOfferPacks = new List<OfferPackData>();

    /// <summary>
    /// Editor menu action that writes the config as JSON, replacing any existing file.
    /// </summary>
    [ContextMenu("Save to Json")]
    public void SaveJson()
    {
        if (!Directory.Exists(AssetPath))
        {
            Directory.CreateDirectory(AssetPath);
        }
        string fileName = "FeaturedOfferConfig.txt";

        string path = AssetPath + "/" + fileName;

        // Serializes the public fields m_BreathingTime and lstFeaturedOfferPacks, which
        // deserialize back into FeaturedOfferConfig.
        string data = JsonConvert.SerializeObject(this);

        using (FileStream fs = new FileStream(path, FileMode.Create))
        {
            using (StreamWriter writer = new StreamWriter(fs))
                writer.Write(data);
        }
    }

    private void CreateXML()
    {
        System.Xml.Serialization.XmlSerializer writer =
            new System.Xml.Serialization.XmlSerializer(this.GetType());

        var path = Application.dataPath + "/SO.xml";
        // FileMode.Create replaces any earlier SO.xml in the project data folder.
        FileStream file = new FileStream(path, FileMode.Create);

        writer.Serialize(file, this);
        file.Close();
    }
}
