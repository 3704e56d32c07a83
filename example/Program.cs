/*
 * Builds an error Result from a message and detail text, then shows it in a dialog.
 */
using System;
using Return;

namespace Example
{
	public class Program
	{
		/// <summary>
		/// Runs the main thread as a single-threaded apartment, which Windows UI dialogs need.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Result result = new Result(RESULT.ERROR, "The order could not be saved.", "The database did not answer within 30 seconds.");
			result.ShowDialog(true);
		}
	}
}
