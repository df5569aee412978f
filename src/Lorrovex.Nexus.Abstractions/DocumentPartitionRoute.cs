namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Describes which cluster partition owns a document key and whether the local host is the primary.
/// </summary>
public sealed record DocumentPartitionRoute(
    string PartitionId,
    string OwnerNodeId,
    bool IsLocalPrimary,
    string? OwnerWireUrl = null);
