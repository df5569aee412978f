using Robotico.Result;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Contract for graph-engine wire calls, DLL-agnostic. Governed; no raw FFI past this surface.
/// </summary>
public interface IGraphEngineWirePort
{
    /// <summary>Gets a value indicating whether the graph engine process has been started and the wire is ready.</summary>
    bool IsStarted => false;
    /// <summary>Gets the reported graph-engine version string, or "not-started" when not yet initialised.</summary>
    string WireEngineVersion => "not-started";
    /// <summary>Returns logical labels, edge types, and current vertex/edge counts for one native label DB.</summary>
    Result<GraphDatabaseCatalogSnapshot> GetDatabaseCatalog(string databaseName);
    /// <summary>Return the number of materialised vertices currently visible in a graph database.</summary>
    Result<int> CountVertices(string databaseName);
    /// <summary>Return the number of materialised directed edges currently visible in a graph database.</summary>
    Result<long> CountEdges(string databaseName);
    /// <summary>Intern a logical vertex label name into the engine's catalog.</summary>
    Result RegisterLabel(string databaseName, string labelName);
    /// <summary>Intern a logical edge-type name into the engine's catalog.</summary>
    Result RegisterEdgeType(string databaseName, string edgeTypeName);
    /// <summary>Write the label set for one vertex id; returns the engine-effective id (auto-assigned if 0).</summary>
    Result<ulong> UpsertVertex(string databaseName, ulong vertexId, IReadOnlyList<string> labelNames);
    /// <summary>Erase a vertex by id; returns the engine-effective id.</summary>
    Result<ulong> DeleteVertex(string databaseName, ulong vertexId);
    /// <summary>Write a directed edge with an interned edge-type name; returns the engine-effective edge id.</summary>
    Result<ulong> UpsertEdge(string databaseName, ulong sourceVertexId, ulong targetVertexId, string edgeTypeName);
    /// <summary>Erase a directed edge (tombstone deletion); returns the engine-effective edge id.</summary>
    Result<ulong> DeleteEdge(string databaseName, ulong sourceVertexId, ulong targetVertexId, string edgeTypeName);
    /// <summary>Breadth-first neighbourhood walk from a vertex. A <c>null</c> <paramref name="maxDepth"/> or <c>0</c> traverses the whole reachable subgraph (unbounded); positive values cap the hop depth. Optionally restrict to one edge type with a non-empty <paramref name="edgeTypeName"/>.</summary>
    Result<GraphNeighborhoodSnapshot> BreadthFirst(string databaseName, ulong startVertexId, int? maxDepth, string edgeTypeName);

    /// <summary>Pages over the engine's indexed label scan. Vertices carry only their id (no properties materialised); pair with <see cref="GetLabelSchema"/> + <see cref="GetVertex"/> if you need to widen a row.</summary>
    Result<GraphVertexListSnapshot> ListVerticesByLabel(string databaseName, string labelName, int skip, int limit);

    /// <summary>Pages over the engine's edge-type range scan; returns source / target / edge type for each row.</summary>
    Result<GraphEdgeListSnapshot> ListEdgesByType(string databaseName, string edgeTypeName, int skip, int limit);

    // ===================== Schemas =====================

    /// <summary>
    /// Reads the latest committed bitemporal-lite definition snapshot for one edge type.
    /// Returns <c>OkWithValue</c> with an empty <c>Definition</c> for a fresh edge type
    /// that has never had a schema bound. Read-only: does not lazy-create the under-db.
    /// </summary>
    Result<GraphEdgeSchemaSnapshot> GetEdgeSchema(string databaseName, string edgeTypeName);

    /// <summary>
    /// Lazy-creates the <c>/System/EdgeTypes/{edgeTypeName}/Definitions</c> commit log
    /// on first inscription, allocates the next version number under the per-domain
    /// commit gate, appends a single inscription commit, and re-reads the latest
    /// committed snapshot before returning.
    /// </summary>
    Result<GraphEdgeSchemaSnapshot> PutEdgeSchema(string databaseName, string edgeTypeName, GraphLabelSchemaDefinition definition);

    // ===================== Per-record reads/writes =====================

    /// <summary>Reads one vertex with sparse-expanded property cells against the engine's V3-resolved schema for its primary label.</summary>
    Result<GraphVertexDetailSnapshot> GetVertex(string databaseName, ulong vertexId, string primaryLabelName);

