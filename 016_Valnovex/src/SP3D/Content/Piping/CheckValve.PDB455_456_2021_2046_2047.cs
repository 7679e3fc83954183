/*
 * Builds the physical and insulation graphics of a check valve symbol for five part data bases,
 * choosing the geometry by partDataBasis. It checks the required parameters for zero values and
 * reads port 1 data. It then adds named outputs to m_Physical: a body, mount flange and mount box
 * for the lug types 2046/2047, two pipe nozzles and, when one is created, a valve operator. Next
 * it reads port 2 data and adds insulation outputs to m_Insulation, working out again the defaults
 * it needs. Origin, Point, temp and axialPosition are shared scratch values, so each must be set
 * right before the create call that uses it.
 */
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle;
using System;
using System.Collections.ObjectModel;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Check Valve 455,456 -Gate/Globe/Check Valve, 2021 - Check Valve with separate ends, 2046,2047 - Lug Type Check Valve Centric/Eccentric
    /// Name: "CheckValve, Version=1.0.0.2, Category=HS_PartsCommon.Content.Piping.CheckValve"
    /// </summary>
    public partial class CheckValve : CustomSymbolDefinition
    {
        #region "Evaluate"
        /// <summary>
        /// All positions are in the valve's local frame: the flow axis runs along X, port 1's face
        /// is at -FacetoFace/2 and port 2's at +FacetoFace/2, and mount boxes and operators sit on
        /// the +Y side. The method also overwrites the class fields parPortVOffset (456) and
        /// parMajorBodyDiameter (2021).
        /// </summary>
        private void RunPDB455_456_2021_2046_2047(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Port values start at zero, and each branch reads only the ports it needs.
            double port1Diameter = 0, port2Diameter = 0;
            double port1FaceOffset = 0, port2FaceOffset = 0;
            double port1FlangeThickness = 0, port1FlangeDiameter = 0, port2FlangeDiameter = 0, port2Depth = 0, port2FlangeThickness = 0, port1Depth = 0;
            try
            {
                double temp = 0;
                double axialPosition = 0;
                // Each basis lists only the parameters its geometry relies on, so 2021, 2046 and
                // 2047 do not require BodyDiameter.
                if (partDataBasis == 455 || partDataBasis == 456)
                    UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "BodyDiameter");
                if (partDataBasis == 2021 || partDataBasis == 2046 || partDataBasis == 2047)
                    UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                Position Origin;
                Position Point;

                Origin = new Position();
                Point = new Position();

                // Port 1 is read before any branch because every basis sizes its body or nozzle
                // ends from port1Diameter and the port 1 flange values.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out port1Diameter, out port1FlangeThickness, out port1FlangeDiameter, out port1FaceOffset, out port1Depth, true);
                if (partDataBasis == 455 || partDataBasis == 456)
                {
                    // With the offset cleared, the port 1 stub and inlet cone of 456 lie on the
                    // flow axis, while 455 keeps them shifted by -parPortVOffset in Y.
                    if (partDataBasis == 456)
                        parPortVOffset = 0;


                    // The eight points form a closed half profile that starts and ends on the
                    // axis. Example: FacetoFace 0.4 and BodyDiameter 0.2 give (-0.02,0),
                    // (-0.02,0.08), (0,0.06), (0,0.08), (0.08,0.08), (0.08,r2), (0.2,r2), (0.2,0),
                    // where r2 is half the port 2 diameter.
                    Collection<Position> curveCenters = new Collection<Position>();
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, out port2Diameter, out port2FlangeThickness, out port2FlangeDiameter, out port2FaceOffset, out port2Depth, true);

                    curveCenters.Add(new Position(-0.1 * parFacetoFace / 2, 0, 0));
                    curveCenters.Add(new Position(-0.1 * parFacetoFace / 2, 0.4 * parBodyDiameter, 0));
                    curveCenters.Add(new Position(0, 0.3 * parBodyDiameter, 0));
                    curveCenters.Add(new Position(0, 0.4 * parBodyDiameter, 0));
                    curveCenters.Add(new Position(0.2 * parFacetoFace, 0.4 * parBodyDiameter, 0));
                    curveCenters.Add(new Position(0.2 * parFacetoFace, port2Diameter / 2, 0));
                    curveCenters.Add(new Position(parFacetoFace / 2, port2Diameter / 2, 0));
                    curveCenters.Add(new Position(parFacetoFace / 2, 0, 0));

                    // A full 2π revolution about the X axis through the origin turns the profile
                    // into a solid of revolution.
                    m_Physical.Outputs["Body"] = Graphics3D.CreateRevolution(Graphics3D.CreateLineString(curveCenters), new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true);

                    // Body_1 runs from -0.05·FacetoFace to -0.25·FacetoFace and is centred
                    // 0.1·BodyDiameter below the axis.
                    Origin.Set(-0.1 * parFacetoFace / 2, -0.1 * parBodyDiameter, 0);
                    Point.Set(-0.5 * parFacetoFace / 2, -0.1 * parBodyDiameter, 0);

                    m_Physical.Outputs["Body_1"] = Graphics3D.CreateCylinder(Origin, Point, parBodyDiameter, true);

                    // The ruled surface joins a port-size circle at -0.35·FacetoFace to a circle
                    // of radius BodyDiameter/2 at Body_1's outer end, so it tapers from the port
                    // stub into Body_1.
                    Circle3d circle1 = Graphics3D.CreateCircle(new Position(-0.7 * parFacetoFace / 2, -parPortVOffset, 0), new Vector(-1, 0, 0), port1Diameter / 2);
                    Circle3d circle2 = Graphics3D.CreateCircle(new Position(-0.5 * parFacetoFace / 2, -0.1 * parBodyDiameter, 0), new Vector(-1, 0, 0), 0.5 * parBodyDiameter);
                    m_Physical.Outputs["Body_2"] = Graphics3D.CreateRuledSurface(circle1, circle2, true);

                    // Body_3 is the port 1 stub, from the face to where the taper starts, on the
                    // same offset line as circle1.
                    Origin.Set(-parFacetoFace / 2, -parPortVOffset, 0);
                    Point.Set(-0.7 * parFacetoFace / 2, -parPortVOffset, 0);

                    m_Physical.Outputs["Body_3"] = Graphics3D.CreateCylinder(Origin, Point, port1Diameter, true);
                }
                else if (partDataBasis == 2021)
                {
                    // Default major body diameter: 1.25 times the port diameter when the port is
                    // larger than the flange diameter, otherwise the flange diameter. Example: port
                    // 0.1 and flange 0.08 give 0.125. An explicit MajorBodyDiameter above 1e-6 overrides this default.
                    double majorBodyDiameter = UtilityFunctions.CompareDoubleGreaterThan(port1Diameter,port1FlangeDiameter) ? 1.25*port1Diameter : port1FlangeDiameter;
                    // This writes into the field, so the insulation branch for 2021 sees the
                    // chosen value and keeps it.
                    parMajorBodyDiameter = UtilityFunctions.CompareDoubleGreaterThan(parMajorBodyDiameter, 0.000001) ? parMajorBodyDiameter : majorBodyDiameter;

                    // The seven control points are symmetric about X = 0 and span the body between
                    // the inner faces of the two flanges. Example: FacetoFace 0.3, flange
                    // thickness 0.05, port 0.1 and major 0.125 give X = -0.1, -0.07, -0.05, 0,
                    // 0.05, 0.07, 0.1 with Y = 0.05, 0.05, 0.05875, 0.0625, 0.05875, 0.05, 0.05.
                    Collection<Position> curveCenters = new Collection<Position>();

                    curveCenters.Add(new Position(-(parFacetoFace / 2 - port1FlangeThickness), port1Diameter / 2, 0));
                    curveCenters.Add(new Position(-(parFacetoFace / 2 - port1FlangeThickness) * 0.7, curveCenters[0].Y, 0));
                    curveCenters.Add(new Position(-(parFacetoFace / 2 - port1FlangeThickness) / 2, curveCenters[1].Y + (parMajorBodyDiameter - port1Diameter) * 0.35, 0));
                    curveCenters.Add(new Position(0, parMajorBodyDiameter * 0.5, 0));
                    curveCenters.Add(new Position((parFacetoFace / 2 - port1FlangeThickness) / 2, curveCenters[1].Y + (parMajorBodyDiameter - port1Diameter) * 0.35, 0));
                    curveCenters.Add(new Position((parFacetoFace / 2 - port1FlangeThickness) * 0.7, curveCenters[0].Y, 0));
                    curveCenters.Add(new Position(parFacetoFace / 2 - port1FlangeThickness, port1Diameter / 2, 0));

                    // The curve is built with order 6 from the seven points. The profile does not
                    // return to the axis, and this call passes false where the 455/456 revolution
                    // passes true.
                    m_Physical.Outputs["Body"] = Graphics3D.CreateRevolution(Graphics3D.CreateBSplineCurve(6, curveCenters), new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, false);

                }
                else if (partDataBasis == 2046 || partDataBasis == 2047)
                {
                    if (partDataBasis == 2046)
                    {
                        // For 2046, a zero OffsetFrmValCen defaults the operator height (temp) to
                        // 1.2 times the port diameter. A zero OffsetfromPort1 defaults the axial
                        // position (axialPosition) to mid face-to-face. Both values position the handwheel
                        // and size the mount boxes.
                        temp = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) ? 1.2 * port1Diameter : parOffsetFrmValCen;
                        axialPosition = UtilityFunctions.CompareDoubleEqualTo(parOffsetfromPort1, 0) ? 0.5 * parFacetoFace : parOffsetfromPort1;
                    }
                    else if (partDataBasis == 2047)
                    {
                        // For 2047 the default height lies three quarters of the way from the pipe
                        // top to Length2. Example: port 0.2 and Length2 0.5 give 0.1 + 0.75·0.4 =
                        // 0.4. The default axial position is 0.3·FacetoFace.
                        temp = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) ? port1Diameter / 2 + 0.75 * (parLength2 - port1Diameter / 2) : parOffsetFrmValCen;
                        axialPosition = UtilityFunctions.CompareDoubleEqualTo(parOffsetfromPort1, 0) ? 0.3 * parFacetoFace : parOffsetfromPort1;
                    }
                    // The lug-type body is a plain cylinder of port 1 diameter across the full
                    // face to face.
                    Origin.Set(-parFacetoFace / 2, 0, 0);
                    Point.Set(parFacetoFace / 2, 0, 0);
                    m_Physical.Outputs["Body"] = Graphics3D.CreateCylinder(Origin, Point, port1Diameter, true);

                    double boxThickness = 0;
                    if (partDataBasis == 2046)
                    {
                        // For 2046 the plate is half the gap between the pipe top and the operator
                        // height and is centred on the pipe top. It spans ±0.3·FacetoFace in X and
                        // ±0.4·D in Z, wherever axialPosition puts the operator. Example: D 0.2
                        // and temp 0.24 give a thickness of 0.07, from Y 0.065 to 0.135.
                        boxThickness = 0.5 * (temp - port1Diameter / 2);
                        Origin.Set(-0.3 * parFacetoFace, port1Diameter / 2 - boxThickness / 2, 0.4 * port1Diameter);
                        Point.Set(0.3 * parFacetoFace, Origin.Y + boxThickness, -0.4 * port1Diameter);
                    }
                    else if (partDataBasis == 2047)
                    {
                        // For 2047 the plate is sized from Length2, and its 0.6·FacetoFace width
                        // ends at axialPosition. Example: FacetoFace 0.1 with the default
                        // axialPosition 0.03 gives X from -0.03 to 0.03.
                        boxThickness = 0.5 * (parLength2 - port1Diameter / 2);
                        Origin.Set(-0.6 * parFacetoFace + axialPosition, port1Diameter / 2 - boxThickness / 2, 0.4 * port1Diameter);
                        Point.Set(Origin.X + 0.6 * parFacetoFace, Origin.Y + boxThickness, -0.4 * port1Diameter);
                    }

                    m_Physical.Outputs["MountFlange"] = Graphics3D.CreateBox(Origin, Point);

                    double mountBoxHeight = 0;
                    if (partDataBasis == 2046)
                    {
                        // The mount box starts at the top of the flange plate and ends exactly at
                        // the operator height: D/2 + t/2 + mountBoxHeight = temp.
                        mountBoxHeight = temp - port1Diameter / 2 - boxThickness / 2;
                        // Example: D 0.2, temp 0.24 and plate 0.07 give a height of 0.105, so the
                        // box runs from Y 0.135 to 0.24.
                        Origin.Set(-0.2 * parFacetoFace, port1Diameter / 2 + boxThickness / 2, 0.3 * port1Diameter);
                        Point.Set(0.2 * parFacetoFace, Origin.Y + mountBoxHeight, -0.3 * port1Diameter);
                    }
                    if (partDataBasis == 2047)
                    {
                        // The 2047 mount box ends at Length2 rather than at temp, and its
                        // 0.4·FacetoFace width starts 0.5·FacetoFace before axialPosition.
                        mountBoxHeight = parLength2 - port1Diameter / 2 - boxThickness / 2;
                        Origin.Set(-0.5 * parFacetoFace + axialPosition, port1Diameter / 2 + boxThickness / 2, 0.3 * port1Diameter);
                        Point.Set(Origin.X + 0.4 * parFacetoFace, Origin.Y + mountBoxHeight, -0.3 * port1Diameter);
                    }
                    m_Physical.Outputs["MountBox"] = Graphics3D.CreateBox(Origin, Point);
                }

                // Only 455 shifts nozzle 1 by the port offset. For 456 the offset is already zero,
                // and the other bases place both nozzles on the axis, pointing outward along -X
                // and +X.
                if (partDataBasis == 455)
                    m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, -parPortVOffset, 0), new Vector(-1, 0, 0), true, true);
                else
                    m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0), true, true);

                // 2021 creates no operator, so handWheel stays null and ValveOperator is not
                // added.
                BusinessObject handWheel = null;
                //Create Hand Wheel
                if (partDataBasis == 455 || partDataBasis == 456)
                    handWheel = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                else if (partDataBasis == 2046)
                    handWheel = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(-parFacetoFace / 2 + axialPosition, temp, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                else if (partDataBasis == 2047)
                    handWheel = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(-parFacetoFace / 2 + axialPosition, temp, 0), new Vector(Math.Sin(parHandwheelAngle), Math.Cos(parHandwheelAngle), 0), new Vector(-Math.Cos(parHandwheelAngle), Math.Sin(parHandwheelAngle), 0));

                if (handWheel != null)
                {
                    // The operator gets back the offset it was placed with: the height temp for
                    // 2046, and for 2047 the X distance from the valve centre, FacetoFace/2 -
                    // axialPosition. Example: FacetoFace 0.1 and axialPosition 0.03 give 0.02.
                    if (handWheel.SupportsInterface("IJUAOffsetFrmValCen"))
                    {
                        if (partDataBasis == 2046)
                            handWheel.SetPropertyValue(temp, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                        else if (partDataBasis == 2047)
                            handWheel.SetPropertyValue(parFacetoFace / 2 - axialPosition, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    }
                    m_Physical.Outputs["ValveOperator"] = handWheel;
                }

                // The insulation section below recomputes its own sizes and reuses temp, axialPosition,
                // Origin and Point. Port 2 data is read here (455/456 read it before the body
                // too), so the port2 variables keep their zero starting values until then.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out port2Diameter, out port2FlangeThickness, out port2FlangeDiameter, out port2FaceOffset, out port2Depth, true);

                if (partDataBasis == 455 || partDataBasis == 456)
                {
                    // The 455/456 insulation is one cylinder over the full face to face on
                    // Body_1's offset line, with twice the insulation thickness added to
                    // BodyDiameter.
                    Origin.Set(-parFacetoFace / 2, -0.1 * parBodyDiameter, 0);
                    Point.Set(parFacetoFace / 2, -0.1 * parBodyDiameter, 0);

                    m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(Origin, Point, parBodyDiameter + 2 * parInsulationThickness, true);
                }
                else if (partDataBasis == 2021)
                {
                    // By now the field already holds the value chosen at the body step, so this
                    // check keeps it.
                    double majorBodyDiameter = UtilityFunctions.CompareDoubleGreaterThan(port1Diameter, port1FlangeDiameter) ? 1.25 * port1Diameter : port1FlangeDiameter;
                    parMajorBodyDiameter = UtilityFunctions.CompareDoubleGreaterThan(parMajorBodyDiameter,0.000001) ? parMajorBodyDiameter : majorBodyDiameter;
                    double diameter = parMajorBodyDiameter + 2 * parInsulationThickness;
                    Origin.Set(-parFacetoFace / 2, 0, 0);
                    Point.Set(parFacetoFace / 2, 0, 0);

                    m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(Origin, Point, diameter, true);


                    // Both insulated ends use the larger of the port 1 and flange 1 diameters.
                    // Port 1 values are used for both ends.
                    diameter = Math.Max(port1Diameter, port1FlangeDiameter) + 2 * parInsulationThickness;
                    // Half-length of each insulated end is the flange thickness plus the insulation
                    // thickness. When the thickness is zero, only 0.0001 is used, so the end cylinder
                    // is not zero length. It is capped at half the face-to-face so the two ends
                    // meet at most at the centre. Example: thickness 0.05, insulation 0.025 and
                    // face-to-face 0.3 give 0.075.
                    temp = port1FlangeThickness + (UtilityFunctions.CompareDoubleEqualTo(port1FlangeThickness, 0) ? 0.0001 : parInsulationThickness);
                    if (UtilityFunctions.CompareDoubleGreaterThan(temp, parFacetoFace / 2))
                        temp = parFacetoFace / 2;

                    // The two end cylinders mirror each other, each running from its face inward
                    // by temp.
                    Origin.Set(-parFacetoFace / 2, 0, 0);
                    Point.Set(-(parFacetoFace / 2 - temp), Origin.Y, Origin.Z);

                    m_Insulation.Outputs["InsulatedPort1"] = Graphics3D.CreateCylinder(Origin, Point, diameter, true);

                    Origin.Set(parFacetoFace / 2, 0, 0);
                    Point.Set(parFacetoFace / 2 - temp, Origin.Y, Origin.Z);

                    m_Insulation.Outputs["InsulatedPort2"] = Graphics3D.CreateCylinder(Origin, Point, diameter, true);
                }
                else if (partDataBasis == 2046 || partDataBasis == 2047) //Lug type check valve
                {
                    // temp and axialPosition are worked out again because the 2021 path reuses
                    // temp, and each basis sets its own. For 2047 the default height here is half
                    // the gap between the pipe top and Length2. The 2047 insulation boxes below
                    // are sized from Length2.
                    if (partDataBasis == 2046)
                    {
                        temp = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) ? 1.2 * port1Diameter : parOffsetFrmValCen;
                        axialPosition = UtilityFunctions.CompareDoubleEqualTo(parOffsetfromPort1, 0) ? 0.5 * parFacetoFace : parOffsetfromPort1;
                    }
                    else if (partDataBasis == 2047)
                    {
                        temp = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) ? (parLength2 - port1Diameter / 2) / 2 : parOffsetFrmValCen;
                        axialPosition = UtilityFunctions.CompareDoubleEqualTo(parOffsetfromPort1, 0) ? 0.3 * parFacetoFace : parOffsetfromPort1;
                    }

                    // A zero flange thickness is replaced with 0.0001 before it is added to the
                    // insulation thickness. The variable is overwritten here, so it must not be
                    // reused later as the real flange thickness.
                    port1FlangeThickness = UtilityFunctions.CompareDoubleEqualTo(port1FlangeThickness, 0) ? 0.0001 : port1FlangeThickness;
                    // Each nozzle insulation runs inward from its face by the flange thickness
                    // plus the insulation thickness, at the larger of the port and flange
                    // diameters.
                    double diameter = Math.Max(port1Diameter, port1FlangeDiameter) + 2 * parInsulationThickness;
                    Origin.Set(-parFacetoFace / 2, 0, 0);
                    Point.Set(-parFacetoFace / 2 + port1FlangeThickness + parInsulationThickness, 0, 0);
                    m_Insulation.Outputs["InsNozzle1"] = Graphics3D.CreateCylinder(Origin, Point, diameter, true);

                    // Port 2 values come from the read just before the insulation section.
                    port2FlangeThickness = UtilityFunctions.CompareDoubleEqualTo(port2FlangeThickness, 0) ? 0.0001 : port2FlangeThickness;
                    diameter = Math.Max(port2Diameter, port2FlangeDiameter) + 2 * parInsulationThickness;
                    Origin.Set(parFacetoFace / 2, 0, 0);
                    Point.Set(parFacetoFace / 2 - port2FlangeThickness - parInsulationThickness, 0, 0);
                    m_Insulation.Outputs["InsNozzle2"] = Graphics3D.CreateCylinder(Origin, Point, diameter, true);

                    // The body insulation spans the whole face to face at the larger of the two
                    // port diameters.
                    diameter = Math.Max(port1Diameter, port2Diameter) + 2 * parInsulationThickness;
                    Origin.Set(-parFacetoFace / 2, 0, 0);
                    Point.Set(parFacetoFace / 2, 0, 0);
                    m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(Origin, Point, diameter, true);

                    double boxThickness = 0;
                    if (partDataBasis == 2046)
                    {
                        // The insulated plate grows by the insulation thickness in ±X, ±Z and on
                        // top only. Its bottom Y stays at the uninsulated plate's bottom, so it
                        // overlaps the body insulation.
                        boxThickness = 0.5 * (temp - port1Diameter / 2);
                        Origin.Set(-0.3 * parFacetoFace - parInsulationThickness, port1Diameter / 2 - boxThickness / 2, 0.4 * port1Diameter + parInsulationThickness);
                        Point.Set(0.3 * parFacetoFace + parInsulationThickness, Origin.Y + boxThickness + parInsulationThickness, -0.4 * port1Diameter - parInsulationThickness);
                    }
                    else if (partDataBasis == 2047)
                    {
                        boxThickness = 0.5 * (parLength2 - port1Diameter / 2);
                        Origin.Set(-0.6 * parFacetoFace + axialPosition - parInsulationThickness, port1Diameter / 2 - boxThickness / 2, 0.4 * port1Diameter + parInsulationThickness);
                        Point.Set(Origin.X + 0.6 * parFacetoFace + parInsulationThickness, Origin.Y + boxThickness + parInsulationThickness, -0.4 * port1Diameter - parInsulationThickness);
                    }

                    m_Insulation.Outputs["InsMountFlange"] = Graphics3D.CreateBox(Origin, Point);

                    double mountBoxHeight = 0;
                    if (partDataBasis == 2046)
                    {
                        // The insulated mount box starts at the plate's uninsulated top and grows
                        // by the insulation thickness on top and on its X and Z sides.
                        mountBoxHeight = temp - port1Diameter / 2 - boxThickness / 2;
                        Origin.Set(-0.2 * parFacetoFace - parInsulationThickness, port1Diameter / 2 + boxThickness / 2, 0.3 * port1Diameter + parInsulationThickness);
                        Point.Set(0.2 * parFacetoFace + parInsulationThickness, Origin.Y + mountBoxHeight + parInsulationThickness, -0.3 * port1Diameter - parInsulationThickness);
                    }
                    if (partDataBasis == 2047)
                    {
                        // As in the physical 2047 box, the height is taken from Length2, and the X
                        // range starts 0.5·FacetoFace before axialPosition.
                        mountBoxHeight = parLength2 - port1Diameter / 2 - boxThickness / 2;
                        Origin.Set(-0.5 * parFacetoFace + axialPosition - parInsulationThickness, port1Diameter / 2 + boxThickness / 2, 0.3 * port1Diameter + parInsulationThickness);
                        Point.Set(Origin.X + 0.4 * parFacetoFace + parInsulationThickness, Origin.Y + mountBoxHeight + parInsulationThickness, -0.3 * port1Diameter - parInsulationThickness);
                    }

                    m_Insulation.Outputs["InsMountBox"] = Graphics3D.CreateBox(Origin, Point);

                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        #endregion
    }
}
