/*
 * Highlights a grid cell by pulsing its first child's renderer colour between a terrain base
 * colour and a more opaque copy of it. Start picks the base colour only when the map is showing an
 * enemy HQ. Activate shows the children and starts the pulse from the base colour, and Deactivate
 * hides them. Update animates only while isActive is set and a renderer was found.
 */
using UnityEngine;

public class DragDropUnitsGrid : MonoBehaviour
{
    Transform myTransform;
    Renderer myRenderer;

    public Color sandTerrainColor;
    public Color grassTerrainColor;
    public Color snowTerrainColor;

    Color normalColor;
    Color tweenToColor;

    bool isActive;

    bool tweenFlag;
    float lerpValue;
    float tweenSpeed = 2.0f;

    void Awake()
    {
        myTransform = transform;
        
        // Only the first child is checked; without a renderer there, all colour changes and child
        // toggling are skipped.
        if (myTransform.childCount > 0 && myTransform.GetChild(0).GetComponent<Renderer>() != null)
        {
            myRenderer = myTransform.GetChild(0).GetComponent<Renderer>();
        }
    }

    void Start()
    {
        if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq && myRenderer != null)
        {
            switch (GVar.Instance.GetCurrentBase().terrainType)
            {
                case Base.TerrainType.Sand:
                    normalColor = sandTerrainColor;
                    break;
                case Base.TerrainType.Grass:
                    normalColor = grassTerrainColor;
                    break;
                case Base.TerrainType.Snow:
                    normalColor = snowTerrainColor;
                    break;
                // City terrain reuses the sand colour.
                case Base.TerrainType.City:
                    normalColor = sandTerrainColor;
                    break;
            }
            tweenToColor = normalColor;
            // Raises alpha by 30% but keeps it between the original and 1: 0.5 becomes 0.65, while
            // 0.9 would become 1.17 and is clamped to 1.
            tweenToColor.a = Mathf.Clamp(tweenToColor.a*1.3f, tweenToColor.a, 1f);
        }
    }

    void Update()
    {
        if (isActive && myRenderer != null)
        {
            if (tweenFlag)
            {
                // Each leg takes 1 / tweenSpeed = 0.5 seconds, after which the flag flips and the
                // next leg runs the other way. Writing sharedMaterial changes every renderer that
                // uses this material, not just this cell.
                myRenderer.sharedMaterial.color = Color.Lerp(tweenToColor, normalColor, lerpValue);
                lerpValue += Time.deltaTime * tweenSpeed;
                if (lerpValue >= 1)
                {
                    tweenFlag = false;
                    lerpValue = 0;
                }
            }
            else
            {
                myRenderer.sharedMaterial.color = Color.Lerp(normalColor, tweenToColor, lerpValue);
                lerpValue += Time.deltaTime * tweenSpeed;
                if (lerpValue >= 1)
                {
                    tweenFlag = true;
                    lerpValue = 0;
                }
            }
        }
    }

    public void Activate()
    {
        isActive = true;
        if (myRenderer != null)
        {
            myRenderer.sharedMaterial.color = normalColor;
            for (int i = 0; i < myTransform.childCount; i++)
            {
                myTransform.GetChild(i).gameObject.SetActive(true);
            }
        }
        tweenFlag = false;
        lerpValue = 0;
    }

    public void Deactivate()
    {
        if (myRenderer != null)
        {
            for (int i = 0; i < myTransform.childCount; i++)
            {
                myTransform.GetChild(i).gameObject.SetActive(false);
            }
        }
        tweenFlag = false;
        lerpValue = 0;
    }
}
