using Robotico.Result;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Per-request read replica identifier carried
/// via <see href="https://docs.microsoft.com/en-us/dotnet/api/system.threading.asynclocal-1">AsyncLocal</see>.
/// </summary>
public static class NexusReadReplicaContext
{
    private static readonly AsyncLocal<string?> ReplicaId = new();

    /// <summary>Gets or sets the active read replica identifier for the current execution context.</summary>
    public static string? CurrentReplicaId
    {
        get => ReplicaId.Value;
        set => ReplicaId.Value = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }
}

/// <summary>
/// Resolves the optional nominated read replica identifier from the incoming HTTP header.
/// </summary>
public static class NexusReadReplicaResolver
{
    /// <summary>HTTP header name carrying the nominated read replica id.</summary>
    public const string HeaderName = "x-nexus-read-replica";

    /// <summary>ASP.NET Core HttpContext item key storing the resolved read replica id.</summary>
    public const string ReplicaItemKey = "nexus-read-replica";

    /// <summary>
    /// Resolves the nominated read replica id from an explicit header value.
    /// Otherwise, it falls back to null.
    /// </summary>
    /// <param name="readReplicaHeader">Optional raw header value (from the HTTP request).</param>
    /// <returns>The resolved read replica id, or null when empty.</returns>
    public static Result<string?> Resolve(string? readReplicaHeader)
    {
        if (string.IsNullOrWhiteSpace(readReplicaHeader))
        {
            return Result.Success<string?>(null);
        }

        var normalized = readReplicaHeader.Trim();
        if (normalized.Length > 128)
        {
            return NexusResult.Fail<string?>(
                "NXS_CLUSTER_INVALID: read-replica id must be <= 128 characters",
                "NXS_CLUSTER");
        }

        return Result.Success<string?>(normalized);
    }
}
