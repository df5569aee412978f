/*
 * Describes the databases listed to clients and normalizes database names for each storage plane.
 * One check enforces the allowed name shape. Each plane's alias check decides, ignoring case,
 * whether a name means that plane's primary database, and its storage-key method turns such a name
 * into "primary" and any other name into its trimmed lowercase form.
 */
namespace Lorrovex.Nexus.Abstractions;

/// <summary>One logical database visible to clients.</summary>
public sealed record ClientDatabaseListEntry(
    string Name,
    string Plane,
    long SizeBytes,
    int ObjectCount,
    string Status);

public sealed record ClientDatabaseListSnapshot(IReadOnlyList<ClientDatabaseListEntry> Databases);

/// <summary>Naming normalization for plane-qualified databases.</summary>
public static class ClientDatabaseNaming
{
    /// <summary>
    /// IsValidName rejects any name longer than this many characters.
    /// </summary>
    public const int MaxLength = 64;
    /// <summary>
    /// Each canonical name is one of its plane's primary aliases, alongside the plane word and the
    /// shared "default" and "primary".
    /// </summary>
    public const string CanonicalDocument = "catalog";
    public const string CanonicalRelational = "ledger";
    public const string CanonicalGraph = "pathways";
    public const string CanonicalTime = "telemetry";
    public const string CanonicalVector = "embeddings";

    /// <summary>
    /// A valid name is 1 to 64 characters long, starts with a lowercase ASCII letter, and then
    /// holds only lowercase letters, digits, '-' or '_'. For example, "orders_2" passes, while
    /// "Orders" and "2orders" fail on their first character.
    /// </summary>
    public static bool IsValidName(string name)
    {
        // Null, empty and whitespace-only names are rejected here, before name[0] is read.
        if (string.IsNullOrWhiteSpace(name) ||
            name.Length > MaxLength ||
            !char.IsAsciiLetterLower(name[0]))
        {
            return false;
        }

        // The loop starts at index 1 because the first character was already checked.
        for (var i = 1; i < name.Length; i++)
        {
            var ch = name[i];
            if (!char.IsAsciiLetterLower(ch) &&
                !char.IsAsciiDigit(ch) &&
                ch is not ('-' or '_'))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// These comparisons ignore case but do not trim, so " catalog" is not an alias. A null name
    /// throws, because Equals is called on it.
    /// </summary>
    public static bool IsPrimaryDocumentAlias(string name) =>
        name.Equals(CanonicalDocument, StringComparison.OrdinalIgnoreCase) ||
        name.Equals("document", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("default", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("primary", StringComparison.OrdinalIgnoreCase);

    public static bool IsPrimaryRelationalAlias(string name) =>
        name.Equals(CanonicalRelational, StringComparison.OrdinalIgnoreCase) ||
        name.Equals("relational", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("default", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("primary", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Trimming happens only after the alias check, so "Document" maps to "primary", " Sales " maps
    /// to "sales", and " catalog " maps to "catalog".
    /// </summary>
    public static string DocumentStorageKey(string databaseName) =>
        IsPrimaryDocumentAlias(databaseName) ? "primary" : databaseName.Trim().ToLowerInvariant();

    /// <summary>
    /// The relational aliases do not include the document ones, so "catalog" maps to "catalog" here
    /// but "Ledger" maps to "primary".
    /// </summary>
    public static string RelationalStorageKey(string databaseName) =>
        IsPrimaryRelationalAlias(databaseName) ? "primary" : databaseName.Trim().ToLowerInvariant();

    public static bool IsPrimaryGraphAlias(string name) =>
        name.Equals(CanonicalGraph, StringComparison.OrdinalIgnoreCase) ||
        name.Equals("graph", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("default", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("primary", StringComparison.OrdinalIgnoreCase);

    public static string GraphStorageKey(string databaseName) =>
        IsPrimaryGraphAlias(databaseName) ? "primary" : databaseName.Trim().ToLowerInvariant();

    public static bool IsPrimaryTimeAlias(string name) =>
        name.Equals(CanonicalTime, StringComparison.OrdinalIgnoreCase) ||
        name.Equals("time", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("default", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("primary", StringComparison.OrdinalIgnoreCase);

    public static string TimeStorageKey(string databaseName) =>
        IsPrimaryTimeAlias(databaseName) ? "primary" : databaseName.Trim().ToLowerInvariant();

    public static bool IsPrimaryVectorAlias(string name) =>
        name.Equals(CanonicalVector, StringComparison.OrdinalIgnoreCase) ||
        name.Equals("vector", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("default", StringComparison.OrdinalIgnoreCase) ||
        name.Equals("primary", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Like the other planes, "embeddings", "vector", "default" and "primary" all share the single
    /// key "primary".
    /// </summary>
    public static string VectorStorageKey(string databaseName) =>
        IsPrimaryVectorAlias(databaseName) ? "primary" : databaseName.Trim().ToLowerInvariant();
}
