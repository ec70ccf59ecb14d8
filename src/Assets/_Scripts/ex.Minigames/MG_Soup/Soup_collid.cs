/*
 * Drives one floating object in the soup mini-game as a state machine in FixedUpdate, keyed by
 * urutForce. The object drifts with random diagonal kicks, is pushed back across y = 40 after
 * touching the force_it body, and can be frozen, woken or sunk by outside calls. Its collisions
 * keep the Soup controller's countPisah in step: touching another body lowers the count and zeroes
 * countTen, and separating raises it. StatusItem ("+" or "-") lets each object change the count
 * only once per contact state. Collisions count only while statusGame equals the first six
 * characters of this object's name.
 */
using UnityEngine;

public class Soup_collid : MonoBehaviour {
	protected Rigidbody thisBody;
	protected UIButtonMelvato thisMelvato;
	protected Vector3 forceVec;
	/// <summary>
	/// Reused both as a wait in seconds for the timed states and as the random pick of a kick
	/// direction.
	/// </summary>
	protected int randomForce;
	protected Soup mainScript;
	protected string thisName;
	protected int thisIdx;
	/// <summary>
	/// Holds "+" once this object is counted as separated and "-" once it is counted as touching;
	/// null before either.
	/// </summary>
	protected string StatusItem;
	/// <summary>
	/// Current FixedUpdate state. Values with no case, such as 0 after a freeze or 120 after
	/// sinking, leave the object idle.
	/// </summary>
	protected int urutForce;
	protected float getForceTime;

	// Use this for initialization
	void Start () {
		thisBody = GetComponent<Rigidbody>();
		thisMelvato = GetComponent<UIButtonMelvato>();		
		// The name must be at least eight characters long. Character 8 is parsed as an index, left
		// at 0 if it is not a digit, and the first six characters are the group compared with
		// statusGame.
		thisName = thisBody.name.Substring(7,1);
		int.TryParse(thisName, out thisIdx);
		thisName = thisBody.name.Substring(0,6);
		thisBody.useGravity = false;
		mainScript = GameObject.Find("MiniGame Soup/Background Manager/Controller").GetComponent<Soup>();	
		forceVec.z = 0;
	}

	void FixedUpdate () {
		switch (urutForce) {
			// States 50 and 60 form the drift loop: wait 2 or 3 seconds, since integer
			// Random.Range excludes its max. Then add a velocity change of 5 to 9 on each axis in
			// one of four diagonal directions, and start over.
			case 50:
				getForceTime = Time.realtimeSinceStartup;
				randomForce = Random.Range(2,4);
				urutForce = 60;
			break;

			case 60: 
				if ((Time.realtimeSinceStartup - getForceTime) >= randomForce) {
					getForceTime = Time.realtimeSinceStartup;
					randomForce = Random.Range(0,4);
					switch (randomForce) {
						case 0:
							forceVec.x = Random.Range(5,10);
							forceVec.y = Random.Range(5,10);
						break;
						case 1:
							forceVec.x = 0 - Random.Range(5,10);
							forceVec.y = 0 - Random.Range(5,10);
						break;
						case 2:
							forceVec.x = Random.Range(5,10);
							forceVec.y = 0 - Random.Range(5,10);
						break;
						default:
							forceVec.x = 0 - Random.Range(5,10);
							forceVec.y = Random.Range(5,10);
						break;
					}
					thisBody.AddForce(forceVec, ForceMode.VelocityChange);
					urutForce = 50;
				}
			break;

			// States 70 and 72 handle a body that hit force_it below y = 40: it is pushed down
			// once it rises to 40. States 80 and 82 mirror this for a body above. Both paths then
			// wait 1 s in state 75, turn on gravity and physics, and return to drifting.
			case 70:
				if (thisBody.transform.position.y >= 40) {
					urutForce = 72;
				}
			break;

			case 72:
				thisBody.AddForce(new Vector3(0,-1000,0), ForceMode.Force);
				getForceTime = Time.realtimeSinceStartup;
				randomForce = 1;
				urutForce = 75;
			break;
			
			case 75:
				if ((Time.realtimeSinceStartup - getForceTime) >= randomForce) {
					thisBody.useGravity = true;
					thisBody.isKinematic = false;
					getForceTime = Time.realtimeSinceStartup;
					randomForce = Random.Range(2,4);
					urutForce = 60;
				}				
			break;

			case 80:
				if (thisBody.transform.position.y < 40) {
					urutForce = 82;
				}
			break;

			case 82:
				thisBody.AddForce(new Vector3(0,1000,0), ForceMode.Force);
				getForceTime = Time.realtimeSinceStartup;
				randomForce = 1;
				urutForce = 75;
			break;

			// Sinking: the sprite is reset to frame 0, then the body is made kinematic and slid 20
			// to 29 units down over 3 s. State 120 has no case, and collision handlers ignore
			// states above 100.
			case 100:
				thisMelvato.gotoAndStop(0);
				urutForce = 110;
			break;

			case 110:
				randomForce = Random.Range(20,30);
				thisBody.useGravity = false;
				thisBody.isKinematic = true;
				AnimatePosition.Do(thisMelvato.gameObject, EZAnimation.ANIM_MODE.To, new Vector3( thisMelvato.transform.position.x, thisMelvato.transform.position.y - randomForce, thisMelvato.transform.position.z ), EZAnimation.linear, 3.0f, 0.0f);
				urutForce = 120;
			break;
		}
	}

