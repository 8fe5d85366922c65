using UnityEngine;

public class Teleport : MonoBehaviour {

    public Vector2 destinoTele;
    public GameObject objectDestino;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay2D(Collider2D other){
		// Needs the "Player" tag and a PlayerController on the same object, or GetComponent gives
		// null.
		if (other.tag == "Player") {
			PlayerController playerController = other.GetComponent<PlayerController>();
			// Checked every physics step inside, so the step after the Fire1 press decides it.
			if (playerController.accionado == true){
				// destinoTele is not used; the target is the destination object's position.
				other.gameObject.transform.position = objectDestino.transform.position;
			}
		}
	}
}
