/*
 * Makes this object follow alvo on the chosen axes, keeping the offset it had at Start and
 * updating once per fixed step; axes left unchecked keep their current value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CopyFollow : MonoBehaviour
{
	public Transform alvo;
	public bool copyX = true;
	public bool copyY = true;
	public bool copyZ = true;
	Vector3 offSet;
	Transform eu;

	void Start ()
	{
		eu = transform;
		// alvo must be set before Start, as the offset is taken from it here.
		offSet = eu.position - alvo.position;
		StartCoroutine (Follow ());
	}

	IEnumerator Follow ()
	{
		while (true) {
			if (alvo) {
				Vector3 newPos = eu.position;
				if (copyX) {
					newPos.x = alvo.position.x + offSet.x;
				}
				if (copyY) {
					newPos.y = alvo.position.y + offSet.y;
				}
				if (copyZ) {
					newPos.z = alvo.position.z + offSet.z;
				}
				eu.position = newPos;
			}
			yield return new WaitForFixedUpdate ();
		}
	}
}
