using UnityEngine.UI;

/// <summary>
/// A popup that its Done button closes.
/// </summary>
public class DoneButtonPopup : PopUp
{
	public Button m_doneButton;

	public override void Awake()
	{
		base.Awake();
		m_doneButton.onClick.AddListener(Close);
	}
}
