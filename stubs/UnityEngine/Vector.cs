// Stand-in for the Unity engine, not the engine: the vectors and rotation that src/ and the example use.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

		public static Vector2 operator *(Vector2 a, float k) { return new Vector2(a.x * k, a.y * k); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	// Kept as Euler angles in degrees; the default is no turn.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 angulos) { return new Quaternion { eulerAngles = angulos }; }

		// Unity's order: about z, then x, then y.
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Girar(ref v.x, ref v.y, q.eulerAngles.z);
			Girar(ref v.y, ref v.z, q.eulerAngles.x);
			Girar(ref v.z, ref v.x, q.eulerAngles.y);
			return v;
		}

		static void Girar(ref float a, ref float b, float grados) {
			double r = grados * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			float nuevoA = a * c - b * s;
			b = a * s + b * c;
			a = nuevoA;
		}
	}
}
