/*
 * Makes a tree sprite and its shadow sprite sway together. It moves the x of the first two
 * vertices of both meshes along one sine period per swing. Start caches both meshes with untouched
 * copies of their vertices and rolls a random speed, force, swing count and pause. Update then
 * alternates between bursts of swings and random pauses that reroll every parameter. Within a
 * burst the first swing eases in and the last eases out.
 */
using UnityEngine;

[AddComponentMenu("Jalvovik/Misc/TreeAnimation")]
public class TreeAnimation : MonoBehaviour
{
	// meshes
	private Mesh mesh;
	private Vector3[] vertices;
	private Vector3[] originalVertices;
	private Mesh shadowMesh;
	private Vector3[] shadowVertices;
	private Vector3[] originalShadowVertices;
	
	// animation data
	private float lerpValue;
	/// <summary>
	/// Swings left in the current burst; zero means the tree is pausing. It stays zero for about
	/// half of all trees, so those start with a pause.
	/// </summary>
	private int count;
	private int originalCount;
	private float speed;
	private float originalSpeed;
	private float force;
	private float pauseTime;
	private int updateCounter;
	
	private int minCount = 1;
	private int maxCount = 3;
	private float minSpeed = 0.3f;
	private float maxSpeed = 0.6f;
	private float minForce = 0.04f;
	private float maxForce = 0.08f;
	private float minPauseTime = 0.5f;
	private float maxPauseTime = 1.5f;

	// acceleration & brake
	private float accelerationStopRange = 0.2f;
	private float accelerationMinValue = 0.2f;
	private float brakeStartRange = 0.8f;
	private float brakeMinValue = 0.2f;

	#region Mono
	
	void Start()
	{
					if(Functions.IsLowiPhoneGeneration())
					{
									Destroy(gameObject.GetComponent<TreeAnimation>());
									return;
					}
		mesh = gameObject.GetComponent<MeshFilter>().mesh;
		// Each read of mesh.vertices returns a new array, so the working copy and the baseline
		// stay separate.
		originalVertices = mesh.vertices;
		vertices = mesh.vertices;

		shadowMesh = transform.parent.parent.parent.parent.Find("Shadow/SpriteChild").GetComponent<MeshFilter>().mesh;
		originalShadowVertices = shadowMesh.vertices;
		shadowVertices = shadowMesh.vertices;
		
		speed = Random.Range(minSpeed, maxSpeed);
		originalSpeed = speed;
		force = Random.Range(minForce, maxForce);
		
		if(Random.value > 0.5f)
		{
			// Integer Random.Range excludes the upper bound, so a burst has 1 or 2 swings.
			count = Random.Range(minCount, maxCount);
			originalCount = count;
		}
		pauseTime = Random.Range(minPauseTime, maxPauseTime);

		// Gives -1, 0 or 1, so trees write their vertices on different frames.
		updateCounter = Random.Range(-1, 2);
	}

	void Update ()
	{
		if(GVar.Instance.GetCurrentBase() == null)
		{
			return;
		}
		
		if(GVar.Instance.GetCurrentBase().terrainType == Base.TerrainType.Snow)
		{
			return;
		}

		if(count > 0)
		{
			lerpValue += Time.deltaTime * speed;
			
			updateCounter++;
			// The counter resets to 1 and then counts 2, 3, 4, so vertices and speed update every
			// third frame while lerpValue still advances every frame.
			if(updateCounter % 4 == 0)
			{
				updateCounter = 1;
				
				// small leafs are not modified
				for(int i = 0; i < 2; i++)
				{
					vertices[i].x = originalVertices[i].x + Mathf.Sin(Mathf.Lerp(0.0f, Mathf.PI * 2.0f, lerpValue)) * force;
					shadowVertices[i].x = originalShadowVertices[i].x + Mathf.Sin(Mathf.Lerp(0.0f, Mathf.PI * 2.0f, lerpValue)) * force;
				}
				
				mesh.vertices = vertices;
				shadowMesh.vertices = shadowVertices;
				
				// accelerate & brake
				if(lerpValue < accelerationStopRange && count == originalCount)
				{
					// Eases in on the first swing. At lerpValue 0.1, Lerp(0.2, 1, 0.1 / 0.2) =
					// 0.6, so speed is 0.6 × originalSpeed.
					speed = originalSpeed * Mathf.Lerp(accelerationMinValue, 1.0f, lerpValue/accelerationStopRange);
				}
				else if(lerpValue > brakeStartRange && count == 1)
				{
					// Eases out on the last swing. At lerpValue 0.9, (1 − 0.9) / 0.2 = 0.5 also
					// gives 0.6 × originalSpeed.
					speed = originalSpeed * Mathf.Lerp(brakeMinValue, 1.0f, (1.0f - lerpValue)/(1.0f - brakeStartRange));
				}
				else
				{
					speed = originalSpeed;
				}
				
				if(lerpValue >= 1.0f)
				{
					lerpValue = 0.0f;
					count--;
					
					// reset
					for(int i = 0; i < 2; i++)
					{
						// Sin of 2π is about zero, so this returns the vertices to their original
						// x.
						vertices[i].x = originalVertices[i].x + Mathf.Sin(Mathf.Lerp(0.0f, Mathf.PI * 2.0f, 1.0f)) * force;
						shadowVertices[i].x = originalShadowVertices[i].x + Mathf.Sin(Mathf.Lerp(0.0f, Mathf.PI * 2.0f, 1.0f)) * force;
					}
					
					mesh.vertices = vertices;
					shadowMesh.vertices = shadowVertices;
				}
				
				if(count <= 0)
				{
					pauseTime = Random.Range(minPauseTime, maxPauseTime);
				}
			}
		}
		else
		{
			pauseTime -= Time.deltaTime;
			
			if(pauseTime <= 0.0f)
			{
				count = Random.Range(minCount, maxCount);
				originalCount = count;
				speed = Random.Range(minSpeed, maxSpeed);
				originalSpeed = speed;
				force = Random.Range(minForce, maxForce);
				
				lerpValue = 0.0f;
				
				updateCounter = 1;
			}
		}
	}
	
	#endregion
	
}
