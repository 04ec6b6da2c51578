/*
 * Relays four parameterless calls to matching public delegate fields, so listeners can subscribe
 * without knowing the caller; step plays a footstep through the MySoundManager singleton.
 */
using UnityEngine;

public class AnimHandler : MonoBehaviour {

  	public delegate void ActionDelegate();

    /// <summary>
    /// Each field starts as an empty delegate, so invoking it with no subscribers does nothing
    /// instead of throwing; assigning with = drops earlier subscribers.
    /// </summary>
    public ActionDelegate onRollCompleteEvent = delegate{};
    public ActionDelegate onHitCompleteEvent = delegate{};
    public ActionDelegate onGateCollectedEvent = delegate{};
    public ActionDelegate onEatAnimCompleteEvent = delegate{};
    

    public void onRollComplete() {
        onRollCompleteEvent();
    }

    public void onHitComplete() {
        onHitCompleteEvent();
    }

    public void onGateCollected() {
        onGateCollectedEvent();
    }

    public void onEatComplete() {
        onEatAnimCompleteEvent();
    }

    public void step() {
        MySoundManager.instance.playStep();
    }
    
}
