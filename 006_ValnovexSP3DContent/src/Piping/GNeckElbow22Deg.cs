/*
 * Builds the 3D graphics of a 22.5° pipe elbow symbol from a catalog part, a face-to-face length
 * and an insulation thickness. ConstructOutputs copies the input values into the par fields and
 * then dispatches on the part's data basis; only basis 1 is built, by RunPDB1. RunPDB1 skins a
 * body between two end circles along two B-spline rails and adds two pipe nozzles to the Physical
 * aspect. It then rebuilds the body with every radius and rail pushed out by the insulation
 * thickness and adds cylinders over both ports to the Insulation aspect. The par fields are the
 * only state the two methods share, so they must be set before RunPDB1 runs.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Symbol definition whose numbered input attributes give the order of the catalog part, face
    /// to face and insulation thickness inputs, and whose aspect attributes name every output
    /// RunPDB1 adds.
    /// </summary>
    [SymbolVersion("1.0.0.0")]
    [CacheOption(CacheOptionType.Shared)]
    public class GNeckElbow22Deg : CustomSymbolDefinition
    {
        // Define Inputs
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        // Parameters
        [InputDouble(2, "FacetoFace", "Face to Face", 0.1524)]
        public InputDouble m_FacetoFace;
        /// <summary>
        /// Copy of m_FacetoFace.Value taken in ConstructOutputs. RunPDB1 measures all geometry from
        /// it, and port 1 sits this far from the origin along -X.
        /// </summary>
        private double parFacetoFace;

        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;
        /// <summary>
        /// Copy of m_InsulationThickness.Value, used only in the insulation half of RunPDB1.
        /// </summary>
        private double parInsulationThickness;

        // Symbol Outputs
        [AspectAttribute("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("ObjBody", "Object Body")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Every shape here is the physical geometry grown outward by parInsulationThickness.
        /// </summary>
        [AspectAttribute("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedPort1", "Insulated Port 1")]
        [SymbolOutput("InsulatedPort2", "Insulated Port 2")]
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        public AspectDefinition m_Insulation;

        public GNeckElbow22Deg()
        {
            // When a site with an active plant is open, loads CommonSymbolFunctions.dll from the
            // catalog's symbol share. With no active site or plant nothing is loaded.
            CommonSymbolFunctionLoader.Load();
        }
        protected override void ConstructOutputs()
        {
            try
            {
                // Retrieve Parameters
                parFacetoFace = m_FacetoFace.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                SP3DConnection occurrenceConnection = this.OccurrenceConnection;

                // Case 1 builds the outputs. Any other basis goes to RaisePDBNotImplementedError,
                // and no outputs are added here.
                int partDataBasis = pipeComponent.PartDataBasis;
                switch (partDataBasis)
                {
                    case 1:
                        {
                            RunPDB1(occurrenceConnection, pipeComponent);
                            break;
                        }
                    default:
                        {
                            UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        private void RunPDB1(SP3DConnection connection, PipeComponent pipeComponent)
        {
            double port1OD = 0;
            double port1FlangeThick = 0;
            double port1FlangeOD = 0;
            double port1CptOffset = 0;
            double port1Depth = 0;

            double port2OD = 0;
            double port2FlangeThick = 0;
            double port2FlangeOD = 0;
            double port2CptOffset = 0;
            double port2Depth = 0;

            try
            {
                double tol = 0.000001;
                // 22.5 degrees in radians. Port 2 faces along (cos, sin) of this angle in the XY
                // plane.
                double deg225 = System.Math.PI / 8;
                double cLpt1 = parFacetoFace;
                // Each nozzle is 15% of face to face. With the default 0.1524 m this gives 0.02286
                // m, so the body starts at endX1 = -0.12954.
                double nozz1Length = 0.15 * parFacetoFace;
                
                // Fills the port1 locals by reference. Only port1OD shapes the body, and both end
                // circles use it.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1OD, ref port1FlangeThick, ref port1FlangeOD, ref port1CptOffset, ref port1Depth, true);

                double endX1 = -cLpt1 + nozz1Length;
                Circle3d circ = Graphics3D.CreateCircle(new Position(endX1, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), port1OD / 2);

                // Centre of the body's second end circle, one nozzle length back from the origin
                // against port 2's direction. For 0.02286 m this is about (-0.02112, -0.00875).
                double endX2 = nozz1Length * System.Math.Cos(deg225);
                double endY2 = nozz1Length * System.Math.Sin(deg225);
                Circle3d circ2 = Graphics3D.CreateCircle(new Position(-endX2, -endY2, 0.0), new Vector(System.Math.Cos(deg225), System.Math.Sin(deg225), 0.0), port1OD / 2);
                Collection<BusinessObject> circles = new Collection<BusinessObject>();
                circles.Add(circ);
                circles.Add(circ2);
                Collection<Position> bsplinePositions = new Collection<Position>();
                // X span of the lower rail. It runs from the bottom of circle 1 to the point on
                // circle 2 found by moving a radius along (sin, -cos) from its centre.
                double teeLines = -endX2 + ((port1OD) * System.Math.Sin(deg225) / 2) - endX1;
                var pipePortDef = (PipePortDef)pipeComponent.PortDefinitions[0];
                double units = pipePortDef.NPD.Size;
                // Converts the nominal pipe size to metres so that face to face can be compared
                // with it as a ratio.
                if (pipePortDef.NPD.Units == "mm")
                    units /= 1000;
                else if (pipePortDef.NPD.Units == "in")
                    units *= 0.0254;
                // A 2 in size gives 0.0508 m. The default 0.1524 m face to face over that is 3.0,
                // which is at least 1.5, so the lower rail dips 0.30 * OD; a shorter elbow dips
                // only 0.10 * OD.
                double tpDepth = UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parFacetoFace / units, 1.5) ? 0.30 * port1OD : 0.10 * port1OD;
                // Five lower-rail points at 0, 1/4, 1/2 and 3/4 of teeLines, then the end point.
                // The dip reaches its full depth at the middle point.
                bsplinePositions.Add(new Position(endX1, -port1OD / 2, 0.0));
                bsplinePositions.Add(new Position(endX1 + 0.25 * teeLines, -(port1OD / 2) - (0.5 * tpDepth), 0.0));
                bsplinePositions.Add(new Position(endX1 + 0.50 * teeLines, -(port1OD / 2) - (tpDepth), 0.0));
                bsplinePositions.Add(new Position(endX1 + 0.75 * teeLines, -(port1OD / 2) - (0.5 * tpDepth), 0.0));
                bsplinePositions.Add(new Position(-endX2 + ((port1OD) * System.Math.Sin(deg225)) / 2.0, -((port1OD * System.Math.Cos(deg225)) / 2) - endY2, 0.0));
                // The two rails give the skin its outline between the end circles.
                BSplineCurve3d bspline = Graphics3D.CreateBSplineCurve(4, bsplinePositions);

                Collection<BusinessObject> sweepPath = new Collection<BusinessObject>();
                sweepPath.Add(bspline);
                // The upper rail ends a radius the other way, at -endX2 - r*sin, -endY2 + r*cos,
                // and bows only slightly, by a fraction of 0.05 * OD.
                double teeLines2 = -endX2 - ((port1OD) * System.Math.Sin(deg225) / 2) - endX1;
                double tpDepth2 = 0.05 * port1OD;
                Collection<Position> bsplinePositions2 = new Collection<Position>();
                bsplinePositions2.Add(new Position(endX1, port1OD / 2, 0.0));
                bsplinePositions2.Add(new Position(endX1 + 0.25 * teeLines2, (port1OD / 2) + (0.25 * tpDepth2), 0.0));
                bsplinePositions2.Add(new Position(endX1 + 0.50 * teeLines2, (port1OD / 2) - (0.15 * tpDepth2), 0.0));
                bsplinePositions2.Add(new Position(-endX2 - ((port1OD) * System.Math.Sin(deg225) / 2.0), (port1OD * System.Math.Cos(deg225)) / 2.0 - endY2, 0.0));
                BSplineCurve3d bspline2 = Graphics3D.CreateBSplineCurve(4, bsplinePositions2);
                sweepPath.Add(bspline2);
                // Lofts between the two circles guided by both rails. Only the first returned body
                // is used as ObjBody.
                ReadOnlyCollection<BusinessObject> sweptBody = Graphics3D.CreateBySkinning(sweepPath, circles, false);

                m_Physical.Outputs.Add("ObjBody", sweptBody[0]);

                // Nozzle 1 starts at -F and points along -X for nozz1Length, so its inner end
                // meets circle 1 at endX1.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-cLpt1, 0, 0), new Vector(-1.0, 0.0, 0.0), nozz1Length, true, true));
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2OD, ref port2FlangeThick, ref port2FlangeOD, ref port2CptOffset, ref port2Depth, true);
                // Nozzle 2 sits at the origin and faces along the 22.5° direction, the same
                // direction circle 2's normal uses.
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(0, 0, 0), new Vector(System.Math.Cos(deg225), System.Math.Sin(deg225), 0.0), nozz1Length, true, true));


                //****************************************************************************
                // INSULATION
                //****************************************************************************
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1OD, ref port1FlangeThick, ref port1FlangeOD, ref port1CptOffset, ref port1Depth, true);

                // The insulation body reuses the same centres and normals. Only the radii and the
                // rail offsets grow by parInsulationThickness, and the rail depths stay based on
                // the bare OD.
                circles.Clear();
                circ = Graphics3D.CreateCircle(new Position(endX1, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), port1OD / 2 + parInsulationThickness);
                circ2 = Graphics3D.CreateCircle(new Position(-endX2, -endY2, 0.0), new Vector(System.Math.Cos(deg225), System.Math.Sin(deg225), 0.0), port1OD / 2 + parInsulationThickness);
                circles.Add(circ);
                circles.Add(circ2);

                // Recomputed with the enlarged diameter so that the lower rail still ends on the
                // larger circle 2.
                teeLines = -endX2 + ((port1OD + (2 * parInsulationThickness)) * System.Math.Sin(deg225) / 2) - endX1;
                bsplinePositions.Clear();
                bsplinePositions.Add(new Position(endX1, -port1OD / 2 - parInsulationThickness, 0.0));
                bsplinePositions.Add(new Position(endX1 + 0.25 * teeLines, -(port1OD / 2) - (0.5 * tpDepth) - parInsulationThickness, 0.0));
                bsplinePositions.Add(new Position(endX1 + 0.50 * teeLines, -(port1OD / 2) - (tpDepth) - parInsulationThickness, 0.0));
                bsplinePositions.Add(new Position(endX1 + 0.75 * teeLines, -(port1OD / 2) - (0.5 * tpDepth) - parInsulationThickness, 0.0));
                bsplinePositions.Add(new Position(-endX2 + ((port1OD + (2 * parInsulationThickness)) * System.Math.Sin(deg225)) / 2.0, -((port1OD + (2 * parInsulationThickness)) * System.Math.Cos(deg225)) / 2 - endY2, 0.0));
                bspline = Graphics3D.CreateBSplineCurve(4, bsplinePositions);

                sweepPath.Clear();
                sweepPath.Add(bspline);
                teeLines2 = -endX2 - ((port1OD + (2 * parInsulationThickness)) * System.Math.Sin(deg225) / 2) - endX1;
                tpDepth2 = 0.05 * port1OD;
                bsplinePositions2.Clear();
                bsplinePositions2.Add(new Position(endX1, port1OD / 2 + parInsulationThickness, 0.0));
                bsplinePositions2.Add(new Position(endX1 + 0.25 * teeLines2, (port1OD / 2) + (0.25 * tpDepth2) + parInsulationThickness, 0.0));
                bsplinePositions2.Add(new Position(endX1 + 0.50 * teeLines2, (port1OD / 2) - (0.15 * tpDepth2) + parInsulationThickness, 0.0));
                bsplinePositions2.Add(new Position(-endX2 - ((port1OD + (2 * parInsulationThickness)) * System.Math.Sin(deg225) / 2.0), (port1OD + (2 * parInsulationThickness)) * System.Math.Cos(deg225) / 2.0 - endY2, 0.0));
                bspline2 = Graphics3D.CreateBSplineCurve(4, bsplinePositions2);
                sweepPath.Add(bspline2);
                sweptBody = Graphics3D.CreateBySkinning(sweepPath, circles, false);

                // As before, only the first skinned body becomes the output.
                m_Insulation.Outputs.Add("InsulatedBody", sweptBody[0]);

                Position port1InsPos = new Position();
                Position port1InsPosEnd = new Position();
                port1InsPos.Set(-cLpt1, 0, 0);
                // The default cylinder covers nozzle 1 exactly, from -F to endX1.
                port1InsPosEnd.Set((-cLpt1 + nozz1Length), 0, 0);
                double insDia = port1OD + (2 * parInsulationThickness);
                // A flange thickness above tol marks a flanged or socket end. There the insulation
                // extends one thickness past the nozzle and uses the larger of the two diameters.
                if (UtilityFunctions.CompareDoubleGreaterThan(port1FlangeThick, tol))
                {
                    port1InsPosEnd.Set(-cLpt1 + nozz1Length + parInsulationThickness, 0, 0);
                    insDia = System.Math.Max(port1FlangeOD, port1OD) + (2 * parInsulationThickness);
                }
                m_Insulation.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(port1InsPos, port1InsPosEnd, insDia, true));

                // Port 2's data is read into the port1 locals, so the lines that follow size port
                // 2's insulation.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port1OD, ref port1FlangeThick, ref port1FlangeOD, ref port1CptOffset, ref port1Depth, true);

                port1InsPos.Set(0, 0, 0);
                // Runs from the origin to the centre of circle 2.
                port1InsPosEnd.Set(-endX2, -endY2, 0);
                insDia = port1OD + (2 * parInsulationThickness);
                if (UtilityFunctions.CompareDoubleGreaterThan(port1FlangeThick, tol))
                {
                    // A flanged end extends the cylinder one insulation thickness further along
                    // the same line, past circle 2's centre.
                    port1InsPosEnd.Set(-endX2 - (parInsulationThickness * System.Math.Cos(deg225)), -endY2 - (parInsulationThickness * System.Math.Sin(deg225)), 0);
                    insDia = System.Math.Max(port1FlangeOD, port1OD) + (2 * parInsulationThickness);
                }
                m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(port1InsPos, port1InsPosEnd, insDia, true));
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
