/*
 * Maps three known iPad bitmap font names to their iPhone counterparts, then searches the assigned
 * prefabs for a UIFont with the mapped name, returning the first match or null when none matches.
 */
using UnityEngine;


public class BitmapFontHandler : MonoBehaviour
{
    public GameObject[]  iphoneBitmapFontPrefabs;
    
	public BitmapFontHandler()
	{
		
	}

    public UIFont   GetiphoneFontWithNormalFont( UIFont normalFont )
    {
        string tempFontName = string.Empty;
        
        if( normalFont.name == "TinyFont_36_iPad" )
        {
            tempFontName = "TinyFont_28_iPhone";
        }
        else if( normalFont.name == "TinyFont_29_iPad" )
        {
            tempFontName = "TinyFont_17_iPhone";
        }
        else if( normalFont.name == "Header_iPad")
        {
            tempFontName = "Header_iPhone";
        }
        
        // Linear scan that expects every prefab in the array to carry a UIFont component, since
        // each GetComponent result is read directly.
        for( int i = 0; i < iphoneBitmapFontPrefabs.Length; i++ )
        {
            if( iphoneBitmapFontPrefabs[i].GetComponent<UIFont>().name == tempFontName )
            {
                return iphoneBitmapFontPrefabs[i].GetComponent<UIFont>();
            }
        }
        
        return null;
    }
}
