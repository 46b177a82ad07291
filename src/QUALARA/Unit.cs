namespace QUALARA{

// The unit of a UI node's sizes (attribute unit="inch" / "percent", read ignoring case).
public enum Unit
{
    /// <summary>
    /// Unknown means no unit was given or inherited, or the value did not parse.
    /// </summary>
    Unknown,
    Inch,
    Percent,
}

}
