/*
 * Builds the 3D shapes for two butterfly valve variants (PDB1106 and PDB1107) from the part's size
 * parameters and the data of its two piping ports. Each routine reads both ports, then copies the
 * par* fields into locals, then adds solids to m_Physical and matching insulation solids to
 * m_Insulation. The shared frame puts the pipe axis on x with the valve centre at the origin.
 * Positive y runs toward the operator mounting pad and negative y toward the bottom. Both routines
 * then add a nozzle at each end and, when one is produced, a valve operator whose properties come
 * from the same locals. The variants differ only in the side ribs: PDB1106 uses chamfered profiles
 * mirrored to both sides of z = 0, while PDB1107 uses plain boxes and does not set BaseDiameter on
 * the operator.
 */
using System;
using System.Collections.ObjectModel;

using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;


namespace Valnovex.SP3D.Content.Piping
{
  public partial class ButterflyValve : CustomSymbolDefinition
    {
        #region PDB-SPs
        /// <summary>
        /// Draws the PDB1106 variant: the body cylinder, an upper and a lower box, a mounting pad,
        /// and four chamfered ribs (two above and two below the axis, each mirrored across z = 0),
        /// each with an insulation twin. The method ends with the two nozzles and the operator.
        /// </summary>
        private void RunPDB1106(PipeComponent pipeComponent, SP3DConnection connection)
        {

            // Of the values read back, this routine uses only each port's pipe and flange
            // diameters; the rest are received because GetPipingPortData fills them all.
            double pipeDiameter1, flangeThickness1, pipeDiameter2, flangeThickness2, cptOffset1, cptOffset2, flangeDiameter1, flangeDiameter2, depth1, depth2;

            try
            {
                //Get the data from the database
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoFace" });
                // Port 1's pipe diameter feeds the body and insulation sizes below. The final true
                // argument is passed the same way for both ports.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter1, out flangeThickness1, out flangeDiameter1, out cptOffset1, out depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);

                #region "Local_Variable_Initialization"
                // Every size below comes from these locals, so a new par* value must be copied
                // here before the geometry can use it.
                double facetoFace = parFacetoFace;
                double insulationThickness = parInsulationThickness;
                double handwheelAngle = parHandwheelAngle;
                double valCenLineToBot = parValCenLineToBot;
                double offsetFrmValCen = parOffsetFrmValCen;
                double width = parWidth;
                double mountingPadWidth = parMountingPadWidth;
                double plateDiameter = parPlateDiameter;
                double trenchDepth = parTrenchDepth;

                // Both values are half the face-to-face length; with FacetoFace = 0.3 the body and
                // the nozzles sit at x = -0.15 and +0.15.
                double face2Face = facetoFace / 2;
                double facetoFaceLocal = facetoFace / 2;
                double offsetFromHubValve = offsetFrmValCen;
                double minFacetoFace = facetoFace;
                // The rib thickness along the pipe axis is 20% of face-to-face, so FacetoFace =
                // 0.3 gives ribs 0.06 thick.
                double widthValveLawn = 0.2 * minFacetoFace;
                double valCenLine = valCenLineToBot;
                // All body proportions scale from port 1's pipe diameter, so both ports are
                // assumed to share the bore.
                double dCH = pipeDiameter1;

                #endregion

                //Create ValveBody
                Position position1 = new Position(-face2Face, 0, 0);
                Position position2 = new Position(facetoFaceLocal, 0, 0);
                // position1 and position2 are reused and overwritten by Set for every later shape,
                // so each shape must be added before its points are changed.
                m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(position1, position2, dCH, true));

                //Create Insulation cylinder
                double insulationDiameter = Math.Max(Math.Max(flangeDiameter1, pipeDiameter1), Math.Max(flangeDiameter2, pipeDiameter2)) + 2 * insulationThickness;
                // The insulation covers the largest of the four pipe and flange diameters; for
                // example, flanges of 0.34, pipes of 0.2 and an insulation thickness of 0.05 give
                // 0.34 + 0.1 = 0.44.
                m_Insulation.Outputs.Add("InsulCylinder", Graphics3D.CreateCylinder(position1, position2, insulationDiameter, true));

                //Create Box 1
                double Br = 0.4 * dCH;
                // Bym is the height at which the planes z = ±Br/2 meet the body cylinder
                // (0.5·√(dCH² − Br²)), so the box starts on the body surface. For dCH = 0.2: Br =
                // 0.08 and Bym ≈ 0.0917.
                double Bym = 0.5 * Math.Sqrt(Math.Pow(dCH, 2) - Math.Pow(Br, 2));
                // The box stops Byp short of OffsetFrmValCen, leaving that gap for the mounting
                // pad. With OffsetFrmValCen = 0.5 and dCH = 0.2, Byp = 0.2·(0.5 − 0.1) = 0.08, so
                // the box top is at y = 0.42.
                double Byp = 0.2 * (offsetFrmValCen - 0.5 * dCH);
                position1.Set(-minFacetoFace / 2, Bym, -Br / 2);
                position2.Set(minFacetoFace / 2, offsetFrmValCen - Byp, Br / 2);
                m_Physical.Outputs.Add("Box 1", Graphics3D.CreateBox(position1, position2));

                //InsBox 1
                double Bxis = Math.Min((minFacetoFace + 2 * insulationThickness), facetoFace);
                // Bxis is the smaller of FacetoFace + 2t and FacetoFace, so for any non-negative
                // thickness it equals FacetoFace; the insulation box grows only in z, and its y
                // range is the same as Box 1's.
                position1.Set(-Bxis / 2, Bym, -Br / 2 - insulationThickness);
                position2.Set(Bxis / 2, offsetFrmValCen - Byp, Br / 2 + insulationThickness);
                m_Insulation.Outputs.Add("InsBox 1", Graphics3D.CreateBox(position1, position2));

                //Create Box 2
                double Bzm = 0.3 * dCH;
                // This uses the same chord rule as Bym, applied to the narrower lower box: for dCH
                // = 0.2, Bzm = 0.06 and Bzp = 0.5·√(0.04 − 0.0036) ≈ 0.0954.
                double Bzp = 0.5 * Math.Sqrt(Math.Pow(dCH, 2) - Math.Pow(Bzm, 2));
                // For a positive face-to-face, min(F/2, F) is F/2, so Bx2p = 0.7·F; for F = 0.3 it
                // is 0.21, narrower than the body.
                double Bx2p = 1.4 * Math.Min(facetoFaceLocal, facetoFace);
                position1.Set(-Bx2p / 2, -Bzp, -Bzm / 2);
                // The lower box reaches down to −ValCenLineToBot, so that parameter sets the
                // valve's bottom.
                position2.Set(Bx2p / 2, -valCenLine, Bzm / 2);
                m_Physical.Outputs.Add("Box 2", Graphics3D.CreateBox(position1, position2));

                //InsBox 2
                double Bx2p1 = Math.Min(Bx2p + 2 * insulationThickness, facetoFace);
                // Bx2p1 is capped at the face-to-face length: F = 0.3 and t = 0.05 give min(0.21 +
                // 0.1, 0.3) = 0.3.
                position1.Set(-Bx2p1 / 2, -Bzp, -Bzm / 2 - insulationThickness);
                position2.Set(Bx2p1 / 2, -valCenLine - insulationThickness, Bzm / 2 + insulationThickness);
                m_Insulation.Outputs.Add("InsBox 2", Graphics3D.CreateBox(position1, position2));

                //Create Mounting Pad
                double mountDimensions = 0;
                // A zero MountingPadWidth falls back to 1.1 × the larger of face-to-face and Br; F
                // = 0.3 and Br = 0.08 give 0.33.
                if (UtilityFunctions.CompareDoubleEqualTo(mountingPadWidth, 0))
                    mountDimensions = (1.1 * Math.Max(minFacetoFace, Br));
                else
                    mountDimensions = mountingPadWidth;
                // A positive PlateDiameter overrides both choices above, and this final value is
                // also passed to the operator as PlateDiameter.
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(plateDiameter, 0))
                    mountDimensions = plateDiameter;
                // The pad is a vertical disc filling the Byp gap above Box 1; in the example above
                // it spans y = 0.42 to 0.5.
                position1.Set(0, offsetFrmValCen - Byp, 0);
                position2.Set(0, offsetFrmValCen, 0);
                m_Physical.Outputs.Add("Mounting Pad", Graphics3D.CreateCylinder(position1, position2, mountDimensions, true));
                m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateCylinder(position1, position2, mountDimensions + 2 * insulationThickness, true));

