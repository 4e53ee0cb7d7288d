// Stand-in for UnityEngine.Object (Unity can't run here): the base of every engine object, with its name,
// Destroy (takes effect at the end of the frame), DontDestroyOnLoad, Instantiate (a live copy of a whole
// hierarchy with references into it pointing at the copies) and Unity's "== null once destroyed" rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Instantiate hands the work to Cloner, which first builds the whole copied hierarchy with
	/// fresh components and records every original-to-copy pair in one map. Only then does it fill
	/// the components' fields through that map, so references into the hierarchy land on the copies
	/// and references outside it stay shared. The equality operators treat a destroyed object as
	/// equal to null, while two distinct objects stay unequal even when both are destroyed.
	/// </summary>
	public class Object
	{
		static int nextId;
		readonly int instanceId = ++nextId;
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c && (object)c.gameObject != null ? c.gameObject.name : objectName; }
			set { if (this is Component c && (object)c.gameObject != null) c.gameObject.name = value; else objectName = value; }
		}

		public int GetInstanceID() { return instanceId; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aRef = (object)a == null, bRef = (object)b == null;
			if (aRef && bRef) return true;
			if (bRef) return a.destroyed;
			if (aRef) return b.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return instanceId; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Host.QueueDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (IsNull(go)) return;
			go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Object o in Host.FindLive(typeof(T))) return (T)o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in Host.FindLive(typeof(T))) found.Add((T)o);
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, false, default(Vector3), default(Quaternion));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, parent, false, default(Vector3), default(Quaternion));
		}
	}

	// Makes the copies for Instantiate. Fields are copied as Unity's serializer would for the game's own
	// classes (public or [SerializeField], not static/readonly/[NonSerialized], of a type it keeps; the rest
	// keep their initial values), and every instance field of the stand-in components. Arrays and List<T> get their own copy,
	// [Serializable] plain classes are copied deeply, anything else is shared; any reference to a
	// GameObject or Component inside the copied hierarchy points at its copy.
#pragma warning disable SYSLIB0050 // [Serializable] and [NonSerialized] are the marks Unity's serializer reads
	static class Cloner
	{
		static readonly Assembly StubAssembly = typeof(Object).Assembly;
		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if ((object)srcGo == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyObject(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			Transform t = root.transform;
			if (placed) { t.localPosition = position; t.localRotation = rotation; }
			else if ((object)parent == null) { t.localPosition = srcGo.transform.position; t.localRotation = srcGo.transform.rotation; }
			if ((object)parent != null) t.SetParent(parent, false);
			if (placed && (object)parent != null) { t.position = position; t.rotation = rotation; }
			Host.Register(root);
			Host.RefreshActivation(root);
			return (Object)map[original];
		}

		static GameObject CopyObject(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, false);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfFlag = src.activeSelf;
			Transform st = src.transform;
			if (st.GetType() != typeof(Transform)) go.ReplaceTransform(st.GetType());
			Transform t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children)
			{
				GameObject childCopy = CopyObject(child.gameObject, map);
				childCopy.transform.SetParentRaw(t);
			}
			return go;
		}

		static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> list;
			if (fieldCache.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
					|| t == typeof(Transform) || t == typeof(ScriptableObject)) continue;
				bool stub = t.Assembly == StubAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!stub && (f.IsInitOnly || f.IsNotSerialized || !Serialized(f.FieldType)
						|| (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))) continue;
					list.Add(f);
				}
			}
			fieldCache[type] = list;
			return list;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
				f.SetValue(dst, Remap(f.GetValue(src), map, 0));
		}

		// The field types Unity's serializer keeps: plain values, engine objects, engine structs,
		// [Serializable] classes and structs, and one-dimensional arrays or List<T> of those.
		static bool Serialized(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializedElement(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializedElement(t.GetGenericArguments()[0]);
			return SerializedElement(t);
		}

		static bool SerializedElement(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Assembly == StubAssembly) || DeepCopied(t);
		}

		// The game's [Serializable] classes and structs, copied field by field.
		static bool DeepCopied(Type t)
		{
			return (t.IsClass || (t.IsValueType && !t.IsPrimitive && !t.IsEnum)) && !t.IsAbstract && t.IsSerializable
				&& t.Assembly != StubAssembly && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t != typeof(string) && !(t.Namespace ?? "").StartsWith("System");
		}

		static object Remap(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object)
				return map.TryGetValue(value, out mapped) ? mapped : value;
			if (depth > 10) return value;
			Type type = value.GetType();
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				if (!type.GetElementType().IsPrimitive)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(Remap(item, map, depth + 1));
				return copy;
			}
			if (DeepCopied(type))
			{
				if (!type.IsValueType && map.TryGetValue(value, out mapped)) return mapped;
				object copy;
				try { copy = Activator.CreateInstance(type, true); }
				catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(type); }
				if (!type.IsValueType) map[value] = copy;
				foreach (FieldInfo f in Fields(type)) f.SetValue(copy, Remap(f.GetValue(value), map, depth + 1));
				return copy;
			}
			return value;
		}
	}
}
