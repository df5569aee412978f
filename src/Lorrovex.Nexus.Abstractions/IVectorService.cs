/*
 * Declares the asynchronous contract for a vector store organized into named collections. Creating
 * or opening a collection returns its id, name, dimensions and dtype. Points are then addressed by
 * collection name plus a ulong point id and can be upserted, streamed in, deleted, read, counted,
 * searched with a query vector, and compacted. Every call returns a Task of a Result whose error
 * type is NexusError.
 */
using Lorrovex.Nexus.Domain.MVP;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Lorrovex.Nexus.Abstractions;

public interface IVectorService
{
    Task<Result<VectorCollectionInfo, NexusError>> CreateCollectionAsync(VectorCollectionOptions options, CancellationToken cancellationToken = default);

    Task<Result<VectorCollectionInfo, NexusError>> OpenCollectionAsync(string collectionName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Sparse and requestId default to null. The returned mutation result echoes the collection and
    /// point ids along with the kind and a WAL sequence number.
    /// </summary>
    Task<Result<VectorMutationResult, NexusError>> PutAsync(
        string collectionName,
        ulong pointId,
        float[] dense,
        VectorPayloadDocument payload,
        VectorSparseVector? sparse = null,
        string? requestId = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Instead of one result, this returns a ChannelReader of progress records. This overload takes
    /// a whole snapshot; the next one takes the same fields as PutAsync.
    /// </summary>
    Task<Result<ChannelReader<VectorMutationProgress>, NexusError>> PutStreamAsync(
        string collectionName,
        VectorPointSnapshot point,
        CancellationToken cancellationToken = default);

    Task<Result<ChannelReader<VectorMutationProgress>, NexusError>> PutStreamAsync(
        string collectionName,
        ulong pointId,
        float[] dense,
        VectorPayloadDocument payload,
        VectorSparseVector? sparse = null,
        string? requestId = null,
        CancellationToken cancellationToken = default);

    Task<Result<VectorMutationResult, NexusError>> DeleteAsync(
        string collectionName,
        ulong pointId,
        string? requestId = null,
        CancellationToken cancellationToken = default);

    Task<Result<VectorPointSnapshot, NexusError>> GetAsync(string collectionName, ulong pointId, CancellationToken cancellationToken = default);

    Task<Result<long, NexusError>> CountAsync(string collectionName, CancellationToken cancellationToken = default);

    /// <summary>
    /// efSearch defaults to 0 when the caller omits it.
    /// </summary>
    Task<Result<IReadOnlyList<VectorSearchHit>, NexusError>> SearchAsync(
        string collectionName,
        float[] query,
        int k,
        ushort efSearch = 0,
        CancellationToken cancellationToken = default);

    Task<Result<long, NexusError>> CompactAsync(string collectionName, CancellationToken cancellationToken = default);
}

public sealed record VectorCollectionOptions(string Name, int Dimensions, string Dtype);

public sealed record VectorCollectionInfo(uint CollectionId, string Name, int Dimensions, string Dtype);

/// <summary>
/// Result is nullable, so a progress record may carry only a stage name.
/// </summary>
public sealed record VectorMutationProgress(string Stage, VectorMutationResult? Result);

public sealed record VectorMutationResult(
    uint CollectionId,
    ulong PointId,
    VectorMutationKind Kind,
    ulong WalSeqNo);

/// <summary>
/// The values are pinned explicitly to 0 and 1.
/// </summary>
public enum VectorMutationKind
{
    Upsert = 0,
    Delete = 1,
}
