/*
 * Holds a read-only map from field names to payload values, plus one shared empty document.
 */
using System.Collections.Generic;

namespace Lorrovex.Nexus.Abstractions;

public sealed record VectorPayloadDocument(
    IReadOnlyDictionary<string, VectorPayloadValue> Fields)
{
    /// <summary>
    /// Created once, so every use of Empty returns the same instance.
    /// </summary>
    public static VectorPayloadDocument Empty { get; } = new(new Dictionary<string, VectorPayloadValue>());
}
