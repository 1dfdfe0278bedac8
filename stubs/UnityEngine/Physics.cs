// Stand-in for the game engine (UnityEngine): physics without collision solving. Rigidbodies
// integrate forces, gravity and drag; contacts are declared by the host (EngineHost.Touch); rays
// and overlaps find colliders as boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal sealed class Contact
		{
			internal Collider a, b;
			internal float? speed;     // a collision's relative speed; none for a trigger
			internal bool begun;
		}
		internal static readonly List<Contact> contacts = new List<Contact>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}

		// The nearest collider on the mask's layers that the ray enters within distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Colliders())
				if ((layerMask >> c.gameObject.layer & 1) != 0 && c.Enter(ray) is float d && d <= distance && d < hitInfo.distance)
					hitInfo.distance = d;
			return hitInfo.distance <= distance;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Array.FindAll(Colliders(), c => (c.Nearest(position) - position).sqrMagnitude <= radius * radius);
		}

		static Collider[] Colliders() { return (Collider[])Object.FindObjectsOfType(typeof(Collider)); }
		public static void IgnoreCollision(Collider collider1, Collider collider2) { }

		// After a fixed step's FixedUpdate: every body moves, then the contacts report.
		internal static void Step(float dt)
		{
			var moves = new List<(Rigidbody rb, int depth, Vector3 p, Quaternion r)>();
			foreach (var go in World.objects)
				if (go.active && !go.prefab)
					foreach (var c in go.components)
						if (c is Rigidbody rb && !rb.destroyed)
						{
							var m = rb.Integrate(dt);
							if (m.HasValue) moves.Add((rb, Depth(rb.transform), m.Value.p, m.Value.r));
						}
			// Parents first, so each body ends where its own motion puts it.
			moves.Sort((x, y) => x.depth.CompareTo(y.depth));
			foreach (var m in moves)
			{
				m.rb.transform.position = m.p;
				m.rb.transform.rotation = m.r;
			}
			Report();
		}

		static int Depth(Transform t)
		{
			int d = 0;
			for (var p = t.parent; p != null; p = p.parent) d++;
			return d;
		}

		// Enter once for a new contact, then Stay each step, to the scripts of both sides.
		static void Report()
		{
			contacts.RemoveAll(k => Object.Dead(k.a) || Object.Dead(k.b));
			foreach (var k in contacts.ToArray())
			{
				string phase = k.begun ? "Stay" : "Enter";
				k.begun = true;
				if (k.speed.HasValue)
				{
					Vector3 dir = k.a.transform.position - k.b.transform.position;
					dir = dir.sqrMagnitude > 0 ? dir.normalized : Vector3.up;
					Vector3 point = (k.a.transform.position + k.b.transform.position) * 0.5f;
					Tell(k.a.gameObject, "OnCollision" + phase, new Collision(k.b, dir * k.speed.Value, point));
					Tell(k.b.gameObject, "OnCollision" + phase, new Collision(k.a, -dir * k.speed.Value, point));
				}
				else
				{
					Tell(k.a.gameObject, "OnTrigger" + phase, k.b);
					Tell(k.b.gameObject, "OnTrigger" + phase, k.a);
				}
			}
		}

		static void Tell(GameObject go, string name, object arg)
		{
			if (go.destroyed || !go.active) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) World.Call(mb, name, arg);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;     // radians per second
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		Vector3 addVelocity, addAngular;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			addVelocity += Change(force, mode);
		}

		// Its force only: no turn from the offset.
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			addAngular += Change(transform.TransformDirection(torque), mode);
		}

		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

		Vector3 Change(Vector3 f, ForceMode mode)
		{
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: return f * (dt / mass);
				case ForceMode.Acceleration: return f * dt;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}

		// The new world pose after one step, or none when kinematic.
		internal (Vector3 p, Quaternion r)? Integrate(float dt)
		{
			Vector3 dv = addVelocity, dw = addAngular;
			addVelocity = addAngular = Vector3.zero;
			if (isKinematic) return null;
			velocity += dv;
			velocity += Physics.gravity * dt;
			velocity *= Math.Max(0f, 1f - drag * dt);
			angularVelocity += dw;
			angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
			Vector3 p = transform.position + velocity * dt;
			Quaternion r = transform.rotation;
			float w = angularVelocity.magnitude;
			if (w > 0) r = Quaternion.AngleAxis(w * dt * 57.29578f, angularVelocity / w) * r;
			return (p, r);
		}
	}

	// A box of its object's scale around its position, turned with it: in local space the cube
	// from -0.5 to 0.5.
	public class Collider : Component
	{
		// How far along the ray it enters the box; none for a miss or a start inside.
		internal float? Enter(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Slab(o.x, d.x, ref near, ref far);
			Slab(o.y, d.y, ref near, ref far);
			Slab(o.z, d.z, ref near, ref far);
			return near >= 0 && near <= far ? near : (float?)null;
		}

		static void Slab(float o, float d, ref float near, ref float far)
		{
			if (d == 0)
			{
				if (Math.Abs(o) > 0.5f) near = float.PositiveInfinity;
				return;
			}
			float a = (-0.5f - o) / d, b = (0.5f - o) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
		}

		// The box's point nearest p.
		internal Vector3 Nearest(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			return transform.TransformPoint(new Vector3(Mathf.Clamp(l.x, -0.5f, 0.5f), Mathf.Clamp(l.y, -0.5f, 0.5f), Mathf.Clamp(l.z, -0.5f, 0.5f)));
		}
	}

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion) { transform.position += motion; }
		public bool SimpleMove(Vector3 speed)
		{
			transform.position += speed * Time.deltaTime;
			return false;
		}
	}

	public class Collision
	{
		internal Collision(Collider other, Vector3 relativeVelocity, Vector3 point)
		{
			collider = other;
			this.relativeVelocity = relativeVelocity;
			contacts = new[] { new ContactPoint { point = point } };
		}

		public Vector3 relativeVelocity;
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public class ConfigurableJoint : Component
	{
		public JointDrive slerpDrive, angularXDrive, angularYZDrive;
		public Quaternion targetRotation = Quaternion.identity;
	}

	public struct JointDrive
	{
		public float positionSpring, positionDamper;
	}
}
