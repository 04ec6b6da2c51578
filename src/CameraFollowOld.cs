using UnityEngine;
using System.Collections;

/// <summary>
/// Coroutine-based follow. The step is deltaTime times the squared distance, and at least
/// deltaTime times speed.
/// </summary>
public class CameraFollowOld : MonoBehaviour {

	private Vector3 _target;

	public float speed = 1;

    public void setPosition(Vector3 vec) {
        StopAllCoroutines();
        transform.position = vec;
    }

	/// <summary>
	/// Stopping coroutines first keeps more than one move from running at once.
	/// </summary>
	public void setTarget (Vector3 vec) {
		StopAllCoroutines ();
		_target = vec;
		StartCoroutine(moveToTarget ());
	} 
	

	IEnumerator moveToTarget() {
		while (true) {
			// The step shrinks as the camera gets close, down to the minimum speed, so the camera
			// reaches the target and the loop ends.
			transform.position = Vector3.MoveTowards(transform.position, _target, Time.deltaTime * Mathf.Max(speed, (_target - transform.position).sqrMagnitude));

			if ((_target - transform.position).sqrMagnitude <= 0) {
				break;			
			} 
			yield return null;
		}
		yield return null;
	}
}
