/*
 * Keeps the built-in application flows and manages per-client configuration templates named
 * "__<clientID>_AppFlow_<flowName>". GetCreateClientConfiguration returns the template stored
 * through the connector. If none exists yet, it saves an empty configuration under that name and
 * returns it, so callers get an object they can modify and save back.
 */
using System;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.AppFlow
{
    public class AppFlowManager
    {

        public static AppFlow[] BUILTIN_APPFLOWS = new AppFlow[]{
            new Builtin.CitrixWebAccess(),
            new Builtin.CitrixDirectAccess()
        };

        /// <summary>
        /// For example, client "A1" and flow "CitrixWebAccess" give "__A1_AppFlow_CitrixWebAccess".
        /// </summary>
        public static String GetTemplateName(String clientID, String appFlowName)
        {
            return "__" + clientID + "_AppFlow_" + appFlowName;
        }

        public static ClientConfiguration GetCreateClientConfiguration(ProXiConnector pc, String clientID, String templateName)
        {
            // The fetched value is kept only when the existence check below finds the template.
            ClientConfiguration agentClientConfiguration = pc.GetConfigurationGroup(templateName);
            if (!pc.ExistsClientConfiguration(templateName))
            {
                agentClientConfiguration = ClientConfiguration.GetEmptyConfiguration();
                pc.SaveConfigurationGroup(templateName, clientID, agentClientConfiguration, true);
            }
            return agentClientConfiguration;
        }
    }
}
