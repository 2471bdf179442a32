/*
 * Fades the grid color of the first child's shared material toward a target over successive
 * frames, and also feeds a followed transform's X and Z position into that material.
 * SetOriginalColor picks a base color for the current terrain and forces the grid fully
 * transparent. Later SetColor calls start an animated fade, which Update advances each frame until
 * the target is reached. When a fade ends with alpha below 0.1, every child is deactivated, and
 * the next animated SetColor switches them back on.
 */
using UnityEngine;

/// <summary>
/// Holds all functionality for 3D script related fading.
/// </summary>

[AddComponentMenu("Jalvovik/3DSprites/GridFade")]
public class GridFade : MonoBehaviour
{
    private Transform myTransform;
    /// <summary>
    /// Only the first child's material is used; this stays null when there are no children, and
    /// then SetOriginalColor and SetColor change nothing except followTransform.
    /// </summary>
    private Transform childTransform;
    
    /// <summary>
    /// Static, so the last terrain-based value is shared by every instance; for example, 90/255
    /// gives about 0.353.
    /// </summary>
    public static float alphaValueShow;
    private float colorMaxValue = 255;
    
    private Color originalColor;
    private bool isActive = false;
    
    private Color currentColor;
    private Color toColor;
    
    private float lerpValue = 0f;
    private float colorChangeSpeed = 10f;
    private float colorChangeSpeedShow = 10f;
    /// <summary>
    /// Speed multiplies deltaTime into the lerp factor: at 10 the factor reaches 1 after about 0.1
    /// s, at 0.1 after about 10 s.
    /// </summary>
    private float colorChangeSpeedHide = 0.1f;
    
    public Transform followTransform = null;
    
    public void SetOriginalColor()
    {
        if (childTransform != null)
        {
            switch (GVar.Instance.GetCurrentBase().terrainType)
            {
            case Base.TerrainType.Sand:
                alphaValueShow = 90f / colorMaxValue;
                // RGB values are divided by 255 to fit Color's 0 to 1 range, while alpha is kept
                // from the material's current grid color.
                originalColor = new Color(253f / colorMaxValue, 255f / colorMaxValue, 227f / colorMaxValue, childTransform.GetComponent<Renderer>().sharedMaterial.GetColor("_GridColor").a);
                break;
            case Base.TerrainType.Grass:
                alphaValueShow = 100f / colorMaxValue;
                originalColor = new Color(189f / colorMaxValue, 216f / colorMaxValue, 200f / colorMaxValue, childTransform.GetComponent<Renderer>().sharedMaterial.GetColor("_GridColor").a);
                break;
            case Base.TerrainType.Snow:
                alphaValueShow = 40f / colorMaxValue;
                originalColor = new Color(50f / colorMaxValue, 50f / colorMaxValue, 50f / colorMaxValue, childTransform.GetComponent<Renderer>().sharedMaterial.GetColor("_GridColor").a);
                break;
            case Base.TerrainType.City:
                alphaValueShow = 90f / colorMaxValue;
                originalColor = new Color(253f / colorMaxValue, 255f / colorMaxValue, 227f / colorMaxValue, childTransform.GetComponent<Renderer>().sharedMaterial.GetColor("_GridColor").a);
                break;
            }
            
            currentColor = originalColor;
            // Forcing writes originalColor with alpha 0 straight to the material, so the grid
            // starts hidden without an animation.
            SetColor(originalColor, true, true, null);
        }
    }
    
    void Awake()
    {
        myTransform = transform;
        if (myTransform.childCount > 0)
        {
            childTransform = myTransform.GetChild(0);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            // Lerping from the moving currentColor with a growing factor eases toward toColor;
            // once lerpValue reaches 1, Lerp returns toColor itself, which ends the fade below.
            currentColor = Color.Lerp(currentColor, toColor, lerpValue);
            lerpValue += Time.deltaTime * colorChangeSpeed;
            
            // make gradual color change
            childTransform.GetComponent<Renderer>().sharedMaterial.SetColor("_GridColor", currentColor);

            if (currentColor == toColor)
            {
                childTransform.GetComponent<Renderer>().sharedMaterial.SetColor("_GridColor", currentColor);
                // A fade that ends nearly transparent switches all children off; an animated
                // SetColor switches them back on.
                if (currentColor.a < 0.1f)
                {
                    for (int i = 0; i < myTransform.childCount; i++)
                    {
                        myTransform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                isActive = false;
            }
        }
        if (followTransform != null)
        {
            childTransform.GetComponent<Renderer>().sharedMaterial.SetFloat("_BuildingPositionX", followTransform.position.x);
            childTransform.GetComponent<Renderer>().sharedMaterial.SetFloat("_BuildingPositionZ", followTransform.position.z);
        }
    }
    
    public void SetColor(Color col, bool speedFlag, bool forceColor, Transform followTransform)
    {
        this.followTransform = followTransform;
        
        if (childTransform != null)
        {
            if (forceColor)
            {
                Color forcedColor = originalColor;
                forcedColor.a = 0;
                childTransform.GetComponent<Renderer>().sharedMaterial.SetColor("_GridColor", forcedColor);
            }
            else
            {
                currentColor = childTransform.GetComponent<Renderer>().sharedMaterial.GetColor("_GridColor");
                toColor = col;
                if (speedFlag)
                {
                    colorChangeSpeed = colorChangeSpeedShow;
                }
                else
                {
                    colorChangeSpeed = colorChangeSpeedHide;
                }
                lerpValue = 0f;
                for (int i = 0; i < myTransform.childCount; i++)
                {
                    myTransform.GetChild(i).gameObject.SetActive(true);
                }
                isActive = true;
            }
        }
    }
    
    public Color GetColor()
    {
        return currentColor;
    }
}
