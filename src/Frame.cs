/*
 * Represents one camera viewpoint that the player moves between. The static ActiveFrame keeps at
 * most one frame active: Activate deactivates the previous one, and each change refreshes the
 * visibility of the clickables registered with the frame. While active, the frame eases the main
 * camera toward its own transform every Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class Frame : MonoBehaviour
{

    /// <summary>
    /// Shared by all frames; null until the first Activate.
    /// </summary>
    public static Frame ActiveFrame = null;

    public bool Active;

    public bool Visited;

    public float CameraSmoothness = 0.5f;

    //These are used internally
    public List<Clickable> ClickablesRegistered;
    /// <summary>
    /// Filled by Clickable.Start; OnAnyAction hides each of these.
    /// </summary>
    public List<Clickable> ClickablesToHideOnAction;
    private Transform DesiredCameraTransform;

    private void Awake()
    {
        ClickablesRegistered = new List<Clickable>();
        ClickablesToHideOnAction = new List<Clickable>();
    }

    private void Start()
    {
        // If several frames start flagged Active, each Activate deactivates the one before, so the
        // last to start stays active.
        if (Active)
        {
            Activate();
        }

        DesiredCameraTransform = transform;
    }

    public void Activate()
    {
        // Reactivating the current frame deactivates it and then sets Active back to true.
        if (ActiveFrame != null)
        {
            ActiveFrame.Deactivate();
        }
        
        Active = true;
        Visited = true;
        ActiveFrame = this;

        UpdateArrowSpriteRenderers();
    }

    public void Deactivate()
    {
        Active = false;
        UpdateArrowSpriteRenderers();
    }

    public void OnAnyAction()
    {
        foreach (var clickableToHideOnAction in ClickablesToHideOnAction)
        {
            clickableToHideOnAction.Hide();
        }
    }

    public void UpdateArrowSpriteRenderers()
    {
        foreach (var clickable in ClickablesRegistered)
        {
            clickable.UpdateSpriteRenderer();
        }
    }

    private void Update()
    {
        if (Active)
        {
            if (
                Camera.main.transform.position != DesiredCameraTransform.position ||
                Camera.main.transform.rotation != DesiredCameraTransform.rotation
                )
            {
                UpdateCamera();
            }
        }        
    }

    /// <summary>
    /// The blend factor is CameraSmoothness times frame time, e.g. 0.5 × 0.02 s = 0.01, so each
    /// frame covers 1% of the remaining gap and movement slows near the target.
    /// </summary>
    private void UpdateCamera()
    {
        //Interpolate position
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, DesiredCameraTransform.position, CameraSmoothness * Time.deltaTime);

        //Interpolate rotation
        Quaternion rotation = Quaternion.LookRotation(DesiredCameraTransform.forward, Vector3.up);
        Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, rotation, CameraSmoothness * Time.deltaTime);
    }
}
