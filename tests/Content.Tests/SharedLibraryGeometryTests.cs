/*
 * Checks the solids, surfaces, curves and cross-section sweeps that Graphics3D, UtilityFunctions,
 * CrossSectionServices and CatalogStructHelper build, by calling them with small known inputs and
 * asserting positions, radii, lengths and directions to nine decimal places. Most tests start from
 * Helper(), whose active frame sits at x = 1, so expected x values carry that offset. Several
 * tests then check the helper's active position, to show a call left it alone or advanced it. The
 * private helpers cast returned objects to concrete curve types and read end points, vertices or
 * section curves; AssertAt and AssertAlong come in through the static import of Host. The
 * cross-section test adds an entry to the shared CatalogData table and removes it in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.ReferenceData.Middle.Services;
using Valnovex.SP3D.Structure.Middle.Services;
using Xunit;
using static Content.Tests.Host;

namespace Content.Tests
{
    /// <summary>Folder 018's standard shapes, surfaces, curve and cross-section helpers that no symbol calls.</summary>
    public class SharedLibraryGeometryTests
    {
        /// <summary>
        /// cos 30° ≈ 0.866: the height of an equilateral triangle of side 1, and the y of the point
        /// π/3 along a unit arc.
        /// </summary>
        private static readonly double Cos30 = Math.Cos(Math.PI / 6);

        /// <summary>A helper whose active frame is the global one moved to x = 1.</summary>
        private static SymbolGeometryHelper Helper()
        {
            // Any expected x that leaves out the active position would be off by exactly 1, which
            // keeps frame mistakes visible.
            var helper = new SymbolGeometryHelper();
            helper.ActivePosition = new Position(1, 0, 0);
            return helper;
        }

        /// <summary>
        /// Start and End cast to ICurve, so passing a non-curve throws InvalidCastException rather
        /// than failing an assertion.
        /// </summary>
        private static Position Start(object curve) { Position start, end; ((ICurve)curve).EndPoints(out start, out end); return start; }
        private static Position End(object curve) { Position start, end; ((ICurve)curve).EndPoints(out start, out end); return end; }
        /// <summary>
        /// GetPoints fills the collection passed by ref; an index past the last vertex throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static Position Point(object lineString, int index) { var points = new Collection<Position>(); ((LineString3d)lineString).GetPoints(ref points); return points[index]; }
        private static ICurve Section(object projection) => ((Projection3d)projection).Curve;

        /// <summary>
        /// Expects the projected section to be a Circle3d; the centre, radius and length are
        /// compared to nine decimal places.
        /// </summary>
        private static void AssertProjection(object projection, double x, double y, double z, double radius, double length)
        {
            var circle = (Circle3d)Section(projection);
            AssertAt(circle.Center, x, y, z);
            Assert.Equal(radius, circle.Radius, 9);
            Assert.Equal(length, ((Projection3d)projection).Length, 9);
        }

        /// <summary>Each curve of the profile starts where the one before ends.</summary>
        private static void AssertChained(ICurve profile)
        {
            // The profile must be a ComplexString3d. With zero or one curve the loop never runs,
            // so the check passes.
            var curves = ((ComplexString3d)profile).Curves;
            // Compares each curve's start with the end of the curve before it, to within 1e-9. The
            // message shows both points so a gap can be located.
            for (int i = 1; i < curves.Count; i++)
                Assert.True(End(curves[i - 1]).DistanceToPoint(Start(curves[i])) < 1e-9, "curve " + i + " starts at " + Start(curves[i]) + ", not at " + End(curves[i - 1]));
        }

        [Fact]
        public void HandwheelsAndHandlesStandOnTheirHub()
        {
            SymbolGeometryHelper helper = Helper();
            // Wheel diameter 0.3, height 0.1, then 0.02, 0.01 and four spokes; only the hub (item
            // 0) and the rim torus (item 1) are checked in detail.
            var wheel = Graphics3D.CreateHandWheelWithSpokes(ref helper, 0.3, 0.1, 0.02, 0.01, 4);
            Assert.Equal(6, wheel.Count);
            // The hub is a tenth of the wheel's diameter across and a fifth of its height along Y.
            AssertProjection(wheel[0], 1, 0, 0, 0.015, 0.02);
            AssertAlong(((Projection3d)wheel[0]).Direction, 0, 1, 0);
            var grip = (Torus3d)wheel[1];
            // The rim sits at y = 0.1 − 0.01 = 0.09, its tube radius below the height, and its
            // major radius is 0.3 / 2 − 0.01 = 0.14, so the outer edge of the tube meets the 0.3
            // diameter.
            AssertAt(grip.Center, 1, 0.09, 0);
            Assert.Equal(0.14, grip.MajorRadius, 9);
            Assert.Equal(0.01, grip.MinorRadius, 9);
            // The helper is passed by ref, yet the call leaves its active position where it was.
            AssertAt(helper.ActivePosition, 1, 0, 0);

            var withHandle = Graphics3D.CreateHandwheelWithHandle(ref helper, 0.3, 0.1, 0.05, 3);
            Assert.Equal(6, withHandle.Count);
            AssertProjection(withHandle[0], 1, 0, 0, 0.015, 0.03);
            // Item 5 is off the axis, at x = 1.135 and y = 0.085.
            AssertProjection(withHandle[5], 1.135, 0.085, 0, 0.015, 0.065);

            var tHandle = Graphics3D.CreateTHandleOperator(ref helper, 0.04, 0.2, 0.3, 0.05, 0.02);
            // The hub's radius is half of 0.04 and it is 0.05 long along Y.
            AssertProjection(tHandle[0], 1, 0, 0, 0.02, 0.05);
            // The stem starts at y = 0.05, where the hub ends, and runs 0.24 = 0.3 − 0.05 − 0.01,
            // stopping one bar radius below the 0.3 height.
            AssertProjection(tHandle[1], 1, 0.05, 0, 0.01, 0.24);
            // The cross bar is centred on the axis: it starts at x = 1 − 0.2 / 2 = 0.9, runs 0.2,
            // and sits at y = 0.3 − 0.01.
            AssertProjection(tHandle[2], 0.9, 0.29, 0, 0.01, 0.2);

            // Single() requires the handle to come back as exactly one swept body.
            var handle = (SweptBody3d)Graphics3D.CreateHandle(ref helper, 0.2, 0.1, 0.02).Single();
            // The path's corner and the first section both sit at x = 0.91, 0.01 (half the 0.02
            // diameter) inside x = 0.9. The corner is also 0.01 below y = 0.1.
            AssertAt(Point(handle.Path, 1), 0.91, 0.09, 0);
            AssertAt(((Circle3d)handle.Sections[0]).Center, 0.91, 0, 0);
        }

        [Fact]
        public void LugsHaveTheirFacesDepthApart()
        {
            SymbolGeometryHelper helper = Helper();
            // Lug of width 0.2 and height 0.1, thickness 0.02 and hole diameter 0.04. Its side
            // faces sit at z = ±0.01, centred on the helper's plane.
            var lug = Graphics3D.CreateLug(ref helper, 0.2, 0.1, 0.02, 0.04);
            AssertAt(((Plane3d)lug[0]).RootPoint, 0.9, 0, -0.01);
            AssertAt(((Plane3d)lug[1]).RootPoint, 0.9, 0, 0.01);
            // The outline starts at the left edge, x = 1 − 0.2 / 2 = 0.9, and its second curve
            // returns there, so the outline closes after two curves.
            AssertAt(Start(Section(lug[2])), 0.9, 0, -0.01);
            AssertAt(End(((ComplexString3d)Section(lug[2])).Curves[1]), 0.9, 0, -0.01);
            var hole = (Circle3d)((ComplexString3d)Section(lug[3])).Curves[0];
            // The hole is centred half the 0.1 height up and has radius 0.04 / 2 = 0.02.
            AssertAt(hole.Center, 1, 0.05, -0.01);
            Assert.Equal(0.02, hole.Radius, 9);

            var ring = Graphics3D.CreateCircularLugRing(ref helper, 0.2, 0.1);
            // Halves of the inputs give 0.1 and 0.05. The tube centre lies at their mean, 0.075,
            // and its radius is half their difference, 0.025. The revolution is centred on the
            // helper's origin.
            AssertAt(((Circle3d)ring.Curve).Center, 1.075, 0, 0);
            Assert.Equal(0.025, ((Circle3d)ring.Curve).Radius, 9);
            AssertAt(ring.Center, 1, 0, 0);
        }

        [Fact]
        public void PolygonsAndNutsHaveTheirFlatsAcrossTheWidth()
        {
            SymbolGeometryHelper helper = Helper();
            var polygons = new[] { Graphics3D.CreateHexagon(ref helper, 0.1, 0.02), Graphics3D.CreateOctagon(ref helper, 0.1, 0.02), Graphics3D.CreateDecagon(ref helper, 0.1, 0.02) };
            // Zip pairs each polygon with its side count. With 0.1 across the flats, the apothem
            // is 0.05 and half a side is 0.05·tan(π/n): 0.0289 for six sides, 0.0207 for eight,
            // 0.0162 for ten. The 0.02 depth is centred, giving z = −0.01.
            foreach (var (polygon, sides) in polygons.Zip(new[] { 6, 8, 10 }))
                AssertAt(Point(polygon.Curve, 0), 1.05, -0.05 * Math.Tan(Math.PI / sides), -0.01);
            // The 6L and 6.0 side counts select different overloads. With 0.1 as the side, 0.05 /
            // tan(π/6) ≈ 0.0866 is the hexagon's apothem.
            AssertAt(Point(Graphics3D.CreatePolygon(ref helper, 6L, 0.1, 0.2, true).Curve, 0), 1, 0.05 / Math.Tan(Math.PI / 6), 0.05);
            Assert.Equal(0.2, Graphics3D.CreatePolygon(ref helper, 6.0, 0.1, 0.2).Length);
            // The apex of an equilateral triangle with side 0.1 lies 0.1·cos 30° ≈ 0.0866 from its
            // base.
            AssertAt(Point(Graphics3D.CreateProjectedEquilateralTriangle(ref helper, 0.1, 0.02).Curve, 2), 1, 0.1 * Cos30, -0.01);

            // The nuts' inner faces are the distance between them apart.
            var bolt = Graphics3D.CreateBoltwithNut(ref helper, 0.02, 0.2, 0.015, 0.05);
            // The shank is centred 0.1 below the origin and is 0.2 long.
            AssertProjection(bolt[0], 1, -0.1, 0, 0.01, 0.2);
            // The first nut's profile is drawn at y = 0.04 and projected toward −Y. Its first
            // vertex lies 0.015 out along X, on a hexagon flat.
            AssertAt(Point(((Projection3d)bolt[1]).Curve, 0), 1.015, 0.04, -0.015 * Math.Tan(Math.PI / 6));
            AssertAlong(((Projection3d)bolt[1]).Direction, 0, -1, 0);
            // The second nut's profile starts at y = −0.025, half the 0.05 spacing below the
            // origin.
            Assert.Equal(-0.025, Point(((Projection3d)bolt[2]).Curve, 0).Y, 9);
            AssertAt(helper.ActivePosition, 1, 0, 0);
        }

        [Fact]
        public void ProfilesRunHeadToTailAndSpanTheirInputs()
        {
            SymbolGeometryHelper helper = Helper();
            // Each profile is revolved, so AssertChained checks that its curves meet end to end,
            // and the end point checks that it spans its inputs from the helper's origin.
            Revolution3d ellipsoid = Graphics3D.CreateFlatEllipsoid(ref helper, 0.3, 0.2, 0.1);
            AssertChained(ellipsoid.Curve);
            AssertAt(End(ellipsoid.Curve), 1.3, 0, 0);
            Revolution3d valve = Graphics3D.CreateValveBodyType1(ref helper, 0.3, 0.2, 0.1);
            AssertChained(valve.Curve);
            // The valve body's outline ends half its 0.3 length out, at x = 1.15.
            AssertAt(End(valve.Curve), 1.15, 0, 0);
            Revolution3d hemisphere = Graphics3D.CreateHemisphere(ref helper, 0.1);
            AssertChained(hemisphere.Curve);
            AssertAt(End(hemisphere.Curve), 1, 0.1, 0);
            Revolution3d head = Graphics3D.CreateCylinderwithElliipticalHead(ref helper, 0.2, 0.5, 0.4, null);
            AssertChained(head.Curve);
            AssertAt(End(head.Curve), 1, 0.5, 0);
            Revolution3d heads = Graphics3D.CreateCylinderwithElliipticalHeads(ref helper, 0.2, 0.6, 0.05);
            AssertChained(heads.Curve);
            // Overall length 0.6, centred on the origin, so the profile runs from y = −0.3 to y =
            // 0.3.
            AssertAt(Start(heads.Curve), 1, -0.3, 0);
            AssertAt(End(heads.Curve), 1, 0.3, 0);
            Revolution3d chamfered = Graphics3D.CreateChamferedCylinder(ref helper, 0.5, 0.2);
            AssertChained(chamfered.Curve);
            // The third curve of the chamfered outline starts at x = 1 + 0.5 / 2 and y = 0.18.
            AssertAt(Start(((ComplexString3d)chamfered.Curve).Curves[2]), 1.25, 0.18, 0);
            Projection3d box = Graphics3D.CreateChamferedBox(ref helper, 0.4, 0.2, 0.1);
            AssertChained(box.Curve);
            // The 0.1 depth is centred, so the box outline closes at z = −0.05.
            AssertAt(End(box.Curve), 0.82, 0, -0.05);
            Projection3d ellipse = Graphics3D.CreateProjectedEllipse(ref helper, 0.4, 0.1, 0.06);
            AssertChained(ellipse.Curve);
            Projection3d saddle = Graphics3D.CreateSaddle(ref helper, null, 0.1, 0.02, 0.05, 0, Math.PI / 2);
            AssertChained(saddle.Curve);
            AssertAt(End(((ComplexString3d)saddle.Curve).Curves[1]), 1, 0.12, -0.025);
            // Vertex 3 sits at half the 0.4 along X, the full 0.2 along Y, and half the 0.06 below
            // the plane.
            AssertAt(Point(Graphics3D.CreateProjectedShapeType1(ref helper, 0.4, 0.1, 0.2, 0.06).Curve, 3), 1.2, 0.2, -0.03);
            Revolution3d ring = Graphics3D.CreateProjectedRing(ref helper, 0.2, 0.1, 0.04);
            AssertAt(Point(ring.Curve, 1), 1.1, 0, -0.02);
            // The ring revolves about global Z, and its vertex 1 lies at x = 1 + 0.1, half the
            // 0.04 below the plane.
            AssertAlong(ring.Axis, 0, 0, 1);
        }

        [Fact]
        public void ElbowsPutTheirTangentsEitherSideOfTheBend()
        {
            SymbolGeometryHelper helper = Helper();
            // Face-to-centre 0.15, diameter 0.05, bend radius 0.1, quarter turn. Each tangent is
            // 0.15 − 0.1 = 0.05 long, and the first starts at x = 1 − 0.15 = 0.85.
            var elbow = Graphics3D.CreateSymmetricElbow(ref helper, 0.15, null, 0.05, 0.1, Math.PI / 2);
            Assert.Equal(3, elbow.Count);
            AssertProjection(elbow[0], 0.85, 0, 0, 0.025, 0.05);
            var bend = (Revolution3d)elbow[1];
            // The bend is centred one radius back along X and one radius up along Y from the
            // helper's origin.
            AssertAt(bend.Center, 0.9, 0.1, 0);
            Assert.Equal(Math.PI / 2, bend.SweepAngle, 9);
            // The second tangent starts at y = 0.1, where the bend ends, and runs 0.05 up along Y
            // to y = 0.15.
            AssertProjection(elbow[2], 1, 0.1, 0, 0.025, 0.05);
            AssertAlong(((Projection3d)elbow[2]).Direction, 0, 1, 0);
            AssertAt(helper.ActivePosition, 1, 0, 0);

            // Tangents and too small a radius: the radius is raised to half the diameter.
            elbow = Graphics3D.CreateAsymmetricElbow(ref helper, null, null, 0.02, 0.03, 0.05, 0.01, Math.PI / 2);
            // The radius of 0.01 becomes 0.05 / 2 = 0.025, so the 0.02 tangent starts at x = 1 −
            // 0.025 − 0.02 = 0.955.
            AssertProjection(elbow[0], 0.955, 0, 0, 0.025, 0.02);
            AssertAt(((Revolution3d)elbow[1]).Center, 0.975, 0.025, 0);
            // Face lengths only: the radius leaves the shorter face no tangent.
            elbow = Graphics3D.CreateAsymmetricElbow(ref helper, 0.1, 0.15, null, null, 0.05, null, Math.PI / 2);
            // Only two bodies come back: the bend and a single tangent.
            Assert.Equal(2, elbow.Count);
            // The bend reaches y = 0.1, and the tangent covers the rest of the 0.15 face: 0.15 −
            // 0.1 = 0.05.
            AssertProjection(elbow[1], 1, 0.1, 0, 0.025, 0.05);

            var reducing = Graphics3D.CreateReducingSymmetricElbow(ref helper, 0.15, null, 0.05, 0.04, 0.1, Math.PI / 2);
            Assert.Equal(3, reducing.Count);
            var skin = (SweptBody3d)reducing[1];
            // The bend is a swept body whose two circular sections step from the 0.05 to the 0.04
            // diameter.
            Assert.Equal(new[] { 0.025, 0.02 }, skin.Sections.Select(s => ((Circle3d)s).Radius));
            AssertAt(((Circle3d)skin.Sections[1]).Center, 1, 0.1, 0);
            AssertProjection(reducing[2], 1, 0.1, 0, 0.02, 0.05);
            reducing = Graphics3D.CreateReducingAsymmetricElbow(ref helper, null, null, null, null, 0.05, 0.04, 0.1, Math.PI / 2);
            // With every face and tangent length null, only the bend is built.
            Assert.Single(reducing);
        }

        [Fact]
        public void ToriFollowTheirBendFromTheHelpersFrame()
        {
            SymbolGeometryHelper helper = Helper();
            // Bend radius 1, quarter turn, diameter 0.1. The path has three straight legs, and the
            // first ends tan(π/8) ≈ 0.414 past x = 1.
            var mitred = (SweptBody3d)Graphics3D.CreateMiteredCircularTorus(ref helper, 2, 1, Math.PI / 2, 0.1).Single();
            var path = (ComplexString3d)mitred.Path;
            Assert.Equal(3, path.Curves.Count);
            AssertAt(End(path.Curves[0]), 1 + Math.Tan(Math.PI / 8), 0, 0);
            AssertAt(End(path), 2, 1, 0);
            // The circular section's radius is half the 0.1 diameter.
            Assert.Equal(0.05, ((Circle3d)mitred.Sections[0]).Radius, 9);

            var box = Graphics3D.CreateMiteredRectangularTorus(ref helper, 2, 1, Math.PI / 2, 0.1, 0.2);
            // Six bodies come back. Item 0 is the start face, item 1 the end face, and item 2 on
            // are side faces built as ruled surfaces.
            Assert.Equal(6, box.Count);
            var startFace = (Projection3d)box[0];
            // The start face spans ±0.1 along Y, half of 0.2. It sits at z = −0.05, half of 0.1
            // below the plane, and is projected along +Z.
            AssertAt(Start(startFace.Curve), 1, 0.1, -0.05);
            AssertAt(End(startFace.Curve), 1, -0.1, -0.05);
            AssertAlong(startFace.Direction, 0, 0, 1);
            // The end face starts at x = 2 − 0.1, one half-width inside x = 2, and at y = 1.
            AssertAt(Start(((Projection3d)box[1]).Curve), 1.9, 1, -0.05);
            // Each side face joins a path to its copy moved across the width.
            var side = (Ruled3d)box[2];
            Assert.Equal(-0.05, Start(side.FirstCurve).Z, 9);
            Assert.Equal(0.05, Start(side.SecondCurve).Z, 9);

            var rectangular = Graphics3D.CreateRectangularTorus(ref helper, 0.5, Math.PI / 2, 0.1, 0.2);
            // The revolution is centred the 0.5 radius up along Y. Its section starts at half of
            // 0.2 below the path and half of 0.1 above the plane.
            AssertAt(rectangular.Center, 1, 0.5, 0);
            AssertAt(Start(rectangular.Curve), 1, -0.1, 0.05);
        }

        [Fact]
        public void TruncatedAndEccentricBodiesAndTransitionsEndWhereTheirLengthsSay()
        {
            // This overload takes its start point and direction directly, with no helper. The
            // circle sits at the given point and the ellipse 0.2 along the given Y direction.
            Ruled3d truncated = Graphics3D.CreateTruncatedCylinder(new Position(1, 0, 0), 0.1, 0.3, 0.2, new Vector(0, 1, 0), 0, true);
            AssertAt(((Circle3d)truncated.FirstCurve).Center, 1, 0, 0);
            AssertAt(((Ellipse3d)truncated.SecondCurve).Center, 1, 0.2, 0);

            SymbolGeometryHelper helper = Helper();
            Ruled3d cone = Graphics3D.CreateEccentricCone(ref helper, 0.1, 0.05, 0.3, 0.02, true);
            var top = (Circle3d)((ComplexString3d)cone.SecondCurve).Curves[0];
            // The top circle is 0.3 along X and shifted 0.02 toward −Y, which is the eccentric
            // offset.
            AssertAt(top.Center, 1.3, -0.02, 0);
            Assert.Equal(0.05, top.Radius, 9);

            Ruled3d transition = Graphics3D.CreateCirculartoFlatOvalTransition(ref helper, 0.3, 0.2, 0.1, 0.15);
            // The round end has radius 0.15 / 2 = 0.075, and its outline starts at 45°, giving
            // 0.075·sin(π/4) ≈ 0.053 on both Y and Z.
            double corner = 0.075 * Math.Sin(Math.PI / 4);
            AssertAt(Start(transition.FirstCurve), 1, -corner, corner);
            AssertAt(Start(transition.SecondCurve), 1.3, -0.05, 0.05);
            // The flat-oval outline, 0.3 along X, starts and ends at the same corner, so it is
            // closed.
            AssertAt(End(transition.SecondCurve), 1.3, -0.05, 0.05);
        }

        [Fact]
        public void BoxesFacesEdgesAndTrapezoidsBoundTheirCorners()
        {
            var faces = Graphics3D.CreateBoxWithPlanes(new Position(0, 0, 0), new Position(1, 2, 3));
            // Expected outward normals, in the order the planes come back: −X, +X, −Y, +Y, −Z, +Z.
            var outward = new[] { new[] { -1, 0, 0 }, new[] { 1, 0, 0 }, new[] { 0, -1, 0 }, new[] { 0, 1, 0 }, new[] { 0, 0, -1 }, new[] { 0, 0, 1 } };
            for (int i = 0; i < 6; i++)
                AssertAlong(faces[i].Normal, outward[i][0], outward[i][1], outward[i][2]);
            // The corners are passed in reverse order. The twelve edges still make four of each
            // length 1, 2 and 3; lengths are rounded before grouping so float noise cannot split a
            // group.
            var edges = Graphics3D.CreateBoxEdges(new Position(1, 2, 3), new Position(0, 0, 0)).Cast<Line3d>().ToList();
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, edges.GroupBy(e => Math.Round(e.Length, 9)).Where(g => g.Count() == 4).Select(g => g.Key).OrderBy(l => l));
            // Face centres of the 1 × 2 × 3 box, in the order +X, −X, −Y, +Y, +Z, −Z. Each point
            // is rebuilt as a Position so the comparison uses Position's text form.
            Assert.Equal(new[] { "(1, 1, 1.5)", "(0, 1, 1.5)", "(0.5, 0, 1.5)", "(0.5, 2, 1.5)", "(0.5, 1, 3)", "(0.5, 1, 0)" },
                Graphics3D.CreatePointsOnBoxFaces(new Position(1, 2, 3), new Position(0, 0, 0)).Select(p => new Position(p.X, p.Y, p.Z).ToString()));

            var bottom = new Collection<Position> { new Position(-1, -1, 0), new Position(1, -1, 0), new Position(1, 1, 0), new Position(-1, 1, 0) };
            // The top is the bottom square scaled by half and raised to z = 1.
            var top = new Collection<Position>(bottom.Select(p => new Position(p.X / 2, p.Y / 2, 1)).ToList());
            var trapezoid = Graphics3D.CreateTrapezoidWithPlanes(top, bottom);
            AssertAlong(trapezoid[0].Normal, 0, 0, 1);
            AssertAlong(trapezoid[1].Normal, 0, 0, -1);
            // The −Y side leans inward, so its normal is along (0, −1, 0.5) rather than pure −Y.
            // Only the sign of Y is checked.
            Assert.True(trapezoid[2].Normal.Y < 0);
            // This overload takes the helper by value. The first outline sits at z = 0.5 with half
            // sizes 0.1 and 0.05; the second sits at z = 0 with half sizes 0.2 and 0.1.
            Ruled3d ruled = Graphics3D.CreateTrapezoid(Helper(), 0.4, 0.2, 0.2, 0.1, 0.5, true);
            AssertAt(Point(ruled.FirstCurve, 0), 0.9, -0.05, 0.5);
            AssertAt(Point(ruled.SecondCurve, 2), 1.2, 0.1, 0);

            // A string is projected on a plane along its own normal, or along the given vector.
            var line = new LineString3d(new Collection<Position> { new Position(0, 0, 1), new Position(1, 0, 1), new Position(1, 1, 1) });
            // With no plane given, the points at z = 1 come down to z = 0 along the string's
            // normal.
            AssertAt(Point(Graphics3D.GetProjectedLineStr(line, new Vector(0, 0, 1), null, null), 2), 1, 1, 0);
            // Moving (0, 0, 1) along (1, 0, 1) to the plane z = 0.5 takes −0.5 of that vector,
            // giving (−0.5, 0, 0.5).
            AssertAt(Point(Graphics3D.GetProjectedLineStr(line, new Vector(0, 0, 1), new Position(0, 0, 0.5), new Vector(1, 0, 1)), 0), -0.5, 0, 0.5);

            Projection3d volume = Graphics3D.CreateMaintenanceVolumeForInstrument(0.1, 0.2, 0.3, 0.4, 0.5, 0.6);
            // Vertex 2 of the outline is (−0.1, −0.4, 0.6), and the solid is projected 0.3.
            AssertAt(Point(volume.Curve, 2), -0.1, -0.4, 0.6);
            Assert.Equal(0.3, volume.Length, 9);
            // No length at all still gives a solid a tenth of a millimetre long.
            Assert.Equal(0.0001, Graphics3D.CreateMaintenanceVolumeForInstrument(0, 0, 0.3, 0.4, 0.5, 0.6).Length, 9);
        }

        [Fact]
        public void ProjectionFromTheHelperAdvancesItsPosition()
        {
            SymbolGeometryHelper helper = Helper();
            var circle = new Circle3d(new Position(1, 0, 0), new Vector(1, 0, 0), 0.1);
            // Projecting the circle 0.5 along its X normal moves the helper's active position the
            // same 0.5 along X.
            Assert.Equal(0.5, Graphics3D.CreateProjection(ref helper, circle, 0.5, true).Length);
            AssertAt(helper.ActivePosition, 1.5, 0, 0);
            // The revolution uses the moved position, (1.5, 0, 0), as its centre.
            AssertAt(((Revolution3d)Graphics3D.CreateRevolution(ref helper, circle, Math.PI, true)).Center, 1.5, 0, 0);
        }

        [Fact]
        public void BSplineSurfacesKeepTheirPolesInEveryForm()
        {
            var poles = new Collection<Position> { new Position(0, 0, 0), new Position(1, 0, 0), new Position(0, 1, 0), new Position(1, 1, 1) };
            // Each direction uses two poles and knots 0, 0, 1, 1, a single linear span.
            var knots = new Collection<double> { 0, 0, 1, 1 };
            var counts = new Collection<int> { 2, 2 };
            // Four overloads: counts with integer or boolean flags, and knot vectors without or
            // with weights of 1.
            var surfaces = new[]
            {
                Graphics3D.CreateBSplineSurface(2, counts, poles, 2, 2, 0, 0),
                Graphics3D.CreateBSplineSurface(2, counts, poles, 2, 2, false, false, 1, 1),
                Graphics3D.CreateBSplineSurface(2, 2, 2, 2, poles, knots, knots, false, false, false),
                Graphics3D.CreateBSplineSurface(2, 2, 2, 2, poles, new Collection<double> { 1, 1, 1, 1 }, knots, knots, false, false, false),
            };
            // The copy made from surfaces[0] is checked along with the four. Poles are compared as
            // text, in order.
            foreach (BSplineSurface3d surface in surfaces.Append(Graphics3D.CreateBSplineSurface(surfaces[0])))
                Assert.Equal(poles.Select(p => p.ToString()), surface.Poles.Select(p => p.ToString()));
            // A plane and an unrelated business object both give a surface with no poles.
            Assert.Empty(Graphics3D.CreateBSplineSurface(new Plane3d(new Position(), new Vector(0, 0, 1))).Poles);
            Assert.Empty(Graphics3D.CreateBSplineSurface(new PrivateBusinessObject()).Poles);
        }

        [Fact]
        public void SweepsHandTheirOptionsAndNormalsToTheGeometryService()
        {
            var trace = new Line3d(new Position(0, 0, 0), new Position(0, 0, 1));
            var section = new Circle3d(new Position(), new Vector(0, 0, 1), 0.1);
            int caps;
            var body = (SweptBody3d)Graphics3D.CreateBySingleSweepWCaps(trace, section, SkinningCornerOptions.Miter, SkinningBreakOptions.BreakPath, SkinningCrossSectionStart.StartAtTraceBeg, SkinningCrossSectionOrientation.ZOrientation, true, out caps).Single();
            // The operation text lists the four skinning options in order. With caps requested,
            // two caps are reported.
            Assert.Equal(("sweep Miter BreakPath StartAtTraceBeg ZOrientation", 2), (body.Operation, caps));
            // The trace and section objects are kept by reference, not copied.
            Assert.Same(trace, body.Path);
            Assert.Same(section, body.Sections.Single());
            // Without an orientation argument, TraditionalOrientation is recorded.
            Assert.EndsWith("TraditionalOrientation", ((SweptBody3d)Graphics3D.CreateBySingleSweepWCaps(trace, section, SkinningCornerOptions.Round, SkinningBreakOptions.DoNotBreak, SkinningCrossSectionStart.Start).Single()).Operation);
            Assert.Single(Graphics3D.CreateBySingleSweepWCaps(trace, section, SkinningCornerOptions.Round, SkinningBreakOptions.DoNotBreak, SkinningCrossSectionStart.Start, false));

            var start = new Normal(new Position(0, 0, 0), new Vector(0, 0, 1));
            // The six-number constructor builds the same kind of normal as a position plus a
            // vector: point (0, 0, 1), direction (0, 1, 0).
            var end = new Normal(0, 0, 1, 0, 1, 0);
            body = (SweptBody3d)Graphics3D.CreateBySingleSweepWCaps(trace, section, SkinningCornerOptions.Round, SkinningBreakOptions.DoNotBreak, ref start, ref end, false, out caps).Single();
            // Each normal is written as [x, y, z, dx, dy, dz]. With no cross-section start given,
            // StartAtTraceBeg is recorded, and without caps the count is 0.
            Assert.Equal(("sweep Round DoNotBreak StartAtTraceBeg TraditionalOrientation start [0, 0, 0, 0, 0, 1] end [0, 0, 1, 0, 1, 0]", 0), (body.Operation, caps));
            body = (SweptBody3d)Graphics3D.CreateBySingleSweepWCaps(trace, section, SkinningCornerOptions.Round, SkinningBreakOptions.DoNotBreak, SkinningCrossSectionStart.Transformed, SkinningCrossSectionOrientation.ZOrientation, ref start, ref end, true, out caps).Single();
            Assert.StartsWith("sweep Round DoNotBreak Transformed ZOrientation start", body.Operation);
            // A normal loads only a six-value array.
            end.LoadFromArray(new double[] { 1, 2, 3, 4, 5 });
            Assert.Equal(new double[] { 0, 0, 1, 0, 1, 0 }, end.ToArray());
            end.LoadFromArray(new double[] { 1, 2, 3, 4, 5, 6 });
            // Six values replace the position and direction in the same order that ToArray returns
            // them.
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6 }, end.ToArray());
        }

        [Fact]
        public void StringsThroughPointsAndRectanglesCloseOnTheirFirstCorner()
        {
            var points = new Collection<Position> { new Position(0, 0, 0), new Position(1, 0, 0), new Position(1, 1, 0) };
            // Both overloads, with and without a connection, give the same chain.
            foreach (ComplexString3d chain in new[] { Graphics3D.CreateComplexString(points), Graphics3D.CreateComplexString(new SP3DConnection(), points) })
            {
                // Three points give two segments, ending at the last point.
                Assert.Equal(2, chain.Curves.Count);
                AssertChained(chain);
                AssertAt(End(chain), 1, 1, 0);
            }
            // A single point gives no curves.
            Assert.Empty(Graphics3D.CreateComplexString(new Collection<Position> { new Position() }).Curves);

            Position c = new Position(1, 0, 0);
            // Each call gets its own vector instance.
            Func<Vector> y = () => new Vector(0, 1, 0), z = () => new Vector(0, 0, 1);
            // corners reads five vertices, the last of which repeats the first when the outline is
            // closed. complexCorners lists each curve's start, then the chain's end.
            Func<LineString3d, string> corners = line => string.Join(" ", Enumerable.Range(0, 5).Select(i => Point(line, i)));
            Func<ComplexString3d, string> complexCorners = chain => string.Join(" ", chain.Curves.Select(Start).Append(End(chain)));
            // Width 0.2 along Y and height 0.4 along Z, centred at c. The outline goes (+Y, +Z),
            // (−Y, +Z), (−Y, −Z), (+Y, −Z) and back to the first corner.
            const string Rectangle = "(1, 0.1, 0.2) (1, -0.1, 0.2) (1, -0.1, -0.2) (1, 0.1, -0.2) (1, 0.1, 0.2)";
            Assert.Equal(Rectangle, corners(Graphics3D.CreateRectangularLineString(0.2, 0.4, c, y(), z())));
            Assert.Equal(Rectangle, corners(Graphics3D.CreateRectangularLineString(new SP3DConnection(), 0.2, 0.4, c, y(), z())));
            Assert.Equal(Rectangle, complexCorners(Graphics3D.CreateRectangularComplexString(0.2, 0.4, c, y(), z())));
            Assert.Equal(Rectangle, complexCorners(Graphics3D.CreateRectangularComplexString(new SP3DConnection(), 0.2, 0.4, c, y(), z())));
            // The four lengths run from c: 0.1 toward +Y, 0.3 toward −Y, 0.2 toward +Z and 0.4
            // toward −Z.
            const string Eccentric = "(1, 0.1, 0.2) (1, -0.3, 0.2) (1, -0.3, -0.4) (1, 0.1, -0.4) (1, 0.1, 0.2)";
            Assert.Equal(Eccentric, corners(Graphics3D.CreateRectangularEccentricLineString(0.1, 0.2, 0.3, 0.4, c, y(), z())));
            Assert.Equal(Eccentric, corners(Graphics3D.CreateRectangularEccentricLineString(new SP3DConnection(), 0.1, 0.2, 0.3, 0.4, c, y(), z())));
        }

        [Fact]
        public void PositionsOnCurvesAndInCoordinateSystemsComeFromTheHost()
        {
            var arc = new Arc3d(new Position(0, 0, 0), new Vector(0, 0, 1), new Position(1, 0, 0), new Position(0, 1, 0));
            double start, end;
            InteropHelper.GetCurveParameters(arc, out start, out end);
            // A quarter arc about Z from (1, 0, 0) to (0, 1, 0) has parameters 0 to π/2.
            Assert.Equal(new[] { 0, Math.PI / 2 }, new[] { start, end });
            UtilityFunctions.GetCurveParams(arc, out start, out end);
            Assert.Equal(Math.PI / 2, end);
            // Parameter π/4 gives (cos π/4, sin π/4) = (√0.5, √0.5).
            AssertAt(InteropHelper.GetPositionOnCurve(arc, Math.PI / 4, false), Math.Sqrt(0.5), Math.Sqrt(0.5), 0);
            // From the end the distance is taken off the end parameter.
            AssertAt(UtilityFunctions.GetPositionOnCurve(arc, Math.PI / 6, true), 0.5, Cos30, 0);
            AssertAt(UtilityFunctions.GetMidPosition(new Position(0, 0, 0), new Position(1, 2, 3)), 0.5, 1, 1.5);

            var system = new CoordinateSystem();
            // Origin (1, 2, 3), local X along global Y, local Y along global −X, which makes local
            // Z = X × Y = global +Z.
            system.Matrix.Set(new Position(1, 2, 3), new Vector(0, 1, 0), new Vector(-1, 0, 0));
            Position position = new Position(1, 0, 0);
            Vector direction = new Vector(1, 0, 0);
            UtilityFunctions.GetPosAndDirwrtGCS(system, ref position, ref direction);
            // (1, 2, 3) plus 1 × (0, 1, 0) gives (1, 3, 3), and local X maps to global Y.
            AssertAt(position, 1, 3, 3);
            AssertAlong(direction, 0, 1, 0);
            position = new Position(0, 2, 1);
            UtilityFunctions.GetPosAndDirwrtGCS(system, ref position);
            // (1, 2, 3) + 2 × (−1, 0, 0) + 1 × (0, 0, 1) = (−1, 2, 4). This overload transforms
            // the position only.
            AssertAt(position, -1, 2, 4);
        }

        [Fact]
        public void ExtensionsCompareWithinTheLinearTolerance()
        {
            Assert.True(new Position(1, 2, 3).CheckEqualityWithtolerance(new Position(1 + 5e-7, 2, 3)));
            // A gap of 5e-7 counts as equal and a gap of 1e-5 does not, so the tolerance lies
            // between them.
            Assert.False(new Position(1, 2, 3).CheckEqualityWithtolerance(new Position(1, 2, 3.00001)));
            Assert.True(new Vector(1, 2, 3).Reverse().CheckEqualityWithtolerance(new Vector(-1, -2, -3)));
            Assert.False(new Vector(1, 0, 0).CheckEqualityWithtolerance(new Vector(2, 0, 0)));
            // 5e-7 reads as zero. The second entry is false because 1.0 is non-zero. The third is
            // true because 1 − 5e-7 equals 1 within tolerance, and the fourth is false because 1 +
            // 5e-7 is not strictly greater.
            Assert.Equal(new[] { true, false, true, false }, new[] { 5e-7.IsZero(), 2e-6.IsNonZero() && !1.0.IsNonZero(), 1.0.IsLessThanOrEqualTo(1 - 5e-7), 1.0.IsLessThan(1 + 5e-7) });
            Assert.Equal(new[] { true, false, true, true }, new[] { 1.0.IsGreaterThanOrEqualTo(1 + 5e-7), 1.0.IsGreaterThan(1 - 5e-7), 1.0.IsEqualTo(1 + 5e-7), 2.0.IsGreaterThan(1) });
            // An empty sequence is both all zero and all non-zero.
            Assert.True(new double[0].AreAllZero() && new double[0].AreAllNonZero());
            // The first argument is the value and the second is the tolerance, so AreAllZero(0, 1)
            // is false. AreAllNonZero(1, 0) is false because of the zero.
            Assert.Equal(new[] { true, false, true, false }, new[] { UtilityFunctions.AreAllZero(0, 1e-7), UtilityFunctions.AreAllZero(0, 1), UtilityFunctions.AreAllNonZero(1, 2), UtilityFunctions.AreAllNonZero(1, 0) });
        }

        [Fact]
        public void CrossSectionIsSweptAlongThePathFromItsCardinalPoint()
        {
            // The catalog table is static and shared, so the entry is added here and removed in
            // the finally block, even if an assertion fails.
            CatalogData.CrossSections[("AISC", "Duct")] = new CrossSection { Width = 0.4, Depth = 0.2 };
            try
            {
                double width, depth;
                UtilityFunctions.GetCrossSectionDimensions("AISC", "Duct", out width, out depth);
                var helper = new CatalogStructHelper();
                Assert.Equal(new[] { 0.4, 0.2, 0.4, 0.2 }, new[] { width, depth, helper.GetCrossSectionWidth("AISC", "Duct"), helper.GetCrossSectionDepth("AISC", "Duct") });
                CrossSection section = UtilityFunctions.GetCrossSection("AISC", "Duct");
                // A name missing from the catalog throws ArgumentException.
                Assert.Throws<ArgumentException>(() => UtilityFunctions.GetCrossSection("AISC", "Pipe"));

                var services = new CrossSectionServices();
                var path = new Line3d(new Position(1, 0, 0), new Position(3, 0, 0));
                // Reads the first four vertices of the swept section.
                Func<ISurface, string> corners = body => string.Join(" ", Enumerable.Range(0, 4).Select(i => Point(((SweptBody3d)body).Sections[0], i)));
                // Cardinal point 1 (bottom left) on the path; width across (global Y), depth up (global Z).
                var swept = (SweptBody3d)services.GetProjectedSurfaces(null, section, path, 1, false, 0, SweepOptions.SweepArcs).Single();
                // The path runs along +X, so the width goes across Y and the depth up Z from the
                // bottom-left corner at the path start.
                Assert.Equal("(1, 0, 0) (1, 0.4, 0) (1, 0.4, 0.2) (1, 0, 0.2)", corners(swept));
                // SweepArcs is recorded as CircularCorner, and the path is passed on as the same
                // object.
                Assert.Equal("sweep CircularCorner DoNotBreak StartAtTraceBeg TraditionalOrientation", swept.Operation);
                Assert.Same(path, swept.Path);
                // Mirrored about the path, centred, turned a quarter about the path.
                Assert.Equal("(1, 0, 0) (1, -0.4, 0) (1, -0.4, 0.2) (1, 0, 0.2)", corners(services.GetProjectedSurfaces(null, section, path, 1, true, 0, SweepOptions.None).Single()));
                // Cardinal point 5 centres the section, and a quarter turn swaps its axes: the 0.4
                // width now spans ±0.2 along Z and the 0.2 depth spans ±0.1 along Y.
                Assert.Equal("(1, 0.1, -0.2) (1, 0.1, 0.2) (1, -0.1, 0.2) (1, -0.1, -0.2)", corners(services.GetProjectedSurfaces(null, section, path, 5, false, Math.PI / 2, SweepOptions.None).Single()));
                // A vertical path takes global Y as up; end positions and normals go to the service.
                var riser = new Line3d(new Position(0, 0, 0), new Position(0, 0, 2));
                swept = (SweptBody3d)services.GetProjectedSurfaces(null, section, riser, 5, false, 0, new Position(0, 0, 0), new Vector(0, 0, 1), new Position(0, 0, 2), new Vector(0, 0, 1), SweepOptions.None).Single();
                // Centred on the vertical riser, the width spans ±0.2 along X and the depth ±0.1
                // along Y.
                Assert.Equal("(-0.2, -0.1, 0) (0.2, -0.1, 0) (0.2, 0.1, 0) (-0.2, 0.1, 0)", corners(swept));
                // SweepOptions.None is recorded as AverageCorner, with both end normals appended.
                Assert.Equal("sweep AverageCorner DoNotBreak StartAtTraceBeg TraditionalOrientation start [0, 0, 0, 0, 0, 1] end [0, 0, 2, 0, 0, 1]", swept.Operation);
                // With no start position, no end normals are recorded, even though a start vector
                // is given.
                Assert.DoesNotContain("start", ((SweptBody3d)services.GetProjectedSurfaces(null, section, riser, 5, false, 0, null, new Vector(0, 0, 1), null, null, SweepOptions.None).Single()).Operation);
                // Fixed orientation is recorded as ZOrientation.
                Assert.EndsWith("ZOrientation", ((SweptBody3d)services.GetProjectedSurfaces(null, section, riser, 5, false, 0, null, null, SweepOptions.None, SweepOrientation.Fixed).Single()).Operation);
            }
            finally
            {
                // Runs whether the block passed or threw, so the added section never stays behind
                // in the shared table.
                CatalogData.CrossSections.Remove(("AISC", "Duct"));
            }
        }
    }
}