                // This single list is cleared and refilled for each rib profile, so every profile
                // needs its own Clear before its points are added.
                Collection<Position> outPositions = new Collection<Position>();

                //Create Curve Body 1
                double Vy = 0.4 * dCH;
                // Cyp puts the rib top 20% above Box 1's base (1.2 × 0.0917 ≈ 0.11 for dCH = 0.2),
                // and Vy is the rib's outer z edge.
                double Cyp = 1.2 * Bym;
                // Cym is where the plane z = Vy meets the body surface: √(0.1² − 0.08²) = 0.06 for
                // dCH = 0.2. Vy = 0.4·dCH is inside the radius 0.5·dCH, so the root stays real.
                double Cym = Math.Sqrt(Math.Pow(dCH / 2, 2) - Math.Pow(Vy, 2));
                // The chamfer size is 20% of the smaller rib extent: 0.2·min(0.08 − 0.04, 0.11 −
                // 0.06) = 0.008 in the example.
                double sizeOfRectangluarWindow = 0.2 * Math.Min((Vy - 0.5 * Br), (Cyp - Cym));

                outPositions.Clear();
                // The profile lies in the plane x = +widthValveLawn/2. Its corners in (y, z) run a
                // (0.06, 0.04), b (0.11, 0.04), c (0.11, 0.072), d (0.102, 0.08), e (0.06, 0.08);
                // the c–d edge cuts the outer corner.
                outPositions.Add(new Position(widthValveLawn / 2, Cym, Br / 2));                                 //Point a
                outPositions.Add(new Position(widthValveLawn / 2, Cyp, Br / 2));                                 //Point b          
                outPositions.Add(new Position(widthValveLawn / 2, Cyp, (Vy - sizeOfRectangluarWindow)));         //Point c
                outPositions.Add(new Position(widthValveLawn / 2, (Cyp - sizeOfRectangluarWindow), Vy));         //Point d
                outPositions.Add(new Position(widthValveLawn / 2, Cym, Vy));                                     //Point e

