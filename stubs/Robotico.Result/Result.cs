// Stand-in for the Robotico.Result package, which no registry here serves: only the members
// that Lorrovex.Nexus.Abstractions calls, written from those calls.
using Robotico.Result.Errors;

namespace Robotico.Result
{
    /// <summary>Outcome of an operation without a value: success, or the error it failed with.</summary>
    public sealed class Result
    {
        private readonly IError? _error;

        private Result(IError? error) => _error = error;

        public static Result Success() => new(null);

        public static Result<T> Success<T>(T value) => new(value, null);

        public static Result Error(IError error) => new(error ?? throw new ArgumentNullException(nameof(error)));

        public static Result<T> Error<T>(IError error) =>
            new(default!, error ?? throw new ArgumentNullException(nameof(error)));

        public bool IsSuccess() => _error is null;

        public bool IsSuccess(out IError? error)
        {
            error = _error;
            return error is null;
        }
    }

    /// <summary>Outcome of an operation with a value: the value, or the error it failed with.</summary>
    public sealed class Result<T>
    {
        private readonly T _value;
        private readonly IError? _error;

        internal Result(T value, IError? error)
        {
            _value = value;
            _error = error;
        }

        public bool IsSuccess() => _error is null;

        public bool IsSuccess(out T value, out IError? error)
        {
            value = _value;
            error = _error;
            return error is null;
        }
    }
}

namespace Robotico.Result.Errors
{
    /// <summary>An error carried by a failed result.</summary>
    public interface IError
    {
        string Message { get; }

        string Code { get; }
    }

    public enum ErrorSeverity
    {
        Error
    }

    /// <summary>An error made of a message, a code and a severity.</summary>
    public sealed record SimpleError(string Message, string Code, ErrorSeverity Severity) : IError;
}
