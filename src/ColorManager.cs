/*
 * Holds the game's colour constants and turns a colour into a rich-text colour tag for UI text.
 */
using UnityEngine;

public class ColorManager
{
	public Color White_Color = new Color(1f, 1f, 1f);
	public Color Blue_Color = new Color(0.2f, 0.6f, 1f);
	public Color Orange_Color = new Color(1f, 0.5f, 0f);
	public Color m_IapSlotOffer_color = new Color(1f, 0.85f, 0.2f);
	public Color m_IapSlotGOWOffer_color = new Color(0.8f, 0.1f, 0.1f);

	/// <summary>
	/// Rich text in the colour, e.g. "<color=#FFFFFF>POWER 40</color>".
	/// </summary>
	public string SetColor(Color _color, string _text)
	{
		return "<color=#" + ToHex(_color.r) + ToHex(_color.g) + ToHex(_color.b) + ">" + _text + "</color>";
	}

	static string ToHex(float _channel)
	{
		// Scales a 0 to 1 channel to 0 to 255 and writes two upper-case hex digits: Orange_Color's
		// green of 0.5 gives 127.5, which Math.Round takes to the even 128, so "80". Alpha never
		// reaches the tag.
		return ((int)System.Math.Round(_channel * 255)).ToString("X2");
	}
}
