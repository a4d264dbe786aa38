namespace MeldeTo.ProX.Common.Communication
{
	/// <summary>
	/// Login reply '^' sending the client to other servers, one "host:port" per kind of client.
	/// </summary>
	public class RedirectData : ILoginResponse
	{
		private string _guiIP;

		/// <summary>"host:port" of the server for user consoles.</summary>
		public string GuiIP
		{
			get { return _guiIP; }
		}

		internal RedirectData(string agentIP, string guiIP, string schedulerIP, string updateIP)
		{
			_guiIP = guiIP;
		}
	}
}
