using UnityEngine;

public class collider2d : MonoBehaviour {

    public bool isTop;

	// Use this for initialization
	void Start () {
        // Needs at least two PolygonCollider2D components; index 0 is the top shape and index 1
        // the other.
        GetComponents<PolygonCollider2D>()[0].enabled = false;
        GetComponents<PolygonCollider2D>()[1].enabled = true;
		if (isTop){
			GetComponents<PolygonCollider2D>()[0].enabled = true;
			GetComponents<PolygonCollider2D>()[1].enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

public class destruir : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Public so it can be called by name, e.g. from an animation event; it calls the base
    /// Object.Destroy.
    /// </summary>
    public void Destroy()
    {
        Destroy(this.gameObject);
    }

}
