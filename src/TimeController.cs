/*
 * Runs a level's countdown, mission briefing and pause button. Start reads the level number from
 * PlayerPrefs and picks that level's time limit. For levels 1 to 6 it types a briefing one
 * character per tick while the game stays paused and the controls, crane rotation and excavator
 * rotation stay off. When typing ends, DeactivateUILabel (or Play) hides the briefing, turns
 * controls and rotation on and clears isGamePaused, which lets Update count the timer down. Update
 * also handles clicks on the pause object and shows the times-up dialog once the timer drops below
 * zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TimeController : MonoBehaviour {
public AudioSource audioSource;
public AudioClip clip;
public TextMesh timeTM;
public float timeToCompleteLevel;
/// <summary>
/// Static, so the flag is shared by every instance and keeps its value between scene loads until
/// Start sets it again.
/// </summary>
public static bool isTimeOver;
public static bool isGamePaused;
public GameObject buttonPaused;
public GameObject Controls;
RaycastHit hit;
public Camera cam;
Ray ray;
public int levelSelected;
/// <summary>
/// Time limit in seconds for each level, indexed by level number minus one, so level 1 gets 320 and
/// level 12 gets 250; levelSelected must lie between 1 and 12.
/// </summary>
int[] timeToCompleteLevels = {320,300,300,250,200,300,200,100,240,225,100,250};
public Text missionText;
public GameObject misssion_Statement;
private string mission2 = "Criminal is Breaking Out his Gang Members";
private string mission1 = string.Empty;
/// <summary>
/// Index of the next character to type; nothing resets it, so it starts from zero only for the
/// first message this component types.
/// </summary>
private int typedCount;
private bool checkIt;
public bool isMissionTyping;

	// Use this for initialization
	void Start () {
	levelSelected = PlayerPrefs.GetInt ("LevelNo");
	if (levelSelected == 3 || levelSelected == 6) {
            GameObject.FindGameObjectWithTag ("parkings").transform.GetChild (2).gameObject.SetActive (true);
            GameObject.FindWithTag ("target").GetComponent<TargetpodCrane> ().BackTomain ();
        }
	// The level starts paused, so Update does not count down while the briefing types.
	isGamePaused = true;
        Controls.SetActive (false);
	GetComponent<AudioSource> ().loop = true;	
    // Levels above 6 set no message, so no typing runs, DeactivateUILabel is never invoked and the
    // game stays paused until Play runs.
    if (levelSelected == 1) {
        mission1 = "  Our rescue team has found 2 injured animals on the hills. We have to take our rescue crane and tractor trolley over there and rescue those animals";
        StartMissionMessage (0.1f, mission1);
      
    } else if (levelSelected == 2) {
        mission1 = " Our mission in this level is to take the injured animals towards the nearest veterinary hospital";
        StartMissionMessage (0.1f, mission1);
       

    } else if (levelSelected == 3) {
        mission1 = "Our mission in this level is to unload the injured animals in front of the hospital";
        StartMissionMessage (0.1f, mission1);
        
    } else if (levelSelected == 4) {
        mission1 = " Our rescue team has found 4 injured animals on the hills. We have to take our rescue crane and tractor trolley over there and rescue those animals";
        StartMissionMessage (0.1f, mission1);
       

    } else if (levelSelected == 5) {
        mission1 = " mission in this level is to take the injured animals towards the nearest veterinary hospital";
        StartMissionMessage (0.1f, mission1);

    } else if (levelSelected == 6) {
        mission1 = " Our mission in this level is to unload the injured animals in front of the hospital";
        StartMissionMessage (0.1f, mission1);
        
    }

        misssion_Statement.SetActive (true);
        GameObject.FindGameObjectWithTag ("excavator2").GetComponent<Rotation> ().enabled = false;
        GameObject.FindGameObjectWithTag ("crane").GetComponent<Rotation> ().enabled = false;
        // Level 1 reads index 0 and gets 320 seconds.
        timeToCompleteLevel = timeToCompleteLevels [levelSelected - 1];
        checkIt = false;
        isTimeOver = false;
        isGamePaused = true;
	}


	// Update is called once per frame
	void Update () {
        ray = cam.ScreenPointToRay (Input.mousePosition);


        // A left click pauses only when the ray under the pointer first hits the buttonPaused
        // object; a click on any other collider does nothing here.
        if (Input.GetMouseButtonDown (0) && Physics.Raycast (ray, out hit)) {
            if (hit.collider.gameObject == buttonPaused) {
                GetComponent<GameDialogs> ().Dia_Paused (true);
                isGamePaused = true;
                Controls.SetActive (false);
                // With timeScale at zero, scaled time stops, so WaitForSeconds in the typing
                // coroutines also halts while paused.
                Time.timeScale = 0;
            }
        }

        // Counting stops once the value falls below zero, so the timer never goes further negative
        // than one frame's deltaTime.
        if (timeToCompleteLevel >= 0 && !isGamePaused)
        {

            timeToCompleteLevel -= Time.deltaTime;
        }
        // isTimeOver lets the times-up dialog and the hiding of the controls run only once.
        if (timeToCompleteLevel < 0 && !isTimeOver)
        {
            GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
            isTimeOver = true;
            Controls.SetActive(false);

        }

        // Shows whole seconds left over the limit; for example, 299.7 left on level 1 reads
        // "299/320", and because the int cast truncates toward zero, -0.4 reads "0/320".
        timeTM.text = ((int)timeToCompleteLevel).ToString()+"/"+timeToCompleteLevels[levelSelected-1].ToString();
    }
    /// <summary>
    /// After t seconds of scaled time, shows the times-up dialog on the object tagged MainCamera.
    /// </summary>
    IEnumerator Delay(float t)
    {
        yield return new WaitForSeconds(t);
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
    }

    /// <summary>
    /// After t seconds, does the same hand-over as Play, but turns crane rotation on for every
    /// level and leaves the excavator's Rigidbody as it is.
    /// </summary>
    IEnumerator Mission_Statement(float t)
    {
         yield return new WaitForSeconds(t);
        misssion_Statement.SetActive(false);
        Controls.SetActive (true);
        Controls.transform.GetChild (0).gameObject.SetActive (true);
        missionText.text = string.Empty;
        GameObject.FindGameObjectWithTag("excavator2").GetComponent<Rotation>().enabled = true;
        GameObject.FindGameObjectWithTag("crane").GetComponent<Rotation>().enabled = true;
        isGamePaused = false;
    }
   /// <summary>
   /// Hands control to the player at once: hides the briefing, shows the controls and their first
   /// child, enables excavator rotation and physics, and clears isGamePaused so the timer runs.
   /// </summary>
   public void Play()
    {
        misssion_Statement.SetActive(false);
        Controls.SetActive(true);
        Controls.transform.GetChild(0).gameObject.SetActive(true);
        missionText.text = string.Empty;
        GameObject.FindGameObjectWithTag("excavator2").GetComponent<Rotation>().enabled = true;
        // Crane rotation is enabled on every Play call for level 6, but only on the first call for
        // level 3 (craneRotationEnabledByPlay).
        if ((levelSelected == 3&& !craneRotationEnabledByPlay)||levelSelected==6)
        {
            GameObject.FindGameObjectWithTag("crane").GetComponent<Rotation>().enabled = true;
            craneRotationEnabledByPlay = true;
        }
        // Clearing isKinematic lets physics move the excavator.
        GameObject.FindGameObjectWithTag("excavator2").GetComponent<Rigidbody>().isKinematic= false;
        isGamePaused = false;

    }

    public void StartMissionMessage(float showtime, string str)
    {
        // Stops every coroutine on this component, including an earlier typing chain, so two
        // chains never append characters at once.
        StopAllCoroutines();
        missionText.gameObject.SetActive(true);
        isMissionTyping = false;
        StartCoroutine(MissionCoroutine(showtime, str));
    }
    /// <summary>
    /// Types mission2 with a fixed 0.1 second step; unlike the other overload, it stops no running
    /// coroutines.
    /// </summary>
    public void StartMissionMessage()
    {
        missionText.gameObject.SetActive(true);
        isMissionTyping = false;
        StartCoroutine(MissionCoroutine2(mission2));
    }
    /// <summary>
    /// Each run waits t seconds, types one character, then starts a fresh copy of itself; the chain
    /// ends when missionOne sets isMissionTyping. At 0.1 seconds per step, a 100-character message
    /// takes about 10 seconds.
    /// </summary>
    IEnumerator MissionCoroutine(float t,string str)
    {
        
        if (!isMissionTyping) {
            yield return new WaitForSeconds(t);
            missionOne(str);
           
            StartCoroutine(MissionCoroutine(t, str));
        
        }
    }
    IEnumerator MissionCoroutine2(string str)
    {
       
        if (!isMissionTyping)
        {

            yield return new WaitForSeconds(0.1f);
            missionTwo(str);

            StartCoroutine(MissionCoroutine2(str));

        }
    }

    /// <summary>
    /// Appends character typedCount of mission1 while the count is below the length of st;
    /// StartMissionMessage passes mission1 itself, so the two lengths match.
    /// </summary>
    public void missionOne(string st)
    {
       
        // typedCount counts typed characters and is shared by missionOne and missionTwo.
        if (typedCount < st.Length)
        {
            missionText.text += mission1[typedCount];
            typedCount++;
        }
        else
        {
            // Setting isMissionTyping ends the coroutine chain, and control is handed over two
            // seconds later.
            isMissionTyping = true;
           Invoke("DeactivateUILabel", 2f);

        } 
    }
    public void missionTwo(string st)
    {

        if (typedCount < st.Length)
        {
            missionText.text += mission2[typedCount];
            typedCount++;
        }
        else
        {
            isMissionTyping = true;
            // mission2 stays on screen for five seconds after it finishes typing.
            Invoke("DeactivateUILabel", 5f);

        }
    }
    private bool handedOver;
    bool craneRotationEnabledByPlay = false;
    /// <summary>
    /// handedOver limits the hand-over to once for the life of this component.
    /// </summary>
    void DeactivateUILabel()
    {
        Debug.Log(handedOver);
        if (!handedOver){
            handedOver = true;
            isMissionTyping = false;
            misssion_Statement.SetActive(false);
            Controls.SetActive(true);
            Controls.transform.GetChild(0).gameObject.SetActive(true);
            missionText.text = string.Empty;
            GameObject.FindGameObjectWithTag("excavator2").GetComponent<Rotation>().enabled = true;
            // Crane rotation comes back only on levels 3 and 6; on other levels it stays disabled
            // from Start.
            if (levelSelected == 3 || levelSelected == 6)
            {
                GameObject.FindGameObjectWithTag("crane").GetComponent<Rotation>().enabled = true;
            }
            GameObject.FindGameObjectWithTag("excavator2").GetComponent<Rigidbody>().isKinematic = false;
            isGamePaused = false;

        }
    }


  
}
