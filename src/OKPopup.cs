/*
 * A popup with a title, a message and OK and cancel labels, whose OK button runs the action last
 * passed to SetPopUpInformation.
 */
using System;
using UnityEngine.UI;

public class OKPopup : PopUp
{
	public Text m_title;
	public Text m_message;
	public Text m_okLabel;
	public Text m_cancelLabel;
	public Button m_okButton;
	private Action m_okAction;

	public override void Awake()
	{
		base.Awake();
		// The listener reads m_okAction only when clicked, so each SetPopUpInformation changes
		// what OK does without registering again.
		m_okButton.onClick.AddListener(delegate {
			m_okAction();
		});
	}

	/// <summary>
	/// The OK button runs _okAction.
	/// </summary>
	public void SetPopUpInformation(string _title, string _message, Action _okAction, string _okLabel, string _cancelLabel)
	{
		m_title.text = _title;
		m_message.text = _message;
		m_okAction = _okAction;
		m_okLabel.text = _okLabel;
		m_cancelLabel.text = _cancelLabel;
	}
}
