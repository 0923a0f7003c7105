using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The store's selection and the rules its screens share.
/// </summary>
public class UIManager : MonoBehaviour
{
	public string m_selectedKey;
	public TypeInfoScript.WeaponGroup m_WeaponGrpSelected;

	/// <summary>
	/// The lowest level over the weapon's upgradable properties.
	/// </summary>
	public int GetMinUpgradeLevelForWeapon(string _key)
	{
		return SingletonManager<GlobalManager>.Get.m_playerProfile.GetWeaponLoadoutForKey(_key).WeaponUpgrades.AllUpgrades.Values.Min();
	}

	public eVehicleType GetVehicleGroupForWeapon(TypeInfoScript.WeaponGroup _group)
	{
		return _group == TypeInfoScript.WeaponGroup.Bomb ? eVehicleType.HIGHALTITUDE : eVehicleType.LOWALTITUDE;
	}

	public string GetFormatedTime(float _seconds)
	{
		return TimeSpan.FromSeconds(_seconds).ToString(@"hh\:mm\:ss");
	}

	/// <summary>
	/// One premium coin for each minute started.
	/// </summary>
	public int GetSkipTimerCost(float _seconds)
	{
		return (int)Math.Ceiling(_seconds / 60f);
	}
}
