/*
 * Destroyable of type Rock02: its constructors pass an id and map position, or another Rock02 to
 * copy, to DestroyableBase.
 */
using System;
using BasicTypes;

[Serializable]
public class Rock02 : DestroyableBase
{
	public Rock02()
	{
	}

	public Rock02(int id, Vector2i pos)
		: base(id, DestroyableBase.DestroyableType.Rock02, pos)
	{
	}

	public Rock02(Rock02 previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Rock02).Name;
	}
}