                // The extra point lies one chamfer size in from both c and d, the same distance
                // from each, and is handed to GetOutline along with the corners.
                ComplexString3d outLine = GetOutline(outPositions, new Position(widthValveLawn / 2, Cyp - sizeOfRectangluarWindow, Vy - sizeOfRectangluarWindow));
                // The profile is projected along −x by the rib width, so it sweeps from x = +w/2
                // to −w/2 and is centred on the valve.
                m_Physical.Outputs.Add("Curve Body 1", Graphics3D.CreateProjection(outLine, new Vector(-1, 0, 0), widthValveLawn, true));

                // A second projection is built rather than reusing the one just added, because it
                // is transformed next.
                Projection3d projection3d = Graphics3D.CreateProjection(outLine, new Vector(-1, 0, 0), widthValveLawn, true);
                Matrix4X4 matrix4X4 = new Matrix4X4();
                matrix4X4.SetIdentity();
                // Entry 10 is the third diagonal element of the 4×4 matrix, so −1 there mirrors
                // the rib through z = 0, placing Curve Body 2 on the negative z side.
                matrix4X4.SetIndexValue(10, -1);
                projection3d.Transform(matrix4X4);
                m_Physical.Outputs.Add("Curve Body 2", projection3d);

                //Create Curve Body 1 Ins 
                double VyIns = Math.Min(widthValveLawn + 2 * insulationThickness, facetoFace);
                // The insulated rib width is capped at face-to-face: F = 0.3 and t = 0.05 give
                // min(0.06 + 0.1, 0.3) = 0.16.
                outPositions.Clear();
                outPositions.Add(new Position(VyIns / 2, Cym, Br / 2));                                              //Point a
                // Points b and c move up by the insulation thickness, and d and e move outward in
                // z, while a stays at the body surface; the extra point passed to GetOutline is
                // not changed.
                outPositions.Add(new Position(VyIns / 2, Cyp + insulationThickness, Br / 2));                                    //Point b          
                outPositions.Add(new Position(VyIns / 2, Cyp + insulationThickness, (Vy - sizeOfRectangluarWindow)));  //Point c
                outPositions.Add(new Position(VyIns / 2, (Cyp - sizeOfRectangluarWindow), Vy + insulationThickness));  //Point d
                outPositions.Add(new Position(VyIns / 2, Cym, Vy + insulationThickness));                                       //Point e

