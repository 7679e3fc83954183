/*
 * Builds the 3D model of a centric-disc wafer butterfly valve from the face-to-face length, the
 * port 1 pipe diameter and the operator parameters. It adds named solids to m_Physical.Outputs,
 * and matching solids to m_Insulation.Outputs, then adds the two pipe nozzles and the valve
 * operator. The same objects are reused from one shape to the next: position1 and position2,
 * positionList, aMatrix, val3 and chamfer. Each one is reset or recomputed before its next shape,
 * so the order of the blocks matters. The upper, lower and side profiles are each extruded once
 * and then built again and mirrored in Z to make their paired solids.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.ServerPersistent;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;


namespace Valnovex.SP3D.Content.Piping
{
// Symbol "BUTTERFLY VALVE-CENTRIC DISC-WAFER-PDB-30-0110-AO-00001" for table XXX_XYZ
    public partial class ButterflyValve : CustomSymbolDefinition
    {
        //----------------------------------------------------------------------------
        //  Butterfly Valve Physical Aspect
        //----------------------------------------------------------------------------

        private void RunPDB1098(PipeComponent pipeComponent, SP3DConnection connection)
        {
            //----------------------------------------------------------------------------
            //  This symbol is based on PDB1098
            //----------------------------------------------------------------------------
            double pipeDiameter1 = 0, flangeThickness1 = 0, cptOffset1 = 0, flangeDiameter1 = 0, depth1 = 0;
            double pipeDiameter2 = 0, flangeThickness2 = 0, cptOffset2 = 0, flangeDiameter2 = 0, depth2 = 0;
            try
            {
                #region Parameter verification

                 // Only FacetoFace goes through this check. Every X extent below is scaled from
                 // it, and the remaining sizes come from the port 1 pipe diameter and the other
                 // parameters.
                 UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                 
                #endregion

                #region Port information

                // Of the values returned for both ports, only pipe and flange diameters are read
                // below. Port 1's pipe diameter sizes the body, and all four diameters feed the
                // insulation cylinder.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter1, out flangeThickness1, out flangeDiameter1, out cptOffset1, out depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);
                
                #endregion

                #region Calculations
                // Both ports sit at half the face-to-face, so the body is centred on the origin.
                // For example, FacetoFace = 0.1 puts the ports at x = -0.05 and x = 0.05.
                double dCenToPort1 = parFacetoFace / 2;
                double dCenToPort2 = parFacetoFace / 2;
                double dBox1Length = 0.9 * parFacetoFace;
                double dLengthZr = parFacetoFace;
                // The lower cut-back profiles end at 90% of ValCenLineToBot, while Box 2 and its
                // insulation reach the full value.
                double dValCenLineToBotn = 0.9 * parValCenLineToBot;
		        double dValBodyDia = pipeDiameter1;
	            double halfWidth = parWidth / 2;
                #endregion

                
                
                // These two positions are overwritten with Set for each later box and cylinder.
                Position position1 = new Position(-dCenToPort1, 0, 0);
                Position position2 = new Position(dCenToPort2, 0, 0);
                // Give default symbol geometry
                // Butterfly Valve
                // Valve body
                m_Physical.Outputs["ValveBody"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(position1, position2, dValBodyDia);

                // Insulation of butterfly valve
                double maxPipeDia = Math.Max(Math.Max(flangeDiameter1, pipeDiameter1), Math.Max(flangeDiameter2, pipeDiameter2)) + (2 * parInsulationThickness);
                // The insulation cylinder diameter is the largest pipe or flange diameter plus
                // twice the thickness. Flange 0.3, pipe 0.2 and thickness 0.05 give 0.4.
                m_Insulation.Outputs["InsulCylinder"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(position1, position2, maxPipeDia);
                // Curve body 1
                double dInclinei = 0.4 * dValBodyDia;
                // This is 0.5 * sqrt(D² - (0.4D)²), about 0.458D. For D = 0.2 it is about 0.0917,
                // which is where Box 1 starts above the axis.
                double dRemVal = 0.5 * Math.Sqrt(Math.Pow(dValBodyDia, 2) - Math.Pow(dInclinei, 2));
                // A fifth of the gap between the operator offset and half the body radius is kept
                // for the mounting pad. Box 1 stops just below that band. For an offset of 0.3 and
                // r = 0.2, dPadHeight = 0.04.
                double dPadHeight = 0.2 * (parOffsetFrmValCen - 0.5 * dValBodyDia);
                // Box 1 spans 0.9 * FacetoFace in X and ±0.2D in Z. In Y it runs from dRemVal up
                // to the underside of the mounting pad.
                position1.Set(-dBox1Length / 2, dRemVal, -dInclinei / 2);
                position2.Set(dBox1Length / 2, parOffsetFrmValCen - dPadHeight, dInclinei / 2);
                m_Physical.Outputs["Box 1"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(position1, position2);

                // Insulation of curve body 1
                double bodyBox1Length = Math.Min(dBox1Length + (2 * parInsulationThickness), parFacetoFace);
                // Math.Min keeps the insulation length at or below FacetoFace. With FacetoFace
                // 0.1, Box 1 is 0.09 long, and thickness 0.02 gives min(0.13, 0.1) = 0.1.
                position1.Set(-bodyBox1Length / 2, dRemVal, -dInclinei / 2 - parInsulationThickness);
                position2.Set(bodyBox1Length / 2, parOffsetFrmValCen - dPadHeight, dInclinei / 2 + parInsulationThickness);
                m_Insulation.Outputs["InsBox 1"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(position1, position2);

                // Curve body 2
                double dInclineiv = 0.3 * dValBodyDia;
                // This is about 0.477D, so Box 2 hangs from -dRemVal2 down to -ValCenLineToBot,
                // with a Z width of 0.3D.
                double dRemVal2 = 0.5 * Math.Sqrt(Math.Pow(dValBodyDia, 2) - Math.Pow(dInclineiv, 2));
                // For a positive face-to-face this is always half of it, so dBox2Length = 0.7 *
                // FacetoFace; 0.1 gives 0.07.
                double val3 = Math.Min(dCenToPort1, parFacetoFace);
                double dBox2Length = 1.4 * val3;
                position1.Set(-dBox2Length / 2, -dRemVal2, -dInclineiv / 2);
                position2.Set(dBox2Length / 2, -parValCenLineToBot, dInclineiv / 2);
                m_Physical.Outputs["Box 2"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(position1, position2);

                // Insulation of curve body 2 
                double bodyBox2Length = Math.Min(dBox2Length + (2 * parInsulationThickness), parFacetoFace);
                position1.Set(-bodyBox2Length / 2, -dRemVal2, -dInclineiv / 2 - parInsulationThickness);
                // Only the bottom face and the Z sides grow by the insulation thickness. The top
                // face stays at -dRemVal2.
                position2.Set(bodyBox2Length / 2, -parValCenLineToBot - parInsulationThickness, dInclineiv / 2 + parInsulationThickness);
                m_Insulation.Outputs["InsBox 2"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(position1, position2);

                // A MountingPadWidth equal to zero falls back to 1.1 * max(0.9F, 0.4D). F = 0.1
                // and D = 0.2 give 1.1 * 0.09 = 0.099. A positive PlateDiameter then overrides
                // either value.
                double dMountingPad = UtilityFunctions.CompareDoubleEqualTo(parMountingPadWidth, 0) ? (1.1 * Math.Max(dBox1Length, dInclinei)) : parMountingPadWidth;
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parPlateDiameter, 0))
                {

                    dMountingPad = parPlateDiameter;
                }
		
                // Mounting Pad
                position1.Set(0, parOffsetFrmValCen - dPadHeight, 0);
                // The pad is a cylinder along +Y, one pad height thick, with its top face at
                // OffsetFrmValCen.
                position2.Set(0, parOffsetFrmValCen, 0);
                m_Physical.Outputs["Mounting Pad"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(position1, position2, dMountingPad);
                m_Insulation.Outputs["InsMounting Pad"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(position1, position2, dMountingPad + 2 * parInsulationThickness);

                // Cut Back Logic
                double dInclinecz = 0.4 * dValBodyDia;
                // val3 is reused here as the outer Y edge of the upper cut-back profile, 1.2 *
                // dRemVal, about 0.55D.
                val3 = 1.2 * dRemVal;
                // This equals sqrt(0.25 - 0.16) * r = 0.3 * r, so the root never goes negative for
                // any body radius. For r = 0.2, innerEdgeY = 0.06.
                double innerEdgeY = Math.Sqrt(Math.Pow(dValBodyDia / 2, 2) - Math.Pow(dInclinecz, 2));
                // The chamfer is 20% of the smaller of 0.2D and about 0.25D, so it works out to
                // 0.04D. For D = 0.2: min(0.04, about 0.05) * 0.2 = 0.008.
                double chamfer = 0.2 * Math.Min(dInclinecz - 0.5 * dInclinei, val3 - innerEdgeY);
		
                ComplexString3d complexString;
                Collection<Position> positionList = new Collection<Position>();

                Valnovex.SP3D.Common.Middle.Projection3d projection3d = null;

                // The profile lies in the plane x = FacetoFace/2. It runs in Y from innerEdgeY out
                // to val3, and in Z from 0.2D out to 0.4D, with the outer corner trimmed by the
                // chamfer.
                positionList.Add(new Position(dLengthZr / 2, innerEdgeY, dInclinei / 2));
                positionList.Add(new Position(dLengthZr / 2, val3, dInclinei / 2));
                positionList.Add(new Position(dLengthZr / 2, val3, dInclinecz - chamfer));
                positionList.Add(new Position(dLengthZr / 2, val3 - chamfer, dInclinecz));
                positionList.Add(new Position(dLengthZr / 2, innerEdgeY, dInclinecz));
                // The extra position sits one chamfer in from both outer edges. That makes it
                // equally distant from the two points on either side of the trimmed corner.
                complexString = GetOutline(positionList,
                    new Position(dLengthZr / 2, (val3 - chamfer), dInclinecz - chamfer));
                // Extruding along -X by the full face-to-face carries the profile from x = F/2 to
                // x = -F/2.
                m_Physical.Outputs["Curve Body 1"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), dLengthZr);

                // A second projection is built from the same outline, so the mirror below acts on
                // a separate object from the one stored as Curve Body 1.
                projection3d = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), dLengthZr);

                Matrix4X4 aMatrix = new Matrix4X4();
                aMatrix.SetIdentity();
                // Element 10 of a 4x4 matrix is the (2,2) diagonal term in either row or column
                // order. Setting it to -1 flips Z, which puts Curve Body 2 on the -Z side.
                aMatrix.SetIndexValue(10, (-1));
                projection3d.Transform(aMatrix);
                m_Physical.Outputs["Curve Body 2"] = projection3d;

		        // Insulation of butterfly valve Cut Back
                double r_CurveBody1_Length = Math.Min(dLengthZr + (2 * parInsulationThickness), parFacetoFace);
                // Because dLengthZr equals FacetoFace, the Min just above gives FacetoFace
                // whenever the insulation thickness is zero or positive.
                positionList.Clear();
                positionList.Add(new Position(r_CurveBody1_Length / 2, innerEdgeY, dInclinei / 2));
                // The outer Y edge and the outer Z edge move out by the insulation thickness. The
                // inner edges and the chamfer points keep their positions.
                positionList.Add(new Position(r_CurveBody1_Length / 2, val3 + parInsulationThickness, dInclinei / 2));
                positionList.Add(new Position(r_CurveBody1_Length / 2, val3 + parInsulationThickness, dInclinecz - chamfer));
                positionList.Add(new Position(r_CurveBody1_Length / 2, val3 - chamfer, dInclinecz + parInsulationThickness));
                positionList.Add(new Position(r_CurveBody1_Length / 2, innerEdgeY, dInclinecz + parInsulationThickness));
                complexString = GetOutline(positionList,
                    new Position(r_CurveBody1_Length / 2, (val3 - chamfer), dInclinecz - chamfer));
                m_Insulation.Outputs["InsCurve Body 1"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), r_CurveBody1_Length);

                projection3d = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), r_CurveBody1_Length);

                // The matrix is reset to identity before each reuse, so each mirror is again a
                // pure Z flip.
                aMatrix.SetIdentity();
                aMatrix.SetIndexValue(10, (-1));
                projection3d.Transform(aMatrix);
                m_Insulation.Outputs["InsCurve Body 2"] = projection3d;

	
		        // Curve Body 3
		
                double dInclinecz1 = 0.4 * dValBodyDia;
                // This is again 0.3D. It is the Y distance below the axis where the lower cut-back
                // starts.
                double lowerInnerEdgeY = Math.Sqrt(Math.Pow(dValBodyDia / 2, 2) - Math.Pow(dInclinecz1, 2));
                // lowerInnerEdgeY is again 0.3r, and chamfer is recomputed for the lower side. The chamfer is
                // positive only while 0.9 * ValCenLineToBot exceeds 0.3r.
                chamfer = 0.2 * Math.Min(dInclinecz1 - 0.5 * dInclineiv, dValCenLineToBotn - lowerInnerEdgeY);
                positionList.Clear();

                // The lower chamfer is 0.2 * min(0.25D, 0.9V - 0.3D). With D = 0.2 and V = 0.15
                // this is 0.2 * min(0.05, 0.075) = 0.01. The profile mirrors the upper one
                // downward, with Z running from 0.15D out to 0.4D.
                positionList.Add(new Position(dLengthZr / 2, -lowerInnerEdgeY, dInclineiv / 2));
                positionList.Add(new Position(dLengthZr / 2, -lowerInnerEdgeY, dInclinecz1));
                positionList.Add(new Position(dLengthZr / 2, -(dValCenLineToBotn - chamfer), dInclinecz1));
                positionList.Add(new Position(dLengthZr / 2, -dValCenLineToBotn, dInclinecz1 - chamfer));
                positionList.Add(new Position(dLengthZr / 2, -dValCenLineToBotn, dInclineiv / 2));
                // The extra position sits one chamfer up and one chamfer in from the bottom outer
                // corner.
                complexString = GetOutline(positionList,
                    new Position(dLengthZr / 2, -dValCenLineToBotn + chamfer, dInclinecz1 - chamfer));
                m_Physical.Outputs["Curve Body 3"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), dLengthZr);

                projection3d = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), dLengthZr);

                aMatrix.SetIdentity();
                aMatrix.SetIndexValue(10, (-1));
                projection3d.Transform(aMatrix);
                m_Physical.Outputs["Curve Body 4"] = projection3d;

		        // Insulation of butterfly valve Curve Body 3

                positionList.Clear();

                positionList.Add(new Position(r_CurveBody1_Length / 2, -lowerInnerEdgeY, dInclineiv / 2));
                positionList.Add(new Position(r_CurveBody1_Length / 2, -lowerInnerEdgeY, dInclinecz1 + parInsulationThickness));
                positionList.Add(new Position(r_CurveBody1_Length / 2, -(dValCenLineToBotn - chamfer), dInclinecz1 + parInsulationThickness));
                // The bottom edge drops by the insulation thickness and the outer Z edge grows by
                // it.
                positionList.Add(new Position(r_CurveBody1_Length / 2, -dValCenLineToBotn - parInsulationThickness, dInclinecz1 - chamfer));
                positionList.Add(new Position(r_CurveBody1_Length / 2, -dValCenLineToBotn - parInsulationThickness, dInclineiv / 2));
                complexString = GetOutline(positionList,
                    new Position(r_CurveBody1_Length / 2, -dValCenLineToBotn + chamfer, dInclinecz1 - chamfer));
                m_Insulation.Outputs["InsCurve Body 3"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), r_CurveBody1_Length);

                projection3d = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), r_CurveBody1_Length);

                aMatrix.SetIdentity();
                aMatrix.SetIndexValue(10, (-1));
                projection3d.Transform(aMatrix);
                m_Insulation.Outputs["InsCurve Body 4"] = projection3d;


                // Curve Body 5
		
		        double dInclinecy2 = 0.3 * dValBodyDia;
                // dBallMinorRad is about 0.477D. It is the inner Z face of the side profile, lying
                // on the -Z side of the body.
                double dBallMinorRad = 0.5 * Math.Sqrt(Math.Pow(dValBodyDia, 2) - Math.Pow(dInclinecy2, 2));
                // val3 is reused as the corner trim: 20% of the smaller of (halfWidth - 0.477D)
                // and 0.15D. W = 0.3 and D = 0.2 give 0.2 * min(0.0546, 0.03) = 0.006.
                val3 = 0.2 * Math.Min(halfWidth - dBallMinorRad, dInclinecy2 / 2);
                positionList.Clear();

                // Six points outline a band of ±0.15D in Y, running in Z from -dBallMinorRad out
                // to -Width/2, with both outer corners trimmed by val3.
                positionList.Add(new Position(dLengthZr / 2, -dInclinecy2 / 2, -dBallMinorRad));
                positionList.Add(new Position(dLengthZr / 2, -dInclinecy2 / 2, -(halfWidth - val3)));
                positionList.Add(new Position(dLengthZr / 2, -(dInclinecy2 / 2 - val3), -halfWidth));
                positionList.Add(new Position(dLengthZr / 2, dInclinecy2 / 2 - val3, -halfWidth));
                positionList.Add(new Position(dLengthZr / 2, dInclinecy2 / 2, -(halfWidth - val3)));
                positionList.Add(new Position(dLengthZr / 2, dInclinecy2 / 2, -dBallMinorRad));
                // No extra position is passed for this outline, unlike the cut-back profiles.
                complexString = GetOutline(positionList);
                m_Physical.Outputs["Curve Body 5"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), dLengthZr);

                projection3d = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), dLengthZr);

                aMatrix.SetIdentity();
                aMatrix.SetIndexValue(10, (-1));
                projection3d.Transform(aMatrix);
                // Mirroring in Z places Curve Body 6 on the +Z side, at +dBallMinorRad to
                // +Width/2.
                m_Physical.Outputs["Curve Body 6"] = projection3d;

		        // Insulation of butterfly valve Curve Body 5

                r_CurveBody1_Length = Math.Min(dLengthZr + (2 * parInsulationThickness), parFacetoFace);

                positionList.Clear();

                // The insulated side profile grows by the thickness on both Y edges and on the
                // outer Z edge.
                positionList.Add(new Position(r_CurveBody1_Length / 2, -dInclinecy2 / 2 - parInsulationThickness, -dBallMinorRad));
                positionList.Add(new Position(r_CurveBody1_Length / 2, -dInclinecy2 / 2 - parInsulationThickness  , -(halfWidth - val3)));
                positionList.Add(new Position(r_CurveBody1_Length / 2, -(dInclinecy2 / 2 - val3), -halfWidth - parInsulationThickness));
                positionList.Add(new Position(r_CurveBody1_Length / 2, dInclinecy2 / 2 - val3, -halfWidth - parInsulationThickness));
                positionList.Add(new Position(r_CurveBody1_Length / 2, dInclinecy2 / 2 + parInsulationThickness, -(halfWidth - val3)));
                positionList.Add(new Position(r_CurveBody1_Length / 2, dInclinecy2 / 2 + parInsulationThickness, -dBallMinorRad));
                complexString = GetOutline(positionList);
                m_Insulation.Outputs["InsCurve Body 5"] = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), r_CurveBody1_Length);

                projection3d = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateProjection(complexString,
                    new Vector(-1, 0, 0), dLengthZr);

                aMatrix.SetIdentity();
                aMatrix.SetIndexValue(10, (-1));
                projection3d.Transform(aMatrix);
                m_Insulation.Outputs["InsCurve Body 6"] = projection3d;

                // Place Port 1
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1,
                  new Position(-dCenToPort1, 0, 0), new Vector(-1, 0, 0));

                // Place Port 2
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                  new Position(dCenToPort2, 0, 0), new Vector(1, 0, 0));

            
                // Place Operator
                Valnovex.SP3D.Common.Middle.ComponentOcc valOprtr = UtilityFunctions.CreateOperator(this, connection, pipeComponent,
                    new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                // The operator was placed at the origin. Its primary direction is (cos a, 0, sin
                // a) in the XZ plane, with a in radians, and its second direction is +Y. An angle
                // of 0 points it along +X.
                if (valOprtr != null)
                {
                    // Each property is written only if the operator supports that interface, so
                    // operators without it keep their own defaults.
                    if (valOprtr.SupportsInterface("IJUAOffsetFrmValCen"))
                        valOprtr.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    if (valOprtr.SupportsInterface("IJUAValCenLineToBot"))
                        valOprtr.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");
                    // The resolved pad diameter is passed on here, not the raw PlateDiameter. A
                    // pad that fell back to the computed width still reaches the operator.
                    if (valOprtr.SupportsInterface("IJUAPlateDiameter"))
                        valOprtr.SetPropertyValue(dMountingPad, "IJUAPlateDiameter", "PlateDiameter");
                    if (valOprtr.SupportsInterface("IJUATrenchDepth"))       
                        valOprtr.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");
                    // Width is written only when it exceeds 0.0001, so a zero or unset width never
                    // overwrites the operator's value.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001) && valOprtr.SupportsInterface("IJUAWidth"))
                        valOprtr.SetPropertyValue(parWidth, "IJUAWidth", "Width");

                    // The operator is added to the outputs only after its properties are set, and
                    // only when CreateOperator returned one.
                    m_Physical.Outputs["ValveOperator"] = valOprtr;
                }
            }
            catch (Exception e)
            {
                //  Re-throw it.
                throw e;
            }
        }
    }
}
