/*
 * Waits five seconds, then fades the object's alpha through the sibling NoSprite3dBlinkHelper and
 * destroys the object once alpha reaches zero.
 */
using UnityEngine;

public class DecalFade : MonoBehaviour 
{
    NoSprite3dBlinkHelper noSprite3dBlinkHelper;
    Color newColor;
    float waitTime = 5.0f;
    float colorChangeSpeed = 0.1f;

    void Start () 
    {
        noSprite3dBlinkHelper = transform.GetComponent<NoSprite3dBlinkHelper>();
        newColor = noSprite3dBlinkHelper.originalColor;
    }
	
	void Update ()
    {
        waitTime -= Time.deltaTime;

        if (waitTime <= 0)
        {
            // At 0.1 per second, an alpha of 1 takes ten seconds to fade out.
            newColor.a -= Time.deltaTime * colorChangeSpeed;
            noSprite3dBlinkHelper.SetColor(newColor);
            
            if (newColor.a <= 0)
                Destroy(gameObject);
        }
    }
}
