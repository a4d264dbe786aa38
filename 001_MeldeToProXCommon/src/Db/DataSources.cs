namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// Logical names of the data sources a query reads or writes. A storage may map them all to
	/// one database, as SqlDataStorage does.
	/// </summary>
	public sealed class DataSources
	{
		private DataSources() {}

		public const string Configuration = "Configuration";
		public const string Live = "Live";
		public const string Local = "Local";
		public const string Profile = "Profile";
		public const string Historical = "Historical";
	}
}
