/*
 * Builds the 3D shapes for one clamp style and adds them as named outputs to two output sets,
 * m_Physical for the clamp itself and m_Insulation for its insulation. The clamp body is swept
 * from two half-outlines, and the bolt lugs are copies of one projected outline turned into place.
 * Four hexagonal nuts and four bolts with revolved heads follow, sharing one X and Z pair for each
 * same-numbered nut and bolt. Every size comes from the par* dimension fields. One Positions
 * collection, one matrix and one vector are reused throughout, so each is reset before its next
 * use. The method also overwrites parClampInsideDiameter, and the insulation shapes below it read
 * that field.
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
        /// <summary>
        /// Adds every output in a fixed order. The X axis runs across the clamp width, and the body
        /// is revolved about X, so Y and Z are radial. The connection argument is not read in this
        /// method.
        /// </summary>
        private void RunPDB2383(SP3DConnection connection)
        {
            try
            {
                // Only ClampOutsideDiameter goes through the zero-value check. The other
                // dimensions used below are not checked in this method.
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampOutsideDiameter");
                Collection<Position> positions = new Collection<Position>();
                // The inner diameter scales with the outside diameter. For example, an outside
                // diameter of 0.2 gives 0.157, an inner radius of 0.0785.
                double innerDiameter = 0.785 * this.parClampOutsideDiameter;
                // Upper half-outline in the XY plane. It starts at the inner radius on the left
                // edge and rises to 0.9 of the outer radius. It bevels to the full outer radius
                // 0.1·width in from the edge, runs flat to 0.05·width, and drops back to 0.9R at
                // 0.15·width. It then runs to the right edge and down to the inner radius. With
                // width 0.1 and outside diameter 0.2: (-0.05,0.0785), (-0.05,0.09), (-0.04,0.1),
                // (0.005,0.1), (0.015,0.09), (0.05,0.09), (0.05,0.0785).
                positions.Add(new Position((-1.0 * this.parClampWidth / 2.0), (innerDiameter / 2.0), 0.0));
                positions.Add(new Position((-1.0 * this.parClampWidth / 2.0), (0.9 * this.parClampOutsideDiameter / 2.0), 0.0));
                positions.Add(new Position(((-1.0 * this.parClampWidth / 2.0) + (0.1 * this.parClampWidth)), (this.parClampOutsideDiameter / 2.0), 0.0));
                positions.Add(new Position((0.05 * this.parClampWidth), (this.parClampOutsideDiameter / 2.0), 0.0));
                positions.Add(new Position((0.15 * this.parClampWidth), (0.9 * this.parClampOutsideDiameter / 2.0), 0.0));
                positions.Add(new Position((this.parClampWidth / 2.0), (0.9 * this.parClampOutsideDiameter / 2.0), 0.0));
                positions.Add(new Position((this.parClampWidth / 2.0), (innerDiameter / 2.0), 0.0));
                // Repeats the first point so the outline closes on itself.
                positions.Add(new Position((-1.0 * this.parClampWidth / 2.0), (innerDiameter / 2.0), 0.0));
                LineString3d upperProfile = Graphics3D.CreateLineString(positions);
                // One sweep value is shared by all four body revolutions. The full-ring revolution
                // further down passes 2 * Math.PI, so this value is in radians too.
                double sweepAngle = 1.5620696805349249;
                // The same outline is revolved about +X here and about -X on the next line, so the
                // two sweeps turn in opposite senses away from the +Y side.
                this.m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(upperProfile, new Vector(1.0, 0.0, 0.0), new Position(0.0, 0.0, 0.0), sweepAngle, true));
                this.m_Physical.Outputs.Add("LeftTop Clamp ", Graphics3D.CreateRevolution(upperProfile, new Vector(-1.0, 0.0, 0.0), new Position(0.0, 0.0, 0.0), sweepAngle, true));
                // The collection is cleared so the next outline starts with no points.
                positions.Clear();
                // Lower half-outline: the upper outline with every Y negated. It is revolved about
                // +X and -X in the same way to fill the lower side.
                positions.Add(new Position((-1.0 * this.parClampWidth / 2.0), (-1.0 * innerDiameter / 2.0), 0.0));
                positions.Add(new Position((-1.0 * this.parClampWidth / 2.0), (-0.9 * this.parClampOutsideDiameter / 2.0), 0.0));
                positions.Add(new Position(((-1.0 * this.parClampWidth / 2.0) + (0.1 * this.parClampWidth)), (-this.parClampOutsideDiameter / 2.0), 0.0));
                positions.Add(new Position((0.05 * this.parClampWidth), (-this.parClampOutsideDiameter / 2.0), 0.0));
                positions.Add(new Position((0.15 * this.parClampWidth), (-0.9 * this.parClampOutsideDiameter / 2.0), 0.0));
                positions.Add(new Position((this.parClampWidth / 2.0), (-0.9 * this.parClampOutsideDiameter / 2.0), 0.0));
                positions.Add(new Position((this.parClampWidth / 2.0), (-1.0 * innerDiameter / 2.0), 0.0));
                positions.Add(new Position((-1.0 * this.parClampWidth / 2.0), (-1.0 * innerDiameter / 2.0), 0.0));
                LineString3d lowerProfile = Graphics3D.CreateLineString(positions);
                this.m_Physical.Outputs.Add("RightBottom Clamp ", Graphics3D.CreateRevolution(lowerProfile, new Vector(1.0, 0.0, 0.0), new Position(0.0, 0.0, 0.0), sweepAngle, true));
                this.m_Physical.Outputs.Add("LeftBottom Clamp ", Graphics3D.CreateRevolution(lowerProfile, new Vector(-1.0, 0.0, 0.0), new Position(0.0, 0.0, 0.0), sweepAngle, true));
                positions.Clear();
                // Bolt-lug outline in the plane X = -width/2. Y starts at
                // Math.PI·innerDiameter/720, a small offset that grows with the clamp; an inner
                // diameter of 0.157 gives about 0.000685. The outline rises 0.3·bolt length in Y
                // and runs in Z from the inner radius out to half the clamp length. It comes back
                // in at a slant, ending half a bolt diameter lower in Z, and closes at its start.
                positions.Add(new Position((-0.5 * this.parClampWidth), ((Math.PI * innerDiameter / 720.0)), (innerDiameter / 2.0)));
                positions.Add(new Position((-0.5 * this.parClampWidth), (((Math.PI * innerDiameter / 720.0) + (0.3 * this.parBoltLength))), (innerDiameter / 2.0)));
                positions.Add(new Position((-0.5 * this.parClampWidth), (((Math.PI * innerDiameter / 720.0) + (0.3 * this.parBoltLength))), (0.5 * this.parClampLength)));
                positions.Add(new Position((-0.5 * this.parClampWidth), ((Math.PI * innerDiameter / 720.0)), ((0.5 * this.parClampLength) - (0.5 * this.parBoltDiameter))));
                positions.Add(new Position((-0.5 * this.parClampWidth), ((Math.PI * innerDiameter / 720.0)), (innerDiameter / 2.0)));
                LineString3d boltBoxProfile = Graphics3D.CreateLineString(positions);
                // Projecting along +X by the full width makes the lug span X from -width/2 to
                // +width/2. This lug sits at positive Y and positive Z.
                this.m_Physical.Outputs.Add("leftTop Box ", Graphics3D.CreateProjection(boltBoxProfile, new Vector(1.0, 0.0, 0.0), this.parClampWidth, true));
                // A second projection of the same outline, turned half a turn about Y. That maps
                // (x,y,z) to (-x,y,-z), moving the lug to negative Z. Its X span is symmetric, so
                // it still covers the full width.
                Projection3d rightTopBox = Graphics3D.CreateProjection(boltBoxProfile, new Vector(1.0, 0.0, 0.0), this.parClampWidth, true);
                Matrix4X4 matrix4X4 = new Matrix4X4();
                matrix4X4.Rotate(Math.PI, new Vector(0.0, 1.0, 0.0));
                rightTopBox.Transform(matrix4X4);
                this.m_Physical.Outputs.Add("RightTop Box ", rightTopBox);
                Projection3d leftBottomBox = Graphics3D.CreateProjection(boltBoxProfile, new Vector(1.0, 0.0, 0.0), this.parClampWidth, true);
                // The matrix is reset to identity before each reuse, so it holds only the step set
                // after it.
                matrix4X4.SetIdentity();
                // Half a turn about Z maps (x,y,z) to (-x,-y,z), putting this copy at negative Y
                // and positive Z.
                matrix4X4.Rotate(Math.PI, new Vector(0.0, 0.0, 1.0));
                leftBottomBox.Transform(matrix4X4);
                this.m_Physical.Outputs.Add("LeftBottom Box ", leftBottomBox);
                Projection3d rightBottomBox = Graphics3D.CreateProjection(boltBoxProfile, new Vector(1.0, 0.0, 0.0), this.parClampWidth, true);
                matrix4X4.SetIdentity();
                // Two half-turns, first about Z and then about -Y. Together they map (x,y,z) to
                // (-x,-y,z) and then to (x,-y,-z), so this copy lands at negative Y and negative
                // Z.
                matrix4X4.Rotate(Math.PI, new Vector(0.0, 0.0, 1.0));
                rightBottomBox.Transform(matrix4X4);
                matrix4X4.SetIdentity();
                matrix4X4.Rotate(Math.PI, new Vector(0.0, -1.0, 0.0));
                rightBottomBox.Transform(matrix4X4);
                this.m_Physical.Outputs.Add("RightBottom Box ", rightBottomBox);
                SymbolGeometryHelper geomHelper = new SymbolGeometryHelper();
                // Placement is set at the origin before each nut. The helper is passed by ref, so
                // CreatePolygon may change it, and the later nuts reset it again.
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), new Vector(0.0, 1.0, 0.0));
                // Six-sided prism with size parBoltDiameter and depth 0.1·bolt length. It is built
                // at the origin, turned a quarter turn about Z, and only then moved. Rotating
                // first keeps the turn about the origin instead of swinging the moved nut around
                // it.
                Projection3d hexagonalNut1 = Graphics3D.CreatePolygon(ref geomHelper, 6L, this.parBoltDiameter, (0.1 * this.parBoltLength), true);
                matrix4X4.SetIdentity();
                // This vector serves first as the rotation axis and then as the translation
                // offset. Set overwrites it each time.
                Vector vector = new Vector(0.0, 0.0, 1.0);
                matrix4X4.Rotate(Math.PI / 2, vector);
                hexagonalNut1.Transform(matrix4X4);
                matrix4X4.SetIdentity();
                // Moves the nut to X = -0.175·width, Y = 0.3·bolt length, Z = half the clamp
                // length minus 1.25·bolt diameter. With width 0.1, clamp length 0.3 and bolt
                // diameter 0.012, that is (-0.0175, 0.3·BL, 0.135).
                vector.Set(-0.175 * this.parClampWidth, (0.3 * this.parBoltLength), ((0.5 * this.parClampLength) - (1.25 * this.parBoltDiameter)));
                matrix4X4.Translate(vector);
                hexagonalNut1.Transform(matrix4X4);
                this.m_Physical.Outputs.Add("HexagonalNut1", hexagonalNut1);
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), new Vector(0.0, 1.0, 0.0));
                Projection3d hexagonalNut2 = Graphics3D.CreatePolygon(ref geomHelper, 6L, this.parBoltDiameter, (0.1 * this.parBoltLength), true);
                matrix4X4.SetIdentity();
                // The vector was last used as a translation offset, so the axis has to be set back
                // to Z before rotating.
                vector.Set(0.0, 0.0, 1.0);
                matrix4X4.Rotate(Math.PI / 2, vector);
                hexagonalNut2.Transform(matrix4X4);
                matrix4X4.SetIdentity();
                // Same as the first nut, but at X = 0.325·width. With width 0.1 that is 0.0325.
                vector.Set(0.325 * this.parClampWidth, (0.3 * this.parBoltLength), ((0.5 * this.parClampLength) - (1.25 * this.parBoltDiameter)));
                matrix4X4.Translate(vector);
                hexagonalNut2.Transform(matrix4X4);
                this.m_Physical.Outputs.Add("HexagonalNut2", hexagonalNut2);
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), new Vector(0.0, 1.0, 0.0));
                Projection3d hexagonalNut3 = Graphics3D.CreatePolygon(ref geomHelper, 6L, this.parBoltDiameter, (0.1 * this.parBoltLength), true);
                matrix4X4.SetIdentity();
                vector.Set(0.0, 0.0, 1.0);
                matrix4X4.Rotate(Math.PI / 2, vector);
                hexagonalNut3.Transform(matrix4X4);
                matrix4X4.SetIdentity();
                // Z is negated to place the third and fourth nuts on the negative-Z side.
                vector.Set(-0.175 * this.parClampWidth, (0.3 * this.parBoltLength), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter));
                matrix4X4.Translate(vector);
                hexagonalNut3.Transform(matrix4X4);
                this.m_Physical.Outputs.Add("HexagonalNut3", hexagonalNut3);
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), new Vector(0.0, 1.0, 0.0));
                Projection3d hexagonalNut4 = Graphics3D.CreatePolygon(ref geomHelper, 6L, this.parBoltDiameter, (0.1 * this.parBoltLength), true);
                matrix4X4.SetIdentity();
                vector.Set(0.0, 0.0, 1.0);
                matrix4X4.Rotate(Math.PI / 2, vector);
                hexagonalNut4.Transform(matrix4X4);
                matrix4X4.SetIdentity();
                vector.Set(0.325 * this.parClampWidth, (0.3 * this.parBoltLength), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter));
                matrix4X4.Translate(vector);
                hexagonalNut4.Transform(matrix4X4);
                this.m_Physical.Outputs.Add("HexagonalNut4", hexagonalNut4);
                // Bolt cylinder of diameter parBoltDiameter, running along Y at the X and Z of
                // HexagonalNut1. It starts at -0.3·bolt length minus the lug offset and is bolt
                // length minus 0.6·bolt diameter long. With bolt length 0.1, bolt diameter 0.012
                // and offset 0.000685, it runs from Y = -0.030685 to 0.062115.
                this.m_Physical.Outputs.Add("Bolt 1", Graphics3D.CreateCylinder(
                    new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter)),
                    new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0 + this.parBoltLength - 0.6 * this.parBoltDiameter), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter)),
                    this.parBoltDiameter, true));
                // The arc is built from the bolt's start point and two points 0.6·bolt diameter
                // away from it, one along +Z and one along -Y. It is revolved a full turn about a
                // Y-direction axis through the start point, so the head is symmetric around the
                // bolt axis.
                this.m_Physical.Outputs.Add("Bolt Head 1", Graphics3D.CreateRevolution(
                    Graphics3D.CreateArc(new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter)),
                    (Vector)null,
                    new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter + 0.6 * this.parBoltDiameter)),
                    new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0 - 0.6 * this.parBoltDiameter), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter))),
                    new Vector(0.0, 1.0, 0.0),
                    new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter)),
                    2 * Math.PI, true));
                // Bolts 2 to 4 and their heads repeat the first pattern. Each takes the X and Z of
                // the hexagonal nut with the same number: X is -0.175·width or 0.325·width, and Z
                // is ±(half length - 1.25·bolt diameter).
                this.m_Physical.Outputs.Add("Bolt 2", Graphics3D.CreateCylinder(new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter)), new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0 + this.parBoltLength - 0.6 * this.parBoltDiameter), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter)), this.parBoltDiameter, true));
                this.m_Physical.Outputs.Add("Bolt Head 2", Graphics3D.CreateRevolution(Graphics3D.CreateArc(new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter)), (Vector)null, new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter + 0.6 * this.parBoltDiameter)), new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0 - 0.6 * this.parBoltDiameter), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter))), new Vector(0.0, 1.0, 0.0), new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (0.5 * this.parClampLength - 1.25 * this.parBoltDiameter)), 2 * Math.PI, true));
                this.m_Physical.Outputs.Add("Bolt 3", Graphics3D.CreateCylinder(new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter)), new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0 + this.parBoltLength - 0.6 * this.parBoltDiameter), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter)), this.parBoltDiameter, true));
                this.m_Physical.Outputs.Add("Bolt Head 3", Graphics3D.CreateRevolution(Graphics3D.CreateArc(new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter)), (Vector)null, new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter + 0.6 * this.parBoltDiameter)), new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0 - 0.6 * this.parBoltDiameter), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter))), new Vector(0.0, 1.0, 0.0), new Position((-0.175 * this.parClampWidth), ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter)), 2 * Math.PI, true));
                this.m_Physical.Outputs.Add("Bolt 4", Graphics3D.CreateCylinder(new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter)), new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0 + this.parBoltLength - 0.6 * this.parBoltDiameter), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter)), this.parBoltDiameter, true));
                this.m_Physical.Outputs.Add("Bolt Head 4", Graphics3D.CreateRevolution(Graphics3D.CreateArc(new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter)), (Vector)null, new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter + 0.6 * this.parBoltDiameter)), new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0 - 0.6 * this.parBoltDiameter), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter))), new Vector(0.0, 1.0, 0.0), new Position(0.325 * this.parClampWidth, ((-0.3 * this.parBoltLength) - Math.PI * innerDiameter / 720.0), (-0.5 * this.parClampLength + 1.25 * this.parBoltDiameter)), 2 * Math.PI, true));
                // Cleared before the insulation outlines begin.
                positions.Clear();
                // Replaces any earlier value of the field with the same inner diameter the body
                // used. The insulation outlines below read this field, and the new value stays set
                // after the method returns.
                this.parClampInsideDiameter = (0.785 * this.parClampOutsideDiameter);
                // A thickness at or below 0.000001 counts as no insulation. The same test is
                // repeated before each insulation output.
                if (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 0.000001))
                {
                    // The body's upper outline grown by the insulation thickness T. The ends move
                    // outward in X, the outer points move up by T, and the inner points stay at
                    // the inside radius. With T 0.01, width 0.1 and outside diameter 0.2 this
                    // traces (-0.06,0.0785), (-0.06,0.1), (-0.05,0.11), (0.015,0.11), (0.025,0.1),
                    // (0.06,0.1), (0.06,0.0785).
                    positions.Add(new Position((-1.0 * this.parClampWidth / 2.0 - this.parInsulationThickness), (this.parClampInsideDiameter / 2.0), 0.0));
                    positions.Add(new Position((-1.0 * this.parClampWidth / 2.0 - this.parInsulationThickness), (0.9 * this.parClampOutsideDiameter / 2.0 + this.parInsulationThickness), 0.0));
                    positions.Add(new Position(((-1.0 * this.parClampWidth / 2.0) + (0.1 * this.parClampWidth) - this.parInsulationThickness), (this.parClampOutsideDiameter / 2.0 + this.parInsulationThickness), 0.0));
                    positions.Add(new Position((0.05 * this.parClampWidth + this.parInsulationThickness), (this.parClampOutsideDiameter / 2.0 + this.parInsulationThickness), 0.0));
                    positions.Add(new Position((0.15 * this.parClampWidth + this.parInsulationThickness), (0.9 * this.parClampOutsideDiameter / 2.0 + this.parInsulationThickness), 0.0));
                    positions.Add(new Position((this.parClampWidth / 2.0 + this.parInsulationThickness), (0.9 * this.parClampOutsideDiameter / 2.0 + this.parInsulationThickness), 0.0));
                    positions.Add(new Position((this.parClampWidth / 2.0 + this.parInsulationThickness), (this.parClampInsideDiameter / 2.0), 0.0));
                    positions.Add(new Position((-1.0 * this.parClampWidth / 2.0 - this.parInsulationThickness), (this.parClampInsideDiameter / 2.0), 0.0));
                }
                else
                {
                    // A fixed tiny outline that does not depend on the dimensions, so
                    // ClampBodyInsulation is added in both cases.
                    positions.Add(new Position(-0.002, 0.001, 0));
                    positions.Add(new Position(-0.002, 0.002, 0));
                    positions.Add(new Position(0.001, 0.002, 0));
                    positions.Add(new Position(0.002, 0.002, 0));
                    positions.Add(new Position(0.0015, 0.002, 0));
                    positions.Add(new Position(0.002, 0.002, 0));
                    positions.Add(new Position(0.002, 0.001, 0));
                    positions.Add(new Position(-0.002, 0.001, 0));
                }
                // Draw the Insulation of Clamp
                this.m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(positions), new Vector(1.0, 0.0, 0.0), new Position(0.0, 0.0, 0.0), (2 * Math.PI), true));
                positions.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 0.000001))
                {
                    // Insulation box over the positive-Z lugs, drawn in the plane X = -width/2 -
                    // T. Y spans ±(bolt length/2 + T), covering the lugs at both positive and
                    // negative Y. Z runs from the inside radius to half the clamp length plus T.
                    positions.Add(new Position((-0.5 * this.parClampWidth - this.parInsulationThickness), (0.5 * this.parBoltLength + this.parInsulationThickness), (this.parClampInsideDiameter / 2.0)));
                    positions.Add(new Position((-0.5 * this.parClampWidth - this.parInsulationThickness), (0.5 * this.parBoltLength + this.parInsulationThickness), (0.5 * this.parClampLength + this.parInsulationThickness)));
                    positions.Add(new Position((-0.5 * this.parClampWidth - this.parInsulationThickness), ((-0.5 * this.parBoltLength) - this.parInsulationThickness), (0.5 * this.parClampLength + this.parInsulationThickness)));
                    positions.Add(new Position((-0.5 * this.parClampWidth - this.parInsulationThickness), ((-0.5 * this.parBoltLength) - this.parInsulationThickness), (this.parClampInsideDiameter / 2.0)));
                    positions.Add(new Position((-0.5 * this.parClampWidth - this.parInsulationThickness), (0.5 * this.parBoltLength + this.parInsulationThickness), (this.parClampInsideDiameter / 2.0)));
                }
                else
                {
                    // Fixed tiny placeholder rectangle, so "left Box " is still added when there
                    // is no insulation.
                    positions.Add(new Position((-0.001), (0.001), (0.001)));
                    positions.Add(new Position((-0.001), (0.001), (0.002)));
                    positions.Add(new Position((-0.001), (-0.001), (0.002)));
                    positions.Add(new Position((-0.001), (-0.001), (0.001)));
                    positions.Add(new Position((-0.001), (0.001), (0.001)));
                }
                LineString3d leftInsBoxProfile = Graphics3D.CreateLineString(positions);
                // With insulation, the depth is width + 2T, so the box spans X from -width/2 - T
                // to width/2 + T. Without it, the placeholder is projected only 0.001.
                this.m_Insulation.Outputs.Add("left Box ", (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 0.000001) ? Graphics3D.CreateProjection(leftInsBoxProfile, new Vector(1.0, 0.0, 0.0), this.parClampWidth + 2 * this.parInsulationThickness, true) : Graphics3D.CreateProjection(leftInsBoxProfile, new Vector(1.0, 0.0, 0.0), 0.001, true)));
                positions.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 0.000001))
                {
                    // The same box mirrored in Z, covering the negative-Z lugs.
                    positions.Add(new Position((-0.5 * this.parClampWidth - this.parInsulationThickness), (0.5 * this.parBoltLength + this.parInsulationThickness), (-1.0 * this.parClampInsideDiameter / 2.0)));
                    positions.Add(new Position((-0.5 * this.parClampWidth - this.parInsulationThickness), (0.5 * this.parBoltLength + this.parInsulationThickness), (-1.0 * 0.5 * this.parClampLength - this.parInsulationThickness)));
                    positions.Add(new Position((-0.5 * this.parClampWidth - this.parInsulationThickness), ((-0.5 * this.parBoltLength) - this.parInsulationThickness), (-1.0 * 0.5 * this.parClampLength - this.parInsulationThickness)));
                    positions.Add(new Position((-0.5 * this.parClampWidth - this.parInsulationThickness), ((-0.5 * this.parBoltLength) - this.parInsulationThickness), (-1.0 * this.parClampInsideDiameter / 2.0)));
                    positions.Add(new Position((-0.5 * this.parClampWidth - this.parInsulationThickness), (0.5 * this.parBoltLength + this.parInsulationThickness), (-1.0 * this.parClampInsideDiameter / 2.0)));
                }
                else
                {
                    // Tiny placeholder mirrored in Z, added when there is no insulation.
                    positions.Add(new Position((-0.001), (0.001), (-0.001)));
                    positions.Add(new Position((-0.001), (0.001), (-0.002)));
                    positions.Add(new Position((-0.001), (-0.001), (-0.002)));
                    positions.Add(new Position((-0.001), (-0.001), (-0.001)));
                    positions.Add(new Position((-0.001), (0.001), (-0.001)));
                }
                LineString3d rightInsBoxProfile = Graphics3D.CreateLineString(positions);
                // The depth is chosen the same way as for the left box.
                this.m_Insulation.Outputs.Add("Right Box ", (UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 0.000001) ? Graphics3D.CreateProjection(rightInsBoxProfile, new Vector(1.0, 0.0, 0.0), this.parClampWidth + 2 * this.parInsulationThickness, true) : Graphics3D.CreateProjection(rightInsBoxProfile, new Vector(1.0, 0.0, 0.0), 0.001, true)));
            }
            catch
            {
                // Rethrows the caught exception with its original stack trace, so the caller sees
                // the failure unchanged. Outputs added before the failure are not removed.
                throw;
            }
        }
    }
}
