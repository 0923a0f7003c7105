using System;
using System.Collections.Generic;

/// <summary>
/// Timers by key on the clock. Update ends the timers that are due and calls their callbacks.
/// </summary>
public class TimerManager
{
	public enum eUnitType
	{
		SECONDS
	}

	class Timer
	{
		public DateTime m_end;
		public Action m_callback;
	}

	Dictionary<string, Timer> m_timers = new Dictionary<string, Timer>();

	/// <summary>
	/// Zero when no timer runs under the key or it is over.
	/// </summary>
	public float GetTimeRemainingInSeconds(string _key)
	{
		Timer _timer;
		if (!m_timers.TryGetValue(_key, out _timer))
		{
			return 0;
		}
		return (float)Math.Max(0, (_timer.m_end - DateTime.Now).TotalSeconds);
	}

	/// <summary>
	/// Starts a timer of _value seconds under _key. When one already runs there and _restart is
	/// false, it keeps running and only gains the callback.
	/// </summary>
	public void RegisterTimeEvent(string _key, Action _callback, eUnitType _unit, float _value, bool _restart)
	{
		if (!_restart && GetTimeRemainingInSeconds(_key) > 0)
		{
			m_timers[_key].m_callback += _callback;
			return;
		}
		m_timers[_key] = new Timer { m_end = DateTime.Now.AddSeconds(_value), m_callback = _callback };
	}

	public void RemoveTimerForKey(string _key)
	{
		m_timers.Remove(_key);
	}

	public void Update()
	{
		foreach (KeyValuePair<string, Timer> _timer in new List<KeyValuePair<string, Timer>>(m_timers))
		{
			if (_timer.Value.m_end <= DateTime.Now)
			{
				m_timers.Remove(_timer.Key);
				if (null != _timer.Value.m_callback)
				{
					_timer.Value.m_callback();
				}
			}
		}
	}
}
