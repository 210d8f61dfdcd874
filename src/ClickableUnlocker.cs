using UnityEngine;

public class ClickableUnlocker : MonoBehaviour {

    //Used to make a clickable that can unlock another one when clicked (Used in Christmas Room)
    public bool Unlocker;
    public bool OneTimer;
    /// <summary>
    /// Counts frames since start or the last one-timer unhide, used as a click cooldown.
    /// </summary>
    int delay = 0;
    public Transform Unlock;
    public Transform UnlockToo;
    Clickable clickable;
    Clickable clickabletoo;



    void Start()
    {
        //At the start, to save on performance if no unlocker, retrieves the clickable component of the controlled object to change it's visibility/active state.
        if (Unlock)
            clickable = Unlock.GetComponent<Clickable>();
        if (UnlockToo)
            clickabletoo = UnlockToo.GetComponent<Clickable>();

    }
	// Activates controlled clickable
    void OnMouseDown()
    {
        //pretty strait forward
        if (Unlocker){
            if (Unlock)
            {
                // Same effect as Unhide(), setting the flag and refreshing renderer and collider.
                clickable.Hidden = false;
                clickable.UpdateSpriteRenderer();
            }
            if (UnlockToo)
                clickabletoo.Unhide();
        }
    }

    void Update()
    {
        delay++;

        //This is for the one timer that unlocks the key and activates the next scene.
        if (clickabletoo && OneTimer)
        {
            if (clickabletoo.Hidden)
            {
                // Requires at least 50 frames since the last trigger before a left click counts
                // again.
                if (delay >= 50 && Input.GetKeyDown("mouse 0"))
                {
                    clickabletoo.Unhide();
                    delay = 0;
                }
            }
        }
    }
}
