/*
 * Checks the geometry that tee-family symbols (tees, eccentric and reducing tees, crosses,
 * laterals and true wyes) produce for a range of basis codes. Each test builds a list of strings:
 * the symbol name, a basis code, named inputs and port descriptions. It passes that list to Host,
 * takes named outputs from an aspect such as "Physical", "SimplePhysical" or "Insulation", and
 * compares positions, directions, lengths and radii with values worked out by hand from the
 * inputs. The only shared state is the static ReducingPorts sequence, which is lazily evaluated
 * and reused across tests. An unlisted basis gives a to-do warning, except for Lateral, which
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valnovex.SP3D.Common.Exceptions;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Xunit;
using static Content.Tests.Host;

namespace Content.Tests
{
    /// <summary>Tees, crosses, laterals and wyes (folders 021, 023, 030, 035, 040, 046), evaluated as the example does.</summary>
    public class TeeTests
    {
        /// <summary>
        /// Puts the arguments in the order symbol, basis, named inputs, then port strings, and
        /// passes them to the Host.Run overload that takes a sequence. Callers give ports before
        /// inputs, but the inputs still come first in the list that Host receives.
        /// </summary>
        private static CustomSymbolDefinition Run(string symbol, string pdb, IEnumerable<string> ports, params string[] inputs)
            => Host.Run(new[] { symbol, pdb }.Concat(inputs).Concat(ports));

        // Run ports 0.2 OD (flange 0.3), branch port 3 0.1 OD (flange 0.2).
        private static readonly IEnumerable<string> ReducingPorts = Port(1, 0.2, 0.02, 0.3).Concat(Port(2, 0.2, 0.02, 0.3)).Concat(Port(3, 0.1, 0.015, 0.2));

        /// <summary>
        /// Reads the radius of a body whose profile curve is a Circle3d, for both extrusions and
        /// revolutions. Any other body type throws ArgumentException carrying the type name. A
        /// non-circular curve fails at the cast instead.
        /// </summary>
        private static double RadiusOf(object body) => body switch
        {
            Projection3d p => ((Circle3d)p.Curve).Radius,
            Revolution3d r => ((Circle3d)r.Curve).Radius,
            _ => throw new ArgumentException(body.GetType().Name),
        };

        [Fact]
        public void EccentricReducingTeeOffsetsTheBranchByHalfTheSizeDifference()
        {
            // Run ports have a 0.2 OD, 0.02 flange thickness and 0.3 flange. The branch has a 0.1
            // OD, so the eccentric offset expected later is (0.2 − 0.1) / 2 = 0.05.
            var tee = Run("EccentricReducingTee", "1", ReducingPorts, "Face1toCenter=0.3", "Face2toCenter=0.25", "InsulationThickness=0.05");
            var noz1 = Output<PipeNozzle>(tee, "Physical", "PNoz1");
            AssertAt(noz1.Location, -0.3, 0, 0);
            // The run nozzle starts at Face1toCenter and spans twice that distance less port 1's
            // 0.02 flange thickness: 0.6 − 0.02 = 0.58.
            Assert.Equal(2 * 0.3 - 0.02, noz1.Length, 9);
            var noz3 = Output<PipeNozzle>(tee, "Physical", "PNoz3");
            // The branch port sits Face2toCenter (0.25) up the Y axis and is raised 0.05 in Z by
            // the size difference.
            AssertAt(noz3.Location, 0, 0.25, (0.2 - 0.1) / 2);
            AssertAlong(noz3.NormalVector, 0, 1, 0);
            var branch = Output<Projection3d>(tee, "Insulation", "InsulatedBranch");
            // The insulated branch shares the same 0.05 Z offset. Its radius is half of the branch
            // OD plus twice the insulation: (0.1 + 0.1) / 2 = 0.1.
            AssertAt(((Circle3d)branch.Curve).Center, 0, 0, 0.05);
            Assert.Equal((0.1 + 2 * 0.05) / 2, RadiusOf(branch), 9);
        }

        [Fact]
        public void CrossGenericPlacesFourPortsAndTapersToPortTwo()
        {
            // Port 2 alone is smaller, with a 0.15 OD and 0.03 flange thickness, so the taper
            // toward it can be measured.
            var ports = Port(1, 0.2, 0.02, 0.3).Concat(Port(2, 0.15, 0.03, 0.25)).Concat(Port(3, 0.2, 0.02, 0.3)).Concat(Port(4, 0.2, 0.02, 0.3));
            var cross = Run("CrossGeneric", "1", ports, "Face1toCenter=0.3", "Face2toCenter=0.35", "Face3toCenter=0.25", "Face4toCenter=0.2");
            // The run nozzle begins at −Face1toCenter, and its length equals that distance, 0.3.
            var main = Output<PipeNozzle>(cross, "Physical", "MainNozwithLen");
            AssertAt(main.Location, -0.3, 0, 0);
            Assert.Equal(0.3, main.Length, 9);
            // The other three ports sit at their own face distances: +X 0.35, +Y 0.25 and −Y 0.2.
            AssertAt(Output<PipeNozzle>(cross, "Physical", "Nozzle").Location, 0.35, 0, 0);
            AssertAt(Output<PipeNozzle>(cross, "Physical", "BranchNozLen").Location, 0, 0.25, 0);
            AssertAt(Output<PipeNozzle>(cross, "Physical", "BranchNozLen1").Location, 0, -0.2, 0);
            var taper = Output<Ruled3d>(cross, "Physical", "TaperCone");
            // The taper starts at port 1's radius, 0.1. It ends at port 2's face less port 2's
            // flange thickness, 0.35 − 0.03 = 0.32, with port 2's radius 0.075.
            Assert.Equal(0.1, ((Circle3d)taper.FirstCurve).Radius, 9);
            AssertAt(((Circle3d)taper.SecondCurve).Center, 0.35 - 0.03, 0, 0);
            Assert.Equal(0.075, ((Circle3d)taper.SecondCurve).Radius, 9);
        }

        [Fact]
        public void CrossGenericSizesEachBranchFromItsOwnPort()
        {
            // Ports 3 and 4 differ from each other and from port 2.
            var ports = Port(1, 0.2, 0.02, 0.3).Concat(Port(2, 0.2, 0.02, 0.3)).Concat(Port(3, 0.2, 0.02, 0.25)).Concat(Port(4, 0.1, 0.015, 0.15));
            // For basis 589, TaperCone and BranchNozLen1 come back as revolutions. Their radii
            // follow port 3 (0.2 OD gives 0.1) and port 4 (0.1 OD gives 0.05) separately, not port
            // 2.
            var bend = Run("CrossGeneric", "589", ports, "Face1toCenter=0.3", "Face2toCenter=0.3", "Face3toCenter=0.25", "InsulationThickness=0.05");
            Assert.Equal(0.1, RadiusOf(Output<Revolution3d>(bend, "Physical", "TaperCone")), 9);
            Assert.Equal(0.05, RadiusOf(Output<Revolution3d>(bend, "Physical", "BranchNozLen1")), 9);

            // Basis 2099 takes FacetoCenter and BranchFacetoCenter instead of per-face inputs.
            var cross = Run("CrossGeneric", "2099", ports, "FacetoCenter=0.3", "BranchFacetoCenter=0.25", "InsulationThickness=0.05");
            Assert.Equal(0.05, RadiusOf(Output<Projection3d>(cross, "Physical", "Port4Body")), 9);
            var flange3 = Output<Projection3d>(cross, "Insulation", "BranchInsulation1");
            // Each flange insulation has a radius of half its own port's flange plus twice the
            // insulation. Port 3 gives (0.25 + 0.1) / 2 = 0.175, and its length is that port's
            // flange thickness plus the insulation, 0.07.
            Assert.Equal((0.25 + 0.1) / 2, RadiusOf(flange3), 9);
            Assert.Equal(0.02 + 0.05, flange3.Length, 9);
            var flange4 = Output<Projection3d>(cross, "Insulation", "InsPort4");
            // Port 4 uses its own 0.15 flange and 0.015 thickness: a radius of 0.125 and a length
            // of 0.065.
            Assert.Equal((0.15 + 0.1) / 2, RadiusOf(flange4), 9);
            Assert.Equal(0.015 + 0.05, flange4.Length, 9);
        }

        [Fact]
        public void CrossGeneric3581PlacesEachPortAtItsFaceLikeBasisOne()
        {
            // The socket depth and face projection shift each port once, as basis 1 does.
            var ports = Enumerable.Range(1, 4).SelectMany(n => Port(n, 0.2, 0.02, 0.3, "SeatingOrGrooveOrSocketDepth=0.02", "FlangeProjectionOrSocketOffset=0.005"));
            // Every port has a socket depth of 0.02 and an offset of 0.005, so each expected
            // distance is face − depth + offset.
            var cross = Run("CrossGeneric", "3581", ports, "Face1toCenter=0.3", "Face2toCenter=0.3", "Face3toCenter=0.2", "Face4toCenter=0.2");
            // For the run ports this is 0.3 − 0.02 + 0.005 = 0.285. If either shift were applied
            // twice, the location would move off this value.
            AssertAt(Output<PipeNozzle>(cross, "Physical", "MainNozwithLen").Location, -0.285, 0, 0);
            AssertAt(Output<PipeNozzle>(cross, "Physical", "Nozzle").Location, 0.285, 0, 0);
            // For the branches it is 0.2 − 0.02 + 0.005 = 0.185 on either side of the center along
            // Y.
            AssertAt(Output<PipeNozzle>(cross, "Physical", "BranchNozLen").Location, 0, 0.185, 0);
            AssertAt(Output<PipeNozzle>(cross, "Physical", "BranchNozLen1").Location, 0, -0.185, 0);
        }

        [Fact]
        public void LateralPlacesTheBranchAlongTheAngle()
        {
            // Port 2 has a 0.03 flange thickness but a flange diameter of 0.
            var ports = Port(1, 0.2, 0.02, 0.3).Concat(Port(2, 0.2, 0.03, 0)).Concat(Port(3, 0.1, 0.015, 0.2));
            // No Face3toCenter is given, and the branch is expected at 0.25, the Face2toCenter
            // value.
            var lateral = Run("Lateral", "13", ports, "Face1toCenter=0.3", "Face2toCenter=0.25", "Angle=0.6");
            var noz1 = Output<PipeNozzle>(lateral, "Physical", "PNoz1");
            AssertAt(noz1.Location, -0.3, 0, 0);
            // The run nozzle spans both face distances less port 2's flange thickness: 0.3 + 0.25
            // − 0.03 = 0.52.
            Assert.Equal(0.3 + 0.25 - 0.03, noz1.Length, 9);
            AssertAt(Output<PipeNozzle>(lateral, "Physical", "PNoz2").Location, 0.25, 0, 0);
            var noz3 = Output<PipeNozzle>(lateral, "Physical", "PNoz3");
            // The branch lies in the XY plane at 0.6 rad from +X, 0.25 out, and points along that
            // same direction.
            AssertAt(noz3.Location, 0.25 * Math.Cos(0.6), 0.25 * Math.Sin(0.6), 0);
            AssertAlong(noz3.NormalVector, Math.Cos(0.6), Math.Sin(0.6), 0);
            Assert.Equal(0.25, noz3.Length, 9);
        }

        [Fact]
        public void LateralInsulatesPortTwoFromPortTwo()
        {
            // Port 1 and port 2 differ in OD (0.2 and 0.3), and all flange diameters are 0, so the
            // radius shows which port the insulation is taken from.
            var ports = Port(1, 0.2, 0.02, 0).Concat(Port(2, 0.3, 0.03, 0)).Concat(Port(3, 0.1, 0.015, 0));
            var lateral = Run("Lateral", "13", ports, "Face1toCenter=0.3", "Face2toCenter=0.25", "InsulationThickness=0.05");
            // The expected radius is (0.3 + 2 × 0.05) / 2 = 0.2. Using port 1's OD would give
            // 0.15.
            Assert.Equal((0.3 + 0.1) / 2, RadiusOf(Output<Projection3d>(lateral, "Insulation", "InsulatedPort2")), 9);
        }

        [Fact]
        public void LateralShiftsPortThreeOnceAndStartsTheRunInsulationFromPortOne()
        {
            var ports = Port(1, 0.2, 0.02, 0.3).Concat(Port(2, 0.2, 0.02, 0.3)).Concat(Port(3, 0.2, 0.02, 0.3));
            // 3580: port 3 is placed at its face, like ports 1 and 2, and shifted once by depth less offset.
            var lateral = Run("Lateral", "3580", ports.Concat(new[] { "Port3.SeatingOrGrooveOrSocketDepth=0.01", "Port3.FlangeProjectionOrSocketOffset=0.003" }),
                "Face1toCenter=0.3", "Face2toCenter=0.3", "Face3toCenter=0.25", "Angle=0.6");
            // 0.243 = Face3toCenter 0.25 − port 3's depth 0.01 + its offset 0.003, laid out along
            // the 0.6 rad angle.
            AssertAt(Output<PipeNozzle>(lateral, "Physical", "PNoz3").Location, 0.243 * Math.Cos(0.6), 0.243 * Math.Sin(0.6), 0);
            // 2088: the run insulation starts a flange thickness in from port 1's end, Seat1 + port-1 depth (not port 3's).
            var seats = Run("Lateral", "2088", ports.Concat(new[] { "Port1.SeatingOrGrooveOrSocketDepth=0.01", "Port3.SeatingOrGrooveOrSocketDepth=0.004" }),
                "Seat1toCenter=0.185", "Seat3toCenter=0.185", "Angle=0.6", "InsulationThickness=0.05");
            // 0.185 + 0.01 − 0.02 = 0.175 on −X. Using port 3's 0.004 depth instead would give
            // 0.169.
            AssertAt(((Circle3d)Output<Projection3d>(seats, "Insulation", "InsulatedPort3").Curve).Center, -(0.185 + 0.01 - 0.02), 0, 0);
        }

        [Fact]
        public void ReducingTeeTapersTheRunToPortTwo()
        {
            // Port 2 is reduced to a 0.1 OD with a 0.03 flange thickness, and the branch has a
            // 0.15 OD.
            var ports = Port(1, 0.2, 0.02, 0.3).Concat(Port(2, 0.1, 0.03, 0)).Concat(Port(3, 0.15, 0.015, 0.2));
            var tee = Run("ReducingTee", "1", ports, "Face1toCenter=0.3", "Face2toCenter=0.25", "Face3toCenter=0.35");
            var noz1 = Output<PipeNozzle>(tee, "Physical", "PNoz1");
            AssertAt(noz1.Location, -0.3, 0, 0);
            // For basis 1, the run nozzle is as long as Face1toCenter, 0.3.
            Assert.Equal(0.3, noz1.Length, 9);
            AssertAt(Output<PipeNozzle>(tee, "Physical", "PNoz2").Location, 0.25, 0, 0);
            var noz3 = Output<PipeNozzle>(tee, "Physical", "PNoz3");
            AssertAt(noz3.Location, 0, 0.35, 0);
            // The branch nozzle sits at Face3toCenter on +Y and reaches back to the center, so its
            // length is also 0.35.
            Assert.Equal(0.35, noz3.Length, 9);
            var cone = Output<Cone3d>(tee, "Physical", "TruncCone");
            Assert.Equal(0.1, cone.BaseRadius, 9);
            // The run cone starts at port 1's radius, 0.1. It ends at 0.25 − 0.03 = 0.22 with port
            // 2's radius, 0.05.
            AssertAt(cone.TopCenter, 0.25 - 0.03, 0, 0);
            Assert.Equal(0.05, cone.TopRadius, 9);
        }

        [Fact]
        public void ReducingTeeInsulatesTheRunConeFromPortOneAndChecksEndtoCenter2()
        {
            var ports = Port(1, 0.2, 0.02, 0.3).Concat(Port(2, 0.1, 0.03, 0)).Concat(Port(3, 0.15, 0.015, 0.2));
            var tee = Run("ReducingTee", "2160", ports, "Face1toCenter=0.3", "Face2toCenter=0.25", "Face3toCenter=0.35", "InsulationThickness=0.05");
            var physical = Output<Cone3d>(tee, "Physical", "TruncCone");
            var insulation = Output<Cone3d>(tee, "Insulation", "InsulatedBranch");
            // The insulation cone adds the insulation thickness to the physical cone's radius at
            // both ends, whatever the cone's exact size.
            Assert.Equal(physical.BaseRadius + 0.05, insulation.BaseRadius, 9);
            Assert.Equal(physical.TopRadius + 0.05, insulation.TopRadius, 9);

            // EndtoCenter2 is 0 here, and the only thing checked is that the to-do message names
            // that input.
            var unchecked2 = Run("ReducingTee", "2133", ports, "SeattoCenter1=0.25", "EndtoCenter2=0", "EndtoCenter3=0.22");
            Assert.Contains("EndtoCenter2", unchecked2.ToDoListMessage.Text);
        }

        [Fact]
        public void TrueWyeSplitsTheBranchesAboutTheRunAndTakesFace3ByBasis()
        {
            // Uses the shared run ports: 0.2 run and 0.1 branch.
            var ports = ReducingPorts;
            var inputs = new[] { "Face1toCenter=0.3", "Face2toCenter=0.25", "Face3toCenter=0.2", "Angle=1.2" };
            var wye = Run("TrueWye", "1", ports, inputs);
            var noz1 = Output<PipeNozzle>(wye, "SimplePhysical", "PNoz1");
            AssertAt(noz1.Location, -0.3, 0, 0);
            Assert.Equal(0.3, noz1.Length, 9);
            var noz2 = Output<PipeNozzle>(wye, "SimplePhysical", "PNoz2");
            // Angle 1.2 is split evenly about the run: port 2 goes out at −0.6 rad and port 3 at
            // +0.6 rad, both measured from +X.
            AssertAt(noz2.Location, 0.25 * Math.Cos(0.6), -0.25 * Math.Sin(0.6), 0);
            AssertAlong(noz2.NormalVector, Math.Cos(0.6), -Math.Sin(0.6), 0);
            // Basis 1 takes port 3's distance from Face2toCenter, basis 155 from Face3toCenter.
            AssertAt(Output<PipeNozzle>(wye, "SimplePhysical", "PNoz3").Location, 0.25 * Math.Cos(0.6), 0.25 * Math.Sin(0.6), 0);
            // The same inputs under basis 155 move port 3 from 0.25 to 0.2, because it is measured
            // from Face3toCenter. The nozzle length follows that value.
            var wye155 = Run("TrueWye", "155", ports, inputs);
            var noz3 = Output<PipeNozzle>(wye155, "SimplePhysical", "PNoz3");
            AssertAt(noz3.Location, 0.2 * Math.Cos(0.6), 0.2 * Math.Sin(0.6), 0);
            Assert.Equal(0.2, noz3.Length, 9);
        }

        [Fact]
        public void TeeBuildsBodyAndBranchFromPortDiameters()
        {
            // Basis 3310 takes a single FacetoCenter for both run ends and a BranchOutOff above
            // the run surface.
            var tee = Run("Tee", "3310", ReducingPorts, "FacetoCenter=0.3", "BranchOutOff=0.05");
            var body = Output<Projection3d>(tee, "Physical", "Body");
            AssertAt(((Circle3d)body.Curve).Center, -0.3, 0, 0);
            // The body starts at −0.3, spans twice FacetoCenter (0.6), and has port 1's radius,
            // 0.1.
            Assert.Equal(0.6, body.Length, 9);
            Assert.Equal(0.1, RadiusOf(body), 9);
            var branch = Output<Projection3d>(tee, "Physical", "Branch");
            // The branch rises from the center by the run's radius plus BranchOutOff, 0.1 + 0.05.
            // It has port 3's radius, 0.05.
            Assert.Equal(0.1 + 0.05, branch.Length, 9);
            Assert.Equal(0.05, RadiusOf(branch), 9);
            AssertAt(Output<PipeNozzle>(tee, "Physical", "PNoz2").Location, 0.3, 0, 0);
            var noz3 = Output<PipeNozzle>(tee, "Physical", "PNoz3");
            // The branch port sits at the top of that branch, 0.15 up Y, and points +Y.
            AssertAt(noz3.Location, 0, 0.15, 0);
            AssertAlong(noz3.NormalVector, 0, 1, 0);
        }

        [Fact]
        public void TeeBodiesPortsAndInsulationMeetTheirOwnPorts()
        {
            // 1: the body reaches both ports (face plus projection); ports 2 and 3 insulate over their own flanges.
            var ports = Enumerable.Range(1, 3).SelectMany(n => Port(n, 0.2, 0.02, 0.3, "FlangeProjectionOrSocketOffset=0.003"));
            // The 0.003 offset on every port moves each run end out by the same amount.
            var tee = Run("Tee", "1", ports, "FacetoCenter=0.2", "InsulationThickness=0.025");
            var body = Output<Projection3d>(tee, "Physical", "Body");
            // The body runs from −(0.2 + 0.003) to +0.203, so its length is 0.406.
            AssertAt(((Circle3d)body.Curve).Center, -0.203, 0, 0);
            Assert.Equal(0.406, body.Length, 9);
            // Each port's flange insulation is (0.3 + 2 × 0.025) / 2 = 0.175.
            Assert.Equal(0.175, RadiusOf(Output<Projection3d>(tee, "Insulation", "InsulatedPort2")), 9);
            Assert.Equal(0.175, RadiusOf(Output<Projection3d>(tee, "Insulation", "InsulatedPort3")), 9);
            // 828: port 2 sits out by its own offset.
            var small = Enumerable.Range(1, 4).SelectMany(n => Port(n, 0.1, 0.02, 0.1));
            // All four small ports already carry an offset of 0.1. The extra strings set port 1's
            // offset to 0.004 and port 2's to 0.001.
            var seats = Run("Tee", "828", small.Concat(new[] { "Port1.FlangeProjectionOrSocketOffset=0.004", "Port2.FlangeProjectionOrSocketOffset=0.001" }),
                "Seat1toCenter=0.15", "Seat1toSeat2=0.33", "Seat3toCenter=0.15");
            // Port 2 sits at Seat1toSeat2 − Seat1toCenter + port 2's offset: 0.33 − 0.15 + 0.001 =
            // 0.181.
            AssertAt(Output<PipeNozzle>(seats, "Physical", "PNoz2").Location, 0.181, 0, 0);
            // 832: the insulated sweep's radius is half the branch OD plus the insulation.
            var reduced = Run("Tee", "832", Ports(0.2, 0.2, "Port3.PipingOutsideDiameter=0.1"), "FacetoFace=0.4", "Face1toCenter=0.2", "Face3toCenter=0.2", "InsulationThickness=0.025");
            // Port 3 is reduced to a 0.1 OD, so the sweep's insulated radius is 0.05 + 0.025, not
            // one based on the 0.2 run.
            Assert.Equal(0.05 + 0.025, RadiusOf(Output<Revolution3d>(reduced, "Insulation", "CurSur_1")), 9);
            // 836: port 3's flange insulation sits on port 3's side (-Z).
            var twin = Run("Tee", "836", small, "FacetoFace=0.4", "Face1toCenter=0.2", "Face3toCenter=0.2", "InsulationThickness=0.025");
            // The insulated body is expected to share the center point of PNoz2, (0, 0.2, −0.05).
            AssertAt(Output<PipeNozzle>(twin, "Physical", "PNoz2").Location, 0, 0.2, -0.05);
            AssertAt(((Circle3d)Output<Projection3d>(twin, "Insulation", "InsulatedBody").Curve).Center, 0, 0.2, -0.05);
            // 851: port 1 sits at its full seat distance whatever the angle; the branch nozzle adds port 3's depth.
            var based = Run("Tee", "851", small.Append("Port3.SeatingOrGrooveOrSocketDepth=0.005"), "Seat1toCenter=0.25", "Seat2toCenter=0.25", "Seat3toCenter=0.2", "Angle=1");
            // With Angle=1, port 1 is still a full 0.25 out on −X.
            AssertAt(Output<PipeNozzle>(based, "Physical", "PNoz1").Location, -0.25, 0, 0);
            // Seat3toCenter 0.2 plus port 3's 0.005 depth.
            Assert.Equal(0.2 + 0.005, Output<PipeNozzle>(based, "Physical", "PNoz3").Length, 9);
            // 828: the run nozzle spans seat to seat plus the depths of ports 1 and 2.
            var deep = Run("Tee", "828", small.Append("Port2.SeatingOrGrooveOrSocketDepth=0.02"), "Seat1toCenter=0.15", "Seat1toSeat2=0.33", "Seat3toCenter=0.15");
            // Only port 2 is given a depth here (0.02), so the length is 0.33 + 0.02.
            Assert.Equal(0.33 + 0.02, Output<PipeNozzle>(deep, "Physical", "PNoz1").Length, 9);
            // 2119: the branch body is sized from port 3; port 1 insulates over its own flange.
            var vortex = Run("Tee", "2119", ReducingPorts, "Face1toCenter=0.3", "BranchFacetoCenter=0.25", "InsulationThickness=0.05");
            // The branch body is 1.2 times port 3's OD, so its radius is 1.2 × 0.1 / 2 = 0.06.
            Assert.Equal(1.2 * 0.1 / 2, RadiusOf(Output<Projection3d>(vortex, "Physical", "ObjCyl2")), 9);
            // Port 1 insulates over its 0.3 flange: (0.3 + 2 × 0.05) / 2 = 0.2.
            Assert.Equal((0.3 + 0.1) / 2, RadiusOf(Output<Projection3d>(vortex, "Insulation", "InsulatedPort1")), 9);
            // 2434: the run body stops where the plug starts.
            var plugged = Run("Tee", "2434", small, "Face1toCenter=0.2", "FacetoFace=0.4", "Seat3toCenter=0.2");
            // The run body is 95% of FacetoFace less the 0.02 flange thickness: 0.38 − 0.02 =
            // 0.36.
            Assert.Equal(0.95 * 0.4 - 0.02, Output<Projection3d>(plugged, "Physical", "PNoz1").Length, 9);
        }

        [Fact]
        public void TeePort2FlangeInsulationWrapsItsFlangeOnBothSides()
        {
            // Port 2's 0.3 flange with 0.025 insulation gives a 0.35 cylinder; 832's also runs in by the flange plus the insulation.
            var flanged = ReducingPorts.Concat(Port(4, 0.1, 0.015, 0.2)).Append("InsulationThickness=0.025");
            // The same run inputs are shared by bases 832, 836 and 838. Basis 839 takes its own
            // support dimensions instead.
            string[] run = { "FacetoFace=0.4", "Face1toCenter=0.2", "Face3toCenter=0.2" };
            var reduced = Output<Projection3d>(Run("Tee", "832", flanged, run), "Insulation", "ObjIns_3");
            // Port 2's 0.3 flange with 0.025 insulation gives a radius of 0.175. The length is its
            // 0.02 flange thickness plus 0.025.
            Assert.Equal(0.175, RadiusOf(reduced), 9);
            Assert.Equal(0.02 + 0.025, reduced.Length, 9);
            Assert.Equal(0.175, RadiusOf(Output<Projection3d>(Run("Tee", "836", flanged, run), "Insulation", "ObjIns_")), 9);
            Assert.Equal(0.175, RadiusOf(Output<Projection3d>(Run("Tee", "838", flanged, run), "Insulation", "ObjIns_3")), 9);
            var supported = Run("Tee", "839", flanged, "Face1toCenter=0.2", "Face3toCenter=0.2", "BaseWidth=0.2", "RibThickness=0.01", "BasetoCenter=0.3", "BaseThickness=0.02");
            Assert.Equal(0.175, RadiusOf(Output<Projection3d>(supported, "Insulation", "ObjIns_3")), 9);
        }

        [Fact]
        public void TeeInsulatesTheBranchFromPortThree()
        {
            // 843 and 852 (the piece that reads port data with a named flag).
            var welded = Run("Tee", "843", ReducingPorts, "Seat1toCenter=0.25", "Seat1toSeat2=0.5", "Seat3toCenter=0.2", "Face2toCenter=0.25", "Face3toCenter=0.25", "InsulationThickness=0.05");
            // Port 3's 0.1 OD with 0.05 insulation gives a branch insulation radius of (0.1 + 0.1)
            // / 2 = 0.1.
            Assert.Equal((0.1 + 0.1) / 2, RadiusOf(Output<Projection3d>(welded, "Insulation", "InsulatedBranch")), 9);
            var flanged = Run("Tee", "852", ReducingPorts, "Face1toCenter=0.3", "FacetoFace=0.6", "Face3toCenter=0.25", "InsulationThickness=0.05");
            var branch = Output<Projection3d>(flanged, "Insulation", "InsulatedBranch");
            Assert.Equal((0.1 + 0.1) / 2, RadiusOf(branch), 9);
            // The insulated branch runs Face3toCenter less port 3's 0.015 flange thickness: 0.235.
            Assert.Equal(0.25 - 0.015, branch.Length, 9);
            // 862: port 1 and port 3 insulate over their own flanges.
            var sleeves = Run("Tee", "862", ReducingPorts, "FacetoFace=0.6", "Face3toCenter=0.25", "InsulationThickness=0.05");
            // Port 2 uses its 0.3 flange, giving 0.2, and port 3 uses its 0.2 flange, giving 0.15.
            // The two radii differ because each follows its own port.
            Assert.Equal((0.3 + 0.1) / 2, RadiusOf(Output<Projection3d>(sleeves, "Insulation", "InsulatedPort2")), 9);
            Assert.Equal((0.2 + 0.1) / 2, RadiusOf(Output<Projection3d>(sleeves, "Insulation", "InsulatedPort3")), 9);
        }

        [Theory]
        [InlineData("CrossGeneric")]
        [InlineData("EccentricReducingTee")]
        [InlineData("ReducingTee")]
        [InlineData("TrueWye")]
        [InlineData("Tee")]
        public void UnlistedBasisGivesTheNotSupportedWarning(string symbol)
        {
            // Uses the Host.Run overload with only a symbol and basis, so no inputs or ports are
            // passed.
            var result = Host.Run(symbol, "77");
            // For these symbols an unknown basis returns a result carrying a warning that names
            // the basis, rather than throwing.
            Assert.Equal(ToDoMessageTypes.Warning, result.ToDoListMessage.Type);
            Assert.Contains("77", result.ToDoListMessage.Text);
        }

        [Fact]
        public void LateralRefusesAnUnlistedBasis()
        {
            // Lateral, unlike the other symbols, reports an unknown basis by throwing
            // SymbolErrorException, and the message includes the basis.
            var error = Assert.Throws<SymbolErrorException>(() => Host.Run("Lateral", "77"));
            Assert.Contains("77", error.Message);
        }
    }
}
