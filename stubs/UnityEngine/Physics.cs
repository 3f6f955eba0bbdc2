// Stand-in for the Unity engine: just enough physics for the hopping. A Rigidbody integrates gravity and
// forces; box overlaps between a Rigidbody's collider and trigger colliders send OnTriggerEnter/Exit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		[NonSerialized] internal Vector3 force;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f / mass; break;
				case ForceMode.Acceleration: force += f; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				default: velocity += f; break;
			}
			Freeze();
		}
		internal void Freeze()
		{
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) { velocity.x = 0f; force.x = 0f; }
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) { velocity.y = 0f; force.y = 0f; }
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) { velocity.z = 0f; force.z = 0f; }
		}
		internal void Integrate(float dt)
		{
			if (isKinematic) { force = Vector3.zero; return; }
			if (useGravity) velocity += Physics.gravity * dt;
			velocity += force * dt;
			force = Vector3.zero;
			Freeze();
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger, enabled = true;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		public Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				var size = Vector3.Scale(Size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				// The box uses the collider's Size times the absolute lossy scale and ignores
				// rotation, unlike Unity, whose bounds enclose the rotated collider.
				return new Bounds(transform.TransformPoint(Center), size);
			}
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		internal override Vector3 Size { get { return size; } }
		internal override Vector3 Center { get { return center; } }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal override Vector3 Size { get { return Vector3.one * radius * 2f; } }
		internal override Vector3 Center { get { return center; } }
	}
	/// <summary>
	/// This stub treats the capsule as a sphere of the given radius, with no height or direction as
	/// in Unity.
	/// </summary>
	public class CapsuleCollider : SphereCollider { }
	/// <summary>
	/// This stub gives a mesh collider a unit box at the object's origin instead of the mesh's
	/// shape.
	/// </summary>
	public class MeshCollider : Collider { }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 min { get { return center - size / 2f; } }
		public Vector3 max { get { return center + size / 2f; } }
		public bool Intersects(Bounds b)
		{
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static int Slice(float z) { return (int)Math.Floor(z / 4f); }
		static bool Live(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>
		/// Only trigger pairs are found here, and solid colliders never block each other or send
		/// collision messages as they do in Unity.
		/// </summary>
		internal static void Simulate(float dt)
		{
			var all = Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
			foreach (var rb in all.OfType<Rigidbody>().ToList()) if (!rb.destroyed) rb.Integrate(dt);
			// each live collider's box and body once; the triggers by 4-unit slices along z, so a body meets only those near it
			var boxes = all.OfType<Collider>().Where(Live).Select(c => (c, bounds: c.bounds, rb: c.attachedRigidbody)).ToList();
			var slices = new Dictionary<int, List<(Collider c, Bounds bounds, Rigidbody rb)>>();
			foreach (var t in boxes.Where(t => t.c.isTrigger))
				for (int k = Slice(t.bounds.min.z); k <= Slice(t.bounds.max.z); k++)
				{
					if (!slices.TryGetValue(k, out var list)) slices[k] = list = new List<(Collider, Bounds, Rigidbody)>();
					list.Add(t);
				}
			var now = new HashSet<(Collider, Collider)>();
			foreach (var body in boxes)
			{
				if (body.rb is null || !body.rb.detectCollisions) continue;
				for (int k = Slice(body.bounds.min.z); k <= Slice(body.bounds.max.z); k++)
					if (slices.TryGetValue(k, out var list))
						foreach (var t in list)
							if (!ReferenceEquals(t.c, body.c) && !ReferenceEquals(t.rb, body.rb) && body.bounds.Intersects(t.bounds)) now.Add((body.c, t.c));
			}
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Send(pair, "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				if (Live(pair.Item1) && Live(pair.Item2)) Send(pair, "OnTriggerExit");
			touching = now;
		}
		static void Send((Collider body, Collider trigger) p, string message)
		{
			if (!Live(p.body) || !Live(p.trigger)) return;
			// This stub skips disabled MonoBehaviours, while Unity sends trigger messages to
			// disabled ones too.
			foreach (var mb in p.body.gameObject.GetComponents<MonoBehaviour>()) if (mb.enabled) Engine.Call(mb, message, p.trigger);
			if (!Live(p.body) || !Live(p.trigger)) return;
			foreach (var mb in p.trigger.gameObject.GetComponents<MonoBehaviour>()) if (mb.enabled) Engine.Call(mb, message, p.body);
		}
	}
}
