// The host's part: builds the levels, feeds input and runs Unity's frame order, so the scripts of
// src/ run as a player would run them.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Programa {

	const int capaSuelo = 8;
	const int capaAgua = 4;
	// Fixed steps in each frame; Unity runs none in a frame shorter than the step.
	public static int pasosFijos = 1;

	public static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Nivel(0);
		Console.Write(Estado());
		string linea;
		while ((linea = Console.ReadLine()) != null) {
			// [N] NAME...: hold those keys and buttons for N frames.
			string[] nombres = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int veces = 1;
			if (nombres.Length > 0 && int.TryParse(nombres[0], out int n)) {
				veces = n;
				nombres = nombres.Skip(1).ToArray();
			}
			for (int i = 0; i < veces; i++)
				Frame(nombres);
			Console.Write(Estado());
		}
	}

	// Builds level 0 (title) or 1 (game), then sends Start.
	public static void Nivel(int nivel) {
		Escena.Limpiar();
		Application.loadedLevel = nivel;
		Application.pedido = false;
		GameObject camara = Objeto("Camara", 0, 0);
		camara.transform.position = new Vector3(0, 0, -10);
		if (nivel == 0) {
			Objeto("Menu", 0, 0).AddComponent<Menu>();
		} else {
			Forma<Collider2D>(Objeto("Suelo", 27.5f, -0.5f, capaSuelo), 65, 1, false);

			GameObject jugador = Objeto("Player", 0, 0.3f);
			jugador.tag = "Player";
			// As narrow as the ground probe, so both meet the water on the same step.
			Forma<EdgeCollider2D>(jugador, 0.3f, 0.6f, false);
			jugador.AddComponent<Rigidbody2D>();
			jugador.AddComponent<Animator>();
			PlayerController control = jugador.AddComponent<PlayerController>();
			control.speed = 3;
			control.ladderspeed = 15;
			control.mask = new LayerMask[] { 1 << capaSuelo, 1 << capaAgua };
			control.bichisActivos[0] = true;
			camara.AddComponent<CameraController>().player = jugador;

			string[] bichis = { "Saltarin", "Escalador", "Chiqui", "Glider", "Nadador", "Excavador" };
			for (int i = 0; i < bichis.Length; i++)
				Disparador(bichis[i], 3 + 2 * i, 0.5f).AddComponent<Animator>();

			Forma<Collider2D>(Objeto("Escalera", 16, 3, 11), 1, 6, true);

			GameObject bloque = Disparador("Bloque", 19, 0.5f, 12);
			bloque.AddComponent<Animator>();
			bloque.AddComponent<destruir>();

			GameObject elevador = Disparador("Elevador", 22, 0.5f);
			elevador.tag = "Elevador";
			elevador.AddComponent<Animator>();

			Disparador("Puerta", 25, 0.5f).AddComponent<Teleport>().objectDestino = Objeto("DestinoPuerta", 28, 0.3f);
			Disparador("Portal", 31, 0.5f).AddComponent<InstaTeleport>().destino = Objeto("DestinoPortal", 34, 0.3f);

			GameObject zeus = Objeto("Zeus", 37, 1.1f);
			Forma<Collider2D>(zeus, 1, 2, true);
			zeus.AddComponent<Rigidbody2D>().gravityScale = 0;
			NpcZeus npc = zeus.AddComponent<NpcZeus>();
			npc.distance = 0.3f;
			npc.fuerza = 0.015f;

			// Index 0 is the top shape, index 1 the side one.
			GameObject plataforma = Objeto("Plataforma", 40, 0.15f, capaSuelo);
			Forma<PolygonCollider2D>(plataforma, 2, 0.3f, false);
			Forma<PolygonCollider2D>(plataforma, 0.3f, 1, false);
			plataforma.AddComponent<collider2d>().isTop = true;

			Forma<Collider2D>(Objeto("Agua", 47, 1, capaAgua), 6, 2, true);
			Disparador("FrutaMagicaDelDestino", 53, 0.5f).AddComponent<Animator>();
		}
		Enviar("Start");
	}

	// One frame in Unity's order, holding these keys and buttons.
	public static void Frame(params string[] nombres) {
		Input.Sostener(nombres);
		for (int i = 0; i < pasosFijos; i++) {
			Enviar("FixedUpdate");
			Physics2D.Simulate(0.02f);
		}
		Enviar("Update");
		Enviar("LateUpdate");
		// Stands in for the break clip's event.
		foreach (GameObject g in Escena.objetos.ToList()) {
			Animator anim = g.GetComponent<Animator>();
			if (anim && anim.GetBool("Romper"))
				g.SendMessage("Destroy");
		}
		if (Application.pedido)
			Nivel(Application.loadedLevel);
	}

	public static string Estado() {
		StringBuilder texto = new StringBuilder("nivel " + Application.loadedLevel + "\n");
		foreach (GameObject g in Escena.objetos) {
			texto.Append("  " + g.name + " " + g.transform.position);
			Animator anim = g.GetComponent<Animator>();
			if (anim)
				foreach (var valor in anim.valores)
					texto.Append(" " + valor.Key + "=" + valor.Value);
			if (g.tag == "Player")
				texto.Append(" velocity=" + g.rigidbody2D.velocity + " gravityScale=" + g.rigidbody2D.gravityScale
					+ " localScale=" + g.transform.localScale + " rotation.y=" + g.transform.rotation.eulerAngles.y);
			texto.AppendLine();
		}
		return texto.ToString();
	}

	static void Enviar(string metodo) {
		foreach (GameObject g in Escena.objetos.ToList())
			g.SendMessage(metodo);
	}

	static GameObject Objeto(string nombre, float x, float y, int capa = 0) {
		GameObject g = new GameObject(nombre);
		g.layer = capa;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static GameObject Disparador(string nombre, float x, float y, int capa = 0) {
		GameObject g = Objeto(nombre, x, y, capa);
		Forma<Collider2D>(g, 1, 1, true);
		return g;
	}

	static T Forma<T>(GameObject g, float ancho, float alto, bool trigger) where T : Collider2D, new() {
		T forma = g.AddComponent<T>();
		forma.size = new Vector2(ancho, alto);
		forma.isTrigger = trigger;
		return forma;
	}
}
