using System.Reflection;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    /// <summary>
    /// The Common Symbol Function Loader loader
    /// </summary>
    internal static class CommonSymbolFunctionLoader
    {
        /// <summary>
        /// This class loads the Common Symbol Function Assembly.
        /// </summary>
        internal static void Load()
        {
            // With no active site or plant, no catalog symbol share is available, so the library
            // is skipped and nothing is thrown.
            if (!(MiddleServiceProvider.SiteMgr.ActiveSite == null || MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant == null))
            {
                // Load Common Symbol Function Library from Runtime Symbol Folder
                Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll");
            }
        }
    }
}
