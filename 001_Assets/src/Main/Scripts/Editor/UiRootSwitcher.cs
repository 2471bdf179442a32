using UnityEngine;

/*
 * Switches from the UI root that opened the base editor (the base's HUD) to the editor's own UI root and back:
 * the editor root is made from its prefab when the editor opens and destroyed when it closes.
 */
public class UiRootSwitcher : MonoBehaviour
{
	public const string uiRootsPath = "Prefabs/UI/UiRoots/";
	
	private GameObject callerUiRoot;
	private GameObject editorUiRoot;
	
	public void Init(GameObject caller)
	{
		callerUiRoot = caller;
		
		string editorPrefabName = AspectRatioHelper.IsTabletOrHighResPhone() ? StringHelper.GetIpadEditorPrefabName() : StringHelper.GetIphoneEditorPrefabName();
		editorUiRoot = Instantiate(Resources.Load(uiRootsPath + editorPrefabName)) as GameObject;
		
		callerUiRoot.SetActive(false);
		
		//touches on the editor's buttons are not taken as touches on the map
		if (editorUiRoot != null)
		{
			InGameGUIController.SetSecondCamera(editorUiRoot.transform.Find("UICamera"));
		}
	}
	
	public void ReturnToCaller()
	{
		if (editorUiRoot != null)
		{
			Destroy(editorUiRoot);
		}
		
		callerUiRoot.SetActive(true);
		
		InGameGUIController inGameGUIController = callerUiRoot.GetComponentInChildren<InGameGUIController>();
		if (inGameGUIController != null)
		{
			inGameGUIController.ActionsToDoAfterMapEditorHasClosed();
		}
		
		Destroy(gameObject);
	}
}
