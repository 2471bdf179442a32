/*
 * Drives the screen-space and in-world GUI of a base-building scene. The message dialog, medals
 * popup, black veil and cinematic bars are shown and hidden behind visibility flags, so a repeated
 * show or hide call does nothing. Timers, harvest buttons, bubbles and health bars for buildings
 * are cloned from template objects and kept in dictionaries keyed by building or destroyable id,
 * and the lookup, map-editor and removal methods work through those same dictionaries. Fades use
 * iTween callbacks that call methods of this component by name, so renaming those methods breaks
 * the fades without a compile error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * This class is mainly to handle GUI Local Coordinate Things
 */
public partial class InGameGUIController : MonoBehaviour
{
#region MESSAGE DIALOG
	/// <summary>
	/// The flag is cleared before the null check, so the dialog counts as hidden even when no
	/// dialog object is assigned, and a second call returns early.
	/// </summary>
	public void HideMessageDialog(bool withAnimation)
	{
		if(!messageDialogVisible)
		{
			return;
		}

		messageDialogVisible = false;
		
		if(messageDialog!=null)
		{
			messageDialog.HideSubMenu(withAnimation);
		}
	}
#endregion

#region FINISH WITH MEDALS POPUP
	public void HideFinishWithMedalsPopup(bool withAnimation)
	{
		if(!finishWithMedalsVisible)
		{
			return;
		}

		finishWithMedalsVisible = false;
		
		if(finishWithMedalsPopup!=null)
		{
			finishWithMedalsPopup.HideSubMenu(withAnimation);
		}
	}
#endregion

#region SHOW MESSAGE DIALOG
	/// <summary>
	/// Setting the flag first makes any later call a no-op until HideMessageDialog clears it again.
	/// </summary>
	public void ShowMessageDialog(bool withAnimation)
	{
		if(messageDialogVisible)
		{
			return;
		}

		messageDialogVisible = true;
		messageDialog.ShowSubMenu(withAnimation);
	}
#endregion

#region SHOW FINISH WITH MEDALSPOPUP
	/// <summary>
	/// Mirrors ShowMessageDialog: the flag guard makes repeated calls do nothing, and
	/// HideFinishWithMedalsPopup resets it.
	/// </summary>
	public void ShowFinishWithMedalsPopup(bool withAnimation)
	{
		if(finishWithMedalsVisible)
		{
			return;
		}
		
		finishWithMedalsVisible = true;
		finishWithMedalsPopup.ShowSubMenu(withAnimation);
	}
#endregion

#region BLACK VEIL
	public void HideBlackVeil(bool withAnimation)
	{
		if(!blackVeilVisible)
		{
			return;
		}
		
		blackVeilVisible = false;
		
		if(withAnimation)
		{
			// Fades from the color chosen by the last ShowBlackVeil to clear over 0.3 seconds.
			// UpdateBlackVeilColor is called on this object every frame, and
			// MoveBlackVeilOutOfScreenAndDisableIt runs only when the fade ends, so the veil stays
			// active and on screen during the fade.
			iTween.ValueTo(blackVeilSprite.gameObject, iTween.Hash("from", blackVeilStartColor,"to", Color.clear, "time", 0.3f,"onupdatetarget", gameObject, "onupdate", "UpdateBlackVeilColor","oncompletetarget", gameObject, "oncomplete", "MoveBlackVeilOutOfScreenAndDisableIt"));
		}
		else
		{
			// Without animation the veil is cleared and parked at once, skipping the tween and its
			// completion callback.
			if ( blackVeilSprite!=null )
			{
				blackVeilSprite.color = Color.clear;
				MoveBlackVeilOutOfScreenAndDisableIt();
			}
		}
	}
	
