using System;

namespace BrightAuthor
{
	/// <summary>
	/// What the signed-in network user may do; tested as flags.
	/// </summary>
	[Flags]
	public enum ALROVIKPermissions
	{
		NoPermissions = 0,
		Setup = 1
	}
}
