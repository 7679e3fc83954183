/*
 * Loads the CommonSymbolFunctions assembly from the active plant catalog's symbol share, and does
 * nothing when there is no active site or plant.
 */
using Valnovex.SP3D.Common.Middle.Services;
using System.Reflection;

namespace Valnovex.SP3D.Content
{
    internal static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null)
            {
                if (MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
                {
                    // The path is the catalog's SymbolShare with a fixed Custom Symbols subfolder
                    // appended.
                    Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll");
                }
            }
        }
    }    
}
