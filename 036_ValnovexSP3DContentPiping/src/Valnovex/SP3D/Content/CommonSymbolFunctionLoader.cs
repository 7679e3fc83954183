/*
 * Loads CommonSymbolFunctions.dll from the active plant catalog's symbol share, under its Custom
 * Symbols folder; it does nothing when no site or plant is active.
 */
using System.Reflection;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Common.Middle;

namespace Valnovex.SP3D.Content
{
    internal static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
            {
                Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll");
            }
        }
    }
}
