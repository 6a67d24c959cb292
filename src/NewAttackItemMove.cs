/*
 * Moves an attack item sideways each physics step in the direction its x scale faces, removes it
 * after lifeTime seconds or on touching a wall, gate or stop collider, and on hitting an enemy
 * body deals its damage and shoves that enemy's parent one unit the same way.
 */
using UnityEngine;

public class NewAttackItemMove : MonoBehaviour {
	
	private NewEnemyController enemyCtrl;
	protected float dir;
	public float lifeTime = 1.0f;
	public float speedV = 20.0f;

	void Awake(){
		
	}
	
	void Start () {	
		Destroy(gameObject, lifeTime);

        // A zero x scale counts as facing right.
        if (this.transform.localScale.x >= 0) {
			dir = 1;
		}
		
        else if (this.transform.localScale.x < 0)  {
			dir = -1;
		}

	}
	
	void FixedUpdate () {
		// With speedV 20 and a 0.02 s step the item moves 0.4 units per step.
		this.transform.Translate(speedV * Time.fixedDeltaTime * dir,0,0);
	}

	

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Wall"){
			Destroy(this.gameObject);
		}
		
		else if (other.gameObject.tag == "Gate1" || other.gameObject.tag == "Gate2"){
			Destroy(this.gameObject);
		}
		
		else if (other.gameObject.tag == "MoveStopCollider1" || other.gameObject.tag == "MoveStopCollider2"){
			Destroy(this.gameObject);
		}
		
		

		else if (other.gameObject.tag == "EnemyBody"){

			// Zero damage skips the hit, but the shove below still happens.
			if (GetComponent<NewAttackItemDamage>().attackItemDamage > 0){
				other.gameObject.GetComponentInParent<NewEnemyController>().ActionDamage(GetComponent<NewAttackItemDamage>().attackItemDamage, false, false);
			}

			if (this.transform.localScale.x < 0){
				other.transform.parent.position = new Vector3(other.transform.parent.position.x -1.0f, other.transform.parent.position.y, other.transform.parent.position.z);
			}
			else{
				other.transform.parent.position = new Vector3(other.transform.parent.position.x +1.0f, other.transform.parent.position.y, other.transform.parent.position.z);
			}
		}
		
		
	}
}
