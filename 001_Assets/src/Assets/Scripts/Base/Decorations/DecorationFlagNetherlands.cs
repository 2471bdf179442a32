/*
 * Netherlands flag decoration: only the id and build-time constructor sets isDecoration true
 * itself, after passing the DecorationFlagNetherlands type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagNetherlands : BuildingBase
{
    private DecorationFlagNetherlands()
        : base()
    {
    }

    public DecorationFlagNetherlands(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagNetherlands, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagNetherlands(DecorationFlagNetherlands previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagNetherlands).Name;
    }

}
