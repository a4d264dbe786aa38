using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// AgentUpdateData contains the data needed to run Agent Update.
	/// </summary>
	[Serializable]
	public sealed class AgentUpdateData
	{
		/// <summary>
		/// Fields are assigned only in the constructor and exposed through getters alone, so an
		/// instance never changes after it is built.
		/// </summary>
		private string _clientId;
		private string _departmentId;
		private string _computer;
		private string _gatewayId;
		/// <summary>
		/// Status is a snapshot taken at construction; a new instance is needed to report a later
		/// status.
		/// </summary>
		private AgentUpdateStatus _status;

		///	<summary>
		///	The client id of the client to be updated. This is always set.
		///	</summary>
		public string ClientId { get { return _clientId; } }

		///	<summary>
		///	The department id of the client to be updated. This is always set when this is used to track the status of a 
		///	running agent update and will be null if the agent update is specific to a single client.
		///	</summary>
		public string Department { get { return _departmentId; } }

		///	<summary>
		///	The computer name of the client to be updated. This is always used.
		///	</summary>
		public string ComputerName { get { return _computer; } }

		///	<summary>
		///	The id of the gateway from which the update is downloaded. This is always set.
		///	</summary>
		public string GatewayId { get { return _gatewayId; } }

		///	<summary>
		///	The status of that update at the client.
		///	</summary>
		public AgentUpdateStatus Status { get { return _status; } }

		/// <summary>
		/// Constructs the AgentUpdateData.
		/// </summary>
		///	<param name="clientId">The client id of the client to be updated. This is always set.</param>
		///	<param name="department">The department id of the client to be updated. This is used to track the status of a 
		///	running agent update and will be null if the agent update is specific to a single client.</param>
		///	<param name="computer">The computer name of the client to be updated. This is always used.</param>
		///	<param name="gatewayId">The id of the gateway from which the update is downloaded.</param>
		///	<param name="status">The status of that update at the client.</param>
		public AgentUpdateData(string clientId, string department, string computer, string gatewayId, 
			AgentUpdateStatus status)
		{
			// Values are stored as given with no null checks; a null department means an update
			// aimed at one client rather than a tracked department run.
			_clientId = clientId;
			_computer = computer;
			_departmentId = department;
			_gatewayId = gatewayId;
			_status = status;
		}
	}
}
