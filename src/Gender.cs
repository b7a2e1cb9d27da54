/// <summary>
/// Declares one member, UNKNOWN, which is 0 and so also the default of the type.
/// </summary>
public enum Gender
{
    UNKNOWN
}
