// Stand-in for the Unity engine's physics, plain: colliders are boxes at their object's position with its scale.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum QueryTriggerInteraction
	{
		UseGlobal,
		Ignore,
		Collide
	}

	public enum ForceMode
	{
		Force,
		Impulse
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal bool Usable(int layerMask)
		{
			return enabled && gameObject.activeInHierarchy && (layerMask & (1 << gameObject.layer)) != 0;
		}

		internal Vector3 Min { get { return transform.position - Size / 2f; } }
		internal Vector3 Max { get { return transform.position + Size / 2f; } }

		/// <summary>
		/// Rotation is never read, so the box stays aligned with the world axes and is sized from
		/// the absolute lossy scale. In Unity a box collider turns with its object.
		/// </summary>
		Vector3 Size
		{
			get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		/// <summary>A mass of 1: an impulse adds itself, a force its share of a 50 Hz physics step.</summary>
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.Impulse ? force : force / 50f;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}
	}

	public struct LayerMask
	{
		static Dictionary<string, int> layers;

		public int value;

		internal static void Reset()
		{
			layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
		}

		/// <summary>Gives each new layer name the next free index from 8.</summary>
		public static int NameToLayer(string layerName)
		{
			// Unity returns −1 for a name with no layer. This stub never does, because it
			// registers an unknown name on the spot.
			if (!layers.TryGetValue(layerName, out int layer))
			{
				layer = layers[layerName] = System.Math.Max(7, layers.Values.Max()) + 1;
			}
			return layer;
		}

		public static int GetMask(params string[] layerNames)
		{
			return layerNames.Aggregate(0, (mask, layerName) => mask | 1 << NameToLayer(layerName));
		}

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		public const int AllLayers = -1;

		static IEnumerable<Collider> Colliders(int layerMask, QueryTriggerInteraction triggers = QueryTriggerInteraction.Collide)
		{
			return Object.FindObjectsOfType<Collider>().Where(c => c.Usable(layerMask) && !(c.isTrigger && triggers == QueryTriggerInteraction.Ignore));
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = AllLayers)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (Collider c in Colliders(layerMask))
			{
				// The entry distance starts at 0, so a ray whose origin lies inside a box hits it
				// at distance 0. Unity's Raycast does not detect a collider that the ray starts
				// inside.
				float near = 0f, far = maxDistance;
				bool hit = true;
				for (int axis = 0; axis < 3 && hit; axis++)
				{
					float origin = Axis(ray.origin, axis), direction = Axis(ray.direction, axis);
					float min = Axis(c.Min, axis), max = Axis(c.Max, axis);
					if (Mathf.Abs(direction) < 1e-6f)
					{
						hit = origin >= min && origin <= max;
						continue;
					}
					float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
					hit = near <= far;
				}
				if (hit && near < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = c, distance = near };
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Colliders(layerMask, queryTriggerInteraction).Where(c =>
			{
				Vector3 min = c.Min, max = c.Max;
				Vector3 closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return Vector3.Distance(closest, position) <= radius;
			}).ToArray();
		}

		public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers)
		{
			Collider[] found = OverlapSphere(position, radius, layerMask);
			int count = System.Math.Min(found.Length, results.Length);
			System.Array.Copy(found, results, count);
			return count;
		}

		static float Axis(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}

		/// <summary>Plain projection: the ray leaves the camera 100 pixels a unit off the screen's centre, along its forward.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = transform.position + transform.right * ((position.x - Screen.width / 2f) / 100f)
				+ transform.up * ((position.y - Screen.height / 2f) / 100f);
			return new Ray(origin, transform.forward);
		}
	}
}
