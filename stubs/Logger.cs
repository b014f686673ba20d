// Stand-in for the maker's Sellerix.Logger library, which can't be had: only the members that
// Sellerix.ByteParser calls.
using System;

namespace Sellerix.Logger {
    public enum LogLevel {
        Error,
    }

    /// <summary>
    /// What a caller hands to Sellerix.ByteParser.InternalLog.Init to receive the library's messages.
    /// </summary>
    public interface ILog {
        void Write(LogLevel level, string message);
    }

    /// <summary>
    /// A library's own log: formats each message and hands it to the ILog given to Init, if any.
    /// </summary>
    public class InternalLog {
        private ILog _log;

        public void Init(ILog log) {
            _log = log;
        }

        public void ByLevel(LogLevel level, string format, params object[] args) {
            _log?.Write(level, string.Format(format, args));
        }
    }

    public static class Log {
        public static void e(string message) {
            Console.Error.WriteLine(message);
        }
    }
}
