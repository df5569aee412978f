// Read-side view models for graph browse / query operations.
// These types are deliberately string-shaped projections of graph result
// sets, delivered as labeled, ordered cells the way the UI wants to consume
// them.

using System.Collections.Generic;

namespace Lorrovex.Nexus.Abstractions;

// One vertex on the keyspace page: id and label signature.
public sealed record GraphVertexListEntry(
    ulong VertexId,
    IReadOnlyList<string> Labels
);

// One property cell of a vertex detail: name + scalar wire type + stringified
// value.
public sealed record GraphPropertyCellValue(
    string Name,
    string WireType,
    string Value
);

// Header + properties for a single vertex.
public sealed record GraphVertexDetailSnapshot(
    string DatabaseName,
    ulong VertexId,
    IReadOnlyList<string> Labels,
    string PrimaryLabel,
    uint? SchemaVersion,
    IReadOnlyList<GraphPropertyCellValue> Properties
);

// Breadth-first neighbourhood expansion rooted at a vertex.
public sealed record GraphNeighborhoodSnapshot(
    ulong StartVertexId,
    IReadOnlyList<ulong> VisitOrder,
    IReadOnlyDictionary<ulong, int> DistanceByVertex
);

// Generic tabular query result: mode, elapsed time, columns + rows.
public sealed record GraphTabularQuerySnapshot(
    string Mode,
    long ElapsedMilliseconds,
    IReadOnlyList<string> Columns,
    IReadOnlyList<IReadOnlyList<string>> Rows
);

/// <summary>
/// Result of a vacuum pass on a graph: the tombstoned-vertex count taken before the pass, the alive
/// vertex and edge counts, and flags for whether the prepared sidecar was compacted and whether a
/// checkpoint ran. Edges are counted as a long, while vertices are counted as an int.
/// </summary>
public sealed record GraphVacuumSnapshot(
    int TombstoneVerticesBefore,
    int AliveVertices,
    long AliveEdges,
    bool PreparedSidecarCompacted,
    bool Checkpointed
);
