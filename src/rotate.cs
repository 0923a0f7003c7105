using UnityEngine;

/// <summary>
/// Turns its object m_fSpeed degrees a second about its vertical axis.
/// </summary>
public class rotate : MonoBehaviour
{
	public float m_fSpeed;

	void Update()
	{
		transform.Rotate(0, m_fSpeed * Time.deltaTime, 0);
	}
}
