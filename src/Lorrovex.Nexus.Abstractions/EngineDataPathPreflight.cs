/*
 * Checks run before a durable store opens: one confirms the data directory exists and accepts a
 * write, the other confirms an existing primary file can be opened and is not empty. Both turn IO
 * and permission exceptions into a failed Result with the NXS_FSCK code rather than throwing.
 */
using Robotico.Result;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// File-system preflight for durable stores.
/// </summary>
public static class EngineDataPathPreflight
{
    /// <summary>Returns an error when <paramref name="dataPath"/> cannot be created or written.</summary>
    public static Result ValidateWritableDirectory(string dataPath)
    {
        try
        {
            Directory.CreateDirectory(dataPath);
            // Writing and deleting a real file proves write access, which creating the directory
            // alone does not.
            var probe = Path.Combine(dataPath, ".nexus-write-probe");
            File.WriteAllText(probe, "ok");
            File.Delete(probe);
            return Result.Success();
        }
        catch (IOException ex)
        {
            return NexusResult.Fail("NXS_FSCK_FAILED: data path not writable: " + ex.Message, "NXS_FSCK");
        }
        catch (UnauthorizedAccessException ex)
        {
            return NexusResult.Fail("NXS_FSCK_FAILED: data path not writable: " + ex.Message, "NXS_FSCK");
        }
    }

    /// <summary>Returns an error when the primary store file exists but cannot be opened for read.</summary>
    public static Result ValidateExistingPrimaryReadable(string primaryFilePath)
    {
        if (!File.Exists(primaryFilePath))
        {
            // A missing primary file passes, so a fresh data path needs no store yet.
            return Result.Success();
        }

        try
        {
            using var fs = File.OpenRead(primaryFilePath);
            // A zero-length file is treated as a failure, not as an empty store.
            if (fs.Length == 0)
            {
                return NexusResult.Fail("NXS_FSCK_FAILED: primary store file is empty", "NXS_FSCK");
            }

            return Result.Success();
        }
        catch (IOException ex)
        {
            return NexusResult.Fail("NXS_FSCK_FAILED: cannot read primary store: " + ex.Message, "NXS_FSCK");
        }
        catch (UnauthorizedAccessException ex)
        {
            return NexusResult.Fail("NXS_FSCK_FAILED: cannot read primary store: " + ex.Message, "NXS_FSCK");
        }
    }
}
