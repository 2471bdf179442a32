using UnityEngine;

/*
 * An engineer walking in the base (tagged "Engineer"). The base editor hides the engineers while buildings are moved
 * and shows them again, back where they started, when it closes.
 */
public class Engineer : MonoBehaviour
{
	private Vector3 startPosition;
	
	void Awake()
	{
		startPosition = transform.position;
	}
	
	public void HideEngineer()
	{
		foreach (Renderer engineerRenderer in GetComponentsInChildren<Renderer>())
		{
			engineerRenderer.enabled = false;
		}
	}
	
	public void ShowEngineer()
	{
		foreach (Renderer engineerRenderer in GetComponentsInChildren<Renderer>())
		{
			engineerRenderer.enabled = true;
		}
	}
	
	public void ResetEngineerPosition()
	{
		transform.position = startPosition;
	}
}
