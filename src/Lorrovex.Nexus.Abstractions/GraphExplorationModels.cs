using System.Collections.Generic;
using System.Collections.Immutable;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// One index in a Memgraph label schema snapshot.
/// </summary>
/// <param name="IsUnique">Whether the index enforces a uniqueness rule.</param>
/// <param name="FieldOrdinals">Ordinals of the fields included in the index, in key order.</param>
public sealed record GraphLabelSchemaIndex(
    bool IsUnique,
    IReadOnlyList<ushort> FieldOrdinals);

/// <summary>
/// Read-only browse state for a single Memgraph label schema.
/// </summary>
/// <param name="DatabaseName">The configured Memgraph database name.</param>
/// <param name="LabelName">The graph label being described.</param>
/// <param name="SchemaVersion">The declared schema version.</param>
/// <param name="HasSchema">Indicates that a schema was found for the label.</param>
/// <param name="Fields">The declared fields for the label.</param>
/// <param name="Indexes">The declared label indexes.</param>
/// <param name="NativePreview">The native Memgraph schema preview text.</param>
public sealed record GraphLabelSchemaSnapshot(
    string DatabaseName,
    string LabelName,
    uint SchemaVersion,
    bool HasSchema,
    IReadOnlyList<GraphLabelSchemaField> Fields,
    IReadOnlyList<GraphLabelSchemaIndex> Indexes,
    string NativePreview);

/// <summary>
/// Declared index payload applied to a label schema.
/// </summary>
/// <param name="IsUnique">Whether the index enforces uniqueness.</param>
/// <param name="FieldNames">Field names in the resulting index.</param>
public sealed record GraphLabelSchemaIndexDefinition(
    bool IsUnique,
    IReadOnlyList<string> FieldNames);

/// <summary>
/// Native graph sampling request.
/// </summary>
/// <param name="Mode">Native query mode.</param>
/// <param name="StartVertexId">Primary graph seed vertex id.</param>
/// <param name="MaxDepth">Maximum traversal depth, if applicable.</param>
/// <param name="EdgeTypeName">Optional edge type filter.</param>
/// <param name="TargetVertexId">Optional target vertex id.</param>
public sealed record GraphNativeQueryRequest(
    string Mode,
    ulong StartVertexId,
    int? MaxDepth,
    string? EdgeTypeName,
    ulong? TargetVertexId = null);

/// <summary>
/// Request for native graph algorithms.
/// </summary>
/// <param name="Mode">Algorithm mode.</param>
/// <param name="StartVertexId">Source vertex id.</param>
/// <param name="TargetVertexId">Target vertex id for path modes.</param>
/// <param name="MaxDepth">Maximum traversal depth, if applicable.</param>
/// <param name="EdgeTypeName">Optional edge type filter.</param>
public sealed record GraphNativeAlgoRequest(
    string Mode,
    ulong? StartVertexId,
    ulong? TargetVertexId,
    int? MaxDepth,
    string? EdgeTypeName);

/// <summary>
/// Result of a native graph query.
/// </summary>
/// <param name="Mode">The executed native query mode.</param>
/// <param name="Neighborhood">Graph projection returned by the query.</param>
/// <param name="ElapsedMilliseconds">Time spent executing the query, in milliseconds.</param>
public sealed record GraphNativeQueryResult(
    string Mode,
    GraphNeighborhoodSnapshot Neighborhood,
    long ElapsedMilliseconds);
