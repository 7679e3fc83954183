/*
 * Loads CommonSymbolFunctions.dll at run time from the Custom Symbols folder of the active plant
 * catalog's symbol share; the elbow symbol's constructor calls Load. When no site or no plant is
 * active, nothing is loaded.
 */
using System.Reflection;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    internal static class CommonSymbolFunctionLoader
    {
        // Load the CommonSymbolFunctions assembly from the symbol share when a plant is active.
        internal static void Load()
        {
            if (null != Valnovex.SP3D.Common.Middle.Services.MiddleServiceProvider.SiteMgr.ActiveSite && null != Valnovex.SP3D.Common.Middle.Services.MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant)
            {
                Assembly.LoadFile(Valnovex.SP3D.Common.Middle.Services.MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll");
            }
        }
    }
}
