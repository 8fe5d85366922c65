/*
 * Drives the player character. FixedUpdate moves it sideways, flips its facing and tests a small
 * box under it for ground, while Update reads buttons for jumping, the Fire1 ability and cycling
 * through the forms unlocked in bichisActivos. Every form change goes through cambiarBichis, which
 * resets scale, speed, jump force and gravity, so values specific to a form must be set after that
 * call. Triggers unlock forms by object name, allow climbing on layer 11, force the swimmer form
 * on layer 4 and break layer-12 blocks for the digger.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    public float speed;
    int direccion = 1;
    /// <summary>
    /// mask[0] holds the ground layers; the swimmer form also counts mask[1] as ground, and landing
    /// on mask[1] keeps the current gravity scale.
    /// </summary>
    public LayerMask[] mask;
    public float ladderspeed;
    /// <summary>
    /// Base jump impulse: cambiarBichis restores 250, the jumper form raises it to 375 and entering
    /// layer 4 sets 150.
    /// </summary>
    int jumpForce = 250;
    public bool accionado = false;
    bool pasoFijo = false;
    const int _BichiBasico = 0;
    const int _BichiSalto = 1;
    const int _BichiEscalador = 2;
    const int _BichiChiqui = 3;
    const int _BichiGlider = 4;
    const int _BichiNadador = 5;
    const int _BichiExcavador = 6;
    int bichi;
    Animator anim;
    bool delay = false;
    /// <summary>
    /// One flag per form; L1, R1 and the number keys only switch to forms set true here, and
    /// pickups set them.
    /// </summary>
    public bool[] bichisActivos = new bool[7];
    bool onGround = false;
    bool escalar = false;
    bool lockSwap = false;
    float moveVertical;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        pasoFijo = true;
        float moveHorizontal = Input.GetAxis("Horizontal") * speed * Time.deltaTime;
        // Translate works in local space, so multiplying by direccion offsets the 180 degree flip:
        // input -1 at speed 3 and step 0.02 gives -0.06, times -1 is +0.06 local, which points
        // world-left.
        rigidbody2D.transform.Translate(moveHorizontal * direccion, 0, 0);

        if (moveHorizontal != 0)
        {
            anim.SetBool("Walk", true);
        }
        else
        {
            anim.SetBool("Walk", false);
        }

        if (moveHorizontal > 0)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            direccion = 1;
        }
        if (moveHorizontal < 0)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            direccion = -1;
        }

        // The two corners span a box 0.3 wide, from 0.25 to 0.4 below the center, just under the
        // feet.
        Vector2 pos = new Vector2(this.gameObject.transform.position.x - 0.15f, this.gameObject.transform.position.y - 0.325f + 0.075f);
        Vector2 pos2 = new Vector2(this.gameObject.transform.position.x + 0.15f, this.gameObject.transform.position.y - 0.325f - 0.075f);

        if (bichi != _BichiNadador)
        {
            onGround = Physics2D.OverlapArea(pos, pos2, mask[0]);
        } else
        {
            onGround = Physics2D.OverlapArea(pos, pos2, mask[0] | mask[1]);  // MASCARA NADADOR
        }

        if (!onGround)
        {
            anim.SetFloat("Jump", this.gameObject.rigidbody2D.velocity.y);
        }
        else
        {
            anim.SetBool("Glider", false);
            anim.SetFloat("Jump", 0);
            // Landing ends a glide's 0.3 gravity, except over mask[1] layers, where any lowered
            // gravity is kept.
            if (!Physics2D.OverlapArea(pos, pos2, mask[1]))
            {
                rigidbody2D.gravityScale = 1;
            }
        }
        anim.SetBool("onGround", onGround);
    }

	// Update is called once per frame
	void Update () {

        if (Input.GetButtonDown("Fire1")) {
            // True from the frame Fire1 goes down until a physics step has run; Teleport and
            // digging read it there.
            accionado = true;
            pasoFijo = false;
        } else if (pasoFijo) {
            accionado = false;
        }

		if (Input.GetKeyDown(KeyCode.O)) {
		    Application.LoadLevel(0);
		}

        //----------------
        //CONTROLES DE BICHIS

        if (Input.GetButton("Fire1")) {
            switch (bichi) {
                case _BichiEscalador:
                    if (escalar == true)
                    {
                        Accionar();
                    }
                    break;
                case _BichiGlider:
                    Accionar();
                    break;
            }
        }
        if (Input.GetButtonDown("Fire1")) {
            Accionar();
        }
        if (Input.GetButtonUp("Fire1")) {
            anim.SetBool("Excavador", false);
            Accionar();
        }


        // Jumps only if the last physics step found ground; the jumper form raises the force just
        // before it is applied.
        if (Input.GetButtonDown("Jump") && onGround) {
            if (bichi == _BichiSalto)
            {
                jumpForce = 375;
            }
            this.gameObject.rigidbody2D.AddForce(new Vector2(0, jumpForce));
        }

        if (Input.GetButtonDown("L1") && !delay)
        {
            delay = true;

            // L1 steps down cyclically to the nearest unlocked form: from 0 with only forms 0 and
            // 2 unlocked, -1 wraps to 6, then 5, 4 and 3 are skipped and 2 is chosen; with no
            // other form unlocked it wraps back to the current one.
            int actual = bichi - 1;
            if (actual < 0)
            {
                actual = _BichiExcavador;
            }
            while (!bichisActivos[actual])
            {
                actual--;
                if (actual < 0)
                {
                    actual = _BichiExcavador;
                }
            }
            cambiarBichis(actual);
            delay = false;
        }

        if (Input.GetButtonDown("R1") && !delay)
        {
            delay = true;

            // R1 is the mirror image, counting up and wrapping from 6 to 0.
            int actual = bichi + 1;
            if (actual > _BichiExcavador)
            {
                actual = _BichiBasico;
            }
            while (!bichisActivos[actual])
            {
                actual++;
                if (actual > _BichiExcavador)
                {
                    actual = _BichiBasico;
                }
            }
            cambiarBichis(actual);
            delay = false;
        }


        //CAMBIAR BICHIS CON TECLADO
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            if (bichisActivos[_BichiBasico])
                cambiarBichis(_BichiBasico);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            if (bichisActivos[_BichiSalto])
                cambiarBichis(_BichiSalto);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            if (bichisActivos[_BichiEscalador])
                cambiarBichis(_BichiEscalador);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            if (bichisActivos[_BichiChiqui])
                cambiarBichis(_BichiChiqui);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            if (bichisActivos[_BichiGlider])
                cambiarBichis(_BichiGlider);
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            if (bichisActivos[_BichiNadador])
                cambiarBichis(_BichiNadador);
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            if (bichisActivos[_BichiExcavador])
                cambiarBichis(_BichiExcavador);
        }

    }

    /// <summary>
    /// Returns without change while lockSwap is set, which lasts from entering layer 4 until
    /// leaving it.
    /// </summary>
    void cambiarBichis(int numero) {
        if (lockSwap)
            return;
        anim.SetTrigger("poof");
        // Passes the form to the animator as (numero + 1) / 10, so form 2 gives 0.3.
        anim.SetFloat("bichi", ((float)numero + 1)/10);
        bichi = numero;
		if (rigidbody2D.gravityScale != 1) {
			rigidbody2D.gravityScale = 1;
		}
        if (numero == _BichiChiqui)
        {
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            speed = 3.5f;
        } else {
            speed = 3.0f;
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        // Only the jumper form keeps its raised force; every other form returns to 250.
        if (numero != _BichiSalto) { jumpForce = 250; }
        GetComponent<EdgeCollider2D>().enabled = false;
        GetComponent<EdgeCollider2D>().enabled = true;
    }

    /// <summary>
    /// Climbers push up by ladderspeed while inside a layer-11 trigger, and gliders cut gravity to
    /// 0.3 only while falling and airborne; the digger's action happens in OnTriggerStay2D.
    /// </summary>
    void Accionar() {
        switch (bichi) {
                case _BichiEscalador:
                    if (escalar == true)
                    {
                        anim.SetBool("Escalador", true);
                        this.transform.rigidbody2D.AddForce(new Vector2(0, ladderspeed));
                    }
                    break;
                case _BichiGlider:
                    if (rigidbody2D.velocity.y < 0 && !onGround) {
                        anim.SetBool("Glider", true);
                        rigidbody2D.gravityScale = 0.3f;
                    }
                    break;
                case _BichiExcavador:
                    break;
        }
    }

	void GameOver(){
		Debug.Log ("GameOver");
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Climbing is enabled only if the climber form is active on entering the layer-11 trigger.
        if (other.gameObject.layer == 11 && bichi == _BichiEscalador)
        {
            escalar = true;
        }
        if (other.gameObject.layer == 4 && bichi != _BichiNadador)
        {
            // Without the swimmer unlocked this only logs, and the switch below still happens.
            if (!bichisActivos[_BichiNadador])
                GameOver();
            // The switch must come before lockSwap is set, because cambiarBichis returns early
            // when locked, and the gravity and jump values must follow it, because it resets them
            // to 1 and 250.
            cambiarBichis(_BichiNadador);
            lockSwap = true;
            rigidbody2D.gravityScale = 0.2f;
            jumpForce = 150;
        }

        if (other.tag == "Elevador")
        {
            other.GetComponent<Animator>().SetBool("subir", true);
        }

		// Pickups are recognised by the other object's name; each one unlocks its form and plays
		// that object's Agarrar animation.
		switch (other.name) {
            case "Saltarin":
                bichisActivos[_BichiSalto] = true;
				other.gameObject.GetComponent<Animator>().SetTrigger("Agarrar");
				break;
			case "Escalador":
				bichisActivos[_BichiEscalador] = true;
				other.gameObject.GetComponent<Animator>().SetTrigger("Agarrar");
				break;
			case "Chiqui":
                bichisActivos[_BichiChiqui] = true;
				other.gameObject.GetComponent<Animator>().SetTrigger("Agarrar");
				break;
			case "Glider":
                bichisActivos[_BichiGlider] = true;
				other.gameObject.GetComponent<Animator>().SetTrigger("Agarrar");
				break;
			case "Nadador":
                bichisActivos[_BichiNadador] = true;
				other.gameObject.GetComponent<Animator>().SetTrigger("Agarrar");
				break;
			case "Excavador":
                bichisActivos[_BichiExcavador] = true;
				other.gameObject.GetComponent<Animator>().SetTrigger("Agarrar");
				break;
			case "FrutaMagicaDelDestino":
				Debug.Log("GANASTE");
				other.gameObject.GetComponent<Animator>().SetBool("Win", true);
				break;
		}
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // accionado holds only until the physics step after the Fire1 press, so the block breaks
        // only on that press while inside it.
        if (other.gameObject.layer == 12 && bichi == _BichiExcavador && accionado== true)
        {
            Animator otro = other.gameObject.GetComponent<Animator>();
            anim.SetBool("Excavador", true);
            otro.SetBool("Romper", true);
            Debug.Log("BOOM");
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving any layer-11 trigger stops climbing, whatever the form.
        if (other.gameObject.layer == 11)
        {
            escalar = false;
            anim.SetBool("Escalador", false);
        }
        // Leaving layer 4 restores gravity and allows swapping again, but the swimmer form stays
        // until it is changed.
        if (other.gameObject.layer == 4)
        {
            rigidbody2D.gravityScale = 1;
            lockSwap = false;
        }

        if (other.tag == "Elevador")
        {
            other.GetComponent<Animator>().SetBool("subir", false);
        }
    }


}
