namespace Lorrovex.Nexus.Abstractions;

/// <summary>A persistence store could not be opened or migrated safely (for example corruption).</summary>
/// <param name="StoreName">Logical store name (graph, vector, etc.).</param>
/// <param name="DatabaseFilePath">Path to the database file under DataRoot.</param>
/// <param name="QuarantineDirectory">Directory where a corrupt file was moved, when applicable.</param>
/// <param name="ErrorCode">Stable classification token for operator automation and UI mapping.</param>
/// <param name="ErrorMessage">Detailed diagnostic message safe for logs and support.</param>
/// <param name="DetectedUtc">UTC timestamp when the problem was declared.</param>
/// <param name="RecoveryHelp">Operator-oriented next steps (restore, verify, and reopen).</param>
/// <param name="Severity">Operator impact classification.</param>
public sealed record NexusPersistenceProblem(
string StoreName,
string DatabaseFilePath,
string QuarantineDirectory,
string ErrorCode,
string ErrorMessage,
DateTimeOffset DetectedUtc,
string RecoveryHelp,
NexusPersistenceProblemSeverity Severity);

/// <summary>Operator impact of a persistence problem.</summary>
public enum NexusPersistenceProblemSeverity
{
    /// <summary>The store works, with reduced safety or data.</summary>
    Warning,

    /// <summary>The store cannot serve until an operator recovers it.</summary>
    Critical
}

/// <summary>Collects the persistence problems declared while stores open, for operators and health checks.</summary>
public interface INexusPersistenceProblemRegistry
{
    /// <summary>Declares a persistence problem.</summary>
    void Report(NexusPersistenceProblem problem);

    /// <summary>Lists the declared persistence problems.</summary>
    IReadOnlyList<NexusPersistenceProblem> List();

    /// <summary>Gets a value indicating whether any declared problem is <see cref="NexusPersistenceProblemSeverity.Critical"/>.</summary>
    bool HasCriticalProblems { get; }
}

/// <summary>Null implementation for tests and default construction.</summary>
public sealed class NullNexusPersistenceProblemRegistry : INexusPersistenceProblemRegistry
{
    private NullNexusPersistenceProblemRegistry()
    {
    }

    /// <summary>Singleton instance.</summary>
    public static NullNexusPersistenceProblemRegistry Instance { get; } = new();

    /// <inheritdoc />
    public void Report(NexusPersistenceProblem problem)
    {
        ArgumentNullException.ThrowIfNull(problem);
    }

    /// <inheritdoc />
    public IReadOnlyList<NexusPersistenceProblem> List()
    {
        return Array.Empty<NexusPersistenceProblem>();
    }

    /// <inheritdoc />
    public bool HasCriticalProblems => false;
}
