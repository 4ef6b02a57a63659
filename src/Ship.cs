/*
 * Behaviour for both the player ship and enemy ships, chosen by isEnemy. The player branch reads
 * keys, the GameManager move flag, the left pedal and the wheel angle to apply force and torque,
 * fires broadsides, shakes the camera and reports Win or Lose to GameManager. The enemy branch
 * turns broadside to the player, fires in range and sinks when its health runs out. Fire is gated
 * by the btime cooldown, which Update counts down, and scene objects are looked up by name, so
 * they must exist under those names.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ship : MonoBehaviour
{
	private AudioSource sound;

	public int health;
	public bool isEnemy;
	public float speed;
	public float tspeed;
	public float bulletTime;
	public GameObject bullet;
	/// <summary>
	/// Paired by index: each bullet leaves vectorbl[i] or vectorbr[i] and is pushed away from
	/// vectorbc[i].
	/// </summary>
	public Transform[] vectorbr;
	public Transform[] vectorbc;
	public Transform[] vectorbl;
	private bool die = false;
	public float bulspeed;
	public bool autoaim;
	public bool aimleft;
	public bool aimmove;
	public GameObject ptcl;

	/// <summary>
	/// Cooldown timer; Fire runs only when it is exactly 0, and Update counts it down and snaps it
	/// to 0.
	/// </summary>
	private float btime;

	private GameManager GM;
	private Rigidbody rb;
	private GameObject gob;
	private GameObject hlbr;
	private GameObject cam;
	private Transform vcam;
	private GameObject WHL;
	public GameObject ENCNT;
	private GameObject MPP;
	private GameObject[] MPE;
	/// <summary>
	/// Seconds the enemy count must stay at 0 before the win is declared.
	/// </summary>
	private float cntwin = 0.2f;

	private void Awake ()
	{
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		ENCNT = GameObject.Find ("EnemyCount");
		WHL=GameObject.Find ("WHEELCONTROLLER");

		if (!isEnemy) {
			cam = GameObject.Find ("Main Camera");				
		} else {
			// For an enemy, cam is the player ship, which serves as its aiming and range target.
			cam = GameObject.Find ("ShipPlayer");
		}
		vcam = GameObject.Find ("VecCam").transform;
		rb = GetComponent<Rigidbody> ();
	}

	private void Start ()
	{
		sound = GameObject.Find("sound").GetComponent<AudioSource>();
		if (!isEnemy) {			
			hlbr = GameObject.Find ("hlbr");
		}			
	}

	/// <summary>
	/// x of -1 fires the left battery and 1 the right one; other values do nothing. Enemy cooldowns
	/// get a random -1.2..0.5 s offset so ships drift out of step.
	/// </summary>
	public void Fire (int x)
	{
		if (GM.gameState == GameManager.GameState.Play && btime == 0f) {
			if (x == -1) {

				btime = bulletTime;
				if (isEnemy) {
					GameObject.Find ("SoundBabah1").GetComponent<AudioSource> ().Play ();
					btime += Random.Range (-1.2f, 0.5f);
				} else {
					GameObject.Find ("SoundBabah2").GetComponent<AudioSource> ().Play ();
				}
				for (int i = 0; i < vectorbl.Length; i++) {
					gob = (GameObject)Instantiate (bullet);
					gob.transform.position = vectorbl [i].position;
					// Force is bulspeed times the vector from vectorbc to the muzzle, so the
					// spacing of those points also sets bullet speed.
					gob.GetComponent<Rigidbody> ().AddForce (bulspeed * (vectorbl [i].position - vectorbc [i].position));
					gob = (GameObject)Instantiate (ptcl);
					gob.transform.position = vectorbl [i].position;
				}
			} else if (x == 1) {
				btime = bulletTime;
				if (isEnemy) {
					GameObject.Find ("SoundBabah1").GetComponent<AudioSource> ().Play ();
					btime += Random.Range (-1.2f, 0.5f);
				} else {
					GameObject.Find ("SoundBabah2").GetComponent<AudioSource> ().Play ();
				}
				for (int i = 0; i < vectorbl.Length; i++) {
					gob = (GameObject)Instantiate (bullet);
					gob.transform.position = vectorbr [i].position;
					gob.GetComponent<Rigidbody> ().AddForce (bulspeed * (vectorbr [i].position - vectorbc [i].position));
					gob = (GameObject)Instantiate (ptcl);
					gob.transform.position = vectorbr [i].position;
				}
			}
		}
	}

	private void Update ()
	{
		int countEnemyShip = GameObject.FindGameObjectsWithTag ("EnemyShip").Length;
		ENCNT.GetComponent<Text> ().text = "ENEMY SHIPS: " + countEnemyShip.ToString ();
		if (GM.gameState == GameManager.GameState.Play) {
			if (!isEnemy) {				
				// The speed check above 12 shares the left-arrow test, so when it fails the
				// right-arrow branch is still tried.
				if (Input.GetKey (KeyCode.LeftArrow) && GetComponent<Rigidbody> ().velocity.magnitude > 12) {
					rb.AddTorque (new Vector3 (0, -tspeed * Time.deltaTime, 0));
				} else if (Input.GetKey (KeyCode.RightArrow)) {
					if (GetComponent<Rigidbody> ().velocity.magnitude > 12) {
						rb.AddTorque (new Vector3 (0, tspeed * Time.deltaTime, 0));
					}
				}
				if (Input.GetKey (KeyCode.UpArrow)) {
					rb.AddRelativeForce (speed * (Vector3.forward) * Time.deltaTime);					
				} else if (Input.GetKey (KeyCode.DownArrow)) {
					rb.AddRelativeForce (-speed / 1.5f * (Vector3.forward) * Time.deltaTime);					
				}
				ENCNT.GetComponent<Text> ().text = "ENEMY SHIPS: " + countEnemyShip.ToString ();
				// Stars: health over 50 gives 3, over 25 gives 2, anything else 1.
				if (countEnemyShip == 0) {
					cntwin-=Time.deltaTime;
					if (cntwin < 0f) {
						if (health > 50) {
							GM.playerInfo.Star = 3;
						} else if (health > 25) {
							GM.playerInfo.Star = 2;
						} else {
							GM.playerInfo.Star = 1;
						}
						
						// Star is set first because Win clamps and saves it; ChangeState then
						// leaves Play, so this block does not run again.
						GM.Win ();
						GM.ChangeState ("Win");
					}
				}

			
				if (GM.move) {
					Debug.Log ("зашли");
					rb.AddRelativeForce (speed * (Vector3.forward) * Time.deltaTime);					
				}

				if (WHL.GetComponent<PedalLeft> ().buttonState == PedalLeft.ButtonState.Stay) {
					Debug.Log ("зашли");
					rb.AddRelativeForce (speed * (Vector3.forward) * Time.deltaTime);					
				}
				// A wheel angle of 90 or more gives full right torque; negative values are not
				// capped.
				float tcorr=WHL.GetComponent<WheelControl>().angle/90f;
				if(tcorr>1f)tcorr=1f;
				rb.AddTorque(new Vector3(0,tcorr*tspeed*Time.deltaTime,0));

				// The player cooldown ends at 0.5 s rather than 0. While it runs the camera shakes
				// around vcam with amplitude btime³ × 0.3 / bulletTime; with bulletTime 2, the
				// first frame scales a ±0.6 offset by 1.2.
				if (btime > 0.5f) {
					btime -= Time.deltaTime;
					cam.transform.position = vcam.position + btime * btime * btime * 0.3f / bulletTime * new Vector3 (Random.Range (-0.6f, 0.6f), Random.Range (-0.6f, 0.6f), Random.Range (-0.6f, 0.6f));
				} else {
					cam.transform.position = vcam.position;
					btime = 0;
				}
				if (Input.GetKey (KeyCode.A) && btime == 0) {
					Fire (-1);
				}
				if (Input.GetKey (KeyCode.D) && btime == 0) {
					Fire (1);
				}
			

				// Runs once: ChangeState leaves Play, so the branch is skipped on later frames.
				if (health <= 0) {
					health = 0;
					GM.Lose ();
					GM.ChangeState ("Lose");
				}
			
				// The health bar width treats 100 as full health.
				hlbr.transform.localScale = new Vector3 (health / 100f, 1f, 1f);					
			} else {
				
				if (health <= 0) {
					// die makes the sound, the sinking step and the delayed Destroy happen only
					// once.
					if (!die) {
						sound.Play();
						die = true;
						transform.position += new Vector3 (0, -0.2f, 0);
						transform.Rotate (new Vector3 (0.3f, 0f, 0.05f));
						Destroy (gameObject, 5);
					}

				} else {
					float dist = Vector3.Distance (cam.transform.position, transform.position);
					// LookAt followed by a 90° turn leaves the ship broadside to its target, with
					// the aimleft side facing it, matching the battery it fires.
					if (autoaim && dist > 35) {						
						transform.LookAt (cam.transform.position);
						if (aimleft) {
							transform.Rotate (new Vector3 (0, 90, 0));
						} else {
							transform.Rotate (new Vector3 (0, -90, 0));
						}
					}
					if (Vector3.Distance (cam.transform.position, transform.position) < 85) {
						if (!aimmove) {
							if (aimleft) {
								Fire (-1);
							} else {
								Fire (1);
							}
						} else if (Random.Range (1, 3) == 1) {
							Fire (1);
						} else {
							Fire (-1);
						}
					}
					if (btime > 0) {
						btime -= Time.deltaTime;
					} else {
						btime = 0;
					}
				}
			}
		}
		
	}

	/// <summary>
	/// Player loses 3 per enemy bullet and 100 on touching an enemy ship; enemies lose 10 per
	/// player bullet. Bullets are destroyed on hit, ships are not.
	/// </summary>
	void OnTriggerEnter (Collider col)
	{
		if (!isEnemy) {
			if (col.gameObject.tag == "EnemyBullet") {
				health -= 3;
				Destroy (col.gameObject);
			}
			if (col.gameObject.tag == "EnemyShip") {
				health -= 100;
			}
		} else {
			if (col.gameObject.tag == "PlayerBullet") {
				health -= 10;
				Destroy (col.gameObject);
			}
		}
	}
}
