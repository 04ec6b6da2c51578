/*
 * Eases the camera toward a target in LateUpdate, after other updates that frame; setTarget starts
 * the move, and setPosition snaps and stops it.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour {

	private enum CamStates {
		Idle,
		Moving
	};

	private CamStates _state;

	private Vector3 _target;

	private float _speed;

	void Awake() {
		_state = CamStates.Idle;
	}

    public void setPosition(Vector3 vec) {
		_state = CamStates.Idle;
        transform.position = vec;
    }

	public Vector3 Target {
		get { return _target; }
	}

	public void setTarget (Vector3 vec) {

		_state = CamStates.Idle;

		_target = vec;
		_state = CamStates.Moving;
	} 
	
	void LateUpdate () {
		if (_state == CamStates.Moving) {
              
			// Speed is the squared distance, floored at 0.2 units per second: at distance 3 the
			// step is 9*deltaTime, at distance 0.1 it is 0.2*deltaTime.
			float multiplier = Mathf.Max((_target - transform.position).sqrMagnitude, 0.2f);

			// MoveTowards never passes the target, so the last step lands on it exactly.
			transform.position = Vector3.MoveTowards(transform.position, _target, Time.deltaTime * multiplier);

			if ((_target - transform.position).sqrMagnitude <= 0) {
				Debug.Log("Camera follow over");
				_state = CamStates.Idle;
				transform.position = _target;
			}
		}
	}
		
	IEnumerator moveToTarget() {
		while (true) {
			// Same easing with a 0.1 floor; it stops within about 0.03 units, since a sqrMagnitude
			// of 0.001 is that distance squared.
			float step = Mathf.Max((_target - transform.position).sqrMagnitude, 0.1f);
            transform.position = Vector3.MoveTowards(transform.position, _target, Time.deltaTime * step);
			if ((_target - transform.position).sqrMagnitude <= 0.001f) {
				break;			
			} 
			yield return null;
		}
		yield return null;
	}



}
