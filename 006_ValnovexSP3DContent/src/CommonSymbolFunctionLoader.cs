using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    internal static class CommonSymbolFunctionLoader
    {
        /// <summary>
        /// Loads CommonSymbolFunctions.dll from the catalog symbol share. It does nothing while no
        /// active site or plant is set.
        /// </summary>
        internal static void Load()
        {
            if ((MiddleServiceProvider.SiteMgr.ActiveSite != null) && (MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null))
            {
                // This code loads the x.Dll if it is not already loaded. Where x is the string you pass as argument of the LoadFile function.
                System.Reflection.Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll");
            }
        }
    }
}
