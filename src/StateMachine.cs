/*
 * Tracks the current and previous State and passes each change to currentScene before recording
 * it. A state can be deferred across a scene load: LoadSceneWithState stores it, and
 * setStateAfterStart later runs the matching State method and clears it. StatePrev and
 * refreshState reuse that same path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StateMachine : MonoBehaviour {

	protected State _state;
	protected State _prevState;
	protected State _stateAfterLoad;

	[HideInInspector]
	public BaseScene currentScene;

	protected void setState(State st) {
		_prevState = _state;
		_state = st;
	}

	public bool isState(State st) {
		return _state == st;
	}


	public void StatePrev() {
		// Going back records the state being left as previous: after Main then Shop, StatePrev
		// enters Main with _prevState Shop, so a second call returns to Shop.
		_stateAfterLoad = _prevState;
		setStateAfterStart ();
	}


	protected virtual void onSceneLoaded (Scene scene, LoadSceneMode mode)
	{
		
	}

	public void LoadSceneWithState(string sceneName, State stateAfterLoad) {
		// currentScene must be set here; its OnDestroy runs before the load starts.
		currentScene.OnDestroy ();
		_stateAfterLoad = stateAfterLoad;
		SceneManager.LoadScene (sceneName);
	}

	public void refreshState() {
		// After Main then Shop, this runs StateShop again and leaves both _state and _prevState at
		// Shop, so a later StatePrev no longer returns to Main.
		_stateAfterLoad = _state;
		setStateAfterStart ();
	}

    // returns true if setState could be referred somehow
	public bool setStateAfterStart() {
		// None returns false; any other value, including one with no case here, is cleared to None
		// and returns true.
		switch (_stateAfterLoad) {
		case State.None:
			return false;
		case State.Main:
			StateMain ();
			break;
		case State.Play:
			StatePlay ();
			break;
		case State.Pause:
			StatePause ();
			break;
		case State.GameOver:
			StateGameOver ();
			break;
		case State.Continue:
			StateContinue ();
			break;
		case State.Shop:
			StateShop ();
			break;
		case State.Options:
			StateOptions ();
			break;
		case State.Tutorial:
			StateTutorial ();
			break;
		case State.RateUs:
			StateRateUs ();
			break;
		}
		_stateAfterLoad = State.None;
		return true;
	}

	// States
	public virtual void StateMain() {
		currentScene.StateMain ();
		setState(State.Main);
	}

	public void StatePlay() {		
		// When the scene is not GameScene, the scene load is requested and the new scene enters
		// Play once it has started.
		if (!(currentScene is GameScene)) {
			LoadSceneWithState("GameScene", State.Play);
			return;
		}
		currentScene.StatePlay ();
		setState(State.Play);
	}

	public void StatePause() {
		currentScene.StatePause();
		setState(State.Pause);
	}

	public void StateGameOver() {
		currentScene.StateGameOver ();
		setState(State.GameOver);
	}

	public void StateContinue() {
		currentScene.StateContinue ();
		setState(State.Continue);
	}

	public void StateShop() {
		currentScene.StateShop();
		setState(State.Shop);
	}

	public void StateOptions() {
		currentScene.StateOptions();
		setState(State.Options);
	}

	public void StateTutorial() {
		currentScene.StateTutorial();
		setState(State.Tutorial);
	}

	public void StateRateUs() {
		currentScene.StateRateUs ();
		setState(State.RateUs);
	}



} 
