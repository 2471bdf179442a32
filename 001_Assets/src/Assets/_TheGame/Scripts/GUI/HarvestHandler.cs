/*
 * Shows or hides a building's collect button and turns taps into a resource harvest. Init must run
 * first: it binds the building, sets the collect icon and records the health for the building's
 * type and level, and until then Update does nothing. Each frame, Update shows the button only
 * when the building asks for it, is not being built or upgraded, has its health back to that
 * recorded value, is not the selected building, and the touch mode allows it. When storage is
 * full, Update swaps in the full icon and disables the button. Map-editor hiding suspends all of
 * this.
 */
using UnityEngine;

public class HarvestHandler : MonoBehaviour
{
    private BuildingBase buildingBase;
    private bool isInited = false;
    private GameObject buttonChild = null;
    private float buildingResurrectionOriginalHealth = 0f;
    private bool isMapEditorForceHideOn = false;
    private bool isRedBackground = false;
    
    void Start()
    {
        // Pointing the button's message target at this GameObject routes its taps to this object's
        // components.
        buttonChild = transform.FindChild("Button").gameObject;
        buttonChild.GetComponent<UIButtonMessage>().target = gameObject;
    }
    
    public void Init(BuildingBase buildingInfo)
    {
        buildingBase = buildingInfo;
        transform.FindChild("Button/Icon").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetCollectIconNameWithResourceType(buildingInfo.generateType);
        // The building's health after battle must be back to this value before the button can
        // appear again.
        buildingResurrectionOriginalHealth = GVar.Instance.GetBuildingHealth(buildingBase.buildingType, buildingBase.level);
        isInited = true;
    }
    
    void Update()
    {
        if (!isInited)
        {
            return;
        }
        
        // Returning early keeps Update from reactivating the button that HideForMapEditor switched
        // off.
        if (isMapEditorForceHideOn)
        {
            return;
        }

        // Finally, maybe in future we need to activate "Harvest" also during "attack".. 
        // That's why there are so many checks even already here..
        if (buildingBase.ShouldShowHarvestButton() && !buildingBase.IsBuildingUnderWork() && !buildingBase.IsUpgradeUnderWork() && buildingBase.battleStats.healthAfterBattle >= buildingResurrectionOriginalHealth && ControllerHelper.inGameGUIController.GetCurrentlySelectedBuildingId() != buildingBase.id)
        {
            // In BuildingMove mode the button shows only while IsSelectedBuildingInGreen is true,
            // and BuildingPlace mode hides it below.
            if (ControllerHelper.touchClicker.GetCurrentSelectMode() != TouchClicker.SelectMode.BuildingMove || (ControllerHelper.touchClicker.GetCurrentSelectMode() == TouchClicker.SelectMode.BuildingMove && ControllerHelper.touchClicker.IsSelectedBuildingInGreen()))
            {
                if (ControllerHelper.touchClicker.GetCurrentSelectMode() != TouchClicker.SelectMode.BuildingPlace)
                {
                    // Checking activeSelf first skips SetActive calls when the button is already
                    // in the right state.
                    if (buttonChild.activeSelf == false)
                    {
                        buttonChild.SetActive(true);
                    }
                    
                    if (IsStorageFullForThisResource())
                    {
                        // isRedBackground makes the sprite and collider changes run only on the
                        // transition into full storage, not every frame.
                        if (!isRedBackground)
                        {
                            buttonChild.GetComponent<Collider>().enabled = false;
                            buttonChild.GetComponent<UIButton>().isEnabled = false;
                            buttonChild.GetComponent<UIButton>().normalSprite = SpriteNameHelper.GetCollectIconFullNameWithResourceType(buildingBase.generateType);
                            transform.FindChild("Button/Icon").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetCollectIconFullNameWithResourceType(buildingBase.generateType);
                            isRedBackground = true;
                        }
                    }
                    else
                    {
                        // Reverses the full-storage changes once there is space again, also only
                        // on the transition.
                        if (isRedBackground)
                        {
                            buttonChild.GetComponent<Collider>().enabled = true;
                            buttonChild.GetComponent<UIButton>().isEnabled = true;
                            buttonChild.GetComponent<UIButton>().normalSprite = SpriteNameHelper.GetCollectIconNameWithResourceType(buildingBase.generateType);
                            transform.FindChild("Button/Icon").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetCollectIconNameWithResourceType(buildingBase.generateType);
                            isRedBackground = false;
                        }
                    }
                }
                else
                {
                    if (buttonChild.activeSelf == true)
                    {
                        buttonChild.SetActive(false);
                    }
                }
            }
            else
            {
                if (buttonChild.activeSelf == true)
                {
                    buttonChild.SetActive(false);
                }
            }
        }
        else
        {
            if (buttonChild.activeSelf == true)
            {
                buttonChild.SetActive(false);
            }
        }
    }
    
    public void Harvest()
    {
        int harvestAmount = buildingBase.Harvest();
        // Amounts below 1 skip the floating text, the particles and the sound.
        if (harvestAmount < 1)
        {
            return;
        }
        ControllerHelper.inGameGUIController.SetupHarvestAmount(harvestAmount.ToString(), transform.position, ColorHelper.GetColorFromResource(buildingBase.generateType), GUIHelper.collectAmountEndAlpha, GUIHelper.collectAmountDuration);
        if (ControllerHelper.buildingController != null)
        {
            ControllerHelper.buildingController.ActivateCollectParticle(buildingBase.id, harvestAmount);
            // Particles and sound depend on buildingController being present, but the floating
            // amount does not.
            if (harvestAmount > 0 && ControllerHelper.soundManager != null)
            {
                ControllerHelper.soundManager.PlaySFX(buildingBase.buildingType, SoundManager.SoundType.CollectResources, -1);
            }
        }
    }
    
    public void SetNewTarget(Vector3 targetPosition)
    {
        transform.position = targetPosition;
    }
    
    public void HideForMapEditor() 
    {
        buttonChild.SetActive(false);
        isMapEditorForceHideOn = true;
    }

    public void ShowForMapEditor()
    {
        // This only clears the flag; Update shows the button again on its next run if the
        // conditions hold.
        isMapEditorForceHideOn = false;
    }

    private bool IsStorageFullForThisResource()
    {
        int amountStillCanCollect = GVar.Instance.user.HowMuchCanStillCollect(buildingBase.generateType);
        // Only exactly 0 counts as full; for example, 1 remaining keeps the button enabled.
        return amountStillCanCollect == 0;
    }
}
