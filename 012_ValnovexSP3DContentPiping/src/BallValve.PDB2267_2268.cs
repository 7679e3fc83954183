/*
 * Builds the 3D shapes of a ball valve for two catalogue variants: RunPDB2267 and RunPDB2268. Both
 * lay the valve along the X axis, centred at the origin, with ports at ±parFacetoFace/2. They read
 * each port's dimensions through GetPipingPortData and build the physical body from those
 * dimensions and the class-level par* values. They then add two outward-facing pipe nozzles and,
 * when it can be created, a valve operator. Insulation copies of the shapes are built last and go
 * to m_Insulation, while the physical shapes go to m_Physical. RunPDB2267 reads the port data into
 * class fields twice, with the last argument false for the physical shapes and true for
 * insulation, so the fields keep the second set after it returns.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;

    /// <summary>
    /// Place holder class for the the Symbol definition of Ball Valve
    /// </summary>
    public partial class BallValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Variant whose body is two tapered surfaces meeting near the centre, a D-shaped block on
        /// top and a small cylinder below. Small boxes at the top of each flange complete the body.
        /// Apart from the operator block, any exception propagates to the caller.
        /// </summary>
        private void RunPDB2267(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiam, out flangeThick, out flangeDiam, out sptOffset, out depth, false);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiam2, out flangeThick2, out flangeDiam2, out sptOffset2, out depth2, false);

                // The operator offset falls back to 0.75 * pipeDiam when parOffsetFrmValCen
                // compares equal to zero. For example, pipeDiam 0.1 gives 0.075. The same value
                // sets the top of the body box and is written to the operator.
                double dOffset = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) ? 0.75 * pipeDiam : parOffsetFrmValCen;
                double ballDia = UtilityFunctions.CompareDoubleEqualTo(flangeDiam, 0) ? 1.5 * pipeDiam : flangeDiam;

                for (int i = 1; i <= 2; i++)
                {
                    // Math.Pow(-1, i) puts the circle on the left for i = 1 and on the right for i
                    // = 2. With parFacetoFace 0.3 and flangeThick 0.02, the circles sit at x =
                    // -0.13 and x = +0.13. Each end circle is ruled to a smaller circle at x = 0,
                    // raised by 0.15 * pipeDiam, which gives two cones meeting at the centre.
                    Circle3d circle1 = Graphics3D.CreateCircle(new Position(Math.Pow(-1, i) * (0.5 * parFacetoFace - flangeThick), 0, 0), new Vector(1, 0, 0), 0.5 * pipeDiam);
                    Circle3d circle2 = Graphics3D.CreateCircle(new Position(0, 0.15 * pipeDiam, 0), new Vector(1, 0, 0), 0.35 * pipeDiam);
                    Ruled3d ruledSurface = Graphics3D.CreateRuledSurface(circle1, circle2, true);
                    this.m_Physical.Outputs.Add("RuledSurface_" + i.ToString(), ruledSurface);
                }

                // Add outputs on to Physical Aspects
                Position oPos;
                Position oPos1;
                // The closed profile lies in the plane x = -0.4 * parWidth. It runs down the +Z
                // side from y = 0.5d to y = -0.2d, then along a half-arc of radius 0.5d round the
                // bottom, then up the -Z side and back across the top.
                oPos = new Position(-0.4 * parWidth, 0.5 * pipeDiam, 0.5 * pipeDiam);
                oPos1 = new Position(-0.4 * parWidth, -0.2 * pipeDiam, 0.5 * pipeDiam);
                Line3d L0 = Graphics3D.CreateLine(oPos, oPos1);
                Collection<ICurve> CurveColl = new Collection<ICurve>();
                CurveColl.Add(L0);
                Arc3d A0 = Graphics3D.CreateArc(new Position(-0.4 * parWidth, -0.2 * pipeDiam, 0), new Vector(1, 0, 0), new Position(-0.4 * parWidth, -0.2 * pipeDiam, 0.5 * pipeDiam), new Position(-0.4 * parWidth, -0.2 * pipeDiam, -0.5 * pipeDiam));
                CurveColl.Add(A0);
                oPos.Set(-0.4 * parWidth, -0.2 * pipeDiam, -0.5 * pipeDiam);
                oPos1.Set(-0.4 * parWidth, 0.5 * pipeDiam, -0.5 * pipeDiam);
                Line3d L1 = Graphics3D.CreateLine(oPos, oPos1);
                CurveColl.Add(L1);
                oPos.Set(-0.4 * parWidth, 0.5 * pipeDiam, -0.5 * pipeDiam);
                oPos1.Set(-0.4 * parWidth, 0.5 * pipeDiam, 0.5 * pipeDiam);
                Line3d L2 = Graphics3D.CreateLine(oPos, oPos1);
                CurveColl.Add(L2);
                ComplexString3d complexString = Graphics3D.CreateComplexString(CurveColl);
                double distance = 0.8 * parWidth;
                // Projecting 0.8 * parWidth along +X spans x from -0.4 * parWidth to +0.4 *
                // parWidth, so the block is symmetric about the valve centre.
                Projection3d oActuator = Graphics3D.CreateProjection(complexString, new Vector(1, 0, 0), distance, true);
                this.m_Physical.Outputs.Add("Projection", oActuator);

                // A short cylinder below the body, from y = -0.6 * pipeDiam to y = -0.9 *
                // pipeDiam, sized by 0.25 * parWidth.
                oPos.Set(0, -0.6 * pipeDiam, 0);
                oPos1.Set(0, -0.9 * pipeDiam, 0);
                Projection3d valveActuator = Graphics3D.CreateCylinder(oPos, oPos1, 0.25 * parWidth, true);
                this.m_Physical.Outputs.Add("LeftCone", valveActuator);

                // The box top is at y = dOffset. With the default offset of 0.75 * pipeDiam, the
                // box is 0.25 * pipeDiam tall above y = 0.5 * pipeDiam.
                oPos.Set(-parWidth / 2, 0.5 * pipeDiam, -0.65 * pipeDiam);
                oPos1.Set(parWidth / 2, dOffset, 0.65 * pipeDiam);
                Projection3d valveBody = Graphics3D.CreateBox(oPos, oPos1);
                this.m_Physical.Outputs.Add("ValveBody", valveBody);

                // Thin box on top of the port 1 flange, running from the flange face inward by
                // flangeThick and from 0.4 to 0.6 of flangeDiam.
                oPos.Set(-parFacetoFace / 2 + sptOffset, 0.4 * flangeDiam, -0.2 * pipeDiam);
                oPos1.Set(-parFacetoFace / 2 + sptOffset + flangeThick, 0.6 * flangeDiam, 0.2 * pipeDiam);
                // A zero flange thickness or zero flangeDiam would collapse the box to no width or
                // no height, so the far corner is nudged by 0.00001.
                if (UtilityFunctions.CompareDoubleEqualTo(oPos.X, oPos1.X) == true)
                {
                    oPos1.X = oPos.X + 0.00001;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(oPos.Y, oPos1.Y) == true)
                {
                    oPos1.Y = oPos.Y + 0.00001;
                }
                valveBody = Graphics3D.CreateBox(oPos, oPos1);
                this.m_Physical.Outputs.Add("RightCone", valveBody);

                // Mirror of the port 1 box at the other end. The X extent runs inward from
                // +parFacetoFace/2, so the X nudge below is negative.
                oPos.Set(parFacetoFace / 2 - sptOffset2, 0.4 * flangeDiam, -0.2 * pipeDiam);
                oPos1.Set(parFacetoFace / 2 - sptOffset2 - flangeThick2, 0.6 * flangeDiam, 0.2 * pipeDiam);
                if (UtilityFunctions.CompareDoubleEqualTo(oPos.X, oPos1.X) == true)
                {
                    oPos1.X = oPos.X - 0.00001;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(oPos.Y, oPos1.Y) == true)
                {
                    oPos1.Y = oPos.Y + 0.00001;
                }
                valveBody = Graphics3D.CreateBox(oPos, oPos1);
                this.m_Physical.Outputs.Add("TopBoxFlange2", valveBody);

                PipeNozzle m_pipeNozzle;
                PipeNozzle m_pipeNozzle1;
                //Outputs
                m_pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz1", m_pipeNozzle);

                m_pipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", m_pipeNozzle1);

                //Outputs
                try
                {
                    // The operator's primary direction turns in the XZ plane by parHandwheelAngle
                    // in radians: 0 points along +X and π/2 along +Z. Y is the secondary axis.
                    // When creation or property setting throws, the exception is swallowed, no
                    // ValveOperator output is added and the insulation shapes are still built.
                    ComponentOcc oBallValveOperatorOcc = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0.0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                    // Only operators exposing IJUAOffsetFrmValCen receive the offset, so they use
                    // the same dOffset as the body box.
                    if (oBallValveOperatorOcc.SupportsInterface("IJUAOffsetFrmValCen"))
                        oBallValveOperatorOcc.SetPropertyValue(dOffset, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    this.m_Physical.Outputs.Add("ValveOperator", oBallValveOperatorOcc);
                }
                catch
                {
                    // Do nothing
                }

                //-------------------------------------------------------------
                // Construct Insulation aspect outputs
                //-------------------------------------------------------------
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiam, out flangeThick, out flangeDiam, out sptOffset, out depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiam2, out flangeThick2, out flangeDiam2, out sptOffset2, out depth2, true);

                for (int i = 1; i <= 2; i++)
                {
                    // Same tapered cones as the physical aspect, with both radii grown by
                    // parInsulationThickness.
                    Circle3d circle1 = Graphics3D.CreateCircle(new Position(Math.Pow(-1, i) * (0.5 * parFacetoFace - flangeThick), 0, 0), new Vector(1, 0, 0), 0.5 * pipeDiam + parInsulationThickness);
                    Circle3d circle2 = Graphics3D.CreateCircle(new Position(0, 0.15 * pipeDiam, 0), new Vector(1, 0, 0), 0.35 * pipeDiam + parInsulationThickness);
                    Ruled3d ruledSurface = Graphics3D.CreateRuledSurface(circle1, circle2, true);
                    this.m_Insulation.Outputs.Add("RuledSurface_" + i.ToString(), ruledSurface);
                }

                // Add outputs on to Insulation Aspects
                double ballDist = Math.Min(0.4 * parWidth + parInsulationThickness, parFacetoFace / 2);
                oPos.Set(-ballDist, -0.7 * pipeDiam, -0.5 * pipeDiam - parInsulationThickness);
                oPos1.Set(ballDist, 0.5 * pipeDiam, 0.5 * pipeDiam + parInsulationThickness);
                Projection3d oBallInsulation = Graphics3D.CreateBox(oPos, oPos1);
                this.m_Insulation.Outputs.Add("BallInsulation", oBallInsulation);

                oPos.Set(0, -0.6 * pipeDiam, 0);
                oPos1.Set(0, -0.9 * pipeDiam - parInsulationThickness, 0);
                // The insulation thickness is added on both sides, so twice the thickness goes
                // onto the physical size.
                double diam = 0.25 * parWidth + 2 * parInsulationThickness;
                Projection3d oBottomCylinder = Graphics3D.CreateCylinder(oPos, oPos1, diam, true);
                this.m_Insulation.Outputs.Add("InsBottomCylinder", oBottomCylinder);

                // Capped at parFacetoFace/2 in the same way as ballDist.
                double boxDist = Math.Min(0.5 * parWidth + parInsulationThickness, parFacetoFace / 2);
                oPos.Set(-boxDist, 0.5 * pipeDiam - parInsulationThickness, -0.65 * pipeDiam - parInsulationThickness);
                oPos1.Set(boxDist, dOffset, 0.65 * pipeDiam + parInsulationThickness);
                Projection3d oTopBox = Graphics3D.CreateBox(oPos, oPos1);
                this.m_Insulation.Outputs.Add("InsTopBox", oTopBox);

                // Insulation over the port 1 flange-top box, starting at the end face and reaching
                // flangeThick plus the insulation thickness inward.
                oPos.Set(-parFacetoFace / 2, 0.4 * flangeDiam, -0.2 * pipeDiam - parInsulationThickness);
                oPos1.Set(-parFacetoFace / 2 + flangeThick + parInsulationThickness, 0.6 * flangeDiam, 0.2 * pipeDiam + parInsulationThickness);
                // Unlike the physical boxes, the near corner oPos is nudged here when an extent
                // collapses.
                if (UtilityFunctions.CompareDoubleEqualTo(oPos.X, oPos1.X) == true)
                {
                    oPos.X = oPos.X + 0.00001;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(oPos.Y, oPos1.Y) == true)
                {
                    oPos.Y = oPos.Y + 0.00001;
                }
                oTopBox = Graphics3D.CreateBox(oPos, oPos1);
                this.m_Insulation.Outputs.Add("InsTopBoxFlange1", oTopBox);

                // Mirror at port 2. The near corner is again the one nudged, by +0.00001 in X.
                oPos.Set(parFacetoFace / 2, 0.4 * flangeDiam, -0.2 * pipeDiam - parInsulationThickness);
                oPos1.Set(parFacetoFace / 2 - flangeThick2 - parInsulationThickness, 0.6 * flangeDiam, 0.2 * pipeDiam + parInsulationThickness);
                if (UtilityFunctions.CompareDoubleEqualTo(oPos.X, oPos1.X) == true)
                {
                    oPos.X = oPos.X + 0.00001;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(oPos.Y, oPos1.Y) == true)
                {
                    oPos.Y = oPos.Y + 0.00001;
                }
                oTopBox = Graphics3D.CreateBox(oPos, oPos1);
                this.m_Insulation.Outputs.Add("InsTopBoxFlange2", oTopBox);

                // A port insulation cylinder is built only for a flanged end, that is, when
                // flangeThick is non-zero. Its start is shifted by depth - sptOffset from the end
                // face. Its diameter is the larger of flange and pipe diameter, plus twice the
                // insulation.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    oPos.Set(-parFacetoFace / 2 + depth - sptOffset, 0, 0);
                    oPos1.Set(-parFacetoFace / 2 + depth - sptOffset + flangeThick + parInsulationThickness, 0, 0);
                    diam = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
                    Projection3d oPortCylinder = Graphics3D.CreateCylinder(oPos, oPos1, diam, true);
                    this.m_Insulation.Outputs.Add("InsPort1", oPortCylinder);
                }
                // Same for port 2, running inward from the right end face.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    oPos.Set(parFacetoFace / 2 - depth2 + sptOffset2, 0, 0);
                    oPos1.Set(parFacetoFace / 2 - depth2 + sptOffset2 - flangeThick2 - parInsulationThickness, 0, 0);
                    diam = Math.Max(flangeDiam2, pipeDiam2) + 2 * parInsulationThickness;
                    Projection3d oPortCylinder = Graphics3D.CreateCylinder(oPos, oPos1, diam, true);
                    this.m_Insulation.Outputs.Add("InsPort2", oPortCylinder);
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Variant built from a central box of height parHeight with a cylinder at each end. All
        /// port dimensions are read once, with the last argument true, and shared by the physical
        /// and insulation shapes.
        /// </summary>
        private void RunPDB2268(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Index 0 holds port 1 data and index 1 holds port 2 data.
                double[] pipeDiam = new double[2];
                double[] flangeDiam = new double[2];
                double[] flangeThick = new double[2];
                double[] sptOffset = new double[2];
                double[] depth = new double[2];

                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiam[0], out flangeThick[0], out flangeDiam[0], out sptOffset[0], out depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiam[1], out flangeThick[1], out flangeDiam[1], out sptOffset[1], out depth[1], true);

                // Here the operator offset falls back to half of parHeight when parOffsetFrmValCen
                // compares equal to zero.
                double dOffset = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) ? 0.5 * parHeight : parOffsetFrmValCen;

                Position oPos = new Position(-0.5 * parFacetoFace, 0, 0);
                Position oPos1 = new Position(-0.35 * parFacetoFace, 0, 0);

                // The check holds when the flange is thicker than 0.15 * parFacetoFace. In that
                // case the end cylinder ends 1.15 * flangeThick in from the face instead of at
                // 0.35 * parFacetoFace. For example, parFacetoFace 0.2 and flangeThick 0.04 give
                // 0.07 > 0.06, so it ends at -0.1 + 0.046 = -0.054.
                if (UtilityFunctions.CompareDoubleGreaterThan(0.35 * parFacetoFace, 0.5 * parFacetoFace - flangeThick[0]) == true)
                {
                    oPos1.Set(-0.5 * parFacetoFace + 1.15 * flangeThick[0], 0, 0);
                }

                Projection3d valveActuator = Graphics3D.CreateCylinder(oPos, oPos1, pipeDiam[0], true);
                this.m_Physical.Outputs.Add("LeftCone", valveActuator);

                // The central box spans ±0.35 * parFacetoFace in X and ±parHeight/2 in Y and Z.
                // Each end is pulled in independently with the same 1.15 * flangeThick rule so it
                // meets its end cylinder.
                oPos.Set(-0.35 * parFacetoFace, -0.5 * parHeight, -0.5 * parHeight);
                oPos1.Set(0.35 * parFacetoFace, 0.5 * parHeight, 0.5 * parHeight);
                if (UtilityFunctions.CompareDoubleGreaterThan(0.35 * parFacetoFace, 0.5 * parFacetoFace - flangeThick[0]) == true)
                {
                    oPos.Set((-0.5 * parFacetoFace) + 1.15 * flangeThick[0], -0.5 * parHeight, -0.5 * parHeight);
                }
                if (UtilityFunctions.CompareDoubleGreaterThan(0.35 * parFacetoFace, 0.5 * parFacetoFace - flangeThick[1]) == true)
                {
                    oPos1.Set((0.5 * parFacetoFace) - 1.15 * flangeThick[1], 0.5 * parHeight, 0.5 * parHeight);
                }

                Projection3d valveBody = Graphics3D.CreateBox(oPos, oPos1);
                this.m_Physical.Outputs.Add("ValveBody", valveBody);

                // The right cylinder starts where the box ends on that side, using the same rule
                // as the left one.
                oPos.Set(0.35 * parFacetoFace, 0, 0);
                if (UtilityFunctions.CompareDoubleGreaterThan(0.35 * parFacetoFace, 0.5 * parFacetoFace - flangeThick[1]) == true)
                {
                    oPos.Set((0.5 * parFacetoFace) - 1.15 * flangeThick[1], 0, 0);
                }

                oPos1.Set(0.5 * parFacetoFace, 0, 0);
                valveActuator = Graphics3D.CreateCylinder(oPos, oPos1, pipeDiam[1], true);
                this.m_Physical.Outputs.Add("RightCone", valveActuator);

                PipeNozzle m_pipeNozzle;
                PipeNozzle m_pipeNozzle1;
                //Outputs
                m_pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz1", m_pipeNozzle);

                m_pipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", m_pipeNozzle1);

                //Outputs
                try
                {
                    // Same operator placement as RunPDB2267. A failure here only drops the
                    // ValveOperator output.
                    ComponentOcc ballValveOperatorOcc = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0.0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                    if (ballValveOperatorOcc.SupportsInterface("IJUAOffsetFrmValCen"))
                        ballValveOperatorOcc.SetPropertyValue(dOffset, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    this.m_Physical.Outputs.Add("ValveOperator", ballValveOperatorOcc);
                }
                catch
                {
                    // Do nothing
                }

                //-------------------------------------------------------------
                // Construct Insulation aspect outputs
                //-------------------------------------------------------------

                // left part insulation 
                oPos.Set(-0.5 * parFacetoFace, 0, 0);
                // The left insulation cylinder repeats the physical extent, with the diameter
                // grown by twice the insulation thickness.
                oPos1.Set(-0.35 * parFacetoFace, 0, 0);

                if (UtilityFunctions.CompareDoubleGreaterThan(0.35 * parFacetoFace, 0.5 * parFacetoFace - flangeThick[0]) == true)
                {
                    oPos1.Set(-0.5 * parFacetoFace + 1.15 * flangeThick[0], 0, 0);
                }

                valveActuator = Graphics3D.CreateCylinder(oPos, oPos1, pipeDiam[0] + 2 * parInsulationThickness, true);
                this.m_Insulation.Outputs.Add("InsLeftCone", valveActuator);

                // center part insulation 
                double thick = 0.35 * parFacetoFace + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(0.35 * parFacetoFace, 0.5 * parFacetoFace - flangeThick[0]) == true)
                    thick = 0.5 * parFacetoFace - 1.15 * flangeThick[0] + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(thick, 0.5 * parFacetoFace) == true)
                    thick = 0.5 * parFacetoFace;

                oPos.Set(-thick, -0.5 * parHeight - parInsulationThickness, -0.5 * parHeight - parInsulationThickness);
                thick = 0.35 * parFacetoFace + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(0.35 * parFacetoFace, 0.5 * parFacetoFace - flangeThick[1]) == true)
                    thick = 0.5 * parFacetoFace - 1.15 * flangeThick[1] + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(thick, 0.5 * parFacetoFace) == true)
                    thick = 0.5 * parFacetoFace;
                oPos1.Set(thick, 0.5 * parHeight + parInsulationThickness, 0.5 * parHeight + parInsulationThickness);
                valveBody = Graphics3D.CreateBox(oPos, oPos1);
                this.m_Insulation.Outputs.Add("BallInsulation", valveBody);

                // right part insulation
                oPos.Set(0.35 * parFacetoFace, 0, 0);
                // The right insulation cylinder mirrors the physical right cylinder, with the
                // larger diameter.
                if (UtilityFunctions.CompareDoubleGreaterThan(0.35 * parFacetoFace, 0.5 * parFacetoFace - flangeThick[1]) == true)
                {
                    oPos.Set((0.5 * parFacetoFace) - 1.15 * flangeThick[1], 0, 0);
                }

                oPos1.Set(0.5 * parFacetoFace, 0, 0);
                valveActuator = Graphics3D.CreateCylinder(oPos, oPos1, pipeDiam[1] + 2 * parInsulationThickness, true);
                this.m_Insulation.Outputs.Add("InsRightCone", valveActuator);

                // nozzle 1 insulation
                oPos.Set(-0.5 * parFacetoFace, 0, 0);
                // Port insulation runs from the end face inward by the flange thickness plus the
                // insulation thickness. Its diameter uses the flange diameter only when it exceeds
                // the pipe diameter.
                oPos1.Set(-0.5 * parFacetoFace + flangeThick[0] + parInsulationThickness, 0, 0);
                double diam = pipeDiam[0] + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam[0], pipeDiam[0]) == true)
                    diam = flangeDiam[0] + 2 * parInsulationThickness;

                // When the flange thickness compares equal to zero, the cylinder is cut to 0.0001
                // long at the left face instead of the insulation length.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick[0], 0.0) == true)
                    oPos1.Set((-0.5 * parFacetoFace) + 0.0001, 0, 0);

                Projection3d valveInsulation = Graphics3D.CreateCylinder(oPos, oPos1, diam, true);
                this.m_Insulation.Outputs.Add("InsPort1", valveInsulation);

                // nozzle 2 insulation
                oPos.Set(0.5 * parFacetoFace, 0, 0);
                // Port 2 insulation runs from +parFacetoFace/2 toward the centre, with the same
                // diameter rule as port 1.
                oPos1.Set(0.5 * parFacetoFace - flangeThick[1] - parInsulationThickness, 0, 0);
                diam = pipeDiam[1] + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam[1], pipeDiam[1]) == true)
                    diam = flangeDiam[1] + 2 * parInsulationThickness;

                // With zero flange thickness, the far end is set 0.0001 beyond +parFacetoFace/2,
                // which gives a 0.0001-long cylinder at the right face.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick[1], 0.0) == true)
                    oPos1.Set((0.5 * parFacetoFace) + 0.0001, 0, 0);

                valveInsulation = Graphics3D.CreateCylinder(oPos, oPos1, diam, true);
                this.m_Insulation.Outputs.Add("InsPort2", valveInsulation);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
    }
}
