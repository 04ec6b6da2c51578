/*
 * Starts the ZZAnim state after a random delay of 0 to 2 seconds on Awake and on each enable, so
 * copies start out of step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ZAnimController : MonoBehaviour {

	public Animator anim;

	void Awake() {
		replay ();
	}

	void OnEnable() {
		replay ();
	}

	IEnumerator delayThenPlay() {
		anim.StopPlayback ();
		yield return new WaitForSeconds (UnityEngine.Random.Range(0f, 2f));
		anim.Play ("ZZAnim");
	}


	public void replay() {
		// Awake and the first OnEnable both call this, and stopping coroutines first keeps only
		// one pending delay.
		StopAllCoroutines ();
		StartCoroutine (delayThenPlay ());
	}
}
