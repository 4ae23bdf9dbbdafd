/*
 * Drives a level through two timed sequences set off by trigger volumes, finishing with a question
 * whose answers come through UI callbacks. Touching roll shows the room camera with a note, then
 * after 6 s returns to the main camera and sets gp.StopTimer back to true. Touching roll1 shows a
 * conversation from the class camera, then a notice, then the question. Steps are linked only by
 * Invoke delays measured from each trigger. Clearing the "chance" key at Start gives one retry per
 * load before a second value-1 answer calls gp.failss.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level4 : MonoBehaviour
{

    public GameObject note, camera_in_room, permission_question, question, getmorechance, class_camera_room;
    public GameObject conversation1, notice;
    public gameplay gp;


    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.DeleteKey("chance");

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider coll)
    {
        if (coll.gameObject.tag.Equals("roll"))
        {
            // Hiding the tagged object keeps it, when it is the touched collider, from queuing the
            // timers again on later physics steps.
            GameObject.FindWithTag("roll").SetActive(false);
            gp.StopTimer = false;
            camera_in_room.SetActive(true);
            Invoke("playscreen_off", 2.5f);
            Invoke("room_camera_off", 6);

        }
        if (coll.gameObject.tag.Equals("roll1"))
        {
            GameObject.FindWithTag("roll1").SetActive(false);
            // Conversation at 2.5 s, notice at 7 s, question at 15 s; each step hides what the
            // previous one showed, so the delays must stay in this order.
            Invoke("controlss", 2.5f);
            Invoke("permissions", 7);
            Invoke("questions", 15);

        }
    }


    void playscreen_off()
    {
        gp.onclick_level_canvas_button(5);
        note.SetActive(true);
    }
    void room_camera_off()
    {
        camera_in_room.SetActive(false);
        // The main camera is turned off while a room camera is active, so it has to be enabled
        // again when the room camera goes.
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = true;
        gp.StopTimer = true;
        gp.onclick_level_canvas_button(0);
        note.SetActive(false);
    }
    void controlss()
    {
        gp.onclick_level_canvas_button(5);
        conversation1.SetActive(true);
        class_camera_room.SetActive(true);
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = false;
        gp.StopTimer = false;
        gp.onclick_level_canvas_button(5);
    }

    void permissions()
    {
        gp.onclick_level_canvas_button(5);
        conversation1.SetActive(false);
        notice.SetActive(true);
    }
    void questions()
    {
        gp.onclick_level_canvas_button(5);
        notice.SetActive(false);
        question.SetActive(true);
    }

    /// <summary>
    /// Value 1 moves from the permission panel to the question; value 2 closes both and calls Clear
    /// on the first gameplay object found, which need not be gp.
    /// </summary>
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
            // The key reads 0 until set, so the first value 1 offers getmorechance and stores 1; a
            // later value 1 calls failss.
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
