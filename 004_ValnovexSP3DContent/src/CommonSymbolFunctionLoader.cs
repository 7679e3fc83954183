using System.Reflection;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    /// <summary>
    /// This class will load the CommonSymbolFunctions Assembly into the assembly domain.
    /// </summary>
    internal static class CommonSymbolFunctionLoader
    {
        /// <summary>
        /// Loads the CommonSymbolFunctions assembly from the symbol share of the active plant.
        /// </summary>
        internal static void Load()
        {
            // Without an active site and plant there is no catalog symbol share to resolve, so
            // loading is skipped and nothing is thrown.
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
            {
                // The path is the plant symbol share joined with the fixed relative folder and
                // file name.
                Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + "\\Custom Symbols\\CommonSymbolFunctions.dll");
            }
        }
    }
}
