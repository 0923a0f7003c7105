using System;
using System.Collections;
using System.Net.NetworkInformation;
using UnityEngine;

/// <summary>
/// Runs the game's timers and its network and account calls.
/// </summary>
public class AsyncController : MonoBehaviour
{
	public static AsyncController Instance;
	public static event Action<NETWORK_SERVER_STATUS> OnNetworkEventTrigger;

	public TimerManager m_timeManager = new TimerManager();

	public bool IsNetworkAvailable
	{
		get { return NetworkInterface.GetIsNetworkAvailable(); }
	}

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		m_timeManager.Update();
	}

	/// <summary>
	/// The callback runs once the account is linked, on a later frame.
	/// </summary>
	public void TryLinkFBAccount(Action _callback)
	{
		StartCoroutine(LinkFBAccount(_callback));
	}

	IEnumerator LinkFBAccount(Action _callback)
	{
		yield return null;
		FacebookController.Instance.Login(_callback);
	}
}
