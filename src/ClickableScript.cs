/*
 * Base type for actions that Clickable runs when clicked.
 */
using UnityEngine;

public abstract class ClickableScript : MonoBehaviour
{
    
    public abstract void ExecuteClickScript();

}
