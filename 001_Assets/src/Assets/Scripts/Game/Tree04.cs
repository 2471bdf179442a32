/*
 * Destroyable of type Tree04: its constructors pass an id and map position, or another Tree04 to
 * copy, to DestroyableBase.
 */
using System;
using BasicTypes;

[Serializable]
public class Tree04 : DestroyableBase
{
	public Tree04()
	{
	}

	public Tree04(int id, Vector2i pos)
		: base(id, DestroyableBase.DestroyableType.Tree04, pos)
	{
	}

	public Tree04(Tree04 previous)
		: base(previous)
	{
	}

	public override string GetClassName()
	{
		return typeof(Tree04).Name;
	}
}
