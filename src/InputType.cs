/// <summary>
/// The phase of a touch handed to UIGagueArrow.SetPoint.
/// </summary>
public enum InputType
{
    Begin,
    Moved,
    End
}
