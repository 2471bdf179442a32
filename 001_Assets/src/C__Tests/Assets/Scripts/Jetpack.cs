/*
 * A Jetpack unit; new Jetpack(id, slot) gives unitType Jetpack and isEnemy false.
 */
using System;

[Serializable]
public class Jetpack : UnitBase
{
	public Jetpack()
	{
	}

	public Jetpack(int id, int slot)
		: base(id, UnitBase.UnitType.Jetpack, slot)
	{
	}

	public Jetpack(Jetpack previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Jetpack).Name;
	}
}
