/*
 * Click action that hides the Clickable on its own object.
 */
using UnityEngine;

public class HideSelf : ClickableScript
{

    private Clickable clickableToHide;

    private void Start()
    {

        // Looked up once at Start from the same GameObject.
        clickableToHide = gameObject.GetComponent<Clickable>();
    }

    public override void ExecuteClickScript()
    {
        Debug.Log("Hiding clicked clickable...");
        clickableToHide.Hide();
    }
}
