/*
 * Defines the records exchanged with the vector service: search hits, stored point snapshots,
 * sparse term vectors, upsert items and a payload filter tree. Filters serialize through
 * System.Text.Json polymorphism keyed by a "kind" property. Leaf filters compare a field with one
 * or several typed values, while And, Or and Not nest other filters.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Lorrovex.Nexus.Abstractions;

public sealed record VectorSearchHit(ulong PointId, float Score);

/// <summary>
/// Unlike the PutAsync parameter, Sparse is not nullable here.
/// </summary>
public sealed record VectorPointSnapshot(
    ulong PointId,
    uint CollectionId,
    float[] Dense,
    VectorPayloadDocument Payload,
    VectorSparseVector Sparse);

public sealed record VectorSparseTerm(string Term, float Weight);

public sealed record VectorSparseVector(IReadOnlyList<VectorSparseTerm> Terms);

public sealed record VectorUpsertItem(
    ulong PointId,
    float[] Dense,
    VectorPayloadDocument? Payload,
    VectorSparseVector? Sparse);

/// <summary>
/// Since the base is abstract, the JSON needs a kind of eq, in, and, or, or not to pick a concrete
/// type.
/// </summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "kind")]
[JsonDerivedType(typeof(VectorPayloadEqFilter), "eq")]
[JsonDerivedType(typeof(VectorPayloadInFilter), "in")]
[JsonDerivedType(typeof(VectorPayloadAndFilter), "and")]
[JsonDerivedType(typeof(VectorPayloadOrFilter), "or")]
[JsonDerivedType(typeof(VectorPayloadNotFilter), "not")]
public abstract record VectorPayloadFilter;

/// <summary>
/// Holds a Kind string plus one slot each for a string, 64-bit integer, double and bool. Nothing in
/// the record ties Kind to which slot is set.
/// </summary>
public readonly record struct VectorPayloadValue(
    string Kind,
    string? Utf8String,
    long I64,
    double F64,
    bool Boolean);

public sealed record VectorPayloadEqFilter(string Field, VectorPayloadValue Value) : VectorPayloadFilter;

public sealed record VectorPayloadInFilter(string Field, IReadOnlyList<VectorPayloadValue> Values) : VectorPayloadFilter;

public sealed record VectorPayloadAndFilter(IReadOnlyList<VectorPayloadFilter> Children) : VectorPayloadFilter;

public sealed record VectorPayloadOrFilter(IReadOnlyList<VectorPayloadFilter> Children) : VectorPayloadFilter;

public sealed record VectorPayloadNotFilter(VectorPayloadFilter Child) : VectorPayloadFilter;
