using UnityEngine;

/// <summary>
/// Parent of the store screens.
/// </summary>
public class StoreManager : MonoBehaviour
{
	public UIManager m_uiManagerRef;
}
