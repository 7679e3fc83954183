/*
 * Builds the 3D graphics for four check-valve shape variants, one method each, with the valve
 * centre at the origin and the pipe run along the x axis. Each method checks its required
 * parameters, then reads port 1 data (D1, W1, TK1, X, Depth) into locals and derives every
 * position from those values and the par* dimensions. Each method stores named solids in
 * m_Physical and insulation solids in m_Insulation, and creates nozzles PNoz1 and PNoz2 facing -x
 * and +x. RunPDB2200, RunPDB2232 and RunPDB2255 later read port 2 data into the same locals for
 * the port-2 end insulation, so any geometry built after that read uses port 2 values. RunPDB2198
 * also places a valve operator occurrence on a 45° branch.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData.Middle;

    /// <summary>
    /// A simple version Class Check valve Symbol with few items added related to other types of operators. 
    /// </summary>
    public partial class CheckValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Builds an offset body running from -0.25·FacetoFace to 0.75·FacetoFace, a 45° branch in
        /// the XY plane ending in a mounting flange, a swept equalizer tube below the body, and an
        /// operator on the branch. Only port 1 data is read, so both nozzles use port 1's W1 and X.
        /// </summary>
        void RunPDB2198(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Inputs/Outputs
            double D1 = 0, W1 = 0, TK1 = 0, X = 0, Depth = 0;

            try
            {
                // Runs before any geometry is built, and names only FacetoFace and Diameter.
                // OffsetFrmValCen, EqualizerClearance and HandwheelAngle are used below but are
                // not in this list.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "Diameter");

                // Fills D1 (pipe diameter), W1, TK1, X and Depth by reference for port 1. The zero
                // initial values are overwritten here.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref D1, ref W1, ref TK1, ref X, ref Depth);

                // for Bodies 
                Position Pport1 = new Position(-0.25 * parFacetoFace + W1, 0, 0);
                // Each body end is pulled in by W1. For example, FacetoFace 0.4 and W1 0.01 give a
                // body from -0.09 to 0.29.
                Position Pport2 = new Position(0.75 * parFacetoFace - W1, 0, 0);

                //main body
                m_Physical.Outputs["Body"] = Graphics3D.CreateCylinder(Pport1, Pport2, D1, true);

                // The insulation thickness is added on both sides, so the diameter grows by twice
                // the thickness.
                double InsulatedD1 = D1 + 2 * parInsulationThickness;

                // for Bodies Insulation
                m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(Pport1, Pport2, InsulatedD1, true);

                double angle = Math.PI / 4; // 45.0

                // OperatorBase
                Pport1.Set(0.0, 0, 0);
                // tan(45°) is 1, so the x and y values are equal. With OffsetFrmValCen 0.2 the
                // base runs from the origin to (0.19, 0.19, 0), which is 95% of the way along the
                // 45° branch.
                Pport2.Set(0.95 * parOffsetFrmValCen / Math.Tan(angle), 0.95 * parOffsetFrmValCen, 0);
                m_Physical.Outputs["OperatorBase"] = Graphics3D.CreateCylinder(Pport1, Pport2, D1, true);

                // OperatorBase's Insulation
                m_Insulation.Outputs["OperatorBaseIns"] = Graphics3D.CreateCylinder(Pport1, Pport2, InsulatedD1, true);

                // MountingFlange
                Pport1.Set(0.95 * parOffsetFrmValCen / Math.Tan(angle), 0.95 * parOffsetFrmValCen, 0);
                // The flange takes the last 5% of the branch, for example (0.19, 0.19) to (0.2,
                // 0.2), at the wider Diameter.
                Pport2.Set(parOffsetFrmValCen / Math.Tan(angle), parOffsetFrmValCen, 0);
                m_Physical.Outputs["MountingFlange"] = Graphics3D.CreateCylinder(Pport1, Pport2, parDiameter);

                // MountingFlange's Insulation
                Pport1.Set(0.95 * parOffsetFrmValCen / Math.Tan(angle) - parInsulationThickness * Math.Cos(angle), 0.95 * parOffsetFrmValCen - parInsulationThickness * Math.Sin(angle), 0);
                Pport2.Set(parOffsetFrmValCen / Math.Tan(angle), parOffsetFrmValCen, 0);
                m_Insulation.Outputs["MountingFlangeIns"] = Graphics3D.CreateCylinder(Pport1, Pport2, parDiameter + 2 * parInsulationThickness);

                // "Equalizer_1"
                Collection<Position> pts = new Collection<Position>();
                // The equalizer path starts below the body centre at 0.4·D1, drops to 0.1·D1 above
                // -EqualizerClearance, runs over to the point under 75% of the branch, then rises
                // back to -0.4·D1.
                pts.Add(new Position(0.5 * parFacetoFace, 0, -0.4 * D1));
                pts.Add(new Position(0.5 * parFacetoFace, 0, -parEqualizerClearance + 0.1 * D1));
                pts.Add(new Position(0.75 * parOffsetFrmValCen / Math.Tan(angle), 0.75 * parOffsetFrmValCen, -parEqualizerClearance + 0.1 * D1));
                // Reuses the x and y of the third point so the last leg is vertical.
                pts.Add(new Position(pts[2].X, pts[2].Y, -0.4 * D1));

                LineString3d lineString = Graphics3D.CreateLineString(pts);
                // The profile circle sits at the path start, normal to z, so it lies across the
                // first, vertical leg. Its radius of 0.1·D1 sets the tube size.
                Circle3d circle = Graphics3D.CreateCircle(new Position(0.5 * parFacetoFace, 0, -0.4 * D1), new Vector(0, 0, 1), 0.1 * D1);
                // Only the first face of the returned collection is stored. The same lineString is
                // swept again below for the insulation.
                ReadOnlyCollection<BusinessObject> faces = Graphics3D.CreateBySingleSweepWCaps(lineString, circle, SkinningCornerOptions.CrossSectionPlaneStartPoint, SkinningBreakOptions.None, SkinningCrossSectionStart.Default, false);
                m_Physical.Outputs["Equalizer_1"] = faces[0];

                // operator
                Matrix4X4 opOrientation = new Matrix4X4();
                opOrientation.SetIdentity();
                // The first rotation of -(90° - 45°) = -45° about z turns the Y axis onto the 45°
                // branch direction. The second rotation spins the operator about that tilted Y
                // axis by HandwheelAngle.
                opOrientation.Rotate(-(Math.PI / 2.0 - angle), new Vector(0, 0, 1));
                opOrientation.Rotate(parHandwheelAngle, opOrientation.YAxis);
                // The first three matrix entries are taken as the operator's x direction after
                // both rotations. The tilted Y axis is passed as its second direction.
                Vector x = new Vector(opOrientation.GetIndexValue(0), opOrientation.GetIndexValue(1), opOrientation.GetIndexValue(2));
                ComponentOcc compOcc = UtilityFunctions.CreateOperator(this, connection,pipeComponent, new Position(0, 0, 0), x, opOrientation.YAxis);
                // If CreateOperator returns null, the method creates no ValveOperator output and
                // carries on with the nozzles.
                if (compOcc != null)
                {
                    if (compOcc.SupportsInterface("IJUAOffsetFrmValCen"))
                    {
                        // The operator gets the length along the 45° branch, not the vertical
                        // offset: OffsetFrmValCen / cos(45°). For example, 0.2 becomes about
                        // 0.283, the distance from the origin to (0.2, 0.2).
                        compOcc.SetPropertyValue(parOffsetFrmValCen / Math.Cos(angle), "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    }
                    m_Physical.Outputs["ValveOperator"] = compOcc;
                }

                // Ports
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1,
                        new Position(-0.25 * parFacetoFace + W1 - X, 0, 0), new Vector(-1, 0, 0));
                // The nozzle positions mirror the asymmetric body, so each port lies at its body
                // end moved outward by X.
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                        new Position(0.75 * parFacetoFace - W1 + X, 0, 0), new Vector(1, 0, 0));

                // insulation: modelling equalizer insulation
                double insEqRadius = 0.1 * D1 + parInsulationThickness;
                // Plan-view distance between the start of the equalizer and the far end of its
                // horizontal run, ignoring z. For example, FacetoFace 0.4 and OffsetFrmValCen 0.2
                // give points (0.2, 0) and (0.15, 0.15), so the distance is about 0.158.
                double distHorizDirec = Math.Sqrt(Math.Pow((pts[0].X - pts[2].X), 2) + Math.Pow((pts[0].Y - pts[2].Y), 2));
                // The insulation radius is clamped when it would exceed either the horizontal run
                // or the clearance below the body.
                if (UtilityFunctions.CompareDoubleGreaterThan(insEqRadius, distHorizDirec) || UtilityFunctions.CompareDoubleGreaterThan(insEqRadius, parEqualizerClearance))
                {
                    // Worked case: D1 0.1 and insulation thickness 0.05 give a radius of 0.06.
                    // With clearance 0.05 and distance 0.158, the distance is the larger value, so
                    // the radius becomes 0.99·0.05 = 0.0495. If the distance were the smaller
                    // value, the radius would be 0.49 of it instead.
                    insEqRadius = UtilityFunctions.CompareDoubleGreaterThan(distHorizDirec, parEqualizerClearance) ? (0.99 * parEqualizerClearance) : 0.49 * distHorizDirec;
                }
                circle = Graphics3D.CreateCircle(new Position(0.5 * parFacetoFace, 0, -0.4 * D1), new Vector(0, 0, 1), insEqRadius);
                faces = Graphics3D.CreateBySingleSweepWCaps(lineString, circle, SkinningCornerOptions.CrossSectionPlaneStartPoint, SkinningBreakOptions.None, SkinningCrossSectionStart.Default, false);

                // "Equalizer_1" insulation
                m_Insulation.Outputs["Equalizer_1"] = faces[0];
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a symmetric body from ruled surfaces and cones, a vertical stem and cap at the
        /// centre, and a cross cylinder along z. It adds port-end insulation cylinders only where
        /// the port has both a non-zero X and a non-zero W1.
        /// </summary>
        void RunPDB2200(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Inputs/Outputs
            double D1 = 0, W1 = 0, TK1 = 0, X = 0, Depth = 0;

            try
            {
                // Width is required here because it sets the waist circle of the ruled surfaces
                // and the length of the z cylinder.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "Diameter", "Width");
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref D1, ref W1, ref TK1, ref X, ref Depth);

                // Body
                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-0.4 * parFacetoFace, 0, 0), new Vector(1, 0, 0), 0.7 * D1);
                // The ruled Body surface runs from a circle of radius 0.7·D1 at -0.4·FacetoFace to
                // a circle of radius 0.4·Width just below the centre, offset 0.1·D1 in -y. Of all
                // the surfaces, only this call passes the extra true argument.
                Circle3d circle2 = Graphics3D.CreateCircle(new Position(0, -0.1 * D1, 0), new Vector(-1, 0, 0), 0.4 * parWidth);
                m_Physical.Outputs["Body"] = Graphics3D.CreateRuledSurface(circle1, circle2, true);

                // "CheckValve 1"
                Position startPort = new Position(-0.5 * parFacetoFace, 0, 0);
                Position endPort = new Position(-0.4 * parFacetoFace, 0, 0);
                // End cone from the face at -0.5·FacetoFace inward to -0.4·FacetoFace, with radius
                // D1/2 at the face and 0.7·D1 where it meets the ruled body.
                m_Physical.Outputs["CheckValve_1"] = Graphics3D.CreateCone(startPort, endPort, D1 / 2.0, 0.7 * D1);

                // "CheckValve 2"
                circle1 = Graphics3D.CreateCircle(new Position(0, -0.1 * D1, 0), new Vector(1, 0, 0), 0.4 * parWidth);
                Circle3d circle3 = Graphics3D.CreateCircle(new Position(0.4 * parFacetoFace, 0, 0), new Vector(-1, 0, 0), 0.7 * D1);
                // Mirror of the Body surface, from the waist out to a circle at +0.4·FacetoFace.
                m_Physical.Outputs["CheckValve_2"] = Graphics3D.CreateRuledSurface(circle1, circle3);

                // "CheckValve 3"
                startPort.Set(0.5 * parFacetoFace, 0, 0);
                endPort.Set(0.4 * parFacetoFace, 0, 0);
                m_Physical.Outputs["CheckValve_3"] = Graphics3D.CreateCone(startPort, endPort, D1 / 2.0, 0.7 * D1);

                // "CheckValve 4"
                startPort.Set(0, 0.8 * parHeightFrmValCen, 0);
                endPort.Set(0, 0, 0);
                m_Physical.Outputs["CheckValve_4"] = Graphics3D.CreateCylinder(startPort, endPort, parDiameter);

                // "CheckValve 5"
                startPort.Set(0, 0.8 * parHeightFrmValCen, 0);
                endPort.Set(0, parHeightFrmValCen, 0);
                m_Physical.Outputs["CheckValve_5"] = Graphics3D.CreateCylinder(startPort, endPort, 0.8 * parDiameter);

                // "CheckValve 6"
                startPort.Set(-0.1 * parFacetoFace, 0, -parWidth / 2);
                endPort.Set(-0.1 * parFacetoFace, 0, parWidth / 2);
                // Cylinder centred at x = -0.1·FacetoFace and lying along z. Its length equals
                // Width and its diameter is 0.2·FacetoFace.
                m_Physical.Outputs["CheckValve_6"] = Graphics3D.CreateCylinder(startPort, endPort, 0.2 * parFacetoFace);

                // These nozzles use the same W1 and X sign convention as PDB2198.
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                        1, new Position(-0.5 * parFacetoFace + W1 - X, 0, 0), new Vector(-1, 0, 0));

                // Port 2 mirrors port 1 about the origin.
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                    2, new Position(0.5 * parFacetoFace - W1 + X, 0, 0), new Vector(1, 0, 0));

                // Insulated Circle cone body
                circle1 = Graphics3D.CreateCircle(new Position(-0.4 * parFacetoFace, 0, 0), new Vector(1, 0, 0), 0.7 * D1 + parInsulationThickness);
                circle2 = Graphics3D.CreateCircle(new Position(0, -0.1 * D1, 0), new Vector(-1, 0, 0), 0.4 * parWidth + parInsulationThickness);
                circle3 = Graphics3D.CreateCircle(new Position(0.4 * parFacetoFace, 0, 0), new Vector(-1, 0, 0), 0.7 * D1 + parInsulationThickness);
                m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateRuledSurface(circle1, circle2, true);

                // Insulated "CheckValve 1"
                Position startPort1 = new Position(-0.5 * parFacetoFace, 0, 0);
                Position endPort1 = new Position(-0.4 * parFacetoFace, 0, 0);
                m_Insulation.Outputs["CheckValve_1"] = Graphics3D.CreateCone(startPort1, endPort1, D1 / 2.0 + parInsulationThickness, 0.7 * D1 + parInsulationThickness);

                // Insulated "CheckValve 2"
                circle2 = Graphics3D.CreateCircle(new Position(0, -0.1 * D1, 0), new Vector(1, 0, 0), 0.4 * parWidth + parInsulationThickness);
                m_Insulation.Outputs["CheckValve_2"] = Graphics3D.CreateRuledSurface(circle2, circle3);

                // Insulated "CheckValve 3"
                startPort1.Set(0.5 * parFacetoFace, 0, 0);
                endPort1.Set(0.4 * parFacetoFace, 0, 0);
                m_Insulation.Outputs["CheckValve_3"] = Graphics3D.CreateCone(startPort1, endPort1, D1 / 2.0 + parInsulationThickness, 0.7 * D1 + parInsulationThickness);

                // Insulated "CheckValve 4"
                startPort1.Set(0, 0.8 * parHeightFrmValCen, 0);
                endPort1.Set(0, 0, 0);
                m_Insulation.Outputs["CheckValve_4"] = Graphics3D.CreateCylinder(startPort1, endPort1, parDiameter + 2 * parInsulationThickness);

                // Insulated "CheckValve 5"
                startPort1.Set(0, 0.8 * parHeightFrmValCen, 0);
                endPort1.Set(0, parHeightFrmValCen, 0);
                m_Insulation.Outputs["CheckValve_5"] = Graphics3D.CreateCylinder(startPort1, endPort1, 0.8 * parDiameter + 2 * parInsulationThickness);

                // Insulated "CheckValve 6"
                startPort1.Set(-0.1 * parFacetoFace, 0, -parWidth / 2-parInsulationThickness);
                // The insulated z cylinder is also longer by one thickness at each end.
                endPort1.Set(-0.1 * parFacetoFace, 0, parWidth / 2+parInsulationThickness);
                m_Insulation.Outputs["CheckValve_6"] = Graphics3D.CreateCylinder(startPort1, endPort1, 0.2 * parFacetoFace + 2 * parInsulationThickness);

                // insulation outputs (vairable number of stroking cones)
                int coneNumberStartOutput = 7;
                // Both X and W1 of port 1 must be non-zero for this output.
                if (!UtilityFunctions.CompareDoubleEqualTo(X, 0) && !UtilityFunctions.CompareDoubleEqualTo(W1, 0))
                {
                    // StroakingCone:-THIS OUTPUT WILL BE CREATED BASED ON VALUES OF WALL THICKNESS (W1),(TK1), AND OFFSET VALUE (X)
                    startPort1.Set(-parFacetoFace / 2.0, 0, 0);
                    // The cylinder runs from the port-1 face inward by W1 plus one insulation
                    // thickness, with diameter TK1 plus twice the thickness.
                    endPort1.Set(-parFacetoFace / 2.0 + W1 + parInsulationThickness, 0, 0);
                    m_Insulation.Outputs["CheckValve_" + coneNumberStartOutput.ToString()] = Graphics3D.CreateCylinder(startPort1, endPort1, TK1 + 2 * parInsulationThickness);
                    coneNumberStartOutput++;
                }
                // PORT 2
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref D1, ref W1, ref TK1, ref X, ref Depth);
                if (!UtilityFunctions.CompareDoubleEqualTo(X, 0) && !UtilityFunctions.CompareDoubleEqualTo(W1, 0))
                {
                    // StroakingCone:-THIS OUTPUT WILL BE CREATED BASED ON VALUES OF WALL THICKNESS (W1),(TK1), AND OFFSET VALUE (X)
                    startPort1.Set(parFacetoFace / 2.0, 0, 0);
                    // Mirror of the port-1 cylinder, running inward from +FacetoFace/2.
                    endPort1.Set(parFacetoFace / 2.0 - W1 - parInsulationThickness, 0, 0);
                    m_Insulation.Outputs["CheckValve_" + coneNumberStartOutput.ToString()] = Graphics3D.CreateCylinder(startPort1, endPort1, TK1 + 2 * parInsulationThickness);
                    coneNumberStartOutput++;
                }
            }

            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a double-cone body meeting at the centre, a vertical cylinder through it, and
        /// port-end insulation cylinders where W1 exceeds 1E-6.
        /// </summary>
        void RunPDB2232(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Inputs/Outputs
            double D1 = 0, W1 = 0, TK1 = 0, X = 0, Depth = 0;

            try
            {
                // Check parameter values
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "HeightFrmValCen");

                // When Diameter is zero, the vertical cylinder falls back to half of FacetoFace.
                // For example, FacetoFace 0.3 gives a diameter of 0.15.
                double xyDia = UtilityFunctions.CompareDoubleEqualTo(parDiameter, 0) ? (0.5 * parFacetoFace) : parDiameter;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref D1, ref W1, ref TK1, ref X, ref Depth);

                // output 1 - Left cone 
                Position Pport1 = new Position(-0.5 * parFacetoFace + W1, 0, 0);
                Position Pport2 = new Position(0, 0, 0);
                // Left cone from the port-1 body end at -0.5·FacetoFace + W1 to the centre. It is
                // passed D1/2 at the end and 0.5·HeightFrmValCen at the centre.
                m_Physical.Outputs["Body"] = Graphics3D.CreateCone(Pport1, Pport2, D1 / 2.0, 0.5 * parHeightFrmValCen);

                // Insulation for output 1 - Left cone 
                m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCone(Pport1, Pport2, D1 / 2.0 + parInsulationThickness, 0.5 * parHeightFrmValCen + parInsulationThickness);

                // output 2 - right cone 
                Pport1.Set(0, 0, 0);
                Pport2.Set(0.5 * parFacetoFace - W1, 0, 0);
                // Right cone reversing the left one, from the centre to 0.5·FacetoFace - W1. Both
                // cones use port 1's W1.
                m_Physical.Outputs["MainBodyRighttCone"] = Graphics3D.CreateCone(Pport1, Pport2, 0.5 * parHeightFrmValCen, D1 / 2.0);

                // Insulation for output 2 - right cone 
                m_Insulation.Outputs["MainBodyRighttConeIns"] = Graphics3D.CreateCone(Pport1, Pport2, 0.5 * parHeightFrmValCen + parInsulationThickness, D1 / 2.0 + parInsulationThickness);

                // VerticalCylinder
                Pport1.Set(0, -0.5 * parHeightFrmValCen, 0);
                // The vertical cylinder extends 0.5·HeightFrmValCen below the centre and
                // HeightFrmValCen above it.
                Pport2.Set(0, parHeightFrmValCen, 0);
                m_Physical.Outputs["VerticalCylinder"] = Graphics3D.CreateCylinder(Pport1, Pport2, xyDia);

                // Insulation for VerticalCylinder
                Pport1.Set(0, -0.5 * parHeightFrmValCen - parInsulationThickness, 0);
                Pport2.Set(0, parHeightFrmValCen + parInsulationThickness, 0);
                // Insulation diameter is capped at FacetoFace. For example, a diameter of 0.2,
                // thickness 0.05 and FacetoFace 0.25 give min(0.3, 0.25) = 0.25.
                m_Insulation.Outputs["VerticalCylinderIns"] = Graphics3D.CreateCylinder(Pport1, Pport2, Math.Min(xyDia + 2 * parInsulationThickness, parFacetoFace));


                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                    1, new Position(-0.5 * parFacetoFace + W1 - X, 0, 0), new Vector(-1, 0, 0));

                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                       2, new Position(0.5 * parFacetoFace - W1 + X, 0, 0), new Vector(1, 0, 0));

                // insulation outputs

                // port1 insulating cyclinder - THIS OUTPUT WILL BE CREATED BASED ON VALUES OF WALL THICKNESS (W1),(TK1),AND OFFSET VALUE (X)
                if (UtilityFunctions.CompareDoubleGreaterThan(W1,1E-6))
                {
                    Pport1.Set(-0.5 * parFacetoFace, 0, 0);
                    Pport2.Set(-0.5 * parFacetoFace + W1 + parInsulationThickness, 0, 0);
                    m_Insulation.Outputs["Port1Ins"] = Graphics3D.CreateCylinder(Pport1, Pport2, Math.Max(TK1, D1) + 2 * parInsulationThickness);
                }

                // Must follow the port-1 insulation block, because it replaces all the port locals
                // with port 2 values.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref D1, ref W1, ref TK1, ref X, ref Depth);
                // port2 insulating cyclinder - THIS OUTPUT WILL BE CREATED BASED ON VALUES OF WALL THICKNESS (W1),(TK1),AND OFFSET VALUE (X)
                if (UtilityFunctions.CompareDoubleGreaterThan(W1, 1E-6))
                {
                    Pport1.Set(0.5 * parFacetoFace, 0, 0);
                    Pport2.Set(0.5 * parFacetoFace - W1 - parInsulationThickness, 0, 0);
                    m_Insulation.Outputs["Port2Ins"] = Graphics3D.CreateCylinder(Pport1, Pport2, Math.Max(TK1, D1) + 2 * parInsulationThickness);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a straight cylinder body with a box-shaped web above it, and port-end insulation
        /// where W1 exceeds 1E-6. Its nozzles sit exactly at ±FacetoFace/2, without the W1 and X
        /// adjustment used by the other variants.
        /// </summary>
        void RunPDB2255(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Inputs/Outputs
            double D1 = 0, W1 = 0, TK1 = 0, X = 0, Depth = 0;

            try
            {
                // Check for Zero values
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                // Geting port 1 parameters values.  Ignore return value
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref D1, ref W1, ref TK1, ref X, ref Depth);

                // When Height is zero, the web height falls back to 1.1·TK1 of port 1.
                double HeightVal = UtilityFunctions.CompareDoubleEqualTo(parHeight, 0) ? (1.1 * TK1) : parHeight;

                Position Pport1 = new Position(-0.5 * parFacetoFace + W1, 0, 0);
                Position Pport2 = new Position(0.5 * parFacetoFace - W1, 0, 0);

                //Body
                m_Physical.Outputs["Body"] = Graphics3D.CreateCylinder(Pport1, Pport2, D1);
                // insulation
                m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(Pport1, Pport2, D1 + 2 * parInsulationThickness);

                // "Web"
                Pport1.Set(-0.5 * parFacetoFace + W1, 0.5 * D1, -0.2 * D1);
                Pport2.Set(0.5 * parFacetoFace - W1, HeightVal - 0.5 * TK1, 0.2 * D1);
                // The web runs from the top of the pipe (y = 0.5·D1) up to HeightVal - 0.5·TK1,
                // spans the body length, and is 0.4·D1 thick along z.
                m_Physical.Outputs["Web"] = Graphics3D.CreateBox(Pport1, Pport2);
                // If W1 is larger than the insulation thickness, the web insulation grows by one
                // thickness in x, z and at the top. Otherwise it spans the full FacetoFace in x.
                // Either way, the bottom stays at 0.5·D1.
                if (UtilityFunctions.CompareDoubleGreaterThan(W1, parInsulationThickness))
                {
                    Pport1.Set(-0.5 * parFacetoFace + W1 - parInsulationThickness, 0.5 * D1, -0.2 * D1 - parInsulationThickness);
                    Pport2.Set(0.5 * parFacetoFace - W1 + parInsulationThickness, HeightVal - 0.5 * TK1 + parInsulationThickness, 0.2 * D1 + parInsulationThickness);
                }
                else
                {
                    Pport1.Set(-0.5 * parFacetoFace, 0.5 * D1, -0.2 * D1 - parInsulationThickness);
                    Pport2.Set(0.5 * parFacetoFace, HeightVal - 0.5 * TK1 + parInsulationThickness,0.2 * D1 + parInsulationThickness);
                }
                // Web's Insulation
                m_Insulation.Outputs["webIns"] = Graphics3D.CreateBox(Pport1, Pport2);

                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1,
                        new Position(-0.5 * parFacetoFace, 0, 0), new Vector(-1, 0, 0));
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                        new Position(0.5 * parFacetoFace, 0, 0), new Vector(1, 0, 0));

                // insulation outputs
                if (UtilityFunctions.CompareDoubleGreaterThan(W1,1E-6))
                {
                    // port1:insulating cyclinder - THIS OUTPUT WILL BE CREATED BASED ON VALUES OF WALL THICKNESS (W1),(TK1),AND OFFSET VALUE (X)
                    Pport1.Set(-0.5 * parFacetoFace, 0, 0);
                    // Keeps the insulation cylinder from passing the opposite face. For example,
                    // FacetoFace 0.3, W1 0.02 and thickness 0.05 give 0.3 > 0.07, so it ends at
                    // -0.15 + 0.07 = -0.08. If FacetoFace were 0.06, it would end at +0.03.
                    if (UtilityFunctions.CompareDoubleGreaterThan(parFacetoFace, (W1 + parInsulationThickness)))
                    {
                        Pport2.Set(-0.5 * parFacetoFace + W1 + parInsulationThickness, 0, 0);
                    }
                    else
                    {
                        Pport2.Set(0.5 * parFacetoFace, 0, 0);
                    }
                    m_Insulation.Outputs["Port1Ins"] = Graphics3D.CreateCylinder(Pport1, Pport2, Math.Max(TK1, D1) + 2 * parInsulationThickness);
                }

                // Port 2 data replaces port 1's values here, so the port-2 cylinder uses port 2's
                // W1, TK1 and D1.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref D1, ref W1, ref TK1, ref X, ref Depth);

                if (UtilityFunctions.CompareDoubleGreaterThan(W1, 1E-6))
                {
                    // port 2:insulating cyclinder - THIS OUTPUT WILL BE CREATED BASED ON VALUES OF WALL THICKNESS (W1),(TK1),AND OFFSET VALUE (X)
                    Pport1.Set(0.5 * parFacetoFace, 0, 0);
                    // Same clamp as for port 1, mirrored: when W1 plus the thickness reaches
                    // FacetoFace, the cylinder stops at -FacetoFace/2.
                    if (UtilityFunctions.CompareDoubleGreaterThan(parFacetoFace, (W1 + parInsulationThickness)))
                    {
                        Pport2.Set(0.5 * parFacetoFace - W1 - parInsulationThickness, 0, 0);
                    }
                    else
                    {
                        Pport2.Set(-0.5 * parFacetoFace, 0, 0);
                    }

                    m_Insulation.Outputs["Port2Ins"] = Graphics3D.CreateCylinder(Pport1, Pport2, Math.Max(TK1, D1) + 2 * parInsulationThickness);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
