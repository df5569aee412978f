/*
 * Renders a table's columns as a small YAML-like text for the database designer, from either
 * stored column metadata or unsaved draft grid rows. FormatDraft turns draft rows into the same
 * metadata shape, numbering them by position, and then calls FormatTable, so both paths share one
 * layout. FormatTable maps wire type names to canonical ones through LorrovexTypesCatalog and uses
 * FormatFlags to reduce the flag string to one word. Empty input yields a comment-only placeholder
 * instead of YAML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lorrovex.Nexus.Abstractions
{
    /// <summary>
    /// Lorrovex Native YAML projection for database designer (display / edit), NOT the wire JSON DTO.
    /// </summary>
    public static class LorrovexNativeSchemaText
    {
        /// <summary>
        /// Format existing table schema as Lorrovex Native YAML text.
        /// </summary>
        public static string FormatTable(
            string schemaName,
            string logicalTypeName,
            IEnumerable<RelationalColumnMetadata> columns)
        {
            // Columns are sorted by Ordinal, so output order follows stored column position rather
            // than enumeration order; with no columns only the placeholder comment is returned.
            var ordered = columns.OrderBy(column => column.Ordinal).ToArray();
            if (ordered.Length == 0)
            {
                return "# add columns";
            }

            var builder = new StringBuilder();
            builder.Append("logicalType: ").Append(logicalTypeName.Trim());

            var schema = schemaName.Trim();
            // The schema line is written only for a non-blank schema other than public in any
            // casing, so "Public" and "" both omit it.
            if (schema.Length > 0 && !schema.Equals("public", StringComparison.OrdinalIgnoreCase))
            {
                builder.Append('\n').Append("schema: ").Append(schema);
            }

            builder.Append("\ncolumns:");

            foreach (var column in ordered)
            {
                builder.Append('\n');
                // A column's name, type and optional flags all go on one line, e.g. "  - name: id
                // type: int32  flags: primaryKey"; a wire type such as Utf8String shows as string.
                builder.Append("  - name: ").Append(column.Name);
                builder.Append("  type: ").Append(LorrovexTypesCatalog.ToCanonicalFromWireOrCanonical(column.WireType));

                var flags = FormatFlags(column.Flags);
                if (flags is not null)
                {
                    builder.Append("  flags: ").Append(flags);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Format draft grid state as Lorrovex Native YAML text.
        /// </summary>
        public static string FormatDraft(
            string schemaName,
            string logicalTypeName,
            IEnumerable<RelationalDdlColumnDefinition> columns)
        {
            if (string.IsNullOrWhiteSpace(logicalTypeName))
            {
                return "# add table name and columns";
            }

            var filtered = columns.Where(column => !string.IsNullOrWhiteSpace(column.Name)).ToArray();
            if (filtered.Length == 0)
            {
                return "# add table name and columns";
            }

            // Blank-named rows were dropped above, so ordinals are positions among the remaining
            // rows; primary key takes precedence over Nullable when the flag string is built.
            var metadata = filtered.Select(
                (column, ordinal) => new RelationalColumnMetadata(
                    column.Name.Trim(),
                    column.Type.Trim(),
                    column.IsPrimaryKey ? "PrimaryKey" : column.Nullable ? "Nullable" : "None",
                    (ushort)ordinal));

            return FormatTable(schemaName, logicalTypeName.Trim(), metadata);
        }

        private static string? FormatFlags(string flags)
        {
            // PrimaryKey wins even when Nullable is also present; Nullable alone prints no flags,
            // and anything else, including "None", prints notNull.
            if (flags.Contains("PrimaryKey", StringComparison.OrdinalIgnoreCase))
            {
                return "primaryKey";
            }

            if (flags.Contains("Nullable", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return "notNull";
        }
    }
}
