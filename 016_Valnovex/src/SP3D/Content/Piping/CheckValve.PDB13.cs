using System;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.Common.Middle;
using System.Collections.ObjectModel;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class CheckValve : CustomSymbolDefinition
    {
        private void runPDB13(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double overallLength = 0, routingPortDiameter1 = 0, pressureRating1 = 0, insulationThickness1 = 0, insulationDensity1 = 0;
            double overallLength2 = 0, routingPortDiameter2 = 0, pressureRating2 = 0, insulationThickness2 = 0, insulationDensity2 = 0;
            try
            {
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref overallLength, ref routingPortDiameter1, ref pressureRating1, ref insulationThickness1, ref insulationDensity1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref overallLength2, ref routingPortDiameter2, ref pressureRating2, ref insulationThickness2, ref insulationDensity2, true);
                //Output1 - Body
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(routingPortDiameter1, 1E-06))
                {
                    routingPortDiameter1 = 0.0001;
                }
                else if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(routingPortDiameter2, 1E-06))
                {
                    routingPortDiameter2 = 0.0001;
                }
                // The body cylinder is inset from each face by its port value, leaving room at the
                // ends for the nozzles.
                Position placepoint1 = new Position((-parFace1toCenter + routingPortDiameter1), 0, 0);
                Position placepoint2 = new Position((parFace2toCenter - routingPortDiameter2), 0, 0);
                Projection3d body = Graphics3D.CreateCylinder(placepoint1, placepoint2, overallLength, true);
                m_Physical.Outputs.Add("Body", body);
                //Output2 - Filler Body
                double[] pt = new double[9];
                Collection<ICurve> collection = new Collection<ICurve>();
                double flangeToFlangeDistance = 0;
                // The shorter face-to-centre distance bounds the filler and flange footprint, so
                // they never reach past the nearer face.
                if (UtilityFunctions.CompareDoubleLessThan(parFace1toCenter, parFace2toCenter))
                {
                    flangeToFlangeDistance = parFace1toCenter;
                }
                else
                {
                    flangeToFlangeDistance = parFace2toCenter;
                }
                // Filler profile in the plane X = filler half-width: a half-rectangle above the
                // axis, closed underneath by an arc through (half-width, overallLength/2, 0) back
                // to the start. Extruding it along -X by twice the half-width centres it on the
                // valve.
                pt[0] = flangeToFlangeDistance - (2 * routingPortDiameter1);
                pt[1] = 0;
                pt[2] = overallLength / 2;
                pt[3] = flangeToFlangeDistance - (2 * routingPortDiameter1);
                pt[4] = overallLength / 2;
                pt[5] = overallLength / 2;
                pt[6] = flangeToFlangeDistance - (2 * routingPortDiameter1);
                pt[7] = overallLength / 2;
                pt[8] = 0;
                Line3d line = Graphics3D.CreateLine(new Position(pt[0], pt[1], pt[2]), new Position(pt[3], pt[4], pt[5]));
                collection.Add(line);
                line = Graphics3D.CreateLine(new Position(pt[3], pt[4], pt[5]), new Position(pt[3], pt[4], -pt[5]));
                collection.Add(line);
                line = Graphics3D.CreateLine(new Position(pt[3], pt[4], -pt[5]), new Position(pt[0], pt[1], -pt[2]));
                collection.Add(line);
                Arc3d arc = Graphics3D.CreateArc(new Position(pt[0], pt[1], -pt[2]),
                                                new Position(pt[6], pt[7], pt[8]),
                                                new Position(pt[0], pt[1], pt[2]));
                collection.Add(arc);
                ComplexString3d curve = Graphics3D.CreateComplexString(collection);
                Vector projAxis = new Vector(-1, 0, 0);
                Projection3d projectionBody = Graphics3D.CreateProjection(curve, projAxis, 2 * (flangeToFlangeDistance - (2 * routingPortDiameter1)), true);

                m_Physical.Outputs.Add("FillerBody", projectionBody);
                //Ouput3 - Bottom Rectangular Flange
                double[] rectFlange = new double[36];
                // Rectangular flange outline in the plane Y = overallLength / 2, with corners
                // rounded by arcs about the corner points (±half-diameter, ±half-diameter).
                // Triples are read in order: start point, arc centre, arc end, and so on around
                // the loop. The straight edges lie at ±(flangeToFlangeDistance - 2 *
                // routingPortDiameter1).
                rectFlange[0] = flangeToFlangeDistance - (2 * routingPortDiameter1);
                rectFlange[1] = overallLength / 2;
                rectFlange[2] = overallLength / 2;
                rectFlange[3] = overallLength / 2;
                rectFlange[4] = overallLength / 2;
                rectFlange[5] = overallLength / 2;
                rectFlange[6] = overallLength / 2;
                rectFlange[7] = overallLength / 2;
                rectFlange[8] = flangeToFlangeDistance - (2 * routingPortDiameter1);
                rectFlange[9] = -overallLength / 2;
                rectFlange[10] = overallLength / 2;
                rectFlange[11] = flangeToFlangeDistance - (2 * routingPortDiameter1);
                rectFlange[12] = -overallLength / 2;
                rectFlange[13] = overallLength / 2;
                rectFlange[14] = overallLength / 2;
                rectFlange[15] = -(flangeToFlangeDistance - (2 * routingPortDiameter1));
                rectFlange[16] = overallLength / 2;
                rectFlange[17] = overallLength / 2;
                rectFlange[18] = -(flangeToFlangeDistance - (2 * routingPortDiameter1));
                rectFlange[19] = overallLength / 2;
                rectFlange[20] = -overallLength / 2;
                rectFlange[21] = -overallLength / 2;
                rectFlange[22] = overallLength / 2;
                rectFlange[23] = -overallLength / 2;
                rectFlange[24] = -overallLength / 2;
                rectFlange[25] = overallLength / 2;
                rectFlange[26] = -(flangeToFlangeDistance - (2 * routingPortDiameter1));
                rectFlange[27] = overallLength / 2;
                rectFlange[28] = overallLength / 2;
                rectFlange[29] = -(flangeToFlangeDistance - (2 * routingPortDiameter1));
                rectFlange[30] = overallLength / 2;
                rectFlange[31] = overallLength / 2;
                rectFlange[32] = -overallLength / 2;
                rectFlange[33] = flangeToFlangeDistance - (2 * routingPortDiameter1);
                rectFlange[34] = overallLength / 2;
                rectFlange[35] = -overallLength / 2;
                // The null second argument selects the centre/start/end overload, with the corner
                // point as the centre.
                arc = Graphics3D.CreateArc(new Position(rectFlange[3], rectFlange[4], rectFlange[5]),
                                        null,
                                        new Position(rectFlange[0], rectFlange[1], rectFlange[2]),
                                        new Position(rectFlange[6], rectFlange[7], rectFlange[8]));
                collection.Clear();
                collection.Add(arc);
                line = Graphics3D.CreateLine(new Position(rectFlange[6], rectFlange[7], rectFlange[8]),
                                            new Position(rectFlange[9], rectFlange[10], rectFlange[11]));
                collection.Add(line);
                arc = Graphics3D.CreateArc(new Position(rectFlange[12], rectFlange[13], rectFlange[14]),
                                        null,
                                        new Position(rectFlange[9], rectFlange[10], rectFlange[11]),
                                        new Position(rectFlange[15], rectFlange[16], rectFlange[17]));
                collection.Add(arc);
                line = Graphics3D.CreateLine(new Position(rectFlange[15], rectFlange[16], rectFlange[17]),
                                            new Position(rectFlange[18], rectFlange[19], rectFlange[20]));
                collection.Add(line);
                arc = Graphics3D.CreateArc(new Position(rectFlange[21], rectFlange[22], rectFlange[23]),
                                        null,
                                        new Position(rectFlange[18], rectFlange[19], rectFlange[20]),
                                        new Position(rectFlange[24], rectFlange[25], rectFlange[26]));
                collection.Add(arc);
                line = Graphics3D.CreateLine(new Position(rectFlange[24], rectFlange[25], rectFlange[26]),
                                            new Position(rectFlange[27], rectFlange[28], rectFlange[29]));
                collection.Add(line);
                arc = Graphics3D.CreateArc(new Position(rectFlange[30], rectFlange[31], rectFlange[32]),
                                        null,
                                        new Position(rectFlange[27], rectFlange[28], rectFlange[29]),
                                        new Position(rectFlange[33], rectFlange[34], rectFlange[35]));
                collection.Add(arc);
                line = Graphics3D.CreateLine(new Position(rectFlange[33], rectFlange[34], rectFlange[35]),
                                            new Position(rectFlange[0], rectFlange[1], rectFlange[2]));
                collection.Add(line);
                placepoint1.Set(rectFlange[0], rectFlange[1], rectFlange[2]);
                curve = Graphics3D.CreateComplexString(placepoint1, collection);
                projAxis.Set(0, 1, 0);
                // The bottom flange is extruded upward (+Y) by routingPortDiameter1, so its
                // thickness scales with the port value.
                Projection3d bottomFlange = Graphics3D.CreateProjection(curve, projAxis, routingPortDiameter1, true);
                m_Physical.Outputs.Add("BotRectFlange", bottomFlange);

                // Ouput4 - Top Rectangular Flange
                double delOffset = routingPortDiameter1 + 0.002;
                arc = Graphics3D.CreateArc(new Position(rectFlange[3], rectFlange[4] + delOffset, rectFlange[5]),
                                        null,
                                        new Position(rectFlange[0], rectFlange[1] + delOffset, rectFlange[2]),
                                        new Position(rectFlange[6], rectFlange[7] + delOffset, rectFlange[8]));
                collection.Clear();
                collection.Add(arc);
                line = Graphics3D.CreateLine(new Position(rectFlange[6], rectFlange[7] + delOffset, rectFlange[8]),
                                            new Position(rectFlange[9], rectFlange[10] + delOffset, rectFlange[11]));
                collection.Add(line);
                arc = Graphics3D.CreateArc(new Position(rectFlange[12], rectFlange[13] + delOffset, rectFlange[14]),
                                        null,
                                        new Position(rectFlange[9], rectFlange[10] + delOffset, rectFlange[11]),
                                        new Position(rectFlange[15], rectFlange[16] + delOffset, rectFlange[17]));
                collection.Add(arc);
                line = Graphics3D.CreateLine(new Position(rectFlange[15], rectFlange[16] + delOffset, rectFlange[17]),
                                            new Position(rectFlange[18], rectFlange[19] + delOffset, rectFlange[20]));
                collection.Add(line);
                arc = Graphics3D.CreateArc(new Position(rectFlange[21], rectFlange[22] + delOffset, rectFlange[23]),
                                        null,
                                        new Position(rectFlange[18], rectFlange[19] + delOffset, rectFlange[20]),
                                        new Position(rectFlange[24], rectFlange[25] + delOffset, rectFlange[26]));
                collection.Add(arc);
                line = Graphics3D.CreateLine(new Position(rectFlange[24], rectFlange[25] + delOffset, rectFlange[26]),
                                            new Position(rectFlange[27], rectFlange[28] + delOffset, rectFlange[29]));
                collection.Add(line);
                arc = Graphics3D.CreateArc(new Position(rectFlange[30], rectFlange[31] + delOffset, rectFlange[32]),
                                        null,
                                        new Position(rectFlange[27], rectFlange[28] + delOffset, rectFlange[29]),
                                        new Position(rectFlange[33], rectFlange[34] + delOffset, rectFlange[35]));
                collection.Add(arc);
                line = Graphics3D.CreateLine(new Position(rectFlange[33], rectFlange[34] + delOffset, rectFlange[35]),
                                            new Position(rectFlange[0], rectFlange[1] + delOffset, rectFlange[2]));
                collection.Add(line);
                placepoint1.Set(rectFlange[0], rectFlange[1] + delOffset, rectFlange[2]);
                curve = Graphics3D.CreateComplexString(placepoint1, collection);
                projAxis.Set(0, 1, 0);
                Projection3d topFlange = Graphics3D.CreateProjection(curve, projAxis, routingPortDiameter1, true);
                m_Physical.Outputs.Add("TopRectFlange", topFlange);
                // Output5 - Flange Filler 1
                double[] fillRect = new double[12];
                // Flange filler profile at X = overallLength/2: two straight edges and an arc
                // through (overallLength/2, overallLength/4, -0.6 * half-width) fill the wedge
                // between the body and the flange on the -Z side. It is extruded along -X by
                // overallLength.
                fillRect[0] = overallLength / 2;
                fillRect[1] = overallLength / 2;
                fillRect[2] = -(flangeToFlangeDistance - (2 * routingPortDiameter1));
                fillRect[3] = overallLength / 2;
                fillRect[4] = overallLength / 2;
                fillRect[5] = -overallLength / 2;
                fillRect[6] = overallLength / 2;
                fillRect[7] = 0;
                fillRect[8] = -overallLength / 2;
                fillRect[9] = overallLength / 2;
                fillRect[10] = overallLength / 4;
                fillRect[11] = -0.6 * (flangeToFlangeDistance - (2 * routingPortDiameter1));
                line = Graphics3D.CreateLine(new Position(fillRect[0], fillRect[1], fillRect[2]),
                                            new Position(fillRect[3], fillRect[4], fillRect[5]));
                collection.Clear();
                collection.Add(line);
                line = Graphics3D.CreateLine(new Position(fillRect[3], fillRect[4], fillRect[5]),
                                            new Position(fillRect[6], fillRect[7], fillRect[8]));
                collection.Add(line);
                arc = Graphics3D.CreateArc(new Position(fillRect[6], fillRect[7], fillRect[8]),
                                        new Position(fillRect[9], fillRect[10], fillRect[11]),
                                        new Position(fillRect[0], fillRect[1], fillRect[2]));
                collection.Add(arc);
                placepoint1.Set(fillRect[0], fillRect[1], fillRect[2]);
                curve = Graphics3D.CreateComplexString(placepoint1, collection);
                projAxis.Set(-1, 0, 0);
                Projection3d flange1 = Graphics3D.CreateProjection(curve, projAxis, overallLength, true);
                m_Physical.Outputs.Add("FlangeFiller1", flange1);

                // Output 6 - Filler 2
                collection.Clear();
                // The second filler negates every Z coordinate of the first, mirroring it to the
                // +Z side.
                line = Graphics3D.CreateLine(new Position(fillRect[0], fillRect[1], -fillRect[2]),
                                            new Position(fillRect[3], fillRect[4], -fillRect[5]));
                collection.Add(line);
                line = Graphics3D.CreateLine(new Position(fillRect[3], fillRect[4], -fillRect[5]),
                                            new Position(fillRect[6], fillRect[7], -fillRect[8]));
                collection.Add(line);
                arc = Graphics3D.CreateArc(new Position(fillRect[6], fillRect[7], -fillRect[8]),
                                        new Position(fillRect[9], fillRect[10], -fillRect[11]),
                                        new Position(fillRect[0], fillRect[1], -fillRect[2]));
                collection.Add(arc);
                placepoint1.Set(fillRect[0], fillRect[1], -fillRect[2]);
                curve = Graphics3D.CreateComplexString(placepoint1, collection);
                projAxis.Set(-1, 0, 0);
                Projection3d flange2 = Graphics3D.CreateProjection(curve, projAxis, overallLength, true);
                m_Physical.Outputs.Add("FlangeFiller2", flange2);
                // Output 7 - Vale Body revolution
                double[] valveHandle = new double[24];
                // Bonnet profile points as (x, y, z) triples. The base sits at overallLength / 2 +
                // 2 * routingPortDiameter1 + 0.002, which is the top of the top flange: it starts
                // delOffset above the bottom flange and is routingPortDiameter1 thick. The last
                // point returns to X = 0 at parValveHeight so the revolution closes on its axis.
                valveHandle[0] = 0;
                valveHandle[1] = (overallLength / 2) + (2 * routingPortDiameter1) + 0.002;
                valveHandle[2] = 0;
                valveHandle[3] = flangeToFlangeDistance - (3 * routingPortDiameter1);
                valveHandle[4] = (overallLength / 2) + (2 * routingPortDiameter1) + 0.002;
                valveHandle[5] = 0;
                valveHandle[6] = 0.3 * (flangeToFlangeDistance - (2 * routingPortDiameter1));
                valveHandle[7] = (overallLength / 2) + (2 * routingPortDiameter1) + 0.002;
                valveHandle[8] = 0;
                valveHandle[9] = 0.3 * (flangeToFlangeDistance - (2 * routingPortDiameter1));
                valveHandle[10] = 0.6 * parValveHeight;
                valveHandle[11] = 0;
                valveHandle[12] = 0.3 * (flangeToFlangeDistance - (2 * routingPortDiameter1));
                valveHandle[13] = 0.75 * parValveHeight;
                valveHandle[14] = 0;
                valveHandle[15] = 0.2 * (flangeToFlangeDistance - (2 * routingPortDiameter1));
                valveHandle[16] = 0.75 * parValveHeight;
                valveHandle[17] = 0;
                valveHandle[18] = 0.2 * (flangeToFlangeDistance - (2 * routingPortDiameter1));
                valveHandle[19] = parValveHeight;
                valveHandle[20] = 0;
                valveHandle[21] = 0;
                valveHandle[22] = parValveHeight;
                valveHandle[23] = 0;
                line = Graphics3D.CreateLine(new Position(valveHandle[0], valveHandle[1], valveHandle[2]),
                                            new Position(valveHandle[3], valveHandle[4], valveHandle[5]));
                collection.Clear();
                collection.Add(line);
                // radRect is the minor-to-major axis ratio of the elliptical shoulder. The rise
                // runs from the top flange (overallLength / 2 + 2 * routingPortDiameter1) to 0.6 *
                // parValveHeight, and the run is handleLength. Example: valve height 0.5,
                // overallLength 0.1, port 0.02, distance 0.2: (0.3 - 0.09) / (0.112 - 0.02) ≈
                // 2.28.
                double radRect = (0.6 * parValveHeight - ((overallLength / 2) + (2 * routingPortDiameter1))) / ((0.7 * (flangeToFlangeDistance - (2 * routingPortDiameter1))) - routingPortDiameter1);
                double handleLength = (0.7 * (flangeToFlangeDistance - (2 * routingPortDiameter1))) - routingPortDiameter1;
                double xlength = 0;
                double zlength = 0;
                // The quarter ellipse starts at the shoulder point (0.3 of the filler half-width),
                // with its major axis along +X and its normal along Z. It sweeps from 0 to π/2, so
                // it turns the flat base upward toward the neck.
                EllipticalArc3d ellipse = Graphics3D.CreateEllipticalArc(new Position(valveHandle[6],
                                            valveHandle[7], valveHandle[8]),
                                            new Vector(0, 0, 1),
                                            new Vector(handleLength, xlength, zlength),
                                            radRect,
                                            0,
                                            (Math.PI / 2));
                collection.Add(ellipse);
                // ellipse
                line = Graphics3D.CreateLine(new Position(valveHandle[9], valveHandle[10], valveHandle[11]),
                            new Position(valveHandle[12], valveHandle[13], valveHandle[14]));
                collection.Add(line);
                // line from ellipse to rev
                arc = Graphics3D.CreateArc(new Position(valveHandle[15], valveHandle[16],
                                        valveHandle[17]),
                                        null,
                                        new Position(valveHandle[12], valveHandle[13], valveHandle[14]),
                                        new Position(valveHandle[18], valveHandle[19], valveHandle[20]));
                collection.Add(arc);
                // rev arc from ell end to top
                line = Graphics3D.CreateLine(new Position(valveHandle[18],
                            valveHandle[19], valveHandle[20]),
                            new Position(valveHandle[21], valveHandle[22], valveHandle[23]));
                collection.Add(line);
                // rev line from arc end to z-axis
                placepoint1.Set(valveHandle[0], valveHandle[1], valveHandle[2]);
                curve = Graphics3D.CreateComplexString(placepoint1, collection);
                projAxis.Set(0, 1, 0);
                Position revAxisPoint = new Position(0, parValveHeight / 2, 0);
                // The profile lies in the XY plane on the Z = 0 side of the Y axis. A full 2π
                // revolution about the Y axis through (0, parValveHeight/2, 0) closes it into a
                // solid bonnet. The profile must keep X ≥ 0, or the solid self-intersects.
                Revolution3d valveBodyRevolution = Graphics3D.CreateRevolution(curve, projAxis, revAxisPoint, Math.PI * 2, true);
                m_Physical.Outputs.Add("ValBodyRev", valveBodyRevolution);

                //Outputs8,9 - Nozzles

                PipeNozzle oPipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", oPipeNozzle);

                oPipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", oPipeNozzle);
                //Create Insulation
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref overallLength, ref routingPortDiameter1, ref pressureRating1, ref insulationThickness1, ref insulationDensity1, true);
                // Insulation box for the body and bonnet. While parInsulationThickness fits inside
                // the filler half-width (flangeToFlangeDistance - 2 * routingPortDiameter1), X is
                // padded by that thickness on both sides. Otherwise X is capped at plus or minus
                // flangeToFlangeDistance. Example: 0.2 - 2 * 0.02 = 0.16, so a thickness of 0.05
                // gives X from -0.21 to 0.21.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, (flangeToFlangeDistance - (2 * routingPortDiameter1))))
                {
                    // The box spans Y from the top of the bonnet plus insulation, offset down by
                    // half the body diameter, to Y = 0. Z uses the same padded half-width as X.
                    placepoint1.Set(-flangeToFlangeDistance + (2 * routingPortDiameter1) - parInsulationThickness, parValveHeight + parInsulationThickness - (overallLength / 2), -flangeToFlangeDistance + (2 * routingPortDiameter1) - parInsulationThickness);
                    placepoint2.Set(flangeToFlangeDistance - (2 * routingPortDiameter1) + parInsulationThickness, 0, flangeToFlangeDistance - (2 * routingPortDiameter1) + parInsulationThickness);
                }
                else
                {
                    placepoint1.Set(-flangeToFlangeDistance, parValveHeight + parInsulationThickness - (overallLength / 2), -flangeToFlangeDistance + (2 * routingPortDiameter1) - parInsulationThickness);
                    placepoint2.Set(flangeToFlangeDistance, 0, flangeToFlangeDistance - (2 * routingPortDiameter1) + parInsulationThickness);
                }
                Projection3d insulBody = Graphics3D.CreateBox(placepoint1, placepoint2);
                m_Insulation.Outputs.Add("InsulatedBody", insulBody);
                // Clamped like the port values above, so the insulation diameter stays positive
                // when the port data holds zero.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(pressureRating1, 1E-06))
                {
                    pressureRating1 = 0.0001;
                }
                // The insulation cylinder takes the larger of the pressureRating1 value and
                // overallLength, plus twice the thickness. Example: overallLength 0.1 and
                // thickness 0.025 give 0.15 when pressureRating1 is smaller.
                double insulationDiameter = pressureRating1 + (2 * parInsulationThickness);
                if (UtilityFunctions.CompareDoubleGreaterThan(overallLength, pressureRating1))
                {
                    insulationDiameter = overallLength + (2 * parInsulationThickness);
                }
                placepoint1.Set(-parFace1toCenter, 0, 0);
                placepoint2.Set(parFace2toCenter, 0, 0);
                Projection3d cylinder1 = Graphics3D.CreateCylinder(placepoint1, placepoint2, insulationDiameter, true);
                m_Insulation.Outputs.Add("InsOutput2", cylinder1);

                double[] overallLength2arr = new double[2];
                double[] pressureRating2arr = new double[2];
                double[] insulationThickness2arr = new double[2];
                double[] insulationDensity2arr = new double[2];
                double[] routingPortDiameter2arr = new double[2];

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref overallLength2arr[0], ref insulationThickness2arr[0], ref pressureRating2arr[0], ref routingPortDiameter2arr[0], ref insulationDensity2arr[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref overallLength2arr[1], ref insulationThickness2arr[1], ref pressureRating2arr[1], ref routingPortDiameter2arr[1], ref insulationDensity2arr[1], true);

                // Port 1 insulation is added only when the value read into
                // insulationThickness2arr[0] is strictly positive. The cylinder runs inward from
                // face 1 by that value plus parInsulationThickness.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(insulationThickness2arr[0], 0) == false)
                {
                    placepoint1.Set(-parFace1toCenter, 0, 0);
                    placepoint2.Set(-parFace1toCenter + insulationThickness2arr[0] + parInsulationThickness, 0, 0);
                    // If face 1 is no farther from the centre than the insulation reach, the end
                    // is clamped to the origin so the cylinder never crosses past the valve
                    // centre.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace1toCenter, (insulationThickness2arr[0] + parInsulationThickness)))
                    {
                        placepoint2.Set(0, 0, 0);
                    }
                    Projection3d cylinderPNoz = Graphics3D.CreateCylinder(placepoint1, placepoint2, pressureRating2arr[0] + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs.Add("InsPNoz1", cylinderPNoz);
                }
                if (UtilityFunctions.CompareDoubleEqualTo(insulationThickness2arr[1], 0) == false)
                {
                    // Port 2 insulation mirrors port 1 and runs inward from face 2 toward the
                    // origin. Its end is clamped to the origin the same way.
                    placepoint1.Set(parFace2toCenter, 0, 0);
                    placepoint2.Set(parFace2toCenter - insulationThickness2arr[1] - parInsulationThickness, 0, 0);
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace2toCenter, (insulationThickness2arr[1] + parInsulationThickness)))
                    {
                        placepoint2.Set(0, 0, 0);
                    }
                    Projection3d cylinderPNoz2 = Graphics3D.CreateCylinder(placepoint1, placepoint2, pressureRating2arr[1] + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs.Add("InsPNoz2", cylinderPNoz2);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
