/*
 * Relays trigger contacts with objects tagged bot or PlayerShip to the parent's enemy_ai, setting
 * Fireleft on entry and clearing it on exit.
 */
using UnityEngine;

public class enemyAttack : MonoBehaviour {
	enemy_ai parent;
	// Use this for initialization
	void Start () {
		parent=this.gameObject.transform.parent.GetComponent<enemy_ai>();
		
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag =="bot"||other.tag =="PlayerShip")
			parent.Fireleft=true;
	}
	void OnTriggerExit(Collider other) {
		if(other.tag =="bot"||other.tag =="PlayerShip")
				parent.Fireleft=false;
	}
}
