/*
 * Plays a level as two long timed cutscenes set off by trigger volumes, then asks a question whose
 * answers arrive through UI callbacks. The roll trigger shows the room camera and three
 * conversation panels, putting the gift in the player's hand before returning to the main camera
 * at 21 s. The roll1 trigger switches to the class camera and starts the talk clip. It then steps
 * through five talk panels that move the gift from the player's hand to the seated character's
 * hand, followed by a notice and the question. Each step hides the panel the previous one showed,
 * so the Invoke delays must stay in increasing order. The "chance" key cleared at Start allows one
 * retry before failss.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level5 : MonoBehaviour
{
    public GameObject camera_in_room, notice, permission_question, question, getmorechance, class_camera_room;
    public GameObject conversation1, conversation2, conversation3, gift_in_player_hand, gift_in_sitting_girl_hand;
    public GameObject talk1, talk2, talk3, talk4, talk5;
    public gameplay gp;
    public AnimationClip talk;

    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.DeleteKey("chance");
        // The seated character's gift starts hidden and appears only at talking5, while the
        // player's copy is hidden at talking1.
        gift_in_sitting_girl_hand.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider coll)
    {
        if (coll.gameObject.tag.Equals("roll"))
        {
            // Hiding the tagged object means that, when it is the touched collider, later
            // OnTriggerStay calls do not queue the timers again.
            GameObject.FindWithTag("roll").SetActive(false);
            gp.StopTimer = false;
            camera_in_room.SetActive(true);
            Invoke("playscreen_off", 2.5f);
            // Seconds from the roll trigger: screen call at 2.5, panels at 4, 10 and 18, main
            // camera back at 21.
            Invoke("conversation1fun", 4);
            Invoke("conversation2fun", 10);
            Invoke("conversation3fun", 18);
            Invoke("room_camera_off", 21);
        }
        if (coll.gameObject.tag.Equals("roll1"))
        {
            GameObject.FindWithTag("roll1").SetActive(false);
            // Seconds from the roll1 trigger: camera at 2.5, talks at 6, 13, 19, 26 and 32, notice
            // at 36, question at 42. Invoke resolves names at run time, so a renamed method is not
            // called.
            Invoke("controlss", 2.5f);
            Invoke("talking1", 6);
            Invoke("talking2", 13);
            Invoke("talking3", 19);
            Invoke("talking4", 26);
            Invoke("talking5", 32);
            Invoke("permissions", 36);
            Invoke("questions", 42);
        }

    }

    void conversation1fun()
    {
        gp.onclick_level_canvas_button(5);
        conversation1.SetActive(true);
    }
    void conversation2fun()
    {
        gp.onclick_level_canvas_button(5);
        conversation2.SetActive(true);
        conversation1.SetActive(false);

    }
    void conversation3fun()
    {
        gp.onclick_level_canvas_button(5);
        conversation2.SetActive(false);
        conversation3.SetActive(true);
        gift_in_player_hand.SetActive(true);
    }
    void playscreen_off()
    {
        gp.onclick_level_canvas_button(5);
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
        // StopAll over 0.1 s replaces the current clip with the talk clip as the class camera
        // takes over.
        GetComponent<Animation>().CrossFade(talk.name, 0.1f, PlayMode.StopAll);
        gp.onclick_level_canvas_button(5);
        class_camera_room.SetActive(true);
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = false;
        gp.onclick_level_canvas_button(5);
        // conversation3 is hidden both here and in talking1.
        conversation3.SetActive(false);
    }
    void talking1()
    {
        gp.onclick_level_canvas_button(5);
        talk1.SetActive(true);
        conversation3.SetActive(false);
        gift_in_player_hand.SetActive(false);
    }
    void talking2()
    {
        gp.onclick_level_canvas_button(5);
        talk2.SetActive(true);
        talk1.SetActive(false);
    }
    void talking3()
    {
        gp.onclick_level_canvas_button(5);
        talk3.SetActive(true);
        talk2.SetActive(false);
    }
    void talking4()
    {
        gp.onclick_level_canvas_button(5);
        talk4.SetActive(true);
        talk3.SetActive(false);
    }
    void talking5()
    {
        gp.onclick_level_canvas_button(5);
        talk5.SetActive(true);
        talk4.SetActive(false);
        // This is where the gift changes hands: the seated character's copy appears after the
        // player's copy was hidden at talking1.
        gift_in_sitting_girl_hand.SetActive(true);
    }


    void permissions()
    {
        talk5.SetActive(false);
        gp.onclick_level_canvas_button(5);
        notice.SetActive(true);
    }
    void questions()
    {
        notice.SetActive(false);
        gp.onclick_level_canvas_button(5);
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
            // GetInt gives 0 for the key Start deleted, so the first value 1 shows getmorechance
            // and stores 1; the next value 1 calls failss.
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
