// Stand-in for the game engine, not a rebuild: a plain orthographic camera (one screen pixel is one world
// unit, looking along +z) and ray hits on boxes of each collider's object scale. It sends no events itself.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		public float farClipPlane = 1000f;

		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));

		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collider2D : Component
	{
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { collider = Nearest<Collider>(ray, distance) };
			return hit.collider != null;
		}

		// The nearest enabled collider of an active object whose box the ray (along +z) passes through.
		internal static T Nearest<T>(Ray ray, float distance) where T : Component
		{
			T nearest = null;
			foreach (var c in EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()))
			{
				Vector3 p = c.transform.position, half = c.transform.localScale * 0.5f;
				if (!c.enabled || Math.Abs(ray.origin.x - p.x) > half.x || Math.Abs(ray.origin.y - p.y) > half.y || p.z + half.z < ray.origin.z)
					continue;
				float along = Math.Max(0, p.z - half.z - ray.origin.z);
				if (along <= distance)
				{
					nearest = c;
					distance = along;
				}
			}
			return nearest;
		}
	}

	public static class Physics2D
	{
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance) =>
			new RaycastHit2D { collider = Physics.Nearest<Collider2D>(ray, distance) };
	}
}
