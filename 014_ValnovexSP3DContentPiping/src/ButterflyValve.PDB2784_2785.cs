/*
 * Builds the physical and insulation solids of a butterfly valve symbol for part data bases 2784
 * and 2785, with the body axis along X from -FacetoFace/2 to +FacetoFace/2 and the operator stem
 * point at x = -FacetoFace/2 + A. RunPDB2784_2785 reads port data for ports 1 and 2, and for port
 * 3 only when partDataBasis is 2785, and then adds solids to m_Physical in one pass: the body,
 * base and support cylinders, three projected operator-base profiles and four strip boxes. It then
 * adds the end nozzles, the third nozzle for 2785 and the operator, and finally adds insulation
 * solids to m_Insulation. For 2785, several projection lengths grow whenever B plus half the port
 * 3 flow diameter exceeds half of A, so those parts extend farther along -X.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;

    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.Equipment.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;

    using SP3DUnitType = Valnovex.SP3D.ReferenceData.Middle.UnitType;

	/// <summary>
	/// This custom symbol defines 3D model for Butterfly Valves(type1=2784) and
	/// triple offset Butterfly Valves(type2=2785)incorporating various physical aspects.
	/// The symbol is defined using icon shcode value (Pipe_Butterfly_Type-1) and (Pipe_Butterfly_Type-2).
	/// Code = -2355172453.
	/// </summary>
    public partial class ButterflyValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Evaluate the inputs.
        /// </summary>
        /// <param name="pipeComponent">Input is a Pipe Component.</param>
        /// <param name="connection">Input is a Connection.</param>
        private void RunPDB2784_2785(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check for FacetoFace
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                // Create physical aspect
                double[] flowDia = new double[3];
                // Each array holds one slot per port. Slot 2 is filled only for 2785; otherwise it
                // keeps the C# default of 0.0. Every read of flowDia[2] below sits inside a 2785
                // check.
                double[] flangeThick = new double[3];
                double[] cptOffset = new double[3];
                double[] flangeDiam = new double[3];
                double[] depth = new double[3];
                // Ports 1 and 2 are read for both bases. flowDia[0] sizes the body and operator
                // base, while flangeThick and flangeDiam of both ports feed only the end
                // insulation at the bottom.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out flowDia[0], out flangeThick[0], out flangeDiam[0], out cptOffset[0], out depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out flowDia[1], out flangeThick[1], out flangeDiam[1], out cptOffset[1], out depth[1], true);
                // Declare other variable for triple offset valves(pdb=2785)
                if (partDataBasis == 2785)
                {
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, out flowDia[2], out flangeThick[2], out flangeDiam[2], out cptOffset[2], out depth[2], true);
                }
                // Parameter to assist in calculation
                double CalBx = this.parFacetoFace - this.parA;
                                // CalBx is the distance from the stem point to the +X face, since
                                // -F/2 + A + CalBx = F/2. For example, F = 0.2 and A = 0.08 give
                                // CalBx = 0.12 and a stem point at x = -0.02. The body cylinder
                                // spans the full face-to-face length with the port 1 flow
                                // diameter.
                                Position position = new Position(-this.parFacetoFace / 2.0, 0, 0);
                Position position2 = new Position(this.parFacetoFace / 2.0, 0, 0);
                this.m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(position, position2, flowDia[0], true));
                // The base cylinder hangs from the centreline at the stem x down to
                // -ValCenLineToBot, with a diameter of 0.8 CalBx (0.096 in the example).
                position.Set(-0.5 * this.parFacetoFace + parA, 0, 0);
                position2.Set(position.X, -this.parValCenLineToBot, 0);
                this.m_Physical.Outputs.Add("Base", Graphics3D.CreateCylinder(position, position2, 0.8 * CalBx, true));
                // This x simplifies to -F/2 + 0.75 A + 0.1 CalBx, which is -0.028 in the example.
                // The support cylinder rises from the centreline to 0.95 OffsetFrmValCen with a
                // diameter of 0.2 flowDia[0].
                position.Set(-0.5 * this.parFacetoFace + parA +(0.2 * CalBx) - ( 0.5 * ( 0.2 * CalBx + 0.5 * parA)), 0, 0);
                position2.Set(position.X, 0.95 * this.parOffsetFrmValCen, 0);
                
                this.m_Physical.Outputs.Add("SupportObject1", Graphics3D.CreateCylinder(position, position2, 0.2 * flowDia[0], true));
                Collection<ICurve> lines = new Collection<ICurve>();
                // All 16 points share x = -F/2 + A + 0.8 CalBx, which equals F/2 - 0.2 CalBx
                // (0.076 in the example). The outline therefore lies in a Y-Z plane, with y
                // between 0.75 and 1.0 OffsetFrmValCen and z across ±Width/2.
                Collection<Position> positions = new Collection<Position> { new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.75 * this.parOffsetFrmValCen, 0.5 * this.parWidth),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.95 * this.parOffsetFrmValCen, 0.5 * this.parWidth),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.95 * this.parOffsetFrmValCen, 0.5 * this.parWidth - 0.05 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, this.parOffsetFrmValCen, 0.5 * this.parWidth - 0.05 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, this.parOffsetFrmValCen, -0.5 * this.parWidth + 0.05 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.95 * this.parOffsetFrmValCen, -0.5 * this.parWidth + 0.05 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.95 * this.parOffsetFrmValCen, -0.5 * this.parWidth),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.75 * this.parOffsetFrmValCen, -0.5 * this.parWidth),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.75 * this.parOffsetFrmValCen, -0.5 * this.parWidth + 0.05 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.9 * this.parOffsetFrmValCen, -0.5 * this.parWidth + 0.05 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.9 * this.parOffsetFrmValCen, -0.5 * this.parWidth + 0.1 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.95 * this.parOffsetFrmValCen, -0.5 * this.parWidth + 0.1 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.95 * this.parOffsetFrmValCen, 0.5 * this.parWidth - 0.1 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.9 * this.parOffsetFrmValCen, 0.5 * this.parWidth - 0.1 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.9 * this.parOffsetFrmValCen, 0.5 * this.parWidth - 0.05 * this.parOffsetFrmValCen),
                                        new Position(-0.5 * this.parFacetoFace + parA + 0.8 * CalBx, 0.75 * this.parOffsetFrmValCen, 0.5 * this.parWidth - 0.05 * this.parOffsetFrmValCen) };

                // The edges are added in walk order, 0 to 15 and back to 0, so each starts where
                // the previous one ends and the string is closed. Each arc's first point (2, 5,
                // 10, 13) lies 0.05 OffsetFrmValCen from both of its endpoints. For example,
                // positions[2] is that far in -Z from positions[1] and in -Y from positions[3], so
                // each arc rounds one corner.
                lines.Add(Graphics3D.CreateLine(positions[0], positions[1]));
                lines.Add(Graphics3D.CreateArc(positions[2], null, positions[1], positions[3]));
                lines.Add(Graphics3D.CreateLine(positions[3], positions[4]));
                lines.Add(Graphics3D.CreateArc(positions[5], null, positions[4], positions[6]));
                lines.Add(Graphics3D.CreateLine(positions[6], positions[7]));
                lines.Add(Graphics3D.CreateLine(positions[7], positions[8]));
                lines.Add(Graphics3D.CreateLine(positions[8], positions[9]));
                lines.Add(Graphics3D.CreateArc(positions[10], null, positions[9], positions[11]));
                lines.Add(Graphics3D.CreateLine(positions[11], positions[12]));
                lines.Add(Graphics3D.CreateArc(positions[13], null, positions[12], positions[14]));
                lines.Add(Graphics3D.CreateLine(positions[14], positions[15]));
                lines.Add(Graphics3D.CreateLine(positions[15], positions[0])); 
                
                // The profile is projected toward -X from its plane. With the default length it
                // ends at x = -F/2 + 0.35 A. In the example, the length 0.096 + 0.052 = 0.148 runs
                // from 0.076 to -0.072.
                double ProjectionLen = 0.8 * CalBx + 0.65 * this.parA;
                
               // The 0.2 CalBx terms cancel, so the test is 0.5 A < B + 0.5 flowDia[2]. For
               // example, A = 0.08, B = 0.05 and flowDia[2] = 0.03 give 0.04 < 0.065, so the
               // length becomes 0.096 + 0.05 + 0.036 = 0.182.
               if (partDataBasis == 2785)
                    if (UtilityFunctions.CompareDoubleLessThan((0.2 * CalBx + 0.5 * this.parA), (0.2 * CalBx + this.parB + 0.5 * flowDia[2])))
                    {
                        ProjectionLen = 0.8 * CalBx + this.parB + 1.2 * flowDia[2];
                    }
                this.m_Physical.Outputs.Add("OpBasePart1", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(lines), new Vector(-1, 0, 0), ProjectionLen, true));
                //Part2(2nd Part)
                double OffSetValue = 0.48 * flowDia[0];
                //CR-CP-194933 The "2nd Part" model is not drawn properly for some
                //parOffsetFrmValCen values.
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(OffSetValue, 0.6 * this.parOffsetFrmValCen))
                {
                    // OffSetValue is the lower y of the part 2 and part 3 profiles and of all four
                    // strips. Once 0.48 flowDia[0] reaches 0.6 OffsetFrmValCen, it drops to 0.5
                    // OffsetFrmValCen, which keeps it below the 0.6 level of the next profile
                    // point. For example, flowDia 0.3 and Offset 0.2 give 0.144 >= 0.12, so the
                    // value becomes 0.1.
                    OffSetValue = 0.5 * this.parOffsetFrmValCen;
                }
                // This six-point outline lies in the plane x = -F/2 + A + 0.2 CalBx on the +Z
                // side. It runs from z = flowDia/2 at OffSetValue up to 0.6 OffsetFrmValCen, then
                // flares out to Width/2 at 0.75 OffsetFrmValCen, with a band 0.05 OffsetFrmValCen
                // thick.
                positions = new Collection<Position> { new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, OffSetValue, flowDia[0] / 2.00),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, 0.6 * this.parOffsetFrmValCen, flowDia[0] / 2.00),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, 0.75 * this.parOffsetFrmValCen, this.parWidth / 2.00),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, 0.75 * this.parOffsetFrmValCen, 0.5 * this.parWidth - 0.05 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, 0.6 * this.parOffsetFrmValCen, 0.5 * flowDia[0] - 0.05 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, OffSetValue, flowDia[0] / 2.00 - 0.05 * this.parOffsetFrmValCen)};

                // The same collection is reused for the next outline, after the part 1 projection
                // has already been built from it.
                lines.Clear();
                lines.Add(Graphics3D.CreateLine(positions[0], positions[1]));
                lines.Add(Graphics3D.CreateLine(positions[1], positions[2]));
                lines.Add(Graphics3D.CreateLine(positions[2], positions[3]));
                lines.Add(Graphics3D.CreateLine(positions[3], positions[4]));
                lines.Add(Graphics3D.CreateLine(positions[4], positions[5]));
                lines.Add(Graphics3D.CreateLine(positions[5], positions[0]));
                //Projection Parameters 

                ProjectionLen = 0.2 * CalBx + 0.5 * this.parA;
                // For 2784, the projection ends at -F/2 + 0.5 A. For 2785, the same comparison as
                // for part 1 can lengthen it to 0.2 CalBx + B + 0.7 flowDia[2].
                if (partDataBasis == 2785)
                    if (UtilityFunctions.CompareDoubleLessThan(ProjectionLen, (0.2 * CalBx + this.parB + 0.5 * flowDia[2])))
                    {
                        ProjectionLen = 0.2 * CalBx + this.parB + 0.7 * flowDia[2];
                    }

                this.m_Physical.Outputs.Add("OpBasePart2", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(lines), new Vector(-1, 0, 0), ProjectionLen, true));
                //Part3(2nd Part)
                positions = new Collection<Position> { new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, OffSetValue, -flowDia[0] / 2.00),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, 0.6 * this.parOffsetFrmValCen, -flowDia[0] / 2.00),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, 0.75 * this.parOffsetFrmValCen, -this.parWidth / 2.00),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, 0.75 * this.parOffsetFrmValCen, -0.5 * this.parWidth + 0.05 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, 0.6 * this.parOffsetFrmValCen, -0.5 * flowDia[0] + 0.05 * this.parOffsetFrmValCen),
                    new Position(-0.5 * this.parFacetoFace + parA + 0.2 * CalBx, OffSetValue, -0.5 * flowDia[0] + 0.05 * this.parOffsetFrmValCen)};
                // Part 3 mirrors part 2 across the X-Y plane by negating every Z, and its length
                // follows the same rule.
                lines.Clear();
                lines.Add(Graphics3D.CreateLine(positions[0], positions[1]));
                lines.Add(Graphics3D.CreateLine(positions[1], positions[2]));
                lines.Add(Graphics3D.CreateLine(positions[2], positions[3]));
                lines.Add(Graphics3D.CreateLine(positions[3], positions[4]));
                lines.Add(Graphics3D.CreateLine(positions[4], positions[5]));
                lines.Add(Graphics3D.CreateLine(positions[5], positions[0]));
                
                //Projection Parameters 

                ProjectionLen = 0.2 * CalBx + 0.5 * this.parA;
                if (partDataBasis == 2785)
                    if (UtilityFunctions.CompareDoubleLessThan(ProjectionLen, (0.2 * CalBx + this.parB + 0.5 * flowDia[2])))
                    {
                        ProjectionLen = 0.2 * CalBx + this.parB + 0.7 * flowDia[2];
                    }

                this.m_Physical.Outputs.Add("OpBasePart3", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(lines),
                                                                               new Vector(-1, 0, 0), ProjectionLen, true));
                //Strips on Dependent feature
                position.Set(- 0.5 * this.parFacetoFace + parA + 0.2 * CalBx, 0,flowDia[0] / 2.00);
                // LeftStrip1 is 0.1 CalBx thick in X at the profile-plane end of part 2. It
                // reaches from the centreline up to OffSetValue, and in Z from flowDia/2 inward by
                // 0.05 OffsetFrmValCen.
                position2.Set(- 0.5 * this.parFacetoFace + parA + 0.1 * CalBx, OffSetValue, 0.5 * flowDia[0] - 0.05 * this.parOffsetFrmValCen);
                this.m_Physical.Outputs.Add("LeftStrip1", Graphics3D.CreateBox(position, position2));
                // This length is measured from the stem point rather than from the profile plane.
                // LeftStrip2 therefore starts at x = -F/2 + A - ProjectionLen, the same x where
                // OpBasePart2 ends, and extends 0.1 CalBx back toward +X. The 2785 test here omits
                // the 0.2 CalBx terms, but it has the same outcome as the one above.
                ProjectionLen = 0.5 * this.parA; 
                if (partDataBasis == 2785)
                    if (UtilityFunctions.CompareDoubleLessThan(ProjectionLen, (this.parB + 0.5 * flowDia[2])))
                    {
                        ProjectionLen = this.parB + 0.7 * flowDia[2];
                    }

                position.Set(- 0.5 * this.parFacetoFace + parA - ProjectionLen, 0,flowDia[0] / 2.00);
                position2.Set(position.X + 0.1 * CalBx, OffSetValue, 0.5 * flowDia[0] - 0.05 * this.parOffsetFrmValCen);
                this.m_Physical.Outputs.Add("LeftStrip2", Graphics3D.CreateBox(position, position2));
                // The right strips mirror the left strips across Z, using identical x spans and
                // the same 2785 rule.
                position.Set(- 0.5 * this.parFacetoFace + parA + 0.2 * CalBx,  0 , -flowDia[0] / 2.00);
                position2.Set(- 0.5 * this.parFacetoFace + parA + 0.1 * CalBx, OffSetValue, -0.5 * flowDia[0] + 0.05 * this.parOffsetFrmValCen);
                this.m_Physical.Outputs.Add("RightStrip1", Graphics3D.CreateBox(position, position2));
                ProjectionLen = 0.5 * this.parA; 
                if (partDataBasis == 2785)
                    if (UtilityFunctions.CompareDoubleLessThan(ProjectionLen, (this.parB + 0.5 * flowDia[2])))
                    {
                        ProjectionLen = this.parB + 0.7 * flowDia[2];
                    }

                position.Set(- 0.5 * this.parFacetoFace + parA - ProjectionLen, 0,-flowDia[0] / 2.00);
                position2.Set(position.X + 0.1 * CalBx, OffSetValue, -0.5 * flowDia[0] + 0.05 * this.parOffsetFrmValCen);
                this.m_Physical.Outputs.Add("RightStrip2", Graphics3D.CreateBox(position, position2));
                
                //Nozzle Creation
                PipeNozzle port1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-this.parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", port1);
                // Port 2 mirrors port 1 at the +X face and points along +X; both are created for
                // either part data basis.
                PipeNozzle port2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(this.parFacetoFace / 2, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", port2);
                if (partDataBasis == 2785)
                {
                    // Port 3 sits on the body cylinder, with y = C and the value named yLoc used
                    // as its Z, so that y² + z² = (flowDia/2)². For example, flowDia 0.3 and C =
                    // 0.09 give sqrt(0.0225 - 0.0081) = 0.12. The port is B behind the stem point
                    // in X and points along +Z. If C exceeds the radius, Math.Sqrt returns NaN.
                    double yLoc = Math.Sqrt(Math.Pow(flowDia[0] / 2, 2) - Math.Pow(this.parC, 2));
                    PipeNozzle port3 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(-0.5 * this.parFacetoFace + this.parA - parB, parC, yLoc), new Vector(0.0, 0, 1), true, true);
                    m_Physical.Outputs.Add("PNoz3", port3);
                }

                //Operator
                BusinessObject valveOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(-0.5 * this.parFacetoFace + parA, 0, 0), new Vector(Math.Cos(this.parHandwheelAngle), 0, Math.Sin(this.parHandwheelAngle)), new Vector(0, 1, 0));
                // The operator sits at the stem point. Its first direction turns in the X-Z plane
                // by HandwheelAngle, and its second is +Y. OffsetFrmValCen is copied onto it only
                // when it exposes that interface.
                if (valveOperator != null)
                {
                    if (valveOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        valveOperator.SetPropertyValue(this.parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                }
                this.m_Physical.Outputs.Add("ValveOperator", valveOperator);
                //insulation

                position.Set(-parFacetoFace / 2.0, 0, 0);
                position2.Set(parFacetoFace / 2.0, 0, 0);
                // The body insulation spans the full length, with a diameter of flowDia[0] plus
                // twice the insulation thickness.
                m_Insulation.Outputs.Add("InsulCylinder", Graphics3D.CreateCylinder(position, position2, flowDia[0] + 2 * this.parInsulationThickness, true));

                // The first corner of the operator-base insulation box sits at x = F/2 - 0.2 CalBx
                // + T. It is clamped to +F/2 whenever T > 0.2 CalBx; for example, 0.2 CalBx =
                // 0.024 and T = 0.05 trigger the clamp.
                position.Set(-0.5 * parFacetoFace + parA + 0.8 * CalBx + this.parInsulationThickness, 0, 0.5 * this.parWidth + this.parInsulationThickness); 
                if (UtilityFunctions.CompareDoubleGreaterThan((-0.5 * this.parFacetoFace + parA + 0.8 * CalBx + this.parInsulationThickness), (0.5 * parFacetoFace)))
                {
                    position.Set(0.5 * this.parFacetoFace, 0, 0.5 * this.parWidth + this.parInsulationThickness);
                }
                // This is the part 1 projection length without its 0.8 CalBx term, so it is
                // measured back from the stem point. The 2785 test is the same one used for part
                // 1.
                ProjectionLen = 0.65 * this.parA;
                if (partDataBasis == 2785)
                    if (UtilityFunctions.CompareDoubleLessThan((0.2 * CalBx + 0.5 * this.parA), (0.2 * CalBx + this.parB + 0.5 * flowDia[2])))
                    {
                        ProjectionLen = this.parB + 1.2 * flowDia[2];
                    }

                // The second corner gives the box a y span from 0 to OffsetFrmValCen and a z span
                // of ±(Width/2 + T).
                position2.Set(-0.5 * parFacetoFace + parA - ProjectionLen - parInsulationThickness, this.parOffsetFrmValCen, -position.Z);
                // This test reduces to ProjectionLen + T > A, which keeps the box inside -F/2. For
                // example, A = 0.08, ProjectionLen = 0.052 and T = 0.05 give 0.102 > 0.08, so the
                // box is clamped.
                if (UtilityFunctions.CompareDoubleGreaterThan((0.5 * parFacetoFace - parA + ProjectionLen + parInsulationThickness), (0.5 * parFacetoFace)))
                {
                    position2.Set(-0.5 * parFacetoFace, this.parOffsetFrmValCen, -position.Z);
                }
                m_Insulation.Outputs.Add("InsulOpBase", Graphics3D.CreateBox(position, position2));
                position.Set(-0.5 * parFacetoFace + parA, 0, 0);
                position2.Set(position.X, -this.parValCenLineToBot, 0);
                // The base insulation diameter is 0.8 CalBx + 2T, capped at 2 CalBx. With CalBx =
                // 0.12, T = 0.05 gives 0.196 (half is 0.098, so it is kept), while T = 0.1 gives
                // 0.296 (half is 0.148 > 0.12, so it becomes 0.24).
                double ValueForComapareSemi = 0.8 * CalBx + 2 * this.parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(ValueForComapareSemi / 2, CalBx))
                {
                    ValueForComapareSemi = 2 * CalBx;
                }
                m_Insulation.Outputs.Add("Base", Graphics3D.CreateCylinder(position, position2, ValueForComapareSemi, true));
                // End insulation is only drawn when the port reports a nonzero flange diameter. Its
                // value, plus twice the insulation, sets the cylinder diameter.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeDiam[0], System.Convert.ToDouble(0.0)))
                {
                    position.Set(-0.5 * parFacetoFace, 0, 0);
                    position2.Set(-0.5 * parFacetoFace + flangeThick[0] + parInsulationThickness, 0, 0);
                    // If the flange thickness plus insulation goes past the body centre, the
                    // cylinder is cut off at the origin.
                    if (UtilityFunctions.CompareDoubleGreaterThan((flangeThick[0] + parInsulationThickness), (0.5 * parFacetoFace)))
                    {
                        position2.Set(0, 0, 0);
                    }
                    m_Insulation.Outputs.Add("Port1Ins", Graphics3D.CreateCylinder(position, position2, flangeDiam[0] + 2 * this.parInsulationThickness, true));
                }
                // Port 2 insulation mirrors port 1, running from +F/2 inward by the flange
                // thickness plus the insulation thickness, with the same cut-off at the origin.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeDiam[1], System.Convert.ToDouble(0.0)))
                {
                    position.Set(0.5 * parFacetoFace, 0, 0);
                    position2.Set(0.5 * parFacetoFace - flangeThick[1] - parInsulationThickness, 0, 0);
                    if (UtilityFunctions.CompareDoubleGreaterThan((flangeThick[1] + parInsulationThickness), (0.5 * parFacetoFace)))
                    {
                        position2.Set(0, 0, 0);
                    }
                    m_Insulation.Outputs.Add("Port2Ins", Graphics3D.CreateCylinder(position, position2, flangeDiam[1] + 2 * this.parInsulationThickness, true));
                }

            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
