using System.Collections;
using UnityEngine;

/// <summary>
/// The base of the in-game submenus: the menu's objects under targetParent are shown and hidden by the
/// InGameGUIController (parentScript), filled in when shown, and localized once at Init.
/// </summary>
public abstract class SubMenuBase : MonoBehaviour
{
	public InGameGUIController parentScript;
	public GameObject targetParent;

	// where the context menu of a list item opens (relative to the item), its buttons' spacing and its background
	// heights for one to four buttons
	public Vector3 contextMenuOffset		= new Vector3(0f, 60f, 0f);
	public Vector3 contextMenuButtonOffset	= new Vector3(0f, 40f, 0f);
	public int contextMenuBGHeight1			= 90;
	public int contextMenuBGHeight2			= 170;
	public int contextMenuBGHeight3			= 250;
	public int contextMenuBGHeight4			= 330;

	// scroll list position kept when the player visits a base from the list and comes back
	protected bool isScrollListOriginalLocalPositionSet = false;
	protected bool isAutoScrollDoneAfterReturnFromVisit = false;
	protected Vector3 scrollListOriginalLocalPosition;

	protected bool isSubMenuVisible = false;

	#region Lifecycle
	public virtual void Init()
	{
		if (parentScript == null)
		{
			parentScript = ControllerHelper.inGameGUIController;
		}

		LocalizeNeededSubMenuElements();
	}
	#endregion

	#region Show and hide
	public virtual void ShowSubMenu(bool withAnimation)
	{
		isSubMenuVisible = true;

		if (targetParent != null)
		{
			targetParent.SetActive(true);
		}

		PopulateSubMenu();

		UIFrameAnimator animator = targetParent != null ? targetParent.GetComponent<UIFrameAnimator>() : null;
		if (withAnimation && animator != null)
		{
			animator.StartAnimation(true);
			StartCoroutine(WaitForShowAnimation(animator.animationTime));
		}
		else
		{
			if (animator != null)
			{
				animator.ForceShow();
			}
			DoAdditionalStepsAfterShowAnimationIsDone();
		}
	}

	public virtual void HideSubMenu(bool withAnimation)
	{
		isSubMenuVisible = false;

		if (targetParent == null)
		{
			return;
		}

		UIFrameAnimator animator = targetParent.GetComponent<UIFrameAnimator>();
		if (withAnimation && animator != null && targetParent.activeSelf)
		{
			animator.StartAnimation(false);
			StartCoroutine(WaitToDisableAfterHideAnimation(animator.animationTime));
		}
		else
		{
			if (animator != null)
			{
				animator.ForceHide();
			}
			targetParent.SetActive(false);
		}
	}

	// fills the menu again even when it is already showing (the controller's state change without animation)
	public void ForcePopulateSubMenu()
	{
		PopulateSubMenu();
	}

	private IEnumerator WaitForShowAnimation(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		if (isSubMenuVisible)
		{
			DoAdditionalStepsAfterShowAnimationIsDone();
		}
	}

	private IEnumerator WaitToDisableAfterHideAnimation(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		if (!isSubMenuVisible && targetParent != null)
		{
			targetParent.SetActive(false);
		}
	}
	#endregion

	#region Overridables
	protected virtual void PopulateSubMenu()
	{
	}

	protected virtual void DoAdditionalStepsAfterShowAnimationIsDone()
	{
	}

	protected virtual void LocalizeNeededSubMenuElements()
	{
	}
	#endregion

	#region Scroll lists
	// the list's position before any scrolling, once the grid has placed its items
	protected IEnumerator WaitToSetScrollListOriginalLocalPosition(UIScrollView scrollView)
	{
		yield return null;

		if (scrollView != null)
		{
			scrollListOriginalLocalPosition = scrollView.transform.localPosition;
		}
	}

	// back from a visit: scroll the list to where it was when the visit started (GVar.scrollListPositionDistance)
	protected IEnumerator WaitToScrollToListItem(UIScrollView scrollView)
	{
		yield return null;
		yield return null;

		if (scrollView != null)
		{
			scrollView.MoveRelative(new Vector3(0f, GVar.Instance.scrollListPositionDistance, 0f));
			scrollView.RestrictWithinBounds(true);
		}
	}
	#endregion
}
