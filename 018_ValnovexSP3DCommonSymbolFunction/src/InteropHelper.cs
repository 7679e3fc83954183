/*
 * Bridges the object model's curves to the COM geometry library. GetCurveParameters and
 * GetPositionOnCurve convert a curve to its COM form to read its parameter range or evaluate a
 * point. GetProjectedSurfaces builds a closed rectangular section, places it at the path's start,
 * calls the COM sweep service and converts the returned elements back into surfaces. A catalog
 * connection captured when the type initialises is the fallback when no connection is given.
 */
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Common.Middle.Services.Hidden;
using Valnovex.SP3D.ReferenceData.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Valnovex.SP3D.CommonSymbolFunctions
{
    public static class InteropHelper
    {
        /// <summary>
        /// Read once at type initialisation, so a site or plant made active later is not picked up;
        /// it is used only when GetProjectedSurfaces receives a null connection.
        /// </summary>
        private static SP3DConnection catalogConnection = MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog;

        public static void GetCurveParameters(Curve3d somCurve, out double startParameter, out double endParameter)
        {
            // Both outputs start at zero because ParamRange takes them by ref.
            startParameter = 0;
            endParameter = 0;
            ValnovexGeom3D.IJCurve comCurve = (ValnovexGeom3D.IJCurve)COMConverters.ConvertBOToCOMBO(somCurve);
            comCurve.ParamRange(ref startParameter, ref endParameter);
        }

        public static Position GetPositionOnCurve(Curve3d somCurve, double distanceAlongCurve, bool fromCurveEnd)
        {
            ValnovexGeom3D.IJCurve comCurve = (ValnovexGeom3D.IJCurve)COMConverters.ConvertBOToCOMBO(somCurve);
            double startParameter, endParameter;
            GetCurveParameters(somCurve, out startParameter, out endParameter);
            double posX, posY, posZ, tanX, tanY, tanZ, nrmX, nrmY, nrmZ;

            // The distance is applied as a parameter offset: with range 0 to 10 and distance 3,
            // false evaluates at 3 and true at 7. Tangent and normal are discarded.
            if (fromCurveEnd == false)
                comCurve.Evaluate((startParameter + distanceAlongCurve), out posX, out posY, out posZ, out tanX, out tanY, out tanZ, out nrmX, out nrmY, out nrmZ);
            else
                comCurve.Evaluate((endParameter - distanceAlongCurve), out posX, out posY, out posZ, out tanX, out tanY, out tanZ, out nrmX, out nrmY, out nrmZ);

            return new Position(posX, posY, posZ);
        }
    
        /// <summary>
        /// Sweeps the cross section (a Width by Depth rectangle) along the path. The cardinal point
        /// (1 to 9: bottom-left to top-right, row by row; any other value the centre) is the point of
        /// the section that lies on the path; the section is mirrored across its vertical axis when
        /// asked, then turned by rotationAngle about the path. It is placed at the path's start, its
        /// Y axis towards global Z (global Y where the path is vertical). The end arrays, when given,
        /// hold a position and a normal (six values) and are handed on to the geometry service.
        /// </summary>
        public static Collection<ISurface> GetProjectedSurfaces(SP3DConnection connection, CrossSection crossSection, ICurve projectionPath, int cardinalPoint, bool mirrorOption, double rotationAngle, double[] startPositionNormal, double[] endPositionNormal, SweepOptions sweepOptions, SweepOrientation sweepOrientation)
        {
            // projectionPath must also be a Curve3d, because the casts below throw
            // InvalidCastException otherwise.
            if (crossSection == null)
                throw new ArgumentNullException("crossSection");
            if (projectionPath == null)
                throw new ArgumentNullException("projectionPath");

            double width = crossSection.Width, depth = crossSection.Depth;
            double anchorX = 0, anchorY = 0;
            if (cardinalPoint >= 1 && cardinalPoint <= 9)
            {
                // Column (cp-1)%3 and row (cp-1)/3 each give -1, 0 or 1 after subtracting 1. For
                // cp 6: 5%3-1 = 1, so anchorX = width/2, and 5/3-1 = 0, so anchorY = 0, the
                // right-middle point.
                anchorX = ((cardinalPoint - 1) % 3 - 1) * width / 2;
                anchorY = ((cardinalPoint - 1) / 3 - 1) * depth / 2;
            }
            Collection<Position> corners = new Collection<Position>();
            // The fifth corner repeats the first, so the line string is closed.
            double[,] rectangle = { { -1, -1 }, { 1, -1 }, { 1, 1 }, { -1, 1 }, { -1, -1 } };
            for (int corner = 0; corner < 5; corner++)
            {
                // Subtracting the anchor puts the cardinal point at the origin: width 2, depth 1,
                // cp 1 gives anchor (-1, -0.5), so corner (-1, -1) becomes (0, 0). Mirroring
                // negates x after this shift, so it flips the section about the vertical line
                // through the anchor.
                double x = rectangle[corner, 0] * width / 2 - anchorX;
                double y = rectangle[corner, 1] * depth / 2 - anchorY;
                corners.Add(new Position(mirrorOption ? -x : x, y, 0));
            }

            // The section frame at the path's start: X across, Y up, Z along the path.
            Position start, end;
            projectionPath.EndPoints(out start, out end);
            double startParameter, endParameter, px, py, pz, tx, ty, tz, nx, ny, nz;
            GetCurveParameters((Curve3d)projectionPath, out startParameter, out endParameter);
            ((ValnovexGeom3D.IJCurve)COMConverters.ConvertBOToCOMBO((Curve3d)projectionPath)).Evaluate(startParameter, out px, out py, out pz, out tx, out ty, out tz, out nx, out ny, out nz);
            Vector tangent = new Vector(tx, ty, tz);
            // Global Y replaces global Z when the tangent lies within about 2.6 degrees of Z, so
            // that the cross product below does not vanish.
            Vector up = Math.Abs(tangent.Z) > 0.999 * tangent.Length ? new Vector(0, 1, 0) : new Vector(0, 0, 1);
            Vector across = up.Cross(tangent);
            // Recomputing up from tangent and across makes the three axes mutually perpendicular.
            up = tangent.Cross(across);
            Matrix4X4 placement = new Matrix4X4();
            placement.Rotate(rotationAngle, new Vector(0, 0, 1));
            Matrix4X4 frame = new Matrix4X4();
            frame.Set(start, across, up);
            LineString3d section = new LineString3d(corners);
            // The rotation is applied while the section still lies in its own XY plane, so it
            // turns about the path; applying the frame first would turn it about global Z.
            section.Transform(placement);
            section.Transform(frame);

            ValnovexGeom3D.GeometryFactory geometryFactory = new ValnovexGeom3D.GeometryFactoryClass();
            try
            {
                // The COM call takes the end arrays by ref as Array, so nulls become empty arrays.
                Array startNormal = startPositionNormal ?? new double[0];
                Array endNormal = endPositionNormal ?? new double[0];
                int numCaps = 0;
                // The SweepArcs flag selects circular corners; without it, corners are averaged.
                SkinningCornerOptions cornerOption = (sweepOptions & SweepOptions.SweepArcs) != 0 ? SkinningCornerOptions.CircularCorner : SkinningCornerOptions.AverageCorner;
                SkinningCrossSectionOrientation orientation = sweepOrientation == SweepOrientation.AlongPath ? SkinningCrossSectionOrientation.TraditionalOrientation : SkinningCrossSectionOrientation.ZOrientation;
                IJElements elements = geometryFactory.GeometryServices.CreateBySingleSweepWCapsOpts(MiddleUtilities.GetResourceManagerFromSP3DConnection(connection ?? catalogConnection), COMConverters.ConvertBOToCOMBO((Curve3d)projectionPath), COMConverters.ConvertBOToCOMBO(section),
                    cornerOption, SkinningBreakOptions.DoNotBreak, SkinningCrossSectionStart.StartAtTraceBeg, orientation, ref startNormal, ref endNormal, true, ref numCaps);
                Collection<ISurface> surfaces = new Collection<ISurface>();
                // The COM element collection is 1-based, so the loop runs from 1 to Count
                // inclusive.
                for (int index = 1; index <= elements.Count; index++)
                    surfaces.Add((ISurface)COMConverters.ConvertCOMBOToBO(elements[index]));
                return surfaces;
            }
            finally
            {
                // Runs even when the sweep throws, so the factory's COM reference is always
                // released.
                if (Marshal.IsComObject(geometryFactory))
                    Marshal.ReleaseComObject(geometryFactory);
            }
        }
    }
}
