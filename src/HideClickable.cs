/*
 * Click action that hides the assigned clickable.
 */
using UnityEngine;

public class HideClickable : ClickableScript
{

    public Clickable ClickableToHide;

    public override void ExecuteClickScript() {
        Debug.Log("Hiding another clickable...");
        ClickableToHide.Hide();
    }
}
