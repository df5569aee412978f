/*
 * Unwraps results in tests. Ok fails with the error's message when the result failed, and
 * otherwise returns the value. Both Failed overloads require a failure with the given code and
 * return the error for further checks.
 */
using Robotico.Result;
using Robotico.Result.Errors;

namespace Lorrovex.Nexus.Abstractions.Tests;

internal static class ResultAssert
{
    public static T Ok<T>(Result<T> result)
    {
        Assert.True(result.IsSuccess(out var value, out var error), error?.Message);
        return value;
    }

    public static IError Failed<T>(Result<T> result, string code)
    {
        Assert.False(result.IsSuccess(out _, out var error));
        Assert.Equal(code, error!.Code);
        return error;
    }

    public static IError Failed(Result result, string code)
    {
        Assert.False(result.IsSuccess(out var error));
        Assert.Equal(code, error!.Code);
        return error;
    }
}
