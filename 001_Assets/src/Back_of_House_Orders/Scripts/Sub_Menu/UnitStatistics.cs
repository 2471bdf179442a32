using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One unit's card in the training menu: its stat labels, its price button and the level bars of its upgrades
/// </summary>
public class UnitStatistics
{
	public UILabel damageLabel;
	public UILabel healthLabel;
	public UILabel unitSizeLabel;
	public Transform priceButton;
	
	public List<GameObject> damageLevels = new List<GameObject>();
	public List<GameObject> damageLockLevels = new List<GameObject>();
	public List<GameObject> damagLevelsBgs = new List<GameObject>();
	public List<GameObject> healthLevels = new List<GameObject>();
	public List<GameObject> healthLockLevels = new List<GameObject>();
	public List<GameObject> healtLevelsBgs = new List<GameObject>();
	public List<GameObject> unitSizeLevels = new List<GameObject>();
	public List<GameObject> unitSizeLockLevels = new List<GameObject>();
	public List<GameObject> unitSizeLevelsBgs = new List<GameObject>();
}
