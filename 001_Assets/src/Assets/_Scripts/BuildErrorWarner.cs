/*
 * Each GUI pass draws a box and a red warning label centred on screen, using rectangles computed
 * once from the screen size when the component is created.
 */
using UnityEngine;

public class BuildErrorWarner : MonoBehaviour
{
	private string		showText = "DON'T RELEASE!!! \n Remove UI Root from World3 scene!!!";
	private Rect		textPos = new Rect( Screen.width/2 - 100, Screen.height / 2, 600, 600 );
	private Rect		boxDimensions = new Rect( Screen.width/2 - 150, Screen.height/2 - 75, 300, 150 );

    private void OnGUI()
	{ 
		GUI.Box( boxDimensions, string.Empty ); 
		GUI.color = Color.red;
		GUI.Label( textPos, showText );
    } 
}
