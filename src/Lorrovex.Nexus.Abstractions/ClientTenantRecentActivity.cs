namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// A single entry in the tenant's recent activity feed.
/// </summary>
public sealed record ClientTenantRecentActivity(
    DateTimeOffset OccurredAtUtc,
    string Event);
