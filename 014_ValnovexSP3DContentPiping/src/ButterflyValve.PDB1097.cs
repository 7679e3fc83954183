/*
 * Builds the PDB1097 butterfly valve symbol around the valve centre at the origin. It makes a
 * cylindrical body along X between the two faces, a stem box rising in +Y to a round mounting pad,
 * and a lower box in -Y. It then adds curved side bodies projected from closed outlines, two
 * nozzles and an operator. Each solid written to m_Physical gets a matching solid in m_Insulation,
 * grown outward by the insulation thickness. Sizes come from the par fields and from port 1's pipe
 * diameter, and the same Position objects and matrix are reset before each new shape.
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
        #region PDB1097
        /// <summary>
        /// Outputs are stored under fixed names as each shape is made, top to bottom; any exception
        /// is caught and thrown again to the caller.
        /// </summary>
        private void RunPDB1097(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double halfFaceToFace, insulationThickness, face1toCenter, valCenLineToBot, offsetFrmValCen;
            double width, box1Length, halfWidth, trenchDepth, depth = 0;
            // The port values start at zero so they can be passed by ref; GetPipingPortData writes
            // into them.
            double pipeDiam1 = 0, pipeDiam2 = 0, flangeThick1 = 0, flangeThick2 = 0, flangeDiam1 = 0, flangeDiam2 = 0, cptOffset1 = 0, cptOffset2 = 0;
            try
            {
                //Validate Parameters for Zero Values
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                // Get port information.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1,
                                                    ref depth, true);
                // Both calls write into the same depth, so the value from port 2 is the one
                // kept.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2,
                                                    ref depth, true);

                //Extracting the parameters needed for construction of symbol
                halfFaceToFace = parFacetoFace / 2;
                face1toCenter = parFacetoFace/2;
                offsetFrmValCen = parOffsetFrmValCen;
                box1Length = parFacetoFace;
                // The trench depth used for the geometry is 20% of face-to-face, so 0.1 gives
                // 0.02; parTrenchDepth itself is only handed on to the operator below.
                trenchDepth = 0.20 * box1Length;
                valCenLineToBot = parValCenLineToBot;
                // The body diameter comes from port 1's pipe diameter, not from parWidth.
                width = pipeDiam1;
                // halfWidth only sizes the north/south tabs near the end, which reach parWidth/2
                // in Z.
                halfWidth = parWidth / 2;
                insulationThickness = parInsulationThickness;

                // Both ends sit at ±FacetoFace/2, so the body is centred on the origin; these two
                // positions are reused for every box and pad below.
                Position pos1 = new Position((-halfFaceToFace), 0, 0);
                Position pos2 = new Position((face1toCenter), 0, 0);

                //Create Cylinder Valve Body
                m_Physical.Outputs["ValveBody"] = Graphics3D.CreateCylinder(pos1, pos2, width, true);

                //Inserulation Volume
                //Create Cylinder Valve Body
                double insulationDiameter = Math.Max(Math.Max(flangeDiam1, pipeDiam1), Math.Max(flangeDiam2, pipeDiam2)) + 2 * insulationThickness;
                // The insulated body diameter uses the largest of either port's flange or pipe
                // diameter.
                m_Insulation.Outputs["InsulCylinder"] = Graphics3D.CreateCylinder(pos1, pos2, insulationDiameter, true);

                // diameter1 is the stem box's Z thickness, and height1 is the Y where a chord that
                // wide meets the body circle, so the box starts on the body surface. Width 0.2
                // gives diameter1 0.08 and height1 0.5·√(0.04−0.0064) ≈ 0.0917.
                double diameter1 = 0.4 * width;
                double height1 = 0.5 * Math.Sqrt(Math.Pow(width, 2) - Math.Pow(diameter1, 2));
                // trimWidth is 20% of the gap from the body surface to the pad top; the box stops
                // there and the mounting pad fills the rest. With parOffsetFrmValCen 0.5 and width
                // 0.2 it is 0.08, so the box ends at y 0.42 and the pad spans 0.42 to 0.5.
                double trimWidth = 0.2 * (parOffsetFrmValCen - (0.5 * width));

                pos1.Set(-box1Length / 2, height1, (-diameter1 / 2)); 
                pos2.Set(box1Length / 2, parOffsetFrmValCen - trimWidth, diameter1 / 2);

                // Insert your code for output Box 1(Integer)
                m_Physical.Outputs["Box 1"] = Graphics3D.CreateBox(pos1, pos2);

                //Inserulation Volume
                double insulationWidth1 = box1Length + 2 * insulationThickness;
                // Because box1Length already equals parFacetoFace, any positive insulation makes
                // this true, so the insulated box never runs past the valve faces.
                if (UtilityFunctions.CompareDoubleGreaterThan(insulationWidth1, parFacetoFace))
                {
                    insulationWidth1 = parFacetoFace;
                }

                // The insulated box grows only in Z and keeps the physical box's Y range.
                pos1.Set(-insulationWidth1 / 2, height1, -diameter1 / 2 - insulationThickness);
                pos2.Set(insulationWidth1 / 2, parOffsetFrmValCen - trimWidth, diameter1 / 2 + insulationThickness);
                m_Insulation.Outputs["InsBox 1"] = Graphics3D.CreateBox(pos1, pos2);

                // Insert your code for output Box 2(Integer)
                double diameter2 = 0.3 * width;
                // Same chord rule as height1, with the narrower diameter2 of 0.3·width: width 0.2
                // gives 0.5·√(0.04−0.0036) ≈ 0.0954.
                double height2 = 0.5 * Math.Sqrt(Math.Pow(width, 2) - Math.Pow(diameter2, 2));
                // Box 2 is 1.4 times the shorter face distance. It uses parFace1toCenter, not
                // the derived face1toCenter, for the second face.
                double box2Length = 1.4 * (Math.Min(face1toCenter, parFacetoFace - parFace1toCenter));

                pos1.Set(-box2Length / 2, -height2, -diameter2 / 2);
                pos2.Set(box2Length / 2, -parValCenLineToBot, diameter2 / 2);
                m_Physical.Outputs["Box 2"] = Graphics3D.CreateBox(pos1, pos2);

                //Inserulation Volume
                double insulationWidth2 = box2Length + 2 * insulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(insulationWidth2, parFacetoFace))
                {
                    insulationWidth2 = parFacetoFace;
                }
                pos1.Set(-insulationWidth2 / 2, -height2, -diameter2 / 2 - insulationThickness);
                // Only the bottom and the Z sides grow by the insulation; the top stays on the
                // body at -height2.
                pos2.Set(insulationWidth2 / 2, -parValCenLineToBot - insulationThickness, diameter2 / 2 + insulationThickness);
                m_Insulation.Outputs["InsBox 2"] = Graphics3D.CreateBox(pos1, pos2);

                // With no mounting pad width, the pad diameter is 1.1 times the larger of
                // face-to-face and diameter1: face-to-face 0.1 and diameter1 0.08 give 0.11.
                double plate_Diameter = UtilityFunctions.CompareDoubleEqualTo(parMountingPadWidth, 0.0) ? 
                    1.1 * (Math.Max(parFacetoFace, diameter1)) : parMountingPadWidth; 
                // A positive parPlateDiameter wins over both earlier choices; the chosen value is
                // also passed to the operator.
                if(!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parPlateDiameter, 0.0))
                {
                    plate_Diameter = parPlateDiameter;
                }
                // Insert your code for output Mounting Pad(Integer)
                pos1.Set(0, parOffsetFrmValCen - trimWidth, 0);
                // The pad is a vertical disc from the top of Box 1 up to parOffsetFrmValCen,
                // trimWidth thick; its insulation shares the same axis ends and grows only in
                // diameter.
                pos2.Set(0, parOffsetFrmValCen, 0);
                m_Physical.Outputs["Mounting Pad"] = Graphics3D.CreateCylinder(pos1, pos2, plate_Diameter, true); 

                //Inserulation Volume
                m_Insulation.Outputs["InsMounting Pad"] = Graphics3D.CreateCylinder(pos1, pos2, plate_Diameter + 2 * insulationThickness, true);

                //Creating Outer valve box area approximation
                Collection<Position> ptsColl = new Collection<Position>();
                // The upper side bodies use trimW equal to diameter1 and rise 20% past height1;
                // with width 0.2, trimW is 0.08 and trimBt is 0.11.
                double trimW = 0.4 * width; 
                double trimBt = 1.2 * height1; 
                // trimmedH is the Y where the body circle has Z equal to trimW, so the outline
                // starts on the body: √(0.01−0.0064) = 0.06 for width 0.2.
                double trimmedH = Math.Sqrt(Math.Pow(width / 2, 2) - Math.Pow(trimW, 2));
                // The corner radius is 20% of the smaller of the outline's Z reach past the stem
                // box and its height above the body: 0.2·min(0.04, 0.05) = 0.008 in the width 0.2
                // example.
                double cutRad = 0.2 * Math.Min(trimW - 0.5 * diameter1, trimBt - (trimmedH));

                // The five points run up beside the stem box, across the top, round the corner and
                // down to the body, all in the plane x = trenchDepth/2 on the +Z side.
                ptsColl.Add(new Position(trenchDepth / 2, trimmedH, diameter1 / 2));
                ptsColl.Add(new Position(trenchDepth / 2, trimBt, diameter1 / 2));
                ptsColl.Add(new Position(trenchDepth / 2, trimBt, trimW - cutRad));
                ptsColl.Add(new Position(trenchDepth / 2, trimBt - cutRad, trimW));
                ptsColl.Add(new Position(trenchDepth / 2, trimmedH, trimW));

                // The extra position lies cutRad from both points either side of the rounded
                // corner, so it is that corner's centre.
                ComplexString3d Outline = GetOutline(ptsColl, new Position(trenchDepth / 2, trimBt - cutRad, trimW - cutRad));

                // Projecting along -X by trenchDepth from x = trenchDepth/2 centres the solid on
                // the valve in X.
                m_Physical.Outputs["Curve Body 1"] = Graphics3D.CreateProjection(Outline, new Vector(-1.0, 0.0, 0.0), trenchDepth, true);
                // A second projection is built because Transform changes shellCurve itself;
                // transforming the first one would move Curve Body 1 as well.
                Projection3d shellCurve = Graphics3D.CreateProjection(Outline, new Vector(-1, 0, 0), trenchDepth, true);
                Matrix4X4 trasMatrix = new Matrix4X4();
                trasMatrix.SetIdentity();
                // Element 10 is the third diagonal entry, so this matrix scales Z by -1 and
                // mirrors the solid to the -Z side.
                trasMatrix.SetIndexValue(10, -1);
                shellCurve.Transform(trasMatrix);
                m_Physical.Outputs["Curve Body 2"] = shellCurve;

                // The insulated side bodies grow in X by the insulation on both sides but are
                // capped at face-to-face.
                double ins_Width1 = Math.Min(trenchDepth + 2*insulationThickness, parFacetoFace);
                ptsColl.Clear();
                // The inner edges at trimmedH and diameter1/2 are not offset, so the insulation
                // stays against the body and stem box while the outer edges move out by the
                // insulation.
                ptsColl.Add(new Position(ins_Width1 / 2, trimmedH, diameter1 / 2));
                ptsColl.Add(new Position(ins_Width1 / 2, trimBt + insulationThickness, diameter1 / 2));
                ptsColl.Add(new Position(ins_Width1 / 2, trimBt + insulationThickness, trimW - cutRad));
                ptsColl.Add(new Position(ins_Width1 / 2, trimBt - cutRad, trimW + insulationThickness));
                ptsColl.Add(new Position(ins_Width1 / 2, trimmedH, trimW + insulationThickness));

                Outline = GetOutline(ptsColl, new Position(ins_Width1 / 2, trimBt - cutRad, trimW - cutRad));
                m_Insulation.Outputs["InsCurve Body 1"] = Graphics3D.CreateProjection(Outline, new Vector(-1.0, 0.0, 0.0), ins_Width1, true);
                shellCurve = Graphics3D.CreateProjection(Outline, new Vector(-1, 0, 0), ins_Width1, true);
                trasMatrix.SetIdentity();
                trasMatrix.SetIndexValue(10, -1);
                shellCurve.Transform(trasMatrix);
                m_Insulation.Outputs["InsCurve Body 2"] = shellCurve;

                trimW = 0.4 * width;
                trimmedH = Math.Sqrt(Math.Pow((width / 2), 2) - Math.Pow(trimW, 2));
                // Here the corner radius is limited by the lower box: with width 0.2, diameter2
                // 0.06 and parValCenLineToBot 0.3 it is 0.2·min(0.05, 0.24) = 0.01.
                cutRad = 0.2 * Math.Min(trimW - 0.5 * diameter2, valCenLineToBot - trimmedH);

                ptsColl.Clear();
                // These points mirror the upper outline in Y, running from the body down beside
                // the lower box to -valCenLineToBot.
                ptsColl.Add(new Position(trenchDepth / 2, -trimmedH, diameter2 / 2));
                ptsColl.Add(new Position(trenchDepth / 2, -trimmedH, trimW));
                ptsColl.Add(new Position(trenchDepth / 2, -(valCenLineToBot - cutRad), trimW));
                ptsColl.Add(new Position(trenchDepth / 2, -valCenLineToBot, trimW - cutRad));
                ptsColl.Add(new Position(trenchDepth / 2, -valCenLineToBot, diameter2 / 2));

                Outline = GetOutline(ptsColl, new Position(trenchDepth / 2, (-valCenLineToBot + cutRad), trimW - cutRad));

                m_Physical.Outputs["Curve Body 3"] = Graphics3D.CreateProjection(Outline, new Vector(-1.0, 0.0, 0.0), trenchDepth, true);
                shellCurve = Graphics3D.CreateProjection(Outline, new Vector(-1, 0, 0), trenchDepth, true);
                trasMatrix.SetIdentity();
                trasMatrix.SetIndexValue(10, -1);
                shellCurve.Transform(trasMatrix);
                m_Physical.Outputs["Curve Body 4"] = shellCurve;

                //Inserulation Volume
                ptsColl.Clear();
                // The lower insulation reuses ins_Width1 and this section's cutRad, and grows
                // outward in Z and downward in Y.
                ptsColl.Add(new Position(ins_Width1 / 2, -trimmedH, diameter2 / 2));
                ptsColl.Add(new Position(ins_Width1 / 2, -trimmedH, trimW + insulationThickness));
                ptsColl.Add(new Position(ins_Width1 / 2, -(valCenLineToBot - cutRad), trimW + insulationThickness));
                ptsColl.Add(new Position(ins_Width1 / 2, -valCenLineToBot - insulationThickness, trimW - cutRad));
                ptsColl.Add(new Position(ins_Width1 / 2, -valCenLineToBot - insulationThickness, diameter2 / 2));

                Outline = GetOutline(ptsColl, new Position(ins_Width1 / 2, (-valCenLineToBot + cutRad), trimW - cutRad));
                m_Insulation.Outputs["InsCurve Body 3"] = Graphics3D.CreateProjection(Outline, new Vector(-1.0, 0.0, 0.0), ins_Width1, true);
                shellCurve = Graphics3D.CreateProjection(Outline, new Vector(-1, 0, 0), ins_Width1, true);
                trasMatrix.SetIdentity();
                trasMatrix.SetIndexValue(10, -1);
                shellCurve.Transform(trasMatrix);
                m_Insulation.Outputs["InsCurve Body 4"] = shellCurve;

                //Cut at the corners end of North/South diameter
                trimW = 0.15 * width;
                // The north/south tabs use a narrower trimW of 0.15·width; trimmedH is the Z depth
                // where the body circle is trimW above the axis.
                trimmedH = Math.Sqrt(Math.Pow(0.5 * width, 2) - Math.Pow(trimW, 2));
                // The corner radius is 20% of the smaller of the tab's reach past trimmedH and its
                // height. Width 0.2 gives trimW 0.03 and trimmedH ≈ 0.0954, so with parWidth 0.3
                // it is 0.2·min(0.0546, 0.03) = 0.006.
                cutRad = 0.2 * Math.Min(halfWidth - trimmedH, trimW);
                trimBt = trenchDepth;

                ptsColl.Clear();
                // Six points trace a tab on the -Z side from y 0 up to trimW and out to
                // -halfWidth, with both outer corners set back by cutRad; no corner centre is
                // passed to GetOutline here.
                ptsColl.Add(new Position(trimBt / 2, 0, -trimmedH));
                ptsColl.Add(new Position(trimBt / 2, 0, -(halfWidth - cutRad)));
                ptsColl.Add(new Position(trimBt / 2, cutRad, -halfWidth));
                ptsColl.Add(new Position(trimBt / 2, trimW - cutRad, -halfWidth));
                ptsColl.Add(new Position(trimBt / 2, trimW, -(halfWidth - cutRad)));
                ptsColl.Add(new Position(trimBt / 2, trimW, -trimmedH));
                
                Outline = GetOutline(ptsColl);

                m_Physical.Outputs["Curve Body 5"] = Graphics3D.CreateProjection(Outline, new Vector(-1.0, 0.0, 0.0), trimBt, true);
                // trimBt equals trenchDepth at this point, so both projections have the same
                // length; the mirrored copy lands on the +Z side.
                shellCurve = Graphics3D.CreateProjection(Outline, new Vector(-1, 0, 0), trenchDepth, true);
                trasMatrix.SetIdentity();
                trasMatrix.SetIndexValue(10, -1);
                shellCurve.Transform(trasMatrix);
                m_Physical.Outputs["Curve Body 6"] = shellCurve;

                double ins_Width2 = Math.Min(trimBt + 2 * insulationThickness, parFacetoFace);
                ptsColl.Clear();
                // The insulated tab grows below the axis, outward in Z and above trimW, while its
                // inner Z edge stays at -trimmedH.
                ptsColl.Add(new Position(ins_Width2 / 2, -insulationThickness, -trimmedH));
                ptsColl.Add(new Position(ins_Width2 / 2, -insulationThickness, -(halfWidth - cutRad)));
                ptsColl.Add(new Position(ins_Width2 / 2, cutRad, -halfWidth - insulationThickness));
                ptsColl.Add(new Position(ins_Width2 / 2, trimW - cutRad, -halfWidth - insulationThickness));
                ptsColl.Add(new Position(ins_Width2 / 2, trimW + insulationThickness, -(halfWidth - cutRad)));
                ptsColl.Add(new Position(ins_Width2 / 2, trimW + insulationThickness, -trimmedH));

                Outline = GetOutline(ptsColl);

                m_Insulation.Outputs["InsCurve Body 5"] = Graphics3D.CreateProjection(Outline, new Vector(-1.0, 0.0, 0.0), ins_Width2, true);
                shellCurve = Graphics3D.CreateProjection(Outline, new Vector(-1, 0, 0), ins_Width2, true);
                trasMatrix.SetIdentity();
                trasMatrix.SetIndexValue(10, -1);
                shellCurve.Transform(trasMatrix);
                m_Insulation.Outputs["InsCurve Body 6"] = shellCurve;

                // The nozzles sit on the two faces and point away from the valve, along -X and +X.
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-halfFaceToFace, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(face1toCenter, 0, 0), new Vector(1, 0, 0), true, true);

                // The operator is placed at the valve centre with its direction swung in the XZ
                // plane by parHandwheelAngle in radians: 0 points along +X and π/2 along +Z, with
                // +Y as the second vector.
                ComponentOcc axMountedComp = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0),
                    new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0.0, 1.0, 0.0));

                // Each value is written only if the operator exposes the matching interface, so an
                // operator lacking one still receives the others.
                if (axMountedComp != null)
                {
                    // Insert your code for operator and property editing
                    if (axMountedComp.SupportsInterface("IJUAOffsetFrmValCen"))
                        axMountedComp.SetPropertyValue(offsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    if (axMountedComp.SupportsInterface("IJUAValCenLineToBot"))
                        axMountedComp.SetPropertyValue(valCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");

                    if (axMountedComp.SupportsInterface("IJUAPlateDiameter"))
                        axMountedComp.SetPropertyValue(plate_Diameter, "IJUAPlateDiameter", "PlateDiameter");
                    // Trench depth goes over as parTrenchDepth, not the derived trenchDepth used
                    // for the geometry.
                    if (axMountedComp.SupportsInterface("IJUATrenchDepth"))
                        axMountedComp.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");
                    // Width is sent only when parWidth exceeds 0.0001; otherwise the operator's
                    // width is not set here.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001))
                    {
                        if(axMountedComp.SupportsInterface("IJUAWidth"))
                            axMountedComp.SetPropertyValue(parWidth, "IJUAWidth", "Width");
                    }

                    m_Physical.Outputs["ValveOperator"] = axMountedComp;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
