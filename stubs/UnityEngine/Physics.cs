// Stand-in for UnityEngine's physics (3D and 2D): colliders and bodies hold their values; there is
// no simulation, so nothing collides, rays hit nothing and bodies do not move. A
// CharacterController moves by what it is told, in a world with nothing to collide with.
using System;

namespace UnityEngine
{
	[Flags] public enum CollisionFlags { None = 0, Below = 4 }
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
	}

	public class Collider2D : Behaviour { }
	public class CapsuleCollider2D : Collider2D { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool simulated = true;
		public float gravityScale = 1f;
		public float mass = 1f;
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider { get; }
		public Transform transform { get { return null != (object)collider ? collider.transform : null; } }
	}

	public class Collision
	{
		public GameObject gameObject { get; }
	}
	public class Collision2D
	{
		public GameObject gameObject { get; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = -5)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}
}
