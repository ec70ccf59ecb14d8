/*
 * Controls one pebble of the throwing minigame. ThrowingCrow launches it by setting SetThrownValue
 * true and giving it a force and velocity; this component then bends its path and returns it. Once
 * the pebble rises above backPoint, it either veers sideways at random and is pulled down in steps
 * by ParabolaMove, or, after touching the sensor, falls straight down. Landing on the bottom or
 * resting on the top resets it for reuse, and touching the crow sets the controller's urutCrow to
 * 100. saveLastPos serves both as the last position and as a scratch force vector.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThrowingCrow_collid : MonoBehaviour
{
	protected Rigidbody thisBody;
	
	private bool thrown;
	
	private Vector3 saveLastPos;
	
	private ThrowingCrow mainScript;
	
	public Vector3 backPoint;
	private bool triggerSensor;
	/// <summary>
	/// Makes the height check in LateUpdate act once per throw; SetThrownValue clears it again.
	/// </summary>
	private bool ApplyForceOnce;
	
	void Start ()
	{
		mainScript = GameObject.Find("MiniGame ThrowingCrow/Background Manager/Controller").GetComponent<ThrowingCrow>();
		thisBody = GetComponent<Rigidbody>();
		
		thisBody.GetComponent<Collider>().enabled = false;
		// thisBody must be assigned first, because the setter uses it to sleep the pebble, park it
		// and make it kinematic.
		SetThrownValue = false;
		saveLastPos = thisBody.transform.position;
		triggerSensor = false;
		ApplyForceOnce = false;
	}
	
	void LateUpdate ()
	{
		if(thrown == true && saveLastPos != thisBody.transform.position)
		{
			// While the pebble moves upward with a scale between 0.05 and 0.5, its scale eases
			// toward 0.1 at a rate of 0.5 * deltaTime.
			if(thisBody.transform.localScale.x >= 0.05f && thisBody.transform.localScale.x <= 0.5f)
			{
				if(saveLastPos.y < thisBody.transform.position.y)
				{
					thisBody.transform.localScale = Vector3.Lerp(thisBody.transform.localScale, new Vector3(0.1f, 0.1f, 0.1f), 0.5f * Time.deltaTime);
				}
				
				saveLastPos = thisBody.transform.position;
			}
		}
		
		if(ApplyForceOnce == false)
		{
			// backPoint holds the target's local position from the throw, compared here with the
			// pebble's world y.
			if(thisBody.transform.position.y > backPoint.y)
			{
				if(triggerSensor == false)
				{
					// Without the sensor, 200 to 249 is added to or taken from the force's x at
					// random. For example, (100, 350, 0) becomes (320, 350, 0), used as both
					// velocity and force before ParabolaMove starts.
					saveLastPos = thisBody.GetComponent<ConstantForce>().force;
					int random = Random.Range(0, 2);
					if(random <= 0)
					{
						saveLastPos.x +=  Random.Range(200, 250);
					}
					else
					{	
						saveLastPos.x -=  Random.Range(200, 250);
					}
					thisBody.velocity = saveLastPos;
					thisBody.GetComponent<ConstantForce>().force = saveLastPos;
					
					GameObject.Find("InterfaceController").GetComponent<UserInterface>().PlaySFX("MG_ThrowingCrow_Hit");
					
					StartCoroutine(ParabolaMove());
				}
				else if(triggerSensor == true)
				{
					// After touching the sensor, the pebble is instead pushed straight down by (0,
					// -1000, 0) with mass 2.
					saveLastPos.x = 0;
					saveLastPos.y = -1000;
					saveLastPos.z = 0;
					thisBody.mass = 2;
					
					thisBody.GetComponent<ConstantForce>().force = saveLastPos;
				}
				
				ApplyForceOnce = true;
			}
		}
	}
	
	/// <summary>
	/// Setting true wakes the body with its collider on. Setting false sleeps it, makes it
	/// kinematic, disables its collider and parks it at (-600, -400, 964) at scale 0.4, which lets
	/// ThrowingCrow pick it again.
	/// </summary>
	public bool SetThrownValue
	{
		get
		{
			return thrown;
		}
		set
		{
			thrown = value;
			if(thrown == true)
			{
				thisBody.WakeUp();
				triggerSensor = false;
				ApplyForceOnce = false;
				thisBody.GetComponent<Collider>().enabled = true;
				thisBody.mass = 0.5f;
				
			}
			else if(thrown == false)
			{
				thisBody.Sleep();
				triggerSensor = false;
				ApplyForceOnce = false;
				thisBody.mass = 0.5f;
				thisBody.transform.position = new Vector3(-600, -400, 964); 
				thisBody.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				thisBody.isKinematic = true;
				thisBody.GetComponent<Collider>().enabled = false;
			}
		}
		
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Landing on bottom resets the pebble and also zeroes its constant force.
		if(collision.rigidbody.name == "bottom")
		{
			SetThrownValue = false;
			thisBody.Sleep();
			thisBody.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			thisBody.sleepVelocity = 0;
			thisBody.isKinematic = true;
			thisBody.GetComponent<ConstantForce>().force = Vector3.zero;
		}
		else if(collision.rigidbody.name == "top")
		{
			 // Hitting top keeps x but sets the force's y to -500, pulling the pebble down.
			 saveLastPos = thisBody.GetComponent<ConstantForce>().force;
			 saveLastPos.y = -500;
			 thisBody.GetComponent<ConstantForce>().force = saveLastPos;
		}
		else if(collision.rigidbody.name == "crow")
		{
			// A crow hit pushes the pebble by a small random force; urutCrow is raised only when
			// below 100, so the finished state 110 is not reset.
			saveLastPos.x = Random.Range(10, 40);
			saveLastPos.y = Random.Range(10, 40);
			saveLastPos.z = 0;
			thisBody.GetComponent<ConstantForce>().force = saveLastPos;
			
			if (mainScript.urutCrow < 100) mainScript.urutCrow = 100;
		}
	}
	
	void OnCollisionStay(Collision collision)
	{
		// Same as the hit in OnCollisionEnter, with a larger random force of 20 to 79 per axis.
		if(collision.rigidbody.name == "crow")
		{
			saveLastPos.x = Random.Range(20, 80);
			saveLastPos.y = Random.Range(20, 80);
			saveLastPos.z = 0;
			thisBody.GetComponent<ConstantForce>().force = saveLastPos;
			
			 if (mainScript.urutCrow < 100) mainScript.urutCrow = 100;
		}
		else if(collision.rigidbody.name == "top")
		{
			// Resting on top resets the pebble like landing on bottom.
			SetThrownValue = false;
			thisBody.Sleep();
			thisBody.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			thisBody.sleepVelocity = 0;
			thisBody.isKinematic = true;
			thisBody.GetComponent<ConstantForce>().force = Vector3.zero;
		}
	}
	
	void OnTriggerEnter(Collider collision)
	{
		if (collision.rigidbody.name == "sensor")
		{
			// Touching the sensor changes what happens when the pebble passes backPoint.
			triggerSensor = true;
		}
	}
	
	void OnTriggerStay(Collider collision)
	{
		if (collision.rigidbody.name == "sensor")
		{
			triggerSensor = true;
		}
	}
	
	/// <summary>
	/// Three steps 0.1 s apart set the force's y to -10, -100 and then -500, keeping x, and copy
	/// the result into velocity; the first step also sets mass 2. A step is skipped once the pebble
	/// has been reset to kinematic.
	/// </summary>
	IEnumerator ParabolaMove ()
	{
		yield return new WaitForSeconds(.1f);
		if(thisBody.isKinematic == false)
		{
			saveLastPos = thisBody.GetComponent<ConstantForce>().force;
			saveLastPos.y = -10;
			thisBody.mass = 2;
			thisBody.velocity = saveLastPos;
			 thisBody.velocity = saveLastPos;
			thisBody.GetComponent<ConstantForce>().force = saveLastPos;
		}
		
		yield return new WaitForSeconds(.1f);
		if(thisBody.isKinematic == false)
		{
			saveLastPos = thisBody.GetComponent<ConstantForce>().force;
			saveLastPos.y = -100;
			thisBody.velocity = saveLastPos;
		 	thisBody.velocity = saveLastPos;
			thisBody.GetComponent<ConstantForce>().force = saveLastPos;
		}
		
		yield return new WaitForSeconds(.1f);
		if(thisBody.isKinematic == false)
		{
			saveLastPos = thisBody.GetComponent<ConstantForce>().force;
			saveLastPos.y = -500;
			thisBody.velocity = saveLastPos;
		 	thisBody.velocity = saveLastPos;
			thisBody.GetComponent<ConstantForce>().force = saveLastPos;
		}
		
		
	}
}