                outLine = GetOutline(outPositions, new Position(VyIns / 2, Cyp - sizeOfRectangluarWindow, Vy - sizeOfRectangluarWindow));
                m_Insulation.Outputs.Add("InsCurve Body 1", Graphics3D.CreateProjection(outLine, new Vector(-1, 0, 0), VyIns, true));

                projection3d = Graphics3D.CreateProjection(outLine, new Vector(-1, 0, 0), VyIns, true);
                // The matrix is reset before entry 10 is set again, so it holds only the z mirror.
                matrix4X4.SetIdentity();
                matrix4X4.SetIndexValue(10, -1);
                projection3d.Transform(matrix4X4);
                m_Insulation.Outputs.Add("InsCurve Body 2", projection3d);

                //Create Curvebody 3
                double Vy2 = 0.4 * dCH;
                // bmZm uses the same surface-intersection rule as Cym, but the profile sits below
                // the axis; for dCH = 0.2 it is 0.06.
                double bmZm = Math.Sqrt(Math.Pow(dCH / 2, 2) - Math.Pow(Vy2, 2));
                // For dCH = 0.2 and ValCenLineToBot = 0.3: bmZp = 0.2·min(0.08 − 0.03, 0.3 − 0.06)
                // = 0.01.
                double bmZp = 0.2 * Math.Min((Vy2 - 0.5 * Bzm), (valCenLine - bmZm));
                outPositions.Clear();
                // The lower profile has negative y, running from the body surface at −bmZm down to
                // the valve bottom at −valCenLine, with its chamfer on the lower outer corner
                // between c and d.
                outPositions.Add(new Position(widthValveLawn / 2, -bmZm, Bzm / 2));                 //Point a
                outPositions.Add(new Position(widthValveLawn / 2, -bmZm, Vy2));                     //Point b          
                outPositions.Add(new Position(widthValveLawn / 2, -(valCenLine - bmZp), Vy2));      //Point c
                outPositions.Add(new Position(widthValveLawn / 2, -valCenLine, Vy2 - bmZp));        //Point d
                outPositions.Add(new Position(widthValveLawn / 2, -valCenLine, Bzm / 2));           //Point e

                // As in the upper rib, the extra point lies bmZp in from both c and d.
                outLine = GetOutline(outPositions, new Position(widthValveLawn / 2, -valCenLine + bmZp, Vy2 - bmZp));
                m_Physical.Outputs.Add("Curve Body 3", Graphics3D.CreateProjection(outLine, new Vector(-1, 0, 0), widthValveLawn, true));

                projection3d = Graphics3D.CreateProjection(outLine, new Vector(-1, 0, 0), widthValveLawn, true);
                matrix4X4.SetIdentity();
                matrix4X4.SetIndexValue(10, -1);
                projection3d.Transform(matrix4X4);
                // The same z mirror puts Curve Body 4 opposite Curve Body 3.
                m_Physical.Outputs.Add("Curve Body 4", projection3d);

