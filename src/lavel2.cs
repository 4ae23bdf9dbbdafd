/*
 * Runs a level in two timed stages set off by trigger volumes and ends with a question answered
 * through UI callbacks. Touching roll shows the room camera and, after 2 s, the room number, then
 * returns to the main camera at 8 s. Touching roll1 hides the number, switches to the class camera
 * with a notice, and shows the question at 8 s. Start hides the room number and the room camera so
 * that both appear only through these steps. It also clears the "chance" key, which allows a
 * single retry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class lavel2 : MonoBehaviour
{
    public GameObject camera_in_room, room_no;
    public GameObject permission_question, question, getmorechance, class_camera_room, notice;
    bool closequestion;
    public gameplay gp;


    // Start is called before the first frame update
    void Start()
    {
        room_no.SetActive(false);
        PlayerPrefs.DeleteKey("chance");
        closequestion = true;
        camera_in_room.SetActive(false);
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
            // Hiding the tagged object stops later OnTriggerStay calls, when it is the touched
            // collider, from queuing the timers again.
            GameObject.FindWithTag("roll").SetActive(false);
            gp.StopTimer = false;
            camera_in_room.SetActive(true);
            // room_no stays visible from here until controlss hides it in the second stage.
            Invoke("set_class_number", 2);
            Invoke("room_camera_off", 8);
        }
        if (coll.gameObject.tag.Equals("roll1"))
        {
            GameObject.FindWithTag("roll1").SetActive(false);
            Invoke("controlss", 2.5f);
            Invoke("questions", 8);
        }

    }

    void set_class_number()
    {
        room_no.SetActive(true);
        gp.onclick_level_canvas_button(5);
    }

    void room_camera_off()
    {
        camera_in_room.SetActive(false);
        // The main camera was disabled while a room camera ran, so it is enabled again here.
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = true;
        gp.onclick_level_canvas_button(0);
        gp.StopTimer = true;

    }
    void controlss()
    {
        gp.onclick_level_canvas_button(5);
        gp.StopTimer = false;
        room_no.SetActive(false);
        class_camera_room.SetActive(true);
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = false;
        notice.SetActive(true);
    }
    void questions()
    {
        gp.onclick_level_canvas_button(5);
        notice.SetActive(false);
        question.SetActive(true);
    }

    public void permissionQuestionFunction(int value)
    {
        if (value == 1)
        {
            gp.onclick_level_canvas_button(5);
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

    public void QuestionFunction1(int value)
    {
        if (value == 1)
        {
            question.SetActive(false);
            // The missing key reads as 0, so the first value 1 shows getmorechance and stores 1; a
            // second value 1 calls failss.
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
    /// Extra-chance callback: value 1 reopens the question, value 2 hides both panels and calls
    /// failss.
    /// </summary>
    public void FalseQuestionFunction1(int value)
    {
        if (value == 1)
        {
            gp.onclick_level_canvas_button(5);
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
}
