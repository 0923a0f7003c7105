/*
 * A store list item with one main image, which can become a coming-soon placeholder and shows the
 * m_GOWobj marker while RGGameOfWhalesManager reports running offers. RegisterGOWEvent subscribes
 * OnRefreshGowSection to the manager's refresh event when the feature is enabled, and OnDestroy
 * unsubscribes only if that registration was recorded. OnDestroy also unloads the main sprite when
 * m_isUnloadRequired is set.
 */
using UnityEngine;
using UnityEngine.UI;
using RGPlugins.Utilities;
using I2.Loc;
public class SingleImageContainer : ItemContainer
{
	public Image m_mainImage;
	public Text m_btnText;
	public Text m_headingText;
	public bool	m_isUnloadRequired;
    public Image m_lowAlt;
    public Image m_highAlt;
    public Text m_haLaLabel;
    public Text m_power;
    public GameObject m_GOWobj;
    private bool isRegisteredGOWEvent;
	// Use this for initialization
	void Start () 
	{
		RGPluginsLogs.Log("### GOW : single ="+this.gameObject.name);
    }

	public void RegisterGOWEvent()
	{
        RGPluginsLogs.Log("### GOW : single  RegisterGOWEvent=" + this.gameObject.name);
        if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
        {
            RGGameOfWhalesManager.RefreshOfferItemEvent += OnRefreshGowSection;

        }

        // Runs once right away so the marker matches the current offer count, even when the
        // feature is off and nothing was subscribed.
        OnRefreshGowSection(null);
        isRegisteredGOWEvent = true;

    }
    void OnEnable()
    {
        

    }
    void OnDisable()
    {
    }
   

    // Update is called once per frame
    void Update () 
	{
	
	}

	void OnDestroy()
	{
		if(m_isUnloadRequired)
		{
			Resources.UnloadAsset(m_mainImage.sprite);
		}


        if (RGGameOfWhalesManager.IsGameOfWhalesEnable && isRegisteredGOWEvent)
        {
            RGGameOfWhalesManager.RefreshOfferItemEvent -= OnRefreshGowSection;

        }
    }


    void OnRefreshGowSection(string str)
    {
        if (m_GOWobj == null) {
            return;
        }

        RGPluginsLogs.Log("### GOW : single  = "+ RGGameOfWhalesManager.iRunningOfferCnt);
        // Only a count above zero shows the marker; zero or a negative count hides it.
        m_GOWobj.SetActive(RGGameOfWhalesManager.iRunningOfferCnt > 0);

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
    /// Turns the item into a placeholder: the image, button text and altitude indicators are
    /// hidden, the heading shows the localized coming-soon text, and m_isdummyButton is set.
    /// </summary>
    public void SetToComingSoon()
	{
		m_mainImage.gameObject.SetActive(false);
		m_btnText.gameObject.SetActive(false);
		m_headingText.text = ScriptLocalization.Get("key_comingsoon");
		m_isdummyButton = true;

		m_lowAlt.gameObject.SetActive(false);
		m_highAlt.gameObject.SetActive(false);
		m_haLaLabel.gameObject.SetActive(false);

	}



}
