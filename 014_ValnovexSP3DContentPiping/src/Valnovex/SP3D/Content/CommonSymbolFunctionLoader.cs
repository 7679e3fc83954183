using System.Reflection;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    /// <summary>
    /// Loads common symbol functions dll to make it part of current domain.
    /// </summary>
    internal static class CommonSymbolFunctionLoader
    {
        /// <summary>
        /// Loads the dll
        /// </summary>
        internal static void Load()
        {
            // The catalogue share is only known once a site and plant are active. Without them
            // nothing is loaded and no error is raised.
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
            {
                string dllPath = MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll";
                // LoadFile loads the library from this exact path into the current domain. If the
                // file is not present at that path the load throws.
                Assembly.LoadFile(dllPath);
            }
        }
    }
}
