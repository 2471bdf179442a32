/*
 * EMP mine building: its id and build-time constructor passes the EMPMine type and build time to
 * BuildingBase, and copies defer to the base.
 */
using System;

[Serializable]
public class EMPMine : BuildingBase
{
    private EMPMine()
        : base()
    {
    }

    public EMPMine(int id, DateTime buildTime)
        : base(id, Base.BuildingType.EMPMine, buildTime)
    {
    }

    public EMPMine(EMPMine previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(EMPMine).Name;
    }
}
