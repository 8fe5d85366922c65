/*
 * Runs the example host's levels and frames as xUnit facts: each builds a fresh level with
 * Programa.Nivel, holds named keys and buttons frame by frame, then asserts on positions, animator
 * values, components and console output. The helpers look the player up by name on every read,
 * because Nivel clears Escena and builds new objects, so a kept reference would point at a removed
 * object. Programa.pasosFijos is shared static state too, so a test that changes it sets it back.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene and Input are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, through the example's levels and frames.
public class Trabajos {

	/// <summary>
	/// Finds the first object named "Player"; this is null on level 0, and then Control, Pos and
	/// VelY throw.
	/// </summary>
	static GameObject Jugador { get { return GameObject.Find("Player"); } }
	static PlayerController Control { get { return Jugador.GetComponent<PlayerController>(); } }
	static Vector3 Pos { get { return Jugador.transform.position; } }
	static float VelY { get { return Jugador.rigidbody2D.velocity.y; } }

	static Animator Anim(string nombre) { return GameObject.Find(nombre).GetComponent<Animator>(); }

	/// <summary>
	/// Every frame holds the same set; with no names all keys are released, so a following press of
	/// the same button reads as a new GetButtonDown.
	/// </summary>
	static void Jugar(int veces, params string[] nombres) {
		for (int i = 0; i < veces; i++)
			Programa.Frame(nombres);
	}

	/// <summary>
	/// Runs two frames with nothing held, so each test starts from a level that has already been
	/// through the frame order and holds no key.
	/// </summary>
	static void Juego() {
		Programa.Nivel(1);
		Jugar(2);
	}

	// Walks right until x.
	static void Hasta(float x, params string[] mas) {
		string[] nombres = mas.Prepend("RightArrow").ToArray();
		// The cap of 3000 frames ends the loop if the player never reaches x, so the test fails
		// instead of hanging. The loop stops on the first frame at or past x, so the player can
		// overshoot by one frame's move (0.06 at the speed J3 expects).
		for (int i = 0; i < 3000 && Pos.x < x; i++)
			Programa.Frame(nombres);
	}

	/// <summary>
	/// Catches everything written to Console during accion, Debug.Log lines included, and returns
	/// it as one string.
	/// </summary>
	static string Log(Action accion) {
		TextWriter antes = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		accion();
		Console.SetOut(antes);
		return log.ToString();
	}

	[Fact]
	public void J1_MenuLoadsTheGameOnAKeyOrAHeldButton() {
		Programa.Nivel(0);
		Jugar(2);
		Assert.Equal(0, Application.loadedLevel);
		// "A" is not held in the previous frame, so anyKeyDown is true; Frame rebuilds the asked
		// level at its end, so loadedLevel already reads 1.
		Programa.Frame("A");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Jugador);
		Programa.Frame("Submit");
		// Submit was held in the previous frame too, so anyKeyDown is false here and only the held
		// button can load the game.
		Programa.Nivel(0);
		Programa.Frame("Submit");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void J2_KeyOGoesBackToTheMenu() {
		Juego();
		Programa.Frame("O");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Menu"));
	}

	[Fact]
	public void J3_WalksAndFaces() {
		Juego();
		Jugar(10, "RightArrow");
		// 10 frames at speed 3 and a step of 0.02 give 10 × 0.06 = 0.6.
		Assert.Equal(0.6f, Pos.x, 3);
		Assert.True(Anim("Player").GetBool("Walk"));
		Jugar(5, "LeftArrow");
		Assert.Equal(0.3f, Pos.x, 3);
		Assert.Equal(180, Jugador.transform.rotation.eulerAngles.y);
		Jugar(1);
		Assert.False(Anim("Player").GetBool("Walk"));
	}

	[Fact]
	public void J4_JumpsFromTheGroundOnly() {
		Juego();
		Programa.Frame("Jump");
		Assert.Equal(5, VelY, 3);
		Jugar(3);
		Assert.False(Anim("Player").GetBool("onGround"));
		// Adding one step of gravity (9.81 × 0.02 = 0.1962) to the current speed gives the speed
		// before this frame's Simulate, the value the animator is expected to hold.
		Assert.Equal(VelY + 9.81f * 0.02f, Anim("Player").GetFloat("Jump"), 3);
		float antes = VelY;
		Programa.Frame("Jump");
		Assert.True(VelY < antes);
		Jugar(80);
		Assert.True(Anim("Player").GetBool("onGround"));
		// The resting height is the ground's top at 0 plus half the player's height of 0.6.
		Assert.Equal(0.3f, Pos.y, 2);
	}

	[Fact]
	public void J4_JumperJumpsHigherUntilAnotherFormIsPicked() {
		Juego();
		Hasta(3);
		Programa.Frame("Alpha2");
		Programa.Frame("Jump");
		Assert.Equal(7.5f, VelY, 3);
		Jugar(80);
		Programa.Frame("Alpha1");
		Programa.Frame("Jump");
		Assert.Equal(5, VelY, 3);
	}

	[Fact]
	public void J5_CameraFollows() {
		Juego();
		Jugar(10, "RightArrow");
		Programa.Frame("Jump");
		Jugar(5);
		Vector3 camara = GameObject.Find("Camara").transform.position;
		Assert.Equal((Pos.x, Pos.y, -10f), (camara.x, camara.y, camara.z));
	}

	[Fact]
	public void J6_PickupsUnlockForms() {
		Juego();
		Hasta(14);
		Assert.All(Control.bichisActivos, Assert.True);
		foreach (string nombre in new[] { "Saltarin", "Escalador", "Chiqui", "Glider", "Nadador", "Excavador" })
			Assert.True(Anim(nombre).GetBool("Agarrar"));
	}

	[Fact]
	public void J7_L1AndR1SkipLockedFormsAndWrap() {
		Juego();
		Programa.Frame("R1");
		Assert.Equal(0.1f, Anim("Player").GetFloat("bichi"), 3);
		Hasta(3);
		Programa.Frame("R1");
		Assert.Equal(0.2f, Anim("Player").GetFloat("bichi"), 3);
		Programa.Frame("L1");
		// Releasing L1 for a frame makes the next L1 a new press; with two forms unlocked, two
		// presses wrap back to 0.2.
		Jugar(1);
		Programa.Frame("L1");
		Assert.Equal(0.2f, Anim("Player").GetFloat("bichi"), 3);
		Programa.Frame("R1");
		Assert.Equal(0.1f, Anim("Player").GetFloat("bichi"), 3);
	}

	[Fact]
	public void J7_KeysPickUnlockedFormsOnly() {
		Juego();
		Programa.Frame("Alpha4");
		Assert.False(Anim("Player").GetBool("poof"));
		Hasta(7);
		Programa.Frame("Alpha4");
		Assert.True(Anim("Player").GetBool("poof"));
		Assert.Equal(0.4f, Anim("Player").GetFloat("bichi"), 3);
		Assert.Equal((0.5f, 3.5f), (Jugador.transform.localScale.x, Control.speed));
		Programa.Frame("Alpha1");
		Assert.Equal((1f, 3f), (Jugador.transform.localScale.x, Control.speed));
		Assert.True(Jugador.GetComponent<EdgeCollider2D>().enabled);
	}

	[Fact]
	public void J8_ClimbsOnlyAsClimberOnTheLadder() {
		Juego();
		Hasta(16);
		Programa.Frame("Alpha3");
		Jugar(10, "Fire1");
		Assert.Equal(0.3f, Pos.y, 2);
		Hasta(18);
		// A fresh level, so this time the climber is picked at x 6, before the player reaches the
		// ladder.
		Programa.Nivel(1);
		Hasta(6);
		Programa.Frame("Alpha3");
		Hasta(16);
		Jugar(30, "Fire1");
		Assert.True(Pos.y > 0.5f);
		Assert.True(Anim("Player").GetBool("Escalador"));
		Hasta(17, "Fire1");
		Assert.False(Anim("Player").GetBool("Escalador"));
	}

	[Fact]
	public void J9_GlidesOnlyWhileFalling() {
		Juego();
		Hasta(9);
		Programa.Frame("Alpha5");
		Programa.Frame("Jump");
		// Jumping at 5 and losing 0.1962 a frame, the player is still rising after 5 frames and
		// falling after 35, near frame 26.
		Jugar(5, "Fire1");
		Assert.Equal(1, Jugador.rigidbody2D.gravityScale);
		Jugar(30, "Fire1");
		Assert.Equal(0.3f, Jugador.rigidbody2D.gravityScale);
		Assert.True(Anim("Player").GetBool("Glider"));
		Jugar(300);
		Assert.Equal(1, Jugador.rigidbody2D.gravityScale);
		Assert.False(Anim("Player").GetBool("Glider"));
	}

	[Fact]
	public void J10_WaterForcesTheSwimmerAndLocksForms() {
		Juego();
		Hasta(44);
		Assert.Equal(0.6f, Anim("Player").GetFloat("bichi"), 3);
		Assert.Equal(0.2f, Jugador.rigidbody2D.gravityScale);
		Programa.Frame("Alpha1");
		Assert.Equal(0.6f, Anim("Player").GetFloat("bichi"), 3);
		Programa.Frame("Jump");
		Assert.Equal(3, VelY, 3);
		Jugar(10);
		Programa.Frame("Jump");
		Assert.True(VelY > 4);
		Jugar(100);
		Hasta(51);
		Assert.Equal(1, Jugador.rigidbody2D.gravityScale);
		Programa.Frame("Alpha1");
		Assert.Equal(0.1f, Anim("Player").GetFloat("bichi"), 3);
	}

	[Fact]
	public void J10_WaterWithoutTheSwimmerIsGameOver() {
		Juego();
		Hasta(42);
		// Index 5 is the swimmer picked at x 11 by Alpha6; clearing it after that pickup locks it
		// again before the water.
		Control.bichisActivos[5] = false;
		Assert.Contains("GameOver", Log(() => Hasta(44)));
	}

	[Fact]
	public void J11_DigsOnTheFire1PressAsDigger() {
		Juego();
		Hasta(14);
		Programa.Frame("Alpha7");
		// Fire1 is held through the whole walk and these two frames, so it is never a new press
		// here.
		Hasta(19, "Fire1");
		Jugar(2, "Fire1");
		Assert.NotNull(GameObject.Find("Bloque"));
		Programa.Frame("Alpha1");
		Jugar(2, "Fire1");
		Assert.NotNull(GameObject.Find("Bloque"));
		Programa.Frame("Alpha7");
		// The press holds until a physics step, even past a frame with none.
		Programa.Frame("Fire1");
		// With no fixed steps, Frame sends neither FixedUpdate nor Simulate, only Update and
		// LateUpdate.
		Programa.pasosFijos = 0;
		Programa.Frame("Fire1");
		Programa.pasosFijos = 1;
		string log = Log(() => Jugar(1, "Fire1"));
		Assert.Contains("BOOM", log);
		Assert.True(Anim("Player").GetBool("Excavador"));
		Assert.Null(GameObject.Find("Bloque"));
		Jugar(1);
		Assert.False(Anim("Player").GetBool("Excavador"));
	}

	[Fact]
	public void J12_ElevatorGoesUpWhileThePlayerIsIn() {
		Juego();
		Hasta(22);
		Assert.True(Anim("Elevador").GetBool("subir"));
		Hasta(23);
		Assert.False(Anim("Elevador").GetBool("subir"));
	}

	[Fact]
	public void J13_DoorMovesThePlayerOnFire1() {
		Juego();
		Hasta(25);
		Jugar(5);
		// Untagged, the player should not be moved; precision 0 compares x rounded to a whole
		// number.
		Jugador.tag = "Untagged";
		Programa.Frame("Fire1");
		Jugar(1);
		Assert.Equal(25, Pos.x, 0);
		Jugador.tag = "Player";
		Programa.Frame("Fire1");
		Jugar(1);
		Assert.Equal(28, Pos.x, 3);
	}

	[Fact]
	public void J14_InstaTeleportMovesWhateverEnters() {
		Juego();
		Hasta(31);
		// The portal moves the player from about 30.4 to 34; the range leaves room for walking on
		// after the move.
		Assert.InRange(Pos.x, 34, 34.1f);
	}

	[Fact]
	public void J15_ZeusBobsAndSpeedsUpWithThePlayer() {
		Juego();
		float arriba = 0, abajo = 9;
		for (int i = 0; i < 100; i++) {
			Jugar(1);
			float y = GameObject.Find("Zeus").transform.position.y;
			arriba = Math.Max(arriba, y);
			abajo = Math.Min(abajo, y);
		}
		Assert.InRange(arriba, 1.4f, 1.416f);
		Assert.InRange(abajo, 1.084f, 1.1f);
		NpcZeus zeus = GameObject.Find("Zeus").GetComponent<NpcZeus>();
		// Zeus's box starts at 36.5 and the player's half width is 0.15, so 36.36 is just past the
		// first x where they overlap.
		Hasta(36.36f);
		Assert.Equal((25f, 0.06f), (zeus.distance, zeus.fuerza));
		// Past 37.65 the two boxes no longer touch, so the values are expected back.
		Hasta(38);
		Assert.Equal((0.3f, 0.015f), (zeus.distance, zeus.fuerza));
	}

	[Fact]
	public void J16_DestroyRemovesTheObject() {
		Juego();
		// Sends Destroy directly instead of through the Romper check in Frame.
		GameObject.Find("Bloque").SendMessage("Destroy");
		Assert.Null(GameObject.Find("Bloque"));
	}

	[Fact]
	public void J17_TopOrSideShape() {
		Juego();
		GameObject plataforma = GameObject.Find("Plataforma");
		PolygonCollider2D[] formas = plataforma.GetComponents<PolygonCollider2D>();
		// The order follows the AddComponent calls in Nivel.
		Assert.Equal((true, false), (formas[0].enabled, formas[1].enabled));
		plataforma.GetComponent<collider2d>().isTop = false;
		plataforma.SendMessage("Start");
		Assert.Equal((false, true), (formas[0].enabled, formas[1].enabled));
	}

	[Fact]
	public void J18_FruitWins() {
		Juego();
		Assert.Contains("GANASTE", Log(() => Hasta(53)));
		Assert.True(Anim("FrutaMagicaDelDestino").GetBool("Win"));
	}

	class Receptor : MonoBehaviour {
		public Collider2D golpe;

		/// <summary>
		/// Private, but still reached, since SendMessage looks up non-public methods.
		/// </summary>
		void colisiones(Collider2D otro) { golpe = otro; }
	}

	[Fact]
	public void J19_BasicoRelaysHitsToItsParent() {
		Juego();
		Receptor receptor = new GameObject("Padre").AddComponent<Receptor>();
		GameObject hijo = new GameObject("Hijo");
		hijo.transform.parent = receptor.transform;
		// The child has no Rigidbody2D; the player's body is enough for Physics2D to pair it with
		// the child's trigger.
		hijo.transform.position = Pos;
		hijo.AddComponent<Collider2D>().isTrigger = true;
		hijo.AddComponent<Basico>();
		Jugar(1);
		Assert.Same(Jugador.GetComponent<EdgeCollider2D>(), receptor.golpe);
	}
}
