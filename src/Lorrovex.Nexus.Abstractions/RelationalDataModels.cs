using System.Collections.Generic;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// A structural column definition.
/// </summary>
public sealed record RelationalDdlColumnDefinition(
    string Name,
    string Type,
    bool Nullable,
    string DefaultValue,
    bool IsPrimaryKey);

/// <summary>
/// A per-field index descriptor.
/// </summary>
public sealed record RelationalIndexFieldMetadata(
    ushort FieldOrdinal,
    string Direction);

/// <summary>
/// Metadata describing a single index on a table.
/// </summary>
public sealed record RelationalIndexMetadata(
    string IndexName,
    bool IsUnique,
    IReadOnlyList<RelationalIndexFieldMetadata> Fields);

/// <summary>
/// A detailed schema-level snapshot that includes tables.
/// </summary>
public sealed record RelationalSchemaDetailSnapshot(
    string DatabaseName,
    string SchemaName,
    long TotalRows,
    int TableCount,
    IReadOnlyList<RelationalTableMetadata> Tables);

/// <summary>
/// A schema-level snapshot that groups tables under one schema.
/// </summary>
public sealed record RelationalSchemaGroup(
    string SchemaName,
    IReadOnlyList<RelationalTableMetadata> Tables);

/// <summary>
/// A single cell value of a relational table.
/// </summary>
public sealed record RelationalTableCellValue(
    string Name,
    string WireType,
    string Value);

/// <summary>
/// Metadata describing a single relational table in a schema snapshot.
/// </summary>
public sealed record RelationalTableMetadata(
    string LogicalTypeName,
    uint SchemaVersion,
    long VisibleRowCount,
    IReadOnlyList<RelationalColumnMetadata> Columns,
    IReadOnlyList<RelationalIndexMetadata> Indexes);
