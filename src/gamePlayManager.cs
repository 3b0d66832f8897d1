/*
 * Sets up a level scene at start from the saved LevelNo: matching if blocks place animals, show
 * crane walls, hand physics control from the truck to the crane, or enable parking and steel bar
 * children. The blocks are independent, so one level can trigger several of them; with no saved
 * value GetInt yields 0 and nothing changes.
 */
using UnityEngine;

public class gamePlayManager : MonoBehaviour {

	// Use this for initialization
    public GameObject truck, crain;
    public int levelSelected;
    public GameObject parkings;
    public Transform bear_loc, zebra_loc;
    public GameObject bear, zebra;
	void Start () {
        levelSelected = PlayerPrefs.GetInt("LevelNo");
        if (levelSelected == 4)
        {
            zebra.transform.position = zebra_loc.position;
            bear.transform.position = bear_loc.position;
        }
        if (levelSelected == 2)
        {
            // Level 2 shows the first two entries of the crane's WallShow list, and level 5 shows
            // the first four.
            crain.GetComponent<CraneButton>().WallShow[0].SetActive(true);
            crain.GetComponent<CraneButton>().WallShow[1].SetActive(true);
        }
        if (levelSelected == 5)
        {
            crain.GetComponent<CraneButton>().WallShow[0].SetActive(true);
            crain.GetComponent<CraneButton>().WallShow[1].SetActive(true);
            crain.GetComponent<CraneButton>().WallShow[2].SetActive(true);
            crain.GetComponent<CraneButton>().WallShow[3].SetActive(true);
        }
        //if level==3 or level==6 freeze the truck
        if (levelSelected == 3 || levelSelected == 6)
        {
            // A kinematic truck no longer responds to physics, while the crane's controller and
            // rigidbody take over movement.
            truck.GetComponent<CarController>().enabled = false;
            truck.GetComponent<Rotation>().enabled = false;
            truck.GetComponent<Rigidbody>().isKinematic = true;
            truck.GetComponent<Detection2>().Arrow.SetActive(false);

            crain.GetComponent<CarController>().enabled = true;
            crain.GetComponent<Rigidbody>().isKinematic = false;

        }
        if (levelSelected == 1 || levelSelected == 4)
        {
            parkings.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (levelSelected == 2 || levelSelected == 5)
        {
            parkings.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (levelSelected == 4 || levelSelected == 6)
        {
            // Children 2 and 3 of the first object tagged steelbar are enabled for levels 4 and 6.
            GameObject.FindWithTag("steelbar").transform.GetChild(2).gameObject.SetActive(true);
            GameObject.FindWithTag("steelbar").transform.GetChild(3).gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update () {

	}
}
