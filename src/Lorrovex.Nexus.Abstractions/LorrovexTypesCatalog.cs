/*
 * Holds the fixed set of v1.0 column types and converts between their lowercase canonical names
 * and the capitalized wire names used in metadata and DDL. ValidateColumnType screens user input
 * against excluded types, SQL type words and wire names before accepting a canonical name, and
 * reports failures through NexusResult with the NXS_VALIDATION code.
 * ToCanonicalFromWireOrCanonical is a lenient mapping used for display, while ToWireTypeName
 * expects a name that has already been validated. A name added to the ordered array also needs a
 * CanonicalToWireName entry, or ToWireTypeName throws for a type that validation accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Robotico.Result;

namespace Lorrovex.Nexus.Abstractions
{
    /// <summary>
    /// Lorrovex v1.0 engine-supported type catalog. Canonical names are lowercase; wire names are C# type names.
    /// </summary>
    public static class LorrovexTypesCatalog
    {
        /// <summary>
        /// This order is the order exposed through V10CanonicalTypes; the set below is built from
        /// it for ordinal lookups.
        /// </summary>
        private static readonly string[] V10CanonicalTypesOrdered =
        [
            "int32",
            "int64",
            "int16",
            "uint16",
            "uint32",
            "uint64",
            "byte",
            "sbyte",
            "boolean",
            "single",
            "double",
            "decimal",
            "char",
            "string",
            "binary",
            "guid",
            "datetime",
            "datetimeoffset",
            "timespan"
        ];

        private static readonly HashSet<string> V10CanonicalSet = new(V10CanonicalTypesOrdered, StringComparer.Ordinal);

        private static readonly Dictionary<string, string> CanonicalToWireName = new(StringComparer.Ordinal)
        {
            ["int32"] = "Int32",
            ["int64"] = "Int64",
            ["int16"] = "Int16",
            ["uint16"] = "UInt16",
            ["uint32"] = "UInt32",
            ["uint64"] = "UInt64",
            ["byte"] = "Byte",
            ["sbyte"] = "SByte",
            ["boolean"] = "Boolean",
            ["single"] = "Single",
            ["double"] = "Double",
            ["decimal"] = "Decimal",
            ["char"] = "Char",
            ["string"] = "Utf8String",
            ["binary"] = "Binary",
            ["guid"] = "Guid",
            ["datetime"] = "DateTime",
            ["datetimeoffset"] = "DateTimeOffset",
            ["timespan"] = "TimeSpan"
        };

        /// <summary>
        /// Reverse of CanonicalToWireName; ToDictionary throws during static initialization if two
        /// canonical names ever share a wire name.
        /// </summary>
        private static readonly Dictionary<string, string> WireNameToCanonical = CanonicalToWireName.ToDictionary(
            entry => entry.Value,
            entry => entry.Key,
            StringComparer.Ordinal);

        /// <summary>
        /// Matched case-insensitively, so Half or INT128 get this specific rejection message
        /// instead of the generic unknown-type one.
        /// </summary>
        private static readonly HashSet<string> ExcludedOperatorTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "intptr",
            "uintptr",
            "dateonly",
            "timeonly",
            "half",
            "int128",
            "uint128",
            "biginteger",
            "complex"
        };

        /// <summary>
        /// SQL type words, also matched case-insensitively after trimming; multi-word entries such
        /// as double precision match only when spelled with that single space.
        /// </summary>
        private static readonly HashSet<string> SqlTypeTokens = new(StringComparer.OrdinalIgnoreCase)
        {
            "uuid",
            "text",
            "integer",
            "int",
            "bigint",
            "smallint",
            "numeric",
            "real",
            "double precision",
            "bool",
            "timestamptz",
            "timestamp",
            "jsonb",
            "json",
            "bytea",
            "varchar",
            "character varying"
        };

        /// <summary>
        /// All Lorrovex v1.0 canonical type names (lowercase).
        /// </summary>
        public static IReadOnlyList<string> V10CanonicalTypes => V10CanonicalTypesOrdered;

        /// <summary>
        /// Normalizes user or wire vernacular to a Lorrovex v1.0 canonical type (lowercase).
        /// </summary>
        public static Result<string> ValidateColumnType(string raw)
        {
            // Checks run in a fixed order and the first match decides the message: blank, excluded
            // type, SQL word, wire name, then catalog membership.
            if (string.IsNullOrWhiteSpace(raw))
            {
                return NexusResult.Fail<string>("NXS_VALIDATION: column type is required", "NXS_VALIDATION");
            }

            var trimmed = raw.Trim();

            if (ExcludedOperatorTypes.Contains(trimmed))
            {
                return NexusResult.Fail<string>(
                    $"NXS_VALIDATION: type '{trimmed}' is not in the v1.0 operator catalog",
                    "NXS_VALIDATION");
            }

            if (SqlTypeTokens.Contains(trimmed))
            {
                return NexusResult.Fail<string>(
                    $"NXS_VALIDATION: SQL type '{trimmed}' is not accepted — use Lorrovex canonical names (e.g. string, int32, guid)",
                    "NXS_VALIDATION");
            }

            // Wire names match ordinally, so only exact casing such as Int32 or Utf8String is
            // rejected here, with hints int32 and string; INT32 skips this branch and is accepted
            // below as int32.
            if (char.IsUpper(trimmed[0]) && WireNameToCanonical.ContainsKey(trimmed))
            {
                return NexusResult.Fail<string>(
                    $"NXS_VALIDATION: wire enum name '{trimmed}' is internal — use canonical lowercase (e.g. {WireNameToCanonical[trimmed]})",
                    "NXS_VALIDATION");
            }

            var canonical = trimmed.ToLowerInvariant();
            if (!V10CanonicalSet.Contains(canonical))
            {
                // Any remaining name outside the catalog, e.g. float or varchar2, ends here.
                return NexusResult.Fail<string>(
                    $"NXS_VALIDATION: unknown type '{trimmed}' — must be one of the v1.0 catalog types",
                    "NXS_VALIDATION");
            }

            return Result.Success(canonical);
        }

        /// <summary>
        /// Maps wire metadata strings (e.g. <c>Utf8String</c>) or canonical names to lowercase canonical.
        /// </summary>
        public static string ToCanonicalFromWireOrCanonical(string wireOrCanonical)
        {
            var trimmed = wireOrCanonical.Trim();
            // Exact-case wire names map through the reverse table; anything else is only trimmed
            // and lowercased, so an unknown name such as Int128 comes back as int128 without
            // validation.
            if (WireNameToCanonical.TryGetValue(trimmed, out var canonical))
            {
                return canonical;
            }

            return trimmed.ToLowerInvariant();
        }

        /// <summary>
        /// Maps canonical Lorrovex names to wire enum names for DDL.
        /// </summary>
        public static string ToWireTypeName(string canonical)
        {
            var key = canonical.Trim().ToLowerInvariant();
            // The indexer throws KeyNotFoundException for a name outside the catalog, so the
            // argument should be a result of ValidateColumnType.
            return CanonicalToWireName[key];
        }
    }
}
