// Stand-in for Microsoft.ApplicationBlocks.ExceptionManagement (the Exception Management Application Block),
// which no package registry serves. The real block writes to the event log; this one writes the exception's
// full text to standard error.
using System;

namespace Microsoft.ApplicationBlocks.ExceptionManagement
{
	public static class ExceptionManager
	{
		public static void Publish(Exception exception)
		{
			Console.Error.WriteLine(exception.ToString());
		}
	}
}
