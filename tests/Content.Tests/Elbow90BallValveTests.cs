using System;
using System.Linq;
using Valnovex.SP3D.Common.Exceptions;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Xunit;
using static Content.Tests.Host;

namespace Content.Tests
{
    /// <summary>Elbow90Degree (folder 010) and BallValve (folder 012), evaluated as the example does.</summary>
    public class Elbow90BallValveTests
    {
        private static double EndX(Projection3d body) => ((Circle3d)body.Curve).Center.X + body.Direction.X / body.Direction.Length * body.Length;

        [Fact]
        public void ElbowBendAndPortsArePlacedFromFaceToCenter()
        {
            var elbow = Run(new[] { "Elbow90Degree", "1", "FacetoCenter=0.152", "InsulationThickness=0.025" }.Concat(Ports(0.1143, 0.1143)));
            var body = Output<Revolution3d>(elbow, "Physical", "Elbow");
            // Butt-weld ends: the bend radius is the face to center, the section circle sits at -R.
            AssertAt(body.Center, -0.152, 0.152, 0);
            AssertAt(((Circle3d)body.Curve).Center, -0.152, 0, 0);
            Assert.Equal(0.05715, ((Circle3d)body.Curve).Radius, 9);
            Assert.Equal(Math.PI / 2, body.SweepAngle, 9);
            var port1 = Output<PipeNozzle>(elbow, "Physical", "PNoz1");
            var port2 = Output<PipeNozzle>(elbow, "Physical", "PNoz2");
            AssertAt(port1.Location, -0.152, 0, 0);
            AssertAlong(port1.NormalVector, -1, 0, 0);
            AssertAt(port2.Location, 0, 0.152, 0);
            AssertAlong(port2.NormalVector, 0, 1, 0);
            Assert.Equal(0.05715 + 0.025, ((Circle3d)Output<Revolution3d>(elbow, "Insulation", "InsulatedBody").Curve).Radius, 9);

            // PDB 55 bent to 60 degrees: body and insulation start where nozzle 1 ends, R tan(A/2) from the centre.
            var bent = Run(new[] { "Elbow90Degree", "55", "FacetoCenter=0.2", "ElbowRadius=0.15", "Angle=1.0471975511965976", "InsulationThickness=0.025" }.Concat(Ports(0.1, 0.1)));
            double arcStart = 0.15 * Math.Tan(Math.PI / 6);
            var nozzle1 = Output<PipeNozzle>(bent, "Physical", "PNoz1");
            Assert.Equal(-arcStart, nozzle1.Location.X + nozzle1.Length, 9);
            AssertAt(((Circle3d)Output<Revolution3d>(bent, "Physical", "Elbow").Curve).Center, -arcStart, 0, 0);
            AssertAt(((Circle3d)Output<Revolution3d>(bent, "Insulation", "InsulatedBody").Curve).Center, -arcStart, 0, 0);
        }

        [Fact]
        public void ElbowPort2PiecesTakePort2sOwnData()
        {
            // PDB 1: the insulation bend keeps the physical radius F - max(flange) = 0.122.
            var flanged = Run(new[] { "Elbow90Degree", "1", "FacetoCenter=0.152", "InsulationThickness=0.025" }
                .Concat(Ports(0.1143, 0.1143, "Port1.FlangeOrHubThickness=0.02", "Port2.FlangeOrHubThickness=0.03", "Port1.FlangeOrHubOutsideDiameter=0.23", "Port2.FlangeOrHubOutsideDiameter=0.23")));
            AssertAt(Output<Revolution3d>(flanged, "Physical", "Elbow").Center, -0.122, 0.122, 0);
            AssertAt(Output<Revolution3d>(flanged, "Insulation", "InsulatedBody").Center, -0.122, 0.122, 0);

            // PDB 2222: the port 2 cone ends at half port 2's diameter at its face.
            var reducing = Run(new[] { "Elbow90Degree", "2222", "FacetoCenter=0.2", "InsulationThickness=0.025" }.Concat(Ports(0.1143, 0.0889)));
            Assert.Equal(0.04445, Output<Cone3d>(reducing, "Physical", "Cone2").TopRadius, 9);
            Assert.Equal(0.04445 + 0.025, Output<Cone3d>(reducing, "Insulation", "InsCone2").TopRadius, 9);

            // PDB 185 with no second tangent: nozzle 2 is as long as port 2's flange.
            var tangent = Run(new[] { "Elbow90Degree", "185", "Face1toCenter=0.2", "TangentLength1=0.05" }
                .Concat(Ports(0.1, 0.1, "Port1.FlangeOrHubThickness=0.02", "Port2.FlangeOrHubThickness=0.03")));
            Assert.Equal(0.03, Output<PipeNozzle>(tangent, "Physical", "PNoz2").Length, 9);
        }

