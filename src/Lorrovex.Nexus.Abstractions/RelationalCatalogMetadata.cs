namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Projects a <see cref="RelationalColumnMetadata"/> to the wire-JSON shape with PascalCase keys:
/// <c>Name</c>, <c>CanonicalType</c> (resolved through <c>LorrovexTypesCatalog</c>), <c>WireType</c>,
/// <c>Flags</c>, and u16 <c>Ordinal</c>.
/// </summary>
public static class RelationalColumnJson
{
    /// <summary>
    /// The anonymous member names become the JSON keys, so renaming one changes the wire shape.
    /// CanonicalType is not stored on the column; it is derived from WireType on every call.
    /// </summary>
    public static object Map(RelationalColumnMetadata column) =>
        new
        {
            Name = column.Name,
            CanonicalType = LorrovexTypesCatalog.ToCanonicalFromWireOrCanonical(column.WireType),
            WireType = column.WireType,
            Flags = column.Flags,
            Ordinal = column.Ordinal,
        };
}

/// <summary>
/// One column of a relational database schema exposed by <c>ICommandPoster.GetSchemasAsync</c>.
/// Carries the server's wire type name in <see cref="WireType"/>. Server-side state.
/// </summary>
public sealed record RelationalColumnMetadata(
    string Name,
    string WireType,
    string Flags,
    ushort Ordinal);
