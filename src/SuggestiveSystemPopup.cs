/*
 * Popup that recommends either an upgrade or a weapon class. SetPopupInfo switches between an
 * upgrade container and a weapon container, which shows one weapon image and the class name from
 * GlobalManager.
 */
using UnityEngine;
using UnityEngine.UI;
using RGPlugins.Utilities;

public class SuggestiveSystemPopup : PopUp
{
    private UIManager m_uiManagerRef = null;		// UIManager REference.
    public GameObject m_UpgradeContainer;
    public GameObject m_WeaponContainer;
    public Image m_WeaponBombImage;
    public Image m_WeaponAMRImage;
    public Text m_WeaponName;
    public Text m_contentForPopup;

    // --------------------------------------------------------------
    public override void Awake()
    {
        base.Awake();
        // Finds the object by its scene name; if no object named "UIManager" exists, Find returns
        // null and GetComponent throws.
        m_uiManagerRef = GameObject.Find("UIManager").GetComponent<UIManager>();
    }
    public override void Start()
    {
        base.Start();
    }
    /// <summary>
    /// Closes the current popup
    /// </summary>
    public void CloseCurrentPopup()
    {
        AudioController.Instance.PlayUISound("close",false);
        PopupController.Instance.DeactivatePopup();
    }
    /// <summary>
    /// Calls the OnBackKey callback, if set, before closing, so its listener sees the popup while
    /// it is still open.
    /// </summary>
    void ClosePop(GameObject _ob)
    {
        if (null != OnBackKey)
        {
            OnBackKey();
        }
        Close();
    }

    /// <summary>
    /// Both weapon images are hidden first, so at most one shows. Groups other than Bomb and AMR
    /// show no image but still set the class name. The type argument is ignored for upgrade
    /// warnings.
    /// </summary>
    public void SetPopupInfo(bool isUpgradeWarning, TypeInfoScript.WeaponGroup type = TypeInfoScript.WeaponGroup.Bomb)
    {
        if (isUpgradeWarning)
        {
            m_UpgradeContainer.SetActive(true);
            m_WeaponContainer.SetActive(false);
            m_contentForPopup.text = I2.Loc.ScriptLocalization.Get("key_Upgraderecommended");
        }
        else
        {
            m_WeaponBombImage.gameObject.SetActive(false);
            m_WeaponAMRImage.gameObject.SetActive(false);
            m_UpgradeContainer.SetActive(false);
            m_WeaponContainer.SetActive(true);
            m_contentForPopup.text = I2.Loc.ScriptLocalization.Get("key_Weaponrecommended");
            if (type == TypeInfoScript.WeaponGroup.Bomb)
            {
                m_WeaponBombImage.gameObject.SetActive(true);
            }
            else if (type == TypeInfoScript.WeaponGroup.AMR)
            {
                m_WeaponAMRImage.gameObject.SetActive(true);
            }
            m_WeaponName.text = SingletonManager<GlobalManager>.Get.GetWeaponClassNameByWeaponGroup(type);
        }
    }
}
