/*
 * Loads the shared symbol function library from the active plant catalog's symbol share, and
 * returns without loading when no site or active plant exists.
 */
namespace Valnovex.SP3D.Content
{
    using Valnovex.SP3D.Common.Middle.Services;
    using System.Reflection;

    internal static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            if (MiddleServiceProvider.SiteMgr.ActiveSite == null || MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant == null)
            {
                return;
            }
            Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + "\\" + "Custom Symbols\\CommonSymbolFunctions.dll");
        }
    }
}
