/*
 * Drives a vehicle's lamp visuals by swapping renderer materials. Public methods set boolean flags
 * and reset a shared countdown, and Update uses that countdown to blink the left and right
 * indicator lamps. Brake and reverse lamps switch at once when their methods are called. The
 * headlight toggle also enables or disables two spotlight objects. Start stores the three
 * materials and adds an AudioSource holding the horn clip.
 */
using UnityEngine;

public class CarLights : MonoBehaviour {
	public float delay;
	public Material lightOnMaterial;
	public Material lightOnMaterialPovorot;
	public Material lightOffMaterial;
	public GameObject backLeftLight;
	public GameObject backRightLight;
	public GameObject frontLeftLight;
	public GameObject frontRightLight;
	public GameObject rearLight;
	public GameObject stopLight;
	public GameObject frontLight;
	public GameObject spotlight1;
	public GameObject spotlight2;
	public AudioClip horn;
	bool leftLightOn, rightLightOn, stopLightOn, rearLightOn, frontLightOn, emergencyLightOn;
	/// <summary>
	/// Shared countdown for both indicator sides, so left, right and emergency blinking stay in
	/// phase; each indicator toggle resets it to delay.
	/// </summary>
	float time;
	Material lightOnMaterialInst;
	Material lightOnMaterialPovorotInst;
	Material lightOffMaterialInst;
	AudioSource audioS;

	void Start () {
		lightOnMaterialInst = lightOnMaterial;
		lightOffMaterialInst = lightOffMaterial;
		lightOnMaterialPovorotInst = lightOnMaterialPovorot;
		audioS = gameObject.AddComponent<AudioSource>();
		audioS.clip = horn;
	}

	void Update () {
		time-=Time.deltaTime;
		if (leftLightOn) {
			// Blink cycle with delay = 1: time falls from 1 to 0.5 with the lamps off, then from
			// 0.5 to 0 with them on, then wraps back to 1. The frame that wraps changes no
			// material.
			if (time<0) {
				time = delay;
			} else if (time<delay*0.5f) {
				backLeftLight.renderer.material = lightOnMaterialPovorotInst;
				frontLeftLight.renderer.material = lightOnMaterialPovorotInst;
			} else {
				backLeftLight.renderer.material = lightOffMaterialInst;
				frontLeftLight.renderer.material = lightOffMaterialInst;
			}
		}
		// Reads time after the left branch may have reset it, so both sides show the same phase
		// when both flags are set.
		if (rightLightOn) {
			if (time<0) {
				time = delay;
			} else if (time<delay*0.5f) {
				backRightLight.renderer.material = lightOnMaterialPovorotInst;
				frontRightLight.renderer.material = lightOnMaterialPovorotInst;
			} else {
				backRightLight.renderer.material = lightOffMaterialInst;
				frontRightLight.renderer.material = lightOffMaterialInst;
			}
		}
	}

	public void OnLeftLight () {
		// All four lamps are cleared first because Update stops touching a side once its flag is
		// false, which would otherwise leave a lit lamp stuck on.
		OffLeftRightLight ();
		// Pressing left during emergency mode clears the flag first, so the toggle below leaves
		// only the left side blinking instead of switching it off.
		if (emergencyLightOn) {
			emergencyLightOn = false;
			leftLightOn = false;
		}
		rightLightOn=false;
		leftLightOn=!leftLightOn;
		time = delay;
	}

	public void OnRightLight () {
		OffLeftRightLight ();
		if (emergencyLightOn) {
			emergencyLightOn = false;
			rightLightOn = false;
		}
		leftLightOn=false;
		rightLightOn=!rightLightOn;
		time = delay;
	}

	public void OffLeftRightLight () {
		backLeftLight.renderer.material = lightOffMaterialInst;
		frontLeftLight.renderer.material = lightOffMaterialInst;
		backRightLight.renderer.material = lightOffMaterialInst;
		frontRightLight.renderer.material = lightOffMaterialInst;
	}

	/// <summary>
	/// Sets both indicator flags together; a later OnLeftLight or OnRightLight call ends this mode.
	/// </summary>
	public void EmergencyLight () {
		emergencyLightOn = !emergencyLightOn;
		OffLeftRightLight ();
		time = delay;
		if (emergencyLightOn) {
			rightLightOn = true;
			leftLightOn = true;
		} else {
			rightLightOn = false;
			leftLightOn = false;
		}
	}

	public void RearMove (bool on) {
		rearLight.renderer.material = on?lightOnMaterialInst:lightOffMaterialInst;
	}

	public void StopMove (bool on) {
		stopLight.renderer.material = on?lightOnMaterialInst:lightOffMaterialInst;
	}

	public void FrontLight () {
		frontLightOn = !frontLightOn;
		if (frontLightOn) {
			frontLight.renderer.material = lightOnMaterialInst;
			spotlight1.SetActive(true);
			spotlight2.SetActive(true);
		} else {
			frontLight.renderer.material = lightOffMaterialInst;
			spotlight1.SetActive(false);
			spotlight2.SetActive(false);
		}
	}

	public void Horn () {
		audio.Play();
	}
}
