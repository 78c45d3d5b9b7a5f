// Stand-in for the Unity engine's built-in components (Rigidbody, ConstantForce, colliders, Animator,
// Camera) and UI Text. Not Unity's code: no physics, animation or rendering, only the state that the
// game's scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
	}

	public class ConstantForce : Behaviour
	{
	}

	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 center { get; }

		public Vector3 size { get; }

		internal bool Overlaps(Bounds other)
		{
			Vector3 gap = this.center - other.center;
			Vector3 reach = (this.size + other.size) * 0.5f;
			return System.Math.Abs(gap.x) <= reach.x && System.Math.Abs(gap.y) <= reach.y && System.Math.Abs(gap.z) <= reach.z;
		}
	}

	public abstract class Collider : Component
	{
		public abstract Bounds bounds { get; }
	}

	// Its bounds reach the radius around its object on each axis.
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get { return new Bounds(this.transform.position, new Vector3(2 * this.radius, 2 * this.radius, 2 * this.radius)); }
		}
	}

	public class Animator : Behaviour
	{
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public float speed = 1f;

		public void SetBool(string name, bool value)
		{
			this.bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			this.bools.TryGetValue(name, out value);
			return value;
		}
	}

	// A screen point is taken as a point in the camera's own frame, one unit a pixel.
	public class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return this.transform.position + this.transform.rotation.Rotate(position);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.EventSystems
{
	// BirdFlying names this namespace and uses nothing in it.
	internal static class Unused
	{
	}
}
