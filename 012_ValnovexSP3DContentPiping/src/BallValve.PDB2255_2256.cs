/*
 * Builds the 3D symbol geometry for two valve body styles of the partial BallValve symbol
 * definition, one per method. Each method first reads both pipe ports into shared class fields
 * (pipeDiam, flangeThick, flangeDiam and their "2" counterparts), because every later dimension is
 * scaled from them. It then adds solid shapes to m_Physical.Outputs, creates the two pipe nozzles
 * at the outer faces, tries to attach an operator, and adds enlarged copies of the shapes to
 * m_Insulation.Outputs. Outputs are keyed by string name, so a key reused by both methods names a
 * different shape in each.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.Equipment.Middle;

    public partial class BallValve : Valnovex.SP3D.Common.Middle.Services.CustomSymbolDefinition
    {
        /// <summary>
        /// Based on RunPDB2255(), Method contains logic for Between-the-Flanges Valve
        /// </summary>
        private void RunPDB2255(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Retrieve the nominal diameter of Port1, Port2. Flange thickness and Flange diameter
                UtilityFunctions.GetPipingPortData((int)PipingPortOrder.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset, ref depth, true);
                // Both calls write through ref into class fields, not locals, so the port values
                // stay set after this method returns; Port2 fills the separate "2" fields.
                UtilityFunctions.GetPipingPortData((int)PipingPortOrder.Port2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2, true);

                // Calculations for OffsetFrmValCen
                double offsetFrmValCen = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) == true ? 0.75 * pipeDiam : parOffsetFrmValCen;

                // Calculation for Face to Face (FtoF)
                double faceToFace = parFacetoFace - flangeThick - flangeThick2;

                // offsetFrmValCen falls back to 0.75*pipeDiam when parOffsetFrmValCen equals zero.
                // faceToFace is the length left between the flanges: parFacetoFace 0.3 with flange
                // thicknesses 0.02 each gives 0.26, so this cone runs from x = -0.13 to -0.1105.
                // Its radius is 0.4*pipeDiam at the outer end and 0.5*pipeDiam at the inner end.
                Position oPosition = new Position(-0.5 * faceToFace, 0, 0);
                Position fPosition = new Position(-0.425 * faceToFace, 0, 0);
                Cone3d cone = Graphics3D.CreateCone(oPosition, fPosition, 0.4 * pipeDiam, 0.5 * pipeDiam, true);
                m_Physical.Outputs["Cone1"] = cone;

                // Mirrors the first cone about x = 0, reusing the same two Position objects
                // through Set.
                oPosition.Set(0.5 * faceToFace, 0, 0);
                fPosition.Set(0.425 * faceToFace, 0, 0);
                cone = Graphics3D.CreateCone(oPosition, fPosition, 0.4 * pipeDiam, 0.5 * pipeDiam, true);
                m_Physical.Outputs["Cone2"] = cone;

                // Cylinder of diameter 0.8*pipeDiam spanning exactly between the inner flange
                // faces; it is stored under "LeftCone".
                oPosition.Set(-parFacetoFace / 2 + flangeThick, 0, 0);
                fPosition.Set(parFacetoFace / 2 - flangeThick2, 0, 0);
                Projection3d leftCone = Graphics3D.CreateCylinder(oPosition, fPosition, 0.8 * pipeDiam, true);
                m_Physical.Outputs["LeftCone"] = leftCone;

                // Output of Valve Body Revolution Construction
                oPosition.Set(0, -parValCenLineToBot, 0);
                // The body profile starts on the vertical axis at y = -parValCenLineToBot and runs
                // -x by 0.2*parWidth. Each following curve must begin where the previous one ends
                // so that the four curves close into a single loop.
                fPosition.Set(-0.2 * parWidth, -parValCenLineToBot, 0);
                Line3d line = Graphics3D.CreateLine(oPosition, fPosition);
                Collection<ICurve> cps1 = new Collection<ICurve>();
                cps1.Add(line);

                // Elliptical arc centred at (-0.2*parWidth, 0.5*pipeDiam) with its major vector
                // pointing straight down by majDist, so its start (angle 0) meets the end of the
                // first line at y = -parValCenLineToBot.
                Position oPos = new Position(-0.2 * parWidth, 0.5 * pipeDiam, 0);
                Vector mNormal = new Vector(0, -(0.5 * pipeDiam + parValCenLineToBot), 0);
                double majDist = 0.5 * pipeDiam + parValCenLineToBot;
                // minDist divides 0.3*parWidth by the major length. With parWidth 0.2, pipeDiam
                // 0.1 and parValCenLineToBot 0.15, majDist is 0.2 and minDist 0.3. After the
                // quarter sweep the arc ends at x = -0.04 - 0.06 = -0.1, which is -0.5*parWidth,
                // where the next line starts.
                double minDist = 0.3 * parWidth / majDist;
                double startAngle = 0;
                double sweepAngle = Math.PI / 2;
                Vector normalVec = new Vector(0, 0, -1);
                EllipticalArc3d elliArc1 = Graphics3D.CreateEllipticalArc(oPos, normalVec, mNormal, minDist, startAngle, sweepAngle);
                cps1.Add(elliArc1);

                // Top edge of the profile runs along y = 0.5*pipeDiam back to the vertical axis.
                oPosition.Set(-0.5 * parWidth, 0.5 * pipeDiam, 0);
                fPosition.Set(0, 0.5 * pipeDiam, 0);
                line = Graphics3D.CreateLine(oPosition, fPosition);
                cps1.Add(line);

                // Closing line down the axis returns to the profile's start point.
                oPosition.Set(0, 0.5 * pipeDiam, 0);
                fPosition.Set(0, -parValCenLineToBot, 0);
                Line3d line1 = Graphics3D.CreateLine(oPosition, fPosition);
                cps1.Add(line1);
                ComplexString3d complexString1 = Graphics3D.CreateComplexString(cps1);

                // Define the revolution
                Vector mAxisVec = new Vector(0, 1, 0);
                oPos.Set(0.0001, 0, 0);
                // A full 2π turn about a vertical axis through (0.0001, 0, 0) sweeps the loop into
                // a round body from y = -parValCenLineToBot up to 0.5*pipeDiam, with its widest
                // radius about 0.5*parWidth.
                Revolution3d revolution = Graphics3D.CreateRevolution(complexString1, mAxisVec, oPos, 2 * Math.PI, true);
                m_Physical.Outputs["ValveBody"] = revolution;

                oPosition.Set(0, 0.5 * pipeDiam, 0);
                fPosition.Set(0, offsetFrmValCen, 0);
                // Vertical cylinder of diameter parWidth from the body top up to offsetFrmValCen.
                // With pipeDiam 0.1 and parOffsetFrmValCen 0, it spans y = 0.05 to 0.075.
                leftCone = Graphics3D.CreateCylinder(oPosition, fPosition, parWidth, true);
                m_Physical.Outputs["RightCone"] = leftCone;

                // Create nozzles
                PipeNozzle noz1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                    (int)PipingPortOrder.Port1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                // Nozzles sit at the outer faces ±parFacetoFace/2, not at ±faceToFace/2, and point
                // outward along -x and +x.
                m_Physical.Outputs["PNoz1"] = noz1;

                PipeNozzle noz2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                    (int)PipingPortOrder.Port2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = noz2;

                // Any exception while creating or configuring the operator is swallowed. The
                // symbol then keeps its other outputs and simply has no "ValveOperator" output.
                try
                {
                    // The operator direction lies in the XZ plane from parHandwheelAngle in
                    // radians: 0 gives (1,0,0) and π/2 gives (0,0,1). The second vector is
                    // vertical.
                    ComponentOcc handWheel = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));

                    // The offset is written only when the occurrence exposes that interface;
                    // otherwise the operator keeps its own value.
                    if (handWheel.SupportsInterface("IJUAOffsetFrmValCen"))
                        handWheel.SetPropertyValue(offsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    m_Physical.Outputs["ValveOperator"] = handWheel;
                }
                catch
                {
                    //"IJUAOffsetFrmValCen" -> User Attribute not defined
                    // Eating it to support components in which OffsetFrmValCen is not defined.
                }

                //Insulation Logic
                #region "Insulation"

                // Retrieve the nominal diameter of Port1, Port2. Flange thickness and Flange diameter
                UtilityFunctions.GetPipingPortData((int)PipingPortOrder.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset, ref depth, true);
                // Port data is read again into the same shared fields before the insulation shapes
                // use it.
                UtilityFunctions.GetPipingPortData((int)PipingPortOrder.Port2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2, true);

                // Insulation cones start at the outer faces (parFacetoFace) rather than the flange
                // faces. With pipeDiam 0.1 and thickness 0.025, the diameters are 0.13 and 0.15,
                // so the radii are 0.065 and 0.075.
                oPosition.Set(-0.5 * parFacetoFace, 0, 0);
                fPosition.Set(-0.425 * parFacetoFace, 0, 0);
                double diam1 = 0.8 * pipeDiam + 2 * parInsulationThickness;
                double diam2 = pipeDiam + 2 * parInsulationThickness;
                Cone3d insCone = Graphics3D.CreateCone(oPosition, fPosition, diam1 / 2, diam2 / 2, true);
                m_Insulation.Outputs["Cone1"] = insCone;

                oPosition.Set(0.5 * parFacetoFace, 0, 0);
                fPosition.Set(0.425 * parFacetoFace, 0, 0);
                // Same diameters as the first insulation cone, recomputed for the mirrored one.
                diam1 = 0.8 * pipeDiam + 2 * parInsulationThickness;
                diam2 = pipeDiam + 2 * parInsulationThickness;
                insCone = Graphics3D.CreateCone(oPosition, fPosition, diam1 / 2, diam2 / 2, true);
                m_Insulation.Outputs["Cone2"] = insCone;

                oPosition.Set(-parFacetoFace / 2 + flangeThick, 0, 0);
                fPosition.Set(parFacetoFace / 2 - flangeThick2, 0, 0);
                // Insulation over the ball cylinder adds twice the thickness to pipeDiam rather
                // than to the 0.8*pipeDiam solid.
                double diam = pipeDiam + 2 * parInsulationThickness;
                Projection3d insLeftCone = Graphics3D.CreateCylinder(oPosition, fPosition, diam, true);
                m_Insulation.Outputs["BallInsulation"] = insLeftCone;

                //Insulation around the top cone
                double insTopBoxHalfLength = Math.Min(0.5 * parWidth + parInsulationThickness, parFacetoFace / 2);
                // The box runs in y from one insulation thickness below the body bottom up to
                // 0.5*pipeDiam, and in z ±(0.5*parWidth + thickness).
                oPosition.Set(-insTopBoxHalfLength, -parValCenLineToBot - parInsulationThickness,
                    -0.5 * parWidth - parInsulationThickness);
                fPosition.Set(insTopBoxHalfLength, 0.5 * pipeDiam, 0.5 * parWidth + parInsulationThickness);
                Projection3d insBox = Graphics3D.CreateBox(oPosition, fPosition);
                m_Insulation.Outputs["InsTopBox"] = insBox;

                oPosition.Set(0, 0.5 * pipeDiam, 0);
                fPosition.Set(0, offsetFrmValCen, 0);
                // Covers the same span as the "RightCone" cylinder, widened to parWidth +
                // 2*thickness.
                diam = parWidth + 2 * parInsulationThickness;
                insLeftCone = Graphics3D.CreateCylinder(oPosition, fPosition, diam, true);
                m_Insulation.Outputs["InsTopCylinder"] = insLeftCone;

                // Insulation output at flanged ports
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    // Flange insulation is produced only when the Port1 flange thickness is not
                    // zero. It reaches inward from the port face by flangeThick plus one thickness
                    // and uses the larger of flange and pipe diameter: flangeDiam 0.2, pipeDiam
                    // 0.1 and thickness 0.025 give 0.25.
                    oPosition.Set(-parFacetoFace / 2, 0, 0);
                    fPosition.Set(-parFacetoFace / 2 + flangeThick + parInsulationThickness, 0, 0);
                    double flangeInsDiam = Math.Max(flangeDiam, pipeDiam) + (2 * parInsulationThickness);
                    Projection3d flangeIns = Graphics3D.CreateCylinder(oPosition, fPosition, flangeInsDiam, true);
                    m_Insulation.Outputs["InsPort1"] = flangeIns;
                }

                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    // Port2 mirror of the flange insulation, using Port2's own thickness and
                    // diameters.
                    oPosition.Set(parFacetoFace / 2, 0, 0);
                    fPosition.Set(parFacetoFace / 2 - flangeThick2 - parInsulationThickness, 0, 0);
                    double flangeInsDiam = Math.Max(flangeDiam2, pipeDiam2) + (2 * parInsulationThickness);
                    Projection3d flangeIns = Graphics3D.CreateCylinder(oPosition, fPosition, flangeInsDiam, true);
                    m_Insulation.Outputs["InsPort2"] = flangeIns;
                }
                #endregion

            }
            catch (Exception e)
            {
                // Errors from any step other than the operator propagate to the caller.
                throw e;
            }
        }

        /// <summary>
        /// Based on RunPDB2256(), Method contains logic for Plug Valve
        /// </summary>
        private void RunPDB2256(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Retrieve the nominal diameter of Port1, Port2. Flange thickness and Flange diameter
                UtilityFunctions.GetPipingPortData((int)PipingPortOrder.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData((int)PipingPortOrder.Port2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2, true);

                // Calculations for OffsetFrmValCen
                double offsetFrmValCen = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) == true ? 1.5 * pipeDiam : parOffsetFrmValCen;

                // Calculation for Face to Face (FtoF)
                double faceToFace = parFacetoFace - flangeThick - flangeThick2;

                // offsetFrmValCen falls back to 1.5*pipeDiam here when parOffsetFrmValCen is zero.
                // The first solid is a pipe-diameter cylinder across the full length between the
                // flange faces.
                Position oPosition = new Position(-faceToFace / 2, 0, 0);
                Position fPosition = new Position(faceToFace / 2, 0, 0);
                Projection3d leftCone = Graphics3D.CreateCylinder(oPosition, fPosition, pipeDiam, true);
                m_Physical.Outputs["LeftCone"] = leftCone;

                // Square body block 1.5*pipeDiam on a side, spanning x from -0.3 to -0.2 of
                // faceToFace. With faceToFace 0.26, that is -0.078 to -0.052.
                oPosition.Set(-0.3 * faceToFace, -0.75 * pipeDiam, -0.75 * pipeDiam);
                fPosition.Set(-0.2 * faceToFace, 0.75 * pipeDiam, 0.75 * pipeDiam);
                leftCone = Graphics3D.CreateBox(oPosition, fPosition);
                m_Physical.Outputs["ValveBody"] = leftCone;

                // Mirrored block on +x; its corners are given with the larger x first.
                oPosition.Set(0.3 * faceToFace, -0.75 * pipeDiam, -0.75 * pipeDiam);
                fPosition.Set(0.2 * faceToFace, 0.75 * pipeDiam, 0.75 * pipeDiam);
                leftCone = Graphics3D.CreateBox(oPosition, fPosition);
                m_Physical.Outputs["RightCone"] = leftCone;

                //Create the circles(8 numbers)
                int i = 0;
                // Math.Pow(-1, n) gives -1 for n = 1 and +1 for n = 2, so the three nested loops
                // produce all 8 sign combinations. The pre-increment names them Circle1_1 to
                // Circle1_8, with parR outermost and parS innermost.
                for (int parR = 1; parR <= 2; parR++)
                {
                    for (int parC = 1; parC <= 2; parC++)
                    {
                        for (int parS = 1; parS <= 2; parS++)
                        {
                            Position oPos = new Position(Math.Pow(-1, parR) * 0.3 * faceToFace,
                                Math.Pow(-1, parS) * 0.65 * pipeDiam,
                                Math.Pow(-1, parC) * 0.65 * pipeDiam);

                            // Each circle faces along x, has radius 0.25*pipeDiam, and is centred
                            // at x = ±0.3*faceToFace with y and z at ±0.65*pipeDiam.
                            Circle3d circle = Graphics3D.CreateCircle(oPos, new Vector(1, 0, 0), 0.25 * pipeDiam);
                            double offset = 0.1 * faceToFace;

                            // The projection direction has the opposite sign to the circle's x, so
                            // it points toward the centre. Its length of 0.1*faceToFace carries
                            // each disk from ±0.3 to ±0.2 of faceToFace, matching a block's
                            // thickness.
                            Projection3d circleProj = Graphics3D.CreateProjection(circle,
                                new Vector(Math.Pow(-1, parR + 1), 0, 0), offset, true);

                            m_Physical.Outputs["Circle1_" + (++i)] = circleProj;
                        }
                    }
                }

                //Create stud
                i = 0;
                // Four studs, one per (y, z) corner at ±0.65*pipeDiam, each running from -0.4 to
                // 0.4 of faceToFace with diameter 0.15*pipeDiam; they are named Stud_1 to Stud_4.
                for (int parC = 1; parC <= 2; parC++)
                {
                    for (int parS = 1; parS <= 2; parS++)
                    {
                        oPosition.Set(-0.4 * faceToFace, Math.Pow(-1, parS) * 0.65 * pipeDiam,
                            Math.Pow(-1, parC) * 0.65 * pipeDiam);
                        fPosition.Set(0.4 * faceToFace, Math.Pow(-1, parS) * 0.65 *
                            pipeDiam, Math.Pow(-1, parC) * 0.65 * pipeDiam);
                        leftCone = Graphics3D.CreateCylinder(oPosition, fPosition, 0.15 * pipeDiam, true);
                        m_Physical.Outputs["Stud_" + (++i)] = leftCone;
                    }
                }

                // Create hexagon
                Projection3d hexagonProj;
                // Length passed to CreatePolygon for each hexagon; with pipeDiam 0.1 it is
                // 0.0225*cos(30°) ≈ 0.0195.
                double hexSideLength = (0.225 * pipeDiam) * Math.Cos(Math.PI / 6);

                // Every hexagon is built at the origin with the same orientation and then moved by
                // a translation, so the helper is set up once before the loops.
                SymbolGeometryHelper myInitGeom = new SymbolGeometryHelper();
                myInitGeom.ActivePosition = new Position(0, 0, 0);
                myInitGeom.SetOrientation(new Vector(1, 0, 0), new Vector(0, 1, 0));
                i = 0;
                for (int parR = 1; parR <= 2; parR++)
                {
                    for (int parC = 1; parC <= 2; parC++)
                    {
                        for (int parS = 1; parS <= 2; parS++)
                        {
                            // The projection length of ±0.05*faceToFace takes its sign from parR,
                            // the same sign as the circle's x.
                            hexagonProj = Graphics3D.CreatePolygon(ref myInitGeom, 6, hexSideLength,
                                Math.Pow(-1, parR) * 0.05 * faceToFace, true);

                            //Translate the hexagon
                            Vector vector = new Vector(Math.Pow(-1, parR) * 0.3 * faceToFace,
                                Math.Pow(-1, parS) * 0.65 * pipeDiam,
                                Math.Pow(-1, parC) * 0.65 * pipeDiam);
                            // The translation places each hexagon at the centre of the matching
                            // circle, visited in the same loop order; the outputs are named
                            // Hexagon_1 to Hexagon_8.
                            Matrix4X4 matrix = new Matrix4X4();
                            matrix.Translate(vector);
                            hexagonProj.Transform(matrix);
                            m_Physical.Outputs["Hexagon_" + (++i)] = hexagonProj;
                        }
                    }
                }

                // The top stack is a 0.6*parWidth cylinder up to 0.7*offsetFrmValCen, a cone
                // widening to 0.8*parWidth up to 0.8*offsetFrmValCen, and a parWidth cylinder up
                // to offsetFrmValCen. With pipeDiam 0.1 and parOffsetFrmValCen 0, they span y
                // 0.05–0.105, 0.105–0.12 and 0.12–0.15.
                oPosition.Set(0, 0.5 * pipeDiam, 0);
                fPosition.Set(0, 0.7 * offsetFrmValCen, 0);
                Projection3d cylinder = Graphics3D.CreateCylinder(oPosition, fPosition, 0.6 * parWidth, true);
                m_Physical.Outputs["TopCylinder1"] = cylinder;

                oPosition.Set(0, 0.7 * offsetFrmValCen, 0);
                fPosition.Set(0, 0.8 * offsetFrmValCen, 0);
                // Cone radii are half of 0.6*parWidth and 0.8*parWidth, so it joins the lower
                // cylinder's diameter at its base.
                Cone3d cone = Graphics3D.CreateCone(oPosition, fPosition, 0.6 * parWidth / 2, 0.8 * parWidth / 2, true);
                m_Physical.Outputs["TopCone"] = cone;

                oPosition.Set(0, 0.8 * offsetFrmValCen, 0);
                fPosition.Set(0, offsetFrmValCen, 0);
                cylinder = Graphics3D.CreateCylinder(oPosition, fPosition, parWidth, true);
                m_Physical.Outputs["TopCylinder2"] = cylinder;

                // Create nozzles
                PipeNozzle noz1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                   (int)PipingPortOrder.Port1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                // Nozzles at the outer faces ±parFacetoFace/2, pointing outward.
                m_Physical.Outputs["PNoz1"] = noz1;

                PipeNozzle noz2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                    (int)PipingPortOrder.Port2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = noz2;

                // Same operator handling as the other style: failures leave no "ValveOperator"
                // output and do not stop the remaining insulation outputs.
                try
                {
                    // Create the operator
                    ComponentOcc handWheel = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));

                    if (handWheel.SupportsInterface("IJUAOffsetFrmValCen"))
                        handWheel.SetPropertyValue(offsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    m_Physical.Outputs["ValveOperator"] = handWheel;

                }
                catch
                {

                    //"IJUAOffsetFrmValCen" -> User Attribute not defined
                    // Eating it to support components in which OffsetFrmValCen is not defined.
                }

                #region Insulation
                // Insulation outputs start here

                //Left ball insulation

                oPosition.Set(-faceToFace / 2, 0, 0);
                fPosition.Set(faceToFace / 2, 0, 0);
                // Unlike the other style, this insulation cylinder runs only between the flange
                // faces (faceToFace).
                double diam = pipeDiam + 2 * parInsulationThickness;
                Projection3d insLeftCone = Graphics3D.CreateCylinder(oPosition, fPosition, diam, true);
                m_Insulation.Outputs["BallInsulation"] = insLeftCone;

                //Insulation around the center of the body
                oPosition.Set(-0.3 * faceToFace - parInsulationThickness,
                    -0.875 * pipeDiam - parInsulationThickness,
                    -0.875 * pipeDiam - parInsulationThickness);
                // Left block insulation grows by one thickness in x on both sides and reaches
                // ±(0.875*pipeDiam + thickness) in y and z, wider than the block's ±0.75*pipeDiam.
                fPosition.Set(-0.2 * faceToFace + parInsulationThickness,
                    0.875 * pipeDiam + parInsulationThickness,
                    0.875 * pipeDiam + parInsulationThickness);
                Projection3d insBox = Graphics3D.CreateBox(oPosition, fPosition);
                m_Insulation.Outputs["InsBox1"] = insBox;

                oPosition.Set(0.3 * faceToFace + parInsulationThickness,
                    -0.875 * pipeDiam - parInsulationThickness,
                    -0.875 * pipeDiam - parInsulationThickness);
                // The right block's insulation is built the same way, with the x bounds given
                // larger first.
                fPosition.Set(0.2 * faceToFace - parInsulationThickness,
                    0.875 * pipeDiam + parInsulationThickness,
                    0.875 * pipeDiam + parInsulationThickness);
                insBox = Graphics3D.CreateBox(oPosition, fPosition);
                m_Insulation.Outputs["InsBox2"] = insBox;

                //Insulation around the top cylinders and cone
                oPosition.Set(0, 0.5 * pipeDiam, 0);
                fPosition.Set(0, 0.7 * offsetFrmValCen, 0);
                // Each top insulation piece adds 2*thickness to the matching solid's diameter over
                // the same y span.
                double diam2 = 0.6 * parWidth + 2 * parInsulationThickness;
                Projection3d insLeftCyl = Graphics3D.CreateCylinder(oPosition, fPosition, diam2, true);
                m_Insulation.Outputs["InsTopCylinder1"] = insLeftCyl;

                oPosition.Set(0, 0.7 * offsetFrmValCen, 0);
                fPosition.Set(0, 0.8 * offsetFrmValCen, 0);
                double diam1 = 0.6 * parWidth + 2 * parInsulationThickness;
                diam2 = 0.8 * parWidth + 2 * parInsulationThickness;
                Cone3d insCone = Graphics3D.CreateCone(oPosition, fPosition, diam1 / 2, diam2 / 2, true);
                m_Insulation.Outputs["InsTopCone"] = insCone;

                // The last cylinder starts one thickness below 0.8*offsetFrmValCen, so it overlaps
                // the cone insulation by that amount.
                oPosition.Set(0, 0.8 * offsetFrmValCen - parInsulationThickness, 0);
                fPosition.Set(0, offsetFrmValCen, 0);
                diam2 = parWidth + 2 * parInsulationThickness;
                insLeftCyl = Graphics3D.CreateCylinder(oPosition, fPosition, diam2, true);
                m_Insulation.Outputs["InsTopCylinder2"] = insLeftCyl;

                // Insulation output at flanged ports
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    // Flange insulation for Port1 is produced only for a nonzero flange thickness,
                    // using the same extent and diameter rule as the other style.
                    oPosition.Set(-parFacetoFace / 2, 0, 0);
                    fPosition.Set(-parFacetoFace / 2 + flangeThick + parInsulationThickness, 0, 0);
                    double flangeInsDiam = Math.Max(flangeDiam, pipeDiam) + (2 * parInsulationThickness);
                    Projection3d flangeIns = Graphics3D.CreateCylinder(oPosition, fPosition, flangeInsDiam, true);
                    m_Insulation.Outputs["InsPort1"] = flangeIns;
                }

                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    // Port2 mirror, using Port2's own flange and pipe diameters.
                    oPosition.Set(parFacetoFace / 2, 0, 0);
                    fPosition.Set(parFacetoFace / 2 - flangeThick2 - parInsulationThickness, 0, 0);
                    double flangeInsDiam = Math.Max(flangeDiam2, pipeDiam2) + (2 * parInsulationThickness);
                    Projection3d flangeIns = Graphics3D.CreateCylinder(oPosition, fPosition, flangeInsDiam, true);
                    m_Insulation.Outputs["InsPort2"] = flangeIns;
                }

                // Insulation outputs end here
                #endregion
            }
            catch (Exception e)
            {
                // Errors outside the operator step propagate to the caller.
                throw e;
            }
        }
    }
}
