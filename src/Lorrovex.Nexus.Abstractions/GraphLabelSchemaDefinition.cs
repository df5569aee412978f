/*
 * Label schema input: field definitions plus an optional expected version and optional index
 * definitions.
 */
namespace Lorrovex.Nexus.Abstractions;

public sealed record GraphLabelSchemaDefinition(
    IReadOnlyList<GraphLabelSchemaFieldDefinition> Fields,
    uint? ExpectedSchemaVersion,
    IReadOnlyList<GraphLabelSchemaIndexDefinition>? Indexes);
