/// <summary>
/// How full a harvest building looks: the AmountVisualization part of the building shows one of these stages.
/// </summary>
public enum AmountVisualizationStage
{
    Empty,
    Low,
    Medium,
    High
}
