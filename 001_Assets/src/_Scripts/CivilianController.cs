using UnityEngine;
using Vector2i = BasicTypes.Vector2i;

/*
 * The civilians walking around the own base: they run off from where the player touches the ground, hide while the
 * base editor is open and are put back on free ground after it.
 */
public class CivilianController : MonoBehaviour 
{
	public GameObject[] civilians;
	public float touchRadius	= 3f;
	public float runOffDistance	= 4f;

	void Awake() 
	{
		ControllerHelper.civilianController = this;
	}

	public void HideCivilians() 
	{
		SetCiviliansActive(false);
	}

	public void ShowCivilians() 
	{
		SetCiviliansActive(true);
	}

	public void RepositionCivilians() 
	{
		if (civilians == null || GVar.Instance.playerMap == null || GVar.Instance.playerMap.GetCurrentMap() == null)
		{
			return;
		}

		HqMap map = GVar.Instance.playerMap.GetCurrentMap();
		for (int i = 0; i < civilians.Length; i++)
		{
			if (civilians[i] == null)
			{
				continue;
			}

			Vector2i mapPos = Positioner.GetMapPositionFromWorldCoordinate(civilians[i].transform.position);
			if (map.GetBlockTypeAt(mapPos) != HqMap.BlockType.Empty)
			{
				// standing where a building now is: to the nearest free block
				Vector2i freePos = map.FindNearestSuitablePositionOfLocation(mapPos, 1);
				civilians[i].transform.position = Positioner.GetWorldCoordinateFromMapPosition(freePos);
			}
		}
	}

	public void TouchCivilians(Vector2i touchedMapPosition) 
	{
		if (civilians == null)
		{
			return;
		}

		Vector3 touchedPoint = Positioner.GetWorldCoordinateFromMapPosition(touchedMapPosition);
		for (int i = 0; i < civilians.Length; i++)
		{
			if (civilians[i] == null || !civilians[i].activeSelf)
			{
				continue;
			}

			Vector3 away = civilians[i].transform.position - touchedPoint;
			away.y = 0f;
			if (away.magnitude > touchRadius)
			{
				continue;
			}

			if (away.sqrMagnitude < 0.0001f)
			{
				away = Vector3.forward;
			}
			civilians[i].transform.position += away.normalized * runOffDistance;
		}
	}

	private void SetCiviliansActive(bool active) 
	{
		if (civilians == null)
		{
			return;
		}

		for (int i = 0; i < civilians.Length; i++)
		{
			if (civilians[i] != null)
			{
				civilians[i].SetActive(active);
			}
		}
	}
}
