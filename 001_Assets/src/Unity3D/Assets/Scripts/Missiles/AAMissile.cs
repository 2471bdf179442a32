/*
 * Flies an anti-air missile in two legs. IgniteMissile stores the target, the damage data and a
 * random midpoint. FixedUpdate steers toward the midpoint, then toward the target with an
 * ever-rising turn rate. Within 1 unit of the target, the missile hides, stops its child
 * particles, plays the explosion and sound, deals area damage and destroys itself.
 */
using UnityEngine;

[AddComponentMenu("Jalvovik/Projectiles/AAMissile")]
public class AAMissile : MonoBehaviour
{
	private Transform myTransform;
	private Transform target;
	private Vector3 targetPosition;
	private Vector3 midpointPosition;
	
	private bool isActive;
	private bool isGoingIntoMidpoint = true;
	
	private float speed = 20.0f;
	private float turnSpeed = 6.0f;
	private float addTurnSpeed;
	private float addTurnSpeedFactor = 1.0f; // factor to speed up the projectiles
	
	// deal damage
	private GameObject buildingGameObject;
	private Transform buildingArea;
	private BuildingBase buildingBase;
	private float areaDamageRadius;
	
	public BattleRandom battleRandom; //public to allow replay setting here
	
	#region Mono
	
	void Awake()
	{
		myTransform = transform;
	}
	
	void Start()
	{

	}

	void FixedUpdate()
	{
		if(isActive)
		{
			Move();
		}
	}
	
	#endregion
	
	protected void Move()
	{
		// The missile follows the target while it exists; once the target is gone, it homes on the
		// last known position.
		if(target != null)
		{
			targetPosition = target.position;
		}

		Vector3 curTarget = targetPosition;
		
		if(isGoingIntoMidpoint)
		{
			curTarget = midpointPosition;
		}
		
		if(!isGoingIntoMidpoint)
		{
			// With a 0.02 s step, after 50 steps addTurnSpeed is 1.0 and turnSpeed is 6 + 0.02 ×
			// (1 + 2 + … + 50) = 31.5.
			addTurnSpeed += Time.deltaTime * addTurnSpeedFactor;
			turnSpeed += addTurnSpeed;
		}
		
		// rotate
		Quaternion originalRotation = myTransform.rotation;
		myTransform.LookAt(curTarget);
		Quaternion lookRotation = myTransform.rotation;
		myTransform.rotation = originalRotation;
		myTransform.rotation = Quaternion.Lerp(originalRotation, lookRotation, Time.deltaTime * turnSpeed);
		
		// translate
		myTransform.Translate(myTransform.forward * speed * Time.fixedDeltaTime, Space.World);
		
		// check if near target
		if(isGoingIntoMidpoint)
		{
			// A squared distance of at most 1 means within 1 unit, with no square root needed.
			if((midpointPosition - myTransform.position).sqrMagnitude <= 1.0f)
			{
				isGoingIntoMidpoint = false;
			}
		}
		else if((targetPosition - myTransform.position).sqrMagnitude <= 1.0f)
		{
			// The explosion, damage and self-destroy run only when a Renderer is attached.
			if(GetComponent<Renderer>() != null)
			{
				GetComponent<Renderer>().enabled = false;
				
				// stop emitting smoke
				ParticleSystem[] childParticleSystems = GetComponentsInChildren<ParticleSystem>();
				
				for(int i = 0; i < childParticleSystems.Length; i++)
				{
					childParticleSystems[i].Stop();
				}
				
				// trigger explosion particle
				ParticleSetInactive particle = ControllerHelper.particleManager.GetMissileExplosionParticle();
				
				if(particle != null)
				{
					particle.PlayAAMissileParticle(myTransform.position, target);
				}
				
				// sound
				ControllerHelper.soundManager.PlaySFX(buildingBase.buildingType, SoundManager.SoundType.ProjectileExplosion, -1);
				
				// deal damage
				ControllerHelper.peopleController.TakeAreaHitFromBuilding(buildingGameObject, buildingArea, buildingBase, targetPosition, areaDamageRadius, Base.AreaDamageHitPositionLevel.Part01Level);
				
				Destroy(gameObject);
			}
		}
	}
	
	public void IgniteMissile(Transform target, GameObject buildingGameObject,BuildingBase buildingBase, float areaDamageRadius, int randomSeed)
	{
		battleRandom = new BattleRandom(randomSeed);  
		
		// target
		this.target = target;
		targetPosition = this.target.position;
		
		// midpoint
		midpointPosition = myTransform.position + myTransform.forward * battleRandom.Range(8.0f,12.0f) + myTransform.right * battleRandom.Range(-4.0f, 4.0f);
		
		// explode
		this.buildingGameObject = buildingGameObject;
		// Area is looked up by child name on the firing building and passed on with the damage
		// call.
		buildingArea = this.buildingGameObject.transform.FindChild("Area");
		this.buildingBase = buildingBase;
		this.areaDamageRadius = areaDamageRadius;
		
		isActive = true;
	}
}
