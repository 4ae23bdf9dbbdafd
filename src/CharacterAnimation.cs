/*
 * Cross-fades a child Animation between walking and idle, enabling the footstep sound only while
 * walking.
 */
using UnityEngine;

public class CharacterAnimation : MonoBehaviour 
{
	 Animation anim;
    public AudioSource Stepssound;
	 // Use this for initialization
	 void Start () {
		Stepssound.enabled = false;
		// Move and Idle rely on Start having assigned this.
		anim = GetComponentInChildren<Animation>();
	}
	
public void Move(){
anim.CrossFade("walking");
Stepssound.enabled = true;
		}

public void Idle(){
		anim.CrossFade("idle");
		Stepssound.enabled = false;
		}



}
