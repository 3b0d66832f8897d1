/*
 * Keeps driving input as four flags, each set when its button is pressed and cleared when it is
 * released, for other code to read. It pauses or resumes by setting Time.timeScale to 0 or 1.
 */
using UnityEngine;
public class UIController : MonoBehaviour {

    public GameObject aa;
    public bool isForward;
    public bool isBackward;
    public bool isLeft;
    public bool isRight;
	public  void OnRaceButtonDown()
    {
        isForward = true;
    }
    public void OnRaceButtonUp()
    {
        isForward = false;
    }

    public void OnBreakButtonUp()
    {
        isBackward = false;
    }
    public void OnBreakButtonDown()
    {
        isBackward = true;
    }

    public void OnRightButtonDown()
    {
        isRight = true;
    }
    public void OnRightButtonUp()
    {
        isRight = false;
    }
    public void OnLeftButtonUp()
    {
        isLeft = false;
    }
    public void OnLeftButtonDown()
    {
        isLeft = true;
    }
    public void OnPauseClick()
    {
        // Only scaled time stops; Update methods still run.
        Time.timeScale = 0;
    }
    public void OnResumeClick()
    {
        Time.timeScale =1;
    }
}
