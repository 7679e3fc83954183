/*
 * Builds the solid shapes and pipe ports for four elbow-like piping symbols, one method per
 * variant, each placing the part so that its centre sits at the origin. Each method first reads
 * port data through GetPipingPortData into the class's shared size fields (pipeDiameter,
 * flangeThickness and related fields, plus their "2" copies for port 2). It then uses those sizes
 * together with parFacetoCenter and parInsulationThickness to place cones, cylinders, boxes,
 * spheres or swept solids. Each shape and port is stored under a string key in
 * m_PhysicalAspect.Outputs, and its insulation shell goes in m_InsulationAspect.Outputs. Port 1
 * always lies on the negative X axis at distance parFacetoCenter; the other ports lie on the Y or
 * Z axes.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Common.Middle.Services;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// PDB 2222, 2433, 3195, 3320
    /// </summary>
    public partial class Elbow90Degree : CustomSymbolDefinition
    {
        /// <summary>
        /// Builds a tapered two-leg body: each leg runs from its port face inward as a cone and
        /// then a wider cylinder. A cube of side 1.4 × parFacetoCenter sits at the centre. Port 1
        /// faces -X and port 2 faces -Y.
        /// </summary>
        private void RunPDB2222(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Called before any port data is read or any output is written, with the parameter
                // name "FacetoCenter".
                this.CheckParameterForZeroValues("FacetoCenter");

                // The out arguments are class fields, so port 1 sizes land in pipeDiameter and
                // related fields, and port 2 sizes in the fields ending in 2. The later geometry
                // reads these fields.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter, out flangeThickness, out flangeDiameter, out cptOffset, out depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);


                // With parFacetoCenter 0.3 and pipeDiameter 0.1, this cone spans x = -0.3 to
                // -0.27, and its size arguments are 0.05 and 0.06.
                Position pos1 = new Position(-parFacetoCenter, 0, 0);
                Position pos2 = new Position(-0.9 * parFacetoCenter, 0, 0);
                m_PhysicalAspect.Outputs["Elbow"] = Graphics3D.CreateCone(pos1, pos2, 0.5 * pipeDiameter, pipeDiameter * 0.6, true);

                // The cylinder continues from the cone's inner end at -0.9F to -0.7F, where F is
                // parFacetoCenter. Its diameter is 1.2 × pipeDiameter, so 0.12 for a 0.1 pipe.
                pos1.Set(-0.9 * parFacetoCenter, 0, 0);
                pos2.Set(-0.7 * parFacetoCenter, 0, 0);
                m_PhysicalAspect.Outputs["Body1"] = Graphics3D.CreateCylinder(pos1, pos2, pipeDiameter * 1.2, true);

                // The corners are ±0.7F on every axis, giving a cube centred on the origin. For F
                // = 0.3 it spans -0.21 to 0.21, so it meets the inner ends of both leg cylinders.
                pos1.Set(-0.7 * parFacetoCenter, -0.7 * parFacetoCenter, 0.7 * parFacetoCenter);
                pos2.Set(0.7 * parFacetoCenter, 0.7 * parFacetoCenter, -0.7 * parFacetoCenter);
                m_PhysicalAspect.Outputs["Body2"] = Graphics3D.CreateBox(pos1, pos2);

                // The second leg mirrors the first along -Y and is sized from the port 2 diameter
                // rather than port 1.
                pos1.Set(0, -0.7 * parFacetoCenter, 0);
                pos2.Set(0, -0.9 * parFacetoCenter, 0);
                m_PhysicalAspect.Outputs["Body3"] = Graphics3D.CreateCylinder(pos1, pos2, 1.2 * pipeDiameter2, true);

                pos1.Set(0, -0.9 * parFacetoCenter, 0);
                pos2.Set(0, -parFacetoCenter, 0);
                m_PhysicalAspect.Outputs["Cone2"] = Graphics3D.CreateCone(pos1, pos2, 0.6 * pipeDiameter2, 0.5 * pipeDiameter2, true);

                // The nozzles sit at the two port faces with outward directions -X and -Y, which
                // match the ends of the cone solids.
                m_PhysicalAspect.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(-parFacetoCenter, 0, 0), new Vector(-1, 0, 0), false, true);
                m_PhysicalAspect.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, new Position(0, -parFacetoCenter, 0), new Vector(0, -1, 0), false, true);

                // Each insulation shape copies a physical shape grown by parInsulationThickness
                // (T). Cone size arguments gain T once, while cylinder diameters gain 2T. The
                // inner end moves T toward the centre, so the pieces overlap.
                pos1.Set(-parFacetoCenter, 0, 0);
                pos2.Set(-0.9 * parFacetoCenter + parInsulationThickness, 0, 0);
                m_InsulationAspect.Outputs["InsulatedBody"] = Graphics3D.CreateCone(pos1, pos2, 0.5 * pipeDiameter + parInsulationThickness, pipeDiameter * 0.6 + parInsulationThickness, true);

                pos1.Set(-0.9 * parFacetoCenter, 0, 0);
                pos2.Set(-0.7 * parFacetoCenter + parInsulationThickness, 0, 0);
                m_InsulationAspect.Outputs["InsBody1"] = Graphics3D.CreateCylinder(pos1, pos2, pipeDiameter * 1.2 + 2 * parInsulationThickness, true);

                // The insulation box grows by T on all six faces. With F = 0.3 and T = 0.05, it
                // spans -0.26 to 0.26 on each axis.
                pos1.Set(-0.7 * parFacetoCenter - parInsulationThickness, -0.7 * parFacetoCenter - parInsulationThickness, 0.7 * parFacetoCenter + parInsulationThickness);
                pos2.Set(0.7 * parFacetoCenter + parInsulationThickness, 0.7 * parFacetoCenter + parInsulationThickness, -0.7 * parFacetoCenter - parInsulationThickness);
                m_InsulationAspect.Outputs["InsBody2"] = Graphics3D.CreateBox(pos1, pos2);

                // On the -Y leg, adding T to -0.7F moves the end toward the origin. This mirrors
                // the +T shift on the X leg.
                pos1.Set(0, -0.7 * parFacetoCenter + parInsulationThickness, 0);
                pos2.Set(0, -0.9 * parFacetoCenter, 0);
                m_InsulationAspect.Outputs["InsBody3"] = Graphics3D.CreateCylinder(pos1, pos2, 1.2 * pipeDiameter2 + 2 * parInsulationThickness, true);

                pos1.Set(0, -0.9 * parFacetoCenter + parInsulationThickness, 0);
                pos2.Set(0, -parFacetoCenter, 0);
                m_InsulationAspect.Outputs["InsCone2"] = Graphics3D.CreateCone(pos1, pos2, 0.6 * pipeDiameter2 + parInsulationThickness, 0.5 * pipeDiameter2 + parInsulationThickness, true);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a three-port part: a sphere at the origin plus three nozzles with length, one on
        /// each of the -X, +Y and +Z axes, each at distance parFacetoCenter. The insulation for
        /// each port is split into a body cylinder and a flange cylinder, sized from that port's
        /// own data.
        /// </summary>
        private void RunPDB2433(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                this.CheckParameterForZeroValues("FacetoCenter");

                //get the piping port data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter, out flangeThickness, out flangeDiameter, out cptOffset, out depth, true);

                // Create physical output
                this.m_PhysicalAspect.Outputs["Sphere"] = Graphics3D.CreateSphere(new Position(0.0, 0.0, 0.0), pipeDiameter / 2, true);
                // Create nozzles
                this.m_PhysicalAspect.Outputs["Elbow"] = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFacetoCenter, 0, 0), new Vector(-1, 0, 0), parFacetoCenter, true, true);
                // The nozzle keys are shifted by one from the port numbers: "Elbow" holds port 1,
                // "PNoz1" holds port 2 and "PNoz2" holds port 3. Each nozzle is given length
                // parFacetoCenter, so it reaches from its port face to the centre.
                this.m_PhysicalAspect.Outputs["PNoz1"] = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(0, parFacetoCenter, 0), new Vector(0, 1, 0), parFacetoCenter, true, true);
                this.m_PhysicalAspect.Outputs["PNoz2"] = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(0, 0, parFacetoCenter), new Vector(0, 0, 1), parFacetoCenter, true, true);

                double outerDiameter = 0.0;
                // The insulation sphere is the physical sphere's radius (half the port 1 diameter)
                // plus T.
                this.m_InsulationAspect.Outputs["InsSphere"] = Graphics3D.CreateSphere(new Position(0.0, 0.0, 0.0), pipeDiameter / 2 + parInsulationThickness, true);

                // A zero or negative flange thickness becomes 0.0001, so the flange insulation
                // cylinder below still has a nonzero length.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness, 0))
                    flangeThickness = 0.0001;

                //Port 1
                outerDiameter = pipeDiameter + parInsulationThickness * 2;
                // The body and flange cylinders meet at F - flangeThickness - T from the centre.
                // With F = 0.3, a flange of 0.02 and T = 0.05, the body runs from x = -0.23 to 0
                // and the flange piece runs from -0.3 to -0.23. The flange piece uses the larger
                // of the flange and pipe diameters.
                this.m_InsulationAspect.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(new Position(-(parFacetoCenter - flangeThickness - parInsulationThickness), 0, 0), new Position(0, 0, 0), outerDiameter, true);
                outerDiameter = Math.Max(flangeDiameter, pipeDiameter) + parInsulationThickness * 2;
                this.m_InsulationAspect.Outputs["InsulatedPort1"] = Graphics3D.CreateCylinder(new Position(-parFacetoCenter, 0, 0), new Position(-(parFacetoCenter - flangeThickness - parInsulationThickness), 0, 0), outerDiameter, true);

                // The port 2 data overwrites the same fields that port 1 used, so once this method
                // returns, those fields hold port 3 values.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter, out flangeThickness, out flangeDiameter, out cptOffset, out depth, true);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness, 0))
                    flangeThickness = 0.0001;

                outerDiameter = pipeDiameter + parInsulationThickness * 2;
                this.m_InsulationAspect.Outputs["InsulatedPort2"] = Graphics3D.CreateCylinder(new Position(0, parFacetoCenter - flangeThickness - parInsulationThickness, 0), new Position(0, 0, 0), outerDiameter, true);
                outerDiameter = Math.Max(flangeDiameter, pipeDiameter) + parInsulationThickness * 2;
                this.m_InsulationAspect.Outputs["InsPort2"] = Graphics3D.CreateCylinder(new Position(0, parFacetoCenter, 0), new Position(0, parFacetoCenter - flangeThickness - parInsulationThickness, 0), outerDiameter, true);

                // Port 3 repeats the same split along +Z: the body runs from the origin, and the
                // flange piece runs out to the port face.
                UtilityFunctions.GetPipingPortData(3, pipeComponent, out pipeDiameter, out flangeThickness, out flangeDiameter, out cptOffset, out depth, true);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness, 0))
                    flangeThickness = 0.0001;

                outerDiameter = pipeDiameter + parInsulationThickness * 2;
                this.m_InsulationAspect.Outputs["InsSideBranchBody"] = Graphics3D.CreateCylinder(new Position(0, 0, parFacetoCenter - flangeThickness - parInsulationThickness), new Position(0, 0, 0), outerDiameter, true);

                outerDiameter = Math.Max(flangeDiameter, pipeDiameter) + parInsulationThickness * 2;
                this.m_InsulationAspect.Outputs["InsPort3"] = Graphics3D.CreateCylinder(new Position(0, 0, parFacetoCenter), new Position(0, 0, parFacetoCenter - flangeThickness - parInsulationThickness), outerDiameter, true);

            }
            catch
            {
                throw;
            }


        }

        /// <summary>
        /// Builds an elbow from two straight cylinders of length parA, one at each port, joined by
        /// a circular section swept along an L-shaped path with a tiny rounded corner. Port 1 faces
        /// -X and port 2 faces +Y, each at distance parFacetoCenter. Insulation diameters are
        /// capped at twice parFacetoCenter.
        /// </summary>
        private void RunPDB3195(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Port 1 sizes go into the base fields and port 2 sizes into the fields ending in
                // 2. Both are used below, for the leg cylinders and the flange insulation.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter, out flangeThickness, out flangeDiameter, out cptOffset, out depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);

                // A zero parB is replaced by parFacetoCenter + 0.75 × pipeDiameter. With F = 0.3
                // and D = 0.1, this gives B = 0.375.
                if (UtilityFunctions.CompareDoubleEqualTo(parB, 0))
                    parB = parFacetoCenter + 0.75 * pipeDiameter;


                //First output is HalfElbow1
                Position pos1 = new Position(-parFacetoCenter, 0, 0);
                // Each leg cylinder runs from its port face inward by parA. The swept section
                // starts at the point where the leg ends.
                Position pos2 = new Position(-parFacetoCenter + parA, 0, 0);
                m_PhysicalAspect.Outputs["Output1"] = Graphics3D.CreateCylinder(pos1, pos2, pipeDiameter, true);

                //Second output is HalfElbow2
                pos1.Set(0, parFacetoCenter, 0);
                pos2.Set(0, parFacetoCenter - parA, 0);
                m_PhysicalAspect.Outputs["Elbow"] = Graphics3D.CreateCylinder(pos1, pos2, pipeDiameter2, true);

                // parB minus parFacetoCenter is the section radius. With B = 0.375 and F = 0.3,
                // this gives a diameter of 0.15.
                double sectionDiameter = 2.0 * (parB - parFacetoCenter);

                // The small offset used to round the path corner, so the sweep does not turn a
                // sharp 90-degree corner at the origin.
                double epsilon = 0.0001;

                // The section circle is centred at the inner end of the port 1 leg with normal +X,
                // so it lies perpendicular to the first line of the path.
                Circle3d circ = Graphics3D.CreateCircle(
                    new Position(-parFacetoCenter + parA, 0, 0), new Vector(1, 0, 0), sectionDiameter / 2.0);

                // The path runs along X from the end of leg 1 to just before the origin, turns
                // through a quarter arc, and then runs along +Y to the end of leg 2.
                Line3d line1 = Graphics3D.CreateLine(
                    new Position(-parFacetoCenter + parA, 0.0, 0.0),
                    new Position(-epsilon, 0, 0));
                // Both arc ends lie epsilon from (-epsilon, epsilon, 0), so the arc is a quarter
                // circle of radius 0.0001 joining the two straight lines.
                Arc3d arc1 = Graphics3D.CreateArc(new Position(-epsilon, epsilon, 0),
                    null,
                    new Position(-epsilon, 0, 0),
                    new Position(0, epsilon, 0));
                Line3d line2 = Graphics3D.CreateLine(new Position(0.0, epsilon, 0),
                    new Position(0, parFacetoCenter - parA, 0));

                Collection<ICurve> coll = new Collection<ICurve> { line1, arc1, line2 };

                ComplexString3d cs = Graphics3D.CreateComplexString(coll);
                // The sweep can return more than one object, so the results are kept as a
                // collection and not as a single output.
                ReadOnlyCollection<BusinessObject> objsOut =
                    Graphics3D.CreateBySingleSweepWCaps(cs, circ, SkinningCornerOptions.Exact,
                    SkinningBreakOptions.Smooth, SkinningCrossSectionStart.TrueRefSystem, true);

                // Each swept object gets its own key, numbered from 1: "Output3_1", "Output3_2"
                // and so on, in the order the sweep returns them.
                int count = 1;
                foreach (BusinessObject obj in objsOut)
                {
                    this.m_PhysicalAspect.Outputs["Output3_" + count] = obj;
                    count++;
                }

                //Nozzles
                m_PhysicalAspect.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(
                    pipeComponent, connection, false, 1, new Position(-parFacetoCenter, 0, 0), new Vector(-1, 0, 0), true, true);
                // Port 2 is at +Y, which matches the far end of the second leg cylinder and the
                // last line of the sweep path.
                m_PhysicalAspect.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(
                   pipeComponent, connection, false, 2, new Position(0, parFacetoCenter, 0), new Vector(0, 1, 0), true, true);


                pos1.Set(-parFacetoCenter, 0, 0);
                pos2.Set(-parFacetoCenter + parA, 0, 0);
                double outerDiameter = pipeDiameter + 2 * parInsulationThickness;
                // The diameter is capped at 2F. With F = 0.3, a 0.1 pipe and T = 0.3, 0.7 is cut
                // to 0.6.
                if (UtilityFunctions.CompareDoubleGreaterThan(outerDiameter, 2 * parFacetoCenter))
                {
                    outerDiameter = 2 * parFacetoCenter;
                }
                m_InsulationAspect.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(pos1, pos2, outerDiameter, true);

                pos1.Set(0, parFacetoCenter, 0);
                pos2.Set(0, parFacetoCenter - parA, 0);
                outerDiameter = pipeDiameter2 + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(outerDiameter, 2 * parFacetoCenter))
                {
                    outerDiameter = 2 * parFacetoCenter;
                }
                m_InsulationAspect.Outputs["InsOutput1"] = Graphics3D.CreateCylinder(pos1, pos2, outerDiameter, true);


                // The box normally reaches from the centre to T past each leg's inner end. If T
                // exceeds parA, the half-width stops at parFacetoCenter, the port face. For
                // example, with F = 0.3, A = 0.1 and T = 0.15, the formula gives 0.35 but the box
                // is cut to 0.3.
                double insBoxHalfWidth = parFacetoCenter - parA + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, parA))
                {
                    insBoxHalfWidth = parFacetoCenter;
                }

                // The box spans from -insBoxHalfWidth to parB - parFacetoCenter + insulation on X, and the
                // mirror of that on Y. Its Z extent is symmetric about the elbow plane.
                pos1.Set(-insBoxHalfWidth, insBoxHalfWidth, parB - parFacetoCenter + parInsulationThickness);
                // With F = 0.3, A = 0.1, T = 0.05 and B = 0.375, the corners are (-0.25, 0.25,
                // 0.125) and (0.125, -0.125, -0.125). The Z half-extent of 0.125 equals the
                // section radius 0.075 plus T.
                pos2.Set(parB - parFacetoCenter + parInsulationThickness, parFacetoCenter - parB - parInsulationThickness, -pos1.Z);
                m_InsulationAspect.Outputs["InsOutput2"] = Graphics3D.CreateBox(pos1, pos2);

                // Flange insulation is added only for a port whose flange thickness is not zero.
                // It covers flangeThickness + T inward from the port face.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness, 0) == false)
                {
                    pos1.Set(-parFacetoCenter, 0, 0);
                    pos2.Set(-parFacetoCenter + flangeThickness + parInsulationThickness, 0, 0);
                    outerDiameter = flangeDiameter + 2 * parInsulationThickness;
                    if (UtilityFunctions.CompareDoubleGreaterThan(outerDiameter, 2 * parFacetoCenter))
                    {
                        outerDiameter = 2 * parFacetoCenter;
                    }
                    m_InsulationAspect.Outputs["InsulatedPort1"] = Graphics3D.CreateCylinder(pos1, pos2, outerDiameter, true);
                }

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness2, 0) == false)
                {
                    pos1.Set(0, parFacetoCenter, 0);
                    pos2.Set(0, parFacetoCenter - flangeThickness2 - parInsulationThickness, 0);
                    outerDiameter = flangeDiameter2 + 2 * parInsulationThickness;
                    if (UtilityFunctions.CompareDoubleGreaterThan(outerDiameter, 2 * parFacetoCenter))
                    {
                        outerDiameter = 2 * parFacetoCenter;
                    }
                    m_InsulationAspect.Outputs["InsulatedPort2"] = Graphics3D.CreateCylinder(pos1, pos2, outerDiameter, true);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds two cylinders that meet at the origin (port 1 along -X, port 2 along -Y) and a
        /// centre box sized from both pipe diameters. The insulation shapes are clamped so that
        /// none extends past parFacetoCenter on the clamped axes.
        /// </summary>
        private void RunPDB3320(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                this.CheckParameterForZeroValues("FacetoCenter");

                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter, out flangeThickness, out flangeDiameter, out cptOffset, out depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);

                Position pos1 = new Position(-parFacetoCenter, 0, 0);
                Position pos2 = new Position(0, 0, 0);
                // Each cylinder runs the full distance from its port face to the origin, so the
                // two legs meet at the centre.
                m_PhysicalAspect.Outputs["Elbow"] = Graphics3D.CreateCylinder(pos1, pos2, pipeDiameter, true);

                pos1.Set(0, 0, 0);
                pos2.Set(0, -parFacetoCenter, 0);
                m_PhysicalAspect.Outputs["Branch"] = Graphics3D.CreateCylinder(pos1, pos2, pipeDiameter2, true);

                // The box is ±0.6 × the port 2 diameter in X and Z, and ±0.6 × the port 1 diameter
                // in Y.
                pos1.Set(-0.6 * pipeDiameter2, -0.6 * pipeDiameter, 0.6 * pipeDiameter2);
                pos2.Set(0.6 * pipeDiameter2, 0.6 * pipeDiameter, -0.6 * pipeDiameter2);
                m_PhysicalAspect.Outputs["Box"] = Graphics3D.CreateBox(pos1, pos2);

                m_PhysicalAspect.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(
                    pipeComponent, connection, false, 1, new Position(-parFacetoCenter, 0, 0), new Vector(-1, 0, 0), true, true);
                m_PhysicalAspect.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(
                   pipeComponent, connection, false, 2, new Position(0, -parFacetoCenter, 0), new Vector(0, -1, 0), true, true);

                // A missing (zero or negative) flange diameter falls back to the pipe diameter.
                // This happens before the flange insulation diameters are computed.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiameter, 0))
                {
                    flangeDiameter = pipeDiameter;
                }
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiameter2, 0))
                {
                    flangeDiameter2 = pipeDiameter2;
                }

                pos1.Set(-parFacetoCenter, 0, 0);
                pos2.Set(0, 0, 0);
                double outerDiameter = pipeDiameter + 2 * parInsulationThickness;
                // When F is at most half the outer diameter, the insulation diameter is set to 2F.
                // For example, F = 0.06, D = 0.1 and T = 0.02 give 0.14, which becomes 0.12.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoCenter, outerDiameter / 2.0))
                {
                    outerDiameter = parFacetoCenter * 2.0;
                }
                m_InsulationAspect.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(pos1, pos2, outerDiameter, true);

                pos1.Set(0, 0, 0);
                pos2.Set(0, -parFacetoCenter, 0);
                outerDiameter = pipeDiameter2 + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoCenter, outerDiameter / 2.0))
                {
                    outerDiameter = parFacetoCenter * 2.0;
                }
                m_InsulationAspect.Outputs["InsBranch"] = Graphics3D.CreateCylinder(pos1, pos2, outerDiameter, true);

                // The unclamped insulation box is the physical box grown by T on every face.
                pos1.Set(-0.6 * pipeDiameter2 - parInsulationThickness, -0.6 * pipeDiameter - parInsulationThickness, 0.6 * pipeDiameter2 + parInsulationThickness);
                pos2.Set(0.6 * pipeDiameter2 + parInsulationThickness, 0.6 * pipeDiameter + parInsulationThickness, -0.6 * pipeDiameter2 - parInsulationThickness);
                // If F is at most 0.6 × the port 1 diameter + T, the Y extent is cut to ±F.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoCenter, 0.6 * pipeDiameter + parInsulationThickness))
                {
                    pos1.Set(-0.6 * pipeDiameter2 - parInsulationThickness, -parFacetoCenter, 0.6 * pipeDiameter2 + parInsulationThickness);
                    pos2.Set(0.6 * pipeDiameter2 + parInsulationThickness, parFacetoCenter, -0.6 * pipeDiameter2 - parInsulationThickness);
                }

                // If F is at most 0.6 × the port 2 diameter + T, the X extent is cut to ±F, and
                // the inner test re-applies the Y clamp. Z is never clamped. For example, F = 0.1,
                // D = 0.15, D2 = 0.1 and T = 0.03 clamp Y (0.12 ≥ 0.1) but not X (0.09 < 0.1).
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoCenter, 0.6 * pipeDiameter2 + parInsulationThickness))
                {
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoCenter, 0.6 * pipeDiameter + parInsulationThickness))
                    {
                        pos1.Set(-parFacetoCenter, -parFacetoCenter, 0.6 * pipeDiameter2 + parInsulationThickness);
                        pos2.Set(parFacetoCenter, parFacetoCenter, -0.6 * pipeDiameter2 - parInsulationThickness);
                    }
                    else
                    {
                        pos1.Set(-parFacetoCenter, -0.6 * pipeDiameter - parInsulationThickness, 0.6 * pipeDiameter2 + parInsulationThickness);
                        pos2.Set(parFacetoCenter, 0.6 * pipeDiameter + parInsulationThickness, -0.6 * pipeDiameter2 - parInsulationThickness);
                    }
                }
                m_InsulationAspect.Outputs["InsBox"] = Graphics3D.CreateBox(pos1, pos2);

                // Runs only for a flange thickness above zero. The piece spans flangeThickness + T
                // inward from the port 1 face, and its diameter is capped at 2F.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness, 0) == false)
                {
                    pos1.Set(-parFacetoCenter, 0, 0);
                    pos2.Set(-parFacetoCenter + flangeThickness + parInsulationThickness, 0, 0);
                    outerDiameter = flangeDiameter + 2 * parInsulationThickness;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoCenter * 2.0, outerDiameter))
                    {
                        outerDiameter = parFacetoCenter * 2.0;
                    }
                    m_InsulationAspect.Outputs["InsulatedPort1"] = Graphics3D.CreateCylinder(pos1, pos2, outerDiameter, true);
                }
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness2, 0) == false)
                {
                    pos1.Set(0, -parFacetoCenter, 0);
                    // On the -Y leg, adding the thickness moves the end toward the origin,
                    // mirroring the port 1 piece on X.
                    pos2.Set(0, -parFacetoCenter + flangeThickness2 + parInsulationThickness, 0);
                    outerDiameter = flangeDiameter2 + 2 * parInsulationThickness;
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoCenter * 2.0, outerDiameter))
                    {
                        outerDiameter = parFacetoCenter * 2.0;
                    }
                    m_InsulationAspect.Outputs["InsulatedPort2"] = Graphics3D.CreateCylinder(pos1, pos2, outerDiameter, true);
                }
            }
            catch
            {
                throw;
            }


        }

    }
}
