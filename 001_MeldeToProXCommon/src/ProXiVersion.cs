namespace MeldeTo.ProX.Common
{
	/// <summary>
	/// Version of this build, sent to the server at login, and the parts it includes.
	/// </summary>
	public sealed class ProXiVersion
	{
		private ProXiVersion() {}

		public static readonly int MAJOR_VERSION = 6;
		public static readonly int MINOR_VERSION = 1;
		public static readonly int BUILD = 0;
		public static readonly string VERSION = MAJOR_VERSION + "." + MINOR_VERSION + "." + BUILD;

		/// <summary>Application monitoring (extensions, application flows) is part of this build.</summary>
		public static readonly bool INCL_APPMON = true;
		/// <summary>The network console is part of this build.</summary>
		public static readonly bool INCL_LMI = true;

		/// <summary>Sender of mail when the system parameters name none.</summary>
		public static readonly string DefaultFromAddress = "noreply@localhost";
		/// <summary>Whether notification rules must send from DefaultFromAddress.</summary>
		public static readonly bool FORCE_FROM_ADDRESS = false;
	}
}
