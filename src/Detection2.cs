using UnityEngine;

public class Detection2 : MonoBehaviour {

    // The arrows to the first and to the final parking.
    public GameObject Arrow, final_arrow;
}
