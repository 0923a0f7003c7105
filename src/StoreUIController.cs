using UnityEngine;

/// <summary>
/// Base of the store screens.
/// </summary>
public class StoreUIController : MonoBehaviour
{
	public StoreManager ParentManager;
	public GameObject m_modelAnchor;

	public virtual void OnEnable()
	{
	}

	public virtual void OnDisable()
	{
	}

	/// <summary>
	/// Hides the screen.
	/// </summary>
	public virtual void OnDone()
	{
		gameObject.SetActive(false);
	}
}
