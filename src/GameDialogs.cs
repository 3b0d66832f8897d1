/*
 * Shows the three dialogs it holds: the pause one can be shown or hidden, the times-up and success
 * ones only shown.
 */
using UnityEngine;

public class GameDialogs : MonoBehaviour {

    public GameObject pausedDialog, timesUpDialog, successDialog;

    public void Dia_Paused (bool show) {
        pausedDialog.SetActive (show);
    }
    public void Dia_TimesUp () {
        timesUpDialog.SetActive (true);
    }
    public void Dia_Success () {
        successDialog.SetActive (true);
    }
}
