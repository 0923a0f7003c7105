// Stand-in for Unity's UI and events, which are not rebuilt here: the fields the scripts set and
// the button's click event.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> m_listeners = new List<UnityAction>();

		public void AddListener(UnityAction _listener)
		{
			m_listeners.Add(_listener);
		}

		public void Invoke()
		{
			foreach (UnityAction _listener in m_listeners.ToArray())
				_listener();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public TextAnchor alignment = TextAnchor.MiddleCenter;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f);

		public void SetNativeSize()
		{
		}
	}

	public class Button : Component
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class Slider : Component
	{
		float m_value;

		public float value
		{
			get { return m_value; }
			set { m_value = System.Math.Clamp(value, 0f, 1f); }
		}
	}
}