	/// <summary>
	/// The default setColor is transparent black, but it is only used when customColor is true.
	/// </summary>
	public void ShowBlackVeil(bool withAnimation, bool customColor = false, Color setColor = new Color())
	{
		if(blackVeilVisible)
		{
			return;
		}

		// Removes any running veil tween, such as an unfinished hide fade. Otherwise its
		// completion callback could move the veil off screen and disable it right after this call
		// has shown it.
		if(blackVeilSprite.gameObject.GetComponent<iTween>())
		{
			iTween[] iTweens = blackVeilSprite.gameObject.GetComponents<iTween>();
			for(int i = 0; i < iTweens.Length; ++ i)
			{
				Destroy(iTweens[i]);
			}
		}

		blackVeilVisible = true;
		
		// The veil is activated and centred before its color is set, so the first tween update
		// changes a visible sprite.
		MoveBlackVeilToScreenAndEnableIt();

		// The chosen color is stored so that a later HideBlackVeil fades out from the same color
		// it faded in to.
		blackVeilStartColor = customColor ? setColor : blackVeilStartColorOrg;

		
		if(withAnimation)
		{
			iTween.ValueTo(blackVeilSprite.gameObject, iTween.Hash("from", Color.clear,"to", blackVeilStartColor, "time", 0.3f,"onupdatetarget", gameObject, "onupdate", "UpdateBlackVeilColor"));
		}
		else
		{
			blackVeilSprite.color = blackVeilStartColor;
		}
	}

#endregion

#region BLACK BARS
	public void ShowCinematicBars(bool withAnimation)
	{
		// If any of the three objects is missing, the call does nothing.
		if(cinematicBarsParent != null && cinematicBarTopUISprite != null && cinematicBarBottomUISprite)
		{
			// The parent is activated before searching for tweens. GetComponentsInChildren without
			// includeInactive skips inactive objects, so tweens on the bars are only found once
			// the parent is active.
			cinematicBarsParent.SetActive(true);
		
			// Stops any running hide tween, so its DisableCinematicBars callback cannot switch the
			// bars off after they have been shown.
			if(cinematicBarsParent.GetComponentsInChildren<iTween>().Length > 0)
			{
				iTween[] iTweens = cinematicBarsParent.gameObject.GetComponentsInChildren<iTween>();
				for(int i = 0; i < iTweens.Length; ++ i)
				{
					Destroy(iTweens[i]);
				}
			}
			
			if(withAnimation)
			{
				// Each tween's update sets both bars through UpdateCinematicBarsColor, so both
				// sprites get the same interpolated color twice per frame.
				iTween.ValueTo(cinematicBarTopUISprite.gameObject, iTween.Hash("from", Color.clear,"to", cinematicBarsStartColor, "time", 0.3f,"onupdatetarget", gameObject, "onupdate", "UpdateCinematicBarsColor"));
				iTween.ValueTo(cinematicBarBottomUISprite.gameObject, iTween.Hash("from", Color.clear,"to", cinematicBarsStartColor, "time", 0.3f,"onupdatetarget", gameObject, "onupdate", "UpdateCinematicBarsColor"));
			}
			else
			{
				cinematicBarTopUISprite.color = cinematicBarsStartColor;
				cinematicBarBottomUISprite.color = cinematicBarsStartColor;
			}
		}
	}
	
	/// <summary>
	/// Takes no visibility flag, so every call restarts the fade.
	/// </summary>
	public void HideCinematicBars(bool withAnimation)
	{
		if(cinematicBarsParent != null && cinematicBarTopUISprite != null && cinematicBarBottomUISprite)
		{
		
			if(cinematicBarsParent.GetComponentsInChildren<iTween>().Length > 0)
			{
				iTween[] iTweens = cinematicBarsParent.gameObject.GetComponentsInChildren<iTween>();
				for(int i = 0; i < iTweens.Length; ++ i)
				{
					Destroy(iTweens[i]);
				}
			}
			
			if(withAnimation)
			{
				// Both tweens call DisableCinematicBars when done. The second call only sets an
				// already inactive parent inactive again.
				iTween.ValueTo(cinematicBarTopUISprite.gameObject, iTween.Hash("from", blackVeilStartColor,"to", Color.clear, "time", 0.3f,"onupdatetarget", gameObject, "onupdate", "UpdateCinematicBarsColor","oncompletetarget", gameObject, "oncomplete", "DisableCinematicBars"));
				iTween.ValueTo(cinematicBarBottomUISprite.gameObject, iTween.Hash("from", blackVeilStartColor,"to", Color.clear, "time", 0.3f,"onupdatetarget", gameObject, "onupdate", "UpdateCinematicBarsColor","oncompletetarget", gameObject, "oncomplete", "DisableCinematicBars"));
			}
			else
			{
				// The immediate path clears both colors and then deactivates the parent, with no
				// tween.
				cinematicBarTopUISprite.color = Color.clear;
				cinematicBarBottomUISprite.color = Color.clear;
				DisableCinematicBars();
			}
		}
	}

#endregion

#region SETTING UP TEXTS
	/// <summary>
	/// Called by name from the veil tweens, with the interpolated color on each frame.
	/// </summary>
	public void UpdateBlackVeilColor(Color newColor)
	{
		blackVeilSprite.color = newColor;
	}
	
	private void MoveBlackVeilOutOfScreenAndDisableIt()
	{
		// The position is moved before the object is deactivated, so the next
		// MoveBlackVeilToScreenAndEnableIt starts from the hide position.
		blackVeilParent.transform.localPosition     = blackVeilHidePosition;
		blackVeilParent.SetActive(false);
	}
	
