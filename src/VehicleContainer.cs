/*
 * A store list item for a vehicle with altitude indicators and a consumable count. It can become a
 * coming-soon placeholder, and it unloads its main sprite on destroy when m_isUnloadRequired is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
public class VehicleContainer : ItemContainer
{
	public Image		m_mainImage;
	public Image		m_lowAlt;
	public Image		m_highAlt;
	public Text			m_headingText;
	public Text			m_consumableCount;
    public Text         m_haLaLabel;

    public bool         m_isUnloadRequired;

	
	void Start () {

	}
	
	void Update () {
	
	}

	void OnDestroy()
	{
		if(m_isUnloadRequired)
		{
			Resources.UnloadAsset(m_mainImage.sprite);
		}
	}

	/// <summary>
	/// Unlike the weapon item, this placeholder keeps the main image and hides only the count and
	/// altitude parts.
	/// </summary>
	public void SetToComingSoon()
	{
		m_headingText.text = ScriptLocalization.Get("key_comingsoon");
		m_consumableCount.gameObject.SetActive(false);
		m_lowAlt.gameObject.SetActive(false);
		m_highAlt.gameObject.SetActive(false);
        m_haLaLabel.gameObject.SetActive(false);
        m_isdummyButton = true;
	}
}
