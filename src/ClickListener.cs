using UnityEngine;

public class ClickListener : MonoBehaviour {

    public Transform mouseclick;
    float mouseX;
    float mouseY;
    Ray ray;
    Vector3 mousepos;
    
  
    
    
	// Use this for initialization
    void Start() {

    }

	// Update is called once per frame
    void Update() {
        mouseX = Input.mousePosition.x;
        mouseY = Input.mousePosition.y;

        // Projects the cursor onto the main camera's near clip plane to get a world point for the
        // click marker.
        mousepos = Camera.main.ScreenToWorldPoint(new Vector3(mouseX, mouseY, camera.nearClipPlane));
        mousepos.z = -5; //sets z-coord to same as mouseclick object/sprite so that it will be visible.

        // Spawns a marker only on the frame the left button goes down, not while it is held.
        if (Input.GetKeyDown("mouse 0"))
        {
            GameObject.Instantiate(mouseclick, mousepos, Quaternion.identity);
        }
    }
}
