using Robotico.Result;
namespace Lorrovex.Nexus.Abstractions;
/// <summary>
/// Contract for vector-engine wire calls, including exact, ANN, and sparse search stages.
/// </summary>
public interface IVectorEngineWirePort
{
    /// <summary>Gets a value indicating whether the underlying vector engine has been started and is ready.</summary>
    bool IsStarted => false;
    /// <summary>Gets the reported vector-engine version, or "not-started" when not yet initialised.</summary>
    string WireEngineVersion => "not-started";
    /// <summary>Lists registered collections and total point count for one VDB database.</summary>
    Result<VectorDatabaseCatalogSnapshot> GetDatabaseCatalog(string databaseName);
    /// <summary>Total upserted points across collections in the database.</summary>
    Result<long> CountPoints(string databaseName);
    /// <summary>Registers a collection with the given name, dimensionality, and distance metric.</summary>
    Result<uint> RegisterCollection(string databaseName, string name, uint dimensions, string metric);
    /// <summary>Declares a payload field and its index kind within a collection.</summary>
    Result DefinePayloadField(string databaseName, string collectionName, string fieldName, string fieldKind);
    /// <summary>Creates a read-path payload index on a declared field.</summary>
    Result CreatePayloadIndex(string databaseName, string collectionName, string fieldName);
    /// <summary>Configures HNSW graph parameters for a collection.</summary>
    Result ConfigureHnsw(string databaseName, string collectionName, VectorHnswConfig config);
    /// <summary>Configures IVF cluster parameters for a collection.</summary>
    Result ConfigureIvf(string databaseName, string collectionName, VectorIvfConfig config);
    /// <summary>Upserts one dense (+ optional payload and sparse) point.</summary>
    Result<ulong> UpsertPoint(
        string databaseName,
        string collectionName,
        ulong pointId,
        float[] dense,
        VectorPayloadDocument payload = null,
        VectorSparseVector sparse = null);
    /// <summary>Batch upsert; returns the number of items accepted.</summary>
    Result<int> UpsertPoints(string databaseName, string collectionName, IReadOnlyList<VectorUpsertItem> items);
    /// <summary>Retrieves one point by id.</summary>
    Result<VectorPointSnapshot> GetPoint(string databaseName, ulong pointId);
    /// <summary>Removes a point; returns not-found on a missing id.</summary>
    Result DeletePoint(string databaseName, ulong pointId);
    /// <summary>Removes every point in a collection that matches the payload filter; returns the count removed.</summary>
    Result<int> DeletePointsByFilter(string databaseName, string collectionName, VectorPayloadFilter filter);
    /// <summary>Exact dense search with optional prefilter or postfilter strategy.</summary>
    Result<IReadOnlyList<VectorSearchHit>> SearchExact(
        string databaseName,
        string collectionName,
        float[] query,
        int k,
        VectorPayloadFilter filter = null,
        string strategy = "prefilter");
    /// <summary>Approximate-nearest-neighbor search using HNSW/IVF index structures.</summary>
    Result<IReadOnlyList<VectorSearchHit>> SearchAnn(
        string databaseName,
        string collectionName,
        float[] query,
        int k,
        VectorPayloadFilter filter = null);
    /// <summary>Sparse vector search using learned or inverted-index representations.</summary>
    Result<IReadOnlyList<VectorSearchHit>> SearchSparse(
        string databaseName,
        string collectionName,
        VectorSparseVector query,
        int k,
        VectorPayloadFilter filter = null);
    /// <summary>Reclaims space from deleted points in the vector engine's storage layer.</summary>
    Result Vacuum(string databaseName);
}
