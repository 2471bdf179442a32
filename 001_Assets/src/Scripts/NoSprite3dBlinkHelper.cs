using UnityEngine;

/*
 * For a 3d object without a Sprite3dAnimated (decals): keeps the material's colour it started with, so it can blink
 * or fade and be put back.
 */
public class NoSprite3dBlinkHelper : MonoBehaviour 
{
    public Color originalColor = Color.white;

    private Renderer myRenderer;

    void Awake() 
    {
        myRenderer = GetComponent<Renderer>();
        if (myRenderer != null) 
        {
            originalColor = myRenderer.material.color;
        }
    }

    public void SetColor(Color newColor) 
    {
        if (myRenderer != null) 
        {
            myRenderer.material.color = newColor;
        }
    }
}
