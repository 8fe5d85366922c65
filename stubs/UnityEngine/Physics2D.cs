// Stand-in for the Unity engine, not the engine: 2D physics kept to what src/ and the example need.
// A collider is a box of a size centred on its transform; bodies fall and stop on solid boxes, and
// triggers send OnTriggerEnter2D, OnTriggerStay2D and OnTriggerExit2D to both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;

		// Mass 1, applied over one fixed step.
		public void AddForce(Vector2 fuerza) { velocity = velocity + fuerza * Time.deltaTime; }
	}

	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;
		public bool enabled = true;

		public bool Toca(float x0, float y0, float x1, float y1) {
			Vector3 p = transform.position;
			return p.x - size.x / 2 < x1 && x0 < p.x + size.x / 2 && p.y - size.y / 2 < y1 && y0 < p.y + size.y / 2;
		}

		public bool Toca(Collider2D otro) {
			Vector3 p = otro.transform.position;
			return Toca(p.x - otro.size.x / 2, p.y - otro.size.y / 2, p.x + otro.size.x / 2, p.y + otro.size.y / 2);
		}
	}

	public class PolygonCollider2D : Collider2D {
	}

	public class EdgeCollider2D : Collider2D {
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }

		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics2D {
		internal static HashSet<(Collider2D, Collider2D)> contactos = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() {
			return Escena.objetos.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
		}

		// Triggers count too.
		public static Collider2D OverlapArea(Vector2 a, Vector2 b, int layerMask) {
			return Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0
				&& c.Toca(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Max(a.x, b.x), Math.Max(a.y, b.y)));
		}

		public static void Simulate(float paso) {
			List<Collider2D> colliders = Colliders();
			foreach (Rigidbody2D cuerpo in Escena.objetos.SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList()) {
				cuerpo.velocity = cuerpo.velocity + new Vector2(0, -9.81f * cuerpo.gravityScale * paso);
				Transform t = cuerpo.transform;
				t.position = t.position + cuerpo.velocity * paso;
				foreach (Collider2D propio in colliders.Where(c => c.gameObject == cuerpo.gameObject && !c.isTrigger))
					foreach (Collider2D otro in colliders.Where(c => c.gameObject != cuerpo.gameObject && !c.isTrigger && propio.Toca(c))) {
						float borde = cuerpo.velocity.y <= 0 ? otro.transform.position.y + otro.size.y / 2 + propio.size.y / 2
							: otro.transform.position.y - otro.size.y / 2 - propio.size.y / 2;
						t.position = new Vector3(t.position.x, borde, t.position.z);
						cuerpo.velocity.y = 0;
					}
			}

			// As in Unity, a pair needs a trigger and a body on one side at least.
			HashSet<(Collider2D, Collider2D)> ahora = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && (a.rigidbody2D || b.rigidbody2D) && a.Toca(b))
						ahora.Add((a, b));
				}
			foreach ((Collider2D, Collider2D) par in ahora)
				Avisar(par, contactos.Contains(par) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach ((Collider2D, Collider2D) par in contactos.Where(p => !ahora.Contains(p)).ToList())
				Avisar(par, "OnTriggerExit2D");
			contactos = ahora;
		}

		static void Avisar((Collider2D, Collider2D) par, string metodo) {
			par.Item1.gameObject.SendMessage(metodo, par.Item2);
			par.Item2.gameObject.SendMessage(metodo, par.Item1);
		}
	}
}
