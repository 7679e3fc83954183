/*
 * Builds the 3D symbol of a butterfly valve in two variants. Each variant adds named solids to a
 * physical aspect and matching, larger solids to an insulation aspect. Both read the two pipe
 * ports first, then place a body cylinder along X between the ports at ±FacetoFace/2, a box above
 * (+Y), a box below (−Y) and a mounting pad cylinder ending at OffsetFrmValCen. RunPDB1102 then
 * adds two shaft boxes along ±Z, while RunPDB1103 instead builds chamfered profiles that are
 * projected across X, two of them mirrored in Z. Both then create the two nozzles and an operator
 * whose properties are copied from the same parameters, and rethrow any failure to the caller.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
namespace Valnovex.SP3D.Content.Piping
{
  public partial class ButterflyValve : CustomSymbolDefinition
     {
        /// <summary>
        /// This function is used to display a Butterfly valve without complex string based on B1998234.
        /// </summary>
        /// <param name="pipeComponent">Piping part for symbol interface.</param>
        /// <param name="connection">SmartPlant 3D connection information.</param>
        private void RunPDB1102(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // These locals receive port data by ref. Only the pipe and flange diameters are read
            // below, and pipeDiameter1 alone sets the body size.
            double flangeThickness1 = 0;
            double pipeDiameter1 = 0;
            double flangeThickness2 = 0;
            double pipeDiameter2 = 0;
            double cptOffset1 = 0;
            double flangeDiameter1 = 0;
            double depth1 = 0;
            double flangeDiameter2 = 0;
            double cptOffset2 = 0;
            double depth2 = 0;
            // The catch below only rethrows, so this method does not undo outputs that were added
            // before a failure.
            try
            {
                // Check zero value for parFacetoFace
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                // Calling function to get Port data for HUB End
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter1, ref flangeThickness1, ref flangeDiameter1, ref cptOffset1, ref depth1, true);

                // Calaling function to get Port data for pipe end
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2, ref cptOffset2, ref depth2, true);

                //Constant Variables for the Valve
                double xPort1 = parFacetoFace / 2, xPort2 = parFacetoFace / 2, width = 0.9 * parFacetoFace, thickness = 0.2 * width, valCenLineToBot = parValCenLineToBot, cylinderDiameterValveBody = pipeDiameter1, cylinderRadius = parWidth / 2, offFromValCen = parOffsetFrmValCen;
                // Both positions are reused as scratch corners by every later box and cylinder, so
                // each Set below must give all three coordinates before the next Create call. With
                // FacetoFace 0.1, the ports sit at x = −0.05 and x = 0.05.
                Position nozzleHubEndPoint = new Position(-xPort1, 0, 0);
                Position nozzlePipeEndPoint = new Position(xPort2, 0, 0);

                // Create Valve Body
                this.m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(nozzleHubEndPoint, nozzlePipeEndPoint, cylinderDiameterValveBody, true));

                //Insulation
                double insulatedDiam = (Math.Max(Math.Max(flangeDiameter1, pipeDiameter1), Math.Max(flangeDiameter2, pipeDiameter2))) + 2 * parInsulationThickness;
                // The insulation cylinder uses the largest of the four port diameters, not the
                // body diameter. For example, a flange of 0.34 with 0.025 insulation gives 0.34 +
                // 0.05 = 0.39.
                this.m_Insulation.Outputs.Add("InsulCylinder", Graphics3D.CreateCylinder(nozzleHubEndPoint, nozzlePipeEndPoint, insulatedDiam, true));

                // Create Box 1 on the top of the Valve Body
                double height1 = 0.4 * cylinderDiameterValveBody;
                // width1 is the half-chord of the body circle at z = ±height1/2, so the box's
                // lower corners touch the body surface. With D = 0.2, height1 = 0.08 and width1 =
                // 0.5·√(0.04 − 0.0064) ≈ 0.0917.
                double width1 = 0.5 * Math.Sqrt(Math.Pow(cylinderDiameterValveBody, 2) - Math.Pow(height1, 2));
                // height2 is one fifth of the gap between the body top and OffsetFrmValCen, and it
                // becomes the pad thickness. Offset 0.5 and D 0.2 give 0.2·(0.5 − 0.1) = 0.08, so
                // the box stops at y = 0.42 and the pad fills y = 0.42 to 0.5.
                double height2 = 0.2 * (parOffsetFrmValCen - 0.5 * cylinderDiameterValveBody);
                // Box 1 spans 0.9·FacetoFace along X, runs from width1 up to the pad's lower face
                // along Y, and is height1 deep along Z, centred on z = 0.
                nozzleHubEndPoint.Set(-width / 2, width1, -height1 / 2);
                nozzlePipeEndPoint.Set(width / 2, parOffsetFrmValCen - height2, height1 / 2);
                this.m_Physical.Outputs.Add("Box 1", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // Insulation for Box 1
                double width1Insulation = (Math.Min((width + 2 * parInsulationThickness), parFacetoFace));
                // The insulation is clamped to FacetoFace along X, so it stays between the ports:
                // 0.09 + 0.05 = 0.14 with FacetoFace 0.1 becomes 0.1. It grows in Z only, and
                // neither Y face moves.
                nozzleHubEndPoint.Set(-width1Insulation / 2, width1, -height1 / 2 - parInsulationThickness);
                nozzlePipeEndPoint.Set(width1Insulation / 2, parOffsetFrmValCen - height2, height1 / 2 + parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsBox 1", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // Create Box 2 on the bottom of the Valve Body
                double height3 = 0.3 * cylinderDiameterValveBody;
                // This uses the same half-chord rule as width1, for a box of height3 = 0.3·D. D =
                // 0.2 gives 0.5·√(0.04 − 0.0036) ≈ 0.0954.
                double width2 = 0.5 * Math.Sqrt(Math.Pow(cylinderDiameterValveBody, 2) - Math.Pow(height3, 2));
                // xPort1 is FacetoFace/2, so for a positive FacetoFace the Min picks xPort1 and
                // width3 becomes 0.7·FacetoFace.
                double width3 = 1.4 * Math.Min(xPort1, parFacetoFace);
                nozzleHubEndPoint.Set(-width3 / 2, -width2, -height3 / 2);
                // Box 2 reaches down to −ValCenLineToBot, which is the same value later passed to
                // the operator.
                nozzlePipeEndPoint.Set(width3 / 2, -parValCenLineToBot, height3 / 2);
                this.m_Physical.Outputs.Add("Box 2", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // Insulation for Box 2
                double width2Insulation = (Math.Min((width3 + 2 * parInsulationThickness), parFacetoFace));
                // Like Box 1's insulation, this is clamped to FacetoFace along X. It grows in Z
                // and at the bottom face, but not at the face against the body.
                nozzleHubEndPoint.Set(-width2Insulation / 2, -width2, -height3 / 2 - parInsulationThickness);
                nozzlePipeEndPoint.Set(width2Insulation / 2, -parValCenLineToBot - parInsulationThickness, height3 / 2 + parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsBox 2", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // If C4 is equal to 0, then make it equal to the larger of the dimensions: C1 or C2.
                double mountingPadWidth = 0;

                // Check to see if passed data meets necessary condition for determination of mounting pad width.
                if (UtilityFunctions.CompareDoubleEqualTo(parMountingPadWidth, 0))
                {
                    // Default pad width example: FacetoFace 0.1 and D 0.2 give width 0.09 and
                    // height1 0.08, so the pad is 1.1·0.09 = 0.099.
                    mountingPadWidth = 1.1 * Math.Max(width, height1);
                }
                else
                {
                    mountingPadWidth = parMountingPadWidth;
                }

                // If the piping symbol for this valve is used in civil input, use custom diameter or mounting pad width to create mounting pad.
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parPlateDiameter, 0))
                {
                    // A positive PlateDiameter overrides both the default and MountingPadWidth.
                    // The final value is also copied to the operator's PlateDiameter property.
                    mountingPadWidth = parPlateDiameter;
                }

                // Create Mounting Pads on the top of the Valve
                nozzleHubEndPoint.Set(0, parOffsetFrmValCen - height2, 0);
                // The pad is a cylinder along +Y from the top of Box 1 to OffsetFrmValCen, so its
                // thickness equals height2.
                nozzlePipeEndPoint.Set(0, parOffsetFrmValCen, 0);
                this.m_Physical.Outputs.Add("Mounting Pad", Graphics3D.CreateCylinder(nozzleHubEndPoint, nozzlePipeEndPoint, mountingPadWidth, true));
                // The pad insulation only widens the diameter by twice the insulation thickness.
                // Its end faces stay at the same Y positions.
                this.m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateCylinder(nozzleHubEndPoint, nozzlePipeEndPoint, mountingPadWidth + 2 * parInsulationThickness, true));

                // Create Box to represent Handwheel Shaft
                double height4 = 0.2 * cylinderDiameterValveBody;
                // The shaft boxes are 0.8·FacetoFace long in X and height4 = 0.2·D tall in Y.
                // width5 is the half-chord at y = ±height4/2, about 0.49·D, so each box starts on
                // the body surface.
                double width4 = 0.8 * parFacetoFace;
                double width5 = 0.5 * Math.Sqrt(Math.Pow(cylinderDiameterValveBody, 2) - Math.Pow(height4, 2));
                nozzleHubEndPoint.Set(-width4 / 2, -height4 / 2, width5);
                // Box 3 runs along +Z from the body surface out to parWidth/2, and Box 4 repeats
                // it along −Z, so the two outer ends are parWidth apart.
                nozzlePipeEndPoint.Set(width4 / 2, height4 / 2, cylinderRadius);
                this.m_Physical.Outputs.Add("Box 3", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // Insulation for Handwheel Shaft
                nozzleHubEndPoint.Set(-width4 / 2, -height4 / 2 - parInsulationThickness, width5);
                // The shaft insulation grows in Y and at the outer Z end only. X stays at width4,
                // which is already inside FacetoFace.
                nozzlePipeEndPoint.Set(width4 / 2, height4 / 2 + parInsulationThickness, cylinderRadius + parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsBox 3", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // Create Box to represent Handwheel Shaft
                nozzleHubEndPoint.Set(-width4 / 2, -height4 / 2, -width5);
                // This is the same box as Box 3 with every Z value negated.
                nozzlePipeEndPoint.Set(width4 / 2, height4 / 2, -cylinderRadius);
                this.m_Physical.Outputs.Add("Box 4", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // Insulation for Handwheel Shaft
                nozzleHubEndPoint.Set(-width4 / 2, -height4 / 2 - parInsulationThickness, -width5);
                // This is the Box 3 insulation with Z negated, so its outer end grows toward −Z.
                nozzlePipeEndPoint.Set(width4 / 2, height4 / 2 + parInsulationThickness, -cylinderRadius - parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsBox 4", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // Hub end nozzle; function creates Port Nozzle 1
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-xPort1, 0, 0), new Vector(-1, 0, 0), true, true);

                // Set the hub end nozzle to Physical aspect
                this.m_Physical.Outputs.Add("PNoz1", nozzle1);

                // Pipe end nozzle; function creates Port Nozzle 2
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(xPort2, 0, 0), new Vector(1, 0, 0), true, true);

                // Set the pipe end nozzle to Physical aspect
                this.m_Physical.Outputs.Add("PNoz2", nozzle2);

                // Create Handwheel for the Valve
                ComponentOcc handWheelOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));

                // When CreateOperator gives null, no property is copied and no operator output is
                // added; the geometry and nozzles added above remain.
                if (handWheelOperator != null)
                {
                    //Set the physical aspect output
                    if (handWheelOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        handWheelOperator.SetPropertyValue(offFromValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    // Each property is copied only when the operator supports the matching
                    // interface, so an operator lacking one skips that value.
                    if (handWheelOperator.SupportsInterface("IJUAValCenLineToBot"))
                        handWheelOperator.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");
                    // mountingPadWidth is the final value after both the MountingPadWidth and
                    // PlateDiameter checks.
                    if (handWheelOperator.SupportsInterface("IJUAPlateDiameter"))
                        handWheelOperator.SetPropertyValue(mountingPadWidth, "IJUAPlateDiameter", "PlateDiameter");
                    if (handWheelOperator.SupportsInterface("IJUATrenchDepth"))
                        handWheelOperator.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");
                    // Width is copied only when parWidth is above 0.0001, so a zero or tiny
                    // parWidth is not set on the operator.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001) && (handWheelOperator.SupportsInterface("IJUAWidth")))
                        handWheelOperator.SetPropertyValue(parWidth, "IJUAWidth", "Width");

                    // The operator is added as an output only after its properties have been set.
                    this.m_Physical.Outputs.Add("ValveOperator", handWheelOperator);
                }
            }
            catch
            {
                // Throw the exception so that the failure will be logged by the calling method.
                throw;
            }
        }
        /// <summary>
        /// This function is used to display a Butterfly valve with complex string based on B1998234.
        /// </summary>
        /// <param name="pipeComponent">Piping part for symbol interface.</param>
        /// <param name="connection">SmartPlant 3D connection information.</param>
        private void RunPDB1103(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // These are the same port reads as in RunPDB1102. Again, only the pipe and flange
            // diameters are used below.
            double flangeThickness1 = 0;
            double pipeDiameter1 = 0;
            double flangeThickness2 = 0;
            double pipeDiameter2 = 0;
            double cptOffset1 = 0;
            double flangeDiameter1 = 0;
            double depth1 = 0;
            double flangeDiameter2 = 0;
            double cptOffset2 = 0;
            double depth2 = 0;
            try
            {
                // Check zero value for parFacetoFace
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                // Calling function to get Port data for HUB End
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter1, ref flangeThickness1, ref flangeDiameter1, ref cptOffset1, ref depth1, true);

                // Calling function to get Port data for Pipe End
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2, ref cptOffset2, ref depth2, true);

                //Constant Variables for the Valve
                double xPort1 = parFacetoFace / 2,
                      xPort2 = parFacetoFace / 2,
                      offFromValCen = parOffsetFrmValCen,
                      width = 0.9 * parFacetoFace,
                      thickness = 0.2 * width,
                      valCenLineToBot = parValCenLineToBot,
                      cylinderDiameterValveBody = pipeDiameter1,
                      complexRadius = parWidth - cylinderDiameterValveBody / 2;
                // The body, insulation cylinder, Boxes 1 and 2, and the mounting pad below repeat
                // RunPDB1102 with the same formulas and output names. complexRadius = parWidth −
                // D/2, for example 0.3 − 0.1 = 0.2.
                Position nozzleHubEndPoint = new Position(-xPort1, 0, 0);
                Position nozzlePipeEndPoint = new Position(xPort2, 0, 0);

                // Create Valve Body
                this.m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(nozzleHubEndPoint, nozzlePipeEndPoint, cylinderDiameterValveBody, true));

                //Insulation
                double insulatedDiam = (Math.Max(Math.Max(flangeDiameter1, pipeDiameter1), Math.Max(flangeDiameter2, pipeDiameter2))) + 2 * parInsulationThickness;
                this.m_Insulation.Outputs.Add("InsulCylinder", Graphics3D.CreateCylinder(nozzleHubEndPoint, nozzlePipeEndPoint, insulatedDiam, true));

                // Create Box 1 on the top of the Valve Body
                double height1 = 0.4 * cylinderDiameterValveBody;
                double width1 = 0.5 * Math.Sqrt(Math.Pow(cylinderDiameterValveBody, 2) - Math.Pow(height1, 2));
                double height2 = 0.2 * (parOffsetFrmValCen - 0.5 * cylinderDiameterValveBody);
                nozzleHubEndPoint.Set(-width / 2, width1, -height1 / 2);
                nozzlePipeEndPoint.Set(width / 2, parOffsetFrmValCen - height2, height1 / 2);
                this.m_Physical.Outputs.Add("Box 1", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // Insulation for Box 1
                double width1Insulation = (Math.Min((width + 2 * parInsulationThickness), parFacetoFace));
                nozzleHubEndPoint.Set(-width1Insulation / 2, width1, -height1 / 2 - parInsulationThickness);
                nozzlePipeEndPoint.Set(width1Insulation / 2, parOffsetFrmValCen - height2, height1 / 2 + parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsBox 1", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // Create Box 2 on the bottom of the Valve Body
                double height3 = 0.3 * cylinderDiameterValveBody;
                double width2 = 0.5 * Math.Sqrt(Math.Pow(cylinderDiameterValveBody, 2) - Math.Pow(height3, 2));
                double width3 = 1.4 * Math.Min(xPort1, parFacetoFace);
                nozzleHubEndPoint.Set(-width3 / 2, -width2, -height3 / 2);
                nozzlePipeEndPoint.Set(width3 / 2, -parValCenLineToBot, height3 / 2);
                this.m_Physical.Outputs.Add("Box 2", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // Insulation for Box 2
                double width2Insulation = (Math.Min((width3 + 2 * parInsulationThickness), parFacetoFace));
                nozzleHubEndPoint.Set(-width2Insulation / 2, -width2, -height3 / 2 - parInsulationThickness);
                nozzlePipeEndPoint.Set(width2Insulation / 2, -parValCenLineToBot - parInsulationThickness, height3 / 2 + parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsBox 2", Graphics3D.CreateBox(nozzleHubEndPoint, nozzlePipeEndPoint));

                // If C4 is equal to 0, then make it equal to the larger of the dimensions: C1 or C2.

                double mountingPadWidth = 0;

                // Check to see if passed data meets necessary condition for determination of mounting pad width.
                if (UtilityFunctions.CompareDoubleEqualTo(parMountingPadWidth, 0))
                {
                    // With FacetoFace 0.1 and D 0.2 this gives 1.1·max(0.09, 0.08) = 0.099, as in
                    // RunPDB1102.
                    mountingPadWidth = 1.1 * Math.Max(width, height1);
                }
                else
                {
                    mountingPadWidth = parMountingPadWidth;
                }

                // If the piping symbol for this valve is used in civil input, use custom diameter or mounting pad width to create mounting pad.
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parPlateDiameter, 0))
                {
                    // A positive PlateDiameter wins over both the default and MountingPadWidth,
                    // and the value is later copied to the operator.
                    mountingPadWidth = parPlateDiameter;
                }

                // Create Mounting Pads on the top of the Valve
                nozzleHubEndPoint.Set(0, parOffsetFrmValCen - height2, 0);
                // The pad spans from the top of Box 1 to OffsetFrmValCen, so its thickness is
                // height2.
                nozzlePipeEndPoint.Set(0, parOffsetFrmValCen, 0);
                this.m_Physical.Outputs.Add("Mounting Pad", Graphics3D.CreateCylinder(nozzleHubEndPoint, nozzlePipeEndPoint, mountingPadWidth, true));

                // Insulation for Mounting Pads
                this.m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateCylinder(nozzleHubEndPoint, nozzlePipeEndPoint, mountingPadWidth + 2 * parInsulationThickness, true));

                // One point list is reused for every outline below, and each group clears it
                // first, because GetOutline receives whatever the list holds at that moment.
                Collection<Position> points = new Collection<Position>();

                //Control Part 1
                double cornrad1 = 0.4 * cylinderDiameterValveBody;
                // cornrad1 = 0.4·D puts b at 0.3·D, so the point (b, cornrad1) lies on the body
                // circle: with D = 0.2, b = √(0.01 − 0.0064) = 0.06. width0 reaches 20% past Box
                // 1's lower face, about 0.11 for this D.
                double width0 = 1.2 * width1, b = Math.Sqrt(Math.Pow(cylinderDiameterValveBody / 2, 2) - Math.Pow(cornrad1, 2));
                // height8 is one fifth of the smaller of the profile's Z span and Y span:
                // 0.2·min(0.08 − 0.04, 0.11 − 0.06) = 0.008 for D = 0.2.
                double height8 = 0.2 * Math.Min(cornrad1 - 0.5 * height1, width0 - b);

                // The five points lie in the plane x = thickness/2. They start at the body, run
                // out along Y, go up in Z, cross the cut corner, and return to the body at z =
                // cornrad1.
                points.Add(new Position(thickness / 2, b, height1 / 2));
                points.Add(new Position(thickness / 2, width0, height1 / 2));
                points.Add(new Position(thickness / 2, width0, cornrad1 - height8));
                points.Add(new Position(thickness / 2, width0 - height8, cornrad1));
                points.Add(new Position(thickness / 2, b, cornrad1));

                // The extra position given to GetOutline sits height8 in from the cut corner on
                // both the Y and Z axes.
                ICurve outline = GetOutline(points, new Position(thickness / 2, width0 - height8, cornrad1 - height8));
                // The outline is projected along −X by thickness = 0.18·FacetoFace, starting from
                // x = thickness/2; FacetoFace 0.1 gives 0.018.
                this.m_Physical.Outputs.Add("Curve Body 1", Graphics3D.CreateProjection(outline, new Vector(-1, 0, 0), thickness, true));

                // A separate projection is built for the mirrored copy, so Curve Body 1 itself is
                // not transformed.
                Projection3d projection = Graphics3D.CreateProjection(outline, new Vector(-1, 0, 0), thickness, true);
                Matrix4X4 translationMatrix = new Matrix4X4();
                translationMatrix.SetIdentity();
                // Element 10 is the third diagonal entry of the 4×4 matrix, so setting it to −1
                // negates Z and mirrors the profile across the XY plane onto the −Z side.
                translationMatrix.SetIndexValue(10, -1);
                projection.Transform(translationMatrix);
                this.m_Physical.Outputs.Add("Curve Body 2", projection);

                // Control part 1 for Insulation
                double thicknessInsulation = (Math.Min((thickness + 2 * parInsulationThickness), parFacetoFace));
                // thicknessInsulation is thickness plus twice the insulation, clamped to
                // FacetoFace: 0.018 + 0.05 = 0.068 with FacetoFace 0.1.
                points.Clear();
                points.Add(new Position((thicknessInsulation) / 2, b, height1 / 2));
                // Only the outer Y edge and the outer Z edge grow by the insulation thickness. The
                // edge on the body and the edge at z = height1/2 stay where they were.
                points.Add(new Position((thicknessInsulation) / 2, width0 + parInsulationThickness, height1 / 2));
                points.Add(new Position((thicknessInsulation) / 2, width0 + parInsulationThickness, cornrad1 - height8));
                points.Add(new Position((thicknessInsulation) / 2, width0 - height8, cornrad1 + parInsulationThickness));
                points.Add(new Position((thicknessInsulation) / 2, b, cornrad1 + parInsulationThickness));

                // The extra position keeps the uninsulated corner values, so it matches Curve Body
                // 1's point except in X.
                outline = GetOutline(points, new Position((thicknessInsulation) / 2, width0 - height8, cornrad1 - height8));
                this.m_Insulation.Outputs.Add("InsCurve Body 1", Graphics3D.CreateProjection(outline, new Vector(-1, 0, 0), thicknessInsulation, true));

                projection = Graphics3D.CreateProjection(outline, new Vector(-1, 0, 0), thicknessInsulation, true);
                // The shared matrix is reset before element 10 is set again, so it holds only the
                // Z mirror.
                translationMatrix.SetIdentity();
                translationMatrix.SetIndexValue(10, -1);
                projection.Transform(translationMatrix);
                this.m_Insulation.Outputs.Add("InsCurve Body 2", projection);

                //Control Part 2
                double cornrad2 = 0.4 * cylinderDiameterValveBody;
                // b is recomputed from cornrad2, which is also 0.4·D, so it is again 0.3·D.
                b = Math.Sqrt(Math.Pow(cylinderDiameterValveBody / 2, 2) - Math.Pow(cornrad2, 2));
                // Here the Y span ends at ValCenLineToBot instead of width0. D 0.2 and
                // ValCenLineToBot 0.15 give 0.2·min(0.08 − 0.03, 0.15 − 0.06) = 0.01.
                height8 = 0.2 * Math.Min(cornrad2 - 0.5 * height3, valCenLineToBot - b);

                points.Clear();
                // This profile is Control Part 1 moved to −Y. It runs from the body at −b down to
                // −ValCenLineToBot, with the cut corner at the bottom outer edge.
                points.Add(new Position(thickness / 2, -b, height3 / 2));
                points.Add(new Position(thickness / 2, -b, cornrad2));
                points.Add(new Position(thickness / 2, -(valCenLineToBot - height8), cornrad2));
                points.Add(new Position(thickness / 2, -valCenLineToBot, cornrad2 - height8));
                points.Add(new Position(thickness / 2, -valCenLineToBot, height3 / 2));

                // As in Control Part 1, the extra position is height8 in from the cut corner on
                // both axes.
                outline = GetOutline(points, new Position(thickness / 2, -valCenLineToBot + height8, cornrad2 - height8));
                this.m_Physical.Outputs.Add("Curve Body 3", Graphics3D.CreateProjection(outline, new Vector(-1, 0, 0), thickness, true));

                projection = Graphics3D.CreateProjection(outline, new Vector(-1, 0, 0), thickness, true);
                translationMatrix.SetIdentity();
                // This mirrors Curve Body 3 across the XY plane, as was done for Curve Body 2.
                translationMatrix.SetIndexValue(10, -1);
                projection.Transform(translationMatrix);
                this.m_Physical.Outputs.Add("Curve Body 4", projection);

                points.Clear();
                points.Add(new Position((thicknessInsulation) / 2, -b, height3 / 2));
                points.Add(new Position((thicknessInsulation) / 2, -b, cornrad2 + parInsulationThickness));
                points.Add(new Position((thicknessInsulation) / 2, -(valCenLineToBot - height8), cornrad2 + parInsulationThickness));
                // The bottom edge moves down by the insulation thickness and the outer Z edge
                // moves out by it. The edges on the body stay fixed.
                points.Add(new Position((thicknessInsulation) / 2, -valCenLineToBot - parInsulationThickness, cornrad2 - height8));
                points.Add(new Position((thicknessInsulation) / 2, -valCenLineToBot - parInsulationThickness, height3 / 2));

                // The extra position again uses the uninsulated corner values.
                outline = GetOutline(points, new Position((thicknessInsulation) / 2, -valCenLineToBot + height8, cornrad2 - height8));
                this.m_Insulation.Outputs.Add("InsCurve Body 3", Graphics3D.CreateProjection(outline, new Vector(-1, 0, 0), thicknessInsulation, true));

                projection = Graphics3D.CreateProjection(outline, new Vector(-1, 0, 0), thicknessInsulation, true);
                translationMatrix.SetIdentity();
                // The same Z mirror produces the −Z insulation copy.
                translationMatrix.SetIndexValue(10, -1);
                projection.Transform(translationMatrix);
                this.m_Insulation.Outputs.Add("InsCurve Body 4", projection);

                //Control Part 3

                double complexHeight = 0.3 * cylinderDiameterValveBody,
                       complexUp = 0.5 * Math.Sqrt(Math.Pow(cylinderDiameterValveBody, 2) - Math.Pow(complexHeight, 2)),
                       complexWidth = 0.2 * Math.Min(complexRadius - complexUp, complexHeight / 2),
                       wallThickness = thickness;

                // complexUp is the half-chord at y = ±complexHeight/2, so the profile starts on
                // the body, and complexWidth cuts the corners. With D 0.2 and parWidth 0.3:
                // complexHeight = 0.06, complexUp ≈ 0.0954, complexRadius = 0.2, and complexWidth
                // = 0.2·min(0.1046, 0.03) = 0.006.
                points.Clear();
                // Six points on the −Z side run from the body at −complexUp out to −complexRadius
                // and back, with both outer corners cut by complexWidth.
                points.Add(new Position(wallThickness / 2, -complexHeight / 2, -complexUp));
                points.Add(new Position(wallThickness / 2, -complexHeight / 2, -(complexRadius - complexWidth)));
                points.Add(new Position(wallThickness / 2, -(complexHeight / 2 - complexWidth), -complexRadius));
                points.Add(new Position(wallThickness / 2, complexHeight / 2 - complexWidth, -complexRadius));
                points.Add(new Position(wallThickness / 2, complexHeight / 2, -(complexRadius - complexWidth)));
                points.Add(new Position(wallThickness / 2, complexHeight / 2, -complexUp));

                // No extra position is passed here, and this part is not mirrored, so it exists on
                // the −Z side only.
                outline = GetOutline(points);
                this.m_Physical.Outputs.Add("Curve Body 5", Graphics3D.CreateProjection(outline, new Vector(-1, 0, 0), wallThickness, true));
                // This insulation thickness is clamped to FacetoFace like the others.
                double wallThicknessInsulation = (Math.Min((wallThickness + 2 * parInsulationThickness), parFacetoFace));
                points.Clear();
                // The insulation grows both Y sides and the outer −Z face, while the inner ends at
                // −complexUp stay on the body.
                points.Add(new Position((wallThicknessInsulation) / 2, -complexHeight / 2 - parInsulationThickness, -complexUp));
                points.Add(new Position((wallThicknessInsulation) / 2, -complexHeight / 2 - parInsulationThickness, -(complexRadius - complexWidth)));
                points.Add(new Position((wallThicknessInsulation) / 2, -(complexHeight / 2 - complexWidth), -complexRadius - parInsulationThickness));
                points.Add(new Position((wallThicknessInsulation) / 2, complexHeight / 2 - complexWidth, -complexRadius - parInsulationThickness));
                points.Add(new Position((wallThicknessInsulation) / 2, complexHeight / 2 + parInsulationThickness, -(complexRadius - complexWidth)));
                points.Add(new Position((wallThicknessInsulation) / 2, complexHeight / 2 + parInsulationThickness, -complexUp));

                outline = GetOutline(points);
                this.m_Insulation.Outputs.Add("InsCurve Body 5", Graphics3D.CreateProjection(outline, new Vector(-1, 0, 0), wallThicknessInsulation, true));

                // Hub end nozzle; function creates Port Nozzle 1
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-xPort1, 0, 0), new Vector(-1, 0, 0), true, true);

                // Set the hub end nozzle to Physical aspect
                this.m_Physical.Outputs.Add("PNoz1", nozzle1);

                // Pipe end nozzle; function creates Port Nozzle 2
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(xPort2, 0, 0), new Vector(1, 0, 0), true, true);

                // Set the pipe end nozzle to Physical aspect
                this.m_Physical.Outputs.Add("PNoz2", nozzle2);

                // Create Handwheel for the Valve
                ComponentOcc handWheelOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));

                // As in RunPDB1102, a null operator skips every property and adds no operator
                // output.
                if (handWheelOperator != null)
                {
                    // Each value is copied only when the operator supports the matching interface.
                    if (handWheelOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        handWheelOperator.SetPropertyValue(offFromValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    if (handWheelOperator.SupportsInterface("IJUAValCenLineToBot"))
                        handWheelOperator.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");
                    // mountingPadWidth is the final value after the PlateDiameter override.
                    if (handWheelOperator.SupportsInterface("IJUAPlateDiameter"))
                        handWheelOperator.SetPropertyValue(mountingPadWidth, "IJUAPlateDiameter", "PlateDiameter");
                    if (handWheelOperator.SupportsInterface("IJUATrenchDepth"))
                        handWheelOperator.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");
                    // Width is skipped when parWidth is 0.0001 or below, even though complexRadius
                    // above was still derived from it.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001) && (handWheelOperator.SupportsInterface("IJUAWidth")))
                        handWheelOperator.SetPropertyValue(parWidth, "IJUAWidth", "Width");

                    // The operator is added as an output only after its properties are set.
                    this.m_Physical.Outputs.Add("ValveOperator", handWheelOperator);
                }
            }
            catch
            {
                // Throw the exception so that the failure will be logged by the calling method.
                throw;
            }
        }
    }
}
