/*
 * A MainBattleTank unit; only the (id, slot) constructor sets the type, and the parameterless one
 * leaves it at Rifleman.
 */
using System;

[Serializable]
public class MainBattleTank : UnitBase
{
	public MainBattleTank()
	{
	}

	public MainBattleTank(int id, int slot)
		: base(id, UnitBase.UnitType.MainBattleTank, slot)
	{
	}

	public MainBattleTank(MainBattleTank previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(MainBattleTank).Name;
	}
}
