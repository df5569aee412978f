using Robotico.Result;
using Robotico.Result.Errors;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>Typed error helpers for Nexus service implementations.</summary>
public static class NexusResult
{
    /// <summary>Typed failure for a service contract method.</summary>
    public static Result Fail(string message, string code = "NXS")
    {
        return Result.Error(new SimpleError(message, code, ErrorSeverity.Error));
    }

    /// <summary>Typed failure for a service contract method.</summary>
    public static Result<T> Fail<T>(string message, string code = "NXS")
    {
        return Result.Error<T>(new SimpleError(message, code, ErrorSeverity.Error));
    }

    /// <summary>Uniform gRPC/HTTP/MCP boundary failure from an existing error value.</summary>
    public static Result Fail(IError error)
    {
        return Result.Error(error);
    }

    /// <summary>Uniform gRPC/HTTP/MCP boundary failure — projects to wire.result.error.v1.</summary>
    public static Result<T> Fail<T>(IError error)
    {
        return Result.Error<T>(error);
    }
}
