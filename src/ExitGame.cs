/*
 * Click action that quits the application.
 */
using UnityEngine;

public class ExitGame : ClickableScript
{
	
    public override void ExecuteClickScript() {
        Debug.Log("Exit...");
        Application.Quit();
    }
}
