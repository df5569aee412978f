using System.Collections.Immutable;
using Robotico.Result;
namespace Lorrovex.Nexus.Abstractions;
/// <summary>
/// Contract for relational wire calls, DLL-agnostic (in-process or pinned). Governed; no raw FFI past this surface.
/// </summary>
public interface IRelationalEngineWirePort
{
    /// <summary>Gets a value indicating whether the relational engine is running and ready for requests.</summary>
    bool IsStarted => false;
    /// <summary>Get the reported engine version string, or "not-started" if the process has not been initialised.</summary>
    string WireEngineVersion => "not-started";
    /// <summary>
    /// Single-row counterpart of InsertInt32Rows. It returns a plain Result with no count, unlike
    /// the batch and range calls, which report how many rows they touched. The explicit public
    /// modifier changes nothing, because interface members are public by default.
    /// </summary>
    public Result InsertInt32Row(string logicalTypeName, int primaryKey);
    /// <summary>
    /// Append many <c>Int32</c> leaf-only rows to one shared tiered store in one underlying table pass; intern the logical type on first use.
    /// </summary>
    Result<int> InsertInt32Rows(string logicalTypeName, IReadOnlyList<int> primaryKeys);
    /// <summary>Append many <c>Int32</c> leaf-only rows in one underlying table pass from a flat row-major source array, no per-row allocations.</summary>
    /// <param name="logicalTypeName">Logical schema name shared with the row-major path.</param>
    /// <param name="flat">Flat <c>count × colCount</c> row-major source.</param>
    /// <param name="colCount">Number of columns per row.</param>
    /// <param name="rowCount">Number of rows <c>flat</c> holds.</param>
    Result<int> InsertInt32RowsFlat(string logicalTypeName, int[] flat, int colCount, int rowCount);
    /// <summary>
    /// UPDATE many <c>Int32</c> rows in one shared tiered store (strict distinct leading-key mutate). <paramref name="rows"/> are materialised as given.
    /// </summary>
    Result<int> UpdateInt32RowsInPlace(string logicalTypeName, ImmutableArray<ImmutableArray<int>> rows);
    /// <summary>
    /// UPDATE many <c>Int32</c> rows in one shared tiered store (strict distinct leading-key mutate). Each row's <paramref name="colCount"/> cells come from a contiguous row-major slice of
    /// <paramref name="flat"/>; the Rust side materialises each row directly from the borrowed memory without a .NET-side allocation.
    /// </summary>
    /// <param name="colCount">Column count baked per row; must equal the registered schema's column count for the named type.</param>
    Result<int> UpdateInt32RowsInPlaceFlat(string logicalTypeName, int[] flat, int colCount);
    /// <summary>Delete one row by primary key (tombstone); unknown logical type maps to <c>NotFound</c>.</summary>
    Result DeleteInt32Row(string logicalTypeName, int primaryKey);
    /// <summary>Delete many rows by primary key in one governed bridge call; tolerates per-row missing keys.</summary>
    Result<int> DeleteInt32Rows(string logicalTypeName, IReadOnlyList<int> primaryKeys);
    /// <summary>
    /// Tombstone visible <c>Int32</c> rows with <c>loInclusive ≤ primary &lt; hiExclusive</c>.
    /// When every key in the half-open range is visible, uses the engine's <c>int32_half_open_range_delete</c> bridge knob
    /// (one allocator-level pass on match before falling back to ordinary leading-key tombstones). When the range is partially
    /// tombstoned or contains gaps, falls back to <c>erase_dense_leading_int32_keys_half_open</c> so only currently visible keys change.
    /// <para>
    /// When the bridge knob is unavailable in the loaded
    /// engine, the call falls through to a per-key loop over the same range so callers always get a deterministic
    /// count back. Returns the tombstone count on success.
    /// </para>
    /// </summary>
    Result<int> DeleteInt32PrimaryKeyHalfOpenRange(string logicalTypeName, int loInclusive, int hiExclusive);
    /// <summary>
    /// Get visible (live, non-tombstoned) row count for one Int32 key-range namespace.
    /// </summary>
    Result<long> GetVisibleRowCount(string logicalTypeName);
    /// <summary>
    /// Get EVERY committed physical row in one Int32 key-range namespace, including tombstoned and ghost rows.
    /// </summary>
    Result<long> GetCommittedPhysicalRowCount(string logicalTypeName);

    /// <summary>
    /// Project the canonical four-level under-tree for a relational database name; when the database is absent or not relational, returns OK with NotPresent and empty lists.
    /// </summary>
    Result<RelationalDatabaseSchemasSnapshot> GetDatabaseSchemas(string databaseName);

    /// <summary>
    /// Fetch a bounded page of pre-typed wide rows from one table; requires a default blueprint (otherwise empty rows with a Detail hint).
    /// </summary>
    Result<RelationalTableRowsSnapshot> GetTableRows(string databaseName, string schemaName, string tableName, int skip, int limit, string filter);
    /// <summary>Typed race-metadata query for the Finance <c>RaceResults</c> contract, scoping by owner, race-list period, and race date. <paramref name="limit"/> bounds the page size (0 streams every match; pagination then skips/caps off <c>ResultCount</c>).</summary>
    Result<RelationalTableRowsSnapshot> GetTableRowsByRaceUserSeason(string databaseName, string schemaName, string tableName, string userId, long fromRaceDateUtcTicksInclusive, long toRaceDateUtcTicksExclusive, int limit);
    /// <summary>
    /// Append many rows of every-leaf-<c>String</c> data in one governed bridge call using a Parquet-style dictionary-encoded segment.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Every string in <paramref name="rows"/> is interned into a per-column dictionary; all
    /// rows share the column set declared on first registration of <paramref name="logicalTypeName"/>.
    /// </para>
    /// <para>
    /// Caller contract: callers MUST register the logical type with the FBM ahead of time, OR rely on
    /// this method's first-call binding to a fixed <c>{ Id: i32 null-less, V1: str, V2: ..., ... }</c> schema
    /// inferred from the first row's column count.
    /// </para>
    /// </remarks>
    /// <param name="databaseName">Relational database name to root the under-tree at.</param>
    /// <param name="logicalTypeName">User-defined schema name shared across all rows in this batch.</param>
    /// <param name="rows">Row-major rows of column strings; empty rows are permitted but produce no observable state, and <c>null</c> rows are rejected.</param>
    Result<int> InsertUtf8StringRows(string databaseName, string logicalTypeName, IReadOnlyList<IReadOnlyList<string>> rows);
    /// <summary>
    /// Fetch one row by <c>PK</c> with full <c>ReadHealth</c> metadata: populated <c>LookupHealth</c>, <c>HotRowCount</c>, <c>BaseTableCount</c>, <c>HotTombstoneCount</c>, and shard <c>SymbolPath</c>.
    /// </summary>
    Result<RelationalTableRowMetadata> GetTableRowByPrimaryKey(string databaseName, string schemaName, string tableName, string primaryKey);
    /// <summary>Logically delete the targeted row (print path); same <c>INVALID ARGUMENT</c> rules as the read side for unknown schema or table.</summary>
    Result DeleteTableRowByPrimaryKey(string databaseName, string schemaName, string tableName, string primaryKey);
}
