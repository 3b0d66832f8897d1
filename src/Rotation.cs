/*
 * Turns the object about its vertical axis at 60 degrees per scaled second while uiController's
 * left or right flag is set.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {

    public UIController uiController;
    const float degreesPerSecond = 60;

    void Update () {
        if (uiController.isLeft)
            transform.Rotate (0, -degreesPerSecond * Time.deltaTime, 0);
        if (uiController.isRight)
            transform.Rotate (0, degreesPerSecond * Time.deltaTime, 0);
    }
}
