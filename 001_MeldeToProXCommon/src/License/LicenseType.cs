/*
 * Lists license kinds numbered 0 to 8, with Unknown as -1. Servers and workstations each have
 * monitoring, management, and both combined.
 */
namespace MeldeTo.ProX.Common.License
{    
    public enum LicenseType
    {
        Unknown = -1,                
        NetworkDevice  = 0,
        ServerMonitoringAndManagement  = 1,
        ServerMonitoring = 2,
        ServerManagement = 3,        
        WorkstationMonitoringAndManagement = 4,
        WorkstationMonitoring       = 5,
        WorkstationManagement		= 6,
        CustomerUser = 7,
		Standalone = 8
    }
}
