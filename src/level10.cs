/*
 * Plays a level as two timed cutscenes set off by trigger volumes, moving a cake prop along the
 * way, and closes with a question answered through UI callbacks. The roll trigger shows camera_1
 * with three conversation panels while the cake goes from the canteen to the player's hand, then
 * returns to the main camera at 20 s. The roll1 trigger switches to camera_2 and shows three talk
 * panels, placing the cake on the table at the second one, before the notice and the question.
 * Each step hides what the previous step showed, so the Invoke order matters. The "chance" key
 * cleared at Start gives one retry before failss.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class level10 : MonoBehaviour
{

    public GameObject camera_1, camera_2, question, getmorechance;
    public GameObject conversation1, noticee, conversation2, converstion3, talk1, talk2, talk3;
    public GameObject cake_in_player_hand, cake_on_table_hand,cake_in_canteen;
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
        //roll 

        if (coll.gameObject.tag.Equals("roll"))
        {
            // Hiding the tagged object means that, when it is the touched collider, later
            // OnTriggerStay calls no longer queue these timers.
            GameObject.FindWithTag("roll").SetActive(false);
            gp.StopTimer = false;
            camera_1.SetActive(true);
            // Panels at 2, 8 and 16 s and main camera back at 20 s.
            Invoke("conversation1fun", 2);
            Invoke("conversation2fun", 8);
            Invoke("conversation3fun", 16);
            Invoke("room_camera_off", 20);
        }
        if (coll.gameObject.tag.Equals("roll1"))
        {
            GameObject.FindWithTag("roll1").SetActive(false);
            // Second cutscene: the camera switches at 2 s and the talks show at 4, 10 and 15 s.
            // Then the notice shows at 20 s and the question at 25 s.
            Invoke("controlss", 2);
            Invoke("talk1func", 4);
            Invoke("talk2func", 10);
            Invoke("talk3func", 15);
            Invoke("notc", 20);
            Invoke("ask_question", 25);

        }

    }

    void conversation1fun()
    {
        gp.onclick_level_canvas_button(5);
        conversation1.SetActive(true);
    }
    void conversation2fun()
    {
        conversation1.SetActive(false);
        gp.onclick_level_canvas_button(5);
        conversation2.SetActive(true);
        // The canteen cake is visible only from here until conversation3fun moves it into the
        // player's hand.
        cake_in_canteen.SetActive(true);
    }
    void conversation3fun()
    {
        conversation2.SetActive(false);
        gp.onclick_level_canvas_button(5);
        converstion3.SetActive(true);
        cake_in_canteen.SetActive(false);
        cake_in_player_hand.SetActive(true);
    }
    void talk1func()
    {
        converstion3.SetActive(false);
        gp.onclick_level_canvas_button(5);
        talk1.SetActive(true);
    }
    void talk2func()
    {
        talk1.SetActive(false);
        gp.onclick_level_canvas_button(5);
        talk2.SetActive(true);
        cake_in_player_hand.SetActive(false);
        // The cake is handed over by hiding the hand copy and showing the table copy in the same
        // step.
        cake_on_table_hand.SetActive(true);
    }
    void talk3func()
    {
        talk2.SetActive(false);
        gp.onclick_level_canvas_button(5);
        talk3.SetActive(true);
    }
    void room_camera_off()
    {
        converstion3.SetActive(false);
        camera_1.SetActive(false);
        // camera_1 ran with the main camera disabled, so the main camera is enabled again as
        // camera_1 is hidden.
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = true;
        gp.StopTimer = true;
        gp.onclick_level_canvas_button(0);


    }
    void controlss()
    {
        gp.onclick_level_canvas_button(5);
        camera_2.SetActive(true);
        // The main camera stays off until something else enables it; this script has no step after
        // the question that does.
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = false;
        gp.StopTimer = false;
    }
    void notc()
    {
        gp.onclick_level_canvas_button(5);
        talk3.SetActive(false);
        noticee.SetActive(true);
    }
    void ask_question()
    {
        gp.onclick_level_canvas_button(5);
        noticee.SetActive(false);
        question.SetActive(true);
    }


    public void QuestionFunction1(int value)
    {
        if (value == 1)
        {
            question.SetActive(false);
            // GetInt returns 0 for the deleted key, so the first value 1 shows getmorechance and
            // stores 1; a second value 1 calls failss.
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
    /// Extra-chance callback: value 1 reopens the question, value 2 closes both panels and calls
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
