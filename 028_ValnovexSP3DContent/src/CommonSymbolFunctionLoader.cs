/*
 * Loads CommonSymbolFunctions.dll from the Custom Symbols folder under the active plant catalog's
 * symbol share, and does nothing when no site or plant is active.
 */
namespace Valnovex.SP3D.Content
{
    using Valnovex.SP3D.Common.Middle.Services;
    using System.Reflection;

    internal static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            if (!(MiddleServiceProvider.SiteMgr.ActiveSite == null || MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant == null))
            {
                Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll");
            }
        }
    }
}
