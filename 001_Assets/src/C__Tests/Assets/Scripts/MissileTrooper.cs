/*
 * A MissileTrooper unit: UnitType.MissileTrooper is passed with id and slot, and GetClassName
 * answers "MissileTrooper".
 */
using System;

[Serializable]
public class MissileTrooper : UnitBase
{
	public MissileTrooper()
	{
	}

	public MissileTrooper(int id, int slot)
		: base(id, UnitBase.UnitType.MissileTrooper, slot)
	{
	}

	public MissileTrooper(MissileTrooper previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(MissileTrooper).Name;
	}
}
