using UnityEngine;

/*
 * Makes the highlighted copy of the experience bar flash: its alpha goes up and down until it is destroyed.
 */
public class XPFlasher : MonoBehaviour
{
	public float flashesPerSecond = 1f;

	private UISprite sprite;

	void Start()
	{
		sprite = GetComponent<UISprite>();
	}

	void Update()
	{
		if (sprite != null)
		{
			sprite.alpha = Mathf.PingPong(Time.time * flashesPerSecond * 2f, 1f);
		}
	}
}
