using System;
using UnityEngine;
using UnityEngine.UI;

public class InformationPanel : MonoBehaviour
{
	public Text[] m_texts;

	/// <summary>
	/// Sets the text of the panel's Text named _label.
	/// </summary>
	public void SetText(string _label, string _text)
	{
		Array.Find(m_texts, _item => _item.name == _label).text = _text;
	}
}
