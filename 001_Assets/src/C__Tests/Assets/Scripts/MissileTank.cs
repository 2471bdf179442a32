/*
 * A MissileTank unit over UnitBase.
 */
using System;

[Serializable]
public class MissileTank : UnitBase
{
	public MissileTank()
	{
	}

	public MissileTank(int id, int slot)
		: base(id, UnitBase.UnitType.MissileTank, slot)
	{
	}

	/// <summary>
	/// Makes a copy of previous, isEnemy included, as a separate MissileTank object.
	/// </summary>
	public MissileTank(MissileTank previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(MissileTank).Name;
	}
}
