/*
 * Loads the common symbol functions assembly from the active plant catalog's symbol share, and
 * does nothing when no site or plant is active.
 */
using System.Reflection;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content
{
    static class CommonSymbolFunctionLoader
    {
        internal static void Load()
        {
            // The site is checked first because ActivePlant is read through ActiveSite, so a null
            // site would throw.
            if (MiddleServiceProvider.SiteMgr.ActiveSite != null && MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant != null)
            {
                Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll");
            }
        }
    }
}
