using Robotico.Result;
using Robotico.Result.Errors;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Single-URI connection model per ADR-084.
/// Form: <c>nexus+relational://host:port/logical-db?replica=</c>.
/// </summary>
public static class NexusConnectionUri
{
    public static Result<Parsed> TryParse(string? connectionUri)
    {
        if (string.IsNullOrWhiteSpace(connectionUri))
        {
            return NexusResult.Fail<Parsed>("NXS_URI_INVALID: connection URI is required", "NXS_URI");
        }

        if (!Uri.TryCreate(connectionUri, UriKind.Absolute, out var uri))
        {
            return NexusResult.Fail<Parsed>($"NXS_URI_INVALID: malformed URI '{connectionUri}'", "NXS_URI");
        }

        var scheme = uri.Scheme;
        // Uri lowercases the scheme, so an upper-case scheme still matches these lowercase
        // constants.
        var supported = scheme is Schemes.Relational
            or Schemes.Document
            or Schemes.Graph
            or Schemes.Time
            or Schemes.Vector
            or Schemes.Sql;
        if (!supported)
        {
            return NexusResult.Fail<Parsed>($"NXS_URI_INVALID: unsupported scheme '{scheme}'", "NXS_URI");
        }

        // ADR-098: no "default port" per engine. Callers must declare a full URI with an explicit port.
        if (uri.IsDefaultPort || uri.Port == 0)
        {
            return NexusResult.Fail<Parsed>(
                "NXS_URI_INVALID: connection URI must include an explicit port (e.g. nexus+document://host:50051/logical-db)",
                "NXS_URI");
        }

        var host = uri.Host;
        if (string.IsNullOrWhiteSpace(host))
        {
            return NexusResult.Fail<Parsed>("NXS_URI_INVALID: connection URI host is required", "NXS_URI");
        }

        // Only leading slashes are trimmed, so a path of /a/b gives the database "a/b"; an empty
        // path or a bare slash means no database.
        string? database = uri.AbsolutePath switch
        {
            "" or "/" => null,
            var path => path.TrimStart('/')
        };

        var query = uri.GetComponents(UriComponents.Query, UriFormat.UriEscaped);
        string? readReplica = query == "" ? null : ParseQueryValue(query, "replica");

        return Result.Success(new Parsed(scheme, host, uri.Port, database, readReplica));
    }

    /// <summary>
    /// Splits the query on '&amp;' and compares the trimmed text before each part's first '=' with
    /// the key, case-insensitively; the first match wins. The matched value is unescaped and
    /// trimmed. A missing '=' or a blank value gives null, as does no match at all.
    /// </summary>
    private static string? ParseQueryValue(string query, string key)
    {
        foreach (var part in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            var eq = part.IndexOf('=', StringComparison.Ordinal);
            var k = (eq < 0 ? part : part[..eq]).Trim();
            if (!string.Equals(k, key, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var v = eq < 0 ? string.Empty : part[(eq + 1)..];
            var decoded = Uri.UnescapeDataString(v).Trim();
            return string.IsNullOrWhiteSpace(decoded) ? null : decoded;
        }

        return null;
    }

    public sealed record Parsed(
        string Scheme,
        string Host,
        int Port,
        string? Database,
        string? ReadReplica);

    public static class Schemes
    {
        public const string Relational = "nexus+relational";
        public const string Document = "nexus+document";
        public const string Graph = "nexus+graph";
        public const string Time = "nexus+time";
        public const string Vector = "nexus+vector";
        public const string Sql = "nexus+sql";
    }
}
