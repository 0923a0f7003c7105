/*
 * Fills a popup for a locked tier from its index: tier image and icon from Resources, a
 * two-colored tier name, the previous tier's name, and for tiers 2 and 3 the localized mission
 * descriptions. Each lookup runs in its own try block, so one missing resource or tier entry is
 * only logged and the rest of the popup is still filled.
 */
using UnityEngine;
using UnityEngine.UI;
using RGPlugins.Utilities;
using RGPlugins;
using System;

public class TierLockedPopUp : PopUp
{
    #region public variables

    public Color m_tierNamePart1Color, m_tierNamePart2Color;
    public Image m_tierImage;
    public Image m_tierIcon;
    public Text m_tierName;
    public Text m_previousTierName;
    public Text m_tierMissions;
    public Text m_tierBossMissions;
    /// <summary>
    /// Number of leading characters of the localized tier name drawn in the first color.
    /// </summary>
    public int m_noOfCharToSplitForTierName = 3;

    #endregion

    #region unity callback

	void Start()
	{
	}

    #endregion

    #region pop up controller

    /// <summary>
    /// Sets the information related to the Pop up.
    /// </summary>
    public void SetPopUpInfo(int _tierIndex)
    {
        try
        {
            m_tierImage.sprite = Utils.UtilityClass.Load<Sprite>("TierInfoRelatedImages/Tier" + _tierIndex + "_Image");
        }
        catch (Exception)
        {
            Debug.LogError("Image with name Tier" + _tierIndex + "_Image not found in \\Assets\\Resources\\TierInfoRelatedImages");
        }

        try
        {
            m_tierIcon.sprite = Utils.UtilityClass.Load<Sprite>("TierInfoRelatedImages/Tier" + _tierIndex + "_Icon");
        }
        catch (Exception)
        {
            Debug.LogError("Image with name Tier" + _tierIndex + "_Icon not found in \\Assets\\Resources\\TierInfoRelatedImages");
        }

        try
        {
            string l_tierName = I2.Loc.ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(_tierIndex).TierName);
            // With a split of 3, "Shadow" becomes "Sha" in part-1 color and "dow" in part-2 color.
            // A name shorter than the split length makes Substring throw, which is caught and
            // logged, and the name text is left unchanged.
            string _part1 = l_tierName.Substring(0, m_noOfCharToSplitForTierName);
            string _part2 = l_tierName.Substring(m_noOfCharToSplitForTierName);
            m_tierName.text = SingletonManager<ColorManager>.Get.SetColor(m_tierNamePart1Color, _part1) +
                SingletonManager<ColorManager>.Get.SetColor(m_tierNamePart2Color, _part2);
        }
        catch (Exception)
        {
            Debug.LogError("Tier data for tier index " + _tierIndex + " not found");
        }

        try
        {
            // Looks up index minus one, so tier 1 asks for index 0; if that lookup throws, the
            // error is logged.
            m_previousTierName.text = I2.Loc.ScriptLocalization.Get(SingletonManager<GlobalManager>.Get.m_dataWarehouse.MissionDataManager.GetTierForIndex(_tierIndex - 1).TierName);
        }
        catch (Exception)
        {
            Debug.LogError("Tier data for tier index " + (_tierIndex - 1) + " not found");
        }

        // Tier 1 and indexes outside 1 to 3 leave the mission texts as they were, so they may
        // still show text from an earlier call.
        switch (_tierIndex)
        {
            case 1:
                {
                    break;
                }
            case 2:
                {
                    m_tierMissions.text = I2.Loc.ScriptLocalization.Get("key_tier2missions");
                    m_tierBossMissions.text = I2.Loc.ScriptLocalization.Get("key_tier2bossMissions");
                    break;
                }
            case 3:
                {
                    m_tierMissions.text = I2.Loc.ScriptLocalization.Get("key_tier3missions");
                    m_tierBossMissions.text = I2.Loc.ScriptLocalization.Get("key_tier3bossMissions");
                    break;
                }
        }
    }

    #endregion

    #region Button events

    /// <summary>
    /// Closes the current popup
    /// </summary>
    public void CloseCurrentPopup()
    {
        PopupController.Instance.DeactivatePopup();
    }

    #endregion
}
