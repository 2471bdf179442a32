/*
 * A Paratrooper unit over UnitBase.
 */
using System;

[Serializable]
public class Paratrooper : UnitBase
{
	public Paratrooper()
	{
	}

	/// <summary>
	/// isEnemy stays false here; only the copy constructor carries it over.
	/// </summary>
	public Paratrooper(int id, int slot)
		: base(id, UnitBase.UnitType.Paratrooper, slot)
	{
	}

	public Paratrooper(Paratrooper previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Paratrooper).Name;
	}
}
