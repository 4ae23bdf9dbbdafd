/*
 * Runs the opening level as one timed cutscene from a single trigger, ending in a question
 * answered through UI callbacks. Touching roll swaps the spare chair for the real one, shows the
 * room camera, seats the character with the looping sit clip and hides gp's two joysticks. It then
 * steps through three conversation panels, the roll number and a notice, and finally shows the
 * question while hiding playscreen. Only playsacreen calls gp.onclick_level_canvas_button, and
 * there is no roll1 stage. The "chance" key cleared at Start allows one retry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class level1 : MonoBehaviour
{
    public GameObject RollNum;
    public GameObject question, getmorechance;
    public GameObject playscreen, chair, extrachair, camera_in_room;
    public GameObject conversations1, conversations2, conversations3;
    public GameObject permission_question, notice;
    bool closequestion;
    public GameObject playscreens;
    public AnimationClip sit;
    public gameplay gp;

    // Start is called before the first frame update
    void Start()
    {
        RollNum.SetActive(false);
        closequestion = true;
        camera_in_room.SetActive(false);
        // extrachair is shown and chair hidden until the roll trigger swaps them.
        extrachair.SetActive(true);
        chair.SetActive(false);
        // Layer 1 and looping keep the sit clip playing above lower layers once cross-faded in.
        GetComponent<Animation>()[sit.name].layer = 1;
        GetComponent<Animation>()[sit.name].wrapMode = WrapMode.Loop;
        PlayerPrefs.DeleteKey("chance");

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider coll)
    {
        //roll 

        if (coll.gameObject.tag.Equals("roll"))
        {
            gp.StopTimer = false;
            GameObject.FindWithTag("roll").SetActive(false);
            camera_in_room.SetActive(true);
            extrachair.SetActive(false);
            chair.SetActive(true);
            // Seconds from this trigger: panels at 2, 6 and 12, roll number at 20, notice at 27,
            // question at 33, sit animation at 2, joysticks hidden at 2.5.
            Invoke("conversation1", 2);
            Invoke("conversation2", 6);
            Invoke("conversation3", 12);
            Invoke("controls", 20);
            Invoke("controlss", 27);
            Invoke("questionOn", 33);
            Invoke("playsacreen", 2);
            Invoke("joystick", 2.5f);
        }
    }
    void playsacreen()
    {
        GetComponent<Animation>().CrossFade(sit.name, 0.1f, PlayMode.StopAll);
        gp.onclick_level_canvas_button(5);
    }
    void joystick()
    {
        gp.joystick1.SetActive(false);
        gp.joystick2.SetActive(false);
    }
    void conversation1()
    {
        conversations1.SetActive(true);
    }
    void conversation2()
    {
        conversations2.SetActive(true);
        conversations1.SetActive(false);
    }
    void conversation3()
    {
        conversations2.SetActive(false);
        conversations3.SetActive(true);
    }
    void controls()
    {
        RollNum.SetActive(true);
        conversations3.SetActive(false);

    }
    void controlss()
    {
        RollNum.SetActive(false);
        notice.SetActive(true);
    }
    public void permissionQuestionFunction(int value)
    {
        if (value == 1)
        {
            question.SetActive(true);
            permission_question.SetActive(false);
        }
        if (value == 2)
        {
            question.SetActive(false);
            permission_question.SetActive(false);
            FindObjectOfType<gameplay>().Clear();
        }
    }

    void questionOn()
    {
        notice.SetActive(false);
        question.SetActive(true);
        playscreen.SetActive(false);
    }

    #region Question
    /// <summary>
    /// Value 1 offers the extra chance once; when "chance" is already 1 it only closes the
    /// question. Value 2 closes the question without calling Clear.
    /// </summary>
    public void QuestionFunction(int value)
    {
        if (value == 1)
        {
            question.SetActive(false);
            if (PlayerPrefs.GetInt("chance") != 1)
            {
                getmorechance.SetActive(true);
                PlayerPrefs.SetInt("chance", 1);
            }
            else
            {
            }
        }
        if (value == 2)
        {
            question.SetActive(false);
        }
    }
    public void QuestionFunction1(int value)
    {
        if (value == 1)
        {
            question.SetActive(false);
            // The key reads 0 after Start deletes it, so the first value 1 shows getmorechance and
            // stores 1; the next calls failss.
            if (PlayerPrefs.GetInt("chance") != 1)
            {
                getmorechance.SetActive(true);
                PlayerPrefs.SetInt("chance", 1);
            }

            else
            {
                FindObjectOfType<gameplay>().failss();
            }
        }
        if (value == 2)
        {
            question.SetActive(false);
            FindObjectOfType<gameplay>().Clear();
        }
    }
    /// <summary>
    /// Value 1 reopens the question; value 2 hides both panels and calls failss.
    /// </summary>
    public void FalseQuestionFunction1(int value)
    {
        if (value == 1)
        {
            question.SetActive(true);
            getmorechance.SetActive(false);
        }
        if (value == 2)
        {
            question.SetActive(false);
            getmorechance.SetActive(false);
            FindObjectOfType<gameplay>().failss();
        }
    }
    #endregion
}
