// Stand-in of the Unity engine: colliders, rays and Physics.Raycast against the bounds of active colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 m_center, m_extents;

		public Bounds(Vector3 center, Vector3 size) { m_center = center; m_extents = size * 0.5f; }

		public Vector3 center { get { return m_center; } set { m_center = value; } }
		public Vector3 size { get { return m_extents * 2f; } set { m_extents = value * 0.5f; } }
		public Vector3 extents { get { return m_extents; } set { m_extents = value; } }
		public Vector3 min { get { return m_center - m_extents; } }
		public Vector3 max { get { return m_center + m_extents; } }

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}
		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = Vector3.Min(min, point), hi = Vector3.Max(max, point);
			m_center = (lo + hi) * 0.5f;
			m_extents = (hi - lo) * 0.5f;
		}
	}

	public struct Ray
	{
		Vector3 m_origin, m_direction;

		public Ray(Vector3 origin, Vector3 direction) { m_origin = origin; m_direction = direction.normalized; }

		public Vector3 origin { get { return m_origin; } set { m_origin = value; } }
		public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return m_origin + m_direction * distance; }
	}

	public struct RaycastHit
	{
		internal Collider m_collider;

		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get { return m_collider; } }
		public Transform transform { get { return m_collider != null ? m_collider.transform : null; } }
	}

	public class Collider : Component
	{
		bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger { get; set; }

		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }

		// The world box around the collider's shape, placed by its transform.
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBounds();
				Vector3 lo = local.min, hi = local.max;
				Bounds world = new Bounds(transform.TransformPoint(lo), Vector3.zero);
				for (int i = 1; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
				return world;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override Bounds LocalBounds() { return new Bounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;

		internal override Bounds LocalBounds() { return new Bounds(center, Vector3.one * radius * 2f); }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public int value { get; set; }

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.value = intVal; return m; }

		// The project's own layers are not to be had here: a new name gets the next free layer from 8 on.
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i >= 0 && layerName.Length > 0) return i;
			if (names.Count >= 32) return -1;
			// Unity gives -1 for a name that is not defined in the project instead of adding a
			// layer for it.
			names.Add(layerName);
			return names.Count - 1;
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
	}

	public class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit hit; return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit hit; return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit hit; return Raycast(origin, direction, out hit, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray) { RaycastHit hit; return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }

		// The nearest enabled collider of an active object in the layer mask whose bounds the ray meets.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			bool found = false;
			float best = maxDistance;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float distance;
				Vector3 normal;
				// The test is made against each collider's world bounding box, so a sphere or a
				// rotated box is also hit in the corners of that box, and the normal is always a
				// face of the box; Unity tests the collider's real shape.
				if (!Hit(c.bounds, origin, dir, out distance, out normal) || distance > best) continue;
				best = distance;
				found = true;
				hitInfo.m_collider = c;
				hitInfo.distance = distance;
				hitInfo.point = origin + dir * distance;
				hitInfo.normal = normal;
			}
			return found;
		}

		// Slab test of a ray against a box; a ray starting inside hits at distance 0.
		static bool Hit(Bounds b, Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			normal = Vector3.zero;
			distance = 0f;
			Vector3 lo = b.min, hi = b.max;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Mathf.Abs(dir[axis]) < 1E-8f)
				{
					if (origin[axis] < lo[axis] || origin[axis] > hi[axis]) return false;
					continue;
				}
				float t1 = (lo[axis] - origin[axis]) / dir[axis];
				float t2 = (hi[axis] - origin[axis]) / dir[axis];
				float sign = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sign = 1f; }
				if (t1 > near)
				{
					near = t1;
					normal = Vector3.zero;
					normal[axis] = sign;
				}
				if (t2 < far) far = t2;
				if (near > far || far < 0f) return false;
			}
			// A ray that starts inside a box hits it here at distance 0, while Unity reports no
			// hit for a collider that contains the ray's origin.
			distance = near > 0f ? near : 0f;
			return true;
		}
	}
}
