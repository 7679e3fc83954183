/*
 * Runs reducer, coupling, union, plug, ferrule, nipple, hose and slip-on flange symbols and checks
 * them against values computed by hand from catalog port data. Each test builds port inputs with
 * Host.Port, passes them and the dimensional inputs through the local Run overload, and reads
 * outputs by aspect and name. It then checks nozzle locations and lengths, body radii, insulation
 * growth, eccentric offsets and to-do messages. The shared Reducing port set is reused across
 * tests. A theory at the end runs every symbol with an unlisted number and expects the
 * not-supported warning.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Xunit;
using static Content.Tests.Host;

namespace Content.Tests
{
    /// <summary>Reducers, couplings, unions, plug, ferrule, nipple, hose and slip-on flange (folders 019,
    /// 020, 022, 025, 029, 033, 034, 038, 041, 042, 045), evaluated as the example does.</summary>
    public class ReducerCouplingTests
    {
        // Port 1: 0.168 OD (flange 0.02 thick, 0.28 OD); port 2: 0.114 OD (flange 0.015 thick, 0.22 OD).
        private static readonly IEnumerable<string> Reducing = Port(1, 0.168, 0.02, 0.28).Concat(Port(2, 0.114, 0.015, 0.22));

        /// <summary>
        /// Puts the symbol and number first, then the dimensional inputs, then the port fields.
        /// This overload hides Host.Run inside this class, so the call is qualified to reach Host's
        /// enumerable overload instead of calling itself.
        /// </summary>
        private static CustomSymbolDefinition Run(string symbol, string pdb, IEnumerable<string> ports, params string[] inputs)
            => Host.Run(new[] { symbol, pdb }.Concat(inputs).Concat(ports));

        /// <summary>
        /// Copies a line string's vertices into a new collection that GetPoints fills through its
        /// ref argument, so that tests can index the profile points.
        /// </summary>
        private static Collection<Position> Points(LineString3d line)
        {
            var points = new Collection<Position>();
            line.GetPoints(ref points);
            return points;
        }

        [Fact]
        public void ConcentricConeRunsBetweenTheFlangesFromPortToPortSize()
        {
            var reducer = Run("Concentric", "1", Reducing, "FacetoFace=0.3", "InsulationThickness=0.025");
            var cone = Output<Cone3d>(reducer, "Physical", "Reducer");
            // FacetoFace 0.3 puts the faces at ±0.15. The cone starts inside port 1's flange
            // (−0.15 + 0.02) and ends inside port 2's (0.15 − 0.015). Its radii are the half pipe
            // ODs 0.084 and 0.057.
            AssertAt(cone.BaseCenter, -0.15 + 0.02, 0, 0);
            AssertAt(cone.TopCenter, 0.15 - 0.015, 0, 0);
            Assert.Equal(0.084, cone.BaseRadius, 9);
            Assert.Equal(0.057, cone.TopRadius, 9);
            AssertAt(Output<PipeNozzle>(reducer, "Physical", "PNoz1").Location, -0.15, 0, 0);
            AssertAt(Output<PipeNozzle>(reducer, "Physical", "PNoz2").Location, 0.15, 0, 0);
            // The insulated cone's base radius is the physical radius grown by
            // InsulationThickness: 0.084 + 0.025 = 0.109.
            Assert.Equal(0.084 + 0.025, Output<Cone3d>(reducer, "Insulation", "InsulatedBody").BaseRadius, 9);
        }

        [Fact]
        public void ConcentricKeepsItsTwinsRulesForSocketInsulationSeatPortsAndLayingLength()
        {
            // A socket on port 1 gives a cylinder of the larger flange OD with insulation on both sides.
            var socket = Run("Concentric", "1", Reducing.Concat(new[] { "Port1.SeatingOrGrooveOrSocketDepth=0.01" }), "FacetoFace=0.3", "InsulationThickness=0.025");
            // Half of the larger flange OD grown by insulation on each side: (0.28 + 0.05) / 2 =
            // 0.165.
            Assert.Equal((0.28 + 2 * 0.025) / 2, Radius(Output<Projection3d>(socket, "Insulation", "InsulatedBody")), 9);
            // Seat to seat: both ports sit their offset beyond the seats, as on the eccentric twin.
            var seats = Run("Concentric", "3317", Reducing.Concat(Port(1, 0.168, 0.02, 0.28, "SeatingOrGrooveOrSocketDepth=0.01", "FlangeProjectionOrSocketOffset=0.002"))
                .Concat(Port(2, 0.114, 0.015, 0.22, "SeatingOrGrooveOrSocketDepth=0.01", "FlangeProjectionOrSocketOffset=0.002")), "SeattoSeat=0.2");
            // SeattoSeat 0.2 puts the seats at ±0.1, and each port's
            // FlangeProjectionOrSocketOffset of 0.002 moves its nozzle out to ±0.102.
            AssertAt(Output<PipeNozzle>(seats, "Physical", "PNoz1").Location, -0.102, 0, 0);
            AssertAt(Output<PipeNozzle>(seats, "Physical", "PNoz2").Location, 0.102, 0, 0);
            // Gives no length inputs at all, so basis 377 reports LayingLength in its to-do
            // message.
            var laying = Run("Concentric", "377", Reducing);
            Assert.Contains("LayingLength", laying.ToDoListMessage.Text);
        }

        [Fact]
        public void CouplingBodyTakesTheLargerFlangeAndPortsSitAtHalfFaceToFace()
        {
            var coupling = Run("Coupling", "1", Reducing, "FacetoFace=0.2", "InsulationThickness=0.025");
            var body = Output<Projection3d>(coupling, "Physical", "Body");
            // The body starts at −FacetoFace / 2 and runs the full 0.2. Its radius is half of the
            // larger flange OD (0.28 / 2 = 0.14).
            AssertAt(((Circle3d)body.Curve).Center, -0.1, 0, 0);
            Assert.Equal(0.2, body.Length, 9);
            Assert.Equal(0.14, Radius(body), 9);
            Assert.Equal(0.14 + 0.025, Radius(Output<Projection3d>(coupling, "Insulation", "InsulatedBody")), 9);
            AssertAt(Output<PipeNozzle>(coupling, "Physical", "PNoz1").Location, -0.1, 0, 0);
            AssertAt(Output<PipeNozzle>(coupling, "Physical", "PNoz2").Location, 0.1, 0, 0);
        }

        [Fact]
        public void EccentricOffsetsThePortsByHalfTheSizeDifferenceAndFilesItsInsulationAsInsulation()
        {
            var reducer = Run("Eccentric", "1", Reducing, "FacetoFace=0.2");
            // e is half the difference in ODs: (0.168 − 0.114) / 2 = 0.027. Each nozzle is shifted
            // e / 2 = 0.0135 in Y, the two in opposite directions.
            double e = (0.168 - 0.114) / 2;
            AssertAt(Output<PipeNozzle>(reducer, "Physical", "PNoz1").Location, -0.1, e / 2, 0);
            AssertAt(Output<PipeNozzle>(reducer, "Physical", "PNoz2").Location, 0.1, -e / 2, 0);
            var body = Output<Ruled3d>(reducer, "Physical", "Body");
            Assert.Equal(0.084, ((Circle3d)body.FirstCurve).Radius, 9);
            // Besides the aspect name, the insulation aspect's AspectID must be Insulation.
            Assert.Equal(AspectID.Insulation, reducer.AspectDefinitions.Single(a => a.Name == "Insulation").AspectID);
        }

        [Fact]
        public void EccentricOffsetOfWeldedEndsFollowsTheCatalogBasis()
        {
            var welded = Port(1, 0.168, 0, 0, "PipingInsideDiameter=0.15", "TerminationClass=10").Concat(Port(2, 0.114, 0, 0, "PipingInsideDiameter=0.1", "TerminationClass=10"));
            var ends = Run("Eccentric", "1", welded, "FacetoFace=0.2", "CatalogData.EccentricOffsetBasis=Ends");
            // With the Ends basis the inside diameters set the offset: (0.15 − 0.1) / 4 = 0.0125.
            // Without it the outside diameters are used: (0.168 − 0.114) / 4 = 0.0135.
            AssertAt(Output<PipeNozzle>(ends, "Physical", "PNoz1").Location, -0.1, (0.15 - 0.1) / 4, 0);
            var outside = Run("Eccentric", "1", welded, "FacetoFace=0.2");
            AssertAt(Output<PipeNozzle>(outside, "Physical", "PNoz1").Location, -0.1, (0.168 - 0.114) / 4, 0);
        }

        [Fact]
        public void EccentricFlangesThickerThanAThirdOfFaceToFaceTakePlainNozzlesAtBothEnds()
        {
            var reducer = Run("Eccentric", "2645", Port(1, 0.168, 0.08, 0.28).Concat(Port(2, 0.114, 0.08, 0.22)), "FacetoFace=0.2");
            // Both flanges are 0.08 thick, which is more than 0.2 / 3 ≈ 0.0667, so both nozzles
            // get zero length. With the thin Reducing flanges, port 2's nozzle is FacetoFace / 3
            // long.
            Assert.Equal(0, Output<PipeNozzle>(reducer, "Physical", "PNoz1").Length, 9);
            Assert.Equal(0, Output<PipeNozzle>(reducer, "Physical", "PNoz2").Length, 9);
            var thin = Run("Eccentric", "2645", Reducing, "FacetoFace=0.2");
            Assert.Equal(0.2 / 3, Output<PipeNozzle>(thin, "Physical", "PNoz2").Length, 9);
        }

        [Fact]
        public void Eccentric3316LimitsItsFlangeInsulationOnlyWhenTheInsulationIsThickLikeConcentric3317()
        {
            // With insulation thinner than the limits, each flange insulation runs flange thickness plus insulation.
            var ports = Port(1, 0.1, 0.015, 0.2).Concat(Port(2, 0.2, 0.02, 0.3));
            var reducer = Run("Eccentric", "3316", ports, "SeattoSeat=0.4", "InsulationThickness=0.025");
            // 0.015 + 0.025 = 0.04 for port 1 and 0.02 + 0.025 = 0.045 for port 2. The output
            // names differ between the ports and are used as they stand.
            Assert.Equal(0.015 + 0.025, Output<Projection3d>(reducer, "Insulation", "InsPort1").Length, 9);
            Assert.Equal(0.02 + 0.025, Output<Projection3d>(reducer, "Insulation", "InsulatedPort2").Length, 9);
        }

        [Fact]
        public void FerruleInsulationStepsFromTheFlangeToPortTwoAfterTheFerrule()
        {
            var ferrule = Run("Ferrule", "2072", Port(1, 0.06, 0.01, 0.1).Concat(Port(2, 0.05, 0.008, 0.09)), "FacetoFace=0.08", "FerruleThickness=0.005", "InsulationThickness=0.025");
            var noz1 = Output<PipeNozzle>(ferrule, "Physical", "PNoz1");
            // Port 1 sits at the origin with a nozzle that runs the whole FacetoFace (0.08) to
            // port 2.
            AssertAt(noz1.Location, 0, 0, 0);
            Assert.Equal(0.08, noz1.Length, 9);
            AssertAt(Output<PipeNozzle>(ferrule, "Physical", "PNoz2").Location, 0.08, 0, 0);
            var profile = Points((LineString3d)Output<Revolution3d>(ferrule, "Insulation", "InsulatedBody").Curve);
            // Profile point 2 is at the ferrule's thickness plus insulation (0.03) along X and at
            // half of port 1's flange OD plus insulation (0.075) up. Point 4 is at port 2's face,
            // at half its pipe OD plus insulation (0.05).
            AssertAt(profile[2], 0.005 + 0.025, 0.05 + 0.025, 0);
            AssertAt(profile[4], 0.08, 0.025 + 0.025, 0);
        }

        [Fact]
        public void HoseInsulationRunsBetweenTheFlangesInsideBothFaces()
        {
            var hose = Run("HoseConnection", "1", Port(1, 0.06, 0.03, 0.1).Concat(Port(2, 0.05, 0.02, 0.09)), "FacetoFace=0.4", "InsulationThickness=0.025");
            var noz1 = Output<PipeNozzle>(hose, "Physical", "PNoz1");
            AssertAt(noz1.Location, -0.2, 0, 0);
            // The faces are at ±0.2. Port 1's nozzle reaches across to the inside of port 2's
            // flange: 0.4 − 0.02 = 0.38.
            Assert.Equal(0.4 - 0.02, noz1.Length, 9);
            AssertAt(Output<PipeNozzle>(hose, "Physical", "PNoz2").Location, 0.2, 0, 0);
            var body = Output<Projection3d>(hose, "Insulation", "InsulatedBody");
            AssertAt(((Circle3d)body.Curve).Center, -0.2 + 0.03, 0, 0);
            // The insulation starts inside port 1's 0.03 flange and stops inside port 2's 0.02
            // flange, so it is 0.4 − 0.05 = 0.35 long.
            Assert.Equal(0.4 - 0.03 - 0.02, body.Length, 9);
        }

        [Fact]
        public void NippleBodyRunsFaceToFaceAndTheWrenchHexagonSitsAcrossTheOrigin()
        {
            var ports = Port(1, 0.06, 0.01, 0.1).Concat(Port(2, 0.06, 0.01, 0.1));
            var nipple = Run("Nipple", "1", ports, "FacetoFace=0.1");
            Assert.Equal(0.1, Output<Projection3d>(nipple, "Physical", "Body").Length, 9);
            Assert.Equal(0.03, Radius(Output<Projection3d>(nipple, "Physical", "Body")), 9);
            AssertAt(Output<PipeNozzle>(nipple, "Physical", "PNoz2").Location, 0.1, 0, 0);
            var hex = Run("Nipple", "2819", ports, "FacetoFace=0.1", "A=0.03", "B=0.02", "C=0.08");
            // With A = 0.03 and B = 0.02, port 2 is at A / 2 + B = 0.035. Port 1 is FacetoFace
            // before it, at −0.065.
            AssertAt(Output<PipeNozzle>(hex, "Physical", "PNoz1").Location, -(0.1 - 0.015 - 0.02), 0, 0);
            AssertAt(Output<PipeNozzle>(hex, "Physical", "PNoz2").Location, 0.015 + 0.02, 0, 0);
            var wrench = Output<Projection3d>(hex, "Physical", "Body2");
            Assert.Equal(0.03, wrench.Length, 9);
            var corners = Points((LineString3d)wrench.Curve);
            // Seven points: the six corners of the hexagon plus a closing point.
            Assert.Equal(7, corners.Count);
            // Every corner lies 0.08 × tan 30° ≈ 0.0462 from the X axis, which is the corner
            // radius of a hexagon 0.08 across flats. All corners sit on the plane X = −A / 2.
            Assert.All(corners, p => Assert.Equal(0.08 * Math.Tan(Math.PI / 6), Math.Sqrt(p.Y * p.Y + p.Z * p.Z), 9));
            Assert.All(corners, p => Assert.Equal(-0.015, p.X, 9));
        }

        [Fact]
        public void ReducingCouplingStepsFromPortOneToPortTwoAndTheEccentricFormKeepsTheBottomFlat()
        {
            var ports = Port(1, 0.06, 0.01, 0.1).Concat(Port(2, 0.05, 0.008, 0.09));
            var coupling = Run("ReducingCoupling", "3201", ports, "FacetoFace=0.2", "InsulationThickness=0.025");
            var body = Output<Projection3d>(coupling, "Physical", "Body");
            AssertAt(((Circle3d)body.Curve).Center, -0.1, 0, 0);
            // The straight part runs the first half of FacetoFace from −0.1, at half of port 1's
            // flange OD (0.05). The cone then narrows to half of port 2's flange OD (0.045) at
            // 0.05.
            Assert.Equal(0.1, body.Length, 9);
            Assert.Equal(0.05, Radius(body), 9);
            var cone = Output<Cone3d>(coupling, "Physical", "BodyPart2");
            AssertAt(cone.TopCenter, 0.05, 0, 0);
            Assert.Equal(0.045, cone.TopRadius, 9);
            AssertAt(Output<PipeNozzle>(coupling, "Physical", "PNoz2").Location, 0.1, 0, 0);
            var eccentric = Run("ReducingCoupling", "3202", ports, "FacetoFace=0.2");
            // The eccentric form drops port 2 by half the difference in flange OD: (0.1 − 0.09) /
            // 2 = 0.005.
            AssertAt(Output<PipeNozzle>(eccentric, "Physical", "PNoz2").Location, 0.1, -(0.1 - 0.09) / 2, 0);
        }

        [Fact]
        public void SlipOnFlangeSetsPortTwoBackByPortOnesCataloguedGapElsePortTwosOffset()
        {
            var ports = Port(1, 0.06, 0.02, 0.15, "Npd=2", "NpdUnitType=in", "EndStandard=21")
                .Concat(Port(2, 0.06, 0.012, 0.1, "Npd=3", "NpdUnitType=in", "EndStandard=22", "FlangeProjectionOrSocketOffset=0.004"));
            // Builds one setback table row keyed by Npd, unit and end standard, with a
            // CompanyPracticeGap of 0.003.
            string[] Setback(string npd, string endStandard) => new[] { "CatalogData.SlipOnFlangeSetback.Npd=" + npd, "CatalogData.SlipOnFlangeSetback.NpdUnitType=in",
                "CatalogData.SlipOnFlangeSetback.EndStandard=" + endStandard, "CatalogData.SlipOnFlangeSetback.CompanyPracticeGap=0.003" };
            var flange = Run("SlipOnFlange", "1", ports.Concat(Setback("2", "21")));
            AssertAt(Output<PipeNozzle>(flange, "Physical", "PNoz1").Location, 0, 0, 0);
            // The row matches port 1 (Npd 2 in, standard 21), so port 2 is set back by the 0.003
            // gap. The body cylinder is port 1's flange: 0.02 thick, radius 0.15 / 2.
            AssertAt(Output<PipeNozzle>(flange, "Physical", "PNoz2").Location, 0.003, 0, 0);
            var cylinder = Output<Projection3d>(flange, "Physical", "CylinderPort1");
            Assert.Equal(0.02, cylinder.Length, 9);
            Assert.Equal(0.075, Radius(cylinder), 9);
            // Port 2's own entry is not port 1's (not found); no table at all (not defined).
            AssertAt(Output<PipeNozzle>(Run("SlipOnFlange", "1", ports.Concat(Setback("3", "22"))), "Physical", "PNoz2").Location, 0.004, 0, 0);
            // Basis 20 is run without any setback table, so port 2 falls back to its own offset of
            // 0.004.
            AssertAt(Output<PipeNozzle>(Run("SlipOnFlange", "20", ports), "Physical", "PNoz2").Location, 0.004, 0, 0);
        }

        [Fact]
        public void UnionHeadNutRunsFromHalfToOneFaceToFace()
        {
            var union = Run("UnionHead", "1", Port(1, 0.06, 0.01, 0.1).Concat(Port(2, 0.05, 0.008, 0.09)), "FacetoFace=0.08", "InsulationThickness=0.025");
            var nut = Output<Projection3d>(union, "Physical", "Nut");
            // The nut starts halfway along FacetoFace (0.04) and runs to port 2's face.
            AssertAt(((Circle3d)nut.Curve).Center, 0.04, 0, 0);
            Assert.Equal(0.04, nut.Length, 9);
            Assert.Equal(0.06, Radius(nut), 9);
            Assert.Equal(0.08, Output<PipeNozzle>(union, "Physical", "PNoz1").Length, 9);
            AssertAt(Output<PipeNozzle>(union, "Physical", "PNoz2").Location, 0.08, 0, 0);
            // The insulation radius is half of port 1's flange OD plus the insulation: 0.05 +
            // 0.025 = 0.075.
            Assert.Equal((0.1 + 0.05) / 2, Radius(Output<Projection3d>(union, "Insulation", "InsulatedBody")), 9);
        }

        [Fact]
        public void UnionTailPortsAndItsStubShieldSizedLikeTheHeads()
        {
            var ports = Port(1, 0.06, 0.01, 0.1).Concat(Port(2, 0.05, 0.008, 0.09));
            var union = Run("UnionTail", "1", ports, "FacetoFace=0.08");
            Assert.Equal(0.08, Output<PipeNozzle>(union, "Physical", "PNoz1").Length, 9);
            var noz2 = Output<PipeNozzle>(union, "Physical", "PNoz2");
            AssertAt(noz2.Location, 0.08, 0, 0);
            // Port 2's nozzle is as long as its 0.008 flange.
            Assert.Equal(0.008, noz2.Length, 9);
            // Termination class 10 sets port 1 out by Length2; the shield takes the larger of pipe and flange OD.
            var stub = Run("UnionTail", "1036", ports.Concat(new[] { "Port1.TerminationClass=10" }), "Length1=0.03", "Length2=0.02", "InsulationThickness=0.025");
            var noz1 = Output<PipeNozzle>(stub, "Physical", "PNoz1");
            // Port 1 is placed at Length1 / 2 + Length2 = 0.015 + 0.02 = 0.035, and its nozzle is
            // Length2 long.
            AssertAt(noz1.Location, 0.015 + 0.02, 0, 0);
            Assert.Equal(0.02, noz1.Length, 9);
            Assert.Equal((0.1 + 0.05) / 2, Radius(Output<Projection3d>(stub, "Insulation", "InuslatedPort2")), 9);
        }

        [Fact]
        public void PlugBodyRunsFaceToEndFromItsOnePort()
        {
            var plug = Run("Plug", "1", Port(1, 0.06, 0.01, 0.1), "FacetoEnd=0.05", "InsulationThickness=0.025");
            var body = Output<Projection3d>(plug, "Physical", "Body");
            AssertAt(((Circle3d)body.Curve).Center, 0, 0, 0);
            Assert.Equal(0.05, body.Length, 9);
            Assert.Equal(0.03, Radius(body), 9);
            AssertAt(Output<PipeNozzle>(plug, "Physical", "PNoz1").Location, 0, 0, 0);
            var insulation = Output<Projection3d>(plug, "Insulation", "InsulatedBody");
            // The insulation covers the body plus one thickness beyond its end (0.05 + 0.025), at
            // the body radius plus the insulation (0.03 + 0.025).
            Assert.Equal(0.075, insulation.Length, 9);
            Assert.Equal(0.055, Radius(insulation), 9);
        }

        [Fact]
        public void PlugPortsNamedByOrderReachTheRightPorts()
        {
            var ports = Port(1, 0.06, 0.01, 0.1).Concat(Port(2, 0.05, 0.008, 0.09));
            var through = Run("Plug", "2093", ports, "Length=0.1");
            // Each nozzle reports the index of the port it was built for, and port 2 is placed at
            // Length.
            Assert.Equal(1, Output<PipeNozzle>(through, "Physical", "PNoz1").PortIndex);
            var noz2 = Output<PipeNozzle>(through, "Physical", "PNoz2");
            Assert.Equal(2, noz2.PortIndex);
            AssertAt(noz2.Location, 0.1, 0, 0);
            var domed = Run("Plug", "2094", ports, "Length=0.4");
            // Basis 2094 makes port 1's nozzle 0.4 × 0.05 = 0.02 long.
            Assert.Equal(0.4 * 0.05, Output<PipeNozzle>(domed, "Physical", "PNoz1").Length, 9);
        }

        [Theory]
        [InlineData("Concentric"), InlineData("Coupling"), InlineData("Eccentric"), InlineData("Ferrule"), InlineData("HoseConnection"), InlineData("Nipple")]
        [InlineData("ReducingCoupling"), InlineData("SlipOnFlange"), InlineData("UnionHead"), InlineData("UnionTail"), InlineData("Plug")]
        public void UnlistedBasisGivesTheNotSupportedWarning(string symbol)
        {
            // 9999 matches no basis, so every symbol must raise a Warning whose text names that
            // number.
            var part = Run(symbol, "9999", Reducing);
            Assert.Equal(ToDoMessageTypes.Warning, part.ToDoListMessage.Type);
            Assert.Contains("9999", part.ToDoListMessage.Text);
        }
    }
}
