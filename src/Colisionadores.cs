using UnityEngine;

public class Menu : MonoBehaviour{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Input.anyKeyDown fires once per press, while GetButton stays true as long as the button
        // is held.
        if (Input.anyKeyDown || Input.GetButton("Fire1") || Input.GetButton("Jump") || Input.GetButton("L1") || Input.GetButton("R1") || Input.GetButton("Submit"))
            Application.LoadLevel(1);
    }
}

public class Basico : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Accionar()
    {
        switch (gameObject.name)
        {
            case "Bichi1":
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Passes the hit collider to a "colisiones" method on this object or its parents.
        SendMessageUpwards("colisiones", other);
    }
}
