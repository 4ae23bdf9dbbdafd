/*
 * Runs a level as two timed cutscenes set off by trigger volumes, then ends in a yes/no question
 * whose answers arrive through UI callbacks. Touching the object tagged roll shows the room
 * camera, queues three conversation panels and hands back to the main camera. Touching roll1
 * switches to the class camera, seats the character with the looping sit clip, and later raises
 * the question. The Invoke timers are the only link between steps, so each step expects the
 * earlier ones to have run. The "chance" PlayerPrefs key, cleared at Start, gives one extra try
 * before gp.failss is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Level3 : MonoBehaviour
{
    public GameObject camera_in_room, permission_question, question, getmorechance, notice, class_camera_room;
    public GameObject conversation1, conversation2, conversation3, coke_hand, chair, coke, coke_in_canteen;
    public gameplay gp;
    public AnimationClip sit;


    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.DeleteKey("chance");
        // Layer 1 and a looping wrap mode keep the sit clip playing above lower layers once it is
        // cross-faded in.
        GetComponent<Animation>()[sit.name].layer = 1;
        GetComponent<Animation>()[sit.name].wrapMode = WrapMode.Loop;
        // Both coke props start hidden; conversation3fun shows the canteen one and controlss shows
        // the other.
        coke.SetActive(false);
        coke_in_canteen.SetActive(false);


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
            // OnTriggerStay calls no longer see it and the timers are not queued again.
            GameObject.FindWithTag("roll").SetActive(false);
            gp.StopTimer = false;
            camera_in_room.SetActive(true);
            // Delays are seconds from this trigger, all queued at once: panels at 2.5, 8 and 14 s,
            // main camera back at 19 s. Invoke finds methods by name at run time, so a renamed
            // method is simply not called.
            Invoke("conversation1fun", 2.5f);
            Invoke("conversation2fun", 8);
            Invoke("conversation3fun", 14);
            Invoke("room_camera_off", 19);
        }
        if (coll.gameObject.tag.Equals("roll1"))
        {
            // conversation3 stays visible after the first cutscene and is cleared only here.
            conversation3.SetActive(false);
            GameObject.FindWithTag("roll1").SetActive(false);
            Invoke("camerasss", 2);
            Invoke("controlss", 2.5f);
            Invoke("questions", 7);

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
        coke_in_canteen.SetActive(true);
    }
    void set_class_number()
    {
        gp.onclick_level_canvas_button(5);
    }
    void room_camera_off()
    {
        coke_in_canteen.SetActive(false);
        camera_in_room.SetActive(false);
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = true;
        gp.StopTimer = true;
        gp.onclick_level_canvas_button(0);
        coke_hand.SetActive(true);

    }
    void camerasss()
    {
        class_camera_room.SetActive(true);
        gp.StopTimer = false;
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = false;
    }
    void controlss()
    {
        coke_hand.SetActive(false);
        chair.SetActive(true);
        gp.onclick_level_canvas_button(5);
        permission_question.SetActive(true);
        class_camera_room.SetActive(true);
        coke.SetActive(true);
        chair.SetActive(true);
        GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = false;
        // StopAll with a 0.1 s fade replaces whatever clip is playing with the looping sit pose.
        GetComponent<Animation>().CrossFade(sit.name, 0.1f, PlayMode.StopAll);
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
            // GetInt returns 0 for the missing key, so after Start clears it, a first value 1
            // shows getmorechance and stores 1, and the next value 1 calls failss.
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
        // Callback of the extra-chance panel: value 1 reopens the question for the one retry,
        // value 2 closes both panels and calls failss.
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
