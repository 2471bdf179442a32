/*
 * Plays a two-step pop-in for a turret. ActivateTurret shows the parts, the shadow and the
 * optional ground, and records the target scales. FixedUpdate then grows the first part's parent
 * from zero to a squashed, stretched middle scale, and from there to its original scale. The
 * shadow grows from zero to full size in the first step. When both steps end, the component
 * removes itself.
 */
using UnityEngine;

public class TurretArise : MonoBehaviour
{
	private bool isActive;
	private Transform shadow;
	private Transform wrapper;
	private Vector3 middleScaleShadow;
	private Vector3 middleScaleWrapper;
	private Vector3 endScaleWrapper;
	private Vector3 endScaleShadow;
	private Vector3 startScaleShadow = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 startScaleWrapper = new Vector3(0.0f, 0.0f, 0.0f);
	private int tweenCounter;
	private float tweenLerpValue;
	/// <summary>
	/// At 5 per second each step takes 0.2 s, so the whole pop-in takes about 0.4 s.
	/// </summary>
	private float tweenSpeed = 5.0f;
	
	#region Mono
	
	void FixedUpdate()
	{
		if(isActive)
		{
			tweenLerpValue += Time.deltaTime * tweenSpeed;
			
			// Step 0 runs from zero to the middle scale; step 1 runs from the middle to the end
			// scale.
			if(tweenCounter == 0)
			{
				// wrapper
				if(wrapper != null)
				{
					wrapper.localScale = Vector3.Lerp(startScaleWrapper, middleScaleWrapper, tweenLerpValue);
				}
				
				// shadow
				if(shadow != null)
				{
					shadow.localScale = Vector3.Lerp(startScaleShadow, middleScaleShadow, tweenLerpValue);
				}
			}
			else
			{
				// wrapper
				if(wrapper != null)
				{
					wrapper.localScale = Vector3.Lerp(middleScaleWrapper, endScaleWrapper, tweenLerpValue);
				}
				
				// shadow
				if(shadow != null)
				{
					shadow.localScale = Vector3.Lerp(middleScaleShadow, endScaleShadow, tweenLerpValue);
				}
			}
			
			// reset counter
			if(tweenLerpValue >= 1.0f)
			{
				tweenCounter++;
				
				if(tweenCounter > 1)
				{
					// wrapper
					if(wrapper != null)
					{
						wrapper.localScale = endScaleWrapper;
					}
					
					// shadow
					if(shadow != null)
					{
						shadow.localScale = endScaleShadow;
					}
					
					Destroy(GetComponent<TurretArise>());
				}
				else
				{
					// Snapping to the middle scales makes step 1 start exactly where step 0
					// stopped, whatever the lerp overshoot.
					tweenLerpValue = 0.0f;
					
					// wrapper
					if(wrapper != null)
					{
						wrapper.localScale = middleScaleWrapper;
					}
					
					// shadow
					if(shadow != null)
					{
						shadow.localScale = middleScaleShadow;
					}
				}
			}
		}
	}
	
	#endregion
	
	public void ActivateTurret(Transform part_01, Transform part_02, Transform part_03, Transform shadow, Transform ground = null)
	{
		isActive = true;
		
		this.shadow = shadow;
		
		// part_01
		if(part_01 != null)
		{
			part_01.gameObject.SetActive(true);
			
			wrapper = part_01.parent;
			
			if(wrapper != null)
			{
				// For an original scale of (1, 1, 1), the middle scale is (0.8, 1.5, 1) and the
				// end scale is (1, 1, 1).
				middleScaleWrapper = new Vector3(wrapper.localScale.x * 0.8f, wrapper.localScale.y * 1.5f, wrapper.localScale.z);
				endScaleWrapper = wrapper.localScale;
			}
		}
		
		// part_02
		if(part_02 != null)
		{
			part_02.gameObject.SetActive(true);
		}
		
		// part_03
		if(part_03 != null)
		{
			part_03.gameObject.SetActive(true);
		}
		
		// shadow
		if(shadow != null)
		{
			shadow.gameObject.SetActive(true);
			
			// The shadow's middle and end scales are both its current scale, so it reaches full
			// size in step 0 and holds there in step 1.
			middleScaleShadow = this.shadow.localScale;
			endScaleShadow = this.shadow.localScale;
		}
		
		// ground
		if(ground != null)
		{
			ground.gameObject.SetActive(true);
		}
		
	}

}