        [Fact]
        public void ReducingElbowIsSkinnedAlongAnOuterGuideArc()
        {
            var elbow = Run(new[] { "Elbow90Degree", "10", "FacetoCenter=0.152" }.Concat(Ports(0.1143, 0.0889)));
            var body = Output<SweptBody3d>(elbow, "Physical", "Elbow");
            var guide = Assert.IsType<EllipticalArc3d>(body.Path);
            AssertAt(guide.Center, -0.152, 0.152, 0);
        }

        [Fact]
        public void ElbowLegsAndTheirInsulationEndWhereTheSweepStarts()
        {
            // PDB 3195: the port 1 leg and its insulation both run A in from the face.
            var elbow = Run(new[] { "Elbow90Degree", "3195", "FacetoCenter=0.2", "A=0.05", "InsulationThickness=0.025" }.Concat(Ports(0.1143, 0.0889)));
            Assert.Equal(-0.15, EndX(Output<Projection3d>(elbow, "Physical", "Output1")), 9);
            Assert.Equal(-0.15, EndX(Output<Projection3d>(elbow, "Insulation", "InsulatedBody")), 9);

            // PDB 2150/2151 (unequal faces): each tangent follows its own face, so leg 1 ends at the
            // bend start -R and leg 2 starts at R. R = F1 less the bevel (and, for 2151, the band a).
            double a = (0.1 - 0.074) / (2 * Math.Tan(52.5 * Math.PI / 180));
            foreach (var (basis, r) in new[] { ("2150", 0.2 - a), ("2151", 0.2 - 2 * a) })
            {
                var bevelled = Run(new[] { "Elbow90Degree", basis, "Face1toCenter=0.2", "Face2toCenter=0.3" }.Concat(Ports(0.1, 0.1)));
                Assert.Equal(-r + 0.00001, EndX(Output<Projection3d>(bevelled, "Physical", "Cylinder1")), 9);
                AssertAt(((Circle3d)Output<Projection3d>(bevelled, "Physical", "Cylinder2").Curve).Center, 0, r - 0.00001, 0);
            }
        }

        [Fact]
        public void UnlistedBasisGivesEachClassItsOwnAnswer()
        {
            var elbow = Run("Elbow90Degree", "999");
            Assert.Equal(ToDoMessageTypes.Warning, elbow.ToDoListMessage.Type);
            Assert.Contains("999", elbow.ToDoListMessage.Text);
            Assert.Throws<SymbolErrorException>(() => Run("BallValve", "999"));
        }

        [Fact]
        public void BallValveBodyPortsAndOperatorArePlacedFromInputs()
        {
            string[] args = new[] { "BallValve", "2198", "FacetoFace=0.3", "Width=0.2", "InsulationThickness=0.025" }
                .Concat(Ports(0.1143, 0.1143, "Port1.FlangeOrHubThickness=0.02", "Port2.FlangeOrHubThickness=0.02", "Port1.FlangeOrHubOutsideDiameter=0.23", "Port2.FlangeOrHubOutsideDiameter=0.23")).ToArray();
            var valve = Run(args.Concat(new[] { "Operator=Lever", "Operator.IJUAOffsetFrmValCen.OffsetFrmValCen=0" }));
            // The body runs between the flange backs, ±(F/2 - ft).
            var body = Output<Projection3d>(valve, "Physical", "LeftCone");
            AssertAt(((Circle3d)body.Curve).Center, -0.13, 0, 0);
            Assert.Equal(0.13, EndX(body), 9);
            Assert.Equal(0.05715, ((Circle3d)body.Curve).Radius, 9);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz1").Location, -0.15, 0, 0);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz2").Location, 0.15, 0, 0);
            // The operator sits at the valve centre; an unset offset becomes 0.75 x OD.
            var valveOperator = Output<ComponentOcc>(valve, "Physical", "ValveOperator");
            AssertAt(valveOperator.Origin, 0, 0, 0);
            Assert.Equal(0.75 * 0.1143, (double)valveOperator.GetPropertyValue("IJUAOffsetFrmValCen", "OffsetFrmValCen"), 9);
            Assert.Contains("MaintenaceBody", valve.AspectDefinitions.Single(a => a.Name == "Maintenance").Outputs.Select(o => o.Key));

            // Without an operator part, none is placed and the rest still stands.
            var bare = Run(args);
            Assert.DoesNotContain("ValveOperator", bare.AspectDefinitions.Single(a => a.Name == "Physical").Outputs.Select(o => o.Key));

