/*
 * State hooks for scenes that StateMachine drives; every default does nothing and escape is
 * allowed.
 */
using UnityEngine;

public class BaseScene : MonoBehaviour {
	
	/// <summary>
	/// StateMachine calls this before a scene load and Unity calls OnDestroy on destruction, so an
	/// override may run twice.
	/// </summary>
	public virtual void OnDestroy() {

	}

	public virtual void onNoAds() {

	}

	public virtual bool isEscapeAllowed() {
		return true;
	}


	public virtual void StateMain() {
	}

	public virtual void StatePlay() {
	}

	public virtual void StatePause() {
		
	}

	public virtual void StateShop() {
		
	}
	
	public virtual void StateOptions() {
		
	}
	
	public virtual void StateTutorial() {
		
	}

	public virtual void StateRateUs() {
		
	}
	
	public virtual void StateGameOver() {
		
	}

	public virtual void StateContinue() {
		
	}
}
