/*
 * Builds the 3D shapes for three tee variants, one per method: each method reads port dimensions
 * with UtilityFunctions.GetPipingPortData, derives body sizes from them and from the class's par*
 * dimension members, and adds solids to m_Physical and insulation solids to m_Insulation. Ports
 * are placed with PortHelper.CreatePipeNozzle, and every result is registered under a string key
 * in the matching Outputs collection. Port data is read before any geometry is built, because the
 * sizes, offsets and clamps all depend on it. Port 1 data goes into shared class fields (pipeDiam,
 * flangeThick, flangeDiam, cptOffset, depth), so those fields keep port 1 values after any of
 * these methods runs.
 */
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
using System;
using System.Collections.ObjectModel;
using System.Linq;
namespace Valnovex.SP3D.Content.Piping
{
    public partial class Tee : CustomSymbolDefinition
    {
        /// <summary>
        /// Draws a run pipe along X that ends in a revolved dome, with a bent branch that curves
        /// from the run axis up to port 2 on +Y, and matching insulation; two ports are created.
        /// The run starts at x = -parFace1toCenter, and the branch seat sits at y = seat3toCenter.
        /// </summary>
        private void RunPDB2434(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Port 1 data is written into the class fields, not locals; the fields are read later
            // for the run body and the port 1 insulation.
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
            double flangeThick2 = default(double);
            double flangeDiam2 = default(double);
            double pipeDiam2 = default(double);
            double cptOffset2 = default(double);
            double depth2 = default(double);
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
            // Moves the branch seat out by port 2's depth; the bend, the straight branch leg and
            // the port 2 insulation all end here.
            double seat3toCenter = parSeat3toCenter + depth2;
            // The run body starts after port 1's flange thickness and covers 95% of parFacetoFace;
            // the last 5% is left for the dome built next.
            Position position = new Position(-parFace1toCenter + flangeThick, 0.0, 0.0);
            Position position2 = new Position(-parFace1toCenter + 0.95 * parFacetoFace, position.Y, position.Z);
            Projection3d runBody = Graphics3D.CreateCylinder(position, position2, pipeDiam, true);
            m_Physical.Outputs.Add("PNoz1", runBody);
            // Reuses position as the centre of the dome, at the end of the run cylinder.
            position.Set(-parFace1toCenter + 0.95 * parFacetoFace, 0.0, 0.0);
            double majorAxisX = 0.05 * parFacetoFace;
            double majorAxisY = 0.0;
            double majorAxisZ = 0.0;
            // The ratio is minor over major. Whichever of the dome depth (0.05 * parFacetoFace)
            // and the pipe radius is larger becomes the major axis, so the ratio stays at or below
            // 1.
            double axisRatio = 0.5 * pipeDiam / (0.05 * parFacetoFace);
            double startAngle = -Math.PI / 2;
            double sweepAngle = Math.PI / 2;
            // Example: parFacetoFace = 0.2 and pipeDiam = 0.1 give a depth of 0.01 and a radius of
            // 0.05. 0.01 is not greater than 0.05, so the major axis turns to Y with length 0.05
            // and a ratio of 0.01 / 0.05 = 0.2. The start angle also changes, so the quarter arc
            // still runs from the pipe wall to the axis.
            if (!UtilityFunctions.CompareDoubleGreaterThan(0.05 * parFacetoFace, 0.5 * pipeDiam))
            {
                majorAxisX = 0.0;
                majorAxisY = 0.5 * pipeDiam;
                majorAxisZ = 0.0;
                axisRatio = 0.05 * parFacetoFace / (0.5 * pipeDiam);
                startAngle = Math.PI / 2;
                sweepAngle = Math.PI / 2;
            }
            // A quarter ellipse in the XY plane, normal -Z, joining the pipe wall at the dome's
            // base to the dome's tip on the X axis.
            EllipticalArc3d curve = Graphics3D.CreateEllipticalArc(position, new Vector(0.0, 0.0, -1.0), new Vector(majorAxisX, majorAxisY, majorAxisZ), axisRatio, startAngle, sweepAngle);
            Vector axisVector = new Vector(1.0, 0.0, 0.0);
            // A full turn of that quarter ellipse about the X axis through the dome centre closes
            // the end of the run with a solid cap.
            Revolution3d plug = Graphics3D.CreateRevolution(curve, axisVector, position, 2 * Math.PI, false);
            m_Physical.Outputs.Add("Plug", plug);
            // Takes 75% of the shorter clear leg, port 1 side or branch side with flange thickness
            // removed. Example: parFace1toCenter 0.1, flangeThick 0.02, seat3toCenter 0.12,
            // flangeThick2 0.02 give 0.75 * min(0.08, 0.10) = 0.06.
            double bendRadius = 0.75 * Math.Min(parFace1toCenter - flangeThick, seat3toCenter - flangeThick2);
            // The bend radius must exceed the branch tube radius, or the swept tube folds into
            // itself. With pipeDiam2 = 0.15 the half-diameter 0.075 exceeds 0.06, so the radius
            // becomes 0.09.
            bendRadius = (UtilityFunctions.CompareDoubleLessThan(bendRadius, 0.5 * pipeDiam2) ? (0.6 * pipeDiam2) : bendRadius);
            // The profile circle sits at the start of the sweep path and faces X, across the
            // path's start tangent.
            Circle3d circle3d = Graphics3D.CreateCircle(new Position(0.0 - bendRadius, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), 0.5 * pipeDiam2);
            position.Set(0.0 - bendRadius, 0.0, 0.0);
            position2.Set(0.0, bendRadius, 0.0);
            Collection<ICurve> collection = new Collection<ICurve>();
            // A quarter arc centred at (-r, r), from (-r, 0) to (0, r), turns the path from +X to
            // +Y and ends on the branch axis.
            Arc3d arc = Graphics3D.CreateArc(new Position(0.0 - bendRadius, bendRadius, 0.0), new Vector(0.0, 0.0, 1.0), position, position2);
            collection.Add(arc);
            // A straight leg up to the flange face is added only when the bend has not already
            // reached it; otherwise the path is the arc alone.
            if (UtilityFunctions.CompareDoubleLessThan(bendRadius, seat3toCenter - flangeThick2))
            {
                position.Set(0.0, bendRadius, 0.0);
                position2.Set(0.0, seat3toCenter - flangeThick2, 0.0);
                Line3d line = Graphics3D.CreateLine(position, position2);
                collection.Add(line);
            }
            position.Set(0.0 - bendRadius, 0.0, 0.0);
            // The path's start point must match the arc start at (-r, 0, 0), where the profile
            // circle sits.
            ComplexString3d path = Graphics3D.CreateComplexString(position, collection);
            // The capped sweep can return several surfaces; each one becomes its own output.
            ReadOnlyCollection<BusinessObject> readOnlyCollection = Graphics3D.CreateBySingleSweepWCaps(path, circle3d, SkinningCornerOptions.Smooth, SkinningBreakOptions.Smooth, SkinningCrossSectionStart.MiddleOfSegment, true);
            // The numbering starts at 1 and keeps counting through the insulation sweep below.
            int outputIndex = 1;
            foreach (BusinessObject sweptSurface in readOnlyCollection)
            {
                m_Physical.Outputs.Add("Branch_" + outputIndex, sweptSurface);
                outputIndex++;
            }
            PipeNozzle nozzle;
            // Port 1 sits on the run face and faces -X. Its output key is PNoz2 because PNoz1
            // already holds the run body.
            nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFace1toCenter, 0.0, 0.0), new Vector(-1.0, 0.0, 0.0), true, true);
            m_Physical.Outputs.Add("PNoz2", nozzle);
            // Port 2 is placed from the undepthed parSeat3toCenter plus its cptOffset and faces
            // +Y; the fourth-to-last argument is false here, true for port 1.
            nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(0.0, parSeat3toCenter + cptOffset2, 0.0), new Vector(0.0, 1.0, 0.0), false, true);
            m_Physical.Outputs.Add("PNoz3", nozzle);
            // The run insulation starts at the port 1 flange and extends parFacetoFace plus the
            // insulation thickness.
            position.Set(-parFace1toCenter + flangeThick, 0.0, 0.0);
            position2.Set(position.X + (parFacetoFace + parInsulationThickness), position.Y, position.Z);
            // The added radius is clamped so the insulation radius never passes seat3toCenter.
            // Example: pipeDiam 0.1, seat3toCenter 0.12 and insulation 0.1 give min(0.1, 0.07) =
            // 0.07 and a diameter of 0.24.
            double diameter = pipeDiam + 2.0 * Math.Min(parInsulationThickness, seat3toCenter - 0.5 * pipeDiam);
            Projection3d insulatedBody = Graphics3D.CreateCylinder(position, position2, diameter, true);
            m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);
            // Recomputes the same bend radius as the physical branch, so the insulation follows
            // the same centreline.
            bendRadius = 0.75 * Math.Min(parFace1toCenter - flangeThick, seat3toCenter - flangeThick2);
            bendRadius = (UtilityFunctions.CompareDoubleLessThan(bendRadius, 0.5 * pipeDiam2) ? (0.6 * pipeDiam2) : bendRadius);
            // The branch insulation radius is limited to the smaller distance from the branch axis
            // to either end of the run.
            diameter = pipeDiam2 + 2.0 * Math.Min(parInsulationThickness, Math.Min(parFace1toCenter, parFacetoFace - parFace1toCenter) - 0.5 * pipeDiam2);
            // A tube radius equal to the bend radius would collapse at the bend, so the diameter
            // is held just under twice the radius.
            if (UtilityFunctions.CompareDoubleGreaterThan(diameter, 2.0 * bendRadius))
            {
                diameter = 2.0 * (bendRadius - 0.0001);
            }
            circle3d = Graphics3D.CreateCircle(new Position(0.0 - bendRadius, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), 0.5 * diameter);
            position.Set(0.0 - bendRadius, 0.0, 0.0);
            position2.Set(0.0, bendRadius, 0.0);
            // The curve list is reused. Clearing it keeps the physical arc and line out of the
            // insulation path.
            collection.Clear();
            // Copies of the positions are passed here, whereas the physical arc passed position
            // and position2 directly.
            Arc3d insulationArc = Graphics3D.CreateArc(new Position(0.0 - bendRadius, bendRadius, 0.0), new Vector(0.0, 0.0, 1.0), new Position(position.X, position.Y, position.Z), new Position(position2.X, position2.Y, position2.Z));
            collection.Add(insulationArc);
            if (UtilityFunctions.CompareDoubleLessThan(bendRadius, seat3toCenter - flangeThick2))
            {
                position.Set(0.0, bendRadius, 0.0);
                position2.Set(0.0, seat3toCenter - flangeThick2, 0.0);
                Line3d insulationLine = Graphics3D.CreateLine(position, position2);
                collection.Add(insulationLine);
            }
            position.Set(0.0 - bendRadius, 0.0, 0.0);
            ComplexString3d path2 = Graphics3D.CreateComplexString(position, collection);
            ReadOnlyCollection<BusinessObject> readOnlyCollection2 = Graphics3D.CreateBySingleSweepWCaps(path2, circle3d, SkinningCornerOptions.Smooth, SkinningBreakOptions.Smooth, SkinningCrossSectionStart.MiddleOfSegment, true);
            // Keys continue from the physical count. For example, three physical branch surfaces
            // make the first insulation key Branch_4.
            foreach (BusinessObject insulationSurface in readOnlyCollection2)
            {
                m_Insulation.Outputs.Add("Branch_" + outputIndex, insulationSurface);
                outputIndex++;
            }
            // outputIndex now counts how many flange insulation outputs were added, so the next
            // key can be chosen below.
            outputIndex = 0;
            // Flange insulation is built only for a port with a real flange; thickness at or below
            // 1e-6 counts as none.
            if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick, 1E-06))
            {
                position.Set(-parFace1toCenter, 0.0, 0.0);
                position2.Set(-parFace1toCenter + flangeThick + parInsulationThickness, 0.0, 0.0);
                // If the flange plus insulation would pass the tee centre, the cylinder is stopped
                // at the origin.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick + parInsulationThickness, parFace1toCenter))
                {
                    position2.Set(0.0, 0.0, 0.0);
                }
                // The diameter is capped at twice seat3toCenter so the port 1 insulation does not
                // stick out past the branch seat.
                diameter = Math.Max(flangeDiam, pipeDiam) + 2.0 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(diameter, 2.0 * seat3toCenter))
                {
                    diameter = 2.0 * seat3toCenter;
                }
                Projection3d insulatedPort1 = Graphics3D.CreateCylinder(position, position2, diameter, true);
                m_Insulation.Outputs.Add("InsulatedPort1", insulatedPort1);
                outputIndex++;
            }
            // The branch flange insulation runs down -Y from the seat, and is likewise stopped at
            // the origin if it would pass the centre.
            if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick2, 1E-06))
            {
                position.Set(0.0, seat3toCenter, 0.0);
                position2.Set(0.0, seat3toCenter - flangeThick2 - parInsulationThickness, 0.0);
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick2 + parInsulationThickness, seat3toCenter))
                {
                    position2.Set(0.0, 0.0, 0.0);
                }
                // Capped at twice parFace1toCenter so it does not pass the run's port 1 end.
                diameter = Math.Max(flangeDiam2, pipeDiam2) + 2.0 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(diameter, 2.0 * parFace1toCenter))
                {
                    diameter = 2.0 * parFace1toCenter;
                }
                Projection3d insulatedPort2 = Graphics3D.CreateCylinder(position, position2, diameter, true);
                // Keeps the keys consecutive. When port 1 has no flange insulation, the branch one
                // takes InsulatedPort1.
                if (outputIndex == 1)
                {
                    m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort2);
                }
                else
                {
                    m_Insulation.Outputs.Add("InsulatedPort1", insulatedPort2);
                }
            }
        }
        /// <summary>
        /// Draws a body shaped as a circular segment, pushed along X across parFacetoFace, with
        /// three ports and round insulation. Port 3 leaves from the flat side on -Y.
        /// </summary>
        private void RunPDB2778(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Port 1 data goes into the shared class fields; ports 2 and 3 use locals.
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
            double flangeThick2 = default(double);
            double flangeDiam2 = default(double);
            double pipeDiam2 = default(double);
            double cptOffset2 = default(double);
            double depth2 = default(double);
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
            double flangeThick3 = default(double);
            double flangeDiam3 = default(double);
            double pipeDiam3 = default(double);
            double cptOffset3 = default(double);
            double depth3 = default(double);
            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
            // The flat side of the body lies at y = -pipeOffset, moved out by port 3's depth.
            double pipeOffset = parSeat3toCenter + depth3;
            // The body radius is 1.5 * pipeOffset, so the flat chord always cuts the circle and
            // the square root below stays non-negative.
            double bodyDiam = 3.0 * pipeOffset;
            // Half the chord length, from radius² minus offset². Example: pipeOffset 0.1 gives
            // radius 0.15 and y = sqrt(0.0225 - 0.01) ≈ 0.1118.
            double y = Math.Sqrt(Math.Pow(0.5 * bodyDiam, 2.0) - Math.Pow(pipeOffset, 2.0));
            // The profile lies in the plane x = -parFacetoFace / 2, which is the port 1 face.
            Position begPoint = new Position((0.0 - parFacetoFace) / 2.0, 0.0 - pipeOffset, 0.0 - y);
            Position endPoint = new Position((0.0 - parFacetoFace) / 2.0, 0.0 - pipeOffset, y);
            Line3d line = Graphics3D.CreateLine(begPoint, endPoint);
            // A three-point arc from the chord's +z end through the top of the circle (y = radius)
            // back to the -z end closes the D-shaped outline with the line.
            Arc3d arc = Graphics3D.CreateArc(new Position((0.0 - parFacetoFace) / 2.0, 0.0 - pipeOffset, y), new Position((0.0 - parFacetoFace) / 2.0, bodyDiam / 2.0, 0.0), new Position((0.0 - parFacetoFace) / 2.0, 0.0 - pipeOffset, 0.0 - y));
            Collection<ICurve> collection = new Collection<ICurve>();
            collection.Add(line);
            collection.Add(arc);
            ComplexString3d curve = Graphics3D.CreateComplexString(collection);
            // The closed outline is extruded by parFacetoFace along +X, ending at the port 2 face.
            Projection3d body = Graphics3D.CreateProjection(curve, new Vector(1.0, 0.0, 0.0), parFacetoFace, true);
            m_Physical.Outputs.Add("Output6", body);
            PipeNozzle nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position((0.0 - parFacetoFace) / 2.0, 0.0, 0.0), new Vector(-1.0, 0.0, 0.0), true, true);
            m_Physical.Outputs.Add("PNoz1", nozzle);
            nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), true, true);
            m_Physical.Outputs.Add("PNoz2", nozzle);
            // Port 3 points down -Y and is placed from parSeat3toCenter plus its cptOffset, not
            // from the depth-shifted flat face.
            nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(0.0, 0.0 - parSeat3toCenter - cptOffset3, 0.0), new Vector(0.0, -1.0, 0.0), false, true);
            m_Physical.Outputs.Add("PNoz3", nozzle);
            // The body insulation is split at x = 0 into two full round cylinders, each the body
            // diameter plus twice the insulation thickness.
            begPoint.Set((0.0 - parFacetoFace) / 2.0, 0.0, 0.0);
            endPoint.Set(0.0, 0.0, 0.0);
            Projection3d insulation = Graphics3D.CreateCylinder(begPoint, endPoint, bodyDiam + 2.0 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedBody", insulation);
            begPoint.Set(0.0, 0.0, 0.0);
            endPoint.Set(parFacetoFace / 2.0, 0.0, 0.0);
            insulation = Graphics3D.CreateCylinder(begPoint, endPoint, bodyDiam + 2.0 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedPort1", insulation);
            // With no flange, a 0.0001 length gives a thin disc instead of a zero-length cylinder.
            // Otherwise the flange is extended by the insulation thickness.
            double insulationLength1 = flangeThick + (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0.0) ? 0.0001 : parInsulationThickness);
            begPoint.Set((0.0 - parFacetoFace) / 2.0, 0.0, 0.0);
            endPoint.Set((0.0 - parFacetoFace) / 2.0 + insulationLength1, 0.0, 0.0);
            // A length over parFacetoFace is cut at the far face so the cylinder stays inside the
            // tee's length.
            if (UtilityFunctions.CompareDoubleGreaterThan(insulationLength1, parFacetoFace))
            {
                endPoint.Set(parFacetoFace / 2.0, 0.0, 0.0);
            }
            // The diameter here is the larger of the flange and pipe diameters for port 1; no
            // insulation thickness is added.
            double portDiam = Math.Max(flangeDiam, pipeDiam);
            insulation = Graphics3D.CreateCylinder(begPoint, endPoint, portDiam, true);
            m_Insulation.Outputs.Add("InsulatedPort2", insulation);
            // Same rule for port 2, measured inward from the +X face.
            double insulationLength2 = flangeThick2 + (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0.0) ? 0.0001 : parInsulationThickness);
            begPoint.Set(parFacetoFace / 2.0, 0.0, 0.0);
            endPoint.Set(parFacetoFace / 2.0 - insulationLength2, 0.0, 0.0);
            if (UtilityFunctions.CompareDoubleGreaterThan(insulationLength2, parFacetoFace))
            {
                endPoint.Set((0.0 - parFacetoFace) / 2.0, 0.0, 0.0);
            }
            portDiam = Math.Max(flangeDiam2, pipeDiam2);
            insulation = Graphics3D.CreateCylinder(begPoint, endPoint, portDiam, true);
            m_Insulation.Outputs.Add("InsulatedBranch", insulation);
        }
        /// <summary>
        /// Draws a straight run with a wider jacket section and a branch down -Y, with five ports:
        /// ends 1 and 2, branch 3, and ports 4 and 5 set inward from the run ends. Insulation is
        /// built for each part.
        /// </summary>
        private void RunPDB2779(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Port 1 data goes into the shared class fields; ports 2 to 5 use locals.
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
            double flangeThick2 = default(double);
            double flangeDiam2 = default(double);
            double pipeDiam2 = default(double);
            double cptOffset2 = default(double);
            double depth2 = default(double);
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
            double flangeThick3 = default(double);
            double flangeDiam3 = default(double);
            double pipeDiam3 = default(double);
            double cptOffset3 = default(double);
            double depth3 = default(double);
            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
            double flangeThick4 = default(double);
            double flangeDiam4 = default(double);
            double pipeDiam4 = default(double);
            double cptOffset4 = default(double);
            double depth4 = default(double);
            UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam4, ref flangeThick4, ref flangeDiam4, ref cptOffset4, ref depth4, true);
            double flangeThick5 = default(double);
            double flangeDiam5 = default(double);
            double pipeDiam5 = default(double);
            double cptOffset5 = default(double);
            double depth5 = default(double);
            UtilityFunctions.GetPipingPortData(5, pipeComponent, ref pipeDiam5, ref flangeThick5, ref flangeDiam5, ref cptOffset5, ref depth5, true);
            Position begPoint = new Position(-0.5 * parFacetoFace, 0.0, 0.0);
            Position endPoint = new Position(0.5 * parFacetoFace, 0.0, 0.0);
            // The run pipe spans the full parFacetoFace at port 1's pipe diameter.
            Projection3d cylinder = Graphics3D.CreateCylinder(begPoint, endPoint, pipeDiam, true);
            m_Physical.Outputs.Add("Output1", cylinder);
            begPoint.Set(-0.5 * parJacketLength, 0.0, 0.0);
            endPoint.Set(0.5 * parJacketLength, 0.0, 0.0);
            // The jacket is 1.5 times the run pipe diameter and spans parJacketLength, centred on
            // the origin.
            cylinder = Graphics3D.CreateCylinder(begPoint, endPoint, 1.5 * pipeDiam, true);
            m_Physical.Outputs.Add("Output2", cylinder);
            begPoint.Set(0.0, 0.0 - parFace3toCenter, 0.0);
            endPoint.Set(0.0, 0.0, 0.0);
            // The branch uses port 3's flange diameter. When that is zero, it falls back to 1.2
            // times the run pipe diameter.
            double branchDiam = (!UtilityFunctions.CompareDoubleEqualTo(flangeDiam3, 0.0)) ? flangeDiam3 : (1.2 * pipeDiam);
            cylinder = Graphics3D.CreateCylinder(begPoint, endPoint, branchDiam, true);
            m_Physical.Outputs.Add("Output3", cylinder);
            PipeNozzle nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position((0.0 - parFacetoFace) / 2.0, 0.0, 0.0), new Vector(-1.0, 0.0, 0.0), true, true);
            m_Physical.Outputs.Add("PNoz1", nozzle);
            nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), true, true);
            m_Physical.Outputs.Add("PNoz2", nozzle);
            nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(0.0, 0.0 - parFace3toCenter, 0.0), new Vector(0.0, -1.0, 0.0), true, true);
            m_Physical.Outputs.Add("PNoz3", nozzle);
            // Ports 4 and 5 pass true as the third argument where ports 1 to 3 pass false. They
            // sit parOffset in from each run end and face outward along the run.
            nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 4, new Position(-0.5 * parFacetoFace + parOffset, 0.0, 0.0), new Vector(-1.0, 0.0, 0.0), true, true);
            m_Physical.Outputs.Add("Output7", nozzle);
            nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 5, new Position(0.5 * parFacetoFace - parOffset, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), true, true);
            m_Physical.Outputs.Add("Output8", nozzle);
            begPoint.Set(-0.5 * parFacetoFace, 0.0, 0.0);
            endPoint.Set(0.5 * parFacetoFace, 0.0, 0.0);
            // The insulation mirrors each physical part with twice the insulation thickness added
            // to its diameter.
            cylinder = Graphics3D.CreateCylinder(begPoint, endPoint, pipeDiam + 2.0 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedBody", cylinder);
            begPoint.Set(-0.5 * parJacketLength, 0.0, 0.0);
            endPoint.Set(0.5 * parJacketLength, 0.0, 0.0);
            cylinder = Graphics3D.CreateCylinder(begPoint, endPoint, 1.5 * pipeDiam + 2.0 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedPort1", cylinder);
            begPoint.Set(0.0, 0.0 - parFace3toCenter, 0.0);
            endPoint.Set(0.0, 0.0, 0.0);
            // Same flange-or-fallback rule as the physical branch, plus insulation on both sides.
            double branchInsulationDiam = UtilityFunctions.CompareDoubleEqualTo(flangeDiam3, 0.0) ? (1.2 * pipeDiam + 2.0 * parInsulationThickness) : (flangeDiam3 + 2.0 * parInsulationThickness);
            // Capped at parFacetoFace so the branch insulation is no wider than the run is long.
            branchInsulationDiam = (UtilityFunctions.CompareDoubleGreaterThan(branchInsulationDiam, parFacetoFace) ? parFacetoFace : branchInsulationDiam);
            cylinder = Graphics3D.CreateCylinder(begPoint, endPoint, branchInsulationDiam, true);
            m_Insulation.Outputs.Add("InsulatedPort2", cylinder);
            // A zero flange gives a 0.0001 thin disc; otherwise the flange is extended by the
            // insulation thickness. The length is cut at the far face when it exceeds
            // parFacetoFace.
            double insulationLength1 = flangeThick + (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0.0) ? 0.0001 : parInsulationThickness);
            begPoint.Set((0.0 - parFacetoFace) / 2.0, 0.0, 0.0);
            endPoint.Set((0.0 - parFacetoFace) / 2.0 + insulationLength1, 0.0, 0.0);
            if (UtilityFunctions.CompareDoubleGreaterThan(insulationLength1, parFacetoFace))
            {
                endPoint.Set(parFacetoFace / 2.0, 0.0, 0.0);
            }
            double portDiam = Math.Max(flangeDiam, pipeDiam);
            // Unlike RunPDB2778, these port cylinders add twice the insulation thickness to the
            // larger of the flange and pipe diameters.
            Projection3d portInsulation = Graphics3D.CreateCylinder(begPoint, endPoint, portDiam + 2.0 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedBranch", portInsulation);
            // Same rule for port 2, measured inward from the +X end.
            double insulationLength2 = flangeThick2 + (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0.0) ? 0.0001 : parInsulationThickness);
            begPoint.Set(parFacetoFace / 2.0, 0.0, 0.0);
            endPoint.Set(parFacetoFace / 2.0 - insulationLength2, 0.0, 0.0);
            if (UtilityFunctions.CompareDoubleGreaterThan(insulationLength2, parFacetoFace))
            {
                endPoint.Set((0.0 - parFacetoFace) / 2.0, 0.0, 0.0);
            }
            portDiam = Math.Max(flangeDiam2, pipeDiam2);
            portInsulation = Graphics3D.CreateCylinder(begPoint, endPoint, portDiam + 2.0 * parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedPort3", portInsulation);
        }
    }
}