            // PDB 2200 with one flanged and one plain end: the ports still sit at the faces, ±F/2.
            var unequal = Run(new[] { "BallValve", "2200", "FacetoFace=0.3", "Width=0.2" }.Concat(Ports(0.1, 0.1, "Port1.FlangeOrHubThickness=0.02")));
            AssertAt(Output<PipeNozzle>(unequal, "Physical", "PNoz1").Location, -0.15, 0, 0);
            AssertAt(Output<PipeNozzle>(unequal, "Physical", "PNoz2").Location, 0.15, 0, 0);

            // PDB 2459 with socket ends and no operator part: each port sits in from its end face by the depth less the offset, once.
            var socketed = Run(new[] { "BallValve", "2459", "EndtoEnd=0.3", "ValveFacetoFace=0.2" }.Concat(Ports(0.1, 0.1,
                "Port1.SeatingOrGrooveOrSocketDepth=0.02", "Port1.FlangeProjectionOrSocketOffset=0.003", "Port2.SeatingOrGrooveOrSocketDepth=0.02", "Port2.FlangeProjectionOrSocketOffset=0.003")));
            AssertAt(Output<PipeNozzle>(socketed, "Physical", "PNoz1").Location, -0.15 + 0.017, 0, 0);
            AssertAt(Output<PipeNozzle>(socketed, "Physical", "PNoz2").Location, 0.15 - 0.017, 0, 0);

            // PDB 2023 builds no bottom body, yet its nozzles keep their own names.
            var noBottom = Run(new[] { "BallValve", "2023", "FacetoFace=0.4", "Face1toCenter=0.15" }.Concat(Ports(0.1, 0.1)));
            AssertAt(Output<PipeNozzle>(noBottom, "Physical", "PNoz1").Location, -0.15, 0, 0);
            AssertAt(Output<PipeNozzle>(noBottom, "Physical", "PNoz2").Location, 0.25, 0, 0);

            // PDB 2232: the revolved body's profile ends where it starts, on the stem axis.
            var revolved = Run(new[] { "BallValve", "2232", "FacetoFace=0.3", "Width=0.2", "ValCenLineToBot=0.1" }.Concat(Ports(0.1, 0.1)));
            var profile = ((ComplexString3d)Output<Revolution3d>(revolved, "Physical", "ValveBody").Curve).Curves;
            Position first, last, unused;
            profile.First().EndPoints(out first, out unused);
            profile.Last().EndPoints(out unused, out last);
            AssertAt(last, first.X, first.Y, first.Z);
        }

        [Fact]
        public void BallValveJoinedBasis4167PlacesItsSidePorts()
        {
            var valve = Run(new[] { "BallValve", "4167", "FacetoFace=0.3", "Face1toCenter=0.12", "InletOutletXOffset=0.05", "InletOutletYOffset=0.08", "Operator=Lever" }
                .Concat(Ports(0.1, 0.1, "Port3.PipingOutsideDiameter=0.05", "Port4.PipingOutsideDiameter=0.05")));
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz1").Location, -0.12, 0, 0);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz2").Location, 0.18, 0, 0);
            var side = Output<PipeNozzle>(valve, "Physical", "PNoz3");
            AssertAt(side.Location, 0.07, 0, 0.08);
            Assert.Equal(0.08, side.Length, 9);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz4").Location, 0.07, 0, -0.08);
        }

        [Theory]
        [InlineData("1008", "SeattoSeat")]
        [InlineData("2264", "ValveFacetoCenter")]
        [InlineData("2461", "ValveFacetoCenter")]
        public void BallValveZeroChecksNameTheirInputs(string basis, string input)
        {
            var valve = Run(new[] { "BallValve", basis, input + "=0", "NippleLength=0.05", "Operator=Lever" }.Concat(Ports(0.1143, 0.1143)));
            Assert.Contains(input, valve.ToDoListMessage.Text);
        }

        [Fact]
        public void BallValveFlangeBoxesSitAtTheirOwnPortsOffset()
        {
            var valve = Run(new[] { "BallValve", "2267", "FacetoFace=0.3", "Width=0.2", "Operator=Lever" }
                .Concat(Ports(0.1143, 0.1143, "Port1.FlangeOrHubThickness=0.02", "Port2.FlangeOrHubThickness=0.02", "Port1.FlangeOrHubOutsideDiameter=0.23", "Port2.FlangeOrHubOutsideDiameter=0.23",
                    "Port1.FlangeProjectionOrSocketOffset=0.003", "Port2.FlangeProjectionOrSocketOffset=0.005")));
            var box = Output<Projection3d>(valve, "Physical", "RightCone");
            Assert.Equal(-0.15 + 0.003, ((LineString3d)box.Curve).StartPoint.X, 9);
            Assert.Equal(0.02, box.Length, 9);
        }
    }
}
