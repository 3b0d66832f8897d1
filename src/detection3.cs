/*
 * Parks the object on its final spot. Each frame it casts a ray 20 units along its local down
 * axis. The first time that ray hits a collider named final_parking, it freezes its Rigidbody and
 * snaps onto parkingRef. Three seconds later it shows the success dialog and stops time.
 */
using UnityEngine;
using System.Collections;

public class detection3 : MonoBehaviour {

	RaycastHit hit;
	public GameObject parking;
	public GameObject parkingRef;
	bool parked;
	public GameObject Arrow;
	public GameObject particles;
	public GameObject concreteinexcavator;
	public GameObject concreteinfloor;
	public GameObject controls;
	public int level;
    Camera cam;
	// Use this for initialization
	void Start () {
		level = PlayerPrefs.GetInt ("LevelNo");
        cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
    }
	
	// Update is called once per frame
	void Update () {

		Vector3 fwd = transform.TransformDirection(Vector3.up);

		// -fwd is the object's local down direction, so the hit is whatever lies beneath it within
		// 20 units.
		if (Physics.Raycast(transform.position, -fwd, out hit, 20))
			if (hit.collider.name=="final_parking" && !parked) {
				GetComponent<Rigidbody> ().isKinematic = true;
				// Only x and z come from parkingRef; the object keeps its own height.
				transform.position = new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
				transform.rotation = parkingRef.transform.rotation;
				GameObject.FindGameObjectWithTag ("excavator2").GetComponent<Detection2> ().final_arrow.SetActive (false);
				// parked lets the snap and the delayed success run only once.
				parked = true;
				parking.SetActive (false);
				StartCoroutine ("finalDelay", 3f);
			}
	}

	IEnumerator finalDelay(float t){
        yield return new WaitForSeconds(t);
        cam.GetComponent<GameDialogs>().Dia_Success();
        controls.SetActive (false);
		Time.timeScale = 0;

	}
}
