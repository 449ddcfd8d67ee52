// Stand-in for Unity's physics, plain: a Rigidbody moves its object by its velocity each frame, and
// colliders touch when their bounding spheres, scaled, overlap in world space. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Moves only by its velocity, with no gravity, drag or collision response, whereas Unity's
	/// Rigidbody falls under gravity by default and is pushed apart from the colliders it hits.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic;

		// Unity's default force mode: a continuous force over this frame.
		public void AddForce(Vector3 force) => velocity += force * (Time.deltaTime / mass);
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal virtual float Reach(Vector3 scale) => 0.5f * Max(scale);
		internal static float Max(Vector3 s) => Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override float Reach(Vector3 scale) => 0.5f * Vector3.Scale(size, scale).magnitude;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Reach(Vector3 scale) => radius * Max(scale);
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		internal override float Reach(Vector3 scale) => Math.Max(radius, height / 2f) * Max(scale);
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Physics() { World.OnReset += () => touching.Clear(); }

		static bool Alive(Collider c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && !c.gameObject.isAsset && !World.Dying(c.gameObject);

		internal static void Step()
		{
			foreach (var body in World.Live().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic))
				if (body.gameObject.activeInHierarchy && body.velocity != Vector3.zero) body.transform.position += body.velocity * Time.deltaTime;

			var all = World.Live().SelectMany(g => g.components.OfType<Collider>()).Where(Alive).ToList();
			var spheres = all.Select(c => (c, at: c.transform.position + c.transform.rotation * Vector3.Scale(c.center, c.transform.lossyScale), r: c.Reach(c.transform.lossyScale), body: c.attachedRigidbody != null)).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < spheres.Count; i++)
				for (int j = i + 1; j < spheres.Count; j++)
				{
					var (a, pa, ra, bodyA) = spheres[i];
					var (b, pb, rb, bodyB) = spheres[j];
					if (!bodyA && !bodyB) continue;
					if (a.gameObject == b.gameObject || Related(a.transform, b.transform)) continue;
					if ((pa - pb).magnitude <= ra + rb) now.Add((a, b));
				}
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
				if (Alive(p.Item1) && Alive(p.Item2)) Tell(p, p.Item1.isTrigger || p.Item2.isTrigger ? "OnTriggerExit" : "OnCollisionExit");
			foreach (var p in now)
			{
				if (!Alive(p.Item1) || !Alive(p.Item2)) continue;
				bool trigger = p.Item1.isTrigger || p.Item2.isTrigger;
				// Triggers get Enter and Exit only; Unity also sends OnTriggerStay each physics
				// step while they overlap.
				if (!touching.Contains(p)) Tell(p, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
				else if (!trigger) Tell(p, "OnCollisionStay");
			}
			touching = now;
		}

		static bool Related(Transform a, Transform b)
		{
			for (var t = a.parent; t != null; t = t.parent) if (t == b) return true;
			for (var t = b.parent; t != null; t = t.parent) if (t == a) return true;
			return false;
		}

		static void Tell((Collider a, Collider b) p, string message)
		{
			bool trigger = message.StartsWith("OnTrigger");
			object toA = trigger ? p.b : new Collision { collider = p.b };
			object toB = trigger ? p.a : new Collision { collider = p.a };
			SendTo(p.a, message, toA);
			SendTo(p.b, message, toB);
		}

		static void SendTo(Collider c, string message, object arg)
		{
			if (!Alive(c)) return;
			World.Send(c.gameObject, message, arg);
			var body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject) World.Send(body.gameObject, message, arg);
		}
	}
}
