// Stand-in for the Unity engine, which is not rebuilt here: objects, components and behaviours
// with the engine's messages, and PlayerLoop, the host's part that loads a scene's objects and runs
// frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static implicit operator bool(Object _object)
		{
			return null != _object && !_object.m_destroyed;
		}

		public static T Instantiate<T>(T _original) where T : Object
		{
			return (T)(Object)new GameObject(_original.name);
		}

		public static void Destroy(Object _object)
		{
			GameObject _go = (GameObject)_object;
			foreach (MonoBehaviour _behaviour in _go.Behaviours())
			{
				if (_behaviour.m_enabled)
					_behaviour.Send("OnDisable");
				if (_behaviour.m_awoken)
					_behaviour.Send("OnDestroy");
			}
			_go.m_destroyed = true;
			PlayerLoop.s_objects.Remove(_go);
		}
	}

	public class GameObject : Object
	{
		List<Component> m_components = new List<Component>();
		bool m_active = true;

		public Transform transform { get; private set; }

		public GameObject(string _name) : this(_name, true)
		{
		}

		internal GameObject(string _name, bool _inScene)
		{
			name = _name;
			transform = AddComponent<Transform>();
			if (_inScene)
				PlayerLoop.s_objects.Add(this);
		}

		public bool activeSelf { get { return m_active; } }

		public void SetActive(bool _active)
		{
			m_active = _active;
			Refresh();
		}

		public T GetComponent<T>()
		{
			return m_components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type _type)
		{
			Component _component = (Component)Activator.CreateInstance(_type);
			_component.gameObject = this;
			m_components.Add(_component);
			Refresh();
			return _component;
		}

		public static GameObject Find(string _name)
		{
			return PlayerLoop.s_objects.Find(_go => _go.m_active && _go.name == _name);
		}

		internal List<MonoBehaviour> Behaviours()
		{
			return m_components.OfType<MonoBehaviour>().ToList();
		}

		// Awake on the first activation, then OnEnable or OnDisable whenever the state changes.
		internal void Refresh()
		{
			if (PlayerLoop.s_loading > 0)
				return;
			foreach (MonoBehaviour _behaviour in Behaviours())
			{
				if (m_active && !_behaviour.m_awoken)
				{
					_behaviour.m_awoken = true;
					_behaviour.Send("Awake");
				}
				if (_behaviour.m_awoken && _behaviour.m_enabled != m_active)
				{
					_behaviour.m_enabled = m_active;
					_behaviour.Send(m_active ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Transform parent { get; private set; }

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public void SetParent(Transform _parent)
		{
			parent = _parent;
		}

		public void Rotate(float _x, float _y, float _z)
		{
			eulerAngles = new Vector3(eulerAngles.x + _x, eulerAngles.y + _y, eulerAngles.z + _z);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_awoken, m_enabled, m_started;

		/// <summary>
		/// Runs to the first yield at once; each later step runs one frame after the one before.
		/// </summary>
		public void StartCoroutine(IEnumerator _routine)
		{
			if (_routine.MoveNext())
				PlayerLoop.s_coroutines.Add((this, _routine, PlayerLoop.s_frame));
		}

		// Messages are found by name at any visibility, the most derived declaration first.
		internal void Send(string _message)
		{
			for (Type _type = GetType(); _type != typeof(MonoBehaviour); _type = _type.BaseType)
			{
				MethodInfo _method = _type.GetMethod(_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (null != _method)
				{
					try
					{
						_method.Invoke(this, null);
					}
					catch (TargetInvocationException _exception)
					{
						ExceptionDispatchInfo.Capture(_exception.InnerException).Throw();
					}
					return;
				}
			}
		}
	}

	public class ScriptableObject : Object
	{
	}

	/// <summary>
	/// The host: it loads a scene's objects and runs its frames.
	/// </summary>
	public static class PlayerLoop
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, int frame)> s_coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
		internal static int s_loading, s_frame;

		public static void Frame()
		{
			s_frame++;
			Broadcast("Start");
			Broadcast("Update");
			Broadcast("LateUpdate");
			GUI.drawn.Clear();
			Broadcast("OnGUI");
			GUI.click = null;
			foreach (var _coroutine in s_coroutines.ToArray())
			{
				if (_coroutine.frame < s_frame)
				{
					s_coroutines.Remove(_coroutine);
					if (_coroutine.owner && _coroutine.routine.MoveNext())
						s_coroutines.Add((_coroutine.owner, _coroutine.routine, s_frame));
				}
			}
		}

		static void Broadcast(string _message)
		{
			foreach (GameObject _go in s_objects.ToArray())
			{
				foreach (MonoBehaviour _behaviour in _go.Behaviours())
				{
					// Start runs once, before the behaviour's first Update; the other messages wait for it.
					if (!_behaviour.m_enabled || _behaviour.m_started != (_message != "Start"))
						continue;
					_behaviour.m_started = true;
					_behaviour.Send(_message);
				}
			}
		}

		/// <summary>
		/// A new object named after T holding T, as a scene or prefab gives it: each empty public
		/// field of an engine object type gets a new object named after the field (arrays get 5),
		/// and so on for the new components; then _before runs, then the objects are activated.
		/// </summary>
		public static T Spawn<T>(Action<T> _before = null) where T : Component
		{
			s_loading++;
			T _component = (T)Fill(new GameObject(typeof(T).Name).AddComponent(typeof(T)));
			if (null != _before)
				_before(_component);
			s_loading--;
			foreach (GameObject _go in s_objects.ToArray())
				_go.Refresh();
			return _component;
		}

		/// <summary>
		/// Unloads the scene: every object is destroyed.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject _go in s_objects.ToArray())
				Object.Destroy(_go);
			s_coroutines.Clear();
		}

		static Component Fill(Component _component)
		{
			foreach (FieldInfo _field in _component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type _type = _field.FieldType;
				if (null != _field.GetValue(_component))
					continue;
				if (_type.IsArray && typeof(Object).IsAssignableFrom(_type.GetElementType()))
				{
					Array _array = Array.CreateInstance(_type.GetElementType(), 5);
					for (int _loop = 0; _loop < _array.Length; _loop++)
						_array.SetValue(Make(_type.GetElementType(), _field.Name), _loop);
					_field.SetValue(_component, _array);
				}
				else if (typeof(Object).IsAssignableFrom(_type))
				{
					_field.SetValue(_component, Make(_type, _field.Name));
				}
			}
			return _component;
		}

		static Object Make(Type _type, string _name)
		{
			if (_type == typeof(GameObject))
				return new GameObject(_name);
			if (_type == typeof(Transform))
				return new GameObject(_name).transform;
			if (typeof(Component).IsAssignableFrom(_type))
				return Fill(new GameObject(_name).AddComponent(_type));
			Object _object = (Object)Activator.CreateInstance(_type);
			_object.name = _name;
			return _object;
		}
	}
}
