/*
 * Jumps to EndFrame while the up, left and right arrows are all held.
 */
using UnityEngine;

public class CutToEnding : MonoBehaviour
{
    public Frame EndFrame;

    private void Update()
    {
        // GetKey is true every frame the keys stay down, so Activate repeats each frame.
        if (Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow))
        {
            EndFrame.Activate();
        }
    }
}
