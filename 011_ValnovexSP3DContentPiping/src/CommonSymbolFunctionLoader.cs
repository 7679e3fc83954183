/*
 * Loads the CommonSymbolFunctions assembly from the Custom Symbols folder under the active plant
 * catalog's symbol share, and does nothing while no site or plant is active.
 */
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    internal static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
            {
                System.Reflection.Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare
                    + @"\Custom Symbols\CommonSymbolFunctions.dll");
            }
        }
    }
}
