/*
 * Builds the ball valve symbol's geometry for part data bases 2264, 2265, 2269 and 2470. The valve
 * lies along the X axis with its center at the origin. The method reads the basis, derives
 * face-to-face from face-to-center for 2264 and 2265, and reads both ports' pipe and flange data.
 * It then fills m_Physical with the left nipple, body box, two stem cones with thin discs, both
 * nozzles and the operator. It fills m_Insulation with the same shapes grown by the insulation
 * thickness, plus optional port insulation. The par fields of the partial class are the shared
 * inputs, and parValveFacetoFace must be final before any shape is placed.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;

namespace Valnovex.SP3D.Content.Piping
{
    #region BALL-TYPE VALVE
    /// <summary>
    /// BallValve is symbol for Ball valve symbol.
    /// </summary>
    public partial class BallValve : CustomSymbolDefinition
    {
        ///-------------------------------------------------------------------------------------
        /// <summary>
        /// Runs the P D b2269 2470 2264 2265.
        /// </summary>
        /// <param name="pipeComponent">Pipe Component.</param>
        /// <param name="connection">Connection.</param>
        ////---------------------------------------------------------------------------------------
        private void RunPDB2269_2470_2264_2265(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // The catch only rethrows with a bare throw, which keeps the original stack trace; no
            // exception is handled in this method.
            try
            {
                // The basis chooses the layout: 2269 and 2264 get a nipple on both sides, while
                // 2265 and 2470 get only the left nipple, so port 2 sits on the body face.
                int pdBasis = pipeComponent.PartDataBasis;
                /// PART INPUTS ///
                double[] portPipeDiam = new double[2] { 0, 0 };
                double[] portFlangeThick = new double[2] { 0, 0 };
                double[] portFlangeDiam = new double[2] { 0, 0 };
                double[] portDepth = new double[2] { 0, 0 };
                double[] portCptOffset = new double[2] { 0, 0 };

                //Checking for zero values of facetocenter and nipple length
                if (pdBasis == 2264)
                {
                    //Check for zero values
                    UtilityFunctions.CheckParameterForZeroValues(this, "ValveFacetoCenter");
                }
                // For 2265 the nipple length is checked along with face-to-center, while 2264
                // checks only face-to-center.
                if (pdBasis == 2265)
                {
                    //Check for zero values
                    UtilityFunctions.CheckParameterForZeroValues(this, "ValveFacetoCenter", "NippleLength");
                }
                // For these two bases face-to-face is doubled from face-to-center, so a
                // face-to-center of 0.15 gives 0.3. Every later X position uses
                // parValveFacetoFace, so this must run before any geometry.
                if (pdBasis == 2264 || pdBasis == 2265)
                {
                    parValveFacetoFace = 2 * parValveFacetcenter;
                }

                // Index 0 of each array holds port 1 data and index 1 holds port 2 data.
                // portPipeDiam sizes the nipples and the body, and the flange thickness in
                // portFlangeThick sets how far the port insulation reaches along the axis.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref portPipeDiam[0], ref portFlangeThick[0], ref portFlangeDiam[0], ref portCptOffset[0], ref portDepth[0], true);
                // Port 2 data is read only for the right nipple and the port 2 insulation. The
                // body and stem shapes size themselves from port 1's pipe diameter alone.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref portPipeDiam[1], ref portFlangeThick[1], ref portFlangeDiam[1], ref portCptOffset[1], ref portDepth[1], true);

                //Create Physical Aspect

                //Create Cone Shape to represent left nipple.
                Position axisBasePoint = new Position(-0.5 * parValveFacetoFace - parNippleLength, 0.0, 0.0);
                // The left nipple runs from the port 1 face at -F/2 - N to the body face at -F/2,
                // at port 1 pipe diameter, and it is drawn for every basis.
                Position axisTipPoint = new Position(-0.5 * parValveFacetoFace, 0, 0);

                Projection3d coneShape = Graphics3D.CreateCylinder(axisBasePoint, axisTipPoint, portPipeDiam[0], true);

                m_Physical.Outputs["LeftCone"] = coneShape;

                // The body box spans face-to-face in X and a square of side 2h in Y and Z, with h
                // = (0.5 * port 1 diameter + offset from valve center) / 2. For a 0.1 pipe and a
                // 0.2 offset, h = 0.125, so the section is 0.25 by 0.25.
                axisBasePoint.Set(-0.5 * parValveFacetoFace, -(0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2, -(0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2);
                axisTipPoint.Set(0.5 * parValveFacetoFace, (0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2, (0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2);

                Projection3d boxShape = Graphics3D.CreateBox(axisBasePoint, axisTipPoint);

                m_Physical.Outputs["ValveBody"] = boxShape;

                // The right nipple mirrors the left one at port 2 pipe diameter and exists only
                // for 2269 and 2264.
                if (pdBasis == 2269 || pdBasis == 2264)
                {
                    axisBasePoint.Set(0.5 * parValveFacetoFace, 0, 0);
                    axisTipPoint.Set(0.5 * parValveFacetoFace + parNippleLength, 0, 0);

                    Projection3d rightCone = Graphics3D.CreateCylinder(axisBasePoint, axisTipPoint, portPipeDiam[1], true);

                    m_Physical.Outputs["RightCone"] = rightCone;
                }
                // Each stem cone lies on the Y axis from the box face at y = ±h out to y =
                // ±offset. It narrows from diameter d to 0.8d, where d is h capped at half the
                // face-to-face. With h = 0.125 and face-to-face 0.3, d = 0.125 and the tip is 0.1.
                axisBasePoint.Set(0, -(0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2, 0);
                axisTipPoint.Set(0, -parOffsetFrmValCen, 0);
                //Minimum of diameter of cone and half valve face to face dimension
                double diameter = System.Math.Min((0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2, 0.5 * parValveFacetoFace);
                Cone3d arcCone = Graphics3D.CreateCone(axisBasePoint, axisTipPoint, diameter, 0.8 * diameter, true);
                m_Physical.Outputs["Cone1"] = arcCone;

                // A disc 0.0001 thick and 1.6d across caps the cone tip at y = -offset, so d =
                // 0.125 gives a disc 0.2 across.
                axisBasePoint.Set(0, -parOffsetFrmValCen, 0);
                axisTipPoint.Set(0, -parOffsetFrmValCen + 0.0001, 0);

                Projection3d smallCylinder = Graphics3D.CreateCylinder(axisBasePoint, axisTipPoint, 1.6 * diameter, true);
                m_Physical.Outputs["SmallCyl1"] = smallCylinder;

                // Cone2 and SmallCyl2 mirror Cone1 and SmallCyl1 on the positive Y side with the
                // same d, and this disc is built from y = offset back toward the center.
                axisBasePoint.Set(0, (0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2, 0);
                axisTipPoint.Set(0, parOffsetFrmValCen, 0);
                arcCone = Graphics3D.CreateCone(axisBasePoint, axisTipPoint, diameter, 0.8 * diameter, true);
                m_Physical.Outputs["Cone2"] = arcCone;

                axisBasePoint.Set(0, parOffsetFrmValCen, 0);
                axisTipPoint.Set(0, parOffsetFrmValCen - 0.0001, 0);

                smallCylinder = Graphics3D.CreateCylinder(axisBasePoint, axisTipPoint, 1.6 * diameter, true);
                m_Physical.Outputs["SmallCyl2"] = smallCylinder;

                //Create Ports
                PipeNozzle nozzle;
                // Port 1 is placed at the left nipple end, facing -X, for every basis.
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parValveFacetoFace / 2 - parNippleLength, 0.0, 0.0), new Vector(-1.0, 0.0, 0.0), true, true);
                m_Physical.Outputs["PNoz1"] = nozzle;

                Position portLocation = new Position();
                // Port 2 faces +X at the right nipple end for 2269 and 2264, and at the body face
                // otherwise. This matches where the right-side geometry stops.
                if (pdBasis == 2269 || pdBasis == 2264)
                {
                    portLocation.Set(parValveFacetoFace / 2 + parNippleLength, 0, 0);
                }
                else
                {
                    portLocation.Set(parValveFacetoFace / 2, 0, 0);
                }

                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, portLocation, new Vector(1.0, 0.0, 0.0), true, true);
                m_Physical.Outputs["PNoz2"] = nozzle;

                // The operator sits at the valve center, with its second direction along +Y, the
                // stem side. Its first direction turns in the X-Z plane by parHandwheelAngle, read
                // as radians by Math.Cos and Math.Sin, so an angle of 0 gives (1, 0, 0).
                ComponentOcc operatorOcc = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0),
                                    new Vector(System.Math.Cos(parHandwheelAngle), 0.0, System.Math.Sin(parHandwheelAngle)), new Vector(0.0, 1.0, 0.0));
                // The offset from valve center is copied to the operator only when its occurrence
                // supports IJUAOffsetFrmValCen; otherwise no value is set on it.
                if (operatorOcc.SupportsInterface("IJUAOffsetFrmValCen"))
                    operatorOcc.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                m_Physical.Outputs["ValveOperator"] = operatorOcc;

                //Create Insulation
                axisBasePoint.Set(-0.5 * parValveFacetoFace - parNippleLength, 0.0, 0.0);
                // Insulation repeats each physical shape grown by the insulation thickness t.
                // Cylinders add 2t to the diameter, and the box adds t on every side, including
                // both X ends.
                axisTipPoint.Set(-0.5 * parValveFacetoFace, 0, 0);

                coneShape = Graphics3D.CreateCylinder(axisBasePoint, axisTipPoint, portPipeDiam[0] + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["InsLeftCone"] = coneShape;

                double horDist = 0.5 * parValveFacetoFace + parInsulationThickness;

                // For face-to-face 0.3, h = 0.125 and t = 0.05, the box corners come out at (-0.2,
                // -0.175, -0.175) and (0.2, 0.175, 0.175).
                axisBasePoint.Set(-horDist, -(0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2 - parInsulationThickness, -(0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2 - parInsulationThickness);
                horDist = 0.5 * parValveFacetoFace + parInsulationThickness;
                axisTipPoint.Set(horDist, (0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2 + parInsulationThickness, (0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2 + parInsulationThickness);

                boxShape = Graphics3D.CreateBox(axisBasePoint, axisTipPoint);

                m_Insulation.Outputs["BallInsulation"] = boxShape;

                // The right nipple insulation follows the same basis rule as the physical right
                // nipple.
                if (pdBasis == 2269 || pdBasis == 2264)
                {
                    axisBasePoint.Set(0.5 * parValveFacetoFace, 0, 0);
                    axisTipPoint.Set(0.5 * parValveFacetoFace + parNippleLength, 0, 0);

                    Projection3d rightCone = Graphics3D.CreateCylinder(axisBasePoint, axisTipPoint, portPipeDiam[1] + 2 * parInsulationThickness, true);

                    m_Insulation.Outputs["InsRightCone"] = rightCone;
                }

                // The insulated stem cones start at the bare box face y = ±h but reach t past the
                // disc. Both end diameters grow by t, not 2t, and d is recomputed with the same
                // formula as before.
                axisBasePoint.Set(0, -(0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2, 0);
                axisTipPoint.Set(0, -parOffsetFrmValCen - parInsulationThickness, 0);

                //Minimum of diameter of cone and half valve face to face dimension
                diameter = System.Math.Min((0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2, 0.5 * parValveFacetoFace);
                arcCone = Graphics3D.CreateCone(axisBasePoint, axisTipPoint, diameter + parInsulationThickness, 0.8 * diameter + parInsulationThickness, true);
                m_Insulation.Outputs["Cone1"] = arcCone;

                // The insulation discs are 0.000001 thick, against 0.0001 for the physical discs,
                // and are 2t wider than them.
                axisBasePoint.Set(0, -parOffsetFrmValCen - parInsulationThickness, 0);
                axisTipPoint.Set(0, -parOffsetFrmValCen - parInsulationThickness + 0.000001, 0);

                smallCylinder = Graphics3D.CreateCylinder(axisBasePoint, axisTipPoint, 1.6 * diameter + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["SmallCyl"] = smallCylinder;

                axisBasePoint.Set(0, (0.5 * portPipeDiam[0] + parOffsetFrmValCen) / 2, 0);
                axisTipPoint.Set(0, parOffsetFrmValCen + parInsulationThickness, 0);
                arcCone = Graphics3D.CreateCone(axisBasePoint, axisTipPoint, diameter + parInsulationThickness, 0.8 * diameter + parInsulationThickness, true);
                m_Insulation.Outputs["Cone2"] = arcCone;

                axisBasePoint.Set(0, parOffsetFrmValCen + parInsulationThickness, 0);
                axisTipPoint.Set(0, parOffsetFrmValCen + parInsulationThickness - 0.000001, 0);

                smallCylinder = Graphics3D.CreateCylinder(axisBasePoint, axisTipPoint, 1.6 * diameter + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["SmallCyl2"] = smallCylinder;

                // Port insulation is drawn only when the port has a nonzero flange thickness. A
                // zero value leaves InsPort1 out.
                if (!UtilityFunctions.CompareDoubleEqualTo(portFlangeThick[0], 0))
                {
                    //Before Port Insulation Portion
                    axisBasePoint.Set(-(0.5 * parValveFacetoFace + parNippleLength), 0, 0);
                    // The insulation starts at the port 1 face and runs inward by the flange
                    // thickness plus the insulation thickness.
                    axisTipPoint.Set(-(0.5 * parValveFacetoFace + parNippleLength) + portFlangeThick[0] + parInsulationThickness, 0, 0);

                    // If the inward run is longer than the whole valve, the tip is moved to the
                    // valve center. For 2269 and 2264 that length is face-to-face plus both
                    // nipples. With face-to-face 0.3, nipple 0.1, flange 0.05 and t 0.05, the run
                    // is 0.1 against 0.5, so the tip stays at x = -0.15.
                    if (pdBasis == 2269 || pdBasis == 2264)
                    {
                        if (UtilityFunctions.CompareDoubleGreaterThan(portFlangeThick[0] + parInsulationThickness, parValveFacetoFace + 2 * parNippleLength))
                        {
                            axisTipPoint.Set(0, 0, 0);
                        }
                    }
                    else
                    {
                        // For 2265 and 2470 only one nipple adds to the valve length, so the limit
                        // is face-to-face plus one nipple.
                        if (UtilityFunctions.CompareDoubleGreaterThan(portFlangeThick[0] + parInsulationThickness, parValveFacetoFace + parNippleLength))
                        {
                            axisTipPoint.Set(0, 0, 0);
                        }
                    }
                    double insulationDiameter = portPipeDiam[0] + 2 * parInsulationThickness;
                    // The larger of the pipe outside diameter and the flange diameter is used, so
                    // the insulation covers whichever is bigger.
                    if (UtilityFunctions.CompareDoubleGreaterThan(portFlangeDiam[0], portPipeDiam[0]))
                    {
                        insulationDiameter = portFlangeDiam[0] + 2 * parInsulationThickness;
                    }

                    Projection3d portInsulationCylinder = Graphics3D.CreateCylinder(axisBasePoint, axisTipPoint, insulationDiameter, true);

                    m_Insulation.Outputs["InsPort1"] = portInsulationCylinder;
                }
                // Port 2 insulation mirrors port 1, running from the port 2 face toward -X. That
                // face is at the nipple end for 2269 and 2264 and at the body face otherwise.
                if (!UtilityFunctions.CompareDoubleEqualTo(portFlangeThick[1], 0))
                {
                    if (pdBasis == 2269 || pdBasis == 2264)
                    {
                        //Before Port Insulation Portion
                        axisBasePoint.Set(0.5 * parValveFacetoFace + parNippleLength, 0, 0);
                        axisTipPoint.Set(0.5 * parValveFacetoFace + parNippleLength - portFlangeThick[1] - parInsulationThickness, 0, 0);
                    }
                    else
                    {
                        //Before Port Insulation Portion
                        axisBasePoint.Set(0.5 * parValveFacetoFace, 0, 0);
                        axisTipPoint.Set(0.5 * parValveFacetoFace - portFlangeThick[1] - parInsulationThickness, 0, 0);
                    }

                    // The same length limits as port 1 apply, and exceeding them moves the tip to
                    // the valve center.
                    if (pdBasis == 2269 || pdBasis == 2264)
                    {
                        if (UtilityFunctions.CompareDoubleGreaterThan(portFlangeThick[1] + parInsulationThickness, parValveFacetoFace + 2 * parNippleLength))
                        {
                            axisTipPoint.Set(0, 0, 0);
                        }
                    }
                    else
                    {
                        if (UtilityFunctions.CompareDoubleGreaterThan(portFlangeThick[1] + parInsulationThickness, parValveFacetoFace + parNippleLength))
                        {
                            axisTipPoint.Set(0, 0, 0);
                        }
                    }

                    // Here Math.Max picks the diameter in one step, unlike the comparison used for
                    // port 1. A flange of 0.2, a pipe of 0.1 and t of 0.05 give 0.3.
                    double insulationDiameter = System.Math.Max(portFlangeDiam[1], portPipeDiam[1]) + 2 * parInsulationThickness;

                    Projection3d portInsulationCylinder = Graphics3D.CreateCylinder(axisBasePoint, axisTipPoint, insulationDiameter, true);

                    m_Insulation.Outputs["InsPort2"] = portInsulationCylinder;
                }
            }
            catch (Exception) { throw; }
        }
    }
    #endregion
}
