/*
 * Builds the physical and insulation geometry of a ball valve for part data bases 1002, 1004,
 * 1006, 1008, 1010 and 2023, in one method of the partial BallValve symbol. The basis picks which
 * dimension parameters are checked and how the half-lengths distance1 and distance2 and the two
 * port positions on X are derived. Ports are then created or read, which fills shared fields such
 * as pipeDiam, flangeThick, sptOffset and depth for each end. Those sizes drive the ball diameter,
 * a body revolved about X, bottom and top projections revolved about Y, the nozzles and an
 * optional operator. A second pass repeats the body and projections widened by
 * parInsulationThickness and adds insulation cylinders at both ports.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
 
namespace Valnovex.SP3D.Content.Piping
{
    public partial class BallValve : CustomSymbolDefinition
    {
        /// <summary>
        ///Modifies the symbol geometry based on symbol parameter values for Non-OA
        /// </summary>
        /// <param name="pipeComponent">Input/Outout argument representing an SP3D PipeComponent</param>
        /// <param name="connection">Input argument representing an SP3D Connection</param>
        /// <returns></returns>
        private void RunPDB1002_1004_1006_1008_1010_2023(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Validation runs first: each basis calls CheckParameterForZeroValues on the
            // parameters it reads below, and 2023 checks FacetoFace and Face1toCenter, the two
            // values it splits into half-lengths.
            try
            {
                // distance1 and distance2 are the X distances from the valve center to the left
                // and right body ends. They stay 0 for any basis not handled below, and every
                // later profile, cylinder and stem size is built from them.
                double distance1 = 0;
                double distance2 = 0;

                // angle is reused for each stem angle and insulated arc angle below, and each use
                // overwrites it before reading it.
                double angle;
                // PortPosition1 and PortPosition2 hold the port centers on the X axis, with port 1
                // on the negative side. They go both to dynamic port creation and to
                // CreatePipeNozzleWithLength.
                Position PortPosition1 = new Position();
                Position PortPosition2 = new Position();
 
                //***************************************************************
                // Process:
                // This symbol produces two Outputs, "Physical" and "Insulation".
                // Get the Part inputs from BusinessObject of the symbol occurrence
                // and drive the symbol geometry.
                //***************************************************************
if (this.partDataBasis == 1002)
                      UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
if (this.partDataBasis == 1004)
                      UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
 if (this.partDataBasis == 1006)
                UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter","Face2toCenter");

                if (this.partDataBasis == 1008)
                    UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                     if (this.partDataBasis == 1010)
                      UtilityFunctions.CheckParameterForZeroValues(this, "Seat1toCenter","Seat2toCenter");
if (this.partDataBasis == 2023)
                    UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "Face1toCenter");
                //*******************************************************************************************************
                if (this.partDataBasis == 1002)
                {
                    // Example for 1002: FacetoFace 0.4 gives distance1 = distance2 = 0.2 and ports
                    // at X = -0.2 and 0.2.
                    distance1 = parFacetoFace / 2;
                    distance2 = parFacetoFace / 2;
                }
                if (this.partDataBasis == 1004)
                {
                    // 1004 measures one face to center and mirrors it to both sides.
                    distance1 = parFacetoCenter;
                    distance2 = parFacetoCenter;
                }
                if (this.partDataBasis == 1006)
                {
                    // 1006 allows unequal sides, so the body sits off center on X when
                    // Face1toCenter and Face2toCenter differ.
                    distance1 = parFace1toCenter;
                    distance2 = parFace2toCenter;
                }
                if (this.partDataBasis == 1008)
                {
                    // For seat-based bases the body end lies beyond the seat by the socket depth.
                    // depth and depth2 hold whatever the shared fields carry at this point,
                    // because GetPipingPortData writes them only further down. Example: SeattoSeat
                    // 0.3 and depth 0.01 give distance1 0.16, and a depth of 0 or less gives 0.15
                    // × 1.2 = 0.18.
                    distance1 = parSeattoSeat / 2 + depth;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(depth, 0)) distance1 = parSeattoSeat / 2 * 1.2;
                    distance2 = parSeattoSeat / 2 + depth2;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(depth2, 0)) distance2 = parSeattoSeat / 2 * 1.2;
                }
                if (this.partDataBasis == 1010)
                {
                        // Same rule, applied to each seat-to-center value: Seat1toCenter 0.12 with
                        // depth 0 gives distance1 0.144.
                        distance1 = parSeat1toCenter + depth;
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(depth, 0)) distance1 = parSeat1toCenter * 1.2;
                        distance2 = parSeat2toCenter + depth2;
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(depth2, 0)) distance2 = parSeat2toCenter * 1.2;
                }
                if (this.partDataBasis == 1002 || this.partDataBasis == 1004 || this.partDataBasis == 1006)
                 {
                    // For face-based bases the port centers sit exactly at the body ends.
                    PortPosition1.Set(-distance1, 0, 0);
                    PortPosition2.Set(distance2, 0, 0);
                }
                if (this.partDataBasis == 1008)
                {
                         // Seat-based ports are placed outward from the seat by sptOffset and
                         // sptOffset2, not at distance1 and distance2, so a port and its body end
                         // can differ. Example: SeattoSeat 0.3 and sptOffset 0.02 put port 1 at X
                         // = -0.17.
                         PortPosition1.Set(-parSeattoSeat / 2 - sptOffset, 0, 0);
                         PortPosition2.Set(parSeattoSeat / 2 + sptOffset2, 0, 0);           
                }
                if (this.partDataBasis == 1010)
                {
                         PortPosition1.Set(-parSeat1toCenter - sptOffset, 0, 0);
                         PortPosition2.Set(parSeat2toCenter + sptOffset2, 0, 0);
                }
                if (this.partDataBasis == 2023)
                {
                    // 2023 splits one face-to-face length at Face1toCenter: FacetoFace 0.5 and
                    // Face1toCenter 0.2 give distance1 0.2 and distance2 0.3. The earlier blocks
                    // leave both distances at 0 for this basis, so they are set here.
                    distance1 = parFace1toCenter;
                    distance2 = parFacetoFace - parFace1toCenter;
                    PortPosition1.Set(-distance1, 0, 0);
                    PortPosition2.Set(distance2, 0, 0);
                }

                // These stay null on the non-model path and are dereferenced later only inside the
                // matching IsModelComponent branch.
                PipeNozzle oPortDefault1 = null;
                PipeNozzle oPortDefault2 = null;

                // Both branches fill the same size fields. Model components build dynamic ports
                // now and read their sizes back, while other components read the sizes by port
                // index.
                if (pipeComponent.IsModelComponent)
                {
                    //Create Nozzles
                    oPortDefault1 = PortHelper.CreateDynamicPipePort(connection, 1, parNpd1,
                                    parNpdUnitType1, (int)parEndPreparation1, (int)parScheduleThickness1,
                                    (int)parEndStandard1, (int)parPressureRating1, (int)parFlowDirection1,
                                    parId1, PortRotationType.HeaderRotation, false,
                                    PortPosition1, new Vector(-1, 0, 0), true, true);
                            // Reads port 1 sizes from the port just created into pipeDiam,
                            // flangeThick, flangeDiam, sptOffset and depth. All geometry below
                            // depends on these values.
                            UtilityFunctions.GetPipingPortData(pipeComponent, oPortDefault1, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset, ref depth, true);

                    oPortDefault2 = PortHelper.CreateDynamicPipePort(connection, 2, parNpd2,
                                    parNpdUnitType2, (int)parEndPreparation2, (int)parScheduleThickness2,
                                    (int)parEndStandard2, (int)parPressureRating2, (int)parFlowDirection2,
                                    parId2, PortRotationType.HeaderRotation, true,
                                    PortPosition2, new Vector(1, 0, 0), true, true);
                            // The same read for port 2 fills the fields ending in 2.
                            UtilityFunctions.GetPipingPortData(pipeComponent, oPortDefault2, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2, true);
                            }
                    else
                    {
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset, ref depth, true);
				UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2, true);
                            }

                // Names are consumed in order through count, so each name goes to whatever shape
                // is added at that step. LeftCone is the revolved body, ValveBody is the bottom
                // projection and RightCone is the top cap, followed by the two nozzles.
                Collection<string> outputcoll = new Collection<string>();
                outputcoll.Add("LeftCone");
                outputcoll.Add("ValveBody");
                outputcoll.Add("RightCone");
                outputcoll.Add("PNoz1");
                outputcoll.Add("PNoz2");
                int count = 0;
                // maxDiam is the largest pipe or flange diameter over both ends. Example: pipe 0.2
                // and flange 0.3 on end 1 with 0.2 and 0.25 on end 2 give 0.3. ConeHeight then
                // falls back to 0.65 × maxDiam when parValCenLineToBot is 0, for example 0.13 when
                // maxDiam is 0.2.
                double maxDiam = (UtilityFunctions.CompareDoubleGreaterThan(System.Math.Max(pipeDiam, flangeDiam), System.Math.Max(pipeDiam2, flangeDiam2))) ? System.Math.Max(pipeDiam, flangeDiam) : System.Math.Max(pipeDiam2, flangeDiam2);
                //computing  distance from valve center line to valve body bottom & used for BallDiameter computing.
                double ConeHeight = (!(UtilityFunctions.CompareDoubleEqualTo(parValCenLineToBot, 0)))? parValCenLineToBot : 1.3 * maxDiam / 2;
                // compute the ball diameter based on port diameters and ball height
                double BallDiameter = ((UtilityFunctions.CompareDoubleEqualTo(maxDiam, pipeDiam) || UtilityFunctions.CompareDoubleEqualTo(maxDiam, pipeDiam2))? maxDiam + 0.5 * (ConeHeight - maxDiam/2) : maxDiam);
                // if BallDiameter is less than distance between the port centers, increase BallDiameter based on distance between the port centers
                if ((UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace1toCenter, BallDiameter / 2) || UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace2toCenter, BallDiameter / 2)))
                    BallDiameter = 2 * ((UtilityFunctions.CompareDoubleLessThan(distance1, distance2) ? distance1 - flangeThick : distance2 - flangeThick));

                // Initialize the points which define the boundary of the revolution to create the cones   
                Collection<ICurve> conicalOutCollection = new Collection<ICurve>();
                // BallDiameter is maxDiam + 0.5 × (ConeHeight − maxDiam/2) when maxDiam equals a
                // bare pipe diameter, and maxDiam otherwise: maxDiam 0.2 with ConeHeight 0.13
                // gives 0.215. The override reads parFace1toCenter and parFace2toCenter for every
                // basis. When either is within half the ball, the ball becomes twice the shorter
                // distance less flangeThick, so distances 0.2 and 0.25 with flangeThick 0.02 give
                // 0.36. Equal distances take distance2.
                Position point1 = new Position(-distance1, 0, 0);
                Position point2 = new Position(point1.X, point1.Y + (pipeDiam) / 2, point1.Z);
                // The profile starts with a vertical segment from the axis at -distance1 up to the
                // port-1 pipe radius.
                Line3d line = Graphics3D.CreateLine(point1, point2);
                conicalOutCollection.Add(line);

                //Calculate the arc inbetween the two cone diameters
                double theta0 = System.Math.Atan((pipeDiam) / System.Math.Sqrt(System.Math.Abs(System.Math.Pow(BallDiameter, 2) - System.Math.Pow(pipeDiam, 2))));
                // point1 and point2 are reused: each step copies the previous end into point1, so
                // consecutive segments share end points and form one contour.
                point1.Set(point2.X, point2.Y, point2.Z); //Refresh point 1 with the last point
                // The horizontal run stops where it meets the ball, at X =
                // -(BallDiameter/2)·cos(theta0).
                point2.Set(-(BallDiameter / 2) * System.Math.Cos(theta0), point1.Y, point1.Z);
                line = Graphics3D.CreateLine(point1, point2);
                conicalOutCollection.Add(line);
                double theta1 = System.Math.Atan(pipeDiam2 / System.Math.Sqrt(System.Math.Abs(System.Math.Pow(BallDiameter, 2) - System.Math.Pow(pipeDiam2, 2))));
                point1.Set(point2.X, point2.Y, point2.Z); //Refresh point 1 with the last point
                point2.Set((BallDiameter / 2) * System.Math.Cos(theta1), pipeDiam2 / 2, point1.Z);
                // The arc is centered at the origin with normal -Z. It runs from the left ball
                // point to the right one at the port-2 pipe radius.
                Arc3d arc = Graphics3D.CreateArc(new Position(0, 0, 0), new Vector(0, 0, -1), point1, point2);
                conicalOutCollection.Add(arc);

                // Create Cylinder
                point1.Set(point2.X, point2.Y, point2.Z); //Refresh point 1 with the last point
                // After the ball, the contour runs at the port-2 pipe radius to the right end and
                // then drops to the axis, closing the profile against X.
                point2.Set(distance2, point1.Y, point1.Z);
                line = Graphics3D.CreateLine(point1, point2);
                conicalOutCollection.Add(line);
                point1.Set(point2.X, point2.Y, point2.Z);

                point2.Set(point1.X, 0, point1.Z);
                line = Graphics3D.CreateLine(point1, point2);
                conicalOutCollection.Add(line);
                ComplexString3d contourComplexString = Graphics3D.CreateComplexString(conicalOutCollection);

                // Revolve the contour
                m_Physical.Outputs.Add(outputcoll[count], Graphics3D.CreateRevolution(contourComplexString, new Vector(1, 0, 0), new Position(0, 0, 0), 2 * System.Math.PI, true));
                // Revolving a full turn about X through the origin turns the half-profile into the
                // solid stored under LeftCone. count now points at ValveBody.
                count = count + 1;

                #region "Valve Operator & Valve Body cone additions"
                // The stem diameter scales with body length. Example: a distance total of 0.4 gives
                // 0.06.
                double stemDiameter = 0.15 * (distance1 + distance2);
                // The square root turns NaN when stemDiameter exceeds BallDiameter. No Abs
                // guard is applied here, unlike theta0 and theta1.
                angle = System.Math.Atan(stemDiameter / (System.Math.Sqrt((System.Math.Pow(BallDiameter, 2) - System.Math.Pow(stemDiameter, 2)))));

                // ValveBodyCone is reused for every stem and cap profile below and is cleared
                // before each reuse.
                Collection<Position> ValveBodyCone = new Collection<Position>();
                // The bottom projection is built only for these bases. For 2023 only four outputs
                // are added, and the "ValveBody" name is skipped.
                if (partDataBasis == 1002 || partDataBasis == 1004 || partDataBasis == 1006 || partDataBasis == 1008 || partDataBasis == 1010)
                {
                    //Operator
                    ValveBodyCone.Add(new Position(-stemDiameter / 2, -BallDiameter / 2 * System.Math.Cos(angle), 0));
                    // The profile drops from the ball surface at half the stem width down to
                    // -ConeHeight and then goes in to the axis. Revolving it gives a stem of
                    // stemDiameter below the ball.
                    ValveBodyCone.Add(new Position(-stemDiameter / 2, -ConeHeight, 0));
                    ValveBodyCone.Add(new Position(0, -ConeHeight, 0));
                    LineString3d ValveBodyConeLine = Graphics3D.CreateLineString(ValveBodyCone);

                    // Revolved about -Y through the origin and stored under ValveBody.
                    m_Physical.Outputs.Add(outputcoll[count], Graphics3D.CreateRevolution(ValveBodyConeLine, new Vector(0, -1, 0), new Position(0, 0, 0), 2 * System.Math.PI, true));
                    // Both branches advance count, so the top cap always takes the RightCone name
                    // and the nozzles take PNoz1 and PNoz2.
                    count = count + 1;
                }
                else
                    count = count + 1;

                //Valve Body cone
                stemDiameter = 0.4 * BallDiameter;
                // The cover height defaults to 0.8 × maxDiam when parOffsetFrmValCen is 0: the test
                // is against 0.000001, but CompareDoubleEqualTo's 1e-6 tolerance makes 0 match.
                double ValveCoverOffset = !(UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0.000001)) ? parOffsetFrmValCen : 1.6 * maxDiam / 2;
                // Atan of s/√(B²−s²) is the angle whose sine is s/B, so B/2·cos(angle) places the
                // cap base on the ball sphere at the stem edge. Example: B 0.25 gives stemDiameter
                // 0.1.
                angle = System.Math.Atan(stemDiameter / (System.Math.Sqrt((System.Math.Pow(BallDiameter, 2) - System.Math.Pow(stemDiameter, 2)))));
                ValveBodyCone.Clear();
                // The cap profile rises from the ball to 0.9 of ValveCoverOffset, steps out to 0.7
                // × stemDiameter, rises to the full offset and returns to the axis. This gives a
                // stem with a wider top collar.
                ValveBodyCone.Add(new Position(-0.5 * stemDiameter, BallDiameter / 2 * System.Math.Cos(angle), 0));
                ValveBodyCone.Add(new Position(-0.5 * stemDiameter, 0.9 * ValveCoverOffset, 0));
                ValveBodyCone.Add(new Position(-0.7 * stemDiameter, 0.9 * ValveCoverOffset, 0));
                ValveBodyCone.Add(new Position(-0.7 * stemDiameter, ValveCoverOffset, 0));
                ValveBodyCone.Add(new Position(0, ValveCoverOffset, 0));

                LineString3d ValveCapConeLine = Graphics3D.CreateLineString(ValveBodyCone);
                // This revolution is anchored at BallDiameter/2 up the Y axis.
                m_Physical.Outputs.Add(outputcoll[count], Graphics3D.CreateRevolution(ValveCapConeLine, new Vector(0, -1, 0), new Position(0, BallDiameter / 2, 0), 2 * System.Math.PI, true));

                // After the cap, count points at PNoz1.
                count = count + 1;
                //Create the Nozzles
                double PortLength = flangeThick;
                // Both nozzles get the port-1 flange thickness as their length. Model components
                // reuse the dynamic ports made above, while others get new nozzles at the same
                // positions and directions.
                if (pipeComponent.IsModelComponent)
                {
                    oPortDefault1.Length = PortLength;
                    this.m_Physical.Outputs.Add(outputcoll[count], oPortDefault1);
                    count = count + 1;

                    oPortDefault2.Length = PortLength;
                    this.m_Physical.Outputs.Add(outputcoll[count], oPortDefault2);
                    count = count + 1;
                }
                else
                {
                    PipeNozzle oPort1 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection,
                                     1, PortPosition1, new Vector(-1, 0, 0), PortLength, true, true);
                    this.m_Physical.Outputs.Add(outputcoll[count], oPort1);
                    count = count + 1;

                    PipeNozzle oPort2 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection,
                                         2, PortPosition2, new Vector(1, 0, 0), PortLength, true, true);
                    this.m_Physical.Outputs.Add(outputcoll[count], oPort2);
                    count = count + 1;
                }

                // The operator sits at the valve center. Its primary direction lies in the XZ
                // plane at parHandwheelAngle radians from X, and its secondary axis is +Y. A null
                // result means no ValveOperator output is added.
                ComponentOcc oOperator = UtilityFunctions.CreateOperator(this, connection,
                        pipeComponent, new Position(0, 0, 0), new Vector(System.Math.Cos(parHandwheelAngle), 0, System.Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                if (oOperator != null)
                {
                    // ValveCoverOffset is passed whenever the interface exists. Each of the next
                    // four values is set only when it is above 0.000001 and its interface is
                    // supported.
                    if (oOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        oOperator.SetPropertyValue(ValveCoverOffset, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001))
                    {
                        if (oOperator.SupportsInterface("IJUAValveOperator"))
                            oOperator.SetPropertyValue(parOperatorHeight, "IJUAValveOperator", "OperatorHeight");
                    }
                    if (UtilityFunctions.CompareDoubleGreaterThan(parHwOffsetFrmValCen, 0.000001))
                    {
                        if (oOperator.SupportsInterface("IJUAHwOffsetFrmValCen"))
                            oOperator.SetPropertyValue(parHwOffsetFrmValCen, "IJUAHwOffsetFrmValCen", "HwOffsetFrmValCen");
                    }
                    if (UtilityFunctions.CompareDoubleGreaterThan(parValCenToHWTop, 0.000001))
                    {
                        if (oOperator.SupportsInterface("IJUAValCenToHwTop"))
                            oOperator.SetPropertyValue(parValCenToHWTop, "IJUAValCenToHwTop", "ValCenToHWTop");
                    }
                    if (UtilityFunctions.CompareDoubleGreaterThan(parExStemLenFrmValCen, 0.000001))
                    {
                        if (oOperator.SupportsInterface("IJUAExStemLenFrmValCen"))
                            oOperator.SetPropertyValue(parExStemLenFrmValCen, "IJUAExStemLenFrmValCen", "ExStemLenFrmValCen");
                    }

                    m_Physical.Outputs.Add("ValveOperator", oOperator);

                }
                #endregion

                #region "Insulated Parts"
                // This repeats the maxDiam rule on the same fields, so it equals maxDiam.
                double InsulatedMaxDiam = (UtilityFunctions.CompareDoubleGreaterThan(System.Math.Max(pipeDiam, flangeDiam), System.Math.Max(pipeDiam2, flangeDiam2))) ? System.Math.Max(pipeDiam, flangeDiam) : System.Math.Max(pipeDiam2, flangeDiam2);

                // The insulated ball diameter: the ball diameter rule again, plus twice the insulation thickness.
                double InsBallDiameter = ((UtilityFunctions.CompareDoubleEqualTo(maxDiam, pipeDiam) || UtilityFunctions.CompareDoubleEqualTo(maxDiam, pipeDiam2)) ? InsulatedMaxDiam + 0.5 * (ConeHeight - InsulatedMaxDiam / 2) : InsulatedMaxDiam) + 2 * parInsulationThickness;
                // if InsBallDiameter is less than distance between the port centers, increase InsBallDiameter based on distance between the port centers
                if (UtilityFunctions.CompareDoubleLessThan(parFace1toCenter, InsBallDiameter / 2) || UtilityFunctions.CompareDoubleLessThan(parFace2toCenter, InsBallDiameter / 2))
                    InsBallDiameter = 2 * ((UtilityFunctions.CompareDoubleLessThan(distance1, distance2) ? distance1 - flangeThick : distance2 - flangeThick)) + 2 * parInsulationThickness;

                // The insulated override uses a strict less-than, so a distance that compares
                // equal to half the ball keeps the formula value, while the physical test
                // overrides on equality too. Example: a physical rule value of 0.215 with
                // thickness 0.05 gives 0.315.
                conicalOutCollection.Clear();

                // The insulated profile follows the physical one with every radius grown by
                // parInsulationThickness, starting on the axis at -distance1.
                conicalOutCollection.Add(Graphics3D.CreateLine(new Position(-distance1, 0, 0), new Position(-distance1, pipeDiam / 2 + parInsulationThickness, 0)));

                // With R = InsBallDiameter/2 and r the insulated port-1 radius, R·cos(angle)
                // equals √(R²−r²), so the run ends on the insulated sphere.
                angle = System.Math.Atan((pipeDiam / 2 + parInsulationThickness) / (System.Math.Sqrt(System.Math.Abs(System.Math.Pow(InsBallDiameter / 2, 2) - System.Math.Pow(pipeDiam / 2 + parInsulationThickness, 2)))));

                conicalOutCollection.Add(Graphics3D.CreateLine(new Position(-distance1, pipeDiam / 2 + parInsulationThickness, 0), new Position(-InsBallDiameter / 2 * System.Math.Cos(angle), pipeDiam / 2 + parInsulationThickness, 0)));

                angle = System.Math.Atan((pipeDiam2 / 2 + parInsulationThickness) / (System.Math.Sqrt(System.Math.Abs(System.Math.Pow(InsBallDiameter / 2, 2) - System.Math.Pow(pipeDiam2 / 2 + parInsulationThickness, 2)))));
                // The arc end points use only the last angle, which is computed from port 2.
                // The left end can therefore differ from where the previous line ended when the
                // pipe diameters differ.
                conicalOutCollection.Add(Graphics3D.CreateArc(new Position(0, 0, 0), new Vector(0, 0, -1), new Position(-InsBallDiameter / 2 * System.Math.Cos(angle), pipeDiam / 2 + parInsulationThickness, 0), new Position(InsBallDiameter / 2 * System.Math.Cos(angle), pipeDiam2 / 2 + parInsulationThickness, 0)));

                // From the arc end, the contour runs at the insulated port-2 radius to distance2
                // and then drops to the axis.
                conicalOutCollection.Add(Graphics3D.CreateLine(new Position(InsBallDiameter / 2 * System.Math.Cos(angle), pipeDiam2 / 2 + parInsulationThickness, 0), new Position(distance2, pipeDiam2 / 2 + parInsulationThickness, 0)));

                conicalOutCollection.Add(Graphics3D.CreateLine(new Position(distance2, pipeDiam2 / 2 + parInsulationThickness, 0), new Position(distance2, 0, 0)));

                // The closed contour is revolved about X into BallInsulation. Insulation outputs
                // use fixed names, with no count or name list.
                contourComplexString = Graphics3D.CreateComplexString(conicalOutCollection);

                // Revolve the contour
                m_Insulation.Outputs.Add("BallInsulation", Graphics3D.CreateRevolution(contourComplexString, new Vector(1, 0, 0), new Position(0, 0, 0), 2 * System.Math.PI, true));

                #region "Valve Operator cone & Valve Body cone additions"
                // The stem diameter grows by twice the insulation thickness.
                stemDiameter = 0.15 * (distance1 + distance2) + 2 * parInsulationThickness;
                // Example: distances 0.2 and 0.25 with thickness 0.05 give 0.0675 + 0.1 = 0.1675.
                angle = System.Math.Atan(stemDiameter / (System.Math.Sqrt((System.Math.Pow(InsBallDiameter, 2) - System.Math.Pow(stemDiameter, 2)))));
                ValveBodyCone.Clear();
                if (partDataBasis == 1002 || partDataBasis == 1004 || partDataBasis == 1006 || partDataBasis == 1008 || partDataBasis == 1010)
                {
                    //Operator
                    ValveBodyCone.Add(new Position(-stemDiameter / 2, -InsBallDiameter / 2 * System.Math.Cos(angle), 0));
                    // The insulated bottom projection reaches parInsulationThickness beyond
                    // ConeHeight. It is added only for the same five bases as the physical one.
                    ValveBodyCone.Add(new Position(-stemDiameter / 2, -(ConeHeight + parInsulationThickness), 0));
                    ValveBodyCone.Add(new Position(0, -(ConeHeight + parInsulationThickness), 0));

                    LineString3d InsulatedValveBodyConeLine = Graphics3D.CreateLineString(ValveBodyCone);
                    m_Insulation.Outputs.Add("InsulatedBottomProjection", Graphics3D.CreateRevolution(InsulatedValveBodyConeLine, new Vector(0, -1, 0), new Position(0, 0, 0), 2 * System.Math.PI, true));
                }
                //Valve Body Cone
                stemDiameter = 0.3 * (distance1 + distance2) + 2 * parInsulationThickness;
                // The insulated cap stem is 0.3 × (distance1 + distance2) plus twice the
                // thickness, so it is sized from body length rather than from the ball.
                // ValveCoverOffset is recomputed by the same rule, so the cap height does not grow
                // with insulation.
                ValveCoverOffset = !(UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0.000001)) ? parOffsetFrmValCen : 1.6 * maxDiam / 2;
                angle = System.Math.Atan(stemDiameter / (System.Math.Sqrt((System.Math.Pow(InsBallDiameter, 2) - System.Math.Pow(stemDiameter, 2)))));
                ValveBodyCone.Clear();
                ValveBodyCone.Add(new Position(-0.5 * stemDiameter, InsBallDiameter / 2 * System.Math.Cos(angle), 0));
                ValveBodyCone.Add(new Position(-0.5 * stemDiameter, 0.9 * ValveCoverOffset, 0));
                ValveBodyCone.Add(new Position(-0.7 * stemDiameter, 0.9 * ValveCoverOffset, 0));
                ValveBodyCone.Add(new Position(-0.7 * stemDiameter, ValveCoverOffset, 0));
                ValveBodyCone.Add(new Position(0, ValveCoverOffset, 0));
                LineString3d InsulatedValveCapConeLine = Graphics3D.CreateLineString(ValveBodyCone);
                // This revolution is anchored at InsBallDiameter/2 up the Y axis, matching the
                // physical cap placed at BallDiameter/2.
                m_Insulation.Outputs.Add("InsulatedTopProjection", Graphics3D.CreateRevolution(InsulatedValveCapConeLine, new Vector(0, -1, 0), new Position(0, InsBallDiameter / 2, 0), 2 * System.Math.PI, true));

                #endregion

                #region "Insulated Valve Nozzles"
                double portDiam1, portDiam2;
                // The insulated port diameter is the larger of pipe and flange diameter plus twice
                // the thickness, for example 0.3 + 0.1 = 0.4.
                portDiam1 = System.Math.Max(pipeDiam, flangeDiam) + 2 * parInsulationThickness;
                portDiam2 = System.Math.Max(pipeDiam2, flangeDiam2) + 2 * parInsulationThickness;

                double insulPortLength1;
                // The cover length is flangeThick plus the insulation thickness. When flangeThick
                // compares equal to zero, 0.0001 is added instead so the cylinder keeps a nonzero
                // length. Example: 0.02 and 0.05 give 0.07.
                insulPortLength1 = flangeThick + (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0) ? 0.0001 : parInsulationThickness);
                
                // The clamp keeps the cylinder from passing the valve center: distance1 0.05 cuts
                // 0.07 to 0.05.
                if (UtilityFunctions.CompareDoubleGreaterThan(insulPortLength1, distance1))
                    insulPortLength1 = distance1 ;

                // The cylinder runs from the left face inward by insulPortLength1.
                m_Insulation.Outputs.Add("InsulatedPort1",
                    Graphics3D.CreateCylinder(new Position(-distance1, 0, 0),
                            new Position(-(distance1 -insulPortLength1), 0, 0), portDiam1, true));

                double insulPortLength2;
                // Port 2 uses its own flange thickness, the same zero rule and a clamp against
                // distance2.
                insulPortLength2 = flangeThick2 + (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0) ? 0.0001 : parInsulationThickness);
                if (UtilityFunctions.CompareDoubleGreaterThan(insulPortLength2, distance2))
                    insulPortLength2 = distance2 ;

                // Mirrored on positive X, running from +distance2 inward.
                m_Insulation.Outputs.Add("InsulatedPort2",
                    Graphics3D.CreateCylinder(new Position(+distance2, 0, 0),
                            new Position(+(distance2 - insulPortLength2), 0, 0), portDiam2, true));
                #endregion

                #endregion

            }
            catch(Exception e)
            {
                // Exceptions from any step pass on to the caller, and outputs added before the
                // failure are not removed here.
                throw e;
            }

        }
    }
}
