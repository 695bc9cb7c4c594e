// Stand-in for the Unity engine: an orthographic camera and a plain 2D physics of boxes that move
// by their velocity and report when they start to overlap. Unity itself does not run here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
	}

	public class Collision2D
	{
	}

	public class BoxCollider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		internal bool Contains(Vector2 p) => System.Math.Abs(p.x - transform.position.x) <= size.x / 2 && System.Math.Abs(p.y - transform.position.y) <= size.y / 2;

		internal bool Overlaps(BoxCollider2D o) => System.Math.Abs(o.transform.position.x - transform.position.x) < (size.x + o.size.x) / 2 && System.Math.Abs(o.transform.position.y - transform.position.y) < (size.y + o.size.y) / 2;

		/// <summary>
		/// A collider is in the world while its object is active and its body, if any, simulated.
		/// </summary>
		internal bool InWorld => gameObject.activeInHierarchy && (GetComponent<Rigidbody2D>()?.simulated ?? true);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool simulated = true;

		public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
	}

	public struct RaycastHit2D
	{
		public BoxCollider2D collider;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		/// <summary>
		/// The first collider in the scene's order under the origin: rays here run straight into
		/// the screen, so only the point counts.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => new RaycastHit2D
		{
			collider = Colliders().FirstOrDefault(c => c.Contains(origin))
		};

		static List<BoxCollider2D> Colliders() => Engine.objects.Select(o => o.GetComponent<BoxCollider2D>()).Where(c => c != null && c.InWorld).ToList();

		/// <summary>
		/// Moves the simulated bodies, then sends OnCollisionEnter2D to both objects of each pair
		/// of solid colliders that has just started to overlap.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
			{
				Rigidbody2D rb = o.GetComponent<Rigidbody2D>();
				if (rb != null && rb.simulated)
					rb.MovePosition(new Vector2(o.transform.position.x + rb.velocity.x * dt, o.transform.position.y + rb.velocity.y * dt));
			}
			List<BoxCollider2D> solid = Colliders().Where(c => !c.isTrigger).ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < solid.Count; i++)
				for (int j = i + 1; j < solid.Count; j++)
					if (solid[i].Overlaps(solid[j]) && now.Add((solid[i], solid[j])) && !touching.Contains((solid[i], solid[j])))
						foreach (BoxCollider2D c in new[] { solid[i], solid[j] })
							foreach (MonoBehaviour b in c.gameObject.GetComponents<MonoBehaviour>())
								if (b.enabled)
									Engine.Send(b, "OnCollisionEnter2D", new Collision2D());
			touching = now;
		}
	}
}
