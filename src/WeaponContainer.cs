/*
 * A store list item for a weapon with a lock image, currency display and star rating. Stars are
 * shown or turned orange by count. The item can become a coming-soon placeholder, and it unloads
 * its main sprite on destroy when m_isUnloadRequired is set.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
public class WeaponContainer : ItemContainer
{
	public Image			m_mainImage;
	public Text				m_headingText;
	public Text				m_consumableCount;
	public Text				m_threatRating;

	public bool				m_isUnloadRequired;

	public GameObject 		m_lockImage;
	public GameObject[] 	m_stars;
	public StarRating		m_StarRating;
    public CurrencyContainer m_Currency;



    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
		if(m_isUnloadRequired)
		{
			Resources.UnloadAsset(m_mainImage.sprite);
		}
	}

	public override void SetToSelectState()
	{
		base.SetToSelectState();
	}

	public override void ResetButtonState()
	{
		base.ResetButtonState();
	}

	/// <summary>
	/// Only turns stars on, starting from the first, so stars shown by an earlier call with a
	/// higher count stay visible; _count must not exceed the length of m_stars.
	/// </summary>
	public void SetUpStars(int _count)
	{
		for(int _loop = 0; _loop < _count; _loop++)
		{
			m_stars[_loop].SetActive(true);
		}
	}

	/// <summary>
	/// Colours the first _count stars orange and leaves the rest as they were; the same length
	/// limit applies.
	/// </summary>
	public void ChangeStarColor(int _count)
	{
		for(int _loop = 0; _loop < _count; _loop++)
		{
			m_stars[_loop].GetComponent<Image>().color = SingletonManager<ColorManager>.Get.Orange_Color;
		}
	}

	public void SetToComingSoon()
	{
		m_mainImage.gameObject.SetActive(false);
		m_headingText.text = ScriptLocalization.Get("key_comingsoon");
		m_consumableCount.gameObject.SetActive(false);
		m_isdummyButton = true;
		m_lockImage.SetActive (false);
	}
}
