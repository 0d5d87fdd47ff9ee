// Stand-in of the Unity engine (a whole engine is not rebuilt): objects, components and the
// hierarchy, with only the members the project calls. Engine.RunFrame runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string mName;
		internal bool mDestroyed;
		public virtual string name { get { return mName; } set { mName = value; } }

		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.mDestroyed; }

		internal Object CloneShallow() { return (Object)MemberwiseClone(); }

		/// <summary>Copies a whole hierarchy with its components and their field values.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Object clone in map.Values)
			{
				Component comp = clone as Component;
				if (comp == null || comp is Transform) { continue; }
				for (Type t = comp.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(comp);
						if (value is Delegate) { f.SetValue(comp, null); }
						else if (value is Object && map.ContainsKey((Object)value)) { f.SetValue(comp, map[(Object)value]); }
					}
				}
				MonoBehaviour mono = comp as MonoBehaviour;
				if (mono != null) { mono.mStarted = false; mono.mCoroutines = new List<IEnumerator>(); }
			}
			Engine.sRoots.Add(copy);
			// Unlike Unity, which wakes objects only once they are active, this stub calls Awake
			// on every clone, even under an inactive parent.
			foreach (Object clone in map.Values.ToList()) { Engine.Call(clone, "Awake"); }
			return original is GameObject ? copy : map[original];
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		/// <summary>Removes the object at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj != null) { Engine.sDestroyQueue.Add(obj); } }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		private readonly Transform mTransform;
		private bool mActive = true;
		internal bool mAsset;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			mAsset = asset;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			if (!asset) { Engine.sRoots.Add(this); }
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Unlike Unity, where this also runs OnEnable or OnDisable, this stub only stores the
		/// flag.
		/// </summary>
		public void SetActive(bool value) { mActive = value; }

		public T GetComponent<T>() { return mComponents.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return mComponents.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return mComponents.OfType<T>().ToArray(); }

		/// <summary>Adds the component; Awake runs at once (not on a loaded prefab asset).</summary>
		public Component AddComponent(Type type)
		{
			Component comp = (Component)Activator.CreateInstance(type);
			comp.mGameObject = this;
			mComponents.Add(comp);
			if (!mAsset) { Engine.Call(comp, "Awake"); }
			return comp;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Walks this object and its children; without includeInactive it skips inactive objects.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> ret = new List<T>();
			Collect(this, includeInactive, ret);
			return ret.ToArray();
		}
		private static void Collect<T>(GameObject go, bool includeInactive, List<T> ret)
		{
			if (!includeInactive && !go.mActive) { return; }
			ret.AddRange(go.mComponents.OfType<T>());
			foreach (Transform child in go.mTransform.mChildren.ToList()) { Collect(child.gameObject, includeInactive, ret); }
		}

		/// <summary>Calls the method of that name, private ones too, on every component that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// If no component has the method, this stub does nothing, while Unity's default logs
			// an error.
			foreach (Component comp in mComponents.ToList()) { Engine.Call(comp, methodName, value); }
		}

		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.mAsset = false;
			copy.mActive = source.mActive;
			map[source] = copy;
			map[source.mTransform] = copy.mTransform;
			copy.mTransform.localPosition = source.mTransform.localPosition;
			copy.mTransform.localScale = source.mTransform.localScale;
			copy.mTransform.localEulerAngles = source.mTransform.localEulerAngles;
			foreach (Component comp in source.mComponents.Skip(1))
			{
				Component clone = (Component)comp.CloneShallow();
				clone.mGameObject = copy;
				copy.mComponents.Add(clone);
				map[comp] = clone;
			}
			foreach (Transform child in source.mTransform.mChildren)
			{
				CloneTree(child.gameObject, map).mTransform.SetParent(copy.mTransform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Transform : Component
	{
		private Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return mParent; } set { SetParent(value); } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }

		/// <summary>
		/// Unity's parent setter keeps the world position; this stub leaves the local values
		/// unchanged.
		/// </summary>
		internal void SetParent(Transform value)
		{
			if (mParent != null) { mParent.mChildren.Remove(this); } else { Engine.sRoots.Remove(gameObject); }
			mParent = value;
			if (value != null) { value.mChildren.Add(this); } else if (!gameObject.mAsset) { Engine.sRoots.Add(gameObject); }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Behaviour { }

	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;
		internal List<IEnumerator> mCoroutines = new List<IEnumerator>();

		/// <summary>Runs the routine up to its first yield at once, then once a frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (Step(routine)) { mCoroutines.Add(routine); }
		}

		/// <summary>Runs the routine to its next yield; an exception is logged and ends it.</summary>
		private static bool Step(IEnumerator routine)
		{
			try { return routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); return false; }
		}
		public void StopAllCoroutines() { mCoroutines.Clear(); }

		internal void StepCoroutines()
		{
			foreach (IEnumerator routine in mCoroutines.ToList())
			{
				WWW www = routine.Current as WWW;
				if (!mCoroutines.Contains(routine) || www != null && !www.isDone) { continue; }
				if (!Step(routine)) { mCoroutines.Remove(routine); }
			}
		}
	}
}
