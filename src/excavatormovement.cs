/*
 * Drives an excavator scoop cycle: a click on the joystick sprite starts a swing in Update, and a
 * coroutine re-arms the joystick once the scoop animation ends. When the scene's required number
 * of scoops is reached, control passes to the dumper through the main camera. Update and the
 * coroutine share Counter, dumped and isJoyStickPressed, so each press counts one scoop and allows
 * at most one dumper fill step.
 */
using UnityEngine;
using System.Collections;

public class excavatormovement : MonoBehaviour {

    public GameObject dumperArrow;
    bool status=false;
	bool isjoystickup;
	float yamount;
	RaycastHit hit,hit2;
	public Camera hcamera;
	Ray ray;
    public GameObject excavatorinsand, sandindumper, excavatorbody, joystick, sandpar;
    public Sprite joyForward, joyReverse;
    public GameObject fillAgainTextMesh;
    Vector3 fillAgainTextMeshPos;
    bool dumped;
	// Use this for initialization
	void Start () {
        // The scene index selects the scoop count, so it must stay within the 12 entries of
        // pickTimesPerLevel.
        howManyTimesPick = pickTimesPerLevel[Application.loadedLevel];
        fillAgainTextMeshPos = fillAgainTextMesh.transform.localPosition;
        yamount = 0;
		isjoystickup = true;
        dumped = false;
	}
    public int howManyTimesPick;
    int Counter;
    bool isJoyStickPressed;
    int[] pickTimesPerLevel = { 1, 1, 2, 3, 2, 3, 3, 4, 1, 2, 4, 3 };
	// Update is called once per frame
	void Update () {
		// Each frame yamount grows by 0.005 and the body turns by yamount degrees, so the swing
		// accelerates; it ends once yamount passes 0.69, after about 139 frames and roughly 49
		// degrees (0.005 × 139 × 140 / 2).
		if (status && yamount <= 0.7f) {
            excavatorinsand.SetActive(true);
			yamount+=0.005f;
            if (yamount > 0.69)
            {
                // Counter was already raised by the click, so the first scoop only shows the
                // dumper sand; later scoops each add 0.5 to its height, and dumped limits this to
                // one step until the coroutine clears it.
                if (Counter > 1 && !dumped)
                {
                    sandindumper.transform.localScale = new Vector3(sandindumper.transform.localScale.x, sandindumper.transform.localScale.y + 0.5f, sandindumper.transform.localScale.z);
                    dumped = true;
                }

                Debug.Log(yamount);
                status = false;
                excavatorinsand.SetActive(false);
                sandpar.SetActive(true);
                sandindumper.SetActive(true);
            }
			excavatorbody.transform.Rotate (0, yamount, 0);
			} 
		// The return mirrors the swing with a shrinking step, and sandpar stays visible while
		// yamount is still at least 0.3.
		if (!status && yamount>=0) {
			yamount-=0.005f;
			excavatorbody.transform.Rotate (0, -yamount, 0);
			if (yamount >= 0.3) {
                sandpar.SetActive(true);
			} else {
                sandpar.SetActive(false);
			}
		}
		ray = hcamera.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray,out hit)) {
			// isJoyStickPressed blocks further clicks until SwitchVehicle runs after the full
			// scoop animation.
			if(Input.GetMouseButtonDown(0) && hit.collider.gameObject==joystick && !isJoyStickPressed) {
                fillAgainTextMesh.transform.localPosition = fillAgainTextMeshPos;
                fillAgainTextMesh.SetActive(false);
                Debug.Log("new " + hit.collider.gameObject.name);
                status = !status;
				hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyReverse;
				isjoystickup = !isjoystickup;
                isJoyStickPressed = true;
                GetComponent<Animation>().Play("Take 001");
                Counter++;
                StartCoroutine("SwitchVehicle", GetComponent<Animation>()["Take 001"].length);
			}

		}
	}
    IEnumerator SwitchVehicle(float t) {
        yield return new WaitForSeconds(t);
        isJoyStickPressed = false;
        joystick.GetComponent<SpriteRenderer>().sprite = joyForward;
        // For example, scene 3 needs three presses before the dumper takes over; on earlier
        // presses the refill prompt appears and the next scoop may fill again.
        if (Counter == howManyTimesPick)
        {
            dumperArrow.SetActive(true);
            joystick.SetActive(false);
            GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget");
            GameObject.FindWithTag("MainCamera").GetComponent<VehicleController>().ChangeCar();
            Debug.Log("Car Change");
            dumped = true;
        }
        else
        {
            fillAgainTextMesh.SetActive(true);
            dumped = false;
        }
    }
}
