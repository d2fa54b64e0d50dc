/// <summary>
/// UnDetected until a reused object has been in view, then Detected until it is handed back.
/// </summary>
public enum ReUseState
{
    None,
    UnDetected,
    Detected
}
