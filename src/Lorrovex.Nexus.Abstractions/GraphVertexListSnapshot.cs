namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Paginated vertex list for one graph-engine logical label (indexed label scan).
/// </summary>
/// <param name="DatabaseName">Graph database name owning the label.</param>
/// <param name="LabelName">Logical vertex label name.</param>
/// <param name="TotalMatching">Total vertices carrying the label before pagination.</param>
/// <param name="Skip">Zero-based offset into the matching vertex sequence.</param>
/// <param name="Limit">Maximum vertices returned by this page.</param>
/// <param name="Vertices">Vertices on this page.</param>
public sealed record GraphVertexListSnapshot(
    string DatabaseName,
    string LabelName,
    int TotalMatching,
    int Skip,
    int Limit,
    IReadOnlyList<GraphVertexListEntry> Vertices);
