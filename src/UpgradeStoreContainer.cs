/*
 * One row of the upgrade screen for a single property type. Init stores the owning screen and
 * wires the button to OnUpgrade, which reads the button's GameObject name as an eUprgradableProps
 * and passes any value other than None on to the screen. SetupTimer shows the skip-timer view and
 * starts a countdown that UpdateTimer advances every frame from the time manager. When the
 * countdown finishes the timer stops and the screen is asked to refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeStoreContainer : MonoBehaviour
{
	public Transform m_upgradeObj;
	public Transform m_skipTimerCont;
	public Slider m_upgradeSlider;
	public Text m_txtSkipTimer;
	public Text m_txtTimerValue;
	public Text m_skipCurrencyValue;

	public Transform m_gatedCont;
	public Text m_txtGated;


	public Transform m_maxedCont;
	public Text m_txtMaxed;

	public Transform m_upgradeCont;
	public Text m_affectValue;
	public Text m_txtUpgrade;

	public Transform m_upgradeChangeContainer;
	public Text m_crUvalue; 
	public Text m_symbol;
	public Text m_nextUValue;
	public Text m_upgradeName;

	public Image[] m_upgradeLevelIndication;
    public GameObject m_DisableImg;

    public Button m_button;

	public eUprgradableProps m_myType;

	private UpgradeScreen m_upgradeScreenRef;

	[HideInInspector]
	public bool m_timerstarted = false;
	private string m_timerKey;
	private float m_skipTime;



	public void Init(UpgradeScreen _screen)
	{
		m_upgradeScreenRef = _screen;
		// Each Init call adds another listener, so calling it twice makes one click run OnUpgrade
		// twice.
		m_button.onClick.AddListener (delegate {
			OnUpgrade (m_button);
		});
	}

	// Update is called once per frame
	void Update () {
		UpdateTimer();
	}

	public void TryUpgrade()
	{
		AudioController.Instance.PlayUISound ("popup");
	}

	public void OnUpgrade(Button _button)
	{
		AudioController.Instance.PlayUISound ("button_click");
		if (null != m_upgradeScreenRef)
		{
			// The button's GameObject name must exactly match an enum member name, or Enum.Parse
			// throws.
			eUprgradableProps selected = (eUprgradableProps)System.Enum.Parse (typeof(eUprgradableProps), _button.gameObject.name);
			if (selected != eUprgradableProps.None) {
				m_upgradeScreenRef.OnUpgradeSelected (selected);
			}
		}

	}

	void UpdateTimer()
	{
		if(m_timerstarted)
		{

			float _timeRemaining = AsyncController.Instance.m_timeManager.GetTimeRemainingInSeconds(m_timerKey);
			m_txtTimerValue.text = m_upgradeScreenRef.ParentManager.m_uiManagerRef.GetFormatedTime(_timeRemaining);
			// Progress is the elapsed fraction of the total skip time: with 60 seconds total and
			// 15 remaining the slider shows 1 - 15/60 = 0.75.
			m_upgradeSlider.value = 1 -(_timeRemaining/m_skipTime);
			m_skipCurrencyValue.text = m_upgradeScreenRef.ParentManager.m_uiManagerRef.GetSkipTimerCost(_timeRemaining)+"";
			// The timer stops only when the slider is exactly 1, which here means no time remains.
			if(m_upgradeSlider.value == 1)
			{
				m_timerstarted = false;
				m_upgradeScreenRef.RefreshUpgradeScreen();
			}
		}
	}

	/// <summary>
	/// Hides the upgrade and change views in favour of the timer; _skipTime is the full duration
	/// that UpdateTimer divides by.
	/// </summary>
	public void SetupTimer(string _timeObjKey, float _skipTime)
	{
		m_skipTimerCont.gameObject.SetActive(true);
		m_upgradeCont.gameObject.SetActive(false);
		m_upgradeChangeContainer.gameObject.SetActive(false);
		m_timerstarted = true;
		m_timerKey = _timeObjKey;
		m_skipTime = _skipTime;
	}
}
