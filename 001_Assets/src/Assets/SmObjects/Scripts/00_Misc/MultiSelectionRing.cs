/*
 * Animates a selection ring on this object's renderer. ShowRing enables the renderer, fades the
 * material from transparent to its original color, and scales the ring in two phases (small to
 * large, then large to original) while spinning it. HideRing starts a fade-out, and Update
 * disables the renderer when that fade reaches zero. Update drives both directions from the
 * isActive and showFlag pair.
 */
using UnityEngine;

[AddComponentMenu("Jalvovik/Misc/MultiSelectionRing")]
public class MultiSelectionRing : MonoBehaviour {
	
	private Transform myTransform;
	private Renderer myRenderer;
	private Material myMaterial;
	
	/// <summary>
	/// Overwritten in Awake with the material's own color. The fade therefore ends on the authored
	/// color, starting from transparent white.
	/// </summary>
	private Color toColor             = new Color(1, 1, 1, 1f);
	private Color fromColor           = new Color(1, 1, 1, 0f);
	/// <summary>
	/// With these speeds, fading in from zero takes about 0.05 s and fading out from full takes
	/// about 0.1 s. Each scale phase takes about 0.1 s.
	/// </summary>
	private float showFadeSpeed       = 20f;
	private float hideFadeSpeed       = 10f;
	
	private float rotateSpeed         = 15f;
	
	private bool isActive             = false;
	private bool showFlag             = false;
	
	private float smallLocalScaleFactor = 0.7f;
	private float largeLocalScaleFactor = 1.1f;
	private float scaleSpeed            = 10f;
	
	private float colorLerpValue      = 0f;
	private float localScaleLerpValue = 0f;
	
	/// <summary>
	/// The base scales are captured once, on the first ShowRing, so later shows never compound the
	/// 0.7 and 1.1 factors.
	/// </summary>
	private bool isOriginalLocalScaleSet = false;
	/// <summary>
	/// False during the small-to-large phase and true during the large-to-original phase.
	/// </summary>
	private bool localScaleFlag          = false;
	
	private Vector3 smallLocalScale;
	private Vector3 originalLocalScale;
	private Vector3 largeLocalScale;
	
	void Awake() {
		myTransform = this.transform;
		
		if (myTransform.GetComponent<Renderer>() != null) {
			myRenderer = myTransform.GetComponent<Renderer>();
		}
		
		if (myRenderer != null) {
			// Renderer.material returns an instance owned by this component, which is why
			// OnDestroy destroys it.
			myMaterial = myRenderer.material;
			if (myMaterial != null) {
				// save original color
				toColor = myMaterial.color;
			}
			myRenderer.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isActive) {
		
			if (showFlag) {
				
				if (colorLerpValue < 1f) {
					
					colorLerpValue += (Time.deltaTime * showFadeSpeed);
					if (colorLerpValue >= 1f) {
						colorLerpValue = 1f;
					}
					
					if (myMaterial != null) {
						myMaterial.color = Color.Lerp(fromColor, toColor, colorLerpValue);
					}
				}
				
				if (localScaleLerpValue < 1f) {
					
					localScaleLerpValue += (Time.deltaTime * scaleSpeed);
					
					// Vector3.Lerp clamps t, so a step past 1 just reaches the phase's end scale.
					if (! localScaleFlag) {
						myTransform.localScale = Vector3.Lerp(smallLocalScale, largeLocalScale, localScaleLerpValue);
					} else {
						myTransform.localScale = Vector3.Lerp(largeLocalScale, originalLocalScale, localScaleLerpValue);
					}
										
					if (localScaleLerpValue >= 1f) {
						localScaleLerpValue = 1f;
						
						// At the end of the first phase the lerp value is reset to 0 for the
						// second phase. At the end of the second phase it stays at 1, which stops
						// further scaling.
						if (! localScaleFlag) {
							localScaleFlag = true;
							localScaleLerpValue = 0f;
						}
					}					
				}
										
				myTransform.Rotate(myTransform.up, Time.deltaTime * rotateSpeed);												
			} else {
				
				// Fades down from wherever the value stands, so hiding partway through a show
				// starts from a partial fade.
				colorLerpValue -= (Time.deltaTime * hideFadeSpeed);
				if (colorLerpValue <= 0f) {
					
					colorLerpValue = 0f;					
					
					// set false here!
					isActive = false;		
					if (myRenderer != null) {
						myRenderer.enabled = false;
					}
				}
				
				if (myMaterial != null) {
					myMaterial.color = Color.Lerp(fromColor, toColor, colorLerpValue);
				}
			}
		}
	}
		
	public void ShowRing(){
		
		// While a fade-out is still running the renderer stays enabled, so ShowRing is ignored
		// until that fade finishes.
		if (myRenderer != null && ! myRenderer.enabled) {
									
			isActive = true;
			showFlag = true;
			myRenderer.enabled = true;
			
			if (!isOriginalLocalScaleSet) {
				isOriginalLocalScaleSet = true;
				smallLocalScale    = myTransform.localScale * smallLocalScaleFactor;
				originalLocalScale = myTransform.localScale;
				largeLocalScale    = myTransform.localScale * largeLocalScaleFactor;
				
			}
			
			myTransform.localScale = smallLocalScale;
			localScaleLerpValue    = 0f;
			localScaleFlag         = false;
			
		}
	}
	
	public bool IsShown(){
		// Counts as shown only past the midpoint of the fade, so it reports false early in a
		// fade-in and late in a fade-out.
		if (myRenderer != null && myRenderer.enabled && colorLerpValue > 0.5f) {
			return true;
		}
		return false;
	}
		
	// Activates fade out
	public void HideRing(){

		isActive = true;
		showFlag = false;

	}
	
	void OnDestroy() {
		if (myMaterial != null) {
			Destroy(myMaterial);
		}
	}
}
