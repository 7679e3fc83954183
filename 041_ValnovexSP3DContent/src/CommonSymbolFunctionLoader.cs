/*
 * Loads the CommonSymbolFunctions assembly from the symbol share of the active plant catalog, and
 * does nothing when no site or plant is active.
 */
using System.Reflection;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    internal static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
            {
                // Assembly.LoadFile needs an absolute path, so SymbolShare is expected to be an
                // absolute folder path.
                Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll");
            }
        }
    }
}
