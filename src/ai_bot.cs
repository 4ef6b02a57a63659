/*
 * A bot ship that steps toward its current waypoint each frame, fires broadsides on a frame
 * countdown and sinks once its health is gone. Update drives movement and calls Fire; trigger
 * contacts advance the waypoint and subtract damage.
 */
using UnityEngine;

public class ai_bot : MonoBehaviour {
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
	
	public Transform currWP;
	
	private float cntwin = 0.2f;
	public bool Fireleft;
	public bool Fireright;
	private int fireCountdown;
	
	void  Start (){
		// Start looks up objects named GameManager and sound, so both must exist in the scene.
		GM = GameObject.Find ("GameManager").GetComponent<GameManager>();
		RotateTowards(currWP);
		// RotateTowards applies a single turn step here.
		sound = GameObject.Find ("sound").GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// x of -1 fires from vectorbl and 1 from vectorbr. Any other x, or any state but Play, does
	/// nothing. Each shot is pushed along the muzzle point minus its vectorbc point, times
	/// bulspeed.
	/// </summary>
	public void  Fire ( int x  ){
		
		if (GM.gameState == GameManager.GameState.Play)
		{
			if (x == -1)
			{
				
				btime = bulletTime;
				
				GameObject.Find ("SoundBabah1").GetComponent<AudioSource>().Play ();
				
				btime += Random.Range (-1.2f, 0.5f);
				
				// Each muzzle point spawns one bullet and one particle effect, and vectorbc needs
				// at least as many entries.
				for ( var t = 0;t<vectorbl.Length;t++ ) {
					
					gob = (GameObject)Instantiate (bullet);
					
					gob.transform.position = vectorbl[t].position;
					
					Debug.Log (vectorbl[t].position - vectorbc[t].position);
					// With bulspeed 500 and a muzzle 2 units from its vectorbc point, the bullet
					// gets a force of magnitude 1000.
					gob.rigidbody.AddForce(bulspeed *(vectorbl [t].position - vectorbc [t].position ));
					
					gob = (GameObject)Instantiate (ptcl);
					
					gob.transform.position = vectorbl[t].position;
				}
			}
			else if ( x == 1 )
			{
				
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
		// Only a trigger named WP1 advances the route, taking the first entry of its wp.nextWp.
		if(other.name=="WP1")
			currWP=other.GetComponent<wp>().nextWp[0];
		if ( other.tag == "EnemyBullet" )
			
		{	
			
			// Each trigger contact with an EnemyBullet-tagged collider costs 10 health.
			health -= 10;
			
		}
	}
	
	void  Update (){
		// The countdown falls on every frame, including frames after health reaches zero.
		fireCountdown--;
		if (health > 0) 
		{

			// The bot moves one unit along its local forward axis per frame, then faces currWP.
			this.gameObject.transform.Translate(Vector3.forward);
			this.gameObject.transform.LookAt(currWP);
			if(fireCountdown <0)
			{
				// Starting from 40 and decremented first, the countdown drops below zero again 41
				// updates later; both sides may fire in that same frame.
				fireCountdown=40;
				if(Fireleft)
				{
					Fire(-1);
				}
				if(Fireright)
				{

					Fire(1);
				}
			}
		}

		// The die flag makes the sink step, the sound and the delayed Destroy run only once.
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
