/*
 * Runs one timed level scene: on start it shows only the character, joystick and student whose
 * index matches the stored "player_select" value, and after 8 seconds play_screen_on swaps the
 * intro camera for the main camera and opens panel 0. Each frame the timer counts down, and at
 * zero failss runs one second later. canvas_number picks the single visible entry of canvas_items,
 * so panels change only through onclick_level_canvas_button, which also sets the time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gameplay : MonoBehaviour
{

	public int canvas_number;
	public GameObject taskOpenButton;
	public GameObject taskCloseButton;
	/// <summary>
	/// Build index of this scene, recorded in Start; Restart reloads it and Next loads the index
	/// after it.
	/// </summary>
	public static int my_Scene;
	public GameObject WayPoint;
	public GameObject new_camera;
	public GameObject joystick1;
	public GameObject joystick2;
	public AudioClip sound;
	public AudioSource source;

	public Transform Player;
	public GameObject[] CharSelArray;
	public GameObject[] joystickArray;
	public GameObject[] canvas_items;
	public GameObject []students;


	/// <summary>
	/// These statics are reset in Start, so their 0/1 flags apply per scene load.
	/// </summary>
	public static int way_bool, clearcount, failcount;

	public Text timeremains;
	public float timeremining = 1;
	int minutes, seconds;
	public bool StopTimer;

	// Use this for initialization
	void Start()
	{

		StopTimer = true;
       
        way_bool = 0;
		clearcount = 1;
		failcount = 1;
		Time.timeScale = 1;
		canvas_number = 4;
		Invoke("play_screen_on", 8f);
		my_Scene = SceneManager.GetActiveScene().buildIndex;

		for (int i = 0; i < CharSelArray.Length; i++)
		{
			if (i == PlayerPrefs.GetInt("player_select"))
			{
				CharSelArray[i].SetActive(true);
				joystickArray[i].SetActive(true);
				students[i].SetActive(true);
			}
			else
			{
				CharSelArray[i].SetActive(false);
				joystickArray[i].SetActive(false);
				students[i].SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		Player = GameObject.FindGameObjectWithTag("Player").transform;

		if (StopTimer)
		{
			timeremining -= Time.deltaTime;
			// The float is cast to int before dividing, so 125.4 seconds gives 2 and 5, shown as
			// "02:05".
			minutes = (int)timeremining / 60;
			seconds = (int)timeremining % 60;
			timeremains.text = string.Format("{0:00}:{1:00}", minutes, seconds);
			if (timeremining <= 0)
			{
				timeremining = 0;
				// Clearing StopTimer ends the countdown, so failss is scheduled only once.
				StopTimer = false;
				Invoke("failss", 1.0f);
			}
		}

		if (way_bool == 0)
		{
			// Parenting makes the waypoint follow the player; way_bool keeps this to one time per
			// load.
			WayPoint.transform.parent = Player.transform;
			way_bool = 1;
		}

		// Runs every frame, so any panel toggled elsewhere is reset to match canvas_number.
		for (int j = 0; j < canvas_items.Length; j++)
		{
			if (j == canvas_number)
			{
				canvas_items[j].SetActive(true);
			}
			else
			{
				canvas_items[j].SetActive(false);
			}
		}
	}

	public void onclick_level_canvas_button(int canvas_value)
	{

		canvas_number = canvas_value;
		// Panels 0 and 5 keep the game running; every other panel closes the task list and freezes
		// time, and panel 2 also requests a pause ad.
		if (canvas_number == 0 || canvas_number == 5)
		{
			Time.timeScale = 1;
		}
		else
		{
			TaskCloseClick();
			Time.timeScale = 0;
			if (canvas_number == 2)
			{
				AdsCallerManager.Instance.PauseAdCall();
			}
		}
	}

	public void play_screen_on()
	{
		onclick_level_canvas_button(0);
		new_camera.SetActive(false);
		GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = true;
	}

	public void back_to_menu()
	{
		source.PlayOneShot(sound, 0.5f);
		SceneManager.LoadScene("menu");
	}

	public void Restart()
	{
		source.PlayOneShot(sound, 0.5f);
		SceneManager.LoadScene(my_Scene, LoadSceneMode.Single);
	}

	public void Next()
	{
		SceneManager.LoadScene(my_Scene + 1);
		source.PlayOneShot(sound, 0.5f);
	}

	public void TaskOpenClick()
	{
		taskOpenButton.SetActive(false);
		taskCloseButton.SetActive(true);
	}

	public void TaskCloseClick()
	{
		taskOpenButton.SetActive(true);
		taskCloseButton.SetActive(false);
	}

	public void failss()
	{
		onclick_level_canvas_button(3);
		if (failcount.Equals(1))
		{
			failcount = 0;
		}
		Time.timeScale = 0;
		AdsCallerManager.Instance.LevelFailedAdCall();
	}

	public void Clear()
	{
		onclick_level_canvas_button(1);
		if (clearcount.Equals(1))
		{
			// clearcount makes the "Lock" value, the current build index, get saved once per load.
			PlayerPrefs.SetInt("Lock", SceneManager.GetActiveScene().buildIndex);
			clearcount = 0;
		}
		AdsCallerManager.Instance.LevelCompleteAdCall();
	}
}
