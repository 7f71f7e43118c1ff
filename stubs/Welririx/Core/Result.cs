// Stand-in for the platform's Welririx.Core.Result: the outcome of every call, with a code, a severity and a text.
using System;

namespace Welririx.Core
{
	public class Result
	{
		public const long NoDataFoundCode = 100;

		public Result(long code, ResultSeverity severity, Exception exception)
			: this(null, code, severity, exception == null ? "" : exception.Message)
		{
			this.Exception = exception;
		}
		public Result(long code, ResultSeverity severity, string description)
			: this(null, code, severity, description)
		{
		}
		public Result(long code, ResultSeverity severity, string description, Exception exception)
			: this(null, code, severity, description)
		{
			this.Exception = exception;
		}
		public Result(object source, long code, ResultSeverity severity, string description)
		{
			this.Source = source;
			this.Code = code;
			this.Severity = severity;
			this.Description = description ?? "";
		}

		public object Source { get; private set; }
		public long Code { get; private set; }
		public string Description { get; private set; }
		public Exception Exception { get; private set; }
		public ResultSeverity Severity { get; private set; }

		public bool IsSuccess { get { return this.Severity <= ResultSeverity.Warning; } }
		public bool HasFailed { get { return !this.IsSuccess; } }
		public bool IsNoDataFound { get { return this.Code == NoDataFoundCode; } }

		public static Result Success { get { return new Result(0, ResultSeverity.Success, ""); } }
		public static Result NoDataFound { get { return new Result(NoDataFoundCode, ResultSeverity.Information, "No data found."); } }

		public void Assert()
		{
			if (this.HasFailed)
			{
				throw new InvalidOperationException(this.Description, this.Exception);
			}
		}

		/// <summary>The more severe of the two; a plain success gives way to the other.</summary>
		public static Result operator +(Result a, Result b)
		{
			if (a == null) return b;
			if (b == null) return a;
			if (b.Severity > a.Severity || (b.Severity == a.Severity && a.Code == 0))
			{
				return b;
			}
			return a;
		}

		public override string ToString()
		{
			return this.Severity + " " + this.Code + ": " + this.Description;
		}
	}
}
