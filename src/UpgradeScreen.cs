using System;
using System.Collections.Generic;

/// <summary>
/// Upgrades of the selected weapon, one UpgradeStoreContainer a property. An upgrade takes
/// m_upgradeTime seconds, and no property goes past level 5.
/// </summary>
public class UpgradeScreen : StoreUIController
{
	public UpgradeStoreContainer[] m_upgradeContainers;
	public float m_upgradeTime = 60f;

	void Start()
	{
		foreach (UpgradeStoreContainer _container in m_upgradeContainers)
		{
			_container.Init(this);
		}
		RefreshUpgradeScreen();
	}

	/// <summary>
	/// Starts the timed upgrade of _prop; its row shows the time left until the level rises.
	/// </summary>
	public void OnUpgradeSelected(eUprgradableProps _prop)
	{
		string _key = ParentManager.m_uiManagerRef.m_selectedKey;
		Dictionary<eUprgradableProps, int> _upgrades = SelectedUpgrades();
		if (_upgrades[_prop] >= WeaponData.MaxUpgradeLevel)
		{
			return;
		}
		string _timerKey = _key + "_" + _prop;
		AsyncController.Instance.m_timeManager.RegisterTimeEvent(_timerKey, delegate {
			_upgrades[_prop]++;
			RefreshUpgradeScreen();
		}, TimerManager.eUnitType.SECONDS, m_upgradeTime, false);
		Array.Find(m_upgradeContainers, _container => _container.m_myType == _prop).SetupTimer(_timerKey, m_upgradeTime);
	}

	/// <summary>
	/// Shows each row's level and whether it is maxed; a row in its timer stays as it is.
	/// </summary>
	public void RefreshUpgradeScreen()
	{
		Dictionary<eUprgradableProps, int> _upgrades = SelectedUpgrades();
		foreach (UpgradeStoreContainer _container in m_upgradeContainers)
		{
			if (_container.m_timerstarted)
			{
				continue;
			}
			int _level = _upgrades.GetValueOrDefault(_container.m_myType);
			bool _maxed = _level >= WeaponData.MaxUpgradeLevel;
			_container.m_skipTimerCont.gameObject.SetActive(false);
			_container.m_upgradeCont.gameObject.SetActive(!_maxed);
			_container.m_upgradeChangeContainer.gameObject.SetActive(!_maxed);
			_container.m_maxedCont.gameObject.SetActive(_maxed);
			for (int _loop = 0; _loop < _container.m_upgradeLevelIndication.Length; _loop++)
			{
				_container.m_upgradeLevelIndication[_loop].gameObject.SetActive(_loop < _level);
			}
		}
	}

	Dictionary<eUprgradableProps, int> SelectedUpgrades()
	{
		return SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey(ParentManager.m_uiManagerRef.m_selectedKey).WeaponUpgrades.AllUpgrades;
	}
}
