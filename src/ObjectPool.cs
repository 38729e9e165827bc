using UnityEngine;

/// <summary>
/// Holds the pooled explosions and kart items as its children and sets off the first of a kind
/// that is not on use; each parks back at the pool's origin after use.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	Explosion[] explosions;
	Foguete[] foguetes;
	OilSplat[] oils;
	Dinamite[] dinamites;

	private static ObjectPool instance;
	public static ObjectPool Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<ObjectPool> ();
			return instance;
		}
	}

	void Start ()
	{
		explosions = GetComponentsInChildren<Explosion> ();
		foguetes = GetComponentsInChildren<Foguete> ();
		oils = GetComponentsInChildren<OilSplat> ();
		dinamites = GetComponentsInChildren<Dinamite> ();
	}

	public void Explode (bool _push, float _force, float _size, Vector3 _pos)
	{
		foreach (Explosion e in explosions) {
			if (!e.onUse) {
				e.Explode (_push, _force, _size, _pos);
				return;
			}
		}
	}

	public void FireMissile (int _owner, Vector3 _pos)
	{
		foreach (Foguete f in foguetes) {
			if (!f.onUse) {
				f.FireAtNext (_owner, _pos);
				return;
			}
		}
	}

	public void SplatOil (Vector3 _pos)
	{
		foreach (OilSplat o in oils) {
			if (!o.onUse) {
				o.SplatSomeOil (_pos);
				return;
			}
		}
	}

	public void DropDinamite (Vector3 _pos)
	{
		foreach (Dinamite d in dinamites) {
			if (!d.onUse) {
				d.DropDinamite (_pos);
				return;
			}
		}
	}
}
