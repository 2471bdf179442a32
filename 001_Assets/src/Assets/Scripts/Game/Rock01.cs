/*
 * Destroyable of type Rock01: its constructors pass an id and map position, or another Rock01 to
 * copy, to DestroyableBase.
 */
using System;
using BasicTypes;

[Serializable]
public class Rock01 : DestroyableBase
{
	public Rock01()
	{
	}

	public Rock01(int id, Vector2i pos)
		: base(id, DestroyableBase.DestroyableType.Rock01, pos)
	{
	}

	public Rock01(Rock01 previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Rock01).Name;
	}
}
