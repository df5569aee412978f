/*
 * Immutable description of one schema field, including its ordinal and key/index flags.
 */
namespace Lorrovex.Nexus.Abstractions;

public sealed record GraphLabelSchemaField(
    string Name,
    string WireType,
    ushort Ordinal,
    bool Nullable,
    bool IsPrimaryKey,
    bool Indexed);
