namespace BrariRen.PrintAdapters
{
	/// <summary>
	/// Summary description for ColumnIndexNumbering.
	/// </summary>
	public enum ColumnIndexNumbering
	{
		/// <summary>
		/// Selects whether column indices count from the left or the right edge.
		/// </summary>
		FromLeft,
		FromRight
	}
}
