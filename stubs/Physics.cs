// Stand-in of the Unity engine: box colliders, queries and movers; no physics solver.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		internal static IEnumerable<Collider> Colliders()
		{
			return Host.Active().OfType<Collider>();
		}

		// The nearest collider in the mask that the segment enters; one holding start is not hit
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach(Collider c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Distance(start) > 0))
			{
				float enter = 0, exit = 1;
				for(int i = 0; i < 3; i++)
				{
					float d = end[i] - start[i], t1 = (c.min[i] - start[i]) / d, t2 = (c.max[i] - start[i]) / d;
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				if(enter <= exit && enter < nearest)
				{
					nearest = enter;
					hitInfo.collider = c;
					hitInfo.point = start + (end - start) * enter;
				}
			}
			return hitInfo.collider;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => c.Distance(position) <= radius).ToArray();
		}
	}

	// A box centred on its object, sized by its localScale
	public class Collider : Component
	{
		public bool isTrigger;

		internal Vector3 min { get { return transform.position - transform.localScale * 0.5f; } }
		internal Vector3 max { get { return transform.position + transform.localScale * 0.5f; } }

		// From a point to the box; 0 inside
		internal float Distance(Vector3 p)
		{
			float sum = 0;
			for(int i = 0; i < 3; i++)
			{
				float gap = System.Math.Max(System.Math.Max(min[i] - p[i], p[i] - max[i]), 0);
				sum += gap * gap;
			}
			return (float)System.Math.Sqrt(sum);
		}

		internal bool Overlaps(Collider other)
		{
			for(int i = 0; i < 3; i++)
				if(min[i] > other.max[i] || other.min[i] > max[i])
					return false;
			return true;
		}
	}

	// Moves its object; the ground is the plane y = 0
	public class CharacterController : Collider
	{
		public bool isGrounded;

		public void Move(Vector3 motion)
		{
			// The motion passes through every collider here, where Unity's
			// CharacterController.Move stops at them.
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			transform.position = isGrounded ? new Vector3(p.x, 0, p.z) : p;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 position { get { return transform.position; } }
		public Quaternion rotation { get { return transform.rotation; } }

		public void MovePosition(Vector3 position)
		{
			// The transform moves at once here, where Unity's MovePosition takes effect in the
			// next physics step.
			transform.position = position;
		}

		public void MoveRotation(Quaternion rotation)
		{
			transform.rotation = rotation;
		}
	}

	public struct JointLimits
	{
		public float min, max;
	}

	/// <summary>
	/// The joint only holds its settings: nothing here joins or limits the bodies, unlike Unity's
	/// hinge.
	/// </summary>
	public class HingeJoint : Component
	{
		public float breakForce;
		public JointLimits limits;
		public bool useLimits;
		public Rigidbody connectedBody;
	}

	// Goes straight toward the last destination at its speed
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		void Update()
		{
			if(destination == null)
				return;
			Vector3 way = destination.Value - transform.position;
			float step = speed * Time.deltaTime, left = way.magnitude;
			transform.position = left <= step ? destination.Value : transform.position + way * (step / left);
		}
	}
}
