/*
 * Keeps the spawn marker an enemy came from and destroys the enemy once it has been eaten enough
 * times.
 */
using UnityEngine;

public class EnemyRespawnController : MonoBehaviour
{
	public GameObject mg_RefGameObjectForRespawnAfterrDetah;
	
	/// <summary>
	/// With the default of 3, the third EatAnimal call destroys the object.
	/// </summary>
	public int mi_EatCount = 3;

	public void DestroyAfterEatting ()
	{
		Destroy (gameObject);	
	}
	
	public void EatAnimal ()
	{
		mi_EatCount--;
		if (mi_EatCount <= 0) {
			DestroyAfterEatting ();
		}
	}
	
	/// <summary>
	/// Touching the player makes the body kinematic until contact ends.
	/// </summary>
	void OnCollisionEnter (Collision _col)
	{
		if (_col.gameObject.tag == "Player") {
			this.rigidbody.isKinematic = true;
		}
	}
	
	void OnCollisionExit (Collision _col)
	{
		if (_col.gameObject.tag == "Player") {
			this.rigidbody.isKinematic = false;
		}
	}
}
