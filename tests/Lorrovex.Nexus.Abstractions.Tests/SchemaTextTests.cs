/*
 * Covers LorrovexTypesCatalog's validation of column types and its mapping between canonical type
 * names and wire type names. It also covers LorrovexNativeSchemaText's plain-text rendering of
 * existing tables and of DDL drafts, and the JSON shape produced by RelationalColumnJson.Map.
 * Refused names carry NXS_VALIDATION with a message saying why.
 */
using System.Text.Json;

namespace Lorrovex.Nexus.Abstractions.Tests;

public class SchemaTextTests
{
    [Theory]
    [InlineData("int32", "int32")]
    [InlineData("boolean", "boolean")]
    [InlineData(" GUID ", "guid")]
    public void Canonical_names_pass_lowercased(string raw, string expected)
    {
        // Canonical names are trimmed and lower-cased, so " GUID " passes as "guid".
        Assert.Equal(expected, ResultAssert.Ok(LorrovexTypesCatalog.ValidateColumnType(raw)));
    }

    /// <summary>
    /// Each refusal names its cause. "half" points to the operator catalog, and "bool" and "TEXT"
    /// are named as SQL types. The exact wire names "Boolean" and "Utf8String" are named as wire
    /// enum names, even though lower-case "boolean" passes. Blank text is refused as required.
    /// </summary>
    [Theory]
    [InlineData("half", "operator catalog")]
    [InlineData("bool", "SQL type")]
    [InlineData("TEXT", "SQL type")]
    [InlineData("Boolean", "wire enum name")]
    [InlineData("Utf8String", "wire enum name")]
    [InlineData("money", "unknown type")]
    [InlineData(" ", "required")]
    public void Other_types_are_refused_with_NXS_VALIDATION(string raw, string reason)
    {
        var error = ResultAssert.Failed(LorrovexTypesCatalog.ValidateColumnType(raw), "NXS_VALIDATION");

        Assert.Contains(reason, error.Message);
    }

    [Fact]
    public void Wire_and_canonical_names_map_both_ways()
    {
        Assert.Equal("Utf8String", LorrovexTypesCatalog.ToWireTypeName(" String "));
        Assert.Equal("string", LorrovexTypesCatalog.ToCanonicalFromWireOrCanonical("Utf8String"));
        Assert.Equal("datetimeoffset", LorrovexTypesCatalog.ToCanonicalFromWireOrCanonical("DateTimeOffset"));
        Assert.Equal("guid", LorrovexTypesCatalog.ToCanonicalFromWireOrCanonical(" GUID "));
        // Every canonical type survives a trip to its wire name and back.
        Assert.All(
            LorrovexTypesCatalog.V10CanonicalTypes,
            name => Assert.Equal(name, LorrovexTypesCatalog.ToCanonicalFromWireOrCanonical(LorrovexTypesCatalog.ToWireTypeName(name))));
    }

    [Fact]
    public void Table_prints_columns_in_ordinal_order()
    {
        // The columns are given out of ordinal order, and the text prints them sorted by ordinal.
        // PrimaryKey prints as primaryKey, Nullable prints no flag, and None prints notNull.
        RelationalColumnMetadata[] columns =
        [
            new("Total", "Decimal", "None", 2),
            new("Id", "Guid", "PrimaryKey", 0),
            new("Note", "Utf8String", "Nullable", 1),
        ];

        var text = LorrovexNativeSchemaText.FormatTable(" sales ", " Invoice ", columns);

        Assert.Equal(
            "logicalType: Invoice\nschema: sales\ncolumns:\n"
            + "  - name: Id  type: guid  flags: primaryKey\n"
            + "  - name: Note  type: string\n"
            + "  - name: Total  type: decimal  flags: notNull",
            text);
        // Schema "PUBLIC" is left out of the header, while another schema such as " sales " is
        // printed trimmed.
        Assert.StartsWith("logicalType: Invoice\ncolumns:", LorrovexNativeSchemaText.FormatTable("PUBLIC", "Invoice", columns));
    }

    [Fact]
    public void Draft_prints_named_columns_and_placeholders()
    {
        // The blank-named column is skipped, and drafts keep their given order. A non-nullable,
        // non-key column prints notNull, and the default "0" does not appear in the text.
        RelationalDdlColumnDefinition[] columns =
        [
            new(" ", "int32", false, "", false),
            new(" Id ", "guid", false, "", true),
            new("Note", "string", true, "", false),
            new("Count", "int32", false, "0", false),
        ];

        Assert.Equal(
            "logicalType: Invoice\ncolumns:\n"
            + "  - name: Id  type: guid  flags: primaryKey\n"
            + "  - name: Note  type: string\n"
            + "  - name: Count  type: int32  flags: notNull",
            LorrovexNativeSchemaText.FormatDraft("public", " Invoice ", columns));
        // A blank table name gives the placeholder "# add table name and columns", and so does a
        // lone column with a blank name. A table with no columns gives "# add columns".
        Assert.Equal("# add table name and columns", LorrovexNativeSchemaText.FormatDraft("public", " ", columns));
        Assert.Equal("# add table name and columns", LorrovexNativeSchemaText.FormatDraft("public", "Invoice", columns[..1]));
        Assert.Equal("# add columns", LorrovexNativeSchemaText.FormatTable("public", "Invoice", []));
    }

    [Fact]
    public void Column_json_resolves_the_canonical_type()
    {
        // CanonicalType is derived from the wire type, so "Utf8String" becomes "string". The other
        // fields pass through unchanged.
        var json = JsonSerializer.Serialize(RelationalColumnJson.Map(new RelationalColumnMetadata("Note", "Utf8String", "Nullable", 1)));

        Assert.Equal("""{"Name":"Note","CanonicalType":"string","WireType":"Utf8String","Flags":"Nullable","Ordinal":1}""", json);
    }
}
