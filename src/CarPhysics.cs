/*
 * Moves the car each frame from the Vertical and Horizontal axes by writing the transform position
 * directly. Update turns throttle into a local forward speed, rotates it into world space, adds a
 * lagging drift term and gravity, then snaps the car to carHeight above any ground hit by a
 * downward ray. UpdateWheels raycasts under each wheel to set its spin and suspension. It then
 * hands the combined wheel normals and the drift to the CarModelTransform on the same object.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarPhysics : MonoBehaviour
{
	public float speed;

	private Vector3 move;

	public float tireGrip = 1f;

	public float turnSpeed;

	public float sideGrip;

	public float turnStopSmooth;

	public float breakGrip;

	public float gravity;

	private float verticalSpeed;

	private Vector3 relativeSpeed;

	private Vector3 driftSpeed;

	private float turnVelocity;

	private float grip;

	private Transform t;

	public WheelController[] wheels;

	public float wheelDistanceMax;

	public float wheelSize;

	public float carHeight;

	private Vector2 input;

	public bool onGround;

	private CarModelTransform carModel;

	public virtual void Start()
	{
		t = base.transform;
		grip = tireGrip;
		carModel = GetComponent<CarModelTransform>();
	}

	public virtual void Update()
	{
		float deltaTime = Time.deltaTime;
		input.y = Input.GetAxis("Vertical");
		if (Input.GetAxis("Horizontal") == 0)
		{
			// With no steering input the turn rate eases toward zero, and input.x keeps its last
			// value.
			turnVelocity = Mathf.Lerp(turnVelocity, 0f, deltaTime * turnStopSmooth);
		}
		else
		{
			input.x = Input.GetAxis("Horizontal");
			turnVelocity = input.x * turnSpeed * deltaTime;
		}
		if (Input.GetKey(KeyCode.Space))
		{
			input.y = 0;
			// Space brakes by dropping throttle and moving grip toward breakGrip. Grip is the lerp
			// rate of forward speed, so lower grip makes speed change more slowly.
			grip = Mathf.MoveTowards(grip, breakGrip, deltaTime * 3f);
		}
		else
		{
			grip = Mathf.MoveTowards(grip, tireGrip, deltaTime * 3f);
		}
		relativeSpeed.z = Mathf.Lerp(relativeSpeed.z, input.y * speed, deltaTime * grip);
		Vector3 velocity = t.rotation * relativeSpeed;
		// driftSpeed trails the world velocity scaled by sideGrip, so after a turn the old heading
		// lingers in move for a moment.
		driftSpeed = Vector3.Lerp(driftSpeed, velocity * sideGrip, deltaTime * 2f);
		move = velocity + driftSpeed;
		if (onGround)
		{
			// On the ground, vertical speed resets to one frame of gravity so the car stays
			// pressed down. In the air it accumulates.
			verticalSpeed = -gravity * deltaTime;
		}
		else
		{
			verticalSpeed -= gravity * deltaTime;
		}
		move.y = verticalSpeed;
		t.position += move;
		t.Rotate(t.up * turnVelocity);
		UpdateWheels();
		if (carModel)
		{
			carModel.SetSideSpeedModifier(driftSpeed);
		}
		RaycastHit hit = default(RaycastHit);
		if (Physics.Raycast(t.position, -t.up, out hit, carHeight))
		{
			Vector3 position = t.position;
			// Only y is corrected, which places the pivot exactly carHeight above the hit point.
			position.y = hit.point.y + carHeight;
			t.position = position;
			onGround = true;
		}
		else
		{
			onGround = false;
		}
	}

	public virtual void UpdateWheels()
	{
		Vector3 normals = Vector3.zero;
		for (int i = 0; i < wheels.Length; i++)
		{
			// Spin follows throttle input, not actual speed.
			wheels[i].SetSpin(input.y * speed * 50f);
			RaycastHit hit = default(RaycastHit);
			if (Physics.Raycast(wheels[i].transform.position, -Vector3.up, out hit, wheelDistanceMax))
			{
				// Compression is wheelSize minus the ray distance, e.g. size 0.5 with a hit at 0.3
				// raises the wheel 0.2. A miss counts as flat ground with an up normal.
				wheels[i].SetSuspension(wheelSize - hit.distance);
				normals += hit.normal;
			}
			else
			{
				wheels[i].SetSuspension(0f);
				normals += Vector3.up;
			}
		}
		if (carModel)
		{
			carModel.SetWheelNormalMedia(normals / 4f);
		}
	}

	public virtual void Main()
	{
	}
}
