/*
 * Loads the custom symbol functions assembly from the active plant catalog's symbol share folder,
 * and does nothing when no site or active plant is set.
 */
using Valnovex.SP3D.Common.Middle.Services;
using System.Reflection;

namespace Valnovex.SP3D.Content
{
    static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
            {
                Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + "\\Custom Symbols\\CommonSymbolFunctions.dll");
            }
        }
    }
}
