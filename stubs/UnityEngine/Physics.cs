// Stand-in for Unity's physics (UnityEngine): sphere colliders, the terrain as a ground plane, a falling
// Rigidbody, layers that ignore each other, and the trigger and collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	/// <summary>The ground: a plane at its object's height.</summary>
	public class TerrainCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) { return System.Array.IndexOf(Engine.Layers, layerName); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			var key = (System.Math.Min(layer1, layer2), System.Math.Max(layer1, layer2));
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}

		internal static void Step()
		{
			var colliders = Engine.FindAll<Collider>();
			var ground = colliders.OfType<TerrainCollider>().FirstOrDefault();
			foreach (var body in colliders.OfType<SphereCollider>())
			{
				var rb = body.GetComponent<Rigidbody>();
				if (rb == null) continue;
				// Gravity here moves only objects that have both a SphereCollider and a Rigidbody,
				// and it has no useGravity or isKinematic check, which Unity's Rigidbody has.
				rb.velocity += gravity * Time.deltaTime;
				var p = body.transform.position + rb.velocity * Time.deltaTime;
				if (ground != null && p.y - body.radius < ground.transform.position.y)
				{
					p.y = ground.transform.position.y + body.radius;
					rb.velocity = Vector3.zero;
				}
				body.transform.position = p;
			}
			var now = new HashSet<(Collider, Collider)>();
			var started = new List<(Collider, Collider)>();
			var at = colliders.Select(c => c.transform.position).ToArray();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					int la = a.gameObject.layer, lb = b.gameObject.layer;
					if (a.gameObject == b.gameObject || ignored.Contains((System.Math.Min(la, lb), System.Math.Max(la, lb)))) continue;
					if (!Touch(a, at[i], b, at[j])) continue;
					var pair = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
					now.Add(pair);
					if (!touching.Contains(pair)) started.Add(pair);
				}
			touching = now;
			// Only enter messages are sent, and they go to any touching pair even when neither
			// side has a Rigidbody; Unity also sends Stay and Exit messages and needs a Rigidbody
			// on one side.
			foreach (var (a, b) in started)
			{
				if (a.destroyed || b.destroyed) continue;
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
				else
				{
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
		}

		static bool Touch(Collider a, Vector3 pa, Collider b, Vector3 pb)
		{
			if (a is TerrainCollider) return b is SphereCollider s && pb.y - s.radius <= pa.y;
			if (b is TerrainCollider) return Touch(b, pb, a, pa);
			float r = ((SphereCollider)a).radius + ((SphereCollider)b).radius;
			Vector3 d = pa - pb;
			return d.x * d.x + d.y * d.y + d.z * d.z <= r * r;
		}
	}
}
