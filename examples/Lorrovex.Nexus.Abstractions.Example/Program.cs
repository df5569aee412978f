/*
 * Runs four unrelated library calls in sequence and writes each outcome to the console. Three of
 * them return a result that is read through IsSuccess, which fills the value out variable or the
 * error out variable, and the code branches on that.
 */
using Lorrovex.Nexus.Abstractions;

// Parse a connection URI.
var uri = NexusConnectionUri.TryParse("nexus+relational://localhost:50051/ledger?replica=r1");
if (uri.IsSuccess(out var parsed, out var uriError))
{
    Console.WriteLine($"uri: {parsed.Scheme} host={parsed.Host} port={parsed.Port} database={parsed.Database} replica={parsed.ReadReplica}");
}
else
{
    // The null-forgiving operator is used because the error is read only on the branch where
    // IsSuccess returned false.
    Console.WriteLine($"uri refused: {uriError!.Code} {uriError.Message}");
}

// Validate column types.
foreach (var type in new[] { "boolean", "Guid", "varchar" })
{
    // Each name is validated on its own, so one refusal does not stop the loop.
    var validated = LorrovexTypesCatalog.ValidateColumnType(type);
    Console.WriteLine(validated.IsSuccess(out var canonical, out var typeError)
        ? $"type {type}: ok as {canonical}"
        : $"type {type}: {typeError!.Message}");
}

// Print a table as Lorrovex Native text.
Console.WriteLine(LorrovexNativeSchemaText.FormatTable(
    "sales",
    "Invoice",
    [
        new RelationalColumnMetadata("Id", "Guid", "PrimaryKey", 0),
        new RelationalColumnMetadata("Paid", "Boolean", "None", 1),
        new RelationalColumnMetadata("Note", "Utf8String", "Nullable", 2),
    ]));

// Map logger properties to an app event.
var mapped = NexusAppEventPropertyMapper.TryMap(
    "warn",
    "invoice paid twice",
    new Dictionary<string, object?>
    {
        ["client"] = "acme",
        ["product"] = "billing",
        ["module"] = "invoices",
        ["class"] = "Invoice Service",
        ["host"] = "web-1",
    });
// On success the draft is printed through its string conversion; on failure only the error code is
// printed, not the message.
Console.WriteLine(mapped.IsSuccess(out var draft, out var mapError)
    ? $"app event: {draft}"
    : $"app event dropped: {mapError!.Code}");
