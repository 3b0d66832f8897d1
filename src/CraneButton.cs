using UnityEngine;

public class CraneButton : MonoBehaviour {

    // The walls that levels 2 and 5 show.
    public GameObject[] WallShow;
}
