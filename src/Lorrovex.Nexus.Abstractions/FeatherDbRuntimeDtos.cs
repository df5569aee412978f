using System.Collections.Generic;

namespace Lorrovex.Nexus.Abstractions;

public sealed record VectorPayloadDocument(
    IReadOnlyDictionary<string, VectorPayloadValue> Fields);
