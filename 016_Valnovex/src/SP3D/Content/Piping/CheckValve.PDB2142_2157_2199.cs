/*
 * Builds the check valve's 3D graphic outputs for two part data bases. One layout has a straight
 * body shifted a quarter of FacetoFace toward port 1, with a stem at 45 degrees. The other has a
 * skinned, bulging body centred on the origin, a vertical stem and, for 2157 only, an operator.
 * Each method checks FacetoFace and Diameter, reads port 1 data (used for both ports), adds solids
 * to m_Physical and matching solids to m_Insulation, and creates two pipe nozzles. Both methods
 * read par* and partDataBasis members of the class and rethrow any exception unchanged.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.ReferenceData.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using System;
    using System.Collections.ObjectModel;

    public partial class CheckValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Lays out the body off-centre: the port faces sit at -0.25*FacetoFace and
        /// 0.75*FacetoFace, so the origin is a quarter of the way along the valve. The stem and
        /// mounting flange lie on a 45 degree line in the XY plane, and the equalizer loops below
        /// the body in -Z. Each physical solid gets an insulation solid built from the same points,
        /// made wider by InsulationThickness.
        /// </summary>
        private void RunPDB2142(PipeComponent pipeComponent,SP3DConnection connection)
        {
            // These values are all replaced by the out arguments of GetPipingPortData before any
            // geometry uses them.
            double pipeDiameter = 0.0, flangeThickness = 0.0, flangeDiameter = 0.0, cptOffset = 0.0, depth = 0.0;

            try
            {
                CheckValve oCheckValve = this;
                string[] strParameters = new string[] { "FacetoFace", "Diameter" };
                // Runs before any output is added, so the check on FacetoFace and Diameter comes
                // ahead of every solid this method creates.
                UtilityFunctions.CheckParameterForZeroValues(oCheckValve, strParameters);

                // Note: It is assumed that the end preparations (bevel angles) of
                // Port1 and Port2 are of the same type.

                //Get Dimensions

                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter, out flangeThickness, out flangeDiameter, out cptOffset, out depth, true);

                //Body

                Position posBodyEnd1 = new Position(-0.25 * parFacetoFace + flangeThickness, 0, 0);
                // This reduces to 0.75*FacetoFace - flangeThickness. With FacetoFace = 1 and
                // flangeThickness = 0.02, the body runs from -0.23 to 0.73, stopping at the inner
                // faces of both flanges.
                Position posBodyEnd2 = new Position((parFacetoFace - 0.25 * parFacetoFace) - flangeThickness, 0, 0);

                // The body uses the port 1 pipe diameter, so the body and port 1 are the same
                // size.
                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(posBodyEnd1, posBodyEnd2, pipeDiameter, true));

                // The same diameter is reused below for the operator base insulation.
                double insulatedBodyDiameter = pipeDiameter + 2 * parInsulationThickness;
                // The insulation shares the body's end points, so it is wider but no longer than
                // the body.
                m_Insulation.Outputs.Add("InsulatedBody",
                Graphics3D.CreateCylinder(posBodyEnd1, posBodyEnd2, insulatedBodyDiameter, true));

                // Operator Base

                double stemAngle = Math.PI / 4;
                // The same Position objects are set again for each later solid, so every solid
                // needs its end points set right before it is created.
                posBodyEnd1.Set(0, 0, 0);
                // The axis is inclined at stemAngle (45 degrees), so X = Y / tan(45) = Y.
                // With HeightFrmValCen = 1 and Diameter = 0.4, Y = 0.95 - 0.2*0.7071, about 0.809,
                // and the end is (0.809, 0.809, 0).
                posBodyEnd2.Set((0.95 * parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle)) / Math.Tan(stemAngle), 0.95 * parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle), 0);

                // The operator base runs from the valve centre to 0.95 of HeightFrmValCen, using
                // the pipe diameter.
                m_Physical.Outputs.Add("OperatorBase", Graphics3D.CreateCylinder(posBodyEnd1, posBodyEnd2, pipeDiameter, true));
                m_Insulation.Outputs.Add("OperatorBaseIns",
                Graphics3D.CreateCylinder(posBodyEnd1, posBodyEnd2, insulatedBodyDiameter, true));

                // Mounting Flange

                posBodyEnd1.Set((0.95 * parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle)) / Math.Tan(stemAngle), 0.95 * parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle), 0);
                // The flange spans the last 5 percent of the height. With HeightFrmValCen = 1 and
                // Diameter = 0.4, Y goes from about 0.809 to 0.859, which is about 0.071 along the
                // 45 degree axis.
                posBodyEnd2.Set((parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle)) / Math.Tan(stemAngle), parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle), 0);

                // The mounting flange uses Diameter, not the pipe diameter, so it is the wider
                // part of the stem.
                m_Physical.Outputs.Add("MountingFlange", Graphics3D.CreateCylinder(posBodyEnd1, posBodyEnd2, parDiameter, true));

                // (cos, sin) of stemAngle is a unit vector along the stem. Subtracting
                // InsulationThickness times it pulls the start back by exactly one insulation
                // thickness along the axis.
                posBodyEnd1.Set((0.95 * parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle)) / Math.Tan(stemAngle) - parInsulationThickness * Math.Cos(stemAngle), 0.95 * parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle) - parInsulationThickness * Math.Sin(stemAngle), 0);
                // Likewise the end is pushed out by one thickness along the axis, so the flange
                // insulation covers both flat faces.
                posBodyEnd2.Set((parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle)) / Math.Tan(stemAngle) + parInsulationThickness * Math.Cos(stemAngle), parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle) + parInsulationThickness * Math.Sin(stemAngle), 0);

                // The insulation is InsulationThickness wider all round: Diameter +
                // 2*InsulationThickness.
                m_Insulation.Outputs.Add("MountingFlangeIns",
                Graphics3D.CreateCylinder(posBodyEnd1, posBodyEnd2, parDiameter + 2 * parInsulationThickness, true));

                // Create equalizer
                Collection<Position> positionCollection = new Collection<Position>();
                // The path starts under the body at 0.5*FacetoFace, drops to the clearance depth,
                // runs across to under the stem, and rises again. Only Z changes on the first and
                // last legs.
                positionCollection.Add(new Position(0.5 * parFacetoFace, 0, -0.4 * pipeDiameter));   // 1st control point
                positionCollection.Add(new Position(0.5 * parFacetoFace, 0, -parEqualizerClearance + .1 * pipeDiameter));  // 2nd control point
                // 0.75 of the stem axis position at 0.95 height. With the example values above,
                // this gives X = Y, about 0.606.
                positionCollection.Add(new Position(0.75 * (0.95 * parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle)) / Math.Tan(stemAngle), 0.75 * (0.95 * parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle)), -parEqualizerClearance + .1 * pipeDiameter));  // 3rd control point
                positionCollection.Add(new Position(0.75 * (0.95 * parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle)) / Math.Tan(stemAngle), 0.75 * (0.95 * parHeightFrmValCen - 0.5 * parDiameter * Math.Cos(stemAngle)), -.4 * pipeDiameter));  // 4th control point
                LineString3d controlPoints = Graphics3D.CreateLineString(positionCollection);

                // The circle is centred on the first control point, with its normal along Z, the
                // direction of the first leg. This lets the sweep start square to the path.
                Circle3d oPath = Graphics3D.CreateCircle(new Position(0.5 * parFacetoFace, 0, -.4 * pipeDiameter),
                                                        new Vector(0, 0, 1),
                                                        0.1 * pipeDiameter);

                // The sweep follows the four-point line string with rounded corners and capped
                // ends. Only the first solid returned is used as output.
                var oSpheres = Graphics3D.CreateBySingleSweepWCaps(controlPoints, oPath,
                                    SkinningCornerOptions.RoundCornerCCB, SkinningBreakOptions.FilletBreak,
                                    SkinningCrossSectionStart.Start, false);

                m_Physical.Outputs.Add("Equalizer_1", oSpheres[0]);

                // Radius of the insulation of the equalizer should not be more
                // than the length of the shortest leg or the value of the clearance parameter

                m_Physical.Outputs.Add("PNoz1",
                    PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1,
                                                      new Position(-0.25 * parFacetoFace - cptOffset + depth, 0, 0), new Vector(-1, 0, 0),
                                                     false, true));
                // The nozzle positions are derived from the quarter-offset body. Port1 is placed
                // at -0.25*FacetoFace minus cptOffset, and Port2 at 0.75*FacetoFace plus
                // cptOffset, each corrected by the depth.
                m_Physical.Outputs.Add("PNoz2",
                    PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                                                       new Position((0.75) * parFacetoFace + cptOffset - depth, 0, 0), new Vector(1, 0, 0),
                                                        false, true));

                        // The insulated radius adds InsulationThickness to the 0.1*pipeDiameter
                        // equalizer radius.
                        double insulatedEqualizerRadius = 0.1 * pipeDiameter + parInsulationThickness;

                        // Only X and Y are measured between points 0 and 2. This is the horizontal
                        // middle leg, since point 1 has the same X and Y as point 0. With
                        // FacetoFace = 1 and the example stem values, it runs from (0.5, 0) to
                        // (0.606, 0.606), about 0.615.
                        double shortestLegLength = Math.Sqrt((Math.Pow(((positionCollection[0]).X - (positionCollection[2]).X), 2)) +
                            (Math.Pow(((positionCollection[0]).Y - (positionCollection[2]).Y), 2)));

                        // The radius is limited only when it exceeds the leg length or the
                        // clearance. Otherwise the full 0.1*pipeDiameter + InsulationThickness is
                        // kept.
                        if (UtilityFunctions.CompareDoubleGreaterThan(insulatedEqualizerRadius, shortestLegLength) ||
                        UtilityFunctions.CompareDoubleGreaterThan(insulatedEqualizerRadius, parEqualizerClearance))
                        {
                            // Example: pipeDiameter 0.2, insulation 0.05 and clearance 0.05 give a
                            // radius of 0.07. That is greater than 0.05, and the leg (0.615) is
                            // greater than the clearance, so the radius becomes 0.0495. A leg
                            // shorter than the clearance would give 0.49*leg instead.
                            insulatedEqualizerRadius = (UtilityFunctions.CompareDoubleGreaterThan(shortestLegLength, parEqualizerClearance)) ? 0.99 * parEqualizerClearance : 0.49 * shortestLegLength;
                        }

                        // Same centre and normal as the physical profile. Only the radius changes.
                        oPath = Graphics3D.CreateCircle(new Position(0.5 * parFacetoFace, 0, -.4 * pipeDiameter),
                                                              new Vector(0, 0, 1),
                                                              insulatedEqualizerRadius);

                        // The path is the same control line string used for the physical
                        // equalizer, so the insulation follows it exactly.
                        oSpheres = Graphics3D.CreateBySingleSweepWCaps(controlPoints, oPath,
                                            SkinningCornerOptions.RoundCornerCCB, SkinningBreakOptions.FilletBreak,
                                            SkinningCrossSectionStart.Start, false);

                        m_Insulation.Outputs.Add("EqualizerIns_1", oSpheres[0]);


                // Provide insulation for Port1 pipe collar
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness, 0.000001))
                {
                    // The port 1 collar insulation starts at the port face and reaches
                    // InsulationThickness past the flange's inner face. It is skipped when
                    // flangeThickness is not above 0.000001.
                    posBodyEnd1.Set(-0.25 * parFacetoFace, 0, 0);
                    posBodyEnd2.Set(-0.25 * parFacetoFace + flangeThickness + parInsulationThickness, 0, 0);
                    // Using the larger of flange and pipe diameter keeps the collar at least pipe
                    // size when flangeDiameter is smaller.
                    m_Insulation.Outputs.Add("Port1Ins",
                        Graphics3D.CreateCylinder(posBodyEnd1, posBodyEnd2, Math.Max(flangeDiameter, pipeDiameter) + (parInsulationThickness * 2), true));
                }

                // Provide insulation for Port2 pipe collar
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness, 0.000001))
                {
                    // Mirrors port 1: it starts at the port 2 face (0.75*FacetoFace) and extends
                    // toward -X.
                    posBodyEnd1.Set(0.75 * parFacetoFace, 0, 0);
                    posBodyEnd2.Set(0.75 * parFacetoFace - flangeThickness - parInsulationThickness, 0, 0);
                    m_Insulation.Outputs.Add("Port2Ins",
                        Graphics3D.CreateCylinder(posBodyEnd1, posBodyEnd2, Math.Max(flangeDiameter, pipeDiameter) + (parInsulationThickness * 2), true));
                }
            }
            catch (Exception)
            {
                // A bare rethrow keeps the original exception and stack trace. Nothing is cleaned
                // up, so outputs already added stay added.
                throw;
            }
        }

        /// <summary>
        /// The body is centred: ports at plus and minus FacetoFace/2, and the stem runs up +Y to
        /// mountingFlangeMaxHeight. The main body is skinned through two B-spline rails and three
        /// circular sections. Insulation rebuilds the same rails and uses sections wider by
        /// InsulationThickness. Only partDataBasis 2157 places an operator, and it changes where
        /// the flange insulation ends.
        /// </summary>
        private void RunPDB2157_2199(PipeComponent pipeComponent,SP3DConnection connection)
        {
            double pipeDiameter = 0.0, flangeThickness = 0.0, flangeDiameter = 0.0, cptOffset = 0.0, depth = 0.0;
            // Assigned on both branches below, so every later use has a value.
            double mountingFlangeMaxHeight;

            try
            {
                CheckValve oCheckValve = this;
                string[] strParameters = new string[] { "FacetoFace", "Diameter" };
                UtilityFunctions.CheckParameterForZeroValues(oCheckValve, strParameters);


                // 2157 takes the stem height from OffsetFrmValCen. Every other basis, 2199
                // included, uses HeightFrmValCen.
                if (partDataBasis == 2157)
                {
                    mountingFlangeMaxHeight = parOffsetFrmValCen;
                }
                else
                {
                    mountingFlangeMaxHeight = parHeightFrmValCen;
                }
                // Note: It is assumed that the end preparations (bevel angles) of
                // Port1 and Port2 are of the same type.

                //Get Dimensions
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter, out flangeThickness, out flangeDiameter, out cptOffset, out depth, true);


                // Create body
                // Check valve is composed out of main body (2 sweeps) + ribs (pipes) + flanges (cylinder) + operator (sketch)

                // 1. Main body
                Collection<Position> controlPoints = new Collection<Position>();
                // Holds the two rails for skinning. It is cleared and filled again for the
                // insulation body further down.
                Collection<BusinessObject> mainBodySweep = new Collection<BusinessObject>();
                //create main body sweeps

                //first sweep of the main body (top) itself
                controlPoints.Clear();
                // The top rail peaks at 0.7*pipeDiameter and the bottom rail dips to
                // -0.85*pipeDiameter, so the body bulges more downward. Both rails end at plus or
                // minus pipeDiameter/2 to meet the port circles.
                controlPoints.Add(new Position(-0.5 * parFacetoFace, pipeDiameter / 2, 0));
                // The top rail rises from pipeDiameter/2 to 0.7*pipeDiameter at the centre and
                // falls back, peaking between the ports.
                controlPoints.Add(new Position(-0.25 * parFacetoFace, 0.4 * pipeDiameter, 0));
                controlPoints.Add(new Position(0, 0.7 * pipeDiameter, 0));
                controlPoints.Add(new Position(0.25 * parFacetoFace, 0.6 * pipeDiameter, 0));
                controlPoints.Add(new Position(0.5 * parFacetoFace, pipeDiameter / 2, 0));


                // Both rails are built with the same call arguments, so they differ only in their
                // control points.
                BSplineCurve3d topPath = Graphics3D.CreateBSplineCurve(4, controlPoints, new Vector(1, 0, 0), new Vector(1, 0, 0), false, false);
                mainBodySweep.Add(topPath);

                //second sweep of the main body (bottom)
                
                controlPoints.Clear();

                controlPoints.Add(new Position(-0.5 * parFacetoFace, -pipeDiameter / 2, 0));
                // The bottom rail is not symmetric. It stays at -0.85*pipeDiameter from
                // -0.25*FacetoFace to the centre, then rises to -0.5 at 0.25*FacetoFace.
                controlPoints.Add(new Position(-0.25 * parFacetoFace, -0.85 * pipeDiameter, 0));
                controlPoints.Add(new Position(0, -0.85 * pipeDiameter, 0));
                controlPoints.Add(new Position(0.25 * parFacetoFace, -0.5 * pipeDiameter, 0));
                controlPoints.Add(new Position(0.5 * parFacetoFace, -pipeDiameter / 2, 0));

                BSplineCurve3d bottomPath = Graphics3D.CreateBSplineCurve(4, controlPoints, new Vector(1, 0, 0), new Vector(1, 0, 0), false, false);
                mainBodySweep.Add(bottomPath);

                //create main body profile for the sweeps
                Collection<BusinessObject> profiles = new Collection<BusinessObject>();


                //first profile
                Circle3d oSectionCurve = Graphics3D.CreateCircle(new Position(-0.5 * parFacetoFace, 0, 0),
                                                                     new Vector(1, 0, 0),
                                                                     pipeDiameter / 2);
                // The radius of pipeDiameter/2 matches the rail end points at plus and minus
                // pipeDiameter/2 on the port 1 face, so the rails pass through the section.
                profiles.Add(oSectionCurve);

                // The middle profile has radius 0.775*pipeDiameter centred at
                // -0.075*pipeDiameter. Its top and bottom are 0.7*pipeDiameter and
                // -0.85*pipeDiameter, the rail extremes at X = 0.
                oSectionCurve = Graphics3D.CreateCircle(new Position(0, -0.075 * pipeDiameter, 0),
                                                                     new Vector(1, 0, 0),
                                                                     0.775 * pipeDiameter);
                profiles.Add(oSectionCurve);

                //third profile
                oSectionCurve = Graphics3D.CreateCircle(new Position(0.5 * parFacetoFace, 0, 0),
                                                                     new Vector(1, 0, 0),
                                                                     pipeDiameter / 2);
                // Matches the rail ends at the port 2 face, like the first profile.
                profiles.Add(oSectionCurve);


                //------use skinning to create the main body

                var sweepedSolids = Graphics3D.CreateBySkinning(mainBodySweep, profiles, false);

                // Only the first solid from skinning is output.
                m_Physical.Outputs.Add("mainBody", sweepedSolids[0]);

                // Body

                Position posEnd1 = new Position(0, 0, 0);
                // The vertical body reaches 0.95 of the stem height. With OffsetFrmValCen = 0.5 on
                // basis 2157, that is 0.475.
                Position posEnd2 = new Position(0, 0.95 * mountingFlangeMaxHeight, 0);

                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(posEnd1, posEnd2, pipeDiameter, true));

                // Mounting Flange

                posEnd1.Set(0, 0.95 * mountingFlangeMaxHeight, 0);
                // The flange takes the top 5 percent, 0.475 to 0.5 in the same example.
                posEnd2.Set(0, mountingFlangeMaxHeight, 0);

                m_Physical.Outputs.Add("MountingFlange", Graphics3D.CreateCylinder(posEnd1, posEnd2, parDiameter, true));

                // Create equalizer

                Collection<Position> equalizerPoints = new Collection<Position>();
                // This equalizer starts at 0.4*FacetoFace, not 0.5, and ends under the vertical
                // stem on the Y axis.
                equalizerPoints.Add(new Position(0.4 * parFacetoFace, 0, -.4 * pipeDiameter));   // 1st control point
                equalizerPoints.Add(new Position(0.4 * parFacetoFace, 0, -parEqualizerClearance + .1 * pipeDiameter));  // 2nd control point
                // With OffsetFrmValCen = 0.5, the crossing leg ends at Y = 0.4, 0.8 of the stem
                // height.
                equalizerPoints.Add(new Position(0, 0.8 * mountingFlangeMaxHeight, -parEqualizerClearance + .1 * pipeDiameter));  // 3rd control point
                equalizerPoints.Add(new Position(0, 0.8 * mountingFlangeMaxHeight, -.4 * pipeDiameter));  // 4th control point
                LineString3d equalizerRiser = Graphics3D.CreateLineString(equalizerPoints);

                // The profile is centred on the first control point, with its normal along the
                // first, vertical leg in Z.
                oSectionCurve = Graphics3D.CreateCircle(new Position(0.4 * parFacetoFace, 0, -.4 * pipeDiameter),
                                                              new Vector(0, 0, 1),
                                                              0.1 * pipeDiameter);

                var oSpheres = Graphics3D.CreateBySingleSweepWCaps(equalizerRiser, oSectionCurve,
                                    SkinningCornerOptions.RoundCornerCCB, SkinningBreakOptions.FilletBreak,
                                    SkinningCrossSectionStart.Start, false);

                m_Physical.Outputs.Add("Equalizer_1", oSpheres[0]);

                // Valve Operator
                // This Symbol assumes the Standard APC delivered with Smart 3D for
                // the creation of the operator.

                if (partDataBasis == 2157)
                {
                    BusinessObject oValveOperator;

                    // The operator sits at the valve centre with Y as its up axis. Its direction
                    // turns in the XZ plane by HandwheelAngle in radians, as Math.Cos and Math.Sin
                    // require. An angle of 0 gives (1, 0, 0).
                    oValveOperator = UtilityFunctions.CreateOperator(this,
                                                                    connection,
                                                                    pipeComponent,
                                                                    new Position(0, 0, 0),
                                                                    new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)),
                                                                    new Vector(0, 1, 0));
                    // When no operator is returned, no ValveOperator output is added and the rest
                    // of the symbol is still built.
                    if (oValveOperator != null)
                    {
                        // Set properties on the operator
                        if (oValveOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        {
                            // On this branch mountingFlangeMaxHeight equals OffsetFrmValCen, so
                            // the operator gets the same stem height the flange was built to.
                            oValveOperator.SetPropertyValue(mountingFlangeMaxHeight, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                        }
                        // else skip setting property but still place operator
                        m_Physical.Outputs.Add("ValveOperator", oValveOperator);
                    }                    
                }

                // Set the output
                m_Physical.Outputs.Add("PNoz1",
                                PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1,
                                                            new Position(-0.5 * parFacetoFace, 0, 0),
                                                            new Vector(-1, 0, 0),
                                                            true, true));


                // The nozzles sit right at the body ends, plus and minus FacetoFace/2, with no
                // cptOffset or depth correction here.
                m_Physical.Outputs.Add("PNoz2",
                               PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                                                           new Position(parFacetoFace / 2, 0, 0),
                                                           new Vector(1, 0, 0),
                                                           true, true));

                // Create the main body insulation

                // Create main
                controlPoints.Clear();
                // The same points as the physical top rail, so the insulation body follows the
                // same rails. Only its sections grow.
                controlPoints.Add(new Position(-0.5 * parFacetoFace, pipeDiameter / 2, 0));
                controlPoints.Add(new Position(-0.25 * parFacetoFace, 0.4 * pipeDiameter, 0));
                controlPoints.Add(new Position(0, 0.7 * pipeDiameter, 0));
                controlPoints.Add(new Position(0.25 * parFacetoFace, 0.6 * pipeDiameter, 0));
                controlPoints.Add(new Position(0.5 * parFacetoFace, pipeDiameter / 2, 0));


                topPath = Graphics3D.CreateBSplineCurve(4, controlPoints, new Vector(1, 0, 0), new Vector(1, 0, 0), false, false);


                // mainBodySweep still holds the physical rails. Without clearing it, the
                // insulation skinning would get four rails.
                mainBodySweep.Clear();

                mainBodySweep.Add(topPath);

                //second sweep of the main body (bottom)

                controlPoints.Clear();

                controlPoints.Add(new Position(-0.5 * parFacetoFace, -pipeDiameter / 2, 0));
                controlPoints.Add(new Position(-0.25 * parFacetoFace, -0.85 * pipeDiameter, 0));
                controlPoints.Add(new Position(0, -0.85 * pipeDiameter, 0));
                controlPoints.Add(new Position(0.25 * parFacetoFace, -0.5 * pipeDiameter, 0));
                controlPoints.Add(new Position(0.5 * parFacetoFace, -pipeDiameter / 2, 0));

                bottomPath = Graphics3D.CreateBSplineCurve(4, controlPoints, new Vector(1, 0, 0), new Vector(1, 0, 0), false, false);
                mainBodySweep.Add(bottomPath);

                // Equalizer Insulation

                double insulatedEqualizerRadius = 0.1 * pipeDiameter + parInsulationThickness;
                // Horizontal distance from point 0 (0.4*FacetoFace, 0) to point 2 (0, 0.8*height).
                // With FacetoFace = 1 and height 0.5, this is sqrt(0.16 + 0.16), about 0.566.
                double shortestLegLength = Math.Sqrt((Math.Pow(((equalizerPoints[0]).X - (equalizerPoints[2]).X), 2)) +
                    (Math.Pow(((equalizerPoints[0]).Y - (equalizerPoints[2]).Y), 2)));

                // Unlike the 2142 layout, the radius here is checked against half the leg, and the
                // fallback is 0.44 of the leg.
                if (UtilityFunctions.CompareDoubleGreaterThan(insulatedEqualizerRadius, 0.5 * shortestLegLength) ||
                UtilityFunctions.CompareDoubleGreaterThan(insulatedEqualizerRadius, parEqualizerClearance))
                {
                    // Example: leg 0.566 gives a half leg of 0.283. With clearance 0.05 the half
                    // leg is larger, so the radius becomes 0.0495. With clearance 0.5 it becomes
                    // 0.44*0.566, about 0.249.
                    if (UtilityFunctions.CompareDoubleGreaterThan(0.5 * shortestLegLength, parEqualizerClearance))
                        insulatedEqualizerRadius = 0.99 * parEqualizerClearance;
                    else
                        insulatedEqualizerRadius = 0.44 * shortestLegLength;
                }

                // Same centre and normal as the physical profile, with the limited radius.
                oSectionCurve = Graphics3D.CreateCircle(new Position(0.4 * parFacetoFace, 0, -.4 * pipeDiameter),
                                                              new Vector(0, 0, 1),
                                                              insulatedEqualizerRadius);

                oSpheres = Graphics3D.CreateBySingleSweepWCaps(equalizerRiser, oSectionCurve,
                                    SkinningCornerOptions.RoundCornerCCB, SkinningBreakOptions.FilletBreak,
                                    SkinningCrossSectionStart.Start, false);

                m_Insulation.Outputs.Add("EqualizerIns_1", oSpheres[0]);

                // Insulation
                
                posEnd1.Set(0, 0, 0);
                // The stem insulation stops InsulationThickness below the flange base, where the
                // flange insulation begins. The two meet instead of overlapping.
                posEnd2.Set(0, 0.95 * mountingFlangeMaxHeight - parInsulationThickness, 0);
                double insulatedBodyDiameter = pipeDiameter + 2 * parInsulationThickness;

                // Insulation of the vertical part of the check valve body

                 m_Insulation.Outputs.Add("InsulatedBody",
                 Graphics3D.CreateCylinder(posEnd1, posEnd2, insulatedBodyDiameter, true));


                // Insulation for main body
                // create main body profiles for the sweeps
                profiles.Clear();

                // Each section grows by InsulationThickness in radius, while the rails stay the
                // same as for the physical body.
                Circle3d topCircleFirst = Graphics3D.CreateCircle(new Position(-0.5 * parFacetoFace, 0, 0),
                                                                     new Vector(1, 0, 0),
                                                                     pipeDiameter / 2 + parInsulationThickness);
                profiles.Add(topCircleFirst);


                Circle3d topCircleSecond = Graphics3D.CreateCircle(new Position(0, -0.075 * pipeDiameter, 0),
                                                                        new Vector(1, 0, 0),
                                                                        0.775 * pipeDiameter + parInsulationThickness);
                profiles.Add(topCircleSecond);

                Circle3d topCircleThird = Graphics3D.CreateCircle(new Position(0.5 * parFacetoFace, 0, 0),
                                                                        new Vector(1, 0, 0),
                                                                        pipeDiameter / 2 + parInsulationThickness);
                profiles.Add(topCircleThird);

                //------use skinning to create the main body
              
                sweepedSolids = Graphics3D.CreateBySkinning(mainBodySweep, profiles, false);

                // Only the first skinned solid is used, as for the physical body.
                m_Insulation.Outputs.Add("mainBodyIns", sweepedSolids[0]);

                // Mounting Flange

                if (partDataBasis == 2157)
                {
                    // For 2157 the flange insulation stops at the flange top face, where the
                    // operator is placed.
                    posEnd1.Set(0, 0.95 * mountingFlangeMaxHeight - parInsulationThickness, 0);
                    posEnd2.Set(0, mountingFlangeMaxHeight, 0);
                }
                else
                {
                    // For other bases the flange insulation also covers the top face, extending
                    // InsulationThickness above it.
                    posEnd1.Set(0, 0.95 * mountingFlangeMaxHeight - parInsulationThickness, 0);
                    posEnd2.Set(0, mountingFlangeMaxHeight + parInsulationThickness, 0);
                }

                m_Insulation.Outputs.Add("MountingFlangeIns",
                Graphics3D.CreateCylinder(posEnd1, posEnd2, parDiameter + 2 * parInsulationThickness, true));

                // Handle Port1
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness, 0.000001))
                {
                    // Same collar rule as the 2142 layout, but starting at the centred port 1
                    // face, -FacetoFace/2. It is skipped when flangeThickness is not above
                    // 0.000001.
                    posEnd1.Set(-0.5 * parFacetoFace, 0, 0);
                    posEnd2.Set(-0.5 * parFacetoFace + flangeThickness + parInsulationThickness, 0, 0);
                    double collarInsDiameter = Math.Max(flangeDiameter, pipeDiameter) + (parInsulationThickness * 2);
                    m_Insulation.Outputs.Add("Port1Ins",
                        Graphics3D.CreateCylinder(posEnd1, posEnd2, collarInsDiameter, true));
                }

                // Handle Port2 for pipe collar insulation
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness, 0.000001))
                {
                    // Starts at the port 2 face and extends toward -X, mirroring port 1.
                    posEnd1.Set(0.5 * parFacetoFace, 0, 0);
                    posEnd2.Set(0.5 * parFacetoFace - flangeThickness - parInsulationThickness, 0, 0);
                    double collarInsDiameter = Math.Max(flangeDiameter, pipeDiameter) + (parInsulationThickness * 2);
                    m_Insulation.Outputs.Add("Port2Ins",
                        Graphics3D.CreateCylinder(posEnd1, posEnd2, collarInsDiameter, true));
                }
            }
            catch (Exception)
            {
                // Rethrown unchanged, so outputs already added before a failure stay in place.
                throw;
            }
        }
    }
}
