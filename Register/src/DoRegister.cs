/*
 * Entry point that only constructs a PrintTreeView with true, then returns.
 */
using System;
using BrariRen.PrintAdapters;

namespace Register {
	class DoRegister {
		/// <summary>
		/// Runs the main thread in a single-threaded COM apartment.
		/// </summary>
		[STAThread]
		static void Main(string[] args) {
			new PrintTreeView(true);
		}
	}
}
