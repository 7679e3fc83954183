/*
 * Checks the elbow and bend symbols by evaluating each one with named inputs and comparing the
 * resulting nozzles and shapes with values worked out by hand. Every test builds an argument list
 * that starts with the symbol name and the basis and ends with the shared port data. The list goes
 * through Host.Run, and named outputs are then pulled from the "Physical", "SimplePhysical" or
 * "Insulation" aspects. Most expected positions follow from trigonometry on the face-to-centre
 * length and the bend angle, so a change to the shared port data moves many of the expected
 * numbers at once.
 */
using System;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Xunit;
using static Content.Tests.Host;

namespace Content.Tests
{
    /// <summary>Elbows and bends (folders 002-009, 011, 013), evaluated as the example does.</summary>
    public class ElbowTests
    {
        // Port 1: OD 0.1, flange 0.02 thick, 0.2 across; port 2: OD 0.08, flange 0.015 thick, 0.16 across.
        private static readonly string[] Ports =
        {
            "Port1.PipingOutsideDiameter=0.1", "Port1.FlangeOrHubThickness=0.02", "Port1.FlangeOrHubOutsideDiameter=0.2",
            "Port2.PipingOutsideDiameter=0.08", "Port2.FlangeOrHubThickness=0.015", "Port2.FlangeOrHubOutsideDiameter=0.16",
        };

        /// <summary>
        /// Port data goes after the caller's arguments, so the symbol name and basis keep the first
        /// two places in the list handed to Run.
        /// </summary>
        private static CustomSymbolDefinition RunWith(string[] ports, params string[] args) => Run(args.Concat(ports));

        /// <summary>
        /// All expected points and normals lie in the XY plane, so z is fixed at 0. The aspect
        /// defaults to "Physical" and is overridden only for symbols whose first aspect has another
        /// name.
        /// </summary>
        private static void AssertPort(CustomSymbolDefinition symbol, string name, double x, double y, double dx, double dy, string aspect = "Physical")
        {
            // Nozzles are looked up by aspect and output name, so a renamed output fails here
            // before any position is compared.
            var nozzle = Output<PipeNozzle>(symbol, aspect, name);
            AssertAt(nozzle.Location, x, y, 0);
            AssertAlong(nozzle.NormalVector, dx, dy, 0);
        }

        // Three cuts: the second middle segment starts on the cut ellipse the first ended on, pipe and insulation.
        private static void AssertMiddleSegmentsJoin(CustomSymbolDefinition elbow)
        {
            foreach (string aspect in new[] { "Physical", "Insulation" })
            {
                // The casts throw if a segment's end curve is not an ellipse. That also counts as
                // a failure, because the join is defined on the cut ellipses.
                var end = (Ellipse3d)Output<Ruled3d>(elbow, aspect, "MiddleSegment_1").SecondCurve;
                var start = (Ellipse3d)Output<Ruled3d>(elbow, aspect, "MiddleSegment_2").FirstCurve;
                // Centre and start point are both compared: equal centres alone would still pass
                // if the next ellipse were rotated about its centre.
                AssertAt(start.Center, end.Center.X, end.Center.Y, end.Center.Z);
                AssertAt(start.StartPoint, end.StartPoint.X, end.StartPoint.Y, end.StartPoint.Z);
            }
        }

        /// <summary>
        /// C45 ≈ 0.7071 gives the direction of a 45° leg. T225 ≈ 0.4142 is tan 22.5°, which relates
        /// a 45° bend radius to its tangent distance, or a 90° miter's first cut to its radius.
        /// </summary>
        private static readonly double C45 = Math.Cos(Math.PI / 4), T225 = Math.Tan(Math.PI / 8);

