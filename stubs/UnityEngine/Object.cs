// Stand-in for the Unity engine, not the engine: written from what src/ and the example call.
// The scene is a plain list of objects; a transform's parent serves SendMessageUpwards only.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		// Unity's objects read as true while they are there.
		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null); }

		public static void Destroy(Object obj) {
			Escena.objetos.Remove(obj as GameObject);
		}
	}

	public static class Escena {
		public static readonly List<GameObject> objetos = new List<GameObject>();

		public static void Limpiar() {
			objetos.Clear();
			Physics2D.contactos.Clear();
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		readonly List<Component> componentes = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Escena.objetos.Add(this);
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T componente = new T { gameObject = this };
			componentes.Add(componente);
			return componente;
		}

		public T GetComponent<T>() { return componentes.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return componentes.OfType<T>().ToArray(); }

		public static GameObject Find(string name) { return Escena.objetos.Find(g => g.name == name); }

		// Calls the method of that name on each MonoBehaviour, private ones too, as Unity does.
		public void SendMessage(string metodo, object valor = null) {
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>()) {
				MethodInfo m = script.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null)
					m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { valor });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

		public void SendMessageUpwards(string metodo, object valor) {
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.SendMessage(metodo, valor);
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		// In the object's own space: a turn of 180 about y flips x.
		public void Translate(Vector3 v) { position = position + rotation * v; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	}
}
