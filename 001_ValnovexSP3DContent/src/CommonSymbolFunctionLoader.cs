/*
 * Loads the common symbol functions assembly from the active plant catalog's symbol share, under
 * its Custom Symbols folder, and does nothing when no active site or active plant is set.
 */
using System.IO;
using System.Reflection;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            if (!(MiddleServiceProvider.SiteMgr.ActiveSite == null || MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant == null))
            {
                Assembly.LoadFile(Path.Combine(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare, "Custom Symbols", "CommonSymbolFunctions.dll"));
            }
        }
    }
}
