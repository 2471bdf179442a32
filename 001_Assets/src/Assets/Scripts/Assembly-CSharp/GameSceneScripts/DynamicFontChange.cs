/*
 * At Start, when AspectRatioHelper.IsIpadOld() is true and the language is not Asian, this label
 * takes fontObject's bitmap font and moves up by fontObject's local y × font size ×
 * adjustmentMultiplier; for example, y 2 with size 20 adds 20.
 */
using UnityEngine;

public class DynamicFontChange : MonoBehaviour {
    public GameObject fontObject;
    public static float adjustmentMultiplier = 0.5f;

    private void Start() {
        if(!AspectRatioHelper.IsIpadOld()) {
            return;
        }
        UIFont textFont = fontObject.GetComponent<UILabel>().bitmapFont;
        if (TextManager.IsAsianLanguage()) {
            return;
        }
        int fontSize = fontObject.GetComponent<UILabel>().fontSize;
        UILabel label = GetComponent<UILabel>();
        if(label != null){
            label.bitmapFont = textFont;
            Vector3 curPos = transform.localPosition;
            curPos.y += fontObject.transform.localPosition.y * fontSize * adjustmentMultiplier;
            transform.localPosition = curPos;
        }
    }
}
