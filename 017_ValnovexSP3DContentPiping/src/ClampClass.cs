/*
 * Adds the physical and insulation solids of a two-lug bolted ring to the Clamp symbol definition,
 * using the par* dimension fields the rest of the class supplies. RunPDB2382 builds every shape in
 * a local frame whose X axis is the ring axis, with the lugs, bolts and nuts grouped beside the Z
 * axis at +Z and −Z. Each lug-side shape is created once and then copied into the other quadrants
 * by fixed 180° rotations or by translations. One point list, line string, transform matrix and
 * vector are shared by all shapes and reset between them. Physical shapes go to m_Physical.Outputs
 * and insulation shapes to m_Insulation.Outputs, and an exception from any step is rethrown from
 * the catch.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    public partial class Clamp : CustomSymbolDefinition
    {
        #region "Custom Member Methods"

        /// <summary>
        /// Every size comes from the par* fields, so they must hold values before this runs; most
        /// lengths are used as half-values (for example parClampWidth / 2.0) so each shape is
        /// centred on the origin.
        /// </summary>
        private void RunPDB2382(SP3DConnection connection)
        {
            try
            {
                // Runs the zero-value check on ClampOutsideDiameter before any geometry is built
                // from it.
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampOutsideDiameter");
                // This one point list is reused for every profile below and cleared before each
                // new one; without a Clear, the next profile would be appended to the previous
                // one.
                Collection<Position> curvePoints = new Collection<Position>();
                // Closed rectangle in the XY plane, spanning the width along X and the radial band
                // from inner to outer radius along +Y; the last point repeats the first to close
                // it.
                curvePoints.Add(new Position(-parClampWidth / 2.0, parClampInsideDiameter / 2.0, 0));
                curvePoints.Add(new Position(-parClampWidth / 2.0, parClampOutsideDiameter / 2.0, 0));
                curvePoints.Add(new Position(0.5 * parClampWidth, parClampOutsideDiameter / 2.0, 0));
                curvePoints.Add(new Position(0.5 * parClampWidth, parClampInsideDiameter / 2.0, 0));
                curvePoints.Add(new Position(-parClampWidth / 2.0, parClampInsideDiameter / 2.0, 0));
                LineString3d lineString = Graphics3D.CreateLineString(curvePoints);
                // Revolving about +X from +Y sweeps toward +Z by π/2 − π/360, i.e. 89.5° rather
                // than a full quarter, so the shell stops 0.5° short of the Z axis, where the lugs
                // sit.
                Revolution3d revol = Graphics3D.CreateRevolution(lineString, new Vector(1, 0, 0), new Position(0.0, 0.0, 0.0), (Math.PI / 2.0 - Math.PI / 360.0), true);
                m_Physical.Outputs.Add("ClampBody", revol);

                // The same profile revolved about −X sweeps from +Y toward −Z, so the two upper
                // shells meet along +Y and each stops 0.5° short of the Z axis.
                revol = Graphics3D.CreateRevolution(lineString, new Vector(-1, 0, 0), new Position(0.0, 0.0, 0.0), (Math.PI / 2.0 - Math.PI / 360.0), true);
                m_Physical.Outputs.Add("LeftTop Clamp ", revol);

                curvePoints.Clear();
                // This profile mirrors the first at negative Y, and its two revolutions fill the
                // lower half, so the four 89.5° shells leave a 1° slot on each side of the Z axis,
                // 0.5° from each neighbouring shell.
                curvePoints.Add(new Position(-parClampWidth / 2.0, -parClampInsideDiameter / 2.0, 0));
                curvePoints.Add(new Position(-parClampWidth / 2.0, -parClampOutsideDiameter / 2.0, 0));
                curvePoints.Add(new Position(0.5 * parClampWidth, -parClampOutsideDiameter / 2.0, 0));
                curvePoints.Add(new Position(0.5 * parClampWidth, -parClampInsideDiameter / 2.0, 0));
                curvePoints.Add(new Position(-parClampWidth / 2.0, -parClampInsideDiameter / 2.0, 0));
                lineString = Graphics3D.CreateLineString(curvePoints);
                revol = Graphics3D.CreateRevolution(lineString, new Vector(1, 0, 0), new Position(0.0, 0.0, 0.0), (Math.PI / 2.0 - Math.PI / 360.0), true);
                m_Physical.Outputs.Add("RightBottom Clamp ", revol);

                revol = Graphics3D.CreateRevolution(lineString, new Vector(-1, 0, 0), new Position(0.0, 0.0, 0.0), (Math.PI / 2.0 - Math.PI / 360.0), true);
                m_Physical.Outputs.Add("LeftBottom Clamp ", revol);

                curvePoints.Clear();
                // Lug side profile in the plane x = −parBoltLugWidth/2, given as (y, z) points. It
                // starts at y = π·ID/720, the arc length of the 0.5° gap at the inner radius (ID
                // 100 gives 50·π/360 ≈ 0.436), and at z = ID/2 + 0.1·(OD − ID), which is 52 for ID
                // 100 and OD 120.
                curvePoints.Add(new Position(- 0.5 * parBoltLugWidth, Math.PI * parClampInsideDiameter / 720.0, parClampInsideDiameter / 2.0 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                curvePoints.Add(new Position(- 0.5 * parBoltLugWidth, 0.5 * parLugSeparation, parClampInsideDiameter / 2.0 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                // The outer edge runs out to half of parClampLength in Z, then steps in to
                // 0.3·parLugSeparation.
                curvePoints.Add(new Position(- 0.5 * parBoltLugWidth, 0.5 * parLugSeparation, 0.5 * parClampLength));
                curvePoints.Add(new Position(- 0.5 * parBoltLugWidth, 0.3 * parLugSeparation, 0.5 * parClampLength));
                // Drops to just inside the bolt hole at (parBoltCenterToCenter −
                // parBoltDiameter)/2, steps in to 0.2·parLugSeparation, then slants back to 15% of
                // the wall thickness and closes at the start point.
                curvePoints.Add(new Position(- 0.5 * parBoltLugWidth, 0.3 * parLugSeparation, 0.5 * (parBoltCenterToCenter - parBoltDiameter)));
                curvePoints.Add(new Position(- 0.5 * parBoltLugWidth, 0.2 * parLugSeparation, 0.5 * (parBoltCenterToCenter - parBoltDiameter)));
                curvePoints.Add(new Position(- 0.5 * parBoltLugWidth, Math.PI * parClampInsideDiameter / 720, parClampInsideDiameter / 2.0 + 0.15 * (parClampOutsideDiameter - parClampInsideDiameter)));
                curvePoints.Add(new Position(- 0.5 * parBoltLugWidth, Math.PI * parClampInsideDiameter / 720, parClampInsideDiameter / 2.0 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));

                lineString = Graphics3D.CreateLineString(curvePoints);
                // Extruding along +X by parBoltLugWidth from x = −parBoltLugWidth/2 makes the lug
                // symmetric about X = 0, which is why the X flips in the rotations below do not
                // shift it.
                Projection3d box = Graphics3D.CreateProjection(lineString, new Vector(1, 0, 0), parBoltLugWidth, true);
                m_Physical.Outputs.Add("leftTop Box ", box);

                // Each copy is a fresh projection so the output already added is not transformed;
                // a π rotation about Y maps (x, y, z) to (−x, y, −z), putting this copy on the −Z
                // side.
                box = Graphics3D.CreateProjection(lineString, new Vector(1, 0, 0), parBoltLugWidth, true);
                Matrix4X4 matrix = new Matrix4X4();
                matrix.Rotate(Math.PI, new Vector(0, 1, 0));
                box.Transform(matrix);
                m_Physical.Outputs.Add("RightTop Box ", box);

                box = Graphics3D.CreateProjection(lineString, new Vector(1, 0, 0), parBoltLugWidth, true);
                // SetIdentity discards the previous rotation so it is not combined with this one;
                // π about Z maps (x, y, z) to (−x, −y, z), moving the copy to −Y.
                matrix.SetIdentity();
                matrix.Rotate(Math.PI, new Vector(0, 0, 1));
                box.Transform(matrix);
                m_Physical.Outputs.Add("LeftBottom Box ", box);

                // Two successive rotations: π about Z gives (−x, −y, z), then π about −Y gives (x,
                // −y, −z), so the fourth lug lands in the −Y, −Z quadrant.
                box = Graphics3D.CreateProjection(lineString, new Vector(1, 0, 0), parBoltLugWidth, true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI, new Vector(0, 0, 1));
                box.Transform(matrix);

                matrix.SetIdentity();
                matrix.Rotate(Math.PI, new Vector(0, -1, 0));
                box.Transform(matrix);
                m_Physical.Outputs.Add("RightBottom Box ", box);

                curvePoints.Clear();
                // Triangular plate in the plane x = 0.5·parBoltPitch − parBoltDiameter, with (y,
                // z) corners at (0.3·parLugSeparation, (parBoltCenterToCenter −
                // 1.5·parBoltDiameter)/2), (0.3·parLugSeparation, parClampLength/2) and (0,
                // (parBoltCenterToCenter − 1.5·parBoltDiameter)/2).
                curvePoints.Add(new Position(0.5 * parBoltPitch - parBoltDiameter, 0.3 * parLugSeparation, 0.5 * (parBoltCenterToCenter - 1.5 * parBoltDiameter)));
                curvePoints.Add(new Position(0.5 * parBoltPitch - parBoltDiameter, 0.3 * parLugSeparation, 0.5 * parClampLength));
                curvePoints.Add(new Position(0.5 * parBoltPitch - parBoltDiameter, 0, 0.5 * (parBoltCenterToCenter - 1.5 * parBoltDiameter)));
                curvePoints.Add(new Position(0.5 * parBoltPitch - parBoltDiameter, 0.3 * parLugSeparation, 0.5 * (parBoltCenterToCenter - 1.5 * parBoltDiameter)));
                lineString = Graphics3D.CreateLineString(curvePoints);

                // Extruded toward −X by parBoltPitch − 2·parBoltDiameter, so it ends at
                // −(0.5·parBoltPitch − parBoltDiameter) and is centred on X = 0; pitch 80 and
                // diameter 10 give x from 30 to −30, and the pitch must exceed twice the diameter
                // for a positive length.
                Projection3d proj = Graphics3D.CreateProjection(lineString, new Vector(-1, 0, 0), (parBoltPitch - 2*parBoltDiameter), true);
                m_Physical.Outputs.Add("leftTop Triangular ", proj);

                // The three copies use the same rotations as the lugs: −Z, then −Y, then both
                // together.
                proj = Graphics3D.CreateProjection(lineString, new Vector(-1, 0, 0), (parBoltPitch - 2*parBoltDiameter), true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI, new Vector(0, 1, 0));
                proj.Transform(matrix);
                m_Physical.Outputs.Add("RightTop Triangular ", proj);

                proj = Graphics3D.CreateProjection(lineString, new Vector(-1, 0, 0), (parBoltPitch - 2 * parBoltDiameter), true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI, new Vector(0, 0, 1));
                proj.Transform(matrix);
                m_Physical.Outputs.Add("LeftBottom Triangular ", proj);

                proj = Graphics3D.CreateProjection(lineString, new Vector(-1, 0, 0), (parBoltPitch - 2 * parBoltDiameter), true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI, new Vector(0, 0, 1));
                proj.Transform(matrix);

                matrix.SetIdentity();
                matrix.Rotate(Math.PI, new Vector(0, -1, 0));
                proj.Transform(matrix);
                m_Physical.Outputs.Add("RightBottom Triangular ", proj);

                
                // SetPosOrien places the helper at the origin with X and Y as its orientation
                // vectors; because CreatePolygon takes the helper by ref, this call is repeated
                // before each nut so every nut is built from the same placement.
                SymbolGeometryHelper symHelper = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref symHelper, new Position(0.0, 0.0, 0.0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                // Six-sided prism sized by parBoltDiameter with a height of 0.1·parBoltLength,
                // built at the origin and then moved by the two transforms below.
                Projection3d hexa = Graphics3D.CreatePolygon(ref symHelper, 6, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix.SetIdentity();
                // axis serves first as the rotation axis and then as the translation, so each
                // later block sets it back to (0, 0, 1) before rotating.
                Vector axis = new Vector(0.0, 0.0, 1);
                // The quarter turn about Z maps the helper's X direction onto Y, the direction
                // along which the bolt cylinders below run.
                matrix.Rotate(Math.PI/2, axis);
                hexa.Transform(matrix);
                matrix.SetIdentity();
                // The translation is applied to a reset matrix so the nut moves to
                // (−parBoltPitch/2, parLugSeparation/2, parBoltCenterToCenter/2), the bolt at −X,
                // +Z, on the outer +Y face of the lugs.
                axis.Set(- 0.5 * parBoltPitch, 0.5 * parLugSeparation, 0.5 * parBoltCenterToCenter);
                matrix.Translate(axis);
                hexa.Transform(matrix);
                m_Physical.Outputs.Add("HexagonalNut1", hexa);

                UtilityFunctions.SetPosOrien(ref symHelper, new Position(0.0, 0.0, 0.0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                hexa = Graphics3D.CreatePolygon(ref symHelper, 6, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix.SetIdentity();
                axis.Set(0.0, 0.0, 1);
                matrix.Rotate(Math.PI/2, axis);
                hexa.Transform(matrix);
                matrix.SetIdentity();
                // Nuts 1 to 4 all sit at y = +parLugSeparation/2 and cover the four (±X, ±Z) bolt
                // positions.
                axis.Set(0.5 * parBoltPitch, 0.5 * parLugSeparation, 0.5 * parBoltCenterToCenter);
                matrix.Translate(axis);
                hexa.Transform(matrix);
                m_Physical.Outputs.Add("HexagonalNut2", hexa);

                UtilityFunctions.SetPosOrien(ref symHelper, new Position(0.0, 0.0, 0.0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                hexa = Graphics3D.CreatePolygon(ref symHelper, 6, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix.SetIdentity();
                axis.Set(0.0, 0.0, 1);
                matrix.Rotate(Math.PI/2, axis);
                hexa.Transform(matrix);
                matrix.SetIdentity();
                axis.Set(- 0.5 * parBoltPitch, 0.5 * parLugSeparation, - 0.5 * parBoltCenterToCenter);
                matrix.Translate(axis);
                hexa.Transform(matrix);
                m_Physical.Outputs.Add("HexagonalNut3", hexa);

                UtilityFunctions.SetPosOrien(ref symHelper, new Position(0.0, 0.0, 0.0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                hexa = Graphics3D.CreatePolygon(ref symHelper, 6, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix.SetIdentity();
                axis.Set(0.0, 0.0, 1);
                matrix.Rotate(Math.PI/2, axis);
                hexa.Transform(matrix);
                matrix.SetIdentity();
                axis.Set(0.5 * parBoltPitch, 0.5 * parLugSeparation, - 0.5 * parBoltCenterToCenter);
                matrix.Translate(axis);
                hexa.Transform(matrix);
                m_Physical.Outputs.Add("HexagonalNut4", hexa);

                UtilityFunctions.SetPosOrien(ref symHelper, new Position(0.0, 0.0, 0.0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                hexa = Graphics3D.CreatePolygon(ref symHelper, 6, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix.SetIdentity();
                axis.Set(0.0, 0.0, 1);
                matrix.Rotate(Math.PI/2, axis);
                hexa.Transform(matrix);
                matrix.SetIdentity();
                // The lower nuts sit at −parLugSeparation/2 minus 0.1·parBoltLength, the nut
                // height given to CreatePolygon, so they are shifted one nut thickness further
                // along −Y than a plain mirror of the upper nuts.
                axis.Set(- 0.5 * parBoltPitch, - 0.5 * parLugSeparation - 0.1 * parBoltLength, 0.5 * parBoltCenterToCenter);
                matrix.Translate(axis);
                hexa.Transform(matrix);
                m_Physical.Outputs.Add("HexagonalNut5", hexa);

                UtilityFunctions.SetPosOrien(ref symHelper, new Position(0.0, 0.0, 0.0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                hexa = Graphics3D.CreatePolygon(ref symHelper, 6, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix.SetIdentity();
                axis.Set(0.0, 0.0, 1);
                matrix.Rotate(Math.PI/2, axis);
                hexa.Transform(matrix);
                matrix.SetIdentity();
                axis.Set(0.5 * parBoltPitch, - 0.5 * parLugSeparation - 0.1 * parBoltLength, 0.5 * parBoltCenterToCenter);
                matrix.Translate(axis);
                hexa.Transform(matrix);
                m_Physical.Outputs.Add("HexagonalNut6", hexa);


                UtilityFunctions.SetPosOrien(ref symHelper, new Position(0.0, 0.0, 0.0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                hexa = Graphics3D.CreatePolygon(ref symHelper, 6, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix.SetIdentity();
                axis.Set(0.0, 0.0, 1);
                matrix.Rotate(Math.PI/2, axis);
                hexa.Transform(matrix);
                matrix.SetIdentity();
                axis.Set(- 0.5 * parBoltPitch, - 0.5 * parLugSeparation - 0.1 * parBoltLength, - 0.5 * parBoltCenterToCenter);
                matrix.Translate(axis);
                hexa.Transform(matrix);
                m_Physical.Outputs.Add("HexagonalNut7", hexa);

                UtilityFunctions.SetPosOrien(ref symHelper, new Position(0.0, 0.0, 0.0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                hexa = Graphics3D.CreatePolygon(ref symHelper, 6, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix.SetIdentity();
                axis.Set(0.0, 0.0, 1);
                matrix.Rotate(Math.PI/2, axis);
                hexa.Transform(matrix);
                matrix.SetIdentity();
                axis.Set(0.5 * parBoltPitch, - 0.5 * parLugSeparation - 0.1 * parBoltLength, - 0.5 * parBoltCenterToCenter);
                matrix.Translate(axis);
                hexa.Transform(matrix);
                m_Physical.Outputs.Add("HexagonalNut8", hexa);

                // Bolt shank along Y from −parBoltLength/2 to −parBoltLength/2 + parBoltLength =
                // +parBoltLength/2, at (−parBoltPitch/2, parBoltCenterToCenter/2); the four bolts
                // cover the same (±X, ±Z) positions as the nuts.
                Projection3d cylnd = Graphics3D.CreateCylinder(new Position(-0.5 * parBoltPitch, -0.5 * parBoltLength, 0.5 * parBoltCenterToCenter), new Position(-0.5 * parBoltPitch, -0.5 * parBoltLength + parBoltLength, 0.5 * parBoltCenterToCenter), parBoltDiameter, true);
                m_Physical.Outputs.Add("Bolt 1", cylnd);

                cylnd = Graphics3D.CreateCylinder(new Position(0.5 * parBoltPitch, -0.5 * parBoltLength, 0.5 * parBoltCenterToCenter), new Position(0.5 * parBoltPitch, -0.5 * parBoltLength + parBoltLength, 0.5 * parBoltCenterToCenter), parBoltDiameter, true);
                m_Physical.Outputs.Add("Bolt 2", cylnd);

                cylnd = Graphics3D.CreateCylinder(new Position(-0.5 * parBoltPitch, -0.5 * parBoltLength, -0.5 * parBoltCenterToCenter), new Position(-0.5 * parBoltPitch, -0.5 * parBoltLength + parBoltLength, -0.5 * parBoltCenterToCenter), parBoltDiameter, true);
                m_Physical.Outputs.Add("Bolt 3", cylnd);

                cylnd = Graphics3D.CreateCylinder(new Position(0.5 * parBoltPitch, -0.5 * parBoltLength, -0.5 * parBoltCenterToCenter), new Position(0.5 * parBoltPitch, -0.5 * parBoltLength + parBoltLength, -0.5 * parBoltCenterToCenter), parBoltDiameter, true);
                m_Physical.Outputs.Add("Bolt 4", cylnd);
              
                curvePoints.Clear();
                // Insulation is built from the clamp profile only when parInsulationThickness
                // exceeds 1e-6; with this tolerance, zero or near-zero values take the small fixed
                // profile instead.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // The profile is widened by the thickness at both X ends and raised by it at
                    // the outer radius, while the inner radius stays at parClampInsideDiameter/2;
                    // width 40, OD 120 and thickness 5 give X from −25 to 25 and an outer Y of 65.
                    curvePoints.Add(new Position(-parClampWidth / 2.0 - parInsulationThickness, parClampInsideDiameter / 2.0, 0));
                    curvePoints.Add(new Position(-parClampWidth / 2.0 - parInsulationThickness, parClampOutsideDiameter / 2.0 + parInsulationThickness, 0));
                    curvePoints.Add(new Position(0.5 * parClampWidth + parInsulationThickness, parClampOutsideDiameter / 2.0 + parInsulationThickness, 0));
                    curvePoints.Add(new Position(0.5 * parClampWidth + parInsulationThickness, parClampInsideDiameter / 2.0, 0));
                    curvePoints.Add(new Position(-parClampWidth / 2.0 - parInsulationThickness, parClampInsideDiameter / 2.0, 0));
                }
                else
                {
                    // Fixed 0.002 by 0.001 rectangle between radius 0.001 and 0.002, so
                    // ClampBodyInsulation is still added when there is no thickness.
                    curvePoints.Add(new Position(- 0.001, 0.001, 0));
                    curvePoints.Add(new Position(- 0.001, 0.002, 0));
                    curvePoints.Add(new Position(0.001, 0.002, 0));
                    curvePoints.Add(new Position(0.001, 0.001, 0));
                    curvePoints.Add(new Position(- 0.001, 0.001, 0));
                }
                lineString = Graphics3D.CreateLineString(curvePoints);
                // Unlike the physical shells, the insulation is one full 2π revolution, so it has
                // no slots at the lugs.
                revol = Graphics3D.CreateRevolution(lineString, new Vector(1, 0, 0), new Position(0.0, 0.0, 0.0), (2.0 * Math.PI), true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", revol);

                curvePoints.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // One box enclosing the +Z lugs, bolts and nuts, in the plane x =
                    // −parBoltLugWidth/2 − thickness; it spans Y over the bolt length plus the
                    // thickness at each end, and Z from the lug base to parClampLength/2 plus the
                    // thickness.
                    curvePoints.Add(new Position(- 0.5 * parBoltLugWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, parClampInsideDiameter / 2.0 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                    curvePoints.Add(new Position(- 0.5 * parBoltLugWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, 0.5 * parClampLength+parInsulationThickness));
                    curvePoints.Add(new Position(- 0.5 * parBoltLugWidth - parInsulationThickness, - 0.5 * parBoltLength - parInsulationThickness, 0.5 * parClampLength+parInsulationThickness));
                    curvePoints.Add(new Position(- 0.5 * parBoltLugWidth - parInsulationThickness, - 0.5 * parBoltLength - parInsulationThickness, parClampInsideDiameter / 2.0 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                    curvePoints.Add(new Position(- 0.5 * parBoltLugWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, parClampInsideDiameter / 2.0 + 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                }
                else
                {
                    curvePoints.Add(new Position(- 0.001, 0.001, 0.002));
                    curvePoints.Add(new Position(- 0.001, 0.001, 0.001));
                    curvePoints.Add(new Position(- 0.001, -0.001, 0.001));
                    curvePoints.Add(new Position(- 0.001, -0.001, 0.002));
                    curvePoints.Add(new Position(- 0.001, 0.001, 0.002));
                }
                lineString = Graphics3D.CreateLineString(curvePoints);
                // The projection length must match the branch used for the profile: lug width plus
                // twice the thickness, which keeps the box symmetric about X = 0, or the fixed
                // 0.001 for the small profile.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                    box = Graphics3D.CreateProjection(lineString, new Vector(1, 0, 0), parBoltLugWidth + 2.0 * parInsulationThickness, true);
                else
                    box = Graphics3D.CreateProjection(lineString, new Vector(1, 0, 0), 0.001, true);
                m_Insulation.Outputs.Add("left Box ", box);

                curvePoints.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // The same box is mirrored to −Z by negating every Z coordinate instead of by
                    // a rotation.
                    curvePoints.Add(new Position(- 0.5 * parBoltLugWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, - parClampInsideDiameter / 2.0 - 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                    curvePoints.Add(new Position(- 0.5 * parBoltLugWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, - 0.5 * parClampLength - parInsulationThickness));
                    curvePoints.Add(new Position(- 0.5 * parBoltLugWidth - parInsulationThickness, - 0.5 * parBoltLength - parInsulationThickness, - 0.5 * parClampLength - parInsulationThickness));
                    curvePoints.Add(new Position(- 0.5 * parBoltLugWidth - parInsulationThickness, - 0.5 * parBoltLength - parInsulationThickness, - parClampInsideDiameter / 2.0 - 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                    curvePoints.Add(new Position(- 0.5 * parBoltLugWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, - parClampInsideDiameter / 2.0 - 0.1 * (parClampOutsideDiameter - parClampInsideDiameter)));
                }
                else
                {
                    // Small fixed profile mirrored to negative Z, matching the 0.001 projection
                    // chosen below.
                    curvePoints.Add(new Position(- 0.001, 0.001, - 0.002));
                    curvePoints.Add(new Position(- 0.001, 0.001, - 0.001));
                    curvePoints.Add(new Position(- 0.001, -0.001, - 0.001));
                    curvePoints.Add(new Position(- 0.001, -0.001, - 0.002));
                    curvePoints.Add(new Position(- 0.001, 0.001, - 0.002));
                }
                lineString = Graphics3D.CreateLineString(curvePoints);
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                    box = Graphics3D.CreateProjection(lineString, new Vector(1, 0, 0), parBoltLugWidth + 2.0 * parInsulationThickness, true);
                else
                    box = Graphics3D.CreateProjection(lineString, new Vector(1, 0, 0), 0.001, true);
                m_Insulation.Outputs.Add("Right Box ", box);
            }
            catch (Exception e)
            {
                // Rethrows whatever the geometry calls raised; outputs added before the failure
                // are not removed here.
                throw e;
            }
        }
        #endregion
    }
}
