using UnityEngine;

/// <summary>
/// The spinning indicator shown while a menu waits for the server's answer.
/// </summary>
public class NetContentLoadAnimation : MonoBehaviour
{
	public float rotationSpeed = -200f;

	public void ShowIfHidden()
	{
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	public void HideIfVisible()
	{
		if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}

	void Update()
	{
		transform.Rotate(0f, 0f, rotationSpeed * Time.deltaTime);
	}
}
