/*
 * Field entry for GraphLabelSchemaDefinition; unlike GraphLabelSchemaField, it has no ordinal or
 * Indexed flag.
 */
namespace Lorrovex.Nexus.Abstractions;

public sealed record GraphLabelSchemaFieldDefinition(
    string Name,
    string WireType,
    bool Nullable,
    bool IsPrimaryKey);
