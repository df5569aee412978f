/*
 * Immutable view of an edge type's schema: version, presence flag, fields, indexes, optional
 * preview.
 */
namespace Lorrovex.Nexus.Abstractions;

public sealed record GraphEdgeSchemaSnapshot(
    string DatabaseName,
    string EdgeTypeName,
    uint SchemaVersion,
    bool HasSchema,
    IReadOnlyList<GraphLabelSchemaField> Fields,
    IReadOnlyList<GraphLabelSchemaIndex> Indexes,
    string? NativePreview);
