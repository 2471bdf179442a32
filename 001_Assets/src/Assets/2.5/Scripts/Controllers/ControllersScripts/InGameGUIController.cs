/*
 * Drives part of the in-game HUD: it redraws the experience bar and rebuilds a flashing highlight
 * copy of it, slides the building context menu in and out, and plays a delayed armour-upgrade
 * particle effect on the last clicked building. Showing the context menu refreshes its items and
 * hides the bottom-corner buttons when that refresh returns true. Hiding the menu restores those
 * buttons only if the show hid them. A particle request set by
 * ShowParticleEffectAfterContextMenuShow is used up by the next animated show, which runs the
 * effect when its slide tween ends.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class InGameGUIController : MonoBehaviour
{
	public void UpdateExperience()
	{
		if (topLeftCorner != null)
		{
			// Fraction of progress through the current level. For example, with thresholds of 100
			// for the current level and 250 for the next, 160 xp gives (160-100)/(250-100) = 0.4.
			float percent = (float)(GVar.Instance.user.xp - GVar.Instance.GetExperienceLevelAmount(GVar.Instance.GetExperienceLevel(GVar.Instance.user.xp))) / (float)(GVar.Instance.GetExperienceLevelAmount(GVar.Instance.GetExperienceLevel(GVar.Instance.user.xp) + 1) - GVar.Instance.GetExperienceLevelAmount(GVar.Instance.GetExperienceLevel(GVar.Instance.user.xp)));
			GUIHelper.SetValueForThreePartBar(GetUISpritesOfThreePartBarOfXpBar(experienceSliderParent), percent);
			GameObject experienceBarBgSprite = GetUISpritesOfThreePartBarOfXpBar(experienceSliderParent)[1].gameObject;
			if (experienceBarBgSprite != null)
			{
				if (highLightObject != null)
				{
					// Destroys the previous highlight first, so repeated updates do not pile up
					// copies.
					UnityEngine.Object.DestroyImmediate(highLightObject);
				}
				// Clones the bar's background sprite as a sibling and copies its scale and world
				// position, so the copy lies exactly over the original.
				GameObject buttonObject = NGUITools.AddChild(experienceBarBgSprite.transform.parent.gameObject, experienceBarBgSprite);
				buttonObject.transform.localScale = experienceBarBgSprite.transform.localScale;
				buttonObject.transform.position = experienceBarBgSprite.transform.position;
				UISprite buttonSprite = buttonObject.GetComponent<UISprite>();
				highLightObject = buttonObject;
				if (buttonSprite != null)
				{
					// Removes any TweenColor carried over by the clone, so only the XPFlasher
					// added below animates the copy.
					UnityEngine.Object.DestroyImmediate(buttonObject.GetComponent<TweenColor>());
					buttonSprite.atlas = ControllerHelper.atlasHandler.GetHiglightedAtlas(buttonObject.GetComponent<UISprite>().atlas);
					buttonSprite.color = Color.white;
					// Raising the depth draws the highlighted copy above the original background.
					buttonSprite.depth++;
					buttonObject.AddComponent<XPFlasher>();
				}
				else
				{
					Debug.Log("Button target doesn't have UISPrite, cannot flash!");
					// A copy without a UISprite cannot be highlighted, so it is discarded.
					UnityEngine.Object.DestroyImmediate(buttonObject);
				}
			}
		}
	}

	public void ShowTutorial(bool withAnimation)
	{
		tutorialSubMenu.ShowSubMenu(withAnimation);
	}

	public void HideTutorial(bool withAnimation)
	{
		tutorialSubMenu.HideSubMenu(withAnimation);
	}

	public void ShowParticleEffectAfterContextMenuShow()
	{
		showParticleAfterContextMenuShow = true;
	}

	public void ShowArmourUpgradeParticleEffectImmediately()
	{
		UpdateContextMenuItems();
		ShowReinforcementButtonParticleEffect();
	}

	public void HideContextMenu(bool withAnimation)
	{
		// This guard makes repeated hides do nothing.
		if (contextMenuVisible)
		{
			contextMenuVisible = false;
			if (withAnimation)
			{
				TweenPosition.Begin(contextMenuParent, tweenDuration / 6f, contextMenuHidePosition);
			}
			else if (contextMenuParent != null)
			{
				contextMenuParent.transform.localPosition = contextMenuHidePosition;
			}
			// Restores the corner buttons only if the matching show hid them.
			if (didContextMenuHideBottomCornerButtons)
			{
				DoBottomCorners(true);
				didContextMenuHideBottomCornerButtons = false;
			}
		}
	}

	public void ShowContextMenu(bool withAnimation)
	{
		UpdateContextMenuItems();
		if (!contextMenuVisible)
		{
			if (withAnimation)
			{
				// The pending particle request is only used by an animated show. A show without
				// animation leaves the flag set.
				if (showParticleAfterContextMenuShow)
				{
					TweenPosition tweenPosition = TweenPosition.Begin(contextMenuParent, tweenDuration / 6f, contextMenuShowPosition);
					tweenPosition.eventReceiver = base.gameObject;
					// The tween calls this method by name on this object when the slide finishes.
					tweenPosition.callWhenFinished = "ShowReinforcementButtonParticleEffect";
					showParticleAfterContextMenuShow = false;
				}
				else
				{
					TweenPosition.Begin(contextMenuParent, tweenDuration / 6f, contextMenuShowPosition);
				}
			}
			else
			{
				contextMenuParent.transform.localPosition = contextMenuShowPosition;
			}
			contextMenuVisible = true;
			// The second refresh decides, through its bool result, whether the bottom-corner
			// buttons must be hidden while the menu is open.
			if (UpdateContextMenuItems())
			{
				DoBottomCorners(false);
				didContextMenuHideBottomCornerButtons = true;
			}
		}
	}

	private void ShowReinforcementButtonParticleEffect()
	{
		// If the menu was hidden before the tween finished, no effect is played.
		if (contextMenuVisible)
		{
			StartCoroutine(DoDelayedReinforcementButtonParticleEffect());
		}
	}

	private IEnumerator DoDelayedReinforcementButtonParticleEffect()
	{
		yield return new WaitForSeconds(0.2f);
		GameObject buildingUpgradedParticlePrefab = null;
		buildingUpgradedParticlePrefab = Resources.Load(ParticleManager.buildingUpgradeArmor) as GameObject;
		BuildingBase building = ControllerHelper.touchClicker.GetLastClickedBuilding();
		if (buildingUpgradedParticlePrefab != null && building != null)
		{
			Transform buildingArea = ControllerHelper.buildingController.GetBuildingArea(building.id);
			if (buildingArea != null)
			{
				GameObject buildingUpgradeParticle = UnityEngine.Object.Instantiate(buildingUpgradedParticlePrefab, buildingArea.position, buildingUpgradedParticlePrefab.transform.rotation) as GameObject;
				if (buildingUpgradeParticle != null)
				{
					// Scales the effect to the building size. The outer system gets 7, 11, 15 or
					// 19 and its first child 12, 16, 20 or 24, so each step of 2 in size adds 4 to
					// both. Any other size keeps the prefab's sizes.
					switch (GVar.Instance.GetBuildingSize(building.buildingType))
					{
					case 4:
						buildingUpgradeParticle.GetComponent<ParticleSystem>().startSize = 7f;
						buildingUpgradeParticle.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 12f;
						break;
					case 6:
						buildingUpgradeParticle.GetComponent<ParticleSystem>().startSize = 11f;
						buildingUpgradeParticle.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 16f;
						break;
					case 8:
						buildingUpgradeParticle.GetComponent<ParticleSystem>().startSize = 15f;
						buildingUpgradeParticle.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 20f;
						break;
					case 10:
						buildingUpgradeParticle.GetComponent<ParticleSystem>().startSize = 19f;
						buildingUpgradeParticle.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 24f;
						break;
					}
					buildingUpgradeParticle.GetComponent<ParticleSystem>().Play();
				}
			}
			// The sound plays even when no building area was found.
			if (ControllerHelper.soundManager != null)
			{
				ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.ArmorUpgrade, -1);
			}
		}
	}

	private void UpdateHarvestButtonInContextMenu()
	{
		// Acts only while the menu is open for the building whose id matches harvestBuildingId.
		if (contextMenuVisible && ControllerHelper.touchClicker.GetLastClickedBuilding() != null && ControllerHelper.touchClicker.GetLastClickedBuilding().id == harvestBuildingId)
		{
			bool canHarvest = ControllerHelper.touchClicker.GetLastClickedBuilding().CanHarvest();
			GUIHelper.UpdateBasicButtonState(contextButtons[harvestButtonIndex], canHarvest);
			if (!canHarvest)
			{
				// While harvesting is unavailable, it flags a re-check one second after the
				// current game timestamp.
				doesHarvestButtonNeedTimedUpdate = true;
				nextHarvestButtonUpdate = GVar.Instance.timestamp.AddSeconds(1.0);
			}
		}
	}
}
