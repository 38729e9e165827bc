/*
 * Spins the object by giro degrees per second on each axis, one step per physics update, and
 * ChangeSpeed replaces that rate.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

	public Vector3 giro;
	Transform t;

	// Use this for initialization
	public void Start () {
		t = transform;
	}
	
	public void FixedUpdate () {

		t.Rotate (giro * Time.deltaTime);
	}

	public void ChangeSpeed(Vector3 _newSpeed){
		giro = _newSpeed;
	}
}
