using UnityEngine;

public class CarController : MonoBehaviour {

    public UIController uiController;
    const float speed = 10;

    /// <summary>
    /// Race drives forward and brake backwards through the body's velocity, which does not move a
    /// kinematic (frozen) body.
    /// </summary>
    void Update () {
        float drive = uiController.isForward ? speed : uiController.isBackward ? -speed : 0;
        GetComponent<Rigidbody> ().velocity = transform.TransformDirection (Vector3.forward) * drive;
    }
}
