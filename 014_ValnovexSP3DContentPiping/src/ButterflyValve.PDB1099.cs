/*
 * Builds the PDB1099 butterfly valve symbol, with the pipe run along X and the stem and operator
 * along Y. Nozzle 1 sits at negative X and nozzle 2 at positive X. Port data and part parameters
 * give the body, box, stem, mounting pad and plate-cut shapes, which go to the physical or
 * insulation outputs. Two Position objects are reused for every shape and reset with Set before
 * each one. The L set in the box section also places the mounting pad, so that section must run
 * first.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// ButterflyValve.
    /// </summary>
    public partial class ButterflyValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Run PDB1099 symbol logic.
        /// </summary>
        private void RunPDB1099(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // These start at zero and are filled by reference from the port data; a flange
            // diameter still at zero after the call selects the fallback valve diameter below.
            double nozzle1CptOffset = 0, nozzle1OD = 0, nozzle1FlangeThick = 0, nozzle1FlangeDia = 0, nozzle1Depth = 0;
            double nozzle2CptOffset = 0, nozzle2OD = 0, nozzle2FlangeThick = 0, nozzle2FlangeDia = 0, nozzle2Depth = 0;
            double valveDiameter, dInsuDia, XAxisOfPost, YAxisOfPost, valveOperatorAngle, valveCenLine;
            double bodyAngle, plateAngle, tan, curveBodyOrigin, projLength;
            double offset;
            double tOutsideDia, dimA, dimB, L, a;

            try
            {
                // Check Missing Values
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "Face2toCenter", "C");
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref nozzle1OD, ref nozzle1FlangeThick, ref nozzle1FlangeDia, ref nozzle1CptOffset, ref nozzle1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref nozzle2OD, ref nozzle2FlangeThick, ref nozzle2FlangeDia, ref nozzle2CptOffset, ref nozzle2Depth, true);

                // Dimensional logic
                offset = parB - parC;
                // Example: with no flange and a nozzle 1 OD of 0.2, valveDiameter becomes 1.1 *
                // 0.2 = 0.22.
                if (!UtilityFunctions.CompareDoubleEqualTo(nozzle1FlangeDia, 0))
                    valveDiameter = nozzle1FlangeDia;
                else
                    valveDiameter = 1.1 * nozzle1OD;
                // The two values are the distances from the valve centre to each face. Example:
                // FacetoFace 0.15 and Face2toCenter 0.07 give 0.08 and 0.07, so dInsuDia = 1.6 *
                // 0.07 = 0.112.
                XAxisOfPost = parFacetoFace - parFace2toCenter; //nozzle 1
                YAxisOfPost = parFace2toCenter;  //nozzle 2
                dInsuDia = 1.6 * Math.Min(XAxisOfPost, YAxisOfPost);
                tOutsideDia = nozzle1OD;
                Position origin1 = new Position(-XAxisOfPost, 0, 0);
                Position origin2 = new Position(YAxisOfPost, 0, 0);

                // Body of the Valve
                m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(origin1, origin2, tOutsideDia, true));
                // The insulation cylinder takes the largest end diameter plus the insulation
                // thickness on both sides.
                double outsideDiameterMax = Math.Max(Math.Max(valveDiameter, nozzle1OD), Math.Max(nozzle2FlangeDia, nozzle2OD)) + (2 * parInsulationThickness);
                m_Insulation.Outputs.Add("InsulCylinder", Graphics3D.CreateCylinder(origin1, origin2, outsideDiameterMax, true));

                // Boxes around valve
                offset = parB - parC;
                dimA = 0.100 * tOutsideDia;
                plateAngle = Math.PI * 20 / 180;
                // This is the distance from the pipe axis to a chord lying 0.05 * valveDiameter
                // off the axis on a circle of half the nozzle 1 OD. It is real only while that
                // offset is no more than half the OD.
                tan = Math.Sqrt(Math.Pow(0.5 * nozzle1OD, 2) - Math.Pow(0.05 * valveDiameter, 2));
                // This is the half-angle, seen from the axis, between the chord's midpoint and its
                // end.
                curveBodyOrigin = Math.Atan((0.05 * valveDiameter) / tan);
                // dimA is the box thickness along Z. It is the chord of the nozzle 1 circle that
                // spans the 20-degree plate angle less the chord half-angle.
                dimA = nozzle1OD * Math.Sin(plateAngle - curveBodyOrigin);
                // This is where a slab of thickness dimA meets the pipe wall, so the box starts on
                // the body surface.
                dimB = 0.5 * Math.Sqrt(Math.Pow(tOutsideDia, 2) - Math.Pow(dimA, 2));
                // L is 20% of the stem length above the pipe wall. The box runs from the wall to
                // offset - L, and the mounting pad runs from there to offset.
                L = (0.20 * (offset - (0.5 * tOutsideDia)));
                origin1.Set((-dInsuDia / 2), dimB, (-dimA / 2));
                origin2.Set((dInsuDia / 2), (offset - L), (dimA / 2));
                m_Physical.Outputs.Add("Box 1", Graphics3D.CreateBox(origin1, origin2));

                // The insulated box width is capped at the face-to-face length, so it never
                // overhangs the ends.
                double vertBoxDimX = Math.Min(dInsuDia + (2 * parInsulationThickness), parFacetoFace);
                L = (0.20 * (offset - (0.5 * tOutsideDia)));
                origin1.Set((-vertBoxDimX / 2), dimB, (-dimA / 2) - parInsulationThickness);
                origin2.Set((vertBoxDimX / 2), (offset - L), (dimA / 2) + parInsulationThickness);
                m_Insulation.Outputs.Add("InsBox 1", Graphics3D.CreateBox(origin1, origin2));

                // Valve Stem
                a = parA - parB;
                // The stem uses 80% of the smaller of dInsuDia and 30% of the body OD.
                double stemDiameter = 0.8 * Math.Min(dInsuDia, (0.3 * tOutsideDia));
                // dimB is recomputed for the stem width, so the lower stem starts where it meets
                // the pipe wall.
                dimB = 0.5 * Math.Sqrt(Math.Pow(nozzle1OD, 2) - Math.Pow(stemDiameter, 2));
                origin1.Set(0, -dimB, 0);
                origin2.Set(0, -a, 0);
                m_Physical.Outputs.Add("Bottom Cylinder", Graphics3D.CreateCylinder(origin1, origin2, stemDiameter, true));

                origin1.Set(0, -dimB, 0);
                // The insulation extends past the stem end by the insulation thickness.
                origin2.Set(0, -a - parInsulationThickness, 0);
                outsideDiameterMax = Math.Min(stemDiameter + (2 * parInsulationThickness), parFacetoFace);
                m_Insulation.Outputs.Add("InsBottom Cylinder", Graphics3D.CreateCylinder(origin1, origin2, outsideDiameterMax, true));

                // Mounting surface of valve
                double MP_Dim = 1.5 * dimA;
                double MP_a = 1.2 * dInsuDia;
                valveOperatorAngle = 0;
                origin1.Set((-MP_a / 2), (offset - L), (-MP_Dim / 2));
                origin2.Set((MP_a / 2), offset, (MP_Dim / 2));
                m_Physical.Outputs.Add("Mounting Pad", Graphics3D.CreateBox(origin1, origin2));

                origin1.Set((-MP_a / 2) - parInsulationThickness, (offset - L), (-MP_Dim / 2) - parInsulationThickness);
                origin2.Set((MP_a / 2) + parInsulationThickness, offset, (MP_Dim / 2) + parInsulationThickness);
                m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateBox(origin1, origin2));

                // Top cylinder on valve stem;
                valveCenLine = 0.2 * Math.Min(MP_a, MP_Dim);
                origin1.Set(0, offset, 0);
                origin2.Set(0, parB, 0);
                m_Physical.Outputs.Add("TopCylinder", Graphics3D.CreateCylinder(origin1, origin2, valveCenLine, true));

                // Plate cut dims
                double partialChord = (0.5 * valveDiameter) - tan;
                double axisRatio = (0.05 * valveDiameter) / partialChord;
                bodyAngle = Math.PI / 2 - plateAngle;

                // Curve Body
                projLength = Math.Min(XAxisOfPost, YAxisOfPost);
                // These are the chord end points on the nozzle 1 circle, at bodyAngle plus and
                // minus the chord half-angle, in the plane x = projLength / 2.
                origin1.Set(projLength / 2, nozzle1OD * Math.Sin(bodyAngle - curveBodyOrigin) / 2, nozzle1OD * Math.Cos(bodyAngle - curveBodyOrigin) / 2);
                origin2.Set(projLength / 2, nozzle1OD * Math.Sin(bodyAngle + curveBodyOrigin) / 2, nozzle1OD * Math.Cos(bodyAngle + curveBodyOrigin) / 2);

                Collection<ICurve> bodyCurves = new Collection<ICurve>();
                bodyCurves.Add(Graphics3D.CreateLine(origin1, origin2));
                // The arc is centred on the flat cut, with its major axis along that cut and its
                // minor axis along X. axisRatio is passed as the minor-to-major ratio, so a
                // shorter partialChord makes the arc flatter across X.
                EllipticalArc3d bodyArc = Graphics3D.CreateEllipticalArc(new Position(projLength / 2, tan * Math.Sin(bodyAngle), tan * Math.Cos(bodyAngle)), new Vector(1.0, 0.0, 0.0), new Vector(0.0, partialChord * Math.Sin(bodyAngle), partialChord * Math.Cos(bodyAngle)), axisRatio, -Math.PI / 2, Math.PI);
                bodyCurves.Add(bodyArc);
                ComplexString3d originLines = Graphics3D.CreateComplexString(bodyCurves);
                // Projecting along -X by projLength sweeps the profile from +projLength/2 to
                // -projLength/2, centred on the valve.
                m_Physical.Outputs.Add("Curve Body", Graphics3D.CreateProjection(originLines, new Vector(-1, 0, 0), projLength, true));

                Matrix4X4 bodyRotate = new Matrix4X4();
                // Rotating copies by 90, 180 and 270 degrees about X repeats the first cut on all
                // four quadrants.
                for (int i = 1; i <= 3; i++)
                {
                    bodyRotate.SetIdentity();
                    bodyRotate.Rotate((i * Math.PI / 2), new Vector(1.0, 0.0, 0.0));
                    Projection3d curveBody = Graphics3D.CreateProjection(originLines, new Vector(-1, 0, 0), projLength, true);
                    curveBody.Transform(bodyRotate);
                    m_Physical.Outputs.Add("Curve Body_" + i, curveBody);
                }
                // The second set is offset by 90 degrees less twice the plate angle. With 20
                // degrees this gives 50, so its copies sit at 50, 140, 230 and 320 degrees.
                curveBodyOrigin = Math.PI / 2 - (2 * plateAngle);
                for (int i = 0; i <= 3; i++)
                {
                    bodyRotate.SetIdentity();
                    bodyRotate.Rotate((curveBodyOrigin + i * Math.PI / 2), new Vector(1.0, 0.0, 0.0));
                    Projection3d curveBody = Graphics3D.CreateProjection(originLines, new Vector(-1, 0, 0), projLength, true);
                    curveBody.Transform(bodyRotate);
                    m_Physical.Outputs.Add("Curve Body_" + (i + 4), curveBody);
                }


                //Nozzle 1
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-XAxisOfPost, 0, 0), new Vector(-1, 0, 0), true, true));

                //Nozzle 2
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(YAxisOfPost, 0, 0), new Vector(1, 0, 0), true, true));

                // The operator is placed at the valve centre. Its first direction lies in the XZ
                // plane at the handwheel angle, and its second runs up the stem along Y.
                BusinessObject valveOperatorObject = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                if (valveOperatorObject != null)
                {
                    // Each value is written only when the operator supports the matching
                    // interface, so operators without those attributes are still accepted.
                    if (valveOperatorObject.SupportsInterface("IJUAOffsetFrmValCen"))
                        valveOperatorObject.SetPropertyValue(offset, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    if (valveOperatorObject.SupportsInterface("IJUAValCenLineToBot"))
                        valveOperatorObject.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");
                    if (valveOperatorObject.SupportsInterface("IJUAPlateDiameter"))
                        valveOperatorObject.SetPropertyValue(valveOperatorAngle, "IJUAPlateDiameter", "PlateDiameter");
                    if (valveOperatorObject.SupportsInterface("IJUATrenchDepth"))
                        valveOperatorObject.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");
                    // Width is passed only when it is above 0.0001, so a zero or near-zero width
                    // leaves the operator's own value.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001) && valveOperatorObject.SupportsInterface("IJUAWidth"))
                        valveOperatorObject.SetPropertyValue(parWidth, "IJUAWidth", "Width");

                    m_Physical.Outputs.Add("ValveOperator", valveOperatorObject);
                }
            }

            catch (Exception e)
            {
                // Any failure in the geometry or operator creation is raised again to the caller.
                throw e;
            }
        }

    }
}
