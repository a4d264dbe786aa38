/*
 * Plain data record for a client ID, computer, subsystem type and name, and a custom flag; the
 * constructor copies each argument into its matching public field, unchanged.
 */
namespace MeldeTo.ProX.ProXiViewer {
	public class TrendGraphRecord {

		public string ClientID;
		public string Computer;

		public string SubsystemType;
		public string SubsystemName;

		public bool IsCustom;

		public TrendGraphRecord(string clientID, string computer, string subsystemType, string subsystemName, bool isCustom)
		{
			ClientID = clientID;
			Computer = computer;
			SubsystemType = subsystemType;
			SubsystemName = subsystemName;
			IsCustom = isCustom;
		}

	}
}
