/*
 * Wraps the vector service's operations in a single request record, so an actor can receive them
 * as messages and reply with a Result of UnitResult or NexusError.
 */
using System;
using System.Threading;
using Lorrovex.Nexus.Domain.MVP;

namespace Lorrovex.Nexus.Abstractions;

public interface IVectorServiceActor : IActor<VectorServiceRequest, Result<UnitResult, NexusError>>
{
}

/// <summary>
/// Acts as a union: only the fields relevant to Operation matter. Operation defaults to
/// CreateCollection, and Dense and Payload default to non-null empties.
/// </summary>
public sealed record VectorServiceRequest
{
    public VectorServiceOperation Operation { get; init; } = VectorServiceOperation.CreateCollection;
    public VectorCollectionOptions? CreateOptions { get; init; }
    public string? CollectionName { get; init; }
    public ulong PointId { get; init; }
    public float[] Dense { get; init; } = Array.Empty<float>();
    public VectorPayloadDocument Payload { get; init; } = VectorPayloadDocument.Empty;
    public VectorSparseVector? Sparse { get; init; }
    public string? RequestId { get; init; }
    /// <summary>
    /// Cancellation travels inside the message because the actor receives no separate token.
    /// </summary>
    public CancellationToken CancellationToken { get; init; }
}

public enum VectorServiceOperation
{
    CreateCollection,
    OpenCollection,
    Put,
    Delete,
    Get,
    Count,
    Search,
    Compact,
    /// <summary>
    /// Snapshot has no matching method on IVectorService.
    /// </summary>
    Snapshot
}