                //Create Curvebody (Bmzminsulated#3):
                outPositions.Clear();
                outPositions.Add(new Position(VyIns / 2, -bmZm, Bzm / 2));                              //Point a
                outPositions.Add(new Position(VyIns / 2, -bmZm, Vy2 + insulationThickness));                 //Point b          
                outPositions.Add(new Position(VyIns / 2, -(valCenLine - bmZp), Vy2 + insulationThickness));  //Point c
                // Here d and e extend below the bottom by the insulation thickness, and b and c
                // extend outward in z.
                outPositions.Add(new Position(VyIns / 2, -valCenLine - insulationThickness, Vy2 - bmZp));    //Point d
                outPositions.Add(new Position(VyIns / 2, -valCenLine - insulationThickness, Bzm / 2));       //Point e

                outLine = GetOutline(outPositions, new Position(VyIns / 2, -valCenLine + bmZp, Vy2 - bmZp));
                m_Insulation.Outputs.Add("InsCurve Body 3", Graphics3D.CreateProjection(outLine, new Vector(-1, 0, 0), VyIns, true));

                projection3d = Graphics3D.CreateProjection(outLine, new Vector(-1, 0, 0), VyIns, true);
                matrix4X4.SetIdentity();
                matrix4X4.SetIndexValue(10, -1);
                projection3d.Transform(matrix4X4);
                m_Insulation.Outputs.Add("InsCurve Body 4", projection3d);

                #region NozzleCreation
                // The nozzles sit on the end faces at ±FacetoFace/2, each direction pointing away
                // from the valve along x; the port numbers 1 and 2 match the port data read at the
                // start.
                PipeNozzle pipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-facetoFaceLocal, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", pipeNozzle1);

