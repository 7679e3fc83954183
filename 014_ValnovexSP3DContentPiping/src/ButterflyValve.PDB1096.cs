/*
 * Builds the 3D shapes for one butterfly valve variant. A body cylinder runs along X between the
 * two port faces. A top block and a mounting pad rise along +Y to parOffsetFrmValCen, and a bottom
 * block drops to -parValCenLineToBot. Four disc-tip prisms sit around X, followed by two nozzles
 * and an operator occurrence. Each physical shape goes to m_Physical.Outputs; its insulated twin,
 * grown by parInsulationThickness, goes to m_Insulation.Outputs. The origin and end Position
 * objects are reused, reset with Set before every shape.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class ButterflyValve : CustomSymbolDefinition
    {
        private void RunPDB1096(Valnovex.SP3D.ReferenceData.Middle.PipeComponent pipeComponent, SP3DConnection connection)
        {
            double port1Diameter = 0;
            double port1FlangeThickness = 0;
            double port2Diameter = 0;
            double port2FlangeThickness = 0;
            double port1FlangeDiameter = 0;
            double port2FlangeDiameter = 0;
            double uniQuaDistValvCen = 0;
            double depth;
            double insulationShopLength;
            double distFrValveCenLine;
            double d4;
            double handlerHeight;
            double insulationDiameter;
            double height;
            double distFrmBottom;
            double padThickness;
            double blockThickness;
            double curveCenterHeight;
            double curveCenterDistance;
            double box2Length;
            double angleAtTips;
            Valnovex.SP3D.Common.Middle.Position origin;
            Valnovex.SP3D.Common.Middle.Position end;
            double insBox2Length;

            try
            {
                ButterflyValve ps = this;
                string[] checkedList =
                {
                    "FacetoFace"
                };
                UtilityFunctions.CheckParameterForZeroValues(ps, checkedList);
                // Both port calls write uniQuaDistValvCen and depth, so port 2 overwrites port 1,
                // and the next line replaces the offset with parOffsetFrmValCen anyway.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out port1Diameter, out port1FlangeThickness, out port1FlangeDiameter, out uniQuaDistValvCen, out depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out port2Diameter, out port2FlangeThickness, out port2FlangeDiameter, out uniQuaDistValvCen, out depth, true);
                uniQuaDistValvCen = parOffsetFrmValCen;
                // The parFacetoCenter field itself is overwritten here. With parFacetoFace 0.3 and
                // parFacetoCenter 0 it becomes 0.15, putting port 1 at x = -0.15 and port 2 at x =
                // 0.15; a given parFacetoCenter of 0.1 would put port 2 at x = 0.2.
                if (UtilityFunctions.CompareDoubleEqualTo(parFacetoCenter, 0))
                {
                    parFacetoCenter = parFacetoFace / 2;
                }
                distFrValveCenLine = parFacetoCenter;
                insulationShopLength = parFacetoFace - parFacetoCenter;
                // With no port 1 flange diameter given, the insulation and the disc tips are
                // sized from 1.1 times the port diameter.
                if (UtilityFunctions.CompareDoubleEqualTo(port1FlangeDiameter, 0))
                {
                    port1FlangeDiameter = 1.1 * port1Diameter;
                }
                // d4 is the top block width along X; with face-to-center 0.15 and face-to-face 0.3
                // it is 0.24.
                d4 = 1.6 * Math.Min(distFrValveCenLine, parFacetoFace);
                handlerHeight = port1Diameter;
                origin = new Position(-distFrValveCenLine, 0, 0);
                end = new Position(insulationShopLength, 0, 0);
                m_Physical.Outputs["ValveBody"] = Graphics3D.CreateCylinder(origin, end, handlerHeight, true);
                // Insulation is sized from the largest of the four port and flange diameters.
                insulationDiameter = Math.Max(Math.Max(port1Diameter, port1FlangeDiameter), Math.Max(port2FlangeDiameter, port2Diameter)) + 2 * parInsulationThickness;
                m_Insulation.Outputs["InsulCylinder"] = Graphics3D.CreateCylinder(origin, end, insulationDiameter, true);
                height = .4 * handlerHeight;
                // Half the body chord at Z = ±height/2, so the top block starts where its edges
                // meet the body surface: with handlerHeight 0.2, height is 0.08 and distFrmBottom
                // is 0.5 * sqrt(0.04 - 0.0064) ≈ 0.0917.
                distFrmBottom = .5 * Math.Sqrt(Math.Pow(handlerHeight, 2) - Math.Pow(height, 2));
                // padThickness is the mounting pad thickness, one fifth of the stem length above the
                // body's half diameter, so the top block stops below the pad.
                padThickness = .2 * (parOffsetFrmValCen - .5 * handlerHeight);
                origin.Set(-d4 / 2, distFrmBottom, -height / 2);
                end.Set(d4 / 2, parOffsetFrmValCen - padThickness, height / 2);
                m_Physical.Outputs["Box 1"] = Graphics3D.CreateBox(origin, end);
                blockThickness = d4 + 2 * parInsulationThickness;
                // The insulated block is capped at parFacetoFace along X.
                if(UtilityFunctions.CompareDoubleGreaterThan(blockThickness, parFacetoFace))
                {
                    blockThickness = parFacetoFace;
                }
                origin.Set(-blockThickness / 2, distFrmBottom, -height / 2 - parInsulationThickness);
                end.Set(blockThickness / 2, parOffsetFrmValCen - padThickness, height / 2 + parInsulationThickness);
                m_Insulation.Outputs["InsBox 1"] = Graphics3D.CreateBox(origin, end);
                curveCenterHeight = .3 * handlerHeight;
                // Same chord rule as the top block, using a slab 0.3 of the body diameter deep in
                // Z.
                curveCenterDistance = .5 * Math.Sqrt(Math.Pow(handlerHeight, 2) - Math.Pow(curveCenterHeight, 2));
                box2Length = 1.4 * Math.Min(distFrValveCenLine, parFacetoFace);
                origin.Set(-box2Length / 2, -curveCenterDistance, -curveCenterHeight / 2);
                // The bottom block runs from the body surface down to -parValCenLineToBot.
                end.Set(box2Length / 2, -parValCenLineToBot, curveCenterHeight / 2);
                m_Physical.Outputs["Box 2"] = Graphics3D.CreateBox(origin, end);
                insBox2Length = box2Length + 2 * parInsulationThickness;
                if(UtilityFunctions.CompareDoubleGreaterThan(insBox2Length, parFacetoFace))
                {
                    insBox2Length = parFacetoFace;
                }
                origin.Set(-insBox2Length / 2, -curveCenterDistance, -curveCenterHeight / 2 - parInsulationThickness);
                end.Set(insBox2Length / 2, -parValCenLineToBot - parInsulationThickness,curveCenterHeight / 2 + parInsulationThickness);
                m_Insulation.Outputs["InsBox 2"] = Graphics3D.CreateBox(origin, end);
                // Pad diameter precedence: a positive parPlateDiameter wins, then a nonzero
                // parMountingPadWidth, else 1.1 * max(d4, height), e.g. 1.1 * 0.24 = 0.264.
                double padDiameter = ((UtilityFunctions.CompareDoubleEqualTo(parMountingPadWidth, 0))? 1.1 * Math.Max(d4, height): parMountingPadWidth);
                if(!(UtilityFunctions.CompareDoubleLessThanOrEqualTo(parPlateDiameter, 0)))
                {
                    padDiameter = parPlateDiameter;
                }
                // The pad fills the gap left above the top block, from parOffsetFrmValCen -
                // padThickness up to parOffsetFrmValCen.
                origin.Set(0, parOffsetFrmValCen - padThickness, 0);
                end.Set(0, parOffsetFrmValCen, 0);
                m_Physical.Outputs["Mounting Pad"] = Graphics3D.CreateCylinder(origin, end, padDiameter, true);
                m_Insulation.Outputs["InsMounting Pad"] = Graphics3D.CreateCylinder(origin, end, (padDiameter + 2 * parInsulationThickness), true);
                // The disc tip profile uses a chord of half-width 0.05 * port1FlangeDiameter
                // on a circle of radius port1Diameter / 2; if that half-width exceeds the radius
                // the square root is NaN.
                double curveCLDistance = Math.Sqrt(Math.Pow(.5 * port1Diameter, 2)- Math.Pow(.05 * port1FlangeDiameter,2));
                // Half the angle the chord spans at the body center; with port diameter 0.2 and
                // flange 0.22, curveCLDistance ≈ 0.0994 and wayAngle ≈ 0.110 rad.
                double wayAngle = Math.Atan((.05 *port1FlangeDiameter/ curveCLDistance));
                // The arc closing the tip spans from the chord out to half the flange
                // diameter.
                double curveRadiusActual = .5 * port1FlangeDiameter - curveCLDistance;
                // Minor-to-major ratio of the closing arc; in the example above curveRadiusActual
                // ≈ 0.0106 and axisRatio ≈ 1.04.
                double axisRatio = .05 * port1FlangeDiameter / curveRadiusActual;
                angleAtTips = Math.PI/4;
                // Y takes the sine and Z the cosine, so tip angles are measured from +Z toward +Y;
                // the chord ends sit on the body circle at 45° ± wayAngle.
                origin.Set(.05 * parFacetoFace, port1Diameter * Math.Sin(angleAtTips - wayAngle) / 2, port1Diameter * Math.Cos(angleAtTips - wayAngle)/ 2);
                end.Set(.05 * parFacetoFace, port1Diameter * Math.Sin(angleAtTips + wayAngle)/ 2, port1Diameter * Math.Cos(angleAtTips + wayAngle)/ 2);
                ICurve curve1 = Graphics3D.CreateLine(origin, end);
                Collection<ICurve> curveLists = new Collection<ICurve>();
                curveLists.Add(curve1);
                // The arc is centered on the chord midpoint, which lies at curveCLDistance because
                // (D/2)·cos(wayAngle) equals it. Its minor half-axis equals the chord half-width,
                // so the half-turn sweep starts and ends on the chord's endpoints.
                EllipticalArc3d curve2 = Graphics3D.CreateEllipticalArc(new Position(.05 * parFacetoFace, curveCLDistance * Math.Sin(angleAtTips), curveCLDistance * Math.Cos(angleAtTips)),new Vector(1, 0, 0), new Vector(0, curveRadiusActual * Math.Sin(angleAtTips), curveRadiusActual * Math.Cos(angleAtTips)), axisRatio, - Math.PI / 2, Math.PI);
                curveLists.Add(curve2);
                ComplexString3d curveContainer=Graphics3D.CreateComplexString(curveLists);
                // The profile lies in the plane x = 0.05 * parFacetoFace and is projected 0.1 *
                // parFacetoFace toward -X, so the tip spans the valve center symmetrically.
                m_Physical.Outputs["Curve Body"] = Graphics3D.CreateProjection(curveContainer,new Vector(-1, 0, 0),(0.1 * parFacetoFace),true);
                // perform a transformation
                Matrix4X4 transformationMatrix = new Matrix4X4();
                double projectionDistance = .1 * parFacetoFace;
                // Rotations of 90°, 180° and 270° about X copy the 45° tip to the other three
                // quadrants.
                for (int vertices = 1; vertices <= 3; vertices++)
                {
                    // Reset so each pass starts from identity and applies only its own angle.
                    transformationMatrix.SetIdentity();
                    transformationMatrix.Rotate((vertices * Math.PI / 2), new Vector(1, 0, 0));
                    // A fresh projection is made each pass because Transform moves it, which
                    // leaves "Curve Body" at 45°.
                    Projection3d projection3D = Graphics3D.CreateProjection(curveContainer,new Vector(-1, 0, 0),projectionDistance,true);
                    projection3D.Transform(transformationMatrix);
                    m_Physical.Outputs["Curve Body_" + vertices]=projection3D;
                }
                // Create Nozzle 1
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-distFrValveCenLine, 0, 0), new Vector(-1, 0, 0), true, true);
                // Create Nozzle 2
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(insulationShopLength, 0, 0), new Vector(1, 0, 0), true, true);
                // The operator sits at the valve center, its direction swung in the XZ plane by
                // parHandwheelAngle (0 points along +X) with Y as the vertical axis.
                Valnovex.SP3D.Common.Middle.Position opPosition = new Valnovex.SP3D.Common.Middle.Position(0.0, 0.0, 0.0);
                Valnovex.SP3D.Common.Middle.Vector opOrient = new Valnovex.SP3D.Common.Middle.Vector(Math.Cos(parHandwheelAngle), 0.0, Math.Sin(parHandwheelAngle));
                Valnovex.SP3D.Common.Middle.Vector vertAxis = new Valnovex.SP3D.Common.Middle.Vector(0.0, 1.0, 0.0);
                ComponentOcc symbolOccurrence = UtilityFunctions.CreateOperator(ps, connection, pipeComponent, opPosition, opOrient, vertAxis);
                // With no operator returned, no ValveOperator output is written and none of the
                // properties are pushed.
                if (!(symbolOccurrence == null))
                {

                    // Each value is written only when the occurrence exposes the matching
                    // interface.
                    if (symbolOccurrence.SupportsInterface("IJUAOffsetFrmValCen"))
                        symbolOccurrence.SetPropertyValue(uniQuaDistValvCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    if (symbolOccurrence.SupportsInterface("IJUAValCenLineToBot"))
                        symbolOccurrence.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");
                    if (symbolOccurrence.SupportsInterface("IJUAPlateDiameter"))
                        symbolOccurrence.SetPropertyValue(padDiameter, "IJUAPlateDiameter", "PlateDiameter");
                    if (symbolOccurrence.SupportsInterface("IJUATrenchDepth"))
                        symbolOccurrence.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");
                    // Width is pushed only when it exceeds 0.0001.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001))
                    {
                        if (symbolOccurrence.SupportsInterface("IJUAWidth"))
                            symbolOccurrence.SetPropertyValue(parWidth, "IJUAWidth", "Width");
                    }
                    m_Physical.Outputs["ValveOperator"] = symbolOccurrence;
                }

            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace intact.
                throw;
            }

        }
    }
}
