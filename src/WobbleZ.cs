/*
 * Moves an object back and forth along z between its start position and a point WobbleDistance
 * further, until StopWobbling is called.
 */
using UnityEngine;

public class WobbleZ : MonoBehaviour {

    public float WobbleDistance;
    public float WobbleSmoothness;
    public bool RandomiseStartingPosition;

    private Vector3 originalPosition;
    private Vector3 finalPosition;
    private Vector3 desiredPosition;

    public void StopWobbling() {
        // Snaps to the far end before Update stops.
        transform.position = finalPosition;
        //disable this script
        // Disabling the component stops Update, leaving the object at the final position.
        GetComponent<WobbleZ>().enabled = false;
    }

	void Start () {

        originalPosition = transform.position;
        // Example: a starting z of 0 and WobbleDistance 2 give a final z of 2.
        finalPosition = new Vector3(originalPosition.x, originalPosition.y, originalPosition.z + WobbleDistance);
        desiredPosition = finalPosition;

        if (RandomiseStartingPosition)
        {
            // Starts at a random z between the two ends instead of the original position.
            transform.position = new Vector3(originalPosition.x, originalPosition.y, Random.Range(originalPosition.z, desiredPosition.z));
        }
	}

	void Update ()
    {
        transform.position = Vector3.Lerp(transform.position, desiredPosition, WobbleSmoothness*Time.deltaTime);

        // Lerp only approaches the target, so a 0.1 margin is needed for the direction to ever
        // flip.
        if (Vector3.Distance(transform.position, desiredPosition) < 0.1)
        {
            ToggleDesiredPosition();
        }
    }

    private void ToggleDesiredPosition()
    {
        if (desiredPosition == finalPosition)
        {
            desiredPosition = originalPosition;
        }
        else
        {
            desiredPosition = finalPosition;
        }
    }
}
