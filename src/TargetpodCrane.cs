/*
 * BackTomain moves the object onto mainSpot, copying its position and rotation.
 */
using UnityEngine;

public class TargetpodCrane : MonoBehaviour {

    public Transform mainSpot;

    public void BackTomain () {
        transform.position = mainSpot.position;
        transform.rotation = mainSpot.rotation;
    }
}
