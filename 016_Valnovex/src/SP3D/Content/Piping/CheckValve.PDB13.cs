/*
 * Builds the physical and insulation solids of a check valve whose pipe axis runs along X through
 * the origin, with its bonnet rising along +Y. The port 1 and port 2 data (pipe diameter, flange
 * thickness, flange diameter) and the parameters parFace1toCenter, parFace2toCenter,
 * parValveHeight and parInsulationThickness set every dimension. The body cylinder, filler, two
 * rectangular flanges, two flange fillers, revolved bonnet and two nozzles go into m_Physical, and
 * the insulation box and cylinders go into m_Insulation. A few scratch objects (the curve
 * collection, placepoint1, placepoint2, projAxis, line, arc, curve) are reused from one shape to
 * the next, so each profile must be rebuilt in full before it is extruded.
 */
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
        /// <summary>
        /// Creates every output in a fixed sequence, reading port data three times along the way.
        /// Each shape is a cylinder, box, extrusion of a closed profile, or revolution of a
        /// profile, built with Graphics3D and added under a fixed output name.
        /// </summary>
        private void runPDB13(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // The zero values satisfy C#'s rule that a ref argument must be definitely assigned;
            // GetPipingPortData then fills them by reference.
            double pipeDiam1 = 0, flangeThick1 = 0, flangeDiam1 = 0, cptOffset1 = 0, depth1 = 0;
            double pipeDiam2 = 0, flangeThick2 = 0, flangeDiam2 = 0, cptOffset2 = 0, depth2 = 0;
            try
            {
                // Port numbers 1 and 2 match the nozzles made later at face 1 (-X) and face 2
                // (+X).
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                //Output1 - Body
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThick1, 1E-06))
                {
                    // A thickness at or below 1E-06 is raised to 0.0001. flangeThick1 is later an
                    // extrusion length for both rectangular flanges, so this keeps those lengths
                    // above zero.
                    flangeThick1 = 0.0001;
                }
                else if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThick2, 1E-06))
                {
                    flangeThick2 = 0.0001;
                }
                // The body cylinder is inset from each face by its flange thickness, leaving room
                // at the ends for the nozzles.
                Position placepoint1 = new Position((-parFace1toCenter + flangeThick1), 0, 0);
                // Example: faces at 0.25 and 0.2 with thickness 0.02 on both ports give a body
                // from X = -0.23 to X = 0.18.
                Position placepoint2 = new Position((parFace2toCenter - flangeThick2), 0, 0);
                // Both ends use pipeDiam1; port 2's diameter does not size the body.
                Projection3d body = Graphics3D.CreateCylinder(placepoint1, placepoint2, pipeDiam1, true);
                m_Physical.Outputs.Add("Body", body);
                //Output2 - Filler Body
                double[] pt = new double[9];
                // One collection holds the curves of every profile in turn and is cleared before
                // each new outline.
                Collection<ICurve> collection = new Collection<ICurve>();
                double flangeToFlangeDistance = 0;
                // Takes the smaller face-to-centre distance so the filler, flanges and bonnet fit
                // the shorter side. Example: 0.25 and 0.2 give 0.2; equal values take the else
                // branch, which gives the same number.
                if (UtilityFunctions.CompareDoubleLessThan(parFace1toCenter, parFace2toCenter))
                {
                    flangeToFlangeDistance = parFace1toCenter;
                }
                else
                {
                    flangeToFlangeDistance = parFace2toCenter;
                }
                // Filler profile in the plane X = filler half-width: a half-rectangle above the
                // axis, closed underneath by an arc through (half-width, pipeDiam1/2, 0) back
                // to the start. Extruding it along -X by twice the half-width centres it on the
                // valve.
                pt[0] = flangeToFlangeDistance - (2 * flangeThick1);
                pt[1] = 0;
                pt[2] = pipeDiam1 / 2;
                pt[3] = flangeToFlangeDistance - (2 * flangeThick1);
                pt[4] = pipeDiam1 / 2;
                pt[5] = pipeDiam1 / 2;
                pt[6] = flangeToFlangeDistance - (2 * flangeThick1);
                pt[7] = pipeDiam1 / 2;
                pt[8] = 0;
                Line3d line = Graphics3D.CreateLine(new Position(pt[0], pt[1], pt[2]), new Position(pt[3], pt[4], pt[5]));
                collection.Add(line);
                line = Graphics3D.CreateLine(new Position(pt[3], pt[4], pt[5]), new Position(pt[3], pt[4], -pt[5]));
                collection.Add(line);
                line = Graphics3D.CreateLine(new Position(pt[3], pt[4], -pt[5]), new Position(pt[0], pt[1], -pt[2]));
                collection.Add(line);
                // In (Y, Z) these three points all lie pipeDiam1 / 2 from the pipe axis. The arc
                // is therefore a half circle around the body cylinder, meeting the top edge at its
                // midpoint.
                Arc3d arc = Graphics3D.CreateArc(new Position(pt[0], pt[1], -pt[2]),
                                                new Position(pt[6], pt[7], pt[8]),
                                                new Position(pt[0], pt[1], pt[2]));
                collection.Add(arc);
                // The three lines and the arc are added end to end, and the arc ends where the
                // first line starts, so the string is closed.
                ComplexString3d curve = Graphics3D.CreateComplexString(collection);
                Vector projAxis = new Vector(-1, 0, 0);
                // Example: w = 0.16 gives an extrusion length of 0.32 from the plane X = 0.16, so
                // the filler spans X = 0.16 to -0.16.
                Projection3d projectionBody = Graphics3D.CreateProjection(curve, projAxis, 2 * (flangeToFlangeDistance - (2 * flangeThick1)), true);

                m_Physical.Outputs.Add("FillerBody", projectionBody);
                //Ouput3 - Bottom Rectangular Flange
                double[] rectFlange = new double[36];
                // Rectangular flange outline in the plane Y = pipeDiam1 / 2, with corners
                // rounded by arcs about the corner points (±half-diameter, ±half-diameter).
                // Triples are read in order: start point, arc centre, arc end, and so on around
                // the loop. The straight edges lie at ±(flangeToFlangeDistance - 2 *
                // flangeThick1).
                rectFlange[0] = flangeToFlangeDistance - (2 * flangeThick1);
                rectFlange[1] = pipeDiam1 / 2;
                rectFlange[2] = pipeDiam1 / 2;
                rectFlange[3] = pipeDiam1 / 2;
                rectFlange[4] = pipeDiam1 / 2;
                rectFlange[5] = pipeDiam1 / 2;
                rectFlange[6] = pipeDiam1 / 2;
                rectFlange[7] = pipeDiam1 / 2;
                rectFlange[8] = flangeToFlangeDistance - (2 * flangeThick1);
                rectFlange[9] = -pipeDiam1 / 2;
                rectFlange[10] = pipeDiam1 / 2;
                rectFlange[11] = flangeToFlangeDistance - (2 * flangeThick1);
                rectFlange[12] = -pipeDiam1 / 2;
                rectFlange[13] = pipeDiam1 / 2;
                rectFlange[14] = pipeDiam1 / 2;
                rectFlange[15] = -(flangeToFlangeDistance - (2 * flangeThick1));
                rectFlange[16] = pipeDiam1 / 2;
                rectFlange[17] = pipeDiam1 / 2;
                rectFlange[18] = -(flangeToFlangeDistance - (2 * flangeThick1));
                rectFlange[19] = pipeDiam1 / 2;
                rectFlange[20] = -pipeDiam1 / 2;
                rectFlange[21] = -pipeDiam1 / 2;
                rectFlange[22] = pipeDiam1 / 2;
                rectFlange[23] = -pipeDiam1 / 2;
                rectFlange[24] = -pipeDiam1 / 2;
                rectFlange[25] = pipeDiam1 / 2;
                rectFlange[26] = -(flangeToFlangeDistance - (2 * flangeThick1));
                rectFlange[27] = pipeDiam1 / 2;
                rectFlange[28] = pipeDiam1 / 2;
                rectFlange[29] = -(flangeToFlangeDistance - (2 * flangeThick1));
                rectFlange[30] = pipeDiam1 / 2;
                rectFlange[31] = pipeDiam1 / 2;
                rectFlange[32] = -pipeDiam1 / 2;
                rectFlange[33] = flangeToFlangeDistance - (2 * flangeThick1);
                rectFlange[34] = pipeDiam1 / 2;
                rectFlange[35] = -pipeDiam1 / 2;
                // The centre triple is passed first, then the start and end. The first arc runs
                // from (w, r, r) to (r, r, w) around (r, r, r), joining the +X edge to the +Z
                // edge.
                arc = Graphics3D.CreateArc(new Position(rectFlange[3], rectFlange[4], rectFlange[5]),
                                        null,
                                        new Position(rectFlange[0], rectFlange[1], rectFlange[2]),
                                        new Position(rectFlange[6], rectFlange[7], rectFlange[8]));
                // Starts the flange outline from an empty list so none of the filler's curves are
                // included.
                collection.Clear();
                collection.Add(arc);
                // Straight edge along Z = w. The loop then continues through the -X edge, the -Z
                // edge and back to the +X edge, alternating arc and line.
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
                // placepoint1 is reused as the string's start point. It is set to the first arc's
                // start, which is also where the last line ends.
                placepoint1.Set(rectFlange[0], rectFlange[1], rectFlange[2]);
                curve = Graphics3D.CreateComplexString(placepoint1, collection);
                projAxis.Set(0, 1, 0);
                // The bottom flange is extruded upward (+Y) by flangeThick1, so its
                // thickness is the port 1 flange thickness.
                Projection3d bottomFlange = Graphics3D.CreateProjection(curve, projAxis, flangeThick1, true);
                m_Physical.Outputs.Add("BotRectFlange", bottomFlange);

                // Ouput4 - Top Rectangular Flange
                double delOffset = flangeThick1 + 0.002;
                // Repeats the bottom outline with every Y raised by delOffset; X and Z are
                // unchanged.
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
                // Same thickness as the bottom flange, so the top face is at r + 2 * flangeThick1
                // + 0.002, the height where the bonnet base starts.
                Projection3d topFlange = Graphics3D.CreateProjection(curve, projAxis, flangeThick1, true);
                m_Physical.Outputs.Add("TopRectFlange", topFlange);
                // Output5 - Flange Filler 1
                double[] fillRect = new double[12];
                // Flange filler profile at X = pipeDiam1/2: two straight edges and an arc
                // through (pipeDiam1/2, pipeDiam1/4, -0.6 * half-width) fill the wedge
                // between the body and the flange on the -Z side. It is extruded along -X by
                // pipeDiam1.
                fillRect[0] = pipeDiam1 / 2;
                fillRect[1] = pipeDiam1 / 2;
                fillRect[2] = -(flangeToFlangeDistance - (2 * flangeThick1));
                fillRect[3] = pipeDiam1 / 2;
                fillRect[4] = pipeDiam1 / 2;
                fillRect[5] = -pipeDiam1 / 2;
                fillRect[6] = pipeDiam1 / 2;
                fillRect[7] = 0;
                fillRect[8] = -pipeDiam1 / 2;
                fillRect[9] = pipeDiam1 / 2;
                fillRect[10] = pipeDiam1 / 4;
                fillRect[11] = -0.6 * (flangeToFlangeDistance - (2 * flangeThick1));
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
                // The length pipeDiam1 equals 2 * r, so the filler spans X = r to -r, the width of
                // the flange's straight edges along Z.
                Projection3d flange1 = Graphics3D.CreateProjection(curve, projAxis, pipeDiam1, true);
                m_Physical.Outputs.Add("FlangeFiller1", flange1);

                // Output 6 - Filler 2
                collection.Clear();
                // Filler 2 negates every Z value of filler 1, mirroring it onto the +Z side, and
                // uses the same extrusion.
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
                Projection3d flange2 = Graphics3D.CreateProjection(curve, projAxis, pipeDiam1, true);
                m_Physical.Outputs.Add("FlangeFiller2", flange2);
                // Output 7 - Vale Body revolution
                double[] valveHandle = new double[24];
                // Bonnet profile points as (x, y, z) triples. The base sits at pipeDiam1 / 2 +
                // 2 * flangeThick1 + 0.002, which is the top of the top flange: it starts
                // delOffset above the bottom flange and is flangeThick1 thick. The last
                // point returns to X = 0 at parValveHeight so the revolution closes on its axis.
                valveHandle[0] = 0;
                valveHandle[1] = (pipeDiam1 / 2) + (2 * flangeThick1) + 0.002;
                valveHandle[2] = 0;
                // d - 3 * flangeThick1 equals 0.3w + handleLength, because 0.3w + 0.7w -
                // flangeThick1 = w - flangeThick1. This is the centre's X plus the major axis, so
                // the quarter ellipse starts where this line ends.
                valveHandle[3] = flangeToFlangeDistance - (3 * flangeThick1);
                valveHandle[4] = (pipeDiam1 / 2) + (2 * flangeThick1) + 0.002;
                valveHandle[5] = 0;
                valveHandle[6] = 0.3 * (flangeToFlangeDistance - (2 * flangeThick1));
                valveHandle[7] = (pipeDiam1 / 2) + (2 * flangeThick1) + 0.002;
                valveHandle[8] = 0;
                valveHandle[9] = 0.3 * (flangeToFlangeDistance - (2 * flangeThick1));
                valveHandle[10] = 0.6 * parValveHeight;
                valveHandle[11] = 0;
                valveHandle[12] = 0.3 * (flangeToFlangeDistance - (2 * flangeThick1));
                valveHandle[13] = 0.75 * parValveHeight;
                valveHandle[14] = 0;
                valveHandle[15] = 0.2 * (flangeToFlangeDistance - (2 * flangeThick1));
                valveHandle[16] = 0.75 * parValveHeight;
                valveHandle[17] = 0;
                valveHandle[18] = 0.2 * (flangeToFlangeDistance - (2 * flangeThick1));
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
                // runs from the top flange (pipeDiam1 / 2 + 2 * flangeThick1) to 0.6 *
                // parValveHeight, and the run is handleLength. Example: valve height 0.5,
                // pipeDiam1 0.1, flangeThick1 0.02, distance 0.2: (0.3 - 0.09) / (0.112 - 0.02)
                // ≈ 2.28.
                double radRect = (0.6 * parValveHeight - ((pipeDiam1 / 2) + (2 * flangeThick1))) / ((0.7 * (flangeToFlangeDistance - (2 * flangeThick1))) - flangeThick1);
                // handleLength is the divisor in radRect. If 0.7w equals flangeThick1, that
                // division is by zero and radRect becomes an infinite or NaN double.
                double handleLength = (0.7 * (flangeToFlangeDistance - (2 * flangeThick1))) - flangeThick1;
                double xlength = 0;
                double zlength = 0;
                // The normal is +Z, so the ellipse lies in the XY plane. xlength and zlength stay
                // zero, so the major-axis vector is (handleLength, 0, 0). radRect * handleLength
                // equals 0.6 * parValveHeight - r - 2 * flangeThick1, about 0.21 in the example.
                // The sweep runs from 0 to π/2.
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
                // The axis is +Y through (0, parValveHeight / 2, 0). Any point with X = Z = 0
                // names the same axis, and a full 2π turn makes a closed solid of revolution.
                Position revAxisPoint = new Position(0, parValveHeight / 2, 0);
                Revolution3d valveBodyRevolution = Graphics3D.CreateRevolution(curve, projAxis, revAxisPoint, Math.PI * 2, true);
                m_Physical.Outputs.Add("ValBodyRev", valveBodyRevolution);

                //Outputs8,9 - Nozzles

                PipeNozzle oPipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", oPipeNozzle);

                // Nozzle 2 sits on face 2 at X = parFace2toCenter and points along +X.
                oPipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", oPipeNozzle);
                //Create Insulation
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                // Insulation box for the body and bonnet. While parInsulationThickness fits inside
                // the filler half-width (flangeToFlangeDistance - 2 * flangeThick1), X is
                // padded by that thickness on both sides. Otherwise X is capped at plus or minus
                // flangeToFlangeDistance. Example: 0.2 - 2 * 0.02 = 0.16, so a thickness of 0.05
                // gives X from -0.21 to 0.21.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, (flangeToFlangeDistance - (2 * flangeThick1))))
                {
                    // The box runs from Y = 0 up to parValveHeight + parInsulationThickness -
                    // pipeDiam1 / 2, and from Z = -(w + thickness) to w + thickness. Example:
                    // height 0.5, thickness 0.05 and r 0.05 give a top at Y 0.5, and Z -0.21 to
                    // 0.21 when w is 0.16.
                    placepoint1.Set(-flangeToFlangeDistance + (2 * flangeThick1) - parInsulationThickness, parValveHeight + parInsulationThickness - (pipeDiam1 / 2), -flangeToFlangeDistance + (2 * flangeThick1) - parInsulationThickness);
                    placepoint2.Set(flangeToFlangeDistance - (2 * flangeThick1) + parInsulationThickness, 0, flangeToFlangeDistance - (2 * flangeThick1) + parInsulationThickness);
                }
                else
                {
                    // In this branch only X is capped at ±flangeToFlangeDistance; Y and Z are the
                    // same as in the first branch.
                    placepoint1.Set(-flangeToFlangeDistance, parValveHeight + parInsulationThickness - (pipeDiam1 / 2), -flangeToFlangeDistance + (2 * flangeThick1) - parInsulationThickness);
                    placepoint2.Set(flangeToFlangeDistance, 0, flangeToFlangeDistance - (2 * flangeThick1) + parInsulationThickness);
                }
                // The box is given by two opposite corners, which differ in X, Y and Z.
                Projection3d insulBody = Graphics3D.CreateBox(placepoint1, placepoint2);
                m_Insulation.Outputs.Add("InsulatedBody", insulBody);
                // Clamped like the flange thicknesses above, so the insulation diameter stays
                // positive when the port data holds zero.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiam1, 1E-06))
                {
                    flangeDiam1 = 0.0001;
                }
                // The insulation cylinder takes the larger of the flangeDiam1 value and
                // pipeDiam1, plus twice the thickness. Example: pipeDiam1 0.1 and
                // thickness 0.025 give 0.15 when flangeDiam1 is smaller.
                double insulationDiameter = flangeDiam1 + (2 * parInsulationThickness);
                if (UtilityFunctions.CompareDoubleGreaterThan(pipeDiam1, flangeDiam1))
                {
                    insulationDiameter = pipeDiam1 + (2 * parInsulationThickness);
                }
                placepoint1.Set(-parFace1toCenter, 0, 0);
                placepoint2.Set(parFace2toCenter, 0, 0);
                // Runs face to face along the axis, covering the whole valve length whichever face
                // distance is larger.
                Projection3d cylinder1 = Graphics3D.CreateCylinder(placepoint1, placepoint2, insulationDiameter, true);
                m_Insulation.Outputs.Add("InsOutput2", cylinder1);

                // Index 0 holds port 1 and index 1 holds port 2. These values are read again, so
                // flangeDiam[0] is the port's own value, not the 0.0001 clamp applied to
                // flangeDiam1.
                double[] pipeDiam = new double[2];
                double[] flangeDiam = new double[2];
                double[] flangeThick = new double[2];
                double[] depth = new double[2];
                double[] cptOffset = new double[2];

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1], true);

                // Port 1 insulation is added only when the value read into
                // flangeThick[0] is strictly positive. The cylinder runs inward from
                // face 1 by that value plus parInsulationThickness.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThick[0], 0) == false)
                {
                    placepoint1.Set(-parFace1toCenter, 0, 0);
                    placepoint2.Set(-parFace1toCenter + flangeThick[0] + parInsulationThickness, 0, 0);
                    // If the inward end would reach or pass the centre, it stops at the origin.
                    // Example: face 0.1, thickness 0.02 and insulation 0.05 end at X -0.03. A face
                    // at 0.06 ends at 0.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace1toCenter, (flangeThick[0] + parInsulationThickness)))
                    {
                        placepoint2.Set(0, 0, 0);
                    }
                    // The diameter is the port 1 flange diameter plus insulation on both sides,
                    // for example 0.2 + 2 * 0.05 = 0.3.
                    Projection3d cylinderPNoz = Graphics3D.CreateCylinder(placepoint1, placepoint2, flangeDiam[0] + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs.Add("InsPNoz1", cylinderPNoz);
                }
                // Port 2 insulation is added whenever CompareDoubleEqualTo judges flangeThick[1]
                // not equal to zero.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick[1], 0) == false)
                {
                    placepoint1.Set(parFace2toCenter, 0, 0);
                    // Mirrors the port 1 logic from face 2, running inward along -X and stopping
                    // at the origin when the face is too close.
                    placepoint2.Set(parFace2toCenter - flangeThick[1] - parInsulationThickness, 0, 0);
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace2toCenter, (flangeThick[1] + parInsulationThickness)))
                    {
                        placepoint2.Set(0, 0, 0);
                    }
                    Projection3d cylinderPNoz2 = Graphics3D.CreateCylinder(placepoint1, placepoint2, flangeDiam[1] + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs.Add("InsPNoz2", cylinderPNoz2);
                }
            }
            catch (Exception exc)
            {
                // Any exception from the steps above goes back to the caller. Outputs already
                // added to m_Physical or m_Insulation are not removed here.
                throw exc;
            }
        }
    }
}
