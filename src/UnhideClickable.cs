/*
 * Click action that reveals the assigned clickable.
 */
using UnityEngine;

public class UnhideClickable : ClickableScript
{

    public Clickable ClickableToUnhide;

    public override void ExecuteClickScript()
    {
        ClickableToUnhide.Unhide();
    }
}
