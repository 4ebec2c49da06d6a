using UnityEngine;

public class WolfHitController : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		//Method is to detect collision for wolf
		private void OnTriggerEnter (Collider _col)
		{

				//Check for enemy attck and player collision
				if (_col.gameObject.name == "EnemyAttackCollider") {
						// The attack collider sits below the enemy, so the hit is passed on for
						// the ancestor that holds EnemyAI.
						GameObject _enemyObj = getParentObjectForHittingObject (_col.gameObject);
						if (_enemyObj.GetComponent<EnemyAI> ()) {
								Debug.Log ("1112223333----Collision Trigger");
								CharacterControllerScript.Instance.OnEnemyHitting (_enemyObj);
						}
				}
		}

		/// <summary>
		/// Returns the object itself or its nearest ancestor with EnemyAI. If none has one it
		/// returns the root, which is why the caller checks for EnemyAI again.
		/// </summary>
		GameObject getParentObjectForHittingObject (GameObject _collidedObject)
		{

				while ((_collidedObject.transform.parent != null) && (_collidedObject.GetComponent<EnemyAI> () == null)) {
                    _collidedObject = _collidedObject.transform.parent.gameObject;
				}
				return _collidedObject;
		}


}
