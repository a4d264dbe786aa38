/*
 * Agent update states, numbered 0, 1 and 2 in declaration order.
 */
namespace MeldeTo.ProX.Common.Data
{
    public enum AgentUpdateStatus
    {
        Updated,
        UpdateAvailable,
        UpdatePending,
    }
}
