using System;
using UnityEngine;

/// <summary>
/// Base of the popups that PopupController shows.
/// </summary>
public class PopUp : MonoBehaviour
{
	public Action OnBackKey;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void OnEnable()
	{
	}

	public virtual void OnDisable()
	{
	}

	public void Close()
	{
		PopupController.Instance.DeactivatePopup();
	}
}
