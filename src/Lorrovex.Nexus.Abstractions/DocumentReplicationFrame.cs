namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// One replication stream record (single <c>wal.redo.commit|…</c> line or one load-from-start frame).
/// </summary>
public sealed record DocumentReplicationFrame(ulong Sequence, bool IsBinaryMjbl, ReadOnlyMemory<byte> RawLineUtf8);
