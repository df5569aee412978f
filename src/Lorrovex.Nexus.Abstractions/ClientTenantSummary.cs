namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Tenant summary for one client-facing Nexus instance.
/// </summary>
public sealed record ClientTenantSummary(
    string OrganizationName,
    string Plan,
    int DatabaseCount,
    int RelationalDatabaseCount,
    int DocumentDatabaseCount,
    long StorageUsedBytes,
    long StorageQuotaBytes,
    IReadOnlyList<ClientTenantRecentActivity> RecentActivity);
