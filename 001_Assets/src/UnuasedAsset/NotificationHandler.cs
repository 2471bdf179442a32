/*
 * Floats a UILabel's object upward and fades it out before destroying it; Update stays idle until
 * Init caches the label and resets its alpha to 1.
 */
using UnityEngine;

public class NotificationHandler : MonoBehaviour {

	Transform myTransform;
	bool isInited;

	UILabel uiLabel;
	Color newColor;
	float delayCounter;

	void Awake () {
		myTransform = transform;
	}

	void Update () {
		if( !isInited ) return;

		delayCounter += Time.deltaTime;
		// Fading starts 4 s after Init and removes 2 alpha per second, so the label is gone about
		// 0.5 s later.
		if( delayCounter >= delayToStartAlphaTween ) {
			uiLabel.color = newColor;
			newColor.a -= Time.deltaTime * alphaTweenSpeed;
		}

        myTransform.Translate(myTransform.up * Time.deltaTime * moveSpeed);

		if( newColor.a <= 0 ) {
			Destroy(gameObject);
		}
	}

	readonly float delayToStartAlphaTween = 4;
	readonly float alphaTweenSpeed = 2;
    readonly float moveSpeed = 0.05f;

	public void Init() {
		uiLabel = gameObject.GetComponent<UILabel>();
		newColor = uiLabel.color;
		newColor.a = 1;
		uiLabel.color = newColor;
		delayCounter = 0;
		isInited = true;
	}
}
