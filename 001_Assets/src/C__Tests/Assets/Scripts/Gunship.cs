/*
 * A Gunship unit over UnitBase; "Gunship" comes from typeof, so renaming the class changes it.
 */
using System;

[Serializable]
public class Gunship : UnitBase
{
	public Gunship()
	{
	}

	public Gunship(int id, int slot)
		: base(id, UnitBase.UnitType.Gunship, slot)
	{
	}

	public Gunship(Gunship previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Gunship).Name;
	}
}
