/*
 * Checks the expansion joint, flange, needle valve and strainer symbols by evaluating them with
 * named inputs and per-port data, then comparing the outputs with hand-worked geometry. Args
 * combines the symbol name, the basis and any number of string groups into one list for Host.Run.
 * The groups are usually the symbol's own inputs followed by Port(n, …) entries for each port.
 * Circle and AssertPort read back a projection's circle and a nozzle's placement in the "Physical"
 * aspect. Most tests vary one port's flange data so that the expected value shows which port's
 * data was used.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Xunit;
using static Content.Tests.Host;

namespace Content.Tests
{
    /// <summary>ExpnJoint (024), Flange (026), NeedleValve (032), SnglBStrainer (037), TeeStrainer (039) and WyeStrainer (044).</summary>
    public class FlangeStrainerTests
    {
        /// <summary>
        /// Groups are flattened in the order given, so later port strings follow the symbol inputs.
        /// Index 1 of the result is the basis, and a test can change it and run again.
        /// </summary>
        private static string[] Args(string symbol, string basis, params string[][] parts)
            => new[] { symbol, basis }.Concat(parts.SelectMany(p => p)).ToArray();

        /// <summary>
        /// Throws if the projection's curve is not a circle. That also counts as a failure where a
        /// box is expected instead.
        /// </summary>
        private static Circle3d Circle(CustomSymbolDefinition symbol, string aspect, string name)
            => (Circle3d)Output<Projection3d>(symbol, aspect, name).Curve;

        /// <summary>
        /// Unlike the elbow helper, this one checks full 3D points and normals, because these
        /// symbols place ports off the X axis.
        /// </summary>
        private static void AssertPort(CustomSymbolDefinition symbol, string name, double x, double y, double z, double nx, double ny, double nz)
        {
            var port = Output<PipeNozzle>(symbol, "Physical", name);
            AssertAt(port.Location, x, y, z);
            AssertAlong(port.NormalVector, nx, ny, nz);
        }

        /// <summary>
        /// Each listed symbol must refuse basis 4321 with a warning that names it.
        /// </summary>
        [Theory]
        [InlineData("ExpnJoint")]
        [InlineData("Flange")]
        [InlineData("NeedleValve")]
        [InlineData("SnglBStrainer")]
        [InlineData("TeeStrainer")]
        [InlineData("WyeStrainer")]
        public void UnlistedBasisGivesTheNotSupportedWarning(string symbol)
        {
            var evaluated = Run(symbol, "4321");
            Assert.Equal(ToDoMessageTypes.Warning, evaluated.ToDoListMessage.Type);
            Assert.Contains("4321", evaluated.ToDoListMessage.Text);
        }

        [Fact]
        public void ExpansionJointRunsFaceToFaceWithRingsInsideTheSpecialtyDiameter()
        {
            // In the expected values below, Port's numbers act as pipe OD, then flange thickness
            // and flange OD. Both ports here carry only an OD.
            var joint = Run(Args("ExpnJoint", "935", new[] { "FacetoFace=0.18", "PipingSpecialtyDiameter=0.13", "InsulationThickness=0.02" }, Port(1, 0.1), Port(2, 0.1)));
            var pipe = Output<Projection3d>(joint, "Physical", "ObjCyl_1");
            // The run pipe starts F/2 = 0.09 before the centre and runs the whole 0.18.
            AssertAt(((Circle3d)pipe.Curve).Center, -0.09, 0, 0);
            Assert.Equal(0.18, pipe.Length, 9);
            Assert.Equal(0.05, ((Circle3d)pipe.Curve).Radius, 9);
            // A ring tube is 0.5 * F / 9 across; its outer edge meets the specialty radius.
            var ring = (Circle3d)Output<Revolution3d>(joint, "Physical", "LHSFlange").Curve;
            Assert.Equal(0.005, ring.Radius, 9);
            // The ring's centre sits one tube radius inside the specialty radius: 0.13 / 2 − 0.005
            // = 0.06.
            Assert.Equal(0.065 - 0.005, ring.Center.Z, 9);
            AssertPort(joint, "objNozz_1", -0.09, 0, 0, -1, 0, 0);
            AssertPort(joint, "objNozz_2", 0.09, 0, 0, 1, 0, 0);
            // The body insulation is the specialty radius 0.065 plus the 0.02 thickness.
            Assert.Equal(0.065 + 0.02, Circle(joint, "Insulation", "ObjCyl_1").Radius, 9);
        }

        [Fact]
        public void ExpansionJointInsulatesEachFlangeWithItsOwnPortData()
        {
            var args = new[] { "FacetoFace=0.2", "InsulationThickness=0.025" };
            // The ports differ in flange thickness (0.02 and 0.03) and flange OD (0.2 and 0.3), so
            // each expected value shows which port's data was used.
            var joint = Run(Args("ExpnJoint", "935", args, Port(1, 0.1, 0.02, 0.2), Port(2, 0.1, 0.03, 0.3)));
            var flange2 = Output<Projection3d>(joint, "Insulation", "ObjIns_2");
            // Port 2's flange insulation starts at its face, F/2 = 0.1.
            AssertAt(((Circle3d)flange2.Curve).Center, 0.1, 0, 0);
            Assert.Equal(0.03 + 0.025, flange2.Length, 9);
            // Radius: half of 0.3 plus 0.025. Length: the 0.03 flange plus 0.025.
            Assert.Equal(0.15 + 0.025, ((Circle3d)flange2.Curve).Radius, 9);
            // With no flange at port 1, the port 2 flange still gets its insulation (as ObjIns_1).
            joint = Run(Args("ExpnJoint", "935", args, Port(1, 0.1), Port(2, 0.1, 0.03, 0.3)));
            // The values 0.055 and 0.175 are port 2's, now carried by the first insulation output
            // name.
            Assert.Equal(0.055, Output<Projection3d>(joint, "Insulation", "ObjIns_1").Length, 9);
            Assert.Equal(0.175, Circle(joint, "Insulation", "ObjIns_1").Radius, 9);
        }

        [Fact]
        public void ExpansionJointCasingInsulationAddsTheThicknessOnEachSide()
        {
            // PDB 937 (and 944): the body insulation is the casing (twice the pipe OD) plus 2t.
            var joint = Run(Args("ExpnJoint", "937", new[] { "FacetoFace=0.3", "OuterCasingLength=0.2", "InsulationThickness=0.025" },
                Port(1, 0.114), Port(2, 0.114), Port(3, 0.03), Port(4, 0.03)));
            // Twice 0.114 is 0.228 across, or a 0.114 radius. Adding 0.025 gives the expected
            // 0.139.
            Assert.Equal(0.114 + 0.025, Circle(joint, "Insulation", "ObjCyl_1").Radius, 9);
        }

        [Fact]
        public void FlangeBodyIsThePortPipeOverFaceToFace()
        {
            // The two ports have different flange data, so InsPort2's radius shows that port 2's
            // own flange OD was used.
            var flange = Run(Args("Flange", "3417", new[] { "FacetoFace=0.12", "InsulationThickness=0.02" }, Port(1, 0.1, 0.02, 0.2), Port(2, 0.08, 0.01, 0.15)));
            var body = Output<Projection3d>(flange, "Physical", "FlangeBody");
            Assert.Equal(0.12, body.Length, 9);
            Assert.Equal(0.05, ((Circle3d)body.Curve).Radius, 9);
            // The flange body starts at the origin: port 1 sits there facing −X, and port 2 sits F
            // = 0.12 along +X.
            AssertPort(flange, "PNoz1", 0, 0, 0, -1, 0, 0);
            AssertPort(flange, "PNoz2", 0.12, 0, 0, 1, 0, 0);
            var insPort2 = Output<Projection3d>(flange, "Insulation", "InsPort2");
            AssertAt(((Circle3d)insPort2.Curve).Center, 0.12, 0, 0);
            // Half port 2's 0.15 flange OD plus 0.02.
            Assert.Equal(0.075 + 0.02, ((Circle3d)insPort2.Curve).Radius, 9);
        }

        [Fact]
        public void FlangedPortOneTakesItsBodyInsulationFromTheDrillingTemplate()
        {
            string[] inputs = { "FacetoFace=0.1", "InsulationThickness=0.025" };
            // Type VI: a box from -h2/2 to length/2 + offset in Y, h2 + 2t deep, h1 + t + h3 long.
            var flange = Run(Args("Flange", "1", inputs, Port(1, 0.1, 0.02, 0.3), Port(2, 0.1, 0.01, 0.12),
                new[] { "Port1.TerminationClass=5", "Port1.DrillingTemplate.DrillingTemplatePattern=TypeVI", "Port1.DrillingTemplate.Length=0.2", "Port1.DrillingTemplate.Offset=0.05" }));
            var box = Output<Projection3d>(flange, "Insulation", "InsulatedBody");
            // 0.045 is port 1's 0.02 flange thickness plus 0.025.
            Assert.Equal(0.045, box.Length, 9);
            var points = new Collection<Position>();
            ((LineString3d)box.Curve).GetPoints(ref points);
            // Low edge −0.175: half of port 1's 0.3 flange OD plus t. High edge: 0.2 / 2 + 0.05 =
            // 0.15, plus t.
            Assert.Equal(-0.15 - 0.025, points.Min(p => p.Y), 9);
            Assert.Equal(0.15 + 0.025, points.Max(p => p.Y), 9);
            // The box's largest Z is also 0.15 + 0.025.
            Assert.Equal(0.175, points.Max(p => p.Z), 9);
            // Any other termination class: a cylinder of the larger of pipe and flange OD.
            flange = Run(Args("Flange", "1", inputs, Port(1, 0.1, 0.02, 0.3), Port(2, 0.1, 0.01, 0.12)));
            var cylinder = Output<Projection3d>(flange, "Insulation", "InsulatedBody");
            // Without the drilling template data, the radius is half the larger of 0.1 and 0.3,
            // plus 0.025.
            Assert.Equal(0.15 + 0.025, ((Circle3d)cylinder.Curve).Radius, 9);
            Assert.Equal(0.045, cylinder.Length, 9);
        }

        [Fact]
        public void FlangeWithSidePortInsulationBoxAddsTheThicknessAboveAndBelow()
        {
            // PDB 991: the Type VI and Type VIII boxes reach t beyond the body on each side in Y, as PDB 1's do.
            foreach (var (pattern, low, high) in new[] { ("TypeVI", -0.1145, 0.15), ("TypeVIII", -0.0725, 0.1) })
            {
                // Port 2 here carries only an OD, so the box depends on port 1's flange and
                // drilling template alone.
                var flange = Run(Args("Flange", "991", new[] { "InsulationThickness=0.025" }, Port(1, 0.1, 0.02, 0.229), Port(2, 0.05),
                    new[] { "Port1.TerminationClass=5", "Port1.DrillingTemplate.DrillingTemplatePattern=" + pattern, "Port1.DrillingTemplate.Length=0.2",
                        "Port1.DrillingTemplate.Width=0.1", "Port1.DrillingTemplate.Offset=0.05" }));
                var points = new Collection<Position>();
                ((LineString3d)Output<Projection3d>(flange, "Insulation", "InsulatedBody").Curve).GetPoints(ref points);
                // t is added beyond the body on both Y edges for each pattern.
                Assert.Equal(low - 0.025, points.Min(p => p.Y), 9);
                Assert.Equal(high + 0.025, points.Max(p => p.Y), 9);
            }
        }

        [Fact]
        public void NeedleValvePlacesBodyPortsAndItsOperator()
        {
            // The operator's own offset and height are given as 0, so the 0.03 and 0.2 read back
            // below must come from the valve's inputs.
            var valve = Run(Args("NeedleValve", "1", new[] { "FacetoFace=0.1", "OperatorHeight=0.2", "OffsetFrmValCen=0.03", "HandwheelAngle=1.5707963267948966",
                "InsulationThickness=0.025", "Port1.SeatingOrGrooveOrSocketDepth=0.01", "Port2.SeatingOrGrooveOrSocketDepth=0.01",
                "Operator=Handwheel", "Operator.IJUAOffsetFrmValCen.OffsetFrmValCen=0", "Operator.IJUAValveOperator.OperatorHeight=0" }, Port(1, 0.05), Port(2, 0.05)));
            // The body stands 0.6 * OperatorHeight tall, 0.7 * (F - both flange thicknesses) across; socket depths do not count.
            var body = Output<Projection3d>(valve, "Physical", "Body");
            // The body is projected along +Y. Its 0.12 length is 0.6 × 0.2, and its 0.035 radius
            // is 0.7 × 0.1 / 2 because neither port has a flange.
            AssertAlong(body.Direction, 0, 1, 0);
            Assert.Equal(0.12, body.Length, 9);
            Assert.Equal(0.35 * 0.1, ((Circle3d)body.Curve).Radius, 9);
            var port1 = Output<PipeNozzle>(valve, "Physical", "PNoz1");
            Assert.Equal(0.05, port1.Length, 9);
            // The operator occurrence sits at the valve centre with its X axis along +Z, for a
            // handwheel angle of π/2.
            var operatorOcc = Output<ComponentOcc>(valve, "Physical", "ValveOperator");
            AssertAt(operatorOcc.Origin, 0, 0, 0);
            AssertAlong(operatorOcc.XAxis, 0, 0, 1);
            // The valve's inputs replace the values given on the operator part.
            Assert.Equal(0.03, operatorOcc.GetPropertyValue("IJUAOffsetFrmValCen", "OffsetFrmValCen"));
            Assert.Equal(0.2, operatorOcc.GetPropertyValue("IJUAValveOperator", "OperatorHeight"));
            // Without an operator part, the body still stands.
            var bare = Run(Args("NeedleValve", "1", new[] { "FacetoFace=0.1", "OperatorHeight=0.2", "OffsetFrmValCen=0.03" }, Port(1, 0.05), Port(2, 0.05)));
            // The body has the same length without an operator part.
            Assert.Equal(0.12, Output<Projection3d>(bare, "Physical", "Body").Length, 9);
        }

        [Fact]
        public void NeedleValveBodyNarrowsByTheFlangeThicknessesNotTheSocketDepths()
        {
            // Each basis sizes its body from the face-to-face length less both ports' flange thicknesses (0.1 - 2 * 0.01).
            var ports = Port(1, 0.05, 0.01, 0.1, "SeatingOrGrooveOrSocketDepth=0.004").Concat(Port(2, 0.05, 0.01, 0.1, "SeatingOrGrooveOrSocketDepth=0.004")).ToArray();
            // Basis 1054 takes FacetoCenter = 0.05, and the expected 0.08 shows the same 0.1 span;
            // basis 1053 widens the factor to 0.45.
            foreach (var (basis, length, body, radius) in new[] { ("1", "FacetoFace=0.1", "Body", 0.35), ("1053", "FacetoFace=0.1", "ValveBody2", 0.45), ("1054", "FacetoCenter=0.05", "Body", 0.35) })
            {
                var valve = Run(Args("NeedleValve", basis, new[] { length, "Operator=Handwheel" }, ports));
                // The expected radii are 0.028 for factor 0.35 and 0.036 for factor 0.45.
                Assert.Equal(radius * 0.08, Circle(valve, "Physical", body).Radius, 9);
            }
        }

        [Fact]
        public void AngleNeedleValveChecksTheFaceToCenterItUses()
        {
            // FacetoFace is 0, but basis 1054 reads FacetoCenter, so no message is raised.
            var valve = Run(Args("NeedleValve", "1054", new[] { "FacetoFace=0", "FacetoCenter=0.06", "Operator=Handwheel" }, Port(1, 0.05), Port(2, 0.05)));
            Assert.Null(valve.ToDoListMessage);
            // The angle valve's port 2 lies FacetoCenter below the centre and faces −Y.
            AssertPort(valve, "PNoz2", 0, -0.06, 0, 0, -1, 0);
            valve = Run(Args("NeedleValve", "1054", new[] { "FacetoCenter=0", "Operator=Handwheel" }, Port(1, 0.05), Port(2, 0.05)));
            // With FacetoCenter = 0, the message must name that input.
            Assert.Contains("FacetoCenter", valve.ToDoListMessage.Text);
        }

        [Fact]
        public void BasketStrainerStandsOnTheRunBetweenItsPorts()
        {
            var strainer = Run(Args("SnglBStrainer", "1", new[] { "FacetoFace=0.4", "StrainerHeight=0.5", "CentertoBottom=0.2", "InsulationThickness=0.025" }, Port(1, 0.1), Port(2, 0.1)));
            // The body is 0.5 * F across (wider than the pipe), from -CentertoBottom to 0.7 * height.
            var body = Output<Projection3d>(strainer, "Physical", "Cylinder");
            // The projection starts at 0.7 × 0.5 = 0.35 above the run and covers 0.35 + 0.2 = 0.55
            // down to −CentertoBottom.
            AssertAt(((Circle3d)body.Curve).Center, 0, 0.35, 0);
            Assert.Equal(0.55, body.Length, 9);
            // 0.5 × 0.4 = 0.2 across gives a 0.1 radius, which is wider than the 0.05 pipe.
            Assert.Equal(0.1, ((Circle3d)body.Curve).Radius, 9);
            Assert.Equal(0.13, Circle(strainer, "Physical", "Cover").Radius, 9);
            // Basis 1 splits F evenly, so the ports lie at ±0.2.
            AssertPort(strainer, "Port1", -0.2, 0, 0, -1, 0, 0);
            AssertPort(strainer, "Port2", 0.2, 0, 0, 1, 0, 0);
        }

        [Fact]
        public void BasketStrainerPortInsulationSitsAtEachPortFace()
        {
            string[] inputs = { "FacetoFace=0.4", "FacetoCenter=0.15", "StrainerHeight=0.5", "CentertoBottom=0.2", "InsulationThickness=0.025" };
            // Basis 147 places port 2 at FacetoCenter (0.15) and port 1 at −(0.4 − 0.15) = −0.25.
            foreach (var (basis, x1, x2) in new[] { ("1", -0.2, 0.2), ("147", -0.25, 0.15) })
            {
                var strainer = Run(Args("SnglBStrainer", basis, inputs, Port(1, 0.1, 0.02, 0.2), Port(2, 0.1, 0.03, 0.2)));
                var ins1 = Output<Projection3d>(strainer, "Insulation", "InsPort1");
                AssertAt(((Circle3d)ins1.Curve).Center, x1, 0, 0);
                // Each port insulation starts at its port face and runs back toward the body, so
                // the two directions are opposite.
                AssertAlong(ins1.Direction, 1, 0, 0);
                var ins2 = Output<Projection3d>(strainer, "Insulation", "InsPort2");
                AssertAt(((Circle3d)ins2.Curve).Center, x2, 0, 0);
                AssertAlong(ins2.Direction, -1, 0, 0);
                // Port 2's 0.03 flange thickness plus 0.025.
                Assert.Equal(0.03 + 0.025, ins2.Length, 9);
            }
        }

        [Fact]
        public void BasketStrainerInsulatesEachPortWithItsOwnDataAndPlacesModelPortOneAtTheFace()
        {
            // Port insulation is sized from the port it covers, not the port read last; a model component's port 1 sits where the catalog's does.
            var args = Args("SnglBStrainer", "1091", new[] { "FacetoFace=0.5", "CoverDiameter=0.3", "Diameter=0.2", "StrainerHeight=0.6", "CentertoBottom=0.3",
                "FacetoCenter=0.35", "Nozzle2toBottom=0.1", "DrainOffset=0.1", "InsulationThickness=0.025" }, Port(1, 0.2, 0.025, 0.28), Port(2, 0.15, 0.02, 0.23), Port(3, 0.03, 0.01, 0.08));
            var strainer = Run(args);
            // 0.28 / 2 + 0.025 = 0.165, and the length 0.05 is port 1's 0.025 flange plus t.
            Assert.Equal(0.165, Circle(strainer, "Insulation", "InsPort1").Radius, 9);
            Assert.Equal(0.05, Output<Projection3d>(strainer, "Insulation", "InsPort1").Length, 9);
            // The drain insulation uses port 3's 0.08 flange OD: 0.04 + 0.025.
            Assert.Equal(0.065, Circle(strainer, "Insulation", "InsDrainPort").Radius, 9);
            Assert.Equal(0.165, Circle(strainer, "Insulation", "InsFlange").Radius, 9);
            // The same inputs are reused with basis 2063.
            args[1] = "2063";
            strainer = Run(args);
            // 0.125 matches half the 0.2 Diameter plus t, not the 0.3 cover diameter.
            Assert.Equal(0.125, Circle(strainer, "Insulation", "InsCover").Radius, 9);
            Assert.Equal(0.165, Circle(strainer, "Insulation", "InsPort1").Radius, 9);
            // 0.1 is half port 2's 0.15 pipe OD plus t.
            Assert.Equal(0.1, Circle(strainer, "Insulation", "InsPort2").Radius, 9);
            // Half port 2's 0.23 flange OD plus t, with a length of its 0.02 flange plus t.
            Assert.Equal(0.14, Circle(strainer, "Insulation", "Flange2").Radius, 9);
            Assert.Equal(0.045, Output<Projection3d>(strainer, "Insulation", "Flange2").Length, 9);
            // No port data is given. As a model component, port 1 still sits at −F/2 = −0.3.
            strainer = Run(Args("SnglBStrainer", "1", new[] { "IsModelComponent=true", "FacetoFace=0.6", "FacetoCenter=0.35", "StrainerHeight=0.5", "CentertoBottom=0.2" }));
            AssertPort(strainer, "Port1", -0.3, 0, 0, -1, 0, 0);
        }

        [Fact]
        public void TeeStrainerPortsSitFaceToCenterOnTheRunAndBranch()
        {
            // All three ports lie FacetoCenter from the centre, with the branch along +Y.
            var strainer = Run(Args("TeeStrainer", "1", new[] { "FacetoCenter=0.09", "InsulationThickness=0.02" }, Port(1, 0.1), Port(2, 0.1), Port(3, 0.1)));
            AssertPort(strainer, "PNoz1", -0.09, 0, 0, -1, 0, 0);
            AssertPort(strainer, "PNoz2", 0.09, 0, 0, 1, 0, 0);
            AssertPort(strainer, "PNoz3", 0, 0.09, 0, 0, 1, 0);
            var run = Output<Projection3d>(strainer, "Insulation", "InsStrainer");
            // The run insulation spans 2 × 0.09, and its radius is 0.05 + 0.02.
            Assert.Equal(0.18, run.Length, 9);
            Assert.Equal(0.07, ((Circle3d)run.Curve).Radius, 9);
        }

        [Fact]
        public void TeeStrainerInsulatesTheRunAndEachPortWithItsOwnPortData()
        {
            // The run and ports 1 and 2 take their own port's data, not that of branch port 3 read last.
            foreach (var basis in new[] { "1", "90" })
            {
                var strainer = Run(Args("TeeStrainer", basis, new[] { "FacetoCenter=0.15", "FacetoFace=0.3", "InsulationThickness=0.025" },
                    Port(1, 0.114, 0.02, 0.229), Port(2, 0.114, 0.022, 0.24), Port(3, 0.06, 0.015, 0.15)));
                // 0.114 / 2 + 0.025 = 0.082 for the run, and 0.06 / 2 + 0.025 = 0.055 for the
                // branch.
                Assert.Equal(0.082, Circle(strainer, "Insulation", "InsStrainer").Radius, 9);
                Assert.Equal(0.055, Circle(strainer, "Insulation", "InsBranch").Radius, 9);
                // Port 1: 0.229 / 2 + 0.025 = 0.1395, with a length of 0.02 + 0.025.
                Assert.Equal(0.1395, Circle(strainer, "Insulation", "InsPort1").Radius, 9);
                Assert.Equal(0.045, Output<Projection3d>(strainer, "Insulation", "InsPort1").Length, 9);
                // Port 2: 0.24 / 2 + 0.025 = 0.145, with a length of 0.022 + 0.025.
                Assert.Equal(0.145, Circle(strainer, "Insulation", "InsPort2").Radius, 9);
                Assert.Equal(0.047, Output<Projection3d>(strainer, "Insulation", "InsPort2").Length, 9);
                // Port 3: 0.15 / 2 + 0.025.
                Assert.Equal(0.1, Circle(strainer, "Insulation", "InsPort3").Radius, 9);
            }
        }

        [Fact]
        public void TeeStrainerShiftsEachRunPortBySocketDepthOnce()
        {
            var strainer = Run(Args("TeeStrainer", "90", new[] { "FacetoFace=0.3", "Port1.SeatingOrGrooveOrSocketDepth=0.01", "Port2.SeatingOrGrooveOrSocketDepth=0.01" },
                Port(1, 0.1), Port(2, 0.1), Port(3, 0.05)));
            // Each run port moves in from F/2 = 0.15 by its 0.01 socket depth, to ±0.14. A second
            // subtraction would give ±0.13.
            AssertPort(strainer, "PNoz1", -0.14, 0, 0, -1, 0, 0);
            AssertPort(strainer, "PNoz2", 0.14, 0, 0, 1, 0, 0);
        }

        [Fact]
        public void TeeStrainerBodySizeFollowsPortOnesEndType()
        {
            // Port 1 flanged (class 5) and port 2 plain (10): the body is 0.52 and the inlet 0.65
            // of port 1's flange OD.
            var strainer = Run(Args("TeeStrainer", "3491", new[] { "FacetoFace=0.3", "Port1.TerminationClass=5", "Port2.TerminationClass=10" },
                Port(1, 0.1, 0.02, 0.2), Port(2, 0.1), Port(3, 0.05)));
            // 0.26 × 0.2 = 0.052 is half of 0.52 × port 1's flange OD.
            Assert.Equal(0.26 * 0.2, Circle(strainer, "Physical", "Output1").Radius, 9);
            // The inlet cone's top radius is 0.325 × 0.2 = 0.065.
            Assert.Equal(0.325 * 0.2, Output<Cone3d>(strainer, "Physical", "Output2").TopRadius, 9);
        }

        [Fact]
        public void WyeStrainerBranchLeavesAtTheBranchAngle()
        {
            var strainer = Run(Args("WyeStrainer", "3598", new[] { "Face1toCenter=0.15", "Face2toCenter=0.17", "Face3toCenter=0.2", "BranchAngle=0.7853981633974483", "InsulationThickness=0.025" },
                Port(1, 0.1), Port(2, 0.1), Port(3, 0.05)));
            AssertPort(strainer, "PNoz1", -0.15, 0, 0, -1, 0, 0);
            AssertPort(strainer, "PNoz2", 0.17, 0, 0, 1, 0, 0);
            // Port 3 lies 0.2 from the centre at 45° below +X, so each component is 0.2·√0.5 ≈
            // 0.141.
            double r = 0.2 * System.Math.Sqrt(0.5);
            AssertPort(strainer, "PNoz3", r, -r, 0, System.Math.Sqrt(0.5), -System.Math.Sqrt(0.5), 0);
            var branch = Output<Projection3d>(strainer, "Physical", "BranchBody");
            Assert.Equal(0.2, branch.Length, 9);
            // The branch body runs the full Face3toCenter, with half port 3's 0.05 OD as its
            // radius.
            Assert.Equal(0.025, ((Circle3d)branch.Curve).Radius, 9);
        }

        [Fact]
        public void WyeStrainerBranchWithoutFlangeInsulatesItsPipeDiameter()
        {
            // With no flange at port 3 the branch-end insulation falls back to the pipe OD + 2t, as PDB 3598 does.
            var strainer = Run(Args("WyeStrainer", "1", new[] { "FacetoFace=0.4", "Offset=0.1", "Face1toCenter=0.15", "Face2toCenter=0.17", "Face3toCenter=0.2",
                "BranchAngle=0.7853981633974483", "InsulationThickness=0.025" }, Port(1, 0.1, 0.02, 0.2), Port(2, 0.1, 0.02, 0.2), Port(3, 0.03)));
            // Port 3 has no flange, so the radius is half its 0.03 OD plus 0.025.
            Assert.Equal(0.015 + 0.025, Circle(strainer, "Insulation", "InsStrainerCover").Radius, 9);
        }

        [Fact]
        public void WyeStrainerSplitsFaceToFaceOneToThreeAndRenamesItsPorts()
        {
            // Basis 1 places the ports from FacetoFace and Offset only, with no face-to-centre
            // inputs.
            var strainer = Run(Args("WyeStrainer", "1", new[] { "FacetoFace=0.4", "Offset=0.1" }, Port(1, 0.1), Port(2, 0.1), Port(3, 0.05)));
            // Port 1 is PNoz3, port 2 PNoz1, port 3 PNoz2.
            Assert.Equal(1, Output<PipeNozzle>(strainer, "Physical", "PNoz3").PortIndex);
            // F = 0.4 split 1:3 puts the first port at −0.1 and the second at +0.3.
            AssertPort(strainer, "PNoz3", -0.1, 0, 0, -1, 0, 0);
            AssertPort(strainer, "PNoz1", 0.3, 0, 0, 1, 0, 0);
            // The branch end is Offset less half the port 3 flange OD (none: the pipe OD) at 45 degrees down.
            double v = 0.1 - 0.025 * System.Math.Sqrt(0.5);
            AssertPort(strainer, "PNoz2", v, -v, 0, System.Math.Sqrt(0.5), -System.Math.Sqrt(0.5), 0);
        }
    }
}
