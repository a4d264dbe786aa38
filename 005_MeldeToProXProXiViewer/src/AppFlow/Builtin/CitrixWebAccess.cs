/*
 * Defines the web access flow: its diagram puts the gateway between client and server agent,
 * CitrixWebAccessEditor edits it, and no viewer is given.
 */
using System;

namespace MeldeTo.ProX.ProXiViewer.AppFlow.Builtin
{
    public class CitrixWebAccess : AppFlow
    {
        public static String FLOWNAME = "CitrixWebAccess";
        public CitrixWebAccess()
            : base(FLOWNAME, "",
                    new CitrixDirectAccessImage("Citrix Client Agent", "IIS Server/Citrix Access Gateway", "Citrix Server Agent").Image,
                    new CitrixWebAccessEditor(),
                    null)
        {
        }
    }
}
