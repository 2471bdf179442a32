/*
 * Destroyable of type Ruins01: its constructors pass an id and map position, or another Ruins01 to
 * copy, to DestroyableBase.
 */
using System;
using BasicTypes;

[Serializable]
public class Ruins01 : DestroyableBase
{
	public Ruins01()
	{
	}

	public Ruins01(int id, Vector2i pos)
		: base(id, DestroyableBase.DestroyableType.Ruins01, pos)
	{
	}

	public Ruins01(Ruins01 previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Ruins01).Name;
	}
}
