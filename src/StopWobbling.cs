/*
 * Click action that halts the WobbleZ on the same object.
 */
using UnityEngine;

public class StopWobbling : ClickableScript {
    
    public override void ExecuteClickScript() {
        Debug.Log("Stops Wobbling...");
        GetComponent<WobbleZ>().StopWobbling();
    }
}
