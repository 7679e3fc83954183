/*
 * Loads the CommonSymbolFunctions assembly from the active plant catalog's symbol share folder,
 * but only when an active site and its active plant both exist; otherwise it does nothing.
 */
namespace Valnovex.SP3D.Content
{
using System.Reflection;

using Valnovex.SP3D.Common.Middle.Services;

/// <summary>
/// Bring in the CommonSymbolFunctions, from the share directory
/// </summary>
   internal static class CommonSymbolFunctionLoader
   {
      internal static void Load()
      {
         if (!(MiddleServiceProvider.SiteMgr.ActiveSite == null || MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant == null))
         {
            Assembly.LoadFile(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare + @"\Custom Symbols\CommonSymbolFunctions.dll");
         }
      }
   }
}
