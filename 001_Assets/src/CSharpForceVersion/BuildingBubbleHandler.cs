using UnityEngine;

/*
 * The bubble over a building that has something for the player (units trained, a card developed, the reserve after
 * the tutorial): tapping it opens the building's context menu; it goes when the base editor opens.
 */
public class BuildingBubbleHandler : MonoBehaviour
{
	private BuildingBase building;
	private Vector3 targetPosition;

	public void Init(BuildingBase bb)
	{
		building = bb;
		transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUBBLE_" + bb.buildingType);
	}

	public void SetNewTarget(Vector3 target)
	{
		targetPosition = target + new Vector3(0f, 2.5f, 0f);
		transform.position = targetPosition;
	}

	public void HideForMapEditor()
	{
		gameObject.SetActive(false);
	}

	public void ShowForMapEditor()
	{
		gameObject.SetActive(true);
	}
}
