using UnityEngine;

/// <summary>
/// The kart on its Rigidbody, driven by the player with the input axes or by the AI along the track
/// points; it takes and uses items and tells TrackController the points it passes.
/// </summary>
public class KartController : MonoBehaviour
{
	public int carID;
	public bool IA;
	public IALevel iaLevel;
	public float speed = 15f;
	public float aceleration = 6f;
	public float gripness = 3f;
	public float turnSpeed = 120f;
	public float moveMag;
	public Item item = Item.NONE;
	// Newest first; the results screen shows them.
	public Item[] lastItems = { Item.NONE, Item.NONE, Item.NONE };
	public Upgrades upgrades;
	[HideInInspector]
	public SkinSetter st;

	Transform me;
	Rigidbody rig;
	TrackPoint[] expected;
	TrackPoint nextPoint;
	float forwardSpeed;
	float spin;
	float boostTime;
	float starTime;

	void Start ()
	{
		me = transform;
		rig = GetComponent<Rigidbody> ();
		st = GetComponent<SkinSetter> ();
		upgrades.Start (this);

		// Until it has passed one, the kart waits for the start point, id 0.
		foreach (TrackPoint t in FindObjectsOfType<TrackPoint> ()) {
			if (t.GetPointID () == 0) {
				nextPoint = t;
			}
		}
		expected = new TrackPoint[] { nextPoint };

		if (!IA) {
			TrackController.Instance.SetPlayer (carID);
		}
	}

	void Update ()
	{
		if (!IA && item != Item.NONE && Input.GetKeyDown (KeyCode.Space)) {
			UseItem ();
		}
	}

	void FixedUpdate ()
	{
		TrackController.Instance.SetMyCarPosition (carID, Vector3.Distance (me.position, nextPoint.transform.position));

		GameState state = TrackController.Instance.state;
		if (state != GameState.RACE && state != GameState.END) {
			return;
		}

		float dt = Time.fixedDeltaTime;
		boostTime -= dt;
		if (starTime > 0) {
			starTime -= dt;
			if (starTime <= 0) {
				GetComponentInChildren<StarShiner> ().StopShine ();
			}
		}

		if (spin > 0) {
			// A hit kart slows to a stop while it spins.
			spin -= dt;
			me.Rotate (Vector3.up * 720f * dt);
			rig.velocity = Vector3.Lerp (rig.velocity, Vector3.zero, dt * 3f);
			forwardSpeed = 0;
		} else {
			float turn, throttle;
			if (IA) {
				Vector3 aim = nextPoint.transform.position + nextPoint.transform.right * nextPoint.bestPlace;
				turn = Mathf.Clamp (Vector3.Dot (me.right, (aim - me.position).normalized) * 3f, -1f, 1f);
				throttle = 1;
			} else {
				turn = Input.GetAxis ("Horizontal");
				throttle = Input.GetAxis ("Vertical");
			}
			float top = speed * (boostTime > 0 ? 1.5f : 1f) * (starTime > 0 ? 1.2f : 1f);
			forwardSpeed = Mathf.MoveTowards (forwardSpeed, throttle * top, aceleration * dt);
			me.Rotate (Vector3.up * turn * turnSpeed * dt);
			// Grip sets how fast the velocity follows the heading.
			rig.velocity = Vector3.Lerp (rig.velocity, me.forward * forwardSpeed, gripness * dt);
		}
		moveMag = rig.velocity.magnitude;
	}

	void OnTriggerEnter (Collider other)
	{
		TrackPoint point = other.GetComponent<TrackPoint> ();
		if (point != null && System.Array.IndexOf (expected, point) >= 0) {
			expected = point.next;
			nextPoint = point.next [point.ReturnRandomNextID ()];
			TrackController.Instance.SetMyCarNewPoint (carID, point);
		}

		ItemBlock block = other.GetComponent<ItemBlock> ();
		if (block != null && !block.got && item == Item.NONE) {
			block.GotItem ();
			item = (Item)Random.Range ((int)Item.MISSILE, (int)Item.STAR + 1);
			if (IA) {
				Invoke ("UseItem", Random.Range (1f, 3f));
			}
		}

		OilSplat oil = other.GetComponent<OilSplat> ();
		if (oil != null && oil.onUse) {
			MissileHit ();
		}
	}

	void UseItem ()
	{
		switch (item) {
		case Item.MISSILE:
			ObjectPool.Instance.FireMissile (carID, me.position + me.forward * 3f + Vector3.up);
			break;
		case Item.OIL:
			ObjectPool.Instance.SplatOil (me.position - me.forward * 3f);
			break;
		case Item.BOMB:
			ObjectPool.Instance.DropDinamite (me.position - me.forward * 3f);
			break;
		case Item.TURBO:
			boostTime = 1f;
			forwardSpeed = speed * 1.5f;
			GetComponentInChildren<TurboAnimation> ().PlayTurbo ();
			break;
		case Item.STAR:
			starTime = 5f;
			GetComponentInChildren<StarShiner> ().Shine ();
			break;
		}
		lastItems [2] = lastItems [1];
		lastItems [1] = lastItems [0];
		lastItems [0] = item;
		item = Item.NONE;
	}

	/// <summary>
	/// Missiles, bombs and oil stop the kart and spin it for a second, unless its star is on.
	/// </summary>
	public void MissileHit ()
	{
		if (starTime <= 0) {
			spin = 1f;
		}
	}

	public void TransformIntoIA ()
	{
		IA = true;
	}

	/// <summary>
	/// The kart has finished its third lap; the player's opens the results.
	/// </summary>
	public void SetEnd ()
	{
		if (TrackController.Instance.karts [carID].player) {
			TrackController.Instance.SetEndGame ();
		}
	}
}
