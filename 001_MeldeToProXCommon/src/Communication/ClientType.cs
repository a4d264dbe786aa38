/*
 * Kinds of client, each valued by the integer code of one character, so Agent is 67 and None is 0.
 */
namespace MeldeTo.ProX.Common.Communication
{
	public enum ClientType
	{
        None = 0,
		Agent = 'C',
		NetServer = 'N',
		Scheduler = 'S',
		Publish = 's',
		UserGUI = 'G',
		UserLDAP = 'D',
        AgentUpdater = 'u',
        GatewayUpdater = 'U',
        UpdateServer = 'W'
	}
}
