using UnityEngine;

public class CameraController : MonoBehaviour {

    public GameObject player;

	private Vector3 offset;

	// Use this for initialization
	void Start () {
		// Only x and z of the camera's start position are kept, so the camera follows the player's
		// height exactly.
		offset.x =transform.position.x;
		offset.y = 0;
		offset.z = transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void LateUpdate() {
		// Added in LateUpdate so it runs after this frame's movement.
		transform.position = player.transform.position + offset;
	}
}
