/*
 * Immutable records report an export's file name, format, row count and content, and an import's
 * success and error counts.
 */
namespace Lorrovex.Nexus.Abstractions;

public sealed record ClientDataExportSnapshot(
    string DatabaseName,
    string ObjectName,
    string Format,
    string FileName,
    int RowCount,
    string Content);

public sealed record ClientDataImportSnapshot(
    string DatabaseName,
    string ObjectName,
    int SuccessCount,
    int ErrorCount);
