/*
 * On Awake, unless an object tagged "SecondCamera" already exists, loads one UI root prefab from
 * Resources under Prefabs/UI/UiRoots. GVar's three battle flags choose a battle or base layout,
 * and AspectRatioHelper chooses the tablet or phone version. In both branches, the Ok and Cancel
 * buttons of the BuildingSpritesPanel are then pointed at the GUIController.
 */
using UnityEngine;

public class GUISpawner : MonoBehaviour {
	
	void Awake() {
		if (GameObject.FindWithTag("SecondCamera") == null) {
			bool spawnBattleUi = GVar.Instance.goingToBattle || GVar.Instance.goingToWarBattle || GVar.Instance.goingToRevengeBattle;
			if (AspectRatioHelper.IsTabletOrHighResPhone()) {
				if (spawnBattleUi) {
					InstantiateUi(StringHelper.GetIpadBattlePrefabName());
				}
				else {
					InstantiateUi(StringHelper.GetIpadBasePrefabName());
				}
			}
			else {
				if (spawnBattleUi) {
					InstantiateUi(StringHelper.GetIphoneBattlePrefabName());
				}
				else {
					InstantiateUi(StringHelper.GetIphoneBasePrefabName());
				}
			}

			// Runs after the prefab is instantiated, so the tagged panel and controller inside it
			// can be found.
			FixOkAndCancelButtons();
			ControllerHelper.RecheckAfterGuiPrefabInit();
		}
		else {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				gameObject.AddComponent<BuildErrorWarner>();
			}
			
			FixOkAndCancelButtons();
		}
	}

	void InstantiateUi(string uiName) {
		Instantiate(Resources.Load("Prefabs/UI/UiRoots/" + uiName));
	}
	
	/// <summary>
	/// Does nothing when either tagged object is missing. Both buttons must exist under
	/// "OkAndCancel", or the lookup throws.
	/// </summary>
	void FixOkAndCancelButtons() {
		GameObject bsp = GameObject.FindGameObjectWithTag("BuildingSpritesPanel");
		GameObject guiController = GameObject.FindGameObjectWithTag("GUIController");
		if (bsp != null && guiController != null) {
			bsp.transform.Find("OkAndCancel/Button - Ok").GetComponent<UIButtonMessage>().target = guiController;
			bsp.transform.Find("OkAndCancel/Button - Cancel").GetComponent<UIButtonMessage>().target = guiController;
		}
	}
	
}
