/*
 * Fades a UISprite highlight in and then out once, then destroys its GameObject. Start begins from
 * alpha 0 with a white tint. Update moves alpha by 15 per second, holding at 0.3 while
 * Pointer.Count() is nonzero until Finish is called, and starts fading down once alpha reaches 1.
 * FinishDragOut fades the sprite straight out from any point.
 */
using UnityEngine;

public class HighlightFlasher : MonoBehaviour {
	enum FlashMode {
		None,
		FlashingUp,
		FlashingDown,
	}
	
	FlashMode flashMode;
	UISprite sprite;
	
	bool letFinish;
	bool dragOut;
	
	void Start() {
		flashMode = FlashMode.FlashingUp;
		
		sprite = GetComponent<UISprite>();
		
		sprite.color = Color.white;
		sprite.alpha = 0;
	}
	
	void Update() {
		if (dragOut) {
			sprite.alpha -= Time.deltaTime * 15;
			
			if (sprite.alpha <= 0) {
				flashMode = FlashMode.None;
				Destroy(gameObject);
			}			
		}
		
		if (!dragOut && flashMode == FlashMode.FlashingUp) {
			sprite.alpha += Time.deltaTime * 15;
			// The hold is checked every frame, so releasing every pointer also lets the flash
			// finish, even without calling Finish.
			if (sprite.alpha > 0.3f && !letFinish && Pointer.Count() != 0) {
				sprite.alpha = 0.3f;
			}
			else if (sprite.alpha >= 1) {
				flashMode = FlashMode.FlashingDown;
			}
			
		}
		else if (flashMode == FlashMode.FlashingDown) {
			sprite.alpha -= Time.deltaTime * 15;
			
			if (sprite.alpha <= 0) {
				flashMode = FlashMode.None;
				Destroy(gameObject);
			}
		}
		
	
	}
	
	public void Finish() {
		letFinish = true;
	}
	
	public void FinishDragOut() {
		dragOut = true;
	}
	
}
