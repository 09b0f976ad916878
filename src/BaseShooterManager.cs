/*
 * Drives shooter props from trigger contacts: when a collider tagged BaseShooter or Octopus enters
 * this trigger, it starts that prop's shooting animation, turns on and plays its particle children
 * and, if MainMenu.isSound is set, queues the Shoot clip; leaving the trigger switches the prop
 * back to idle.
 */
using UnityEngine;

public class BaseShooterManager : MonoBehaviour {

	public AudioSource Shoot;

	void OnTriggerEnter(Collider other) {
		if (other.GetComponent<Collider>().gameObject.tag == "BaseShooter") {
			other.GetComponent<Animator>().Play ("BaseShooterShoot1");
			other.transform.GetChild(0).gameObject.SetActive (true);
			other.transform.GetChild(1).gameObject.SetActive (true);
			other.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();
			other.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>().Play();
			if (MainMenu.isSound) {
				// The clip starts 0.6 s after the animation begins, against 0.1 s for the Octopus.
				Shoot.PlayDelayed (0.6f);
			}
		}

		if (other.GetComponent<Collider>().gameObject.tag == "Octopus") {
			// The Octopus keeps its Animator on the parent and has a single particle child at
			// index 0.
			other.transform.parent.GetComponent<Animator>().Play ("OctopusShooting");
			other.transform.GetChild(0).gameObject.SetActive (true);
			other.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();
			if (MainMenu.isSound) {
				Shoot.PlayDelayed (0.1f);
			}
		}
	}

	/// <summary>
	/// Exit stops the particles but leaves the children active, and stops Shoot whether or not
	/// sound is on.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if (other.GetComponent<Collider>().gameObject.tag == "BaseShooter") {
			other.GetComponent<Animator>().Play ("BaseShooterIdle");
			other.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Stop();
			other.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>().Stop();
			Shoot.Stop ();
		}

		if (other.GetComponent<Collider>().gameObject.tag == "Octopus") {
			other.transform.parent.GetComponent<Animator>().Play ("OctopusIdle");
			other.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Stop();
			Shoot.Stop ();
		}
	}
}
