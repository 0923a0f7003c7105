/*
 * Keeps the scene's popups and a stack of those shown: ActivatePopup finds one by name, pushes and
 * activates it, and DeactivatePopup pops and hides the top one, which PopUp.Close reaches through
 * the Instance that Awake sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the scene's popups by name; the newest shown is the one hidden first.
/// </summary>
public class PopupController : MonoBehaviour
{
	public static PopupController Instance;

	public List<PopUp> m_popups = new List<PopUp>();
	private List<PopUp> m_shownPopups = new List<PopUp>();

	void Awake()
	{
		Instance = this;
	}

	public PopUp ActivatePopup(string _name, Action _onBackKey = null, SlideFrom _slideFrom = SlideFrom.RIGHTSIDE)
	{
		PopUp _popup = m_popups.Find(_item => _item.name == _name);
		// Replaces any back-key action left from an earlier showing, with null when none is given.
		_popup.OnBackKey = _onBackKey;
		m_shownPopups.Add(_popup);
		_popup.gameObject.SetActive(true);
		return _popup;
	}

	public void DeactivatePopup()
	{
		PopUp _popup = m_shownPopups[m_shownPopups.Count - 1];
		m_shownPopups.RemoveAt(m_shownPopups.Count - 1);
		_popup.gameObject.SetActive(false);
	}
}
