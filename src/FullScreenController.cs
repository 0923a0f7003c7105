/*
 * Shows a detail view for the weapon whose key the UI manager holds as selected, rebuilt on each
 * enable. SetupScreen looks up that weapon's data, starts an asynchronous load of its display
 * model when a model name is set, and fills the description and information panel. Power for an
 * owned weapon comes from its upgraded stats under the player's loadout, and for an unowned one
 * from the base rating. At the maximum upgrade level the total-threat text and label give way to
 * the maxed label, and OnDisable puts them back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;
public class FullScreenController : StoreUIController {

	public Text				m_name;
	public Text				m_threatRating;
	public Text				m_desc;
	public Text				m_halaText;
	public Text				m_weaponName;
	public Text				m_totalThreatRating;

	public GameObject 		m_haImage;
	public GameObject 		m_laImage;
	public GameObject		m_maxThreatlabel;
    public GameObject       m_maxedThreatlabel;

	public SwipeAndRotate 	m_swipeScript;
	public InformationPanel iPanel;
	private WeaponData		m_selectedWeapon = null;

	public override void OnEnable()
	{
		base.OnEnable();
		SetupScreen();
	}

	public override void OnDisable()
	{
		// Restores both altitude images and the threat labels so the next open starts from the
		// unmaxed view.
		m_haImage.SetActive (true);
		m_laImage.SetActive (true);
		m_totalThreatRating.gameObject.SetActive (true);
		m_maxThreatlabel.SetActive (true);
		m_maxedThreatlabel.SetActive (false);
		base.OnDisable();
	}

	/// <summary>
	/// With no selected key the screen is left as it was; only a null key is skipped here, so an
	/// empty key still goes to the lookup.
	/// </summary>
	private void SetupScreen()
	{
		string _key = ParentManager.m_uiManagerRef.m_selectedKey;
		if(null != _key)
		{
			m_selectedWeapon = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponForKey(_key);
			// A null or empty model name skips the load, so no model is shown and the swipe script
			// keeps its previous target.
			if(null != m_selectedWeapon.ModelName && string.Empty != m_selectedWeapon.ModelName)
			{
				StartCoroutine (LoadMesh ());
			}

			int _threatRating = 0;

			if(SingletonManager<GlobalManager>.Get.m_playerProfile.IsWeaponBought(_key))
			{
				// The maxed labels switch only when this returned level equals
				// WeaponData.MaxUpgradeLevel; any lower level leaves the view OnDisable restored.
				int _level = ParentManager.m_uiManagerRef.GetMinUpgradeLevelForWeapon (_key);
				_threatRating = SingletonManager<GlobalManager>.Get.m_dataWarehouse.WeaponDataManager.GetWeaponWithUpgrade (_key, SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey (m_selectedWeapon.Key).WeaponUpgrades.AllUpgrades).ThreatRating;
				if(_level == WeaponData.MaxUpgradeLevel)
				{
					m_totalThreatRating.gameObject.SetActive (false);
					m_maxThreatlabel.SetActive (false);
					m_maxedThreatlabel.SetActive (true);
				}


			}
			else
			{
				_threatRating = m_selectedWeapon.ThreatRating;
			}

            m_desc.text = ScriptLocalization.Get(m_selectedWeapon.WeaponDesc);
            if(iPanel)
            {
                // Altitude comes from the selected weapon group, not the weapon itself; every
                // vehicle type other than HIGHALTITUDE shows the low-altitude text.
                string _altText = ParentManager.m_uiManagerRef.GetVehicleGroupForWeapon(ParentManager.m_uiManagerRef.m_WeaponGrpSelected) == eVehicleType.HIGHALTITUDE ? "HIGH ALTITUDE" : "LOW ALTITUDE";
                iPanel.SetText("Altitude", _altText);
                iPanel.SetText("Title", "WEAPONS > " + ParentManager.m_uiManagerRef.m_WeaponGrpSelected.ToString().ToUpper());
                iPanel.SetText("Name", ScriptLocalization.Get(m_selectedWeapon.Name));


                // The current rating is white and the weapon's total follows a slash, so a rating
                // of 40 with a total of 120 reads "POWER 40/120".
                iPanel.SetText("Power", SingletonManager<ColorManager>.Get.SetColor(SingletonManager<ColorManager>.Get.White_Color, "POWER " + _threatRating.ToString()) + "/" +m_selectedWeapon.GetTotalThreatRatingForWeapon().ToString());
            }
        }
	}

	IEnumerator LoadMesh()
	{
		// The parent canvas group stops taking input while the prefab loads and is made
		// interactable again before the model is created.
		ParentManager.GetComponent<CanvasGroup> ().interactable = false;
		string _path = "Prefabs/GameObjects/UI/"+m_selectedWeapon.ModelName;

		ResourceRequest _req = Utils.UtilityClass.LoadAsync(_path,typeof(GameObject));

		yield return _req; 


		ParentManager.GetComponent<CanvasGroup> ().interactable = true;

		// The model goes under m_modelAnchor at its local origin with a fixed tilt and spins at
		// speed 20; the swipe script also gets it as the object to turn.
		GameObject _3d = Instantiate (_req.asset as GameObject);
		_3d.name = m_selectedWeapon.Key;
		_3d.transform.SetParent (m_modelAnchor.transform);
		_3d.transform.localPosition = Vector3.zero;
		_3d.transform.rotation = Quaternion.Euler (new Vector3 (288f, 177f, 84f));
		_3d.AddComponent<rotate> ();
		_3d.GetComponent<rotate> ().m_fSpeed = 20f;
		if (null != m_swipeScript) {
			m_swipeScript.m_3DGOToRotate = _3d;
		}
	}

	public override void OnDone()
	{
		base.OnDone ();
	}
}
