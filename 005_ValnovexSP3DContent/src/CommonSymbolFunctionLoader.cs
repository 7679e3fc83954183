/*
 * Loads the CommonSymbolFunctions assembly from the Custom Symbols folder under the active plant
 * catalog's symbol share, and does nothing when no active site or plant exists.
 */
using System.Reflection;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    internal static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
                Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + "\\Custom Symbols\\CommonSymbolFunctions.dll");
        }
    }
}
