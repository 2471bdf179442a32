using UnityEngine;

/// <summary>
/// Marks the target of the player's attack in battle: added to the "MovingPlane" of the tapped enemy building or unit,
/// it blinks a marker above the target for a while and is removed when the target changes or is destroyed.
/// </summary>
public class AttackIndicator : MonoBehaviour
{
	private GameObject indicator;
	private float blinkInterval = 0.25f;
	private float blinkDuration = 1.5f;
	private float timeCounter = 0f;
	private bool isStarted = false;

	public void MyStart()
	{
		if (indicator == null)
		{
			indicator = Instantiate(Resources.Load(ParticleManager.attackIndicator)) as GameObject;
			indicator.transform.parent = transform;
			indicator.transform.localPosition = Vector3.zero;
		}
		indicator.SetActive(true);
		timeCounter = 0f;
		isStarted = true;
	}

	void Update()
	{
		if (!isStarted || indicator == null)
		{
			return;
		}

		timeCounter += Time.deltaTime;
		if (timeCounter >= blinkDuration)
		{
			// The blinking ends with the marker shown.
			indicator.SetActive(true);
			isStarted = false;
			return;
		}

		indicator.SetActive(((int)(timeCounter / blinkInterval)) % 2 == 0);
	}

	public void RemoveAttackIndicatorScript()
	{
		if (indicator != null)
		{
			Destroy(indicator);
		}
		Destroy(this);
	}
}
