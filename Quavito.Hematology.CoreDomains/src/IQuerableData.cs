/// <summary>
/// Internal interface in the global namespace that exposes only a read-only connection string.
/// </summary>
internal interface IQuerableData
{
    string ConnectString { get; }
}
