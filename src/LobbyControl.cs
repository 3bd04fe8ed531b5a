/*
 * Keeps a single lobby object, created on first use and marked to survive scene loads, that opens
 * windows as new child objects, and a message window that shows a tip text by key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LobbyControl : MonoBehaviour
{
	protected static LobbyControl m_Instance;

	public static LobbyControl Instance
	{
		get
		{
			if (m_Instance == null)
			{
				GameObject obj = new GameObject ("LobbyControl");
				DontDestroyOnLoad (obj);
				m_Instance = obj.AddComponent<LobbyControl> ();
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// Opens the named window and hands its T to the callback.
	/// </summary>
	public void OpenLobbyWindow<T>(EnumClass.WindowPrefabName window, EnumClass.CloseUIEvent closeEvent, Action<T> callback) where T : Component
	{
		GameObject obj = new GameObject (window.ToString ());
		obj.transform.parent = transform;
		// The callback runs at once with the new component, before OpenLobbyWindow returns; a null
		// callback throws.
		callback (obj.AddComponent<T> ());
	}
}

public class MessageInfoWin : MonoBehaviour
{
	protected static readonly Dictionary<EnumClass.TipsKey, string> Tips = new Dictionary<EnumClass.TipsKey, string> {
		{ EnumClass.TipsKey.Alert_AdsGet500Gold, "Thanks for watching: you get 500 gold!" }
	};

	public string Message;

	public void OpenWindow(EnumClass.TipsKey key)
	{
		// A key missing from Tips throws KeyNotFoundException.
		Message = Tips [key];
		Debug.Log (gameObject.name + ": " + Message);
	}
}

public class EnumClass
{
	public enum WindowPrefabName
	{
		Window_MessageInfo
	}

	public enum CloseUIEvent
	{
		None
	}

	public enum TipsKey
	{
		Alert_AdsGet500Gold
	}
}
