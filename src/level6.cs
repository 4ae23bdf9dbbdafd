/*
 * Runs a short level in two timed stages set off by trigger volumes and ends with a question
 * answered through UI callbacks. Touching roll shows the room camera and one conversation panel,
 * then returns to the main camera at 9 s. Touching roll1 switches to the class camera, hides the
 * renderer of the object tagged body_off, and shows a notice and then the question. The "chance"
 * key cleared at Start gives one retry before gp.failss.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class level6 : MonoBehaviour
{
    public GameObject camera_in_room, permission_question, question, getmorechance, class_camera_room;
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
            // Hiding the tagged object stops later OnTriggerStay calls, when it is the touched
            // collider, from queuing the timers again.
            GameObject.FindWithTag("roll").SetActive(false);
            gp.StopTimer = false;
            camera_in_room.SetActive(true);
            // Panel at 2.5 s, main camera back at 9 s.
            Invoke("conversation1fun", 2.5f);
            Invoke("room_camera_off", 9);
        }
        if (coll.gameObject.tag.Equals("roll1"))
        {
            GameObject.FindWithTag("roll1").SetActive(false);
            // Class camera at 2.5 s, notice at 5 s, question at 10 s, all counted from this
            // trigger.
            Invoke("controlss", 2.5f);
            Invoke("permissions", 5);
            Invoke("questions", 10);
        }
    }

    void conversation1fun()
    {
        gp.onclick_level_canvas_button(5);
        conversation1.SetActive(true);
    }
    void room_camera_off()
    {
        camera_in_room.SetActive(false);
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = true;
        gp.StopTimer = true;
        gp.onclick_level_canvas_button(0);
    }
    void controlss()
    {
        gp.onclick_level_canvas_button(5);
        // conversation1 stays up after the first stage until it is hidden here.
        conversation1.SetActive(false);
        class_camera_room.SetActive(true);
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = false;
        gp.StopTimer = false;
        // Only the SkinnedMeshRenderer is disabled, so the object stays active with its other
        // components still working.
        GameObject.FindWithTag("body_off").GetComponent<SkinnedMeshRenderer>().enabled = false;
    }
    void permissions()
    {
        gp.onclick_level_canvas_button(5);
        notice.SetActive(true);
    }
    void questions()
    {
        notice.SetActive(false);
        gp.onclick_level_canvas_button(5);
        question.SetActive(true);
    }

    /// <summary>
    /// Value 1 moves from the permission panel to the question; value 2 closes both and calls Clear
    /// on the first gameplay object found.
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
            // The deleted key reads 0, so the first value 1 shows getmorechance and stores 1; the
            // next value 1 calls failss.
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
