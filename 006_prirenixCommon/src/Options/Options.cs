namespace prirenix.Common.Options
{
    /// <summary>
    /// The commonly shared class for managing application options, as the programs derive from it.
    /// </summary>
    public class Options : LegacyOptions.Options
    {
    }
}