        [Fact]
        public void MiterElbow90DegPlacesPortsAndKeepsPort2InsulationOnTheFlange()
        {
            // Basis 1 takes the face-to-centre length for both legs, so for a 90° turn port 1 sits
            // 0.3 along −X and port 2 sits 0.3 along +Y.
            var elbow = RunWith(Ports, "MiterElbow90Deg", "1", "FacetoCenter=0.3", "InsulationThickness=0.01");
            AssertPort(elbow, "PNoz1", -0.3, 0, -1, 0);
            AssertPort(elbow, "PNoz2", 0, 0.3, 0, 1);
            // Two cuts: each end segment turns 22.5°, its cut R·tan(22.5°) from the face (R = F at 90°).
            AssertAt(((Ellipse3d)Output<Ruled3d>(elbow, "Physical", "TangentAtPort1").SecondCurve).Center, -0.3 + 0.3 * T225, 0, 0);
            // Both flange insulations run flange thickness plus insulation in from the face.
            Assert.Equal(0.03, Output<Projection3d>(elbow, "Insulation", "InsulatedNozzle1").Length, 9);
            // Port 2's flange is 0.015 thick, so 0.015 + 0.01 = 0.025. This shows the length is
            // taken from port 2's own data and not from port 1's 0.02.
            Assert.Equal(0.025, Output<Projection3d>(elbow, "Insulation", "InsulatedNozzle2").Length, 9);
            // Basis 3197 places each port at the miter radius plus its own tangent length: port 1
            // at −(0.4 + 0.1) = −0.5 and port 2 at 0.4 + 0.05 = 0.45.
            var tangents = RunWith(Ports, "MiterElbow90Deg", "3197", "MiterRadius=0.4", "TangentLength1=0.1", "TangentLength2=0.05");
            AssertPort(tangents, "PNoz1", -0.5, 0, -1, 0);
            AssertPort(tangents, "PNoz2", 0, 0.45, 0, 1);
            // The flange insulation still follows port 2's own flange thickness when the ports are
            // placed from tangent lengths.
            Assert.Equal(0.015 + 0.01, Output<Projection3d>(tangents, "Insulation", "InsulatedNozzle2").Length, 9);
        }

