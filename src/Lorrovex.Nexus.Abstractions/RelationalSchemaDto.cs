/*
 * Immutable records for relational table data: a page of rows with its Skip/Limit window and total
 * count, and a table's metadata paired with a DDL preview string.
 */
using System.Collections.Generic;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Minimal relational table row-metadata envelope and snapshot shapes.
/// </summary>

public sealed record RelationalTableRowMetadata(
    int RowIndex,
    IReadOnlyList<RelationalTableCellValue> Cells);

/// <summary>
/// Rows holds only the requested page, while TotalRowCount is a separate long field.
/// </summary>
public sealed record RelationalTableRowsSnapshot(
    string DatabaseName,
    string SchemaName,
    string TableName,
    long TotalRowCount,
    int Skip,
    int Limit,
    IReadOnlyList<RelationalTableRowMetadata> Rows);

public sealed record RelationalTableSchemaSnapshot(
    string DatabaseName,
    string SchemaName,
    RelationalTableMetadata Table,
    string DdlPreview);
