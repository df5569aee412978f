namespace Lorrovex.Nexus.Abstractions;

/// <summary>Snapshot of graph catalog counts and labels.</summary>
public sealed record GraphDatabaseCatalogSnapshot(
    string DatabaseName,
    ulong LastCommittedTxnId,
    int AliveVertexCount,
    long AliveEdgeCount,
    IReadOnlyList<string> Labels,
    IReadOnlyList<string> EdgeTypes);

/// <summary>Minimal edge row for a graph edge list.</summary>
public sealed record GraphEdgeListEntry(ulong SourceVertexId, ulong TargetVertexId, string EdgeTypeName);

/// <summary>Edge detail with optional typed properties.</summary>
public sealed record GraphEdgeDetailSnapshot(
    string DatabaseName,
    ulong SourceVertexId,
    ulong TargetVertexId,
    string EdgeTypeName,
    uint? SchemaVersion,
    IReadOnlyList<GraphPropertyCellValue> Properties);