        [Fact]
        public void MiterElbow90DegTakesSegmentAnglesFromTheShareTable()
        {
            // The temporary share is disposed at the end of the using block, so the angle table
            // does not reach later tests.
            using (var share = new TemporaryShare())
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(share.Folder, "Custom Symbols"));
                // The assembly holding UtilityFunctions is copied into the share's "Custom
                // Symbols" folder under the file name CommonSymbolFunctions.dll.
                System.IO.File.Copy(typeof(Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions).Assembly.Location, System.IO.Path.Combine(share.Folder, "Custom Symbols", "CommonSymbolFunctions.dll"));
                // The table lists three 30° angles for three miters at a definite angle of 90,
                // keyed to the SymbolProgId 'Miter'. The run below selects it with
                // SymbolDefinition=Miter.
                share.Write("Xml/MiteredElbowAngles.xml", "<xml><MiteredElbowVariableAngles SymbolProgId='Miter'><NumberOfMiters Value='3'>"
                    + "<ElbowAngle DefiniteAngle='90'><A>30</A><A>30</A><A>30</A></ElbowAngle></NumberOfMiters></MiteredElbowVariableAngles></xml>");
                var elbow = RunWith(Ports, "MiterElbow90Deg", "1", "FacetoCenter=0.3", "SymbolDefinition=Miter");
                // With the table in use, the first cut lies 0.3·tan 30° ≈ 0.173 from the face, at
                // x ≈ −0.127, instead of the default 0.3·tan 22.5°.
                AssertAt(((Ellipse3d)Output<Ruled3d>(elbow, "Physical", "TangentAtPort1").SecondCurve).Center, -0.3 + 0.3 * Math.Tan(Math.PI / 6), 0, 0);
            }
        }

        [Fact]
        public void MiterElbow90DegMiddleSegmentStartsOnTheCutThePreviousOneEndedOn()
        {
            // Without the angle table, each middle segment starts on the previous segment's end ellipse.
            AssertMiddleSegmentsJoin(RunWith(Ports, "MiterElbow90Deg", "1", "FacetoCenter=0.3", "NoOfMiterCuts=3", "InsulationThickness=0.01"));
        }

        [Fact]
        public void BentElbow11DegInsulatesPort2FromPort2Data()
        {
            // PDB 10 (reducing): the bend radius leaves port 1's flange as its straight.
            var elbow = RunWith(Ports.Take(5).ToArray(), "003_ValnovexSP3DContent:Elbow11Deg", "10", "FacetoCenter=0.3", "InsulationThickness=0.02");
            // a is 11.25°. The bend radius comes from 0.28, which is the 0.3 face-to-centre length
            // less port 1's 0.02 flange, so r = 0.28 / tan 5.625° ≈ 2.84.
            double a = Math.PI / 16, r = 0.28 / Math.Tan(a / 2);
            // The revolved body's centre sits r above the end of port 1's straight, and its circle
            // radius is half the 0.1 pipe OD.
            var body = Output<Revolution3d>(elbow, "Physical", "Body");
            AssertAt(body.Center, -0.28, r, 0);
            Assert.Equal(a, body.SweepAngle, 9);
            Assert.Equal(0.05, ((Circle3d)body.Curve).Radius, 9);
            AssertPort(elbow, "PNoz1", -0.3, 0, -1, 0);
            // Port 2 lies 0.3 from the origin along the 11.25° direction and faces outward along
            // that same direction.
            AssertPort(elbow, "PNoz2", 0.3 * Math.Cos(a), 0.3 * Math.Sin(a), Math.Cos(a), Math.Sin(a));
            // Port 2 has no flange across: its straight and port insulation take its own OD.
            Assert.Equal(0.04 + 0.02, Radius(Output<Projection3d>(elbow, "Insulation", "InsulatedTangent2")), 9);
            // Take(5) drops port 2's flange outside diameter, which is why both port-2 radii fall
            // back to 0.04 + 0.02.
            Assert.Equal(0.04 + 0.02, Radius(Output<Projection3d>(elbow, "Insulation", "InsulatedPort2")), 9);
        }

        [Fact]
        public void MiteredElbow11DegTreatsZeroCutsAsOne()
        {
            // Basis 881 with zero cuts has to give the same geometry as one cut.
            var one = RunWith(Ports, "004_ValnovexSP3DContent:Elbow11Deg", "881", "FacetoCenter=0.3", "NoOfMiterCuts=0");
            double a = Math.PI / 16;
            AssertPort(one, "PNoz1", -0.3, 0, -1, 0);
            AssertPort(one, "PNoz2", 0.3 * Math.Cos(a), 0.3 * Math.Sin(a), Math.Cos(a), Math.Sin(a));
            // One cut: both legs meet at the corner.
            AssertAt(((Ellipse3d)Output<Ruled3d>(one, "Physical", "Body").SecondCurve).Center, 0, 0, 0);
            // Aspect index 0 is taken to be the physical aspect, and a single cut must produce no
            // middle segment there.
            Assert.False(one.AspectDefinitions[0].Outputs.ContainsKey("MiddleSegment_1"));
            var two = RunWith(Ports, "004_ValnovexSP3DContent:Elbow11Deg", "1", "FacetoCenter=0.3", "NoOfMiterCuts=2");
            // With two cuts the radius is 0.3 / tan 5.625° ≈ 3.05, and the first cut lies that
            // radius times tan 2.8125° ≈ 0.150 from the face, so x ≈ −0.150.
            AssertAt(((Ellipse3d)Output<Ruled3d>(two, "Physical", "Body").SecondCurve).Center, -0.3 + 0.3 / Math.Tan(a / 2) * Math.Tan(a / 4), 0, 0);
            Assert.True(two.AspectDefinitions[0].Outputs.ContainsKey("MiddleSegment_1"));
        }

        [Fact]
        public void MiteredElbow11DegMiddleSegmentStartsOnTheCutThePreviousOneEndedOn()
        {
            // Each middle segment starts on the previous segment's end ellipse.
            AssertMiddleSegmentsJoin(RunWith(Ports, "004_ValnovexSP3DContent:Elbow11Deg", "1", "FacetoCenter=0.3", "NoOfMiterCuts=3", "InsulationThickness=0.01"));
        }

        [Fact]
        public void Elbow22SizesEachPortFromItsOwnData()
        {
            // None of these ports carries a flange outside diameter, so the insulation radii below
            // can only come from each port's pipe OD.
            string[] ports = { "Port1.PipingOutsideDiameter=0.1", "Port1.FlangeOrHubThickness=0.02", "Port2.PipingOutsideDiameter=0.08", "Port2.FlangeOrHubThickness=0.02" };
            var elbow = RunWith(ports, "Elbow22", "10", "FacetoCenter=0.3", "InsulationThickness=0.02");
            // For 22.5°, r = 0.28 / tan 11.25° ≈ 1.41. Here 0.28 is again 0.3 less port 1's 0.02
            // flange thickness.
            double a = Math.PI / 8, r = 0.28 / Math.Tan(a / 2);
            var body = Output<Revolution3d>(elbow, "Physical", "Body");
            AssertAt(body.Center, -0.28, r, 0);
            Assert.Equal(0.05, ((Circle3d)body.Curve).Radius, 9);
            AssertPort(elbow, "PNoz1", -0.3, 0, -1, 0);
            AssertPort(elbow, "PNoz2", 0.3 * Math.Cos(a), 0.3 * Math.Sin(a), Math.Cos(a), Math.Sin(a));
            // Port 1 gives 0.05 + 0.02 and port 2 gives 0.04 + 0.02, so each port's insulation
            // follows its own OD.
            Assert.Equal(0.05 + 0.02, Radius(Output<Projection3d>(elbow, "Insulation", "InsulatedPort1")), 9);
            Assert.Equal(0.04 + 0.02, Radius(Output<Projection3d>(elbow, "Insulation", "InsulatedPort2")), 9);
        }

        [Fact]
        public void GNeckElbowSagsDeeperWhenLongForItsNominalSize()
        {
            // Runs the symbol at nominal size 4 in or 400 mm and returns how far the rail's middle
            // pole lies below the rail's start.
            Func<string, double> sag = unit =>
            {
                var elbow = RunWith(Ports, "GNeckElbow22Deg", "1", "FacetoFace=0.5", "Port1.Npd=" + (unit == "in" ? "4" : "400"), "Port1.NpdUnitType=" + unit);
                AssertPort(elbow, "PNoz1", -0.5, 0, -1, 0);
                AssertPort(elbow, "PNoz2", 0, 0, Math.Cos(Math.PI / 8), Math.Sin(Math.PI / 8));
                // The 0.075 nozzle length is also the offset of the rail start from port 1's face
                // (−0.5 + 0.075 = −0.425).
                Assert.Equal(0.075, Output<PipeNozzle>(elbow, "Physical", "PNoz2").Length, 9);
                var rail = (BSplineCurve3d)Output<SweptBody3d>(elbow, "Physical", "ObjBody").Path;
                Position s, e;
                rail.EndPoints(out s, out e);
                // The rail starts half port 1's OD below the axis (−0.05).
                AssertAt(s, -0.425, -0.05, 0);
                // The rail's middle pole (third of five) is the deepest point.
                string middle = rail.ToString().Split("poles [")[1].Split('(')[3].Split(')')[0];
                // The invariant culture makes the parse independent of the machine's decimal
                // separator. Subtracting from −0.05 gives the depth below the rail start.
                return -0.05 - double.Parse(middle.Split(", ")[1], System.Globalization.CultureInfo.InvariantCulture);
            };
            // 0.5 / 4 in = 4.9 ≥ 1.5: the lower rail dips 0.3·OD; 0.5 / 400 mm = 1.25: 0.1·OD.
            Assert.Equal(0.03, sag("in"), 6);
            // Only six decimal places are checked, because the pole is read back from formatted
            // text.
            Assert.Equal(0.01, sag("mm"), 6);
        }

        [Fact]
        public void MiterElbow225DegInsulatesNozzle1OverItsOwnFlange()
        {
            // At 22.5°, port 2 lies 0.3 along (cos 22.5°, sin 22.5°) ≈ (0.924, 0.383).
            var elbow = RunWith(Ports, "MiterElbow225Deg", "1", "FacetoCenter=0.3", "InsulationThickness=0.01");
            double a = Math.PI / 8;
            AssertPort(elbow, "PNoz1", -0.3, 0, -1, 0);
            AssertPort(elbow, "PNoz2", 0.3 * Math.Cos(a), 0.3 * Math.Sin(a), Math.Cos(a), Math.Sin(a));
            // Nozzle 1 insulation is 0.02 + 0.01, from port 1's own flange thickness, while nozzle
            // 2 uses port 2's 0.015.
            Assert.Equal(0.02 + 0.01, Output<Projection3d>(elbow, "Insulation", "InsulatedNozzle1").Length, 9);
            Assert.Equal(0.015 + 0.01, Output<Projection3d>(elbow, "Insulation", "InsulatedNozzle2").Length, 9);
        }

        [Fact]
        public void MiterElbow225DegMiddleSegmentStartsOnTheCutThePreviousOneEndedOn()
        {
            // Each middle segment starts on the previous segment's end ellipse.
            AssertMiddleSegmentsJoin(RunWith(Ports, "MiterElbow225Deg", "1", "FacetoCenter=0.3", "NoOfMiterCuts=3", "InsulationThickness=0.01"));
        }

        [Fact]
        public void Elbow45DegPlacesBodyAndPortsFromInputs()
        {
            // Basis 1 gives both legs the 0.3 face-to-centre length, so port 2 sits at
            // 0.3·(0.7071, 0.7071).
            var elbow = RunWith(Ports, "Elbow45Deg", "1", "FacetoCenter=0.3");
            AssertPort(elbow, "PNoz1", -0.3, 0, -1, 0);
            AssertPort(elbow, "PNoz2", 0.3 * C45, 0.3 * C45, C45, C45);
            var body = Output<Revolution3d>(elbow, "Physical", "Body");
            Assert.Equal(Math.PI / 4, body.SweepAngle, 9);
            // The bend centre sits at the end of port 1's straight (0.3 − 0.02 = 0.28), a radius
            // of 0.28 / tan 22.5° ≈ 0.676 above it.
            AssertAt(body.Center, -0.28, 0.28 / T225, 0);
        }

        [Fact]
        public void Elbow45DegInsulationFollowsItsOwnPortAndLeg()
        {
            // 3196: the leg-1 insulation is the pipe plus insulation on both sides.
            var e3196 = RunWith(Ports, "Elbow45Deg", "3196", "FacetoCenter=0.3", "A=0.2");
            // The expected radius is port 1's pipe radius 0.05 plus 0.025.
            Assert.Equal(0.05 + 0.025, Radius(Output<Projection3d>(e3196, "Insulation", "InsulatedBody")), 9);
            // 3306: port 2's flange (0.09) is wider than its own pipe (0.08), not than port 1's.
            var e3306 = RunWith(Ports.Take(5).Append("Port2.FlangeOrHubOutsideDiameter=0.09").ToArray(), "Elbow45Deg", "3306", "Seat1toCenter=0.3", "Seat2toCenter=0.25");
            Assert.Equal(0.045 + 0.025, Radius(Output<Projection3d>(e3306, "Insulation", "InsulatedPort2")), 9);
            // 2296 with no flange across port 1: its insulation stays on the 45° leg.
            var e2296 = RunWith(Ports.Skip(3).Append("Port1.PipingOutsideDiameter=0.1").Append("Port1.FlangeOrHubThickness=0.02").ToArray(),
                "Elbow45Deg", "2296", "Seat1toCenter=0.3", "Seat2toCenter=0.25", "ElbowRadius=0.2");
            var port1 = Output<Projection3d>(e2296, "Insulation", "InsulatedPort1");
            AssertAlong(port1.Direction, C45, C45, 0);
            // The expected length is 0.297 − 0.255 = 0.042, that is 0.99 of the seat length less
            // the seat less flange and 0.025.
            Assert.Equal(0.3 * 0.99 - (0.3 - 0.02 - 0.025), port1.Length, 9);
            // 2141: the inner and outer insulation traces end either side of the port-2 section's centre.
            var body = Output<SweptBody3d>(RunWith(Ports, "Elbow45Deg", "2141", "Face1toCenter=0.3", "ElbowRadius=0.15"), "Insulation", "InsulatedBody");
            // start is only a discard for the first end point. The last curve's second end point
            // of each path is what is compared.
            Position start, inner, outer;
            ((ComplexString3d)body.Path).Curves.Last().EndPoints(out start, out inner);
            ((ComplexString3d)body.OtherPaths.Single()).Curves.Last().EndPoints(out start, out outer);
            var section = ((Circle3d)body.Sections[1]).Center;
            // The section centre must be the midpoint of the two trace ends.
            AssertAt(section, (inner.X + outer.X) / 2, (inner.Y + outer.Y) / 2, 0);
        }

        [Fact]
        public void Elbow45DegMaxRadiusDropsTheTangentsAndBasis3306CylinderStopsAtThePort2Flange()
        {
            // Max radius (basis 1, radius from F 0.04 below the pipe radius): no tangents, the insulation profile starts with the arc.
            var max = RunWith(Ports, "Elbow45Deg", "1", "FacetoCenter=0.04", "InsulationThickness=0.05");
            // With F = 0.04, below the 0.05 pipe radius, the profile circle is centred at −F
            // because no straight is left.
            Assert.Equal(-0.04, ((Circle3d)Output<Revolution3d>(max, "Physical", "Body").Curve).Center.X, 9);
            // The insulation profile also starts at −0.04, so it begins with the arc and not with
            // a tangent.
            Assert.Equal(-0.04, ((BSplineCurve3d)Output<Revolution3d>(max, "Insulation", "InsulatedBody").Curve).StartPoint.X, 9);
            Assert.False(max.AspectDefinitions.Single(a => a.Name == "Insulation").Outputs.ContainsKey("InsulatedTangent2"));
            // 3306: the port-2 cylinder ends Seat2toCenter less the flange (0.25 - 0.015) from the centre.
            var e3306 = RunWith(Ports, "Elbow45Deg", "3306", "Seat1toCenter=0.3", "Seat2toCenter=0.25");
            var cylinder = Output<Projection3d>(e3306, "Physical", "Cylinder");
            // The cylinder's direction is scaled to its length so that offsetting the start
            // circle's centre reaches the far end.
            var run = cylinder.Direction;
            run.Length = cylinder.Length;
            // 0.25 − 0.015 = 0.235 along the 45° leg gives (0.166, 0.166).
            AssertAt(((Circle3d)cylinder.Curve).Center.Offset(run), 0.235 * C45, 0.235 * C45, 0);
        }

        [Fact]
        public void LTElbow45DegPlacesPortsFromTangentsAndRadius()
        {
            // Basis 170 builds the elbow from the two tangent lengths and the bend radius, with no
            // face-to-centre input.
            var elbow = RunWith(Ports, "LTElbow45Deg", "170", "TangentLength1=0.1", "TangentLength2=0.15", "BendRadius=0.2");
            // k = 0.2·tan 22.5° ≈ 0.0828 is the distance from the centre to each end of the arc
            // along its leg.
            double k = 0.2 * T225;
            // Port 1 is at −(0.0828 + 0.1) ≈ −0.183, and port 2 is 0.0828 + 0.15 ≈ 0.233 along the
            // 45° leg.
            AssertPort(elbow, "PNoz1", -(k + 0.1), 0, -1, 0);
            AssertPort(elbow, "PNoz2", (k + 0.15) * C45, (k + 0.15) * C45, C45, C45);
            var body = Output<Revolution3d>(elbow, "Physical", "Elbow");
            // The arc centre lies one bend radius (0.2) above the point where the arc meets leg 1.
            AssertAt(body.Center, -k, 0.2, 0);
            Assert.Equal(0.05, ((Circle3d)body.Curve).Radius, 9);
        }

        [Fact]
        public void LTElbow45DegBasis1And180PlacePortsAtTheFaces()
        {
            // Bases 1 and 180 are expected to give the same placement from faces when no bend
            // radius is given.
            foreach (string basis in new[] { "1", "180" })
            {
                // No bend radius: the ports sit at the given faces and the shorter leg (0.25) sets the radius.
                var faces = RunWith(Ports, "LTElbow45Deg", basis, "Face1toCenter=0.3", "Face2toCenter=0.25");
                AssertPort(faces, "PNoz1", -0.3, 0, -1, 0);
                AssertPort(faces, "PNoz2", 0.25 * C45, 0.25 * C45, C45, C45);
                // The 0.25 leg sets the arc's end on leg 1 at −0.25, and its centre at 0.25 / tan
                // 22.5° ≈ 0.604 above that point.
                AssertAt(Output<Revolution3d>(faces, "Physical", "Elbow").Center, -0.25, 0.25 / T225, 0);
            }
            // With a bend radius the common TangentLength is port 1's straight: the arc still meets leg 2.
            var radius = RunWith(Ports, "LTElbow45Deg", "1", "Face1toCenter=0.3", "Face2toCenter=0.25", "BendRadius=0.2", "TangentLength=0.05", "TangentLength1=0.1");
            // Port 1 lies at −(0.0828 + 0.05) ≈ −0.133. The 0.1 from TangentLength1 is not used
            // because TangentLength is given.
            AssertPort(radius, "PNoz1", -(0.2 * T225 + 0.05), 0, -1, 0);
            AssertAt(Output<Revolution3d>(radius, "Physical", "Elbow").Center, -0.2 * T225, 0.2, 0);
        }

        [Fact]
        public void LTElbow90DegPlacesPortsFromTangentsAndRadius()
        {
            // For 90°, tan 45° = 1, so each port lies at the bend radius plus its own tangent:
            // port 1 at −0.3 and port 2 at 0.35.
            var elbow = RunWith(Ports, "LTElbow90Deg", "170", "TangentLength1=0.1", "TangentLength2=0.15", "BendRadius=0.2", "InsulationThickness=0.02");
            // This symbol names its first aspect "SimplePhysical", so every physical lookup below
            // passes that aspect name.
            Assert.Equal("SimplePhysical", elbow.AspectDefinitions[0].Name);
            AssertPort(elbow, "PNoz1", -0.3, 0, -1, 0, "SimplePhysical");
            AssertPort(elbow, "PNoz2", 0, 0.35, 0, 1, "SimplePhysical");
            var body = Output<Revolution3d>(elbow, "SimplePhysical", "Elbow");
            AssertAt(body.Center, -0.2, 0.2, 0);
            Assert.Equal(Math.PI / 2, body.SweepAngle, 9);
            // The tangent insulation follows port 2's 0.04 pipe radius plus 0.02.
            Assert.Equal(0.04 + 0.02, Radius(Output<Projection3d>(elbow, "Insulation", "InsulatedTangent2")), 9);
        }

        [Fact]
        public void BBendPlacesNozzlesAndBaseFromInputs()
        {
            // Basis 581 names its ports Nozzle1 and Nozzle2 and adds a base below the bend.
            var bend = RunWith(Ports, "BBend", "581", "FacetoCenter=0.3", "TangentLength=0.05", "BaseThickness=0.02", "BaseWidth=0.2", "RibThickness=0.01", "CentertoBase=0.4");
            AssertPort(bend, "Nozzle1", -0.3, 0, -1, 0);
            AssertPort(bend, "Nozzle2", 0, 0.3, 0, 1);
            // Nozzle 2's length matches the 0.05 TangentLength input.
            Assert.Equal(0.05, Output<PipeNozzle>(bend, "Physical", "Nozzle2").Length, 9);
            var basePlate = Output<Projection3d>(bend, "Physical", "Base");
            // The base disc is centred CentertoBase (0.4) below the centre, and its radius 0.1 is
            // half BaseWidth.
            AssertAt(((Circle3d)basePlate.Curve).Center, 0, -0.4, 0);
            Assert.Equal(0.1, Radius(basePlate), 9);
            // The aspect named "Insulation" must also carry the Insulation aspect ID, not just the
            // name.
            Assert.Equal(AspectID.Insulation, bend.AspectDefinitions.Single(a => a.Name == "Insulation").AspectID);
            Assert.IsType<SweptBody3d>(Output<SweptBody3d>(bend, "Insulation", "InsulatedBody"));
        }

        [Fact]
        public void UnlistedBasisGivesTheNotSupportedWarning()
        {
            foreach (string symbol in new[] { "MiterElbow90Deg", "003_ValnovexSP3DContent:Elbow11Deg", "004_ValnovexSP3DContent:Elbow11Deg", "Elbow22",
                "GNeckElbow22Deg", "MiterElbow225Deg", "Elbow45Deg", "LTElbow45Deg", "LTElbow90Deg", "BBend" })
            {
                // No port data is passed here, so the warning has to come before any geometry is
                // built from port values.
                var result = Run(symbol, "999");
                Assert.Equal(ToDoMessageTypes.Warning, result.ToDoListMessage.Type);
                // The message has to name the basis that was refused.
                Assert.Contains("999", result.ToDoListMessage.Text);
            }
        }
    }
}
