// Stand-in for Unity's serializer (UnityEngine is not here): new components get empty values in
// their serializable fields, Instantiate copies a hierarchy deeply, JsonUtility fills fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serializer
	{
		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			return type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsInitOnly);
		}

		static bool Serializable(Type type)
		{
			return type == typeof(string) || type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				|| (type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type))
				|| type == typeof(GUIStyle) || type == typeof(RectOffset);
		}

		/// <summary>Null public fields of a serializable type get a new empty value, as Unity's serializer gives them.</summary>
		internal static void FillEmptyFields(object target)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (f.GetValue(target) != null || !Serializable(f.FieldType)) continue;
				object value = f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType);
				if (value is GUIStyle style) style.name = f.Name;
				f.SetValue(target, value);
			}
		}

		/// <summary>A deep copy of a serialized value; references to objects in the copied hierarchy point to their copies.</summary>
		internal static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object obj) return map.TryGetValue(obj, out Object copy) ? copy : obj;
			Type type = value.GetType();
			if (value is Array array)
			{
				Array result = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) result.SetValue(Copy(array.GetValue(i), map), i);
				return result;
			}
			if (value is IList list && type.IsGenericType)
			{
				IList result = (IList)Activator.CreateInstance(type);
				foreach (object item in list) result.Add(Copy(item, map));
				return result;
			}
			if (!type.IsSerializable && !(value is GUIStyle) && !(value is RectOffset)) return value;
			object clone = Activator.CreateInstance(type);
			CopyFields(value, clone, map);
			return clone;
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				f.SetValue(to, Copy(f.GetValue(from), map));
		}
	}

	internal static class Cloner
	{
		/// <summary>
		/// Copies the hierarchy of the original's object: the copy has no parent, is active and is
		/// awoken; position and rotation, when given, place its root.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Build(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform))
					Serializer.CopyFields(c, pair.Value, map);
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (position.HasValue) copy.transform.position = position.Value;
			copy.active = true;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component c) Engine.Added(c);
			Engine.Awaken(copy);
			return map[original];
		}

		static GameObject Build(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.position = source.transform.position;
			copy.transform.parent = parent;
			foreach (Component c in source.components.Skip(1))
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform.children)
				Build(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>Sets each public field named in the JSON object; fields it does not name keep their values.</summary>
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					FieldInfo f = objectToOverwrite.GetType().GetField(p.Name);
					if (f != null && !typeof(Object).IsAssignableFrom(f.FieldType))
						f.SetValue(objectToOverwrite, p.Value.Deserialize(f.FieldType, options));
				}
		}
	}
}
