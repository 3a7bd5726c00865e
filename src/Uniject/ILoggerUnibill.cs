/*
 * Logging contract with a settable prefix, a plain Log, and Log, LogWarning and LogError overloads
 * that take params format arguments.
 */
namespace Uniject
{
	public interface ILoggerUnibill
	{
		string prefix { get; set; }

		void Log(string message);

		void Log(string message, params object[] formatArgs);

		void LogWarning(string message, params object[] formatArgs);

		void LogError(string message, params object[] formatArgs);
	}
}
