// Stand-in for the Unity engine, not the engine: input, time, levels, log and animator values,
// kept to what src/ and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum KeyCode { O, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, LeftArrow, RightArrow }

	// Keys (by KeyCode name) and buttons are names held for one frame.
	public static class Input {
		static HashSet<string> ahora = new HashSet<string>(), antes = new HashSet<string>();

		public static void Sostener(IEnumerable<string> nombres) {
			antes = ahora;
			ahora = new HashSet<string>(nombres);
		}

		public static bool anyKeyDown { get { return ahora.Any(n => !antes.Contains(n)); } }

		public static float GetAxis(string eje) {
			return eje == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0) : 0;
		}

		public static bool GetButton(string nombre) { return ahora.Contains(nombre); }

		public static bool GetButtonDown(string nombre) { return ahora.Contains(nombre) && !antes.Contains(nombre); }

		public static bool GetButtonUp(string nombre) { return antes.Contains(nombre) && !ahora.Contains(nombre); }

		public static bool GetKey(KeyCode tecla) { return GetButton(tecla.ToString()); }

		public static bool GetKeyDown(KeyCode tecla) { return GetButtonDown(tecla.ToString()); }
	}

	public static class Time {
		// The fixed step, as FixedUpdate sees it.
		public static float deltaTime { get { return 0.02f; } }
	}

	// LoadLevel asks for a level; the host builds it after the frame.
	public static class Application {
		public static int loadedLevel;
		public static bool pedido;

		public static void LoadLevel(int nivel) {
			loadedLevel = nivel;
			pedido = true;
		}
	}

	public static class Debug {
		public static void Log(object mensaje) { Console.WriteLine(mensaje); }
	}

	// Keeps the values set so they can be read back; a trigger reads as a bool set true.
	public class Animator : Component {
		public readonly SortedDictionary<string, object> valores = new SortedDictionary<string, object>();

		public void SetBool(string nombre, bool valor) { valores[nombre] = valor; }

		public void SetFloat(string nombre, float valor) { valores[nombre] = valor; }

		public void SetTrigger(string nombre) { valores[nombre] = true; }

		public bool GetBool(string nombre) { return valores.TryGetValue(nombre, out object v) && v is bool b && b; }

		public float GetFloat(string nombre) { return valores.TryGetValue(nombre, out object v) && v is float f ? f : 0; }
	}
}