	private void MoveBlackVeilToScreenAndEnableIt()
	{
		blackVeilParent.SetActive(true);
		// Zero local position places the veil at its parent's origin.
		blackVeilParent.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Called by name from both bar tweens. Each sprite is checked for null on its own, so a
	/// missing bar does not stop the other from updating.
	/// </summary>
	public void UpdateCinematicBarsColor(Color newColor)
	{
		if(cinematicBarTopUISprite != null)
		{
			cinematicBarTopUISprite.color = newColor;
		}
		
		if(cinematicBarBottomUISprite != null)
		{
			cinematicBarBottomUISprite.color = newColor;
		}
	}

	/// <summary>
	/// Used as the completion callback of the hide tweens and directly by the immediate hide path.
	/// </summary>
	private void DisableCinematicBars()
	{
		if(cinematicBarsParent != null)
		{
			cinematicBarsParent.SetActive(false);
		}
	}
#endregion

	public Base.BuildingType GetNewBuildingType()
	{
		return newBuildingType;
	}

	public void SetNewBuildingType(Base.BuildingType buildingType)
	{
		newBuildingType = buildingType;
	}

	public void SetShowVideoTransform(Transform target)
	{
		showVideoTarget = target;
	}

	/// <summary>
	/// Only stores the target and the offset flag. This code does not read them.
	/// </summary>
	public void SetOkCancelFollowTransform(Transform target, bool doWeWantAdditionalOffset)
	{
		okCancelTarget = target;
		useAdditionalOkCancelOffset = doWeWantAdditionalOffset;
	}

	#region BUILDING AND DESTROYABLE TEXT ABOVE
	/// <summary>
	/// Stores the unmodified target so that RepositionBuildingTextAfterOneFrameDelay can rebuild
	/// the position from the same base point. The timer check only runs while buildingTextBuilding
	/// is set.
	/// </summary>
	public void RepositionBuildingText(Vector3 target, bool isDestroyable = false)
	{
		buildingTextOriginalPos  = target;

		bool thereIsATimer=false;
		if(buildingTextBuilding != null)
		{
			if(!isDestroyable)
			{
				thereIsATimer 	= (IsThereTrainOrDevelopTimerForBuilding(buildingTextBuilding.id) || IsThereUpgradeOrBuildTimerForBuilding(buildingTextBuilding.id));
			}
			else
			{
				thereIsATimer 	= IsThereUpgradeOrBuildTimerForBuilding(buildingTextObjectId);
			}
		}

		// When a timer exists, the label is lifted one unit so it clears the timer. For example, a
		// target of (10,0,5) becomes (10,1,5).
		if(thereIsATimer)
		{
			target 			+= new Vector3(0,1.0f,0);
		}
		
		// The label's parent is then pulled two units toward the camera along the negative camera
		// forward, so the label draws in front of the building.
		buildingTextLabel.transform.parent.position = target + (-worldCam.transform.forward*2.0f);
	}

	/// <summary>
	/// Only reacts when the label currently shows this building. The overloads that take a type or
	/// a destroyable clear buildingTextBuilding, so those labels never match.
	/// </summary>
	public void RecheckBuildingTextPositionIfNeeded(int buildingId)
	{
		if(buildingTextBuilding != null && buildingTextBuilding.id == buildingId)
		{
			StartCoroutine(RepositionBuildingTextAfterOneFrameDelay());
		}
	}

	IEnumerator RepositionBuildingTextAfterOneFrameDelay()
	{
		// Waits one frame because Unity destroys objects at the end of a frame. A timer destroyed
		// this frame still compares non-null until then, and would wrongly keep the one-unit lift.
		yield return null;
		// Called without isDestroyable, so only the building timer checks apply.
		RepositionBuildingText(buildingTextOriginalPos);
	}

	/// <summary>
	/// Clears all four labels, and tolerates any of them being unassigned.
	/// </summary>
	public void RestBuildingText()
	{
		if(buildingTextLabel != null)
		{
			buildingTextLabel.text = string.Empty;
		}
		
		if(buildingLevelLabel != null)
		{
			buildingLevelLabel.text = string.Empty;
		}

		if(contextBuildingLabel != null)
		{
			contextBuildingLabel.text = string.Empty;
		}

		if(contextBuildingReinforcementLabel != null)
		{
			contextBuildingReinforcementLabel.text = string.Empty;
		}
	}

	/// <summary>
	/// Stores the building so that RepositionBuildingText and RecheckBuildingTextPositionIfNeeded
	/// can look up its timers by id.
	/// </summary>
	public void SetBuildingText(BuildingBase bb)
	{
		GUIHelper.ChangeToAsianFontIfNeeded (buildingTextLabel , asianFontLoader.LoadCorrectAsianFont());
		buildingTextLabel.text = ColorHelper.ColorToNguiHex(ColorHelper.nameYellow) + LocalizationHelper.GetLocalizedBuildingType(bb.buildingType);

		GUIHelper.ChangeToAsianFontIfNeeded (buildingLevelLabel , asianFontLoader.LoadCorrectAsianFont());
		// Buildings whose maximum level is 1 show no level text.
		if(GVar.Instance.GetBuildingMaxLevel(bb.buildingType) == 1)
		{
			buildingLevelLabel.text = string.Empty;
		}
		else
		{
			buildingLevelLabel.text = ColorHelper.ColorToNguiHex(ColorHelper.levelGreen) + TextManager.GetText("LEVEL_CAPITAL") + bb.level;
		}

		buildingTextlastLevelNumber     = bb.level;
		buildingTextBuilding 			= bb;
	}

	/// <summary>
	/// Used when no building instance exists. buildingTextBuilding is cleared, so repositioning
	/// skips the timer checks and the one-frame recheck never matches. The last level is recorded
	/// as 1.
	/// </summary>
	public void SetBuildingText(Base.BuildingType buildingType, int level)
	{
		GUIHelper.ChangeToAsianFontIfNeeded (buildingTextLabel , asianFontLoader.LoadCorrectAsianFont());
		buildingTextLabel.text = ColorHelper.ColorToNguiHex(ColorHelper.nameYellow) + LocalizationHelper.GetLocalizedBuildingType(buildingType);
		
		
		GUIHelper.ChangeToAsianFontIfNeeded (buildingLevelLabel , asianFontLoader.LoadCorrectAsianFont());
		if(GVar.Instance.GetBuildingMaxLevel(buildingType) == 1)
		{
			buildingLevelLabel.text = string.Empty;
		}
		else
		{
			buildingLevelLabel.text = ColorHelper.ColorToNguiHex(ColorHelper.levelGreen) + TextManager.GetText("LEVEL_CAPITAL") + level;
		}
		
		buildingTextlastLevelNumber = 1;
		buildingTextBuilding 		= null;
	}

	/// <summary>
	/// Destroyables never show a level, so the level label is only emptied. The id is kept in
	/// buildingTextObjectId and the last level is set to -1.
	/// </summary>
	public void SetBuildingText(DestroyableBase db)
	{
		GUIHelper.ChangeToAsianFontIfNeeded (buildingTextLabel , asianFontLoader.LoadCorrectAsianFont());
		buildingTextLabel.text = ColorHelper.ColorToNguiHex(ColorHelper.nameYellow) + LocalizationHelper.GetDestroyableName(db.destroyableType);

		buildingLevelLabel.text = string.Empty;

		buildingTextObjectId 	= db.id;
		buildingTextBuilding 	= null;
		buildingTextlastLevelNumber = -1;
	}
	#endregion

	#region DEVELOPMENT AND TRAIN TIMERS
	/// <summary>
	/// A timer is created only when none is stored for this building or the stored one has been
	/// destroyed (a destroyed Unity object compares equal to null). Training and develop timers
	/// share one dictionary, so a building holds at most one of them, and this call does nothing
	/// while a develop timer exists.
	/// </summary>
	public void SetupTimerToTraining(Transform target, BuildingBase bb, bool isFromLevelStart)
	{
		if(!developAndTrainTimerGameObjects.ContainsKey(bb.id) || developAndTrainTimerGameObjects[bb.id] == null)
		{
			developAndTrainTimerGameObjects[bb.id] = SetupTimerBase(target, bb.id, "Train");
			developAndTrainTimerGameObjects[bb.id].GetComponent<TimerHandler>().InitTimerHandler(target, bb, TimerHandler.TimerMode.Training, isFromLevelStart);
		}
	}

	/// <summary>
	/// Same rule as SetupTimerToTraining, using the shared dictionary with Develop mode and a
	/// Develop name.
	/// </summary>
	public void SetupTimerToDevelop(Transform target, BuildingBase bb, bool isFromLevelStart)
	{
		if(!developAndTrainTimerGameObjects.ContainsKey(bb.id) || developAndTrainTimerGameObjects[bb.id] == null)
		{
			developAndTrainTimerGameObjects[bb.id] = SetupTimerBase(target, bb.id, "Develop");
			developAndTrainTimerGameObjects[bb.id].GetComponent<TimerHandler>().InitTimerHandler(target, bb, TimerHandler.TimerMode.Develop, isFromLevelStart);
		}
	}

	/// <summary>
	/// Returns false both when no entry exists and when the entry's object has been destroyed.
	/// </summary>
	public bool IsThereTrainOrDevelopTimerForBuilding(int buildingId)
	{
		if(developAndTrainTimerGameObjects.ContainsKey(buildingId))
		{
			return developAndTrainTimerGameObjects[buildingId] != null;
		}

		return false;
	}
#endregion

#region UPGRADE AND BUILD AND DESTRUCT TIMERS

	/// <summary>
	/// Clones timerCloneable under the template's own parent and sets the clone's world rotation to
	/// worldCamRotation. It also swaps the font on the clone's child named Timer, which must carry
	/// a UILabel. The returned object has a TimerHandler that is not yet initialised, so callers
	/// must call InitTimerHandler or InitDestruct on it.
	/// </summary>
	GameObject SetupTimerBase(Transform target, int idOfObject,string timerTypeName="")
	{
		GameObject timerGameObject 							= NGUITools.AddChild(timerCloneable.transform.parent.gameObject, timerCloneable);
		timerGameObject.transform.localScale            	= Vector3.one;

		timerGameObject.transform.rotation                  = worldCamRotation;
		timerGameObject.transform.position                  = target.position;


		GUIHelper.ChangeToAsianFontIfNeeded (timerGameObject.transform.Find("Timer").GetComponent<UILabel>() , asianFontLoader.LoadCorrectAsianFont());


		// Name example: a Train timer for id 42 is named TimerTrain42.
		timerGameObject.name											= "Timer"+timerTypeName+idOfObject;
		timerGameObject.AddComponent<TimerHandler>();

		return timerGameObject;
	}

	/// <summary>
	/// The entry for bb.id is written without first checking for an existing timer.
	/// UpdateContextMenuItems then runs so the context menu reflects the new timer.
	/// </summary>
	public void SetupTimerToBuilding(Transform target, BuildingBase bb, TimerHandler.TimerMode timerMode, bool isFromLevelStart)
	{
		GameObject timerGameObject 							= SetupTimerBase(target, bb.id, timerMode.ToString());
		timerGameObject.GetComponent<TimerHandler>().InitTimerHandler(target, bb, timerMode, isFromLevelStart);

		buildAndUpgradeTimerGameObjects[bb.id]    = timerGameObject;

		UpdateContextMenuItems();
	}

	/// <summary>
	/// Destroyables share buildAndUpgradeTimerGameObjects with buildings and use their own id as
	/// the key. Their timer is placed 0.75 units along the camera's up vector.
	/// </summary>
	public void SetupTimerToDestroyable(Transform target, DestroyableBase db,  bool isFromLevelStart)
	{
		// ONLY MAP LAND HAS DESTRUCTION TIMER
		if(GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.OurHq)
		{
			return;
		}

		GameObject timerGameObject 							= SetupTimerBase(target, db.id, "Destruction");
		timerGameObject.GetComponent<TimerHandler>().InitDestruct(target, db, 0.75f*worldCam.transform.up, isFromLevelStart);

		buildAndUpgradeTimerGameObjects[db.id]    = timerGameObject;

		UpdateContextMenuItems();
	}

	/// <summary>
	/// Also answers for destroyables, since they use the same dictionary. A destroyed timer object
	/// counts as absent.
	/// </summary>
	public bool IsThereUpgradeOrBuildTimerForBuilding(int buildingId)
	{
		if(buildAndUpgradeTimerGameObjects.ContainsKey(buildingId))
		{
			return buildAndUpgradeTimerGameObjects[buildingId] != null;
		}
		
		return false;
	}

	/// <summary>
	/// Returns null when the id has no entry.
	/// </summary>
	public TimerHandler GetBuildUpgradesAndDestroyablesTimerHandler(int id)
	{
		if(buildAndUpgradeTimerGameObjects.ContainsKey(id))
		{
			return buildAndUpgradeTimerGameObjects[id].GetComponent<TimerHandler>();
		}

		return null;
	}

#endregion

#region HARVEST BUTTON
	/// <summary>
	/// The building must support Harvest, and the mode must be OurHq.
	/// </summary>
	public void SetupHarvestButtonToBuilding(Vector3 target, BuildingBase bb)
	{
		// ONLY MAP LAND HAS HARVEST BUTTON
		if(GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.OurHq)
		{
			return;
		}

		if(!bb.DoesSupport(BuildingBase.BuildingActions.Harvest))
		{
			return;
		}
		
		// An existing button is only moved to the new target. A new one is cloned, keeps the
		// template's scale and is named HarvestButton plus the id.
		if(harvestButtonGameObjects.ContainsKey(bb.id))
		{
			harvestButtonGameObjects[bb.id].GetComponent<HarvestHandler>().SetNewTarget(target);
		}
		else
		{
			GameObject hButtonGameObject 							= NGUITools.AddChild(harvestButtonCloneable.transform.parent.gameObject, harvestButtonCloneable);
			hButtonGameObject.transform.localScale            		= harvestButtonCloneable.transform.localScale;

			hButtonGameObject.transform.rotation                 	= worldCamRotation;
			hButtonGameObject.transform.position                 	= target;

			hButtonGameObject.name									= "HarvestButton"+bb.id;

			hButtonGameObject.AddComponent<HarvestHandler>();
			hButtonGameObject.GetComponent<HarvestHandler>().Init(bb);

			
			harvestButtonGameObjects[bb.id]    			 			= hButtonGameObject;
		}
	}
#endregion

#region BUILDING BUBBLE LIKE XP
	/// <summary>
	/// Creates or retargets the floating bubble above a building. Besides the map-mode and
	/// building-type filters, nothing is shown while the building is being built or upgraded.
	/// </summary>
	public void SetupBubbleToBuilding(Vector3 target, BuildingBase bb)
	{
		// ONLY MAP LAND HAS BUBBLE
		if(GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.OurHq)
		{
			return;
		}

		// ONLY AllianceBuilding ,  Barracks , Hangar , 	VehicleFactory ,	EliteBarracks 		TechnologyCenter  , Reserve , Tesla       		ResearchCenter
		// ALSO Reserve HAS BUBBLE FOR ONLY SHOW ONE TIME AFTER TUTORIAL
		if(!(		bb.buildingType == Base.BuildingType.AllianceBuilding 
		  		|| bb.buildingType == Base.BuildingType.Barracks 
		   		||bb.buildingType == Base.BuildingType.Hangar 
		  		||bb.buildingType == Base.BuildingType.VehicleFactory 
		   		|| bb.buildingType == Base.BuildingType.EliteBarracks 
					||bb.buildingType == Base.BuildingType.TechnologyCenter
		 			|| bb.buildingType == Base.BuildingType.Reserve
		  		    || bb.buildingType == Base.BuildingType.Tesla
					|| bb.buildingType == Base.BuildingType.ResearchCenter
		) )
		{
			return;
		}


		// A Reserve gets a bubble only while its id is in the user's one-time bubble list.
		if(Base.BuildingType.Reserve == bb.buildingType)
		{
			if ( false==GVar.Instance.user.DoesOneTimeBubbleListContain(bb.id) )
			{
				return;
			}

		}

		if(bb.IsBuildingUnderWork() || bb.IsUpgradeUnderWork())
		{
			return;
		}

		if(buildBubblesGameObjects.ContainsKey(bb.id))
		{
			buildBubblesGameObjects[bb.id].GetComponent<BuildingBubbleHandler>().SetNewTarget(target);
		}

		else
		{
			GameObject hButtonGameObject 							= NGUITools.AddChild(buildingBubbleCloneable.transform.parent.gameObject, buildingBubbleCloneable);
			hButtonGameObject.transform.localScale            		= buildingBubbleCloneable.transform.localScale;


			hButtonGameObject.transform.rotation                 	= worldCamRotation;
			// New bubbles are placed 2.5 units above the target.
			hButtonGameObject.transform.position                 	= target + new Vector3(0, 2.5f, 0);

			hButtonGameObject.name									= "BuildingBubble"+bb.id;

			hButtonGameObject.AddComponent<BuildingBubbleHandler>();
			hButtonGameObject.GetComponent<BuildingBubbleHandler>().Init(bb);

			
			buildBubblesGameObjects[bb.id]    			 			= hButtonGameObject;

		}
	}
#endregion

#region FINDER TOOLS
	/// <summary>
	/// Returns null when no harvest button has been created for the id.
	/// </summary>
	public HarvestHandler FindHarvestHandlerWithBuildingId(int buildingId)
	{
		HarvestHandler hH = null;

		if(harvestButtonGameObjects.ContainsKey(buildingId))
		{
			hH = harvestButtonGameObjects[buildingId].GetComponent<HarvestHandler>();
		}

		return hH;
	}
#endregion


	#region For Debug
	/// <summary>
	/// Starts a coroutine, so the label appears waitTime seconds later.
	/// </summary>
	public void DebugHitDamage(string amountText, Vector3 target, Color textColor, float endAlpha, float duration, float waitTime)
	{
		StartCoroutine(WaitToDebugHitDamage(amountText, target, textColor, endAlpha, duration, waitTime));
	}

	IEnumerator WaitToDebugHitDamage(string amountText, Vector3 target, Color textColor, float endAlpha, float duration, float waitTime)
	{
		
		yield return new WaitForSeconds(waitTime);
		
		DoDebugHitDamage(amountText, target, textColor, endAlpha, duration);
	}

	/// <summary>
	/// Same as SetupHarvestAmount, except the label is scaled to 0.75 of the template and rises 20
	/// units instead of 5.
	/// </summary>
	void DoDebugHitDamage(string amountText, Vector3 target, Color textColor, float endAlpha, float duration)
	{
		GameObject newGameObjectText				= NGUITools.AddChild(harvestAmountLabelCloneable.transform.parent.gameObject, harvestAmountLabelCloneable.gameObject);
		newGameObjectText.GetComponent<UILabel>().text = amountText;
		newGameObjectText.GetComponent<UILabel>().color = textColor;
		newGameObjectText.transform.rotation        = worldCamRotation;
		newGameObjectText.transform.position        = target;
		newGameObjectText.transform.localScale			= harvestAmountLabelCloneable.transform.localScale*0.75f;



		// Only alpha changes, so the text fades in its own color.
		Color targetColor 							= new Color(textColor.r, textColor.g, textColor.b, endAlpha);
		TweenColor textColorAlpha     				= TweenColor.Begin(newGameObjectText, duration, targetColor);
		textColorAlpha.method 						= UITweener.Method.EaseIn;
		
		// The rise lasts 0.1 seconds longer than the fade, so DestroyItself runs after the fade
		// ends. With a duration of 1.0, the fade ends at 1.0 and the label is destroyed at 1.1.
		TweenPosition textPositionUp  				= TweenPosition.Begin(newGameObjectText, duration+0.1f, target+ new Vector3(0,20.0f, 0));
		textPositionUp.eventReceiver                = newGameObjectText;
		textPositionUp.callWhenFinished             = "DestroyItself";
	}
	#endregion

	#region INFO ABOVE WHILE HARVESTING
	/// <summary>
	/// Delays SetupHarvestAmount by waitTime seconds through a coroutine on this component.
	/// </summary>
	public void SetupHarvestAmountAfterDelay(string amountText, Vector3 target, Color textColor, float endAlpha, float duration, float waitTime)
	{
		StartCoroutine(SetupHarvestAmountAfterWait(amountText, target, textColor, endAlpha, duration, waitTime));
	}
	
	IEnumerator SetupHarvestAmountAfterWait(string amountText, Vector3 target, Color textColor, float endAlpha, float duration, float waitTime)
	{
		
		yield return new WaitForSeconds(waitTime);
		
		SetupHarvestAmount(amountText, target, textColor, endAlpha, duration);
	}

	/// <summary>
	/// Spawns a harvest amount label that fades toward endAlpha while rising 5 units. The position
	/// tween's DestroyItself callback removes the label, so no reference to it is kept.
	/// </summary>
	public void SetupHarvestAmount(string amountText, Vector3 target, Color textColor, float endAlpha, float duration)
	{
		GameObject newGameObjectText				= NGUITools.AddChild(harvestAmountLabelCloneable.transform.parent.gameObject, harvestAmountLabelCloneable.gameObject);
		newGameObjectText.GetComponent<UILabel>().text = amountText;
		newGameObjectText.GetComponent<UILabel>().color = textColor;
		newGameObjectText.transform.rotation        = worldCamRotation;
		newGameObjectText.transform.position        = target;
		newGameObjectText.transform.localScale			= harvestAmountLabelCloneable.transform.localScale;

		Color targetColor 							= new Color(textColor.r, textColor.g, textColor.b, endAlpha);
		TweenColor textColorAlpha     				= TweenColor.Begin(newGameObjectText, duration, targetColor);
		textColorAlpha.method 						= UITweener.Method.EaseIn;

		TweenPosition textPositionUp  				= TweenPosition.Begin(newGameObjectText, duration+0.1f, target+ new Vector3(0,5.0f, 0));
		textPositionUp.eventReceiver                = newGameObjectText;
		textPositionUp.callWhenFinished             = "DestroyItself";
	}

	#endregion


#region MAP MODES
	/// <summary>
	/// Destroyed entries compare null and are skipped.
	/// </summary>
	void HideAllHarvestButtonsForMapEditorMode()
	{
		foreach(GameObject gO in harvestButtonGameObjects.Values)
		{
			if(gO == null)
			{
				continue;
			}

			gO.GetComponent<HarvestHandler>().HideForMapEditor();
		}
	}

	/// <summary>
	/// Each button is shown and then repositioned to its building's current GUI target, so buttons
	/// follow buildings moved in the editor. Because the key already exists,
	/// SetupHarvestButtonToBuilding only retargets and does not add to the dictionary being
	/// enumerated.
	/// </summary>
	void ShowAllHarvestButtonsAfterMapEditorMode()
	{
		foreach(KeyValuePair<int, GameObject> kvp in harvestButtonGameObjects)
		{
			if(kvp.Value == null)
			{
				continue;
			}

			kvp.Value.GetComponent<HarvestHandler>().ShowForMapEditor();
			SetupHarvestButtonToBuilding(ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(kvp.Key).position, GVar.Instance.GetCurrentBase().GetBuildingWithId(kvp.Key));
		}
	}


	/// <summary>
	/// Covers both timer dictionaries, including destruction timers, skipping destroyed objects.
	/// </summary>
	void HideAllTimersForMapEditorMode()
	{
		foreach(GameObject gO in developAndTrainTimerGameObjects.Values)
		{
			if(gO != null)
			{
				gO.GetComponent<TimerHandler>().HideForMapEditor();
			}
		}
		
		foreach(GameObject gO in buildAndUpgradeTimerGameObjects.Values)
		{
			if(gO != null)
			{
				gO.GetComponent<TimerHandler>().HideForMapEditor();
			}
		}
	}

	void ShowAllTimersForMapEditorMode()
	{
		foreach(GameObject gO in developAndTrainTimerGameObjects.Values)
		{
			if(gO != null)
			{
				gO.GetComponent<TimerHandler>().ShowForMapEditor();
			}
		}
		
		foreach(GameObject gO in buildAndUpgradeTimerGameObjects.Values)
		{
			if(gO != null)
			{
				gO.GetComponent<TimerHandler>().ShowForMapEditor();
			}
		}
	}

	/// <summary>
	/// Also calls HideShowVideo alongside the bubbles.
	/// </summary>
	void HideAllBubblesForMapEditorMode()
	{
		foreach(GameObject gO in buildBubblesGameObjects.Values)
		{
			if(gO == null)
			{
				continue;
			}
			
			gO.GetComponent<BuildingBubbleHandler>().HideForMapEditor();
		}

		HideShowVideo();
	}

	/// <summary>
	/// Each bubble is retargeted to the GUITarget child of its building before being shown again.
	/// </summary>
	void ShowAllBubblesForMapEditorMode()
	{
		foreach(KeyValuePair<int, GameObject> kvp in buildBubblesGameObjects)
		{
			if(kvp.Value == null)
			{
				continue;
			}
			
			kvp.Value.GetComponent<BuildingBubbleHandler>().SetNewTarget(ControllerHelper.touchClicker.GetBuildingWithId(kvp.Key).transform.FindChild(GVar.Instance.GUITarget).position);
			kvp.Value.GetComponent<BuildingBubbleHandler>().ShowForMapEditor();
		}
	}
#endregion

#region BARS 3D
	/// <summary>
	/// Both fill values are clamped to between 0 and 1, so for example 1.3 becomes 1. The friendly
	/// dictionary is used only while the tutorial is in the Started state and the current base is
	/// the player's base; in every other case the enemy dictionary and battle-style bars are used.
	/// </summary>
	public void SetupBarToBuilding(Transform target, BuildingBase bb, float healthFullness, float reinforcementFullness)
	{
		healthFullness				= Mathf.Clamp(healthFullness, 0f, 1f);
		reinforcementFullness		= Mathf.Clamp(reinforcementFullness, 0f, 1f);
		if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started && GVar.Instance.GetCurrentBase() == GVar.Instance.playerBase)
		{
			if(healthBarFriendlyBarHandlers.ContainsKey(bb.id) && healthBarFriendlyBarHandlers[bb.id]!=null)
			{
				healthBarFriendlyBarHandlers[bb.id].SetBarNewValues(healthFullness,reinforcementFullness);
			}
			else
			{
				// The template is activated only while it is cloned, so the clone starts active,
				// and is then deactivated again. The clone must carry a BarHandler.
				barFriendliesCloneable.SetActive(true);
				GameObject barGameObject 								= NGUITools.AddChild(barFriendliesCloneable.transform.parent.gameObject, barFriendliesCloneable);
				barGameObject.transform.localScale            			= barFriendliesCloneable.transform.localScale;
				barGameObject.name										= "Building_Bar"+bb.id;

				healthBarFriendlyBarHandlers[bb.id] 					= barGameObject.GetComponent<BarHandler>();
				// Shows the armour part only when the building takes armour upgrades and its
				// armour level is above zero.
				healthBarFriendlyBarHandlers[bb.id].Init(target, worldCam,bb.IsArmourUpgradeBuilding() && bb.armourLevel > 0);
				healthBarFriendlyBarHandlers[bb.id].SetBarNewValues(healthFullness,reinforcementFullness);

				barFriendliesCloneable.SetActive(false);
			}
		}
		else
		{
			if(healthBarEnemyBuildingsBarHandlers.ContainsKey(bb.id) && healthBarEnemyBuildingsBarHandlers[bb.id]!=null)
			{
				healthBarEnemyBuildingsBarHandlers[bb.id].SetBarNewValues(healthFullness,reinforcementFullness);
			}
			else
			{
				barEnemiesCloneable.SetActive(true);
				GameObject barGameObject 								= NGUITools.AddChild(barEnemiesCloneable.transform.parent.gameObject, barEnemiesCloneable);
				barGameObject.transform.localScale            			= barEnemiesCloneable.transform.localScale;
				barGameObject.name										= "Building_Bar"+bb.id;
				
				healthBarEnemyBuildingsBarHandlers[bb.id] 				= barGameObject.GetComponent<BarHandler>();
				healthBarEnemyBuildingsBarHandlers[bb.id].Init(target, worldCam,bb.IsArmourUpgradeBuilding() && bb.armourLevel > 0);
				healthBarEnemyBuildingsBarHandlers[bb.id].ChangeToBattleBar();
				healthBarEnemyBuildingsBarHandlers[bb.id].SetBarNewValues(healthFullness,reinforcementFullness);
				
				barEnemiesCloneable.SetActive(false);
			}
		}
	}


	
	/// <summary>
	/// Checks the same condition as SetupBarToBuilding to choose the dictionary. A bar made under
	/// the other state is not found, and the entry is removed even if its object is already
	/// destroyed.
	/// </summary>
	public void RemoveBarFromBuilding(int buildingId)
	{
		if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started && GVar.Instance.GetCurrentBase() == GVar.Instance.playerBase)
		{
			if(healthBarFriendlyBarHandlers.ContainsKey(buildingId))
			{
				if(healthBarFriendlyBarHandlers[buildingId] != null)
				{
					Destroy(healthBarFriendlyBarHandlers[buildingId].gameObject);
				}
				healthBarFriendlyBarHandlers.Remove(buildingId);
			}
		}
		else
		{
			if(healthBarEnemyBuildingsBarHandlers.ContainsKey(buildingId))
			{
				if(healthBarEnemyBuildingsBarHandlers[buildingId] != null)
				{
					Destroy(healthBarEnemyBuildingsBarHandlers[buildingId].gameObject);
				}
				healthBarEnemyBuildingsBarHandlers.Remove(buildingId);
			}
		}
	}

	/// <summary>
	/// Always uses the friendly dictionary, whatever the tutorial state, and shares entries with
	/// SetupBarToBuilding. A new bar here never shows the armour part.
	/// </summary>
	public void SetupFixBarToBuilding(Transform target, BuildingBase bb, float fullness)
	{
		fullness				= Mathf.Clamp(fullness, 0f, 1f);
		if(healthBarFriendlyBarHandlers.ContainsKey(bb.id) && healthBarFriendlyBarHandlers[bb.id]!=null)
		{
			healthBarFriendlyBarHandlers[bb.id].SetBarNewValue(fullness, false);
		}
		else
		{
			barFriendliesCloneable.SetActive(true);
			GameObject barGameObject 								= NGUITools.AddChild(barFriendliesCloneable.transform.parent.gameObject, barFriendliesCloneable);
			barGameObject.transform.localScale            			= barFriendliesCloneable.transform.localScale;
			barGameObject.name										= "Building_Bar"+bb.id;
			
			healthBarFriendlyBarHandlers[bb.id] 					= barGameObject.GetComponent<BarHandler>();
			healthBarFriendlyBarHandlers[bb.id].Init(target, worldCam,false);
			healthBarFriendlyBarHandlers[bb.id].SetBarNewValue(fullness, false);
			
			barFriendliesCloneable.SetActive(false);
		}
	}



	/// <summary>
	/// Removes only from the friendly dictionary, matching SetupFixBarToBuilding.
	/// </summary>
	public void RemoveFixBarFromBuilding(BuildingBase bb)
	{
		if(healthBarFriendlyBarHandlers.ContainsKey(bb.id))
		{
			if(healthBarFriendlyBarHandlers[bb.id] != null)
			{
				Destroy(healthBarFriendlyBarHandlers[bb.id].gameObject);
			}
			healthBarFriendlyBarHandlers.Remove(bb.id);
		}
	}
#endregion

#region Heal EFFECT
	/// <summary>
	/// Only stores the duration for the unit, replacing any earlier value. This code does not read
	/// it.
	/// </summary>
	public void ShowHealEffectForUnit(int unitId, float healDuration)
	{
		healingEffectDuration[unitId] = healDuration;
	}
#endregion

}
