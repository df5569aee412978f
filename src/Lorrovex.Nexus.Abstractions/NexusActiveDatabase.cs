/*
 * Tracks the current database name for each of five engines in the ambient async context, with a
 * header key for the wire value. Each engine has its own AsyncLocal slot, so a value flows into
 * awaited calls and tasks started after it is set, but changes made inside a child flow do not
 * reach the caller. SetFromWireDatabase applies one name to all five slots at once.
 */
using System.Threading;

namespace Lorrovex.Nexus.Abstractions;

public static class NexusActiveDatabase
{
    /// <summary>Header key for current database name.</summary>
    public const string MetadataKey = "x-nexus-database";

    private static readonly AsyncLocal<string?> DocumentName = new();
    private static readonly AsyncLocal<string?> RelationalName = new();
    private static readonly AsyncLocal<string?> GraphName = new();
    private static readonly AsyncLocal<string?> TimeName = new();
    private static readonly AsyncLocal<string?> VectorName = new();

    public static string? CurrentDocument
    {
        get => DocumentName.Value;
        // Blank or whitespace names are stored as null and other names are trimmed; the other four
        // setters follow the same rule.
        set => DocumentName.Value = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    public static string? CurrentRelational
    {
        get => RelationalName.Value;
        set => RelationalName.Value = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    public static string? CurrentGraph
    {
        get => GraphName.Value;
        set => GraphName.Value = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    public static string? CurrentTime
    {
        get => TimeName.Value;
        set => TimeName.Value = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    public static string? CurrentVector
    {
        get => VectorName.Value;
        set => VectorName.Value = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    /// <summary>
    /// A single wire database name applies the same current database across all engines.
    /// </summary>
    public static void SetFromWireDatabase(string? database)
    {
        // A blank wire name clears every engine instead of leaving earlier values in place.
        if (string.IsNullOrWhiteSpace(database))
        {
            CurrentDocument = null;
            CurrentRelational = null;
            CurrentGraph = null;
            CurrentTime = null;
            CurrentVector = null;
            return;
        }

        var normalized = database.Trim();
        CurrentDocument = normalized;
        CurrentRelational = normalized;
        CurrentGraph = normalized;
        CurrentTime = normalized;
        CurrentVector = normalized;
    }
}
