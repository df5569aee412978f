using System.Collections.Generic;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>Aggregate counters for the owner dashboard.</summary>
/// <param name="ActiveClients">Nexus clients in Active lifecycle state.</param>
/// <param name="SuspendedClients">Nexus clients in Suspended lifecycle state.</param>
/// <param name="TotalStorageUsedBytes">Total storage used across all clients, in bytes.</param>
/// <param name="HealthyClusters">Clusters with Healthy status.</param>
/// <param name="TotalClusters">Inventory cluster count.</param>
/// <param name="RecentActivity">Recent activity feed rows.</param>
/// <param name="ClientsAboveQuotaThreshold">Clients above the quota utilization threshold.</param>
public sealed record OwnerPlatformSummary(
    int ActiveClients,
    int SuspendedClients,
    long TotalStorageUsedBytes,
    int HealthyClusters,
    int TotalClusters,
    IReadOnlyList<OwnerRecentActivity> RecentActivity,
    int ClientsAboveQuotaThreshold);
