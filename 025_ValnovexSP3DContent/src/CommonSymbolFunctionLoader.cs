//-----------------------------------------------------------------------------
// Loads CommonSymbolFunctions at runtime. Needed by all symbols
// that call CommonSymbolFunctions methods.
//-----------------------------------------------------------------------------
namespace Valnovex.SP3D.Content
{
    static class CommonSymbolFunctionLoader
    {
        /// <summary>
        /// Called from the Ferrule constructor, so this runs each time a Ferrule symbol is created.
        /// </summary>
        internal static void Load()
        {
            // Both the active site and its active plant must be present before reaching the plant
            // catalog; if either is null, nothing is loaded and no error is raised.
            if (Valnovex.SP3D.Common.Middle.Services.MiddleServiceProvider.SiteMgr.ActiveSite != null && 
                Valnovex.SP3D.Common.Middle.Services.MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
            {
                // The path is the catalog's symbol share folder plus a fixed subfolder and file
                // name, joined with backslashes.
                System.Reflection.Assembly.LoadFile(Valnovex.SP3D.Common.Middle.Services.MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + "\\Custom Symbols\\CommonSymbolFunctions.dll");
            }
        }
    }
}
