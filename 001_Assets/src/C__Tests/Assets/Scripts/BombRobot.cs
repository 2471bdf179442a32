/*
 * A BombRobot unit: id and slot go to UnitBase with UnitType.BombRobot fixed.
 */
using System;

[Serializable]
public class BombRobot : UnitBase
{
	public BombRobot()
	{
	}

	public BombRobot(int id, int slot)
		: base(id, UnitBase.UnitType.BombRobot, slot)
	{
	}

	public BombRobot(BombRobot previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(BombRobot).Name;
	}
}
