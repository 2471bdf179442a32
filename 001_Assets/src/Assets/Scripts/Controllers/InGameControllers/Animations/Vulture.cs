/*
 * Flies a sprite object in straight passes over the ground plane. Start and Reposition hold it
 * still at a new start point for a random 0 to 60 seconds. After that, Update moves it along the
 * direction set by GenerateRandomPoints and begins a new pass when it comes within one unit of the
 * end point. While it moves, two random countdowns switch every cached child Sprite3dAnimated
 * between a looping move animation and a fly animation. Awake caches the transform that the other
 * methods use.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A poszaga vagyok.
/// </summary>
[AddComponentMenu("Jalvovik/Civilians/Vulture")]
public class Vulture : MonoBehaviour
{
    #region Private members

    private Transform myTransform;

    private bool isActive;
	
	private float moveSpeed = 4.0f;

    private Sprite3dAnimated[] spriteScripts;
	
	/// <summary>
	/// Base length in seconds of the move phase. Each cycle multiplies it by a random factor
	/// between the Min and Max fields, so 3.0 × 0.2..1.3 gives 0.6 to 3.9 seconds before the fly
	/// animation starts.
	/// </summary>
	private float cooldownToChangeFlyAnimation = 3.0f;
	
	/// <summary>
	/// Base length of the fly phase, drawn as 3.0 × 0.9..1.1, which gives 2.7 to 3.3 seconds. When
	/// it runs out, both countdowns are drawn again.
	/// </summary>
	private float cooldownToChangeMoveAnimation = 3.0f;
	
	private float cooldownFactorToChangeFlyAnimationMin = 0.2f;    
	
	private float cooldownFactorToChangeFlyAnimationMax = 1.3f;
	
	private float cooldownFactorToChangeMoveAnimationMin = 0.9f;
	
	private float cooldownFactorToChangeMoveAnimationMax = 1.1f;
	
	private Vector3 startPoint;
	
	private Vector3 endPoint;
	
	private PeopleController.Direction direction;
	
	private Vector3 directionVector3;
	
	private float cooldownCounterToChangeFlyAnimation;
	
	private float cooldownCounterToChangeMoveAnimation;
	
	private int playbackFPSMove = 10;
	private int playbackFPSFly = 20;	

    #endregion //Private members

    #region Functions called by Unity

    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {		
		// Looked up only once, so only Sprite3dAnimated components present under this object at
		// Start are animated. GenerateRandomPoints, called next, already needs this array.
		spriteScripts = myTransform.GetComponentsInChildren<Sprite3dAnimated>();
		
		GenerateRandomPoints();
		
		cooldownCounterToChangeFlyAnimation = Random.Range(cooldownToChangeFlyAnimation * cooldownFactorToChangeFlyAnimationMin, cooldownToChangeFlyAnimation * cooldownFactorToChangeFlyAnimationMax);
		cooldownCounterToChangeMoveAnimation = Random.Range(cooldownToChangeMoveAnimation * cooldownFactorToChangeMoveAnimationMin, cooldownToChangeMoveAnimation * cooldownFactorToChangeMoveAnimationMax);
		
		// The object stays inactive at its start point until this delay ends.
		StartCoroutine(WaitToActivate(Random.Range(0.0f, 60.0f)));
    }

    void Update()
    {				
		if (isActive)
		{ 
			myTransform.Translate(directionVector3 * (Time.deltaTime * moveSpeed));
			
			if (Vector3.Distance(myTransform.position, endPoint) <= 1.0f)
			{
				GenerateRandomPoints();
			}
			
			cooldownCounterToChangeFlyAnimation -= Time.deltaTime;
			
			// Two-phase cycle: the move animation loops until the fly countdown runs out, then the
			// fly animation is requested each frame while the move countdown runs down, and both
			// are redrawn when it also expires. Example: countdowns of 2.0 s and 3.0 s give 2 s of
			// move, then 3 s of fly.
			if (cooldownCounterToChangeFlyAnimation <= 0.0f)
			{
				ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Fly, false, false, playbackFPSFly, direction);
				
				cooldownCounterToChangeMoveAnimation -= Time.deltaTime;
				
				if (cooldownCounterToChangeMoveAnimation <= 0.0f)
				{
					cooldownCounterToChangeFlyAnimation = Random.Range(cooldownToChangeFlyAnimation * cooldownFactorToChangeFlyAnimationMin, cooldownToChangeFlyAnimation * cooldownFactorToChangeFlyAnimationMax);
					cooldownCounterToChangeMoveAnimation = Random.Range(cooldownToChangeMoveAnimation * cooldownFactorToChangeMoveAnimationMin, cooldownToChangeMoveAnimation * cooldownFactorToChangeMoveAnimationMax);
				}
			}
			else
			{
				ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Move, true, false, playbackFPSMove, direction);
			}
		}
    }

    #endregion //Functions called by Unity
	
	#region Private functions
	
	private IEnumerator WaitToActivate(float seconds)
	{
	 	yield return new WaitForSeconds(seconds);
		isActive = true;
	}
	
	private void GenerateRandomPoints()
	{
		// A random unit direction scaled to 96 × 1.2..1.5, so the start lies 115.2 to 144 units
		// from the origin. insideUnitCircle is 2D, so its y is moved to z below.
		startPoint = Random.insideUnitCircle.normalized * 96 * Random.Range(1.2f, 1.5f);
		startPoint.z = startPoint.y;
		startPoint.y = 0.0f;
		Vector3 middlePoint = Random.insideUnitCircle.normalized * 40;
		middlePoint.z = middlePoint.y;
		middlePoint.y = 0.0f;
		Vector3 middlePointToStartPoint = (middlePoint - startPoint).normalized;
		// Unit direction from the start toward a point on the radius-40 circle, scaled from the
		// world origin to 96 × 1.1..1.4 = 105.6 to 134.4 units.
		endPoint = middlePointToStartPoint * 96 * Random.Range(1.1f, 1.4f);
		direction = PeopleController.CalculateNewDirectionZ(startPoint, endPoint);
		directionVector3 = (endPoint - startPoint).normalized;
		
		myTransform.position = startPoint;
		ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Move, true, true, playbackFPSMove, direction);
	}

    /// <summary>
    /// Applies one animation to every cached sprite and returns true if at least one accepted it.
    /// Null entries, such as destroyed children, are skipped.
    /// </summary>
    private bool ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart animationPrefixPart, bool loop, bool forceUpdate, int animationPlaybackFPS, PeopleController.Direction direction)
    {
        bool anyAnimationFound = false;

        if (spriteScripts != null)
        {
            for (int i = 0; i < spriteScripts.Length; i++)
            {
                if (spriteScripts[i] != null)
                {

                    if (spriteScripts[i].ChangeDictionaryIndex(animationPrefixPart, Sprite3dAnimated.AnimationLevelPart.NONE, direction, animationPlaybackFPS, forceUpdate, (int)direction))
                    {
                        spriteScripts[i].playbackLoop = loop;
                        anyAnimationFound = true;
                    }
                }
            }
        }

        return anyAnimationFound;
    }
	
	#endregion //Private functions
	
	#region Public functions
	
	/// <summary>
	/// Begins a new pass at once and holds the object still at its start point for another 0 to 60
	/// seconds.
	/// </summary>
	public void Reposition()
	{
		GenerateRandomPoints();
		isActive = false;
		
		StartCoroutine(WaitToActivate(Random.Range(0.0f, 60.0f)));
	}
	
	#endregion //Public functions
}
