using UnityEngine;

/// <summary>
/// On the thrown HE_Grenade prefab. When the fuse burns down, zombies within Range are marked for
/// the blast (Zombie.Update then takes 7 health while HE_Grenade_Detonated is set), the explosion
/// is spawned and the grenade goes.
/// </summary>
public class HE_GrenadeFuse : MonoBehaviour {

	public float FuseTime = 2f;
	public float Range = 8f;

	void Start () {
		Invoke ("Detonate", FuseTime);
	}

	void Detonate () {
		GlobalVariables.HE_Grenade_Detonated = true;
		foreach (GameObject zombie in GlobalVariables.InstantiatedZombiesOnField) {
			if (zombie != null && Vector3.Distance (zombie.transform.position, transform.position) <= Range) {
				zombie.GetComponent<Zombie> ().he_GrenadeDeath ();
			}
		}

		GameObject explosion = Instantiate (Resources.Load ("Explosion")) as GameObject;
		explosion.transform.position = transform.position;
		Destroy (gameObject);
	}
}
