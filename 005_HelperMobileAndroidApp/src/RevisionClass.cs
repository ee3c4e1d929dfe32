/// <summary>
/// Holds the assembly version as string constants: each part, plus the combined dotted form.
/// </summary>
internal static class RevisionClass
{
    public const string Major = "1";
    public const string Minor = "0";
    public const string Build = "0";
    public const string Revision = "0";
    public const string FullVersion = "1.0.0.0";
}
