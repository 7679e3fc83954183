/*
 * Builds the 3D geometry of a pipe clamp from a handful of dimension fields and files each solid
 * under one of two aspects: physical and insulation. The physical aspect gets a ring made of four
 * partial revolutions of two mirrored profiles, then four boxes, four hexagonal nuts, four bolt
 * shanks and four rounded bolt heads. All of these are placed by the same width, length, bolt and
 * diameter fields. The insulation aspect gets a fully revolved ring and two boxes. Their size
 * grows by the insulation thickness when it is above 1e-6; otherwise they are built from fixed
 * coordinates of a millimetre or two. RunPDB2383 does all of this in one pass and reuses one
 * position list, one matrix and one vector between shapes, so the clears and resets between steps
 * matter.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;

    [VariableOutputs]
    [CacheOption(CacheOptionType.DataCached)]
    [SymbolVersion("1.0.0.1")]
    public class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// Insulation thickness. Every insulation shape tests it against 1e-6 to choose between a
        /// profile grown by this thickness and a fixed small one.
        /// </summary>
        private double parInsulationThickness;

        private double parClampLength;

        private double parClampWidth;

        private double parBoltLength;

        private double parBoltDiameter;

        /// <summary>
        /// Written inside RunPDB2383 as 0.785 × outside diameter before the insulation shapes read
        /// it. It therefore holds the same value as the local num used for the physical ring.
        /// </summary>
        private double parClampInsideDiameter;

        private double parClampOutsideDiameter;

        /// <summary>
        /// Collects every physical solid under string keys. Several keys end in a space, and that
        /// space is part of the key.
        /// </summary>
        [SymbolOutput("ClampBody", "Clamp Body ")]
        [Aspect("Physical", "Physical", AspectID.Physical)]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Collects the insulation solids: one revolved ring and two projected boxes.
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("ClampBodyInsulation", "Clamp Body Insulation")]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// Adds every output in a fixed order: ring quarters, boxes, nuts, bolts, bolt heads, then
        /// the insulation. Any exception is rethrown to the caller.
        /// </summary>
        private void RunPDB2383(SP3DConnection connection)
        {
            try
            {
                Clamp pipeComponent = this;
                string[] strArray = new string[] { "ClampOutsideDiameter" };
                // Only the outside diameter name is passed to the zero-value check. Width, length
                // and the bolt fields are not listed there.
                UtilityFunctions.CheckParameterForZeroValues(pipeComponent, strArray);
                Collection<Position> positions = new Collection<Position>();
                // Inner diameter of the ring, 0.785 × outside diameter; for example, an outside
                // diameter of 0.2 gives num = 0.157 and an inner radius of 0.0785.
                double num = 0.785 * parClampOutsideDiameter;
                // Closed profile in the XY plane at z = 0, with its first and last points equal.
                // With width 0.1 and outside diameter 0.2 the points run (-0.05,0.0785),
                // (-0.05,0.09), (-0.04,0.1), (0.005,0.1), (0.015,0.09), (0.05,0.09), (0.05,0.0785)
                // and back to the start.
                positions.Add(new Position(-parClampWidth / 2, num / 2, 0));
                positions.Add(new Position(-parClampWidth / 2, (0.9 * parClampOutsideDiameter) / 2, 0));
                positions.Add(new Position(-(parClampWidth / 2 - 0.1 * parClampWidth), parClampOutsideDiameter / 2, 0));
                positions.Add(new Position(0.05 * parClampWidth, parClampOutsideDiameter / 2, 0));
                positions.Add(new Position(0.15 * parClampWidth, (0.9 * parClampOutsideDiameter) / 2, 0));
                positions.Add(new Position(parClampWidth / 2, (0.9 * parClampOutsideDiameter) / 2, 0));
                positions.Add(new Position(parClampWidth / 2, num / 2, 0));
                positions.Add(new Position(-parClampWidth / 2, num / 2, 0));
                LineString3d lineString3d = Graphics3D.CreateLineString(positions);
                // Sweeps the profile about the X axis through the origin by the fixed angle given
                // here.
                Revolution3d revolution3d = Graphics3D.CreateRevolution(lineString3d, new Vector(1, 0, 0), new Position(0, 0, 0), 1.562069680534925, true);
                m_Physical.Outputs.Add("ClampBody", revolution3d);
                // Same profile and angle but about -X, so this sweep runs the other way from the z
                // = 0 plane and mirrors the first one.
                revolution3d = Graphics3D.CreateRevolution(lineString3d, new Vector(-1, 0, 0), new Position(0, 0, 0), 1.562069680534925, true);
                m_Physical.Outputs.Add("LeftTop Clamp ", revolution3d);
                // The list is cleared and refilled with the same points, each with its Y negated,
                // so the next two sweeps form the lower half of the ring.
                positions.Clear();
                positions.Add(new Position(-parClampWidth / 2, -num / 2, 0));
                positions.Add(new Position(-parClampWidth / 2, (-0.9 * parClampOutsideDiameter) / 2, 0));
                positions.Add(new Position(-(parClampWidth / 2 - 0.1 * parClampWidth), -parClampOutsideDiameter / 2, 0));
                positions.Add(new Position(0.05 * parClampWidth, -parClampOutsideDiameter / 2, 0));
                positions.Add(new Position(0.15 * parClampWidth, (-0.9 * parClampOutsideDiameter) / 2, 0));
                positions.Add(new Position(parClampWidth / 2, (-0.9 * parClampOutsideDiameter) / 2, 0));
                positions.Add(new Position(parClampWidth / 2, -num / 2, 0));
                positions.Add(new Position(-parClampWidth / 2, -num / 2, 0));
                lineString3d = Graphics3D.CreateLineString(positions);
                revolution3d = Graphics3D.CreateRevolution(lineString3d, new Vector(1, 0, 0), new Position(0, 0, 0), 1.562069680534925, true);
                m_Physical.Outputs.Add("RightBottom Clamp ", revolution3d);
                revolution3d = Graphics3D.CreateRevolution(lineString3d, new Vector(-1, 0, 0), new Position(0, 0, 0), 1.562069680534925, true);
                m_Physical.Outputs.Add("LeftBottom Clamp ", revolution3d);
                positions.Clear();
                // Box outline in the plane x = -width/2, lifted off y = 0 by π × num / 720. With
                // num = 0.157 that offset is about 0.000685. The outline runs from z = num/2 out
                // to half the clamp length, rises 0.3 × bolt length in Y, and trims half a bolt
                // diameter off its outer corner.
                positions.Add(new Position(-0.5 * parClampWidth, 3.1415926535897931 * num / 720, num / 2));
                positions.Add(new Position(-0.5 * parClampWidth, 3.1415926535897931 * num / 720 + 0.3 * parBoltLength, num / 2));
                positions.Add(new Position(-0.5 * parClampWidth, 3.1415926535897931 * num / 720 + 0.3 * parBoltLength, 0.5 * parClampLength));
                positions.Add(new Position(-0.5 * parClampWidth, 3.1415926535897931 * num / 720, 0.5 * parClampLength - 0.5 * parBoltDiameter));
                positions.Add(new Position(-0.5 * parClampWidth, 3.1415926535897931 * num / 720, num / 2));
                lineString3d = Graphics3D.CreateLineString(positions);
                // Extruding along +X by the full width makes the box span x from -width/2 to
                // +width/2.
                Projection3d projection3d = Graphics3D.CreateProjection(lineString3d, new Vector(1, 0, 0), parClampWidth, true);
                m_Physical.Outputs.Add("leftTop Box ", projection3d);
                // A fresh projection is built each time, because each one is then transformed in
                // place.
                projection3d = Graphics3D.CreateProjection(lineString3d, new Vector(1, 0, 0), parClampWidth, true);
                Matrix4X4 matrix4X4 = new Matrix4X4();
                // A half turn about Y maps (x,y,z) to (-x,y,-z), moving the copy to the negative-Z
                // side.
                matrix4X4.Rotate(3.1415926535897931, new Vector(0, 1, 0));
                projection3d.Transform(matrix4X4);
                m_Physical.Outputs.Add("RightTop Box ", projection3d);
                projection3d = Graphics3D.CreateProjection(lineString3d, new Vector(1, 0, 0), parClampWidth, true);
                // The matrix is reset to identity before each new transform is built, so the
                // earlier rotation does not carry into this one.
                matrix4X4.SetIdentity();
                // A half turn about Z maps (x,y,z) to (-x,-y,z), flipping this copy below the XZ
                // plane.
                matrix4X4.Rotate(3.1415926535897931, new Vector(0, 0, 1));
                projection3d.Transform(matrix4X4);
                m_Physical.Outputs.Add("LeftBottom Box ", projection3d);
                projection3d = Graphics3D.CreateProjection(lineString3d, new Vector(1, 0, 0), parClampWidth, true);
                matrix4X4.SetIdentity();
                matrix4X4.Rotate(3.1415926535897931, new Vector(0, 0, 1));
                projection3d.Transform(matrix4X4);
                // The second half turn, about -Y, follows the Z turn. Together they map (x,y,z) to
                // (x,-y,-z), so this box lies below the plane on the negative-Z side.
                matrix4X4.SetIdentity();
                matrix4X4.Rotate(3.1415926535897931, new Vector(0, -1, 0));
                projection3d.Transform(matrix4X4);
                m_Physical.Outputs.Add("RightBottom Box ", projection3d);
                SymbolGeometryHelper symbolGeometryHelper = new SymbolGeometryHelper();
                // The helper is set to the origin with X and Y orientation vectors before each
                // polygon is created, so every nut starts from the same placement.
                UtilityFunctions.SetPosOrien(ref symbolGeometryHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                // Six-sided prism of size parBoltDiameter and depth 0.1 × bolt length.
                Projection3d projection3d1 = Graphics3D.CreatePolygon(ref symbolGeometryHelper, 6L, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix4X4.SetIdentity();
                Vector vector = new Vector(0, 0, 1);
                // Quarter turn about Z applied to the nut before it is moved.
                matrix4X4.Rotate(1.5707963267948966, vector);
                projection3d1.Transform(matrix4X4);
                matrix4X4.SetIdentity();
                // Nut 1 sits at x = -0.175 × width, y = 0.3 × bolt length, z = half length - 1.25
                // × bolt diameter. With length 0.3 and bolt diameter 0.02 that z is 0.15 - 0.025 =
                // 0.125.
                vector.Set(-0.175 * parClampWidth, 0.3 * parBoltLength, 0.5 * parClampLength - 1.25 * parBoltDiameter);
                // The vector is reused as the translation, so after this line it no longer holds
                // the rotation axis (0,0,1).
                matrix4X4.Translate(vector);
                projection3d1.Transform(matrix4X4);
                m_Physical.Outputs.Add("HexagonalNut1", projection3d1);
                UtilityFunctions.SetPosOrien(ref symbolGeometryHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                Projection3d projection3d2 = Graphics3D.CreatePolygon(ref symbolGeometryHelper, 6L, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix4X4.SetIdentity();
                // Restores the axis to (0,0,1), because the previous nut left the translation in
                // this vector; without this the rotation would turn about the wrong axis.
                vector.Set(0, 0, 1);
                matrix4X4.Rotate(1.5707963267948966, vector);
                projection3d2.Transform(matrix4X4);
                matrix4X4.SetIdentity();
                // Nut 2 shares nut 1's Y and Z but sits at x = 0.325 × width. The two X offsets
                // recur for every nut and bolt.
                vector.Set(0.325 * parClampWidth, 0.3 * parBoltLength, 0.5 * parClampLength - 1.25 * parBoltDiameter);
                matrix4X4.Translate(vector);
                projection3d2.Transform(matrix4X4);
                m_Physical.Outputs.Add("HexagonalNut2", projection3d2);
                UtilityFunctions.SetPosOrien(ref symbolGeometryHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                Projection3d projection3d3 = Graphics3D.CreatePolygon(ref symbolGeometryHelper, 6L, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix4X4.SetIdentity();
                vector.Set(0, 0, 1);
                matrix4X4.Rotate(1.5707963267948966, vector);
                projection3d3.Transform(matrix4X4);
                matrix4X4.SetIdentity();
                // Nuts 3 and 4 use the negated Z, placing them at the opposite end of the clamp
                // length.
                vector.Set(-0.175 * parClampWidth, 0.3 * parBoltLength, -0.5 * parClampLength + 1.25 * parBoltDiameter);
                matrix4X4.Translate(vector);
                projection3d3.Transform(matrix4X4);
                m_Physical.Outputs.Add("HexagonalNut3", projection3d3);
                UtilityFunctions.SetPosOrien(ref symbolGeometryHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                Projection3d projection3d4 = Graphics3D.CreatePolygon(ref symbolGeometryHelper, 6L, parBoltDiameter, 0.1 * parBoltLength, true);
                matrix4X4.SetIdentity();
                vector.Set(0, 0, 1);
                matrix4X4.Rotate(1.5707963267948966, vector);
                projection3d4.Transform(matrix4X4);
                matrix4X4.SetIdentity();
                vector.Set(0.325 * parClampWidth, 0.3 * parBoltLength, -0.5 * parClampLength + 1.25 * parBoltDiameter);
                matrix4X4.Translate(vector);
                projection3d4.Transform(matrix4X4);
                m_Physical.Outputs.Add("HexagonalNut4", projection3d4);
                // The shank runs along Y with diameter parBoltDiameter. It starts at y0 = -0.3 ×
                // bolt length - π × num / 720 and ends at y0 + bolt length - 0.6 × bolt diameter.
                // With bolt length 0.1, diameter 0.02 and num 0.157, it runs from about -0.030685
                // to 0.057315.
                ProfileCylinder3d profileCylinder3d = Graphics3D.CreateCylinder(new Position(-0.175 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, 0.5 * parClampLength - 1.25 * parBoltDiameter), new Position(-0.175 * parClampWidth, (-0.3 * parBoltLength - 3.1415926535897931 * num / 720) + parBoltLength - 0.6 * parBoltDiameter, 0.5 * parClampLength - 1.25 * parBoltDiameter), parBoltDiameter, true);
                m_Physical.Outputs.Add("Bolt 1", profileCylinder3d);
                // The arc's first point is the shank's start point. Its other two points lie 0.6 ×
                // bolt diameter from it, one along +Z and one along -Y. The normal is passed as
                // null.
                Arc3d arc3d = Graphics3D.CreateArc(new Position(-0.175 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, 0.5 * parClampLength - 1.25 * parBoltDiameter), (Vector)null, new Position(-0.175 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, 0.5 * parClampLength - 1.25 * parBoltDiameter + 0.6 * parBoltDiameter), new Position(-0.175 * parClampWidth, (-0.3 * parBoltLength - 3.1415926535897931 * num / 720) - 0.6 * parBoltDiameter, 0.5 * parClampLength - 1.25 * parBoltDiameter));
                // A full 2π turn of that arc about a Y-parallel axis through the shank start gives
                // a rounded head of radius 0.6 × bolt diameter, wider than the shank's radius of
                // half a diameter.
                Revolution3d revolution3d1 = Graphics3D.CreateRevolution(arc3d, new Vector(0, 1, 0), new Position(-0.175 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, 0.5 * parClampLength - 1.25 * parBoltDiameter), 6.2831853071795862, true);
                m_Physical.Outputs.Add("Bolt Head 1", revolution3d1);
                // Bolt 2 repeats bolt 1 at x = 0.325 × width.
                profileCylinder3d = Graphics3D.CreateCylinder(new Position(0.325 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, 0.5 * parClampLength - 1.25 * parBoltDiameter), new Position(0.325 * parClampWidth, (-0.3 * parBoltLength - 3.1415926535897931 * num / 720) + parBoltLength - 0.6 * parBoltDiameter, 0.5 * parClampLength - 1.25 * parBoltDiameter), parBoltDiameter, true);
                m_Physical.Outputs.Add("Bolt 2", profileCylinder3d);
                arc3d = Graphics3D.CreateArc(new Position(0.325 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, 0.5 * parClampLength - 1.25 * parBoltDiameter), (Vector)null, new Position(0.325 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, 0.5 * parClampLength - 1.25 * parBoltDiameter + 0.6 * parBoltDiameter), new Position(0.325 * parClampWidth, (-0.3 * parBoltLength - 3.1415926535897931 * num / 720) - 0.6 * parBoltDiameter, 0.5 * parClampLength - 1.25 * parBoltDiameter));
                revolution3d1 = Graphics3D.CreateRevolution(arc3d, new Vector(0, 1, 0), new Position(0.325 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, 0.5 * parClampLength - 1.25 * parBoltDiameter), 6.2831853071795862, true);
                m_Physical.Outputs.Add("Bolt Head 2", revolution3d1);
                // Bolts 3 and 4 repeat the first pair at the negated Z, matching nuts 3 and 4.
                profileCylinder3d = Graphics3D.CreateCylinder(new Position(-0.175 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, -0.5 * parClampLength + 1.25 * parBoltDiameter), new Position(-0.175 * parClampWidth, (-0.3 * parBoltLength - 3.1415926535897931 * num / 720) + parBoltLength - 0.6 * parBoltDiameter, -0.5 * parClampLength + 1.25 * parBoltDiameter), parBoltDiameter, true);
                m_Physical.Outputs.Add("Bolt 3", profileCylinder3d);
                arc3d = Graphics3D.CreateArc(new Position(-0.175 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, -0.5 * parClampLength + 1.25 * parBoltDiameter), (Vector)null, new Position(-0.175 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, -0.5 * parClampLength + 1.25 * parBoltDiameter + 0.6 * parBoltDiameter), new Position(-0.175 * parClampWidth, (-0.3 * parBoltLength - 3.1415926535897931 * num / 720) - 0.6 * parBoltDiameter, -0.5 * parClampLength + 1.25 * parBoltDiameter));
                revolution3d1 = Graphics3D.CreateRevolution(arc3d, new Vector(0, 1, 0), new Position(-0.175 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, -0.5 * parClampLength + 1.25 * parBoltDiameter), 6.2831853071795862, true);
                m_Physical.Outputs.Add("Bolt Head 3", revolution3d1);
                profileCylinder3d = Graphics3D.CreateCylinder(new Position(0.325 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, -0.5 * parClampLength + 1.25 * parBoltDiameter), new Position(0.325 * parClampWidth, (-0.3 * parBoltLength - 3.1415926535897931 * num / 720) + parBoltLength - 0.6 * parBoltDiameter, -0.5 * parClampLength + 1.25 * parBoltDiameter), parBoltDiameter, true);
                m_Physical.Outputs.Add("Bolt 4", profileCylinder3d);
                arc3d = Graphics3D.CreateArc(new Position(0.325 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, -0.5 * parClampLength + 1.25 * parBoltDiameter), (Vector)null, new Position(0.325 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, -0.5 * parClampLength + 1.25 * parBoltDiameter + 0.6 * parBoltDiameter), new Position(0.325 * parClampWidth, (-0.3 * parBoltLength - 3.1415926535897931 * num / 720) - 0.6 * parBoltDiameter, -0.5 * parClampLength + 1.25 * parBoltDiameter));
                revolution3d1 = Graphics3D.CreateRevolution(arc3d, new Vector(0, 1, 0), new Position(0.325 * parClampWidth, -0.3 * parBoltLength - 3.1415926535897931 * num / 720, -0.5 * parClampLength + 1.25 * parBoltDiameter), 6.2831853071795862, true);
                m_Physical.Outputs.Add("Bolt Head 4", revolution3d1);
                positions.Clear();
                // Sets the field to the same value as num, so the insulation ring's bore matches
                // the physical ring's.
                parClampInsideDiameter = 0.785 * parClampOutsideDiameter;
                // 1e-6 is the threshold: any thickness at or below it takes the else branch.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // Same eight-point outline as the physical ring, pushed outward by the
                    // thickness in X and in outer radius while the bore stays at the inside
                    // radius. With width 0.1 and thickness 0.01 the X extent becomes -0.06 to
                    // 0.06.
                    positions.Add(new Position(-parClampWidth / 2 - parInsulationThickness, parClampInsideDiameter / 2, 0));
                    positions.Add(new Position(-parClampWidth / 2 - parInsulationThickness, (0.9 * parClampOutsideDiameter) / 2 + parInsulationThickness, 0));
                    positions.Add(new Position(-(parClampWidth / 2 - 0.1 * parClampWidth + parInsulationThickness), parClampOutsideDiameter / 2 + parInsulationThickness, 0));
                    positions.Add(new Position(0.05 * parClampWidth + parInsulationThickness, parClampOutsideDiameter / 2 + parInsulationThickness, 0));
                    positions.Add(new Position(0.15 * parClampWidth + parInsulationThickness, (0.9 * parClampOutsideDiameter) / 2 + parInsulationThickness, 0));
                    positions.Add(new Position(parClampWidth / 2 + parInsulationThickness, (0.9 * parClampOutsideDiameter) / 2 + parInsulationThickness, 0));
                    positions.Add(new Position(parClampWidth / 2 + parInsulationThickness, parClampInsideDiameter / 2, 0));
                    positions.Add(new Position(-parClampWidth / 2 - parInsulationThickness, parClampInsideDiameter / 2, 0));
                }
                else
                {
                    // Fixed coordinates of one or two millimetres, independent of every clamp
                    // field, still give the insulation aspect a solid under the same key.
                    positions.Add(new Position(-0.002, 0.001, 0));
                    positions.Add(new Position(-0.002, 0.002, 0));
                    positions.Add(new Position(0.001, 0.002, 0));
                    positions.Add(new Position(0.002, 0.002, 0));
                    positions.Add(new Position(0.0015, 0.002, 0));
                    positions.Add(new Position(0.002, 0.002, 0));
                    positions.Add(new Position(0.002, 0.001, 0));
                    positions.Add(new Position(-0.002, 0.001, 0));
                }
                lineString3d = Graphics3D.CreateLineString(positions);
                // A full 2π revolution gives one continuous ring, where the physical body uses
                // four partial sweeps.
                revolution3d = Graphics3D.CreateRevolution(lineString3d, new Vector(1, 0, 0), new Position(0, 0, 0), 6.2831853071795862, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", revolution3d);
                positions.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // Outline in the plane x = -width/2 - thickness. It spans Y to ±(half bolt
                    // length + thickness) and Z from the inside radius out to half the length plus
                    // thickness.
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, parClampInsideDiameter / 2));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, 0.5 * parClampLength + parInsulationThickness));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, -(0.5 * parBoltLength) - parInsulationThickness, 0.5 * parClampLength + parInsulationThickness));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, -(0.5 * parBoltLength) - parInsulationThickness, parClampInsideDiameter / 2));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, parClampInsideDiameter / 2));
                }
                else
                {
                    // Fixed-size outline used when there is no measurable insulation.
                    positions.Add(new Position(-0.001, 0.001, 0.001));
                    positions.Add(new Position(-0.001, 0.001, 0.002));
                    positions.Add(new Position(-0.001, -0.001, 0.002));
                    positions.Add(new Position(-0.001, -0.001, 0.001));
                    positions.Add(new Position(-0.001, 0.001, 0.001));
                }
                lineString3d = Graphics3D.CreateLineString(positions);
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // Projecting by width + 2 × thickness from x = -width/2 - thickness makes the
                    // box end the same thickness past +width/2.
                    projection3d = Graphics3D.CreateProjection(lineString3d, new Vector(1, 0, 0), parClampWidth + 2 * parInsulationThickness, true);
                }
                else
                {
                    // Without insulation the outline is extruded only 0.001.
                    projection3d = Graphics3D.CreateProjection(lineString3d, new Vector(1, 0, 0), 0.001, true);
                }
                m_Insulation.Outputs.Add("left Box ", projection3d);
                positions.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    // Mirror of the left box in Z. Every Z value is negated so this box covers the
                    // negative-Z end.
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, -parClampInsideDiameter / 2));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, -(0.5 * parClampLength + parInsulationThickness)));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, -(0.5 * parBoltLength) - parInsulationThickness, -(0.5 * parClampLength + parInsulationThickness)));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, -(0.5 * parBoltLength) - parInsulationThickness, -parClampInsideDiameter / 2));
                    positions.Add(new Position(-0.5 * parClampWidth - parInsulationThickness, 0.5 * parBoltLength + parInsulationThickness, -parClampInsideDiameter / 2));
                }
                else
                {
                    // Fixed small outline with negated Z, used when thickness is not above 1e-6.
                    positions.Add(new Position(-0.001, 0.001, -0.001));
                    positions.Add(new Position(-0.001, 0.001, -0.002));
                    positions.Add(new Position(-0.001, -0.001, -0.002));
                    positions.Add(new Position(-0.001, -0.001, -0.001));
                    positions.Add(new Position(-0.001, 0.001, -0.001));
                }
                lineString3d = Graphics3D.CreateLineString(positions);
                // Same thickness test and extrusion lengths as the left box, so the two boxes stay
                // symmetric.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    projection3d = Graphics3D.CreateProjection(lineString3d, new Vector(1, 0, 0), parClampWidth + 2 * parInsulationThickness, true);
                }
                else
                {
                    projection3d = Graphics3D.CreateProjection(lineString3d, new Vector(1, 0, 0), 0.001, true);
                }
                m_Insulation.Outputs.Add("Right Box ", projection3d);
            }
            catch(Exception exc)
            {
                throw exc;
            }
        }
    }
}
