namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Result of a tenant user sync attempt.
/// </summary>
public sealed record ClientTenantUserSyncState(
    DateTimeOffset? LastSyncUtc,
    bool LastSyncSucceeded,
    string? LastSyncError,
    long? LastSyncDurationMs,
    int UserCount);
