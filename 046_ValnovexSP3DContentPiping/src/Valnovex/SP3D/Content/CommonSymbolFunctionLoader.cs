/*
 * Loads the CommonSymbolFunctions.dll assembly from the "Custom Symbols" folder under the active
 * plant catalog's symbol share, and does nothing when no site or plant is active.
 */
using Valnovex.SP3D.Common.Middle.Services;
using System.Reflection;

namespace Valnovex.SP3D.Content
{
    /// <summary>
    /// Loads common symbol dll.
    /// </summary>
    internal static class CommonSymbolFunctionLoader
    {
        /// <summary>
        /// Loads the dll
        /// </summary>
        internal static void Load()
        {
            // Only the active site and active plant are checked for null; PlantCatalog and
            // SymbolShare are used without a check.
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant !=null)
                Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + "\\Custom Symbols\\CommonSymbolFunctions.dll");
        }
    }
}
