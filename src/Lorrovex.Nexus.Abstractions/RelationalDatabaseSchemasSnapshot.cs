using System.Collections.Generic;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>Result of <c>GetSchemasAsync</c> — scoped to a single database. Server-side state.</summary>
public sealed record RelationalDatabaseSchemasSnapshot(
    string DatabaseName,
    IReadOnlyList<RelationalSchemaGroup> Schemas);
