// Stand-in for the Unity engine (UnityEngine.Object): names, Instantiate, Destroy and the object searches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original, null);
			Transform t = copy is GameObject g ? g.transform : (copy as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>Clones the hierarchy with its components; references inside it point at the clone.</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (o is Component c && !(c is Transform))
				{
					Remap(c, map);
				}
			}
			if (parent != null)
			{
				copy.transform.SetParent(parent, false);
			}
			if (copy.activeInHierarchy)
			{
				GameObject.Propagate(copy, true);
			}
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
			{
				Component clone = c.Clone();
				clone.Attach(copy);
				map[c] = clone;
			}
			foreach (Transform child in source.transform)
			{
				CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(c);
					if (value is Array array)
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							copy.SetValue(Mapped(copy.GetValue(i), map), i);
						}
						field.SetValue(c, copy);
					}
					else if (value is IList list && value.GetType().IsGenericType)
					{
						IList copy = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in list)
						{
							copy.Add(Mapped(item, map));
						}
						field.SetValue(c, copy);
					}
					else if (value is IDictionary)
					{
						field.SetValue(c, Activator.CreateInstance(value.GetType(), value));
					}
					else
					{
						field.SetValue(c, Mapped(value, map));
					}
				}
			}
		}

		static object Mapped(object value, Dictionary<Object, Object> map)
		{
			return value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
		}

		public static void Destroy(Object obj)
		{
			if (obj is GameObject g)
			{
				if (g.activeInHierarchy)
				{
					GameObject.Propagate(g, false);
				}
				g.transform.SetParent(null, false);
				foreach (Transform t in g.GetComponentsInChildren<Transform>(true))
				{
					t.gameObject.components.OfType<Behaviour>().Where(b => b.awoken).ToList().ForEach(b => b.Send("OnDestroy"));
					UnityHost.objects.Remove(t.gameObject);
				}
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
				{
					b.Send("OnDisable");
				}
				c.gameObject.components.Remove(c);
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return UnityHost.objects.ToList().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class Mesh : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Color color = Color.white;

		public float GetFloat(string name)
		{
			return floats.TryGetValue(name, out float value) ? value : 0f;
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}
}