	/// <summary>
	/// Counts this object as separated unless it already is, finding the controller first if Start
	/// hasn't run yet.
	/// </summary>
	public void UpdateCountPisah() {
		if (StatusItem != "+") {
			if (mainScript == null) {
				mainScript = GameObject.Find("MiniGame Soup/Background Manager/Controller").GetComponent<Soup>();
			}
			mainScript.countPisah = mainScript.countPisah + 1;
			StatusItem = "+";
		}
	}

	/// <summary>
	/// Stops the body and parks the state machine at 0, which has no case; the body is fetched here
	/// if Start hasn't stored it.
	/// </summary>
	public void RigidBodyFreeze() {
		if (thisBody != null) {
			thisBody.Sleep();
		} else if (thisBody == null) {
			thisBody = GetComponent<Rigidbody>();
			thisBody.Sleep();
		}
		urutForce = 0;
	}

	/// <summary>
	/// Restarts drifting with a steady ConstantForce of 10 to 18 per axis in a random diagonal,
	/// doubled from the kick range; the object needs a ConstantForce component.
	/// </summary>
	public void RigidBodyWake() {
		thisBody.WakeUp();
		randomForce = Random.Range(0,4);
		switch (randomForce) {
			case 0:
				forceVec.x = Random.Range(5,10);
				forceVec.y = Random.Range(5,10);
			break;
			case 1:
				forceVec.x = 0 - Random.Range(5,10);
				forceVec.y = 0 - Random.Range(5,10);
			break;
			case 2:
				forceVec.x = Random.Range(5,10);
				forceVec.y = 0 - Random.Range(5,10);
			break;
			default:
				forceVec.x = 0 - Random.Range(5,10);
				forceVec.y = Random.Range(5,10);
			break;
		}
		forceVec.x *= 2;
		forceVec.y *= 2;
		thisBody.GetComponent<ConstantForce>().force = forceVec;
		
		urutForce = 50;
	}

	public void Tenggelam() {
		urutForce = 100;
	}

	/// <summary>
	/// Gives a single impulse of 80 to 99 per axis in a random diagonal, then enters the drift
	/// loop.
	/// </summary>
	private void ApplyForce() {
		randomForce = Random.Range(0,4);
		switch (randomForce) {
			case 0:
				forceVec.x = Random.Range(80,100);
				forceVec.y = Random.Range(80,100);
			break;
			case 1:
				forceVec.x = 0 - Random.Range(80,100);
				forceVec.y = 0 - Random.Range(80,100);
			break;
			case 2:
				forceVec.x = Random.Range(80,100);
				forceVec.y = 0 - Random.Range(80,100);
			break;
			default:
				forceVec.x = 0 - Random.Range(80,100);
				forceVec.y = Random.Range(80,100);
			break;
		}
		
		thisBody.AddForce(forceVec, ForceMode.Impulse);
		
		urutForce = 50;
	}

	/// <summary>
	/// Hitting force_it chooses the push direction from the current height. Hitting any other
	/// rigidbody except alas marks the object as touching, lowers countPisah but not below 0, and
	/// zeroes countTen.
	/// </summary>
	void OnCollisionEnter (Collision collision) {
		if (collision.rigidbody == null) {
			return;
		}
		if (mainScript == null) {
			return;
		}
		if (urutForce > 100) {
			return;
		}
		if (collision.rigidbody.name == "alas") {
			return;
		} else if (mainScript.statusGame != thisName) {
			return;
		}

		if (collision.rigidbody.name == "force_it") {
			if (thisBody.transform.position.y < 40) {
				urutForce = 70;
			} else if (thisBody.transform.position.y >= 40) {
				urutForce = 80;
			}
		} else {			
			if (StatusItem != "-") {
				mainScript.countPisah--;
				if (mainScript.countPisah < 0) {
					mainScript.countPisah = 0;
				}
				mainScript.countTen = 0;
				StatusItem = "-";
				thisMelvato.playAnimCode("2");
			}
		}
	}

	/// <summary>
	/// Applies the touching rule to ongoing contact, so contact that persists after StatusItem
	/// became "+" is marked touching again; force_it is ignored here.
	/// </summary>
	void OnCollisionStay (Collision collision) {
		if (collision.rigidbody == null) {
			return;
		}
		if (mainScript == null) {
			return;
		}
		if (urutForce > 100) {
			return;
		}
		if (collision.rigidbody.name == "alas" || collision.rigidbody.name == "force_it") {
			return;
		} else if (mainScript.statusGame != thisName) {
			return;
		}

		if (StatusItem != "-") {
			mainScript.countPisah--;
			if (mainScript.countPisah < 0) {
				mainScript.countPisah = 0;
			}
			mainScript.countTen = 0;
			StatusItem = "-";
			thisMelvato.playAnimCode("2");
		}
	}

	/// <summary>
	/// Leaving contact with any body except alas or force_it counts the object as separated again
	/// and plays animation "1".
	/// </summary>
	void OnCollisionExit (Collision collision) {
		if (collision.rigidbody == null) {
			return;
		}
		if (mainScript == null) {
			return;
		}
		if (urutForce > 100) {
			return;
		}
		if (collision.rigidbody.name == "alas") {
			return;
		} else if (mainScript.statusGame != thisName) {
			return;
		} else if (collision.rigidbody.name == "force_it") {
			return;
		}
		
		if (StatusItem != "+") {
			mainScript.countPisah++;
			StatusItem = "+";
			thisMelvato.playAnimCode("1");
		}
	}
}
