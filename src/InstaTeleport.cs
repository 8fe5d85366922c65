using UnityEngine;

public class InstaTeleport : MonoBehaviour {

    public GameObject destino;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Any collider entering the trigger is moved, not only the player, with no check for a
        // cooldown.
        other.transform.position = destino.transform.position;
    }
}
