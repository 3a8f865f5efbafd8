// Stand-in for CommonLib, the maker's common library: only the members MethodicDescriptionLib uses.
using System;

namespace CommonLib
{
	public class UnknownException : Exception
	{
		public UnknownException(string message, Exception inner) : base(message, inner) { }
	}
}
