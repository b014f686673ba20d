/*
 * Holds one shared logger instance for this assembly; Init hands the given ILog to it.
 */
using System.Runtime.CompilerServices;
using Sellerix.Logger;

namespace Sellerix.ByteParser
{
	public static class InternalLog
	{
		public static void Init(ILog logger)
		{
			Log.Init(logger);
		}

		internal static readonly Sellerix.Logger.InternalLog Log = new Sellerix.Logger.InternalLog();
	}
}
