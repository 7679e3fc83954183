using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Common.Middle.Services.Hidden;
using Valnovex.SP3D.ReferenceData.Middle.Services;
using System.Diagnostics.CodeAnalysis;

namespace Valnovex.SP3D.CommonSymbolFunctions
{
    public static class InteropHelper
    {
        /// <summary>
        /// The catalog connection is read once, when the class is first used, and is then shared by
        /// every call.
        /// </summary>
        private static SP3DConnection catalogConnection = MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog;

        public static void GetCurveParameters(Curve3d somCurve, out double startParameter, out double endParameter)
        {
            // Both parameters start at zero because ParamRange takes them by reference.
            startParameter = 0;
            endParameter = 0;
            // The curve is converted to its COM form so that the parameter range can be read from
            // it.
            ValnovexGeom3D.IJCurve comCurve = (ValnovexGeom3D.IJCurve)COMConverters.ConvertBOToCOMBO(somCurve);
            comCurve.ParamRange(ref startParameter, ref endParameter);
        }

        public static Position GetPositionOnCurve(Curve3d somCurve, double distanceAlongCurve, bool fromCurveEnd)
        {
            ValnovexGeom3D.IJCurve comCurve = (ValnovexGeom3D.IJCurve)COMConverters.ConvertBOToCOMBO(somCurve);
            double startParameter, endParameter;
            GetCurveParameters(somCurve, out startParameter, out endParameter);
            double posX, posY, posZ, tanX, tanY, tanZ, nrmX, nrmY, nrmZ;

            // When measuring from the end, the distance is subtracted from the end parameter. For
            // example, an end parameter of 10 and a distance of 2 evaluates at parameter 8. The
            // value is used as a curve parameter, so it equals a length only where the curve is
            // parameterised by length.
            if (fromCurveEnd == false)
                comCurve.Evaluate(distanceAlongCurve, out posX, out posY, out posZ, out tanX, out tanY, out tanZ, out nrmX, out nrmY, out nrmZ);
            else
                comCurve.Evaluate((endParameter - distanceAlongCurve), out posX, out posY, out posZ, out tanX, out tanY, out tanZ, out nrmX, out nrmY, out nrmZ);

            // Only the position is returned. The tangent and normal from Evaluate are dropped.
            return new Position(posX, posY, posZ);
        }
    }
}
