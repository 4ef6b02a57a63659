/*
 * Damage comes from trigger contacts, firing is gated by Fireleft, which enemyAttack sets from a
 * child trigger, and a single sinking step runs once health is gone.
 */
using UnityEngine;

/// <summary>
/// Enemy ship with no movement of its own. While Fireleft is set and health is left it fires both
/// broadsides every 41 frames, and it sinks at zero health.
/// </summary>
public class enemy_ai : MonoBehaviour {
	public int health;
	
	public bool isEnemy;
	
	public bool isFriend;

	public float speed;
	
	public float tspeed;
	
	public float bulletTime;
	
	public GameObject bullet;
	
	public Transform[] vectorbr;
	
	public Transform[] vectorbc;
	
	public Transform[] vectorbl;
	
	private GameObject gob;
	
	private GameObject hlbr;
	
	private GameObject cam;
	
	private Transform vcam;
	
	private GameObject WHL;
	
	private bool die;
	
	public GameObject ENCNT;
	
	public float bulspeed;
	
	public bool autoaim;
	
	public bool aimleft;
	
	public bool aimmove;
	
	public GameObject ptcl;
	
	private float btime;
	
	private AudioSource sound;
	
	private GameManager GM;
	
	private Rigidbody rb;
	
	private GameObject MPP;
	
	private GameObject[] MPE;
	
	private float cntwin = 0.2f;
	
	public bool Fireleft;
	private int fireCountdown;
	
	void  Start (){
		
		// Objects named GameManager and sound must be present when Start runs.
		GM = GameObject.Find ("GameManager").GetComponent<GameManager>();

		sound = GameObject.Find ("sound").GetComponent<AudioSource>();
	}
	
	public void  Fire ( int x  ){
		
		// Outside the Play state a call to Fire does nothing.
		if (GM.gameState == GameManager.GameState.Play)
		{
			
			if (x == -1)
			{
				
				btime = bulletTime;
				
				GameObject.Find ("SoundBabah1").GetComponent<AudioSource>().Play ();
				
				btime += Random.Range (-1.2f, 0.5f);
				
				// Each muzzle point spawns a bullet and a particle effect, and vectorbc must be at
				// least as long as vectorbl.
				for ( var t = 0;t<vectorbl.Length;t++ ) {
					
					gob = (GameObject)Instantiate (bullet);
					
					gob.transform.position = vectorbl[t].position;
					
					Debug.Log (vectorbl[t].position - vectorbc[t].position);
					// The push scales with the muzzle offset: bulspeed 500 and an offset of 2
					// units give a force of 1000.
					gob.rigidbody.AddForce(bulspeed *(vectorbl [t].position - vectorbc [t].position ));
					
					gob = (GameObject)Instantiate (ptcl);
					
					gob.transform.position = vectorbl[t].position;
				}
			}
			
			else if ( x == 1
			         ) {
				
				btime = bulletTime;
				
				GameObject.Find ("SoundBabah1").GetComponent<AudioSource>().Play ();
				
				btime += Random.Range (-1.2f, 0.5f);
				
				for ( var t = 0;t<vectorbl.Length;t++ ) {
					
					gob = (GameObject)Instantiate (bullet);
					
					gob.transform.position = vectorbr[t].position;
					
					Debug.Log (vectorbl[t].position - vectorbc[t].position);
					gob.rigidbody.AddForce(bulspeed *(vectorbr [t].position - vectorbc [t].position ));
					
					gob = (GameObject)Instantiate (ptcl);
					
					gob.transform.position = vectorbr[t].position;
				}
			}	
		}
	}
	
	
	void OnTriggerEnter( Collider other  ){
		
		// Both tests are evaluated, and a PlayerBullet-tagged collider or a collider named
		// ShipPlayer each costs 20 health per contact.
		if ( other.tag == "PlayerBullet" |other.name=="ShipPlayer" )
			
		{	
			
			health -= 20;
			
		}
		
	}
	
	void Update(){
		fireCountdown--;
		// The countdown keeps falling while Fireleft is false, so a target entering range usually
		// draws an immediate volley.
		if (health > 0&& Fireleft&& fireCountdown <0) 
		{	
			// Because the countdown is decremented before this test, a reset to 40 means it next
			// goes negative 41 updates later.
			fireCountdown =40;
			// The right broadside fires first, then the left, in the same frame.
			Fire(1);
			Fire (-1);

		}
		
		// The die flag keeps the sink, the sound and the five-second Destroy from repeating.
		if ( !die && health <= 0  ){
			
			die = true;
			
			sound.Play();
			
			transform.position = transform.position + new Vector3(0,-0.2f,0);
			
			transform.Rotate(new Vector3(0.3f,0.0f,0.05f));
			
			Destroy ( gameObject, 5f );
			
			
		}
		

	}
	private void RotateTowards(Transform target) {
		
		Vector3 relativePos = (target.position - transform.position).normalized;
		
		Quaternion rotation = Quaternion.LookRotation(relativePos);
		
		// Rotate us over time according to speed until we are in the required rotation.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 100);
		
	}
}
