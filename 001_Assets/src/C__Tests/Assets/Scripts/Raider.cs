/*
 * A Raider unit; its constructors pass UnitType.Raider or copy every field from another Raider.
 */
using System;

[Serializable]
public class Raider : UnitBase
{
	public Raider()
	{
	}

	public Raider(int id, int slot)
		: base(id, UnitBase.UnitType.Raider, slot)
	{
	}

	public Raider(Raider previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Raider).Name;
	}
}
