/*
 * Loads CommonSymbolFunctions.dll from the Custom Symbols folder under the active plant catalog's
 * symbol share.
 */
using Valnovex.SP3D.Common.Middle.Services;
using System.Reflection;
namespace Valnovex.SP3D.Content
{
    internal static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            // With no active site or plant, the method returns without loading anything.
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
            {
                Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll");
            }
        }
    }
}
