/// <summary>
/// The scene object a view is placed under: LowerLayer, MediumLayer or TopLayer.
/// </summary>
public enum Layer
{
    Lower,
    Medium,
    Top
}
