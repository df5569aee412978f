/*
 * Immutable read models that describe a document store's databases, collections, indexes, paged
 * document listings and change-feed events.
 */
namespace Lorrovex.Nexus.Abstractions;

public sealed record DocumentCollectionDocumentMetadata(
    string DocumentId,
    string Preview);

/// <summary>
/// Record equality compares the Documents list by reference, so two snapshots holding equal items
/// in different list instances are not equal.
/// </summary>
public sealed record DocumentCollectionDocumentsSnapshot(
    string DatabaseName,
    string CollectionName,
    long TotalDocumentCount,
    int Skip,
    int Limit,
    IReadOnlyList<DocumentCollectionDocumentMetadata> Documents);

public sealed record DocumentDatabaseCollectionsSnapshot(
    string DatabaseName,
    uint SchemaVersion,
    IReadOnlyList<DocumentCollectionMetadata> Collections);

/// <summary>
/// DocumentCount is an int, while the paged snapshot carries its total as a long.
/// </summary>
public sealed record DocumentCollectionMetadata(
    string CollectionName,
    int DocumentCount,
    IReadOnlyList<DocumentIndexMetadata> Indexes);

public sealed record DocumentIndexMetadata(
    string IndexName,
    string Kind,
    bool IsUnique,
    string FieldName,
    string SortFieldName,
    bool SortDescending);

public sealed record DocumentChangeFeedEvent(
    long Sequence,
    string Operation,
    string DocumentId,
    DateTimeOffset TimestampUtc,
    string Summary);
