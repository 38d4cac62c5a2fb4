/// <summary>
/// Class with no state or behaviour beyond an empty public constructor.
/// </summary>
internal class EmptyMarker
{
    public EmptyMarker()
    {
    }
}
