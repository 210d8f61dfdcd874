/*
 * Makes a sprite with a 2D collider respond to clicks within its owning Frame. In Start it
 * registers with that frame, which later refreshes its visibility whenever the frame's active
 * state changes. A click on an active frame first hides the frame's hide-on-action clickables,
 * then switches frames, then runs the ClickableScripts on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(SpriteRenderer))]
public class Clickable : MonoBehaviour
{

    public Frame Frame;
    //Actions
    public Frame FrameToChangeTo;

    public bool OnlyVisibleIfFrameActive;
    public bool HideOnAnyAction;
    public bool Hidden;

    //Components
    private SpriteRenderer spriteRenderer;
    private ClickableScript[] clickableScripts;

    private void Awake()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        // Collected once in Awake; the array is what OnMouseDown runs, in this order.
        clickableScripts = gameObject.GetComponents<ClickableScript>();
    }

    private void Start()
    {
        // Frame.Awake creates these lists, and Unity runs every Awake before any Start, so the
        // lists exist here.
        Frame.ClickablesRegistered.Add(this);
        if (HideOnAnyAction)
        {
            Frame.ClickablesToHideOnAction.Add(this);
        }
        UpdateSpriteRenderer();
    }

    public void Unhide()
    {
        Hidden = false;
        UpdateSpriteRenderer();
    }

    public void Hide()
    {
        Hidden = true;
        UpdateSpriteRenderer();
    }

    public void UpdateSpriteRenderer()
    {
        // Example: Hidden false and OnlyVisibleIfFrameActive true with an inactive frame gives
        // false; with the flag off the frame state is ignored.
        bool visible = !Hidden && (!OnlyVisibleIfFrameActive || Frame.Active);
        spriteRenderer.enabled = visible;
        // Disabling the collider as well stops OnMouseDown from firing on a hidden clickable.
        collider2D.enabled = visible;
    }
    
    private void OnMouseDown()
    {
        if (!Frame.Active)
        {
            return;
        }

        Debug.Log("Click!");

        var hasFrameAction = FrameToChangeTo != null || clickableScripts.Length > 0;
        if (hasFrameAction)
        {
            // Hiding runs before the frame change and scripts, so an UnhideClickable script can
            // re-show a clickable hidden here.
            Frame.OnAnyAction();
            Debug.Log("Notified frame of action.");
        }

        if (FrameToChangeTo != null)
        {
            FrameToChangeTo.Activate();
        }

        Debug.Log("Number of scripts to run: " + clickableScripts.Length);
        foreach (var clickableScript in clickableScripts)
        {
            clickableScript.ExecuteClickScript();
        }
    }
}