                PipeNozzle pipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(facetoFaceLocal, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", pipeNozzle2);
                #endregion

                #region "CreateOperator"

                // The handwheel angle is used in radians and turns the operator's primary axis in
                // the xz plane: 0 points along +x and π/2 along +z. The secondary axis is +y,
                // toward the pad.
                ComponentOcc operator1 = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(handwheelAngle), 0, Math.Sin(handwheelAngle)), new Vector(0, 1, 0));

                // A null result means no operator output is added.
                if (operator1 != null)
                {
                    // Each property is written only when the operator supports its interface, so
                    // an operator lacking an interface keeps its own value for that property.
                    if (operator1.SupportsInterface("IJUAOffsetFrmValCen"))
                        operator1.SetPropertyValue(offsetFromHubValve, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    if (operator1.SupportsInterface("IJUAValCenLineToBot"))
                        operator1.SetPropertyValue(valCenLine, "IJUAValCenLineToBot", "ValCenLineToBot");
                    if (operator1.SupportsInterface("IJUAPlateDiameter"))
                        operator1.SetPropertyValue(mountDimensions, "IJUAPlateDiameter", "PlateDiameter");
                    if (operator1.SupportsInterface("IJUATrenchDepth"))
                        operator1.SetPropertyValue(trenchDepth, "IJUATrenchDepth", "TrenchDepth");
                    // Width is passed only when it exceeds 0.0001, so a zero or tiny width leaves
                    // the operator's own value unchanged.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(width, 0.0001) && operator1.SupportsInterface("IJUAWidth"))
                        operator1.SetPropertyValue(width, "IJUAWidth", "Width");
                    // The base diameter is 82% of OffsetFrmValCen: 0.5 gives 0.41.
                    if (operator1.SupportsInterface("IJUABaseDiameter"))
                        operator1.SetPropertyValue(0.82 * offsetFrmValCen, "IJUABaseDiameter", "BaseDiameter");
                    m_Physical.Outputs.Add("ValveOperator", operator1);
                }
                #endregion
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Draws the PDB1107 variant. It matches PDB1106 through the mounting pad, then adds two
        /// flat boxes above the axis, one on each side of z = 0, in place of the four chamfered
        /// ribs. The nozzles and operator are handled the same way, except that BaseDiameter is not
        /// set.
        /// </summary>
        private void RunPDB1107(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipeDiameter1, flangeThickness1, pipeDiameter2, flangeThickness2, cptOffset1, cptOffset2, flangeDiameter1, flangeDiameter2, depth1, depth2;

            try
            {
                //Get the data from the database
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoFace" });
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter1, out flangeThickness1, out flangeDiameter1, out cptOffset1, out depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);

                #region "Local_Variable_Initialization"
                double facetoFace = parFacetoFace;
                double insulationThickness = parInsulationThickness;
                double handwheelAngle = parHandwheelAngle;
                double valCenLineToBot = parValCenLineToBot;
                double offsetFrmValCen = parOffsetFrmValCen;
                double width = parWidth;
                double mountingPadWidth = parMountingPadWidth;
                double plateDiameter = parPlateDiameter;
                double trenchDepth = parTrenchDepth;

                double face2Face = facetoFace / 2;
                double facetoFaceLocal = facetoFace / 2;
                double offsetFromHubValve = offsetFrmValCen;
                double minFacetoFace = facetoFace;
                double widthValveLawn = 0.2 * minFacetoFace;
                double valCenLine = valCenLineToBot;
                // As in PDB1106, port 1's pipe diameter sets every body proportion below.
                double dCH = pipeDiameter1;

                #endregion

                //Create ValveBody
                Position position1 = new Position(-face2Face, 0, 0);
                Position position2 = new Position(facetoFaceLocal, 0, 0);
                m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(position1, position2, dCH, true));

                //Create Insulation cylinder
                double insulationDiameter = Math.Max(Math.Max(flangeDiameter1, pipeDiameter1), Math.Max(flangeDiameter2, pipeDiameter2)) + 2 * insulationThickness;
                m_Insulation.Outputs.Add("InsulCylinder", Graphics3D.CreateCylinder(position1, position2, insulationDiameter, true));

                //Create Box 1
                double Br = 0.4 * dCH;
                double Bym = 0.5 * Math.Sqrt(Math.Pow(dCH, 2) - Math.Pow(Br, 2));
                double Byp = 0.2 * (offsetFrmValCen - 0.5 * dCH);
                position1.Set(-minFacetoFace / 2, Bym, -Br / 2);
                position2.Set(minFacetoFace / 2, offsetFrmValCen - Byp, Br / 2);
                m_Physical.Outputs.Add("Box 1", Graphics3D.CreateBox(position1, position2));

                //InsBox 1
                double Bxis = Math.Min((minFacetoFace + 2 * insulationThickness), facetoFace);
                position1.Set(-Bxis / 2, Bym, -Br / 2 - insulationThickness);
                position2.Set(Bxis / 2, offsetFrmValCen - Byp, Br / 2 + insulationThickness);
                m_Insulation.Outputs.Add("InsBox 1", Graphics3D.CreateBox(position1, position2));

                //Create Box 2
                double Bzm = 0.3 * dCH;
                double Bzp = 0.5 * Math.Sqrt(Math.Pow(dCH, 2) - Math.Pow(Bzm, 2));
                double Bx2p = 1.4 * Math.Min(facetoFaceLocal, facetoFace);
                position1.Set(-Bx2p / 2, -Bzp, -Bzm / 2);
                position2.Set(Bx2p / 2, -valCenLine, Bzm / 2);
                m_Physical.Outputs.Add("Box 2", Graphics3D.CreateBox(position1, position2));

                //InsBox 2
                double Bx2p1 = Math.Min(Bx2p + 2 * insulationThickness, facetoFace);
                position1.Set(-Bx2p1 / 2, -Bzp, -Bzm / 2 - insulationThickness);
                position2.Set(Bx2p1 / 2, -valCenLine - insulationThickness, Bzm / 2 + insulationThickness);
                m_Insulation.Outputs.Add("InsBox 2", Graphics3D.CreateBox(position1, position2));

                //Create Mounting Pad
                double mountDimensions = 0;
                if (UtilityFunctions.CompareDoubleEqualTo(mountingPadWidth, 0))
                    mountDimensions = (1.1 * Math.Max(minFacetoFace, Br));
                else
                    mountDimensions = mountingPadWidth;
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(plateDiameter, 0))
                    mountDimensions = plateDiameter;
                position1.Set(0, offsetFrmValCen - Byp, 0);
                position2.Set(0, offsetFrmValCen, 0);
                m_Physical.Outputs.Add("Mounting Pad", Graphics3D.CreateCylinder(position1, position2, mountDimensions, true));
                m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateCylinder(position1, position2, mountDimensions + 2 * insulationThickness, true));

                //Create Box 3
                double Bya = 0.4 * dCH;
                double Byb = 1.2 * Bym;
                // Bxd2op is the same surface-intersection height as Cym in PDB1106: 0.06 for dCH =
                // 0.2.
                double Bxd2op = System.Math.Sqrt(System.Math.Pow((dCH / 2), 2) - System.Math.Pow(Bya, 2));
                double Bzd = widthValveLawn;
                // Box 3 covers the same y and z span as PDB1106's upper rib, without the chamfer:
                // y from 0.06 to about 0.11 and z from 0.04 to 0.08 for dCH = 0.2.
                position1.Set(-Bzd / 2, Bxd2op, Br / 2);
                position2.Set(Bzd / 2, Byb, Bya);
                m_Physical.Outputs.Add("Box 3", Graphics3D.CreateBox(position1, position2));

                //Create Insulation Box 3
                double Bzd1 = Math.Min(Bzd + 2 * insulationThickness, facetoFace);
                // The insulation grows upward and outward in z but keeps the inner z face at Br/2
                // and the base on the body surface; its width is capped at face-to-face.
                position1.Set(-Bzd1 / 2, Bxd2op, Br / 2);
                position2.Set(Bzd1 / 2, Byb + insulationThickness, Bya + insulationThickness);
                m_Insulation.Outputs.Add("InsBox 3", Graphics3D.CreateBox(position1, position2));

                // Box 4 is Box 3 with z negated, built directly from negative corners rather than
                // by a mirror transform.
                position1.Set(-Bzd / 2, Bxd2op, -Br / 2);
                position2.Set(Bzd / 2, Byb, -Bya);
                m_Physical.Outputs.Add("Box 4", Graphics3D.CreateBox(position1, position2));

                position1.Set(-Bzd1 / 2, Bxd2op, -Br / 2);
                position2.Set(Bzd1 / 2, Byb + insulationThickness, -Bya - insulationThickness);
                m_Insulation.Outputs.Add("InsBox 4", Graphics3D.CreateBox(position1, position2));

                #region NozzleCreation
                PipeNozzle pipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-facetoFaceLocal, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", pipeNozzle1);

                PipeNozzle pipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(facetoFaceLocal, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", pipeNozzle2);
                #endregion

                #region "CreateOperator"

                ComponentOcc operator1 = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(handwheelAngle), 0, Math.Sin(handwheelAngle)), new Vector(0, 1, 0));

                if (operator1 != null)
                {
                    if (operator1.SupportsInterface("IJUAOffsetFrmValCen"))
                        operator1.SetPropertyValue(offsetFromHubValve, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    if (operator1.SupportsInterface("IJUAValCenLineToBot"))
                        operator1.SetPropertyValue(valCenLine, "IJUAValCenLineToBot", "ValCenLineToBot");
                    if (operator1.SupportsInterface("IJUAPlateDiameter"))
                        operator1.SetPropertyValue(mountDimensions, "IJUAPlateDiameter", "PlateDiameter");
                    if (operator1.SupportsInterface("IJUATrenchDepth"))
                        operator1.SetPropertyValue(trenchDepth, "IJUATrenchDepth", "TrenchDepth");
                    // As in PDB1106, Width is passed only when it exceeds 0.0001.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(width, 0.0001) && operator1.SupportsInterface("IJUAWidth"))
                        operator1.SetPropertyValue(width, "IJUAWidth", "Width");

                    // Unlike PDB1106, no BaseDiameter is written before the operator is added.
                    m_Physical.Outputs.Add("ValveOperator", operator1);
                }
                #endregion

            }

            catch (Exception exc)
            {
                throw exc;
            }
        }
        #endregion
    }
}
