using UnityEngine;

/// <summary>
/// Turns the model about its vertical axis with a horizontal touch drag.
/// </summary>
public class SwipeAndRotate : MonoBehaviour
{
	public GameObject m_3DGOToRotate;

	void Update()
	{
		if (Input.touchCount > 0 && null != m_3DGOToRotate)
		{
			m_3DGOToRotate.transform.Rotate(0, -Input.GetTouch(0).deltaPosition.x, 0);
		}
	}
}
