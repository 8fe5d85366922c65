/*
 * Bobs its object vertically between its starting height and that height plus distance, moving
 * fuerza units per frame with Translate rather than rigidbody forces. Entering any trigger widens
 * the swing to 25 units at 0.06 per frame, and leaving one sets 0.3 and 0.015.
 */
using UnityEngine;

public class NpcZeus : MonoBehaviour
{

    float origen;
    int direccion = 1;
    public float distance;
    public float fuerza;

    // Use this for initialization
	void Start ()
    {
        origen = transform.position.y;
        direccion = 1;
	}
	
	// Update is called once per frame
	void Update () {

        if (direccion == 1)
        {
            Vector3 pos = this.transform.position;
            if (pos.y <= origen + distance)
            {
                this.rigidbody2D.transform.Translate(new Vector3(0, fuerza, 0));
            }
            else
            {
                // The frame that finds the object above the top only flips direction, so the
                // descent starts next frame.
                direccion *= -1;
            }
        }
        else if (direccion == -1)
        {
            if (this.transform.position.y >= origen)
            {
                this.rigidbody2D.transform.Translate(new Vector3(0, -fuerza, 0));
            }
            else
            {
                direccion *= -1;
            }
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        distance = 25.0f;
        fuerza = 0.06f;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        distance = 0.3f;
        fuerza = 0.015f;
    }

}
