/*
 * Immutable page of edge entries with total match count and skip/limit values.
 */
namespace Lorrovex.Nexus.Abstractions;

public sealed record GraphEdgeListSnapshot(
    string DatabaseName,
    string EdgeTypeName,
    int TotalMatching,
    int Skip,
    int Limit,
    IReadOnlyList<GraphEdgeListEntry> Edges);
