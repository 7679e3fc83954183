using System;
using System.Collections.ObjectModel;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Xunit;
using static Content.Tests.Host;

namespace Content.Tests
{
    /// <summary>Clamp (folder 036), evaluated as the example does.</summary>
    public class ClampTests
    {
        private static Collection<Position> Points(ICurve curve)
        {
            var points = new Collection<Position>();
            ((LineString3d)curve).GetPoints(ref points);
            return points;
        }

        [Fact]
        public void RingAndInsulationArePlacedFromDiameterWidthAndThickness()
        {
            var clamp = Run("Clamp", "2213", "ClampDiameter=0.2", "ClampWidth=0.05", "InsulationThickness=0.025");
            var ring = Output<Revolution3d>(clamp, "Physical", "ClampBody");
            // Rectangle x in [-W/2, W/2], y in [D/10, D/2], revolved a full turn about X.
            var points = Points(ring.Curve);
            AssertAt(points[1], -0.025, 0.1, 0);
            AssertAt(points[2], -0.025, 0.02, 0);
            AssertAlong(ring.Axis, 1, 0, 0);
            Assert.Equal(2 * Math.PI, ring.SweepAngle, 9);
            var insulation = Output<Projection3d>(clamp, "Insulation", "ClampBodyInsulation");
            AssertAt(((Circle3d)insulation.Curve).Center, -0.05, 0, 0);
            Assert.Equal(0.125, ((Circle3d)insulation.Curve).Radius, 9);
            Assert.Equal(0.1, insulation.Length, 9);
        }

        [Fact]
        public void NoInsulationGivesAMillimetrePlaceholder()
        {
            var insulation = Output<Projection3d>(Run("Clamp", "2213", "ClampDiameter=0.2", "ClampWidth=0.05"), "Insulation", "ClampBodyInsulation");
            AssertAt(((Circle3d)insulation.Curve).Center, -0.001, 0, 0);
            Assert.Equal(0.0005, ((Circle3d)insulation.Curve).Radius, 9);
            Assert.Equal(0.002, insulation.Length, 9);
        }

        [Fact]
        public void UnlistedBasisGivesTheNotSupportedWarning()
        {
            var clamp = Run("Clamp", "999");
            Assert.Equal(ToDoMessageTypes.Warning, clamp.ToDoListMessage.Type);
            Assert.Contains("999", clamp.ToDoListMessage.Text);
        }

        [Fact]
        public void Pdb2383BoltFourAndItsHeadLineUpWithTheOtherBolts()
        {
            var clamp = Run("Clamp", "2383", "ClampOutsideDiameter=0.2", "ClampWidth=0.1", "ClampLength=0.3", "BoltLength=0.1", "BoltDiameter=0.02");
            // Every bolt starts at y = -0.3 BoltLength - pi * 0.785 OD / 720.
            double y = -0.03 - Math.PI * 0.157 / 720.0;
            AssertAt(((Circle3d)Output<Projection3d>(clamp, "Physical", "Bolt 2").Curve).Center, 0.0325, y, 0.125);
            AssertAt(((Circle3d)Output<Projection3d>(clamp, "Physical", "Bolt 4").Curve).Center, 0.0325, y, -0.125);
            var head = Output<Revolution3d>(clamp, "Physical", "Bolt Head 4");
            var arc = (Arc3d)head.Curve;
            AssertAt(head.Center, 0.0325, y, -0.125);
            Position start, end;
            arc.EndPoints(out start, out end);
            // The dome's arc: start and end at 0.6 BoltDiameter from its centre.
            AssertAt(start, 0.0325, y, -0.113);
            AssertAt(end, 0.0325, y - 0.012, -0.125);
            AssertAt(arc.Center, 0.0325, y, -0.125);
        }

        [Fact]
        public void EarsRepeatAboutTheAxisAndCarryBoltsOnlyWithABoltDiameter()
        {
            string[] inputs = { "Clamp", "2384", "ClampOutsideDiameter=0.2", "ClampWidth=0.1", "ClampLength=0.3", "BoltLength=0.1", "NumberofBoltEars=3" };
            var plain = Run(inputs);
            // Without a bolt the ear box is 0.3 OD / ears wide, from the inner radius 0.4125 OD to L/2.
            AssertAt(Points(Output<Projection3d>(plain, "Physical", "Box").Curve)[0], -0.05, -0.02, 0.0825);
            // Ear 2 is the first box turned a third of a turn about X.
            double c = Math.Cos(2 * Math.PI / 3), s = Math.Sin(2 * Math.PI / 3);
            AssertAt(Points(Output<Projection3d>(plain, "Physical", "box1_1").Curve)[0], -0.05, -0.02 * c - 0.0825 * s, -0.02 * s + 0.0825 * c);
            var names = plain.AspectDefinitions.Single(a => a.Name == "Physical").Outputs.Select(o => o.Key).ToList();
            Assert.Equal(new[] { "ClampBody", "Box", "box1_1", "box1_2" }, names);
            var bolted = Run(inputs.Concat(new[] { "BoltDiameter=0.01" }));
            // With a bolt the first ear's bolt starts at y = -0.45 BoltLength + 0.6 d, z = OD/2 + (L - OD)/4.
            AssertAt(((Circle3d)Output<Projection3d>(bolted, "Physical", "Bolt").Curve).Center, 0, -0.039, 0.125);
            AssertAt(((Circle3d)Output<Projection3d>(bolted, "Physical", "bolt2_1").Curve).Center, 0, -0.039 * c - 0.125 * s, -0.039 * s + 0.125 * c);
        }

        [Fact]
        public void Pdb2382RightLugInsulationOutlinesOnlyItsOwnSide()
        {
            var clamp = Run("Clamp", "2382", "ClampOutsideDiameter=0.2", "ClampInsideDiameter=0.16", "ClampLength=0.3", "BoltLength=0.1", "BoltLugWidth=0.03", "InsulationThickness=0.02");
            // One closed five-point outline on the negative-z side: z from -(ID/2 + 0.1 (OD - ID)) to -(L/2 + t).
            var points = Points(Output<Projection3d>(clamp, "Insulation", "Right Box ").Curve);
            Assert.Equal(5, points.Count);
            AssertAt(points[0], -0.035, 0.07, -0.084);
            AssertAt(points[1], -0.035, 0.07, -0.17);
        }

        [Fact]
        public void Pdb3048BlockIsProjectedAcrossTheWidthFromItsPlane()
        {
            var clamp = Run("Clamp", "3048", "ClampOutsideDiameter=0.2", "ClampInsideDiameter=0.16", "ClampWidth=0.1", "ClampLength=0.3");
            var block = Output<Projection3d>(clamp, "Physical", "Output4_1");
            // Chamfer = (L - ID) / 2 = 0.07; the first edge rises at z = -L/2 to 0.3 ID - chamfer/2.
            var first = (Line3d)((ComplexString3d)block.Curve).Curves[0];
            Position start, end;
            first.EndPoints(out start, out end);
            AssertAt(start, -0.05, 0, -0.15);
            AssertAt(end, -0.05, 0.013, -0.15);
            AssertAlong(block.Direction, 1, 0, 0);
            Assert.Equal(0.1, block.Length, 9);
        }
    }
}
