/*
 * A Hovercraft unit.
 */
using System;

[Serializable]
public class Hovercraft : UnitBase
{
	public Hovercraft()
	{
	}

	public Hovercraft(int id, int slot)
		: base(id, UnitBase.UnitType.Hovercraft, slot)
	{
	}

	/// <summary>
	/// Copies id, unitType, slot and isEnemy from previous; a null previous throws
	/// NullReferenceException.
	/// </summary>
	public Hovercraft(Hovercraft previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Hovercraft).Name;
	}
}
