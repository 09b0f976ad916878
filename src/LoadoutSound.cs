/*
 * Plays one character sound at a time: each method starts its own AudioSource and stops the other
 * seven, so any call cuts off the sound the previous one started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadoutSound : MonoBehaviour {

	/// <summary>
	/// All eight sources must be assigned, because every method touches each of them.
	/// </summary>
	public AudioSource flipCoin;
	public AudioSource flipSpects;
	public AudioSource headoutRobo;
	public AudioSource flipGalssBasha;
	public AudioSource walkRobo;
	public AudioSource walkRajini;
	public AudioSource gum;
	public AudioSource KabaliChair;

	/// <summary>
	/// A new sound needs its own method, plus a Stop call for it in every existing method. Stop on
	/// a source that is not playing does nothing.
	/// </summary>
	void FlipCoin() {
		flipCoin.Play ();
		flipSpects.Stop ();
		headoutRobo.Stop ();
		flipGalssBasha.Stop ();
		walkRobo.Stop ();
		walkRajini.Stop ();
		gum.Stop ();
		KabaliChair.Stop ();
	}

	void FlipSpects() {
		flipCoin.Stop ();
		flipSpects.Play ();
		headoutRobo.Stop ();
		flipGalssBasha.Stop ();
		walkRobo.Stop ();
		walkRajini.Stop ();
		gum.Stop ();
		KabaliChair.Stop ();
	}

	void HeadoutRobo() {
		flipCoin.Stop ();
		flipSpects.Stop ();
		headoutRobo.Play ();
		flipGalssBasha.Stop ();
		walkRobo.Stop ();
		walkRajini.Stop ();
		gum.Stop ();
		KabaliChair.Stop ();
	}

	void FlipGalssBasha() {
		flipCoin.Stop ();
		flipSpects.Stop ();
		headoutRobo.Stop ();
		flipGalssBasha.Play ();
		walkRobo.Stop ();
		walkRajini.Stop ();
		gum.Stop ();
		KabaliChair.Stop ();
	}

	void WalkRobo() {
		flipCoin.Stop ();
		flipSpects.Stop ();
		headoutRobo.Stop ();
		flipGalssBasha.Stop ();
		walkRobo.Play ();
		walkRajini.Stop ();
		gum.Stop ();
		KabaliChair.Stop ();
	}

	void WalkRajini() {
		flipCoin.Stop ();
		flipSpects.Stop ();
		headoutRobo.Stop ();
		flipGalssBasha.Stop ();
		walkRobo.Stop ();
		walkRajini.Play ();
		gum.Stop ();
		KabaliChair.Stop ();
	}

	void Gum() {
		flipCoin.Stop ();
		flipSpects.Stop ();
		headoutRobo.Stop ();
		flipGalssBasha.Stop ();
		walkRobo.Stop ();
		walkRajini.Stop ();
		gum.Play ();
		KabaliChair.Stop ();
	}

	void kabaliChair() {
		flipCoin.Stop ();
		flipSpects.Stop ();
		headoutRobo.Stop ();
		flipGalssBasha.Stop ();
		walkRobo.Stop ();
		walkRajini.Stop ();
		gum.Stop ();
		KabaliChair.Play ();
	}
}
