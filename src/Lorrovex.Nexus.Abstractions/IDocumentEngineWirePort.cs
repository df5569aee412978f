using Robotico.Result;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Contract for document-engine wire calls, DLL-agnostic (pinned bytes or in-process). Governed; no raw FFI past this surface.
/// </summary>
public interface IDocumentEngineWirePort
{
    /// <summary>Gets a value indicating whether the underlying engine process has been started and the wire is ready.</summary>
    bool IsStarted => false;
    /// <summary>Gets the reported engine version string, or "not-started" when the wire is not yet initialised.</summary>
    string WireEngineVersion => "not-started";
    /// <summary>Insert or update a UTF-8 JSON string body by document id.</summary>
    Result UpsertDocument(string databaseName, string collectionName, string documentId, string jsonBody);
    /// <summary>Read the stored UTF-8 JSON as a managed string.</summary>
    Result<string> GetDocumentJson(string databaseName, string collectionName, string documentId);
    /// <summary>Read the stored contiguous UTF-8 payload without allocating a managed <see cref="string"/> (agent / fast paths).</summary>
    Result<ReadOnlyMemory<byte>?> GetDocumentUtf8(string databaseName, string collectionName, string documentId);
    /// <summary>When the collection registered a secondary index for the same JSON property as the filter, returns how many documents match the filter’s scalar equality.</summary>
    Result<int> CountBySecondaryIndex(string databaseName, string collectionName, string indexFieldName, string equalToJsonString);
    /// <summary>When the collection registered a secondary index for the same JSON property as the filter, returns document ids in increasing storage-slot order (bounded by the engine; see <c>nexus_ffi_document_find_ids_by_secondary_index_eq_scalar</c>).</summary>
    Result<IReadOnlyList<string>> FindDocumentIdsBySecondaryIndexEquality(string databaseName, string collectionName, string indexFieldName, string equalToJsonString);
    /// <summary>Returns registered collections for a document database with approximate per-collection counts and schema summaries; may invoke JSON shape bridge calls for inferred collections (counts default to <c>-1</c> when the bridge disagrees).</summary>
    Result<DocumentDatabaseCollectionsSnapshot> GetDatabaseCollections(string databaseName);
    /// <summary>Returns one paginated page of materialised documents from a collection, optionally filtered by a component-id prefix.</summary>
    Result<DocumentCollectionDocumentsSnapshot> GetCollectionDocuments(string databaseName, string collectionName, int skip, int limit, string filter);

    /// <summary>Returns one paginated page using the document engine's native collection predicate when no secondary index is registered, otherwise delegates through index equality.</summary>
    Result<DocumentCollectionDocumentsSnapshot> QueryCollectionDocuments(string databaseName, string collectionName, int skip, int limit, string filter, string indexFieldName, string indexValue);

    /// <summary>High-throughput half-open <c>[fromInclusive, toExclusive)</c> timestamp query scoped to one channel. Requires a compound secondary index rooted at <paramref name="equalityFieldName"/> (resolved from the collection schema) and the range predicate on <paramref name="orderByInt64FieldName"/> (resolved from the collection schema). Both names are required — there are no built-in defaults, so 2.7M-row channel/ts scans go through the engine's sorted index without any per-call index setup.</summary>
    Result<DocumentCollectionDocumentsSnapshot> QueryCollectionDocumentsByChannelTimeRange(string databaseName, string collectionName, string channel, string equalityFieldName, string orderByInt64FieldName, long fromTimestampMsInclusive, long toTimestampMsExclusive, int limit);

    /// <summary>Erase a document by id.</summary>
    Result DeleteDocument(string databaseName, string collectionName, string documentId);
    /// <summary>Erase every document whose secondary-indexed property matches the given JSON literal; returns the deleted count.</summary>
    Result<int> DeleteDocumentsBySecondaryIndexEquality(string databaseName, string collectionName, string indexFieldName, string equalToJsonString);
    /// <summary>Register a secondary JSON index on one property path in an existing collection.</summary>
    Result RegisterSecondaryIndex(string databaseName, string collectionName, string fieldName);
    /// <summary>Create a document collection step if it does not exist, seeding null indexes for <paramref name="initialIndexFields"/> so future index registrations have something to back-fill; if still absent and <paramref name="sampleJsonBody"/> is non-empty, upserts that body at <paramref name="sampleDocumentId"/> once so the collection appears in the database snapshot.</summary>
    Result EnsureCollection(string databaseName, string collectionName, IReadOnlyList<string> initialIndexFields, string sampleDocumentId, string sampleJsonBody);
}
