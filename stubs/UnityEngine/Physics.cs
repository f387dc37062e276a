// Stand-in for the Unity engine: plain physics with axis-aligned boxes. Bodies fall and land on
// solid colliders, trigger contacts reach the scripts, and clicks find the object under them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;

		// A force over one fixed step on a unit mass.
		public void AddForce(Vector2 force) { velocity = velocity + force * Engine.FixedStep; }
	}

	// A box of the given size centred on its object; turning and scale leave it as it is.
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
		public Bounds bounds { get { return new Bounds(transform.position, size); } }

		internal float Gap(Vector2 point, int axis) {
			Vector3 centre = transform.position;
			return axis == 0 ? Math.Abs(point.x - centre.x) - size.x / 2 : Math.Abs(point.y - centre.y) - size.y / 2;
		}

		internal bool Overlaps(Collider2D other) {
			Vector2 centre = other.transform.position;
			return Gap(centre, 0) < other.size.x / 2 && Gap(centre, 1) < other.size.y / 2;
		}
	}

	// The 3D box that a click or a touch finds.
	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// Hits the object in sight whose box covers the ray's point, the one nearest the camera first.
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			BoxCollider best = null;
			foreach (BoxCollider box in Engine.All<BoxCollider>().Where(b => Engine.Seen(b.gameObject))) {
				Vector3 p = box.transform.position;
				bool covers = Math.Abs(ray.origin.x - p.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - p.y) <= box.size.y / 2;
				if (covers && (best == null || p.z < best.transform.position.z)) best = box;
			}
			hit = new RaycastHit { transform = best == null ? null : best.transform };
			return best != null;
		}
	}

	public static class Physics2D
	{
		const float gravity = 9.81f;
		internal static readonly HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
			return Engine.All<Collider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0
				&& Math.Pow(Math.Max(c.Gap(point, 0), 0), 2) + Math.Pow(Math.Max(c.Gap(point, 1), 0), 2) <= radius * radius);
		}

		// One fixed step: gravity and motion, landing on the top of a solid collider, then the
		// contacts that began, each sent once to the scripts on both objects.
		internal static void Simulate(float dt) {
			List<Collider2D> colliders = Engine.All<Collider2D>();
			foreach (Rigidbody2D body in Engine.All<Rigidbody2D>()) {
				body.velocity.y -= gravity * body.gravityScale * dt;
				Vector3 from = body.transform.position, to = from + (Vector3)(body.velocity * dt);
				Collider2D own = body.collider2D;
				if (own != null && !own.isTrigger && body.velocity.y < 0) {
					float half = own.size.y / 2;
					foreach (Collider2D ground in colliders.Where(c => c != own && !c.isTrigger)) {
						float top = ground.transform.position.y + ground.size.y / 2;
						if (from.y - half >= top - 0.001f && to.y - half < top && ground.Gap(to, 0) < own.size.x / 2) {
							to.y = top + half;
							body.velocity.y = 0;
						}
					}
				}
				body.transform.position = to;
			}
			List<Tuple<Collider2D, Collider2D>> began = new List<Tuple<Collider2D, Collider2D>>();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(colliders[i], colliders[j]);
					if ((pair.Item1.isTrigger || pair.Item2.isTrigger) && pair.Item1.Overlaps(pair.Item2) && now.Add(pair) && !touching.Contains(pair)) began.Add(pair);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach (Tuple<Collider2D, Collider2D> pair in began) {
				pair.Item1.gameObject.SendMessage("OnTriggerEnter2D", pair.Item2);
				pair.Item2.gameObject.SendMessage("OnTriggerEnter2D", pair.Item1);
			}
		}
	}
}
