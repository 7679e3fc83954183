/*
 * Builds the 3D symbol graphics for several check-valve styles by adding solids and pipe nozzles
 * to the m_Physical and m_Insulation output collections. Each method reads per-port pipe and
 * flange sizes through GetPipingPortData. It fills in defaults for zero-valued par fields, then
 * places cylinders, boxes, revolved profiles and a torus about the valve centre at the origin. Two
 * methods emit both physical and insulation outputs, while the nipple-ended variant emits
 * insulation only and picks its shapes from partDataBasis. Two Position objects are reused through
 * Set, so each output uses whatever coordinates were set just before it.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;

    public partial class CheckValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Method for creating physical aspect output for PDB# : 3183.
        /// </summary>
        /// <param name = "pipeComponent">Pipe component instance.</param>
        /// <param name = "connection">Active connection.</param>
        private void RunPDB3183(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check for zero value parameters and insert corrective value if zero value is found
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoFace" });

                // One slot per port: slot i receives the data of port i + 1, written through the
                // ref arguments of the five calls below.
                double[] pipeDiam = new double[5];
                double[] flangeDiam = new double[5];
                double[] flangeThick = new double[5];
                double[] cptOffset = new double[5];
                double[] depth = new double[5];
                UtilityFunctions.GetPipingPortData(1, pipeComponent,
                                    ref pipeDiam[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0],
                                    true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent,
                                    ref pipeDiam[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1],
                                    true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent,
                                    ref pipeDiam[2], ref flangeThick[2], ref flangeDiam[2], ref cptOffset[2], ref depth[2],
                                    true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent,
                                    ref pipeDiam[3], ref flangeThick[3], ref flangeDiam[3], ref cptOffset[3], ref depth[3],
                                    true);
                UtilityFunctions.GetPipingPortData(5, pipeComponent,
                                    ref pipeDiam[4], ref flangeThick[4], ref flangeDiam[4], ref cptOffset[4], ref depth[4],
                                    true);

                // parDiameter is not a local here, so this default is written back to the field.
                // For example, a face-to-face of 0.3 gives a diameter of 0.15.
                if (UtilityFunctions.CompareDoubleEqualTo(parDiameter, 0))
                {
                    parDiameter = 0.5 * parFacetoFace;
                }

                // The main run lies along X, centred on the origin, so ports 1 and 2 sit at plus
                // and minus half the face-to-face.
                Position startPosition = new Position(-parFacetoFace / 2, 0, 0);
                Position endPosition = new Position(parFacetoFace / 2, 0, 0);
                m_Physical.Outputs.Add("Output1", Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam[0]));
                // Insulation outputs add the insulation thickness on both sides, hence twice the
                // thickness on the diameter.
                m_Insulation.Outputs.Add("InsOutput1", Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam[0] + 2 * parInsulationThickness));

                // The jacket inlet runs straight through the centre along Z, between ports 3 and
                // 4, sized by the larger of their pipe diameters.
                startPosition.Set(0, 0, parZOffJacketInlet);
                endPosition.Set(0, 0, -parZOffJacketInlet);
                m_Physical.Outputs.Add("Output2", Graphics3D.CreateCylinder(startPosition, endPosition, Math.Max(pipeDiam[2], pipeDiam[3])));

                // This repeats the diameter used for Output2 for the insulated copy. The variable
                // is reassigned further down to the insulated body diameter.
                double maxPipeDiam = Math.Max(pipeDiam[2], pipeDiam[3]);
                m_Insulation.Outputs.Add("InsOutput2", Graphics3D.CreateCylinder(startPosition, endPosition, maxPipeDiam + 2 * parInsulationThickness));

                // After these two lines, startPosition stays at the origin until the torus is
                // placed. Both revolutions below use it as the point on their Y axis, so moving it
                // earlier would shift the body off centre.
                startPosition.Set(0, 0, 0);
                // The jacket outlet points down the negative Y axis to port 5.
                endPosition.Set(0, -parYOffJacketOutlet, 0);
                m_Physical.Outputs.Add("Output3", Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam[4]));
                m_Insulation.Outputs.Add("InsOutput3", Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam[4] + 2 * parInsulationThickness));

                // The body profile is an open outline in the XY plane. It runs from the axis out
                // to the body radius at 0.775 of the height, then down to 0.725 of the outlet
                // offset, and closes back to the axis with a quarter ellipse.
                Collection<ICurve> edges = new Collection<ICurve>();
                Line3d line1 = Graphics3D.CreateLine(new Position(0, 0.775 * parHeightFrmValCen, 0), new Position(0.5 * parDiameter, 0.775 * parHeightFrmValCen, 0));
                Line3d line2 = Graphics3D.CreateLine(new Position(0.5 * parDiameter, 0.775 * parHeightFrmValCen, 0), new Position(0.5 * parDiameter, -0.725 * parYOffJacketOutlet, 0));
                EllipticalArc3d arc;
                // The ellipse has a vertical semi-axis of 0.075 times the outlet offset and a
                // horizontal semi-axis of half the diameter. The ratio passed on is kept at most 1
                // by making the longer semi-axis the major vector. For example, an outlet offset
                // of 0.4 and a diameter of 0.05 give 0.03 / 0.025 = 1.2, so the branch below is
                // taken.
                double ratio = 0.075 * parYOffJacketOutlet / (0.5 * parDiameter);
                if (UtilityFunctions.CompareDoubleGreaterThan(ratio, 1))
                {
                    // Continuing the example, the ratio becomes 0.025 / 0.03, about 0.83, and the
                    // major vector points along negative Y with length 0.03. The start angle
                    // changes with the axis choice.
                    ratio = 0.5 * parDiameter / (0.075 * parYOffJacketOutlet);
                    arc = Graphics3D.CreateEllipticalArc(new Position(0, -0.725 * parYOffJacketOutlet, 0), new Vector(0, 0, -1), new Vector(0, -0.075 * parYOffJacketOutlet, 0), ratio, -Math.PI / 2, Math.PI / 2);
                }
                else
                {
                    // Here the major vector lies along X with length half the diameter, and the
                    // arc starts at angle 0.
                    arc = Graphics3D.CreateEllipticalArc(new Position(0, -0.725 * parYOffJacketOutlet, 0), new Vector(0, 0, -1), new Vector(0.5 * parDiameter, 0, 0), ratio, 0, Math.PI / 2);
                }
                edges.Add(line1);
                edges.Add(line2);
                edges.Add(arc);

                // A full 2π revolution about the Y axis through the origin turns the outline into
                // a solid body.
                m_Physical.Outputs.Add("Body", Graphics3D.CreateRevolution(Graphics3D.CreateComplexString(edges), new Vector(0, 1, 0), startPosition, 2 * Math.PI));

                // The cap is a quarter ellipse centred at 0.875 of the height, with a horizontal
                // semi-axis of 0.4 times the diameter and a vertical semi-axis of 0.05 times the
                // height. The same swap keeps the ratio at most 1. For example, a height of 0.2
                // and a diameter of 0.15 give 0.01 / 0.06, so the else branch is used.
                ratio = 0.05 * parHeightFrmValCen / (0.4 * parDiameter);
                if (UtilityFunctions.CompareDoubleGreaterThan(ratio, 1))
                {
                    ratio = 0.4 * parDiameter / (0.05 * parHeightFrmValCen);
                    arc = Graphics3D.CreateEllipticalArc(new Position(0, 0.875 * parHeightFrmValCen, 0), new Vector(0, 0, -1), new Vector(0, 0.05 * parHeightFrmValCen, 0), ratio, 0, Math.PI / 2);
                }
                else
                {
                    arc = Graphics3D.CreateEllipticalArc(new Position(0, 0.875 * parHeightFrmValCen, 0), new Vector(0, 0, -1), new Vector(0.4 * parDiameter, 0, 0), ratio, -Math.PI / 2, Math.PI / 2);
                }

                // This edge drops from the cap's outer rim at 0.875 of the height to the top of
                // the body at 0.775 of the height, joining the cap to the body.
                line1 = Graphics3D.CreateLine(new Position(0.4 * parDiameter, 0.875 * parHeightFrmValCen, 0), new Position(0.4 * parDiameter, 0.775 * parHeightFrmValCen, 0));
                // Clearing reuses the same collection for the cap profile. The Body output has
                // already been built from the earlier edges, so clearing it is safe only at this
                // point.
                edges.Clear();
                edges.Add(arc);
                edges.Add(line1);

                m_Physical.Outputs.Add("Output5", Graphics3D.CreateRevolution(Graphics3D.CreateComplexString(edges), new Vector(0, 1, 0), startPosition, 2 * Math.PI));
                // The centre works out to 0.9625 of the height. For example, a height of 0.2
                // places it at y = 0.1925.
                startPosition.Set(0, 0.925 * parHeightFrmValCen + 0.075 * parHeightFrmValCen / 2, 0);
                // The two radii are 0.03 and 0.0075 times the height, which for a height of 0.2
                // gives 0.006 and 0.0015.
                m_Physical.Outputs.Add("Output6", Graphics3D.CreateTorus(startPosition, new Vector(0, 0, 1), new Vector(0, 1, 0), 0.0375 * parHeightFrmValCen - 0.0075 * parHeightFrmValCen, 0.015 * parHeightFrmValCen / 2));

                // Each nozzle sits at the open end of its cylinder, with a direction vector
                // pointing outward from the valve centre.
                Position portLocation = new Position(-parFacetoFace / 2, 0, 0);
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, portLocation, new Vector(-1, 0, 0), true));
                portLocation.Set(parFacetoFace / 2, 0, 0);
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, portLocation, new Vector(1, 0, 0), true));
                portLocation.Set(0, 0, parZOffJacketInlet);
                m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, portLocation, new Vector(0, 0, 1), true));
                portLocation.Set(0, 0, -parZOffJacketInlet);
                m_Physical.Outputs.Add("PNoz4", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, portLocation, new Vector(0, 0, -1), true));
                portLocation.Set(0, -parYOffJacketOutlet, 0);
                m_Physical.Outputs.Add("PNoz5", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 5, portLocation, new Vector(0, -1, 0), true));

                // The insulated body spans from 0.85 of the outlet offset below the centre to the
                // full height above it, with the insulation thickness added at both ends.
                startPosition.Set(0, -0.85 * parYOffJacketOutlet - parInsulationThickness, 0);
                endPosition.Set(0, parHeightFrmValCen + parInsulationThickness, 0);
                // The insulated body diameter is capped at the face-to-face. For example, a
                // diameter of 0.15 and a thickness of 0.05 give 0.25, which a face-to-face of 0.2
                // limits to 0.2.
                maxPipeDiam = Math.Min(parDiameter + 2 * parInsulationThickness, parFacetoFace);
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(startPosition, endPosition, maxPipeDiam));

                // A port gets an insulation stub only when its flange thickness is non-zero.
                // Each stub starts at the port face and grows inward by that thickness plus
                // parInsulationThickness.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick[0], 0))
                {
                    startPosition.Set(-parFacetoFace / 2, 0, 0);
                    endPosition.Set(-parFacetoFace / 2 + flangeThick[0] + parInsulationThickness, 0, 0);
                    m_Insulation.Outputs.Add("InsPNoz1", Graphics3D.CreateCylinder(startPosition, endPosition, flangeDiam[0] + 2 * parInsulationThickness));
                }
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick[1], 0))
                {
                    startPosition.Set(parFacetoFace / 2, 0, 0);
                    endPosition.Set(parFacetoFace / 2 - flangeThick[1] - parInsulationThickness, 0, 0);
                    m_Insulation.Outputs.Add("InsPNoz2", Graphics3D.CreateCylinder(startPosition, endPosition, flangeDiam[1] + 2 * parInsulationThickness));
                }
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick[2], 0))
                {
                    startPosition.Set(0, 0, parZOffJacketInlet);
                    endPosition.Set(0, 0, parZOffJacketInlet - flangeThick[2] - parInsulationThickness);
                    m_Insulation.Outputs.Add("InsPNoz3", Graphics3D.CreateCylinder(startPosition, endPosition, flangeDiam[2] + 2 * parInsulationThickness));
                }
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick[3], 0))
                {
                    startPosition.Set(0, 0, -parZOffJacketInlet);
                    endPosition.Set(0, 0, -parZOffJacketInlet + flangeThick[3] + parInsulationThickness);
                    m_Insulation.Outputs.Add("InsPNoz4", Graphics3D.CreateCylinder(startPosition, endPosition, flangeDiam[3] + 2 * parInsulationThickness));
                }
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick[4], 0))
                {
                    // Port 5 faces negative Y, so its stub grows upward from the outlet face
                    // towards the centre.
                    startPosition.Set(0, -parYOffJacketOutlet, 0);
                    endPosition.Set(0, -parYOffJacketOutlet + flangeThick[4] + parInsulationThickness, 0);
                    m_Insulation.Outputs.Add("InsPNoz5", Graphics3D.CreateCylinder(startPosition, endPosition, flangeDiam[4] + 2 * parInsulationThickness));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Method for creating insulation aspect output for check valve with nipple ends.
        /// </summary>
        /// <param name = "pipeComponent">Pipe component instance.</param>
        /// <param name = "connection">Active connection.</param>
        private void RunCheckVWithNippleEnds(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // All port values start at zero and are overwritten by the GetPipingPortData calls
            // below.
            double pipeDiam1 = 0, flangeDiam1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick1 = 0, flangeThick2 = 0, cptOffset1 = 0, cptOffset2 = 0, depth1 = 0, depth2 = 0;
            try
            {
                double nippleLength = 0;
                // Bases 2856, 2858 and 2860 take the nipple length directly. Bases 2857, 2859 and
                // 2861 derive it, and any other basis leaves it at 0.
                if (partDataBasis == 2856 || partDataBasis == 2858 || partDataBasis == 2860)
                {
                    nippleLength = parNippleLength;
                }
                else if (partDataBasis == 2857 || partDataBasis == 2859 || partDataBasis == 2861)
                {
                    // Each nipple takes half of the length the end-to-end adds beyond the valve
                    // face-to-face. For example, 0.5 and 0.3 give nipples of 0.1.
                    nippleLength = (parEndtoEnd - parValveFacetoFace) / 2;
                }
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                          ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2,
                                ref cptOffset2, ref depth2, true);

                double maxPipDiam = 0;
                // When the pipe diameter exceeds the flange diameter reported for the port,
                // 1.6 times the pipe diameter is used instead. For example, a pipe of 0.1 gives
                // 0.16.
                if (UtilityFunctions.CompareDoubleGreaterThan(pipeDiam1, flangeDiam1))
                {
                    maxPipDiam = 1.6 * pipeDiam1;
                }
                else
                {
                    maxPipDiam = flangeDiam1;
                }
                // Port 2 uses the same rule as port 1, so each end can differ.
                double port2EndDiam = 0;
                if (UtilityFunctions.CompareDoubleGreaterThan(pipeDiam2, flangeDiam2))
                {
                    port2EndDiam = 1.6 * pipeDiam2;
                }
                else
                {
                    port2EndDiam = flangeDiam2;
                }
                // The body size follows the larger of the two end diameters.
                double maxPortDiam = Math.Max(maxPipDiam, port2EndDiam);
                // For example, maxPortDiam 0.1 and parHeightFrmValCen 0.2 give bodyDiameter = 0.8 *
                // (0.05 + 0.2) = 0.2. With an insulation thickness of 0.025, insBodyDiameter = 0.34 +
                // 0.05 = 0.39.
                double bodyDiameter = 0.8 * (0.5 * maxPortDiam + parHeightFrmValCen);
                double insBodyDiameter = 1.7 * bodyDiameter + 2 * parInsulationThickness;
                // The insulated body diameter is limited so that its radius never exceeds the height
                // from the valve centre. In the example above, half of 0.39 is 0.195, which is
                // under 0.2, so the value is kept.
                if (UtilityFunctions.CompareDoubleGreaterThan(insBodyDiameter / 2, parHeightFrmValCen))
                {
                    insBodyDiameter = 2 * parHeightFrmValCen;

                }
                // Body insulation covers only the valve between its faces. The nipples are covered
                // separately outward from each face.
                Position startPosition = new Position(-parValveFacetoFace / 2, 0, 0);
                Position endPosition = new Position(parValveFacetoFace / 2, 0, 0);
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(startPosition, endPosition, insBodyDiameter));

                startPosition.Set(-parValveFacetoFace / 2, 0, 0);
                // The port 1 nipple runs from the left valve face further along negative X by the
                // nipple length. The port 2 nipple mirrors it on the positive side.
                endPosition.Set(-parValveFacetoFace / 2 - nippleLength, 0, 0);
                m_Insulation.Outputs.Add("INSBody2", Graphics3D.CreateCylinder(startPosition, endPosition, maxPipDiam + 2 * parInsulationThickness));
                startPosition.Set(parValveFacetoFace / 2, 0, 0);
                endPosition.Set(parValveFacetoFace / 2 + nippleLength, 0, 0);
                m_Insulation.Outputs.Add("INSBody3", Graphics3D.CreateCylinder(startPosition, endPosition, port2EndDiam + 2 * parInsulationThickness));

                // For these bases a box reaches from 0.45 of the body diameter up to the full
                // height. Its X extent is 0.8 of the face-to-face and its Z extent is 0.7 of the
                // body diameter, each widened by the insulation thickness on both sides.
                if (partDataBasis == 2856 || partDataBasis == 2857 ||
                    partDataBasis == 2858 || partDataBasis == 2859)
                {
                    startPosition.Set(-parValveFacetoFace * 0.4 - parInsulationThickness, bodyDiameter * 0.45, bodyDiameter * 0.35 + parInsulationThickness);
                    endPosition.Set(parValveFacetoFace * 0.4 + parInsulationThickness, parHeightFrmValCen, -bodyDiameter * 0.35 - parInsulationThickness);
                    m_Insulation.Outputs.Add("InsBody4", Graphics3D.CreateBox(startPosition, endPosition));
                }

                // This condition and the one above never hold together, so the shared output name
                // InsBody4 is added only once.
                if (partDataBasis == 2860 || partDataBasis == 2861)
                {
                    // The spindle sleeve runs from half the body diameter up by a quarter of the
                    // remaining height to the top.
                    double spindleDiam = 0.5 * parValveFacetoFace + 2 * parInsulationThickness;
                    // The sleeve diameter is half the valve face-to-face plus twice the insulation
                    // thickness. Its top sits a quarter of the way from 0.45 of the body diameter
                    // to the full height, measured from half the body diameter.
                    startPosition.Set(0, bodyDiameter * 0.5, 0);
                    endPosition.Set(0, bodyDiameter * 0.5 + 0.25 * (parHeightFrmValCen - bodyDiameter * 0.45), 0);
                    m_Insulation.Outputs.Add("InsBody4", Graphics3D.CreateCylinder(startPosition, endPosition, spindleDiam));
                    startPosition.Set(-parValveFacetoFace * 0.4 - parInsulationThickness, bodyDiameter * 0.45, bodyDiameter * 0.35 + parInsulationThickness);
                    endPosition.Set(parValveFacetoFace * 0.4 + parInsulationThickness, parHeightFrmValCen, -bodyDiameter * 0.35 - parInsulationThickness);
                    m_Insulation.Outputs.Add("InsBody5", Graphics3D.CreateBox(startPosition, endPosition));
                }
                // Output of insulated aspect.
                int portIndex = 1;
                // A stub is drawn only when both the flange thickness and the flange diameter are
                // non-zero.
                if (!(UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0) || UtilityFunctions.CompareDoubleEqualTo(flangeDiam1, 0)))
                {
                    // The port 1 stub starts at the outer end of its nipple and grows inward by
                    // the flange thickness plus the insulation thickness.
                    startPosition.Set(-parValveFacetoFace / 2 - nippleLength, 0, 0);
                    endPosition.Set(-parValveFacetoFace / 2 - nippleLength + flangeThick1 + parInsulationThickness, 0, 0);
                    // When the stub would be longer than the whole valve plus both nipples, its
                    // end is clamped to the far nipple end. For example, a face-to-face of 0.1
                    // with no nipples, a flange of 0.08 and insulation of 0.05 give 0.13, which
                    // exceeds 0.1, so the end moves to x = 0.05.
                    if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness + flangeThick1, parValveFacetoFace + 2 * nippleLength))
                    {
                        endPosition.Set(parValveFacetoFace / 2 + nippleLength, 0, 0);
                    }
                    double insCylDiam = flangeDiam1 + 2 * parInsulationThickness; ;
                    m_Insulation.Outputs.Add("InsVal_" + portIndex.ToString(), Graphics3D.CreateCylinder(startPosition, endPosition, insCylDiam));
                    // The index advances only when a port 1 stub is made. The port 2 stub is
                    // therefore named InsVal_2 after one, or InsVal_1 when port 1 has none.
                    portIndex++;
                }
                if (!(UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0) || UtilityFunctions.CompareDoubleEqualTo(flangeDiam2, 0)))
                {
                    startPosition.Set(parValveFacetoFace / 2 + nippleLength, 0, 0);
                    endPosition.Set(parValveFacetoFace / 2 + nippleLength - flangeThick2 - parInsulationThickness, 0, 0);
                    // This is the same clamp mirrored, pulling the end back to the far left nipple
                    // end.
                    if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick2 + parInsulationThickness, parValveFacetoFace + 2 * nippleLength))
                    {
                        endPosition.Set(-parValveFacetoFace / 2 - nippleLength, 0, 0);
                    }
                    double insCylDiam = flangeDiam2 + 2 * parInsulationThickness; ;
                    m_Insulation.Outputs.Add("InsVal_" + portIndex.ToString(), Graphics3D.CreateCylinder(startPosition, endPosition, insCylDiam));
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Method for creating physical aspect output for PDB# : 3146.
        /// </summary>
        /// <param name = "pipeComponent">Pipe component instance.</param>
        /// <param name = "connection">Active connection.</param>
        private void RunPDB3146(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check for zero value parameters and insert corrective value if zero value is found
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoFace" });

                // parWidth is a field, so this default persists for later reads. For example, a
                // face-to-face of 0.3 gives a width of 0.15.
                if (UtilityFunctions.CompareDoubleEqualTo(parWidth, 0))
                {
                    parWidth = 0.5 * parFacetoFace;
                }
                // The result is the diagonal of a square of side parWidth, so the vertical
                // cylinder matches the corners of the top box. For example, a width of 0.1 gives
                // about 0.1414.
                double pipeDiameter = Math.Sqrt(2 * parWidth * parWidth);

                // This style has four ports, and slot i holds the data of port i + 1.
                double[] pipeDiam = new double[4];
                double[] flangeDiam = new double[4];
                double[] flangeThick = new double[4];
                double[] cptOffset = new double[4];
                double[] depth = new double[4];

                UtilityFunctions.GetPipingPortData(1, pipeComponent,
                                    ref pipeDiam[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0],
                                    true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent,
                                    ref pipeDiam[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1],
                                    true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent,
                                    ref pipeDiam[2], ref flangeThick[2], ref flangeDiam[2], ref cptOffset[2], ref depth[2],
                                    true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent,
                                    ref pipeDiam[3], ref flangeThick[3], ref flangeDiam[3], ref cptOffset[3], ref depth[3],
                                    true);

                // The main run lies along X between the two end ports, sized by the port 1 pipe
                // diameter.
                Position startPosition = new Position(-parFacetoFace / 2, 0, 0);
                Position endPosition = new Position(parFacetoFace / 2, 0, 0);
                Projection3d cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam[0]);
                m_Physical.Outputs.Add("ValBodyCyl", cylinder);

                cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam[0] + 2 * parInsulationThickness);
                m_Insulation.Outputs.Add("InsValveBodyCyl", cylinder);

                // The vertical body runs from 0.8 of the height down to 0.75 of the outlet offset,
                // where the outlet stub begins.
                startPosition.Set(0, 0.8 * parHeightFrmValCen, 0);
                endPosition.Set(0, -0.75 * parYOffJacketOutlet, 0);
                cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiameter);
                m_Physical.Outputs.Add("Output2", cylinder);

                // The top box is a square of side parWidth about the Y axis and spans from 0.8 of
                // the height to the full height.
                startPosition.Set(-parWidth / 2, 0.8 * parHeightFrmValCen, -parWidth / 2);
                endPosition.Set(parWidth / 2, parHeightFrmValCen, parWidth / 2);
                Projection3d box = Graphics3D.CreateBox(startPosition, endPosition);
                m_Physical.Outputs.Add("Output3", box);

                // The jacket branch uses whichever is larger, the pipe diameter or the flange
                // diameter of port 3. Port 4 is handled the same way below.
                double maxPipeDiam = UtilityFunctions.CompareDoubleLessThan(pipeDiam[2], flangeDiam[2]) ? flangeDiam[2] : pipeDiam[2];

                // The jacket inlet branch starts on the Y axis at the inlet offset and runs along
                // positive Z to port 3.
                startPosition.Set(0, parYOffJacketInlet, 0);
                endPosition.Set(0, parYOffJacketInlet, parZOffJacketInlet);
                cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, maxPipeDiam);
                m_Physical.Outputs.Add("Output4", cylinder);

                maxPipeDiam = UtilityFunctions.CompareDoubleLessThan(pipeDiam[3], flangeDiam[3]) ? flangeDiam[3] : pipeDiam[3];

                // The outlet stub continues the vertical body from 0.75 of the outlet offset to
                // the full offset, where port 4 faces down.
                startPosition.Set(0, -0.75 * parYOffJacketOutlet, 0);
                endPosition.Set(0, -parYOffJacketOutlet, 0);
                cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, maxPipeDiam);
                m_Physical.Outputs.Add("Output5", cylinder);

                // The nozzle positions repeat the ends of the cylinders above, so moving one means
                // moving the other.
                PipeNozzle noz1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-0.5 * parFacetoFace, 0, 0), new Vector(-1, 0, 0), true);
                m_Physical.Outputs.Add("PNoz1", noz1);
                PipeNozzle noz2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(0.5 * parFacetoFace, 0, 0), new Vector(1, 0, 0), true);
                m_Physical.Outputs.Add("PNoz2", noz2);
                PipeNozzle noz3 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(0, parYOffJacketInlet, parZOffJacketInlet), new Vector(0, 0, 1), true);
                m_Physical.Outputs.Add("PNoz3", noz3);
                PipeNozzle noz4 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, new Position(0, -parYOffJacketOutlet, 0), new Vector(0, -1, 0), true);
                m_Physical.Outputs.Add("PNoz4", noz4);

                // The insulated vertical body extends the insulation thickness past both ends of
                // the physical one.
                startPosition.Set(0, 0.8 * parHeightFrmValCen + parInsulationThickness, 0);
                endPosition.Set(0, -0.75 * parYOffJacketOutlet - parInsulationThickness, 0);
                pipeDiameter = pipeDiameter + 2 * parInsulationThickness;

                // For example, a width of 0.1 and a thickness of 0.05 give 0.1414 + 0.1 = 0.2414,
                // which a face-to-face of 0.2 caps to 0.2.
                if (UtilityFunctions.CompareDoubleGreaterThan(pipeDiameter, parFacetoFace))
                {
                    pipeDiameter = parFacetoFace;
                }

                cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiameter);
                m_Insulation.Outputs.Add("InsValBody2", cylinder);

                // The insulated box grows the physical box by the insulation thickness on every
                // face.
                startPosition.Set(-parWidth / 2 - parInsulationThickness, 0.8 * parHeightFrmValCen - parInsulationThickness, -parWidth / 2 - parInsulationThickness);
                endPosition.Set(parWidth / 2 + parInsulationThickness, parHeightFrmValCen + parInsulationThickness, parWidth / 2 + parInsulationThickness);
                box = Graphics3D.CreateBox(startPosition, endPosition);
                m_Insulation.Outputs.Add("InsOutput3", box);

                // maxPipeDiam was last set for port 4, so the port 3 value must be computed again
                // before the inlet insulation.
                maxPipeDiam = UtilityFunctions.CompareDoubleLessThan(pipeDiam[2], flangeDiam[2]) ? flangeDiam[2] : pipeDiam[2];

                startPosition.Set(0, parYOffJacketInlet, 0);
                endPosition.Set(0, parYOffJacketInlet, parZOffJacketInlet);
                cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, maxPipeDiam + 2 * parInsulationThickness);
                m_Insulation.Outputs.Add("InsOutput4", cylinder);

                maxPipeDiam = UtilityFunctions.CompareDoubleLessThan(pipeDiam[3], flangeDiam[3]) ? flangeDiam[3] : pipeDiam[3];

                startPosition.Set(0, -0.75 * parYOffJacketOutlet, 0);
                endPosition.Set(0, -parYOffJacketOutlet, 0);
                cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, maxPipeDiam + 2 * parInsulationThickness);
                m_Insulation.Outputs.Add("InsOutput5", cylinder);

                // Unlike the other valve style, these stubs are gated on the flange diameter
                // rather than the flange thickness. A port with zero flange diameter gets no stub.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeDiam[0], 0))
                {
                    // The port 1 stub grows from its face towards the centre by the flange
                    // thickness plus the insulation thickness. The port 2 stub mirrors it from the
                    // opposite face.
                    startPosition.Set(-parFacetoFace / 2, 0, 0);
                    endPosition.Set(-parFacetoFace / 2 + flangeThick[0] + parInsulationThickness, 0, 0);
                    cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, flangeDiam[0] + 2 * parInsulationThickness);
                    m_Insulation.Outputs.Add("InsOutput6", cylinder);
                }
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeDiam[1], 0))
                {
                    startPosition.Set(parFacetoFace / 2, 0, 0);
                    endPosition.Set(parFacetoFace / 2 - flangeThick[1] - parInsulationThickness, 0, 0);
                    cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, flangeDiam[1] + 2 * parInsulationThickness);
                    m_Insulation.Outputs.Add("InsOutput7", cylinder);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
