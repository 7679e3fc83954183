/*
 * Loads CommonSymbolFunctions.dll from the Custom Symbols folder under the active plant catalog's
 * symbol share, and does nothing when there is no active site or active plant.
 */
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null
                && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
            {
                System.Reflection.Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll"); 
            }
        }
    }
}