    /// <summary>Per-cell vertex property write. Auto-allocates the vertex id when <paramref name="vertexId"/> is <c>0</c>; returns the engine-effective id.</summary>
    Result<ulong> UpsertVertexCells(string databaseName, ulong vertexId, IReadOnlyList<string> labelNames, IReadOnlyList<GraphPropertyCellValue> cells);

    // ===================== Side-effectful Cypher =====================

    /// <summary>Execute one Cypher statement against the network-free side-effectful surface; returns a typed tabular snapshot.</summary>
    Result<GraphTabularQuerySnapshot> ExecuteCypher(string databaseName, string cypher, CancellationToken cancellationToken = default);

    /// <summary>Execute one Gremlin chain against the network-free side-effectful surface; returns a typed tabular snapshot.</summary>
    Result<GraphTabularQuerySnapshot> ExecuteGremlin(string databaseName, string gremlin, CancellationToken cancellationToken = default);

    /// <summary>Execute one SPARQL SELECT query against the network-free side-effectful surface; returns a typed tabular snapshot.</summary>
    Result<GraphTabularQuerySnapshot> ExecuteSparql(string databaseName, string sparql, CancellationToken cancellationToken = default);

    // ===================== Native graph algorithms + follow-up =====================

    /// <summary>
    /// One-shot additive endpoint for the native graph-algorithm registry. Resolves an
    /// <see cref="GraphNativeAlgoRequest"/> to a registered <c>NativeGraphAlgoKind</c>,
    /// invokes the algorithm via its sync or cancellation-aware async trampoline, and
    /// projects the result into a vendor-neutral
    /// <see cref="GraphTabularQuerySnapshot"/> (one row per edge / rank / community).
    /// Per-request Ctrl-C polling on long graphs lets the caller abort cleanly; a
    /// cancellation is surfaced verbatim in the failure detail rather than being
    /// masked behind <c>OperationCanceledException</c> at the transport boundary.
    /// </summary>
    Result<GraphTabularQuerySnapshot> ExecuteNativeAlgo(string databaseName, GraphNativeAlgoRequest request, CancellationToken cancellationToken = default);

    // ===================== Label schemas =====================

    /// <summary>Reads the latest committed bitemporal-lite definition snapshot for one label.</summary>
    Result<GraphLabelSchemaSnapshot> GetLabelSchema(string databaseName, string labelName);

    /// <summary>
    /// Lazy-creates the <c>/System/Labels/{labelName}/Definitions</c> commit log
    /// on first inscription, allocates the next version number under the per-domain
    /// commit gate, appends a single inscription commit, and re-reads the latest
    /// committed snapshot before returning.
    /// </summary>
    Result<GraphLabelSchemaSnapshot> PutLabelSchema(string databaseName, string labelName, GraphLabelSchemaDefinition definition);

    /// <summary>
    /// Reads one edge's user-property cells plus endpoint pair when the under-domain
    /// sparse descriptor + V3 schema + manifest agree, otherwise an empty cell set.
    /// </summary>
    Result<GraphEdgeDetailSnapshot> GetEdge(string databaseName, ulong sourceVertexId, ulong targetVertexId, string edgeTypeName);

    /// <summary>Per-cell edge property write. Allocates+returns the edge id and materialises the edge row when the edge does not yet exist.</summary>
    Result<ulong> UpsertEdgeCells(string databaseName, ulong sourceVertexId, ulong targetVertexId, string edgeTypeName, IReadOnlyList<GraphPropertyCellValue> cells);

    // ===================== Vacuum =====================

    /// <summary>
    /// Runs the offline maintenance vacuum: drops orphan vertex-label rows whose
    /// vertex no longer exists, drops orphan edge-type rows whose two endpoints
    /// no longer exist, and compacts each label / edge DB's tiered storage to
    /// its minimum footprint. Returns one row per (Kind, Name) pair drained so
    /// operators can sanity-check before re-running memory profiles. Never
    /// called from the hot read/write paths; gated behind the operator-only
    /// <c>/api/graph/{db}/maintenance/vacuum</c> endpoint.
    /// </summary>
    Result<GraphVacuumSnapshot> Vacuum(string databaseName);
}
