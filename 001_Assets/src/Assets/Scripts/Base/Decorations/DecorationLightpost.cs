/*
 * Lightpost decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationLightpost type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationLightpost : BuildingBase
{
    private DecorationLightpost()
        : base()
    {
    }

    public DecorationLightpost(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationLightpost, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationLightpost(DecorationLightpost previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationLightpost).Name;
    }

}
