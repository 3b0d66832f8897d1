using UnityEngine;

public class VehicleController : MonoBehaviour {

    // The vehicles in the order that control passes.
    public GameObject[] vehicles;
    int current;

    int Next () {
        return (current + 1) % vehicles.Length;
    }
    public void ChangeCar () {
        vehicles[current].GetComponent<CarController> ().enabled = false;
        vehicles[current].GetComponent<Rotation> ().enabled = false;
        current = Next ();
        vehicles[current].GetComponent<CarController> ().enabled = true;
        vehicles[current].GetComponent<Rotation> ().enabled = true;
    }
    // Moves the camera over to the next vehicle, keeping its offset; ChangeCar then hands driving on.
    void ChangeTarget () {
        Vector3 offset = transform.position - vehicles[current].transform.position;
        transform.position = vehicles[Next ()].transform.position + offset;
    }
}
