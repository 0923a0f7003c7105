using UnityEngine;

/// <summary>
/// Base of the store tiles.
/// </summary>
public class ItemContainer : MonoBehaviour
{
	public bool m_isdummyButton;
	public GameObject m_selectedHighlight;

	public virtual void SetToSelectState()
	{
		m_selectedHighlight.SetActive(true);
	}

	public virtual void ResetButtonState()
	{
		m_selectedHighlight.SetActive(false);
	}
}
