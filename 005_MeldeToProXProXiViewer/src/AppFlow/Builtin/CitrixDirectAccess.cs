/*
 * Defines the built-in Citrix direct-access flow by passing its name, an empty string, an image,
 * an editor and a viewer to the base AppFlow.
 */
using System;

namespace MeldeTo.ProX.ProXiViewer.AppFlow.Builtin
{
    public class CitrixDirectAccess : AppFlow
    {
        public static String FLOWNAME = "CitrixDirectAccess";
        public CitrixDirectAccess()
            : base(FLOWNAME, "",
                    new CitrixDirectAccessImage().Image,
                    new CitrixDirectAccessEditor(),
                    new CitrixDirectAccessViewer())
        {         
        }
    }
}
