/*
 * Builds the physical and insulation geometry for one check-valve variant: a skinned bore body
 * along X between the two faces, a body cylinder and mounting flange rising along +Y, a swept
 * equalizer loop below the bore, an operator, and two pipe nozzles. The port dimension locals are
 * shared and overwritten by every GetPipingPortData call, so each call must come before the
 * geometry that needs that port's values. Results go to m_Physical and m_Insulation under fixed
 * names, and multi-piece results get numbered suffixes.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Defines the plant data check valve
    /// </summary>
    public partial class CheckValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Adds every output for the PDB2143 variant directly to the physical and insulation
        /// aspects and returns nothing.
        /// </summary>
        private void RunPDB2143(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // These start at zero because they are passed by ref. The port-data calls then fill
            // them with port 1 values, later port 2 values, and then each port again in turn.
            double pipeDiameter = 0, flangeThickness = 0, cptOffset = 0, flangeDiameter = 0, depth = 0;

            double offsetFromValveCenter = parOffsetFrmValCen;
            // A non-positive face-2 dimension makes the valve symmetric. The field itself is
            // overwritten, so every later use of parFace2toCenter sees the copied value.
            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parFace2toCenter, 0))
            {
                this.parFace2toCenter = this.parFace1toCenter;
            }

            // Get port1 dimensions
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter,
                ref cptOffset, ref depth, true);

            //Bore
            Collection<Position> controlPoints = new Collection<Position>();
            // Upper bore profile, with points at x = -F1, -F1/2, 0, F2/2, F2. For D = 0.1 their
            // heights are 0.05, 0.04, 0.07, 0.06, 0.05, giving a bulge just above the centre.
            controlPoints.Add(new Position(-this.parFace1toCenter, pipeDiameter / 2.0, 0));
            controlPoints.Add(new Position(-0.5 * this.parFace1toCenter, 0.4 * pipeDiameter, 0));
            controlPoints.Add(new Position(0, 0.7 * pipeDiameter, 0));
            controlPoints.Add(new Position(0.5 * this.parFace2toCenter, 0.6 * pipeDiameter, 0));
            controlPoints.Add(new Position(this.parFace2toCenter, pipeDiameter / 2.0, 0));

            // The end tangents both point along +X, so the body meets the pipe axially at each
            // face.
            BSplineCurve3d curve = Graphics3D.CreateBSplineCurve(4, controlPoints,
                new Vector(1, 0, 0), new Vector(1, 0, 0), false, false);

            Collection<BusinessObject> profiles = new Collection<BusinessObject>();
            profiles.Add(curve);
            controlPoints.Clear();
            // The lower profile sags further, to -0.85·D, than the upper one rises, which gives an
            // asymmetric belly below the axis.
            controlPoints.Add(new Position(-this.parFace1toCenter, -pipeDiameter / 2.0, 0));
            controlPoints.Add(new Position(-0.5 * this.parFace1toCenter, -0.85 * pipeDiameter, 0));
            controlPoints.Add(new Position(0, -0.85 * pipeDiameter, 0));
            controlPoints.Add(new Position(0.5 * this.parFace2toCenter, -0.5 * pipeDiameter, 0));
            controlPoints.Add(new Position(this.parFace2toCenter, -pipeDiameter / 2.0, 0));

            curve = Graphics3D.CreateBSplineCurve(4, controlPoints,
                new Vector(1, 0, 0), new Vector(1, 0, 0), false, false);
            profiles.Add(curve);
            Collection<BusinessObject> sections = new Collection<BusinessObject>();

            // The end sections have the pipe radius and sit at the faces, so the skin closes onto
            // the connecting pipe.
            Circle3d circle = Graphics3D.CreateCircle(new Position(-this.parFace1toCenter, 0, 0), new Vector(1, 0, 0), pipeDiameter / 2);
            sections.Add(circle);

            // Centred at y = -0.075·D with radius 0.775·D, this circle spans y from -0.85·D to
            // +0.7·D. That matches both profiles at x = 0.
            circle = Graphics3D.CreateCircle(new Position(0, -0.075 * pipeDiameter, 0), new Vector(1, 0, 0), 0.775 * pipeDiameter);
            sections.Add(circle);

            circle = Graphics3D.CreateCircle(new Position(this.parFace2toCenter, 0, 0), new Vector(1, 0, 0), pipeDiameter / 2);
            sections.Add(circle);

            // Skinning can return more than one solid, so each is added under mainBody_1,
            // mainBody_2 and so on.
            ReadOnlyCollection<BusinessObject> mainBodyPortion = Graphics3D.CreateBySkinning(profiles, sections, false);

            int i = 1;
            foreach (BusinessObject portion in mainBodyPortion)
            {
                m_Physical.Outputs.Add("mainBody_" + i, portion);
                i++;
            }

            //Bore insulation
            profiles.Clear();
            sections.Clear();
            // controlPoints still holds the lower profile, so the insulation is skinned along that
            // single curve.
            curve = Graphics3D.CreateBSplineCurve(4, controlPoints,
               new Vector(1, 0, 0), new Vector(1, 0, 0), false, false);
            profiles.Add(curve);

            // Each insulation section is the matching bore section grown by the insulation
            // thickness.
            circle = Graphics3D.CreateCircle(new Position(-this.parFace1toCenter, 0, 0), new Vector(1, 0, 0), pipeDiameter / 2 + this.parInsulationThickness);
            sections.Add(circle);

            circle = Graphics3D.CreateCircle(new Position(0, -0.075 * pipeDiameter, 0), new Vector(1, 0, 0), 0.775 * pipeDiameter + this.parInsulationThickness);
            sections.Add(circle);

            circle = Graphics3D.CreateCircle(new Position(this.parFace2toCenter, 0, 0), new Vector(1, 0, 0), pipeDiameter / 2 + this.parInsulationThickness);
            sections.Add(circle);

            mainBodyPortion = Graphics3D.CreateBySkinning(profiles, sections, false);

            i = 1;
            foreach (BusinessObject portion in mainBodyPortion)
            {
                m_Insulation.Outputs.Add("mainBodyIns_" + i, portion);
                i++;
            }

            Position posStart = new Position(0, 0, 0);
            // The body cylinder takes the first 95% of the offset and the flange takes the last
            // 5%. With an offset of 0.4 the body ends at 0.38 and the flange spans 0.38 to 0.4.
            Position posEnd = new Position(0, 0.95 * offsetFromValveCenter, 0);
            
            Projection3d cyl = Graphics3D.CreateCylinder(posStart, posEnd, pipeDiameter, true);
            m_Physical.Outputs.Add("Body", cyl);

            posStart.Set(0, 0.95 * offsetFromValveCenter, 0);
            posEnd.Set(0, offsetFromValveCenter, 0);
            
            cyl = Graphics3D.CreateCylinder(posStart, posEnd, this.parDiameter, true);
            m_Physical.Outputs.Add("MountingFlange", cyl);

            //Equalizer Pipe
            controlPoints = new Collection<Position>();
            // The equalizer loop starts below the bore at x = 0.8·F1 and drops to z = -clearance +
            // 0.1·D. It then runs diagonally to x = 0, y = 0.8·offset, and rises again.
            controlPoints.Add(new Position(0.8 * this.parFace1toCenter, 0, -0.4 * pipeDiameter));
            controlPoints.Add(new Position(0.8 * this.parFace1toCenter, 0, -this.parEqualizerClearance + 0.1 * pipeDiameter));
            controlPoints.Add(new Position(0, 0.8 * offsetFromValveCenter, -this.parEqualizerClearance + 0.1 * pipeDiameter));
            controlPoints.Add(new Position(0, 0.8 * offsetFromValveCenter, -0.4 * pipeDiameter));

            LineString3d ls3d = Graphics3D.CreateLineString(controlPoints);
            // The profile radius of 0.1·D sits on the start of the path, facing along Z. With the
            // bottom leg at -clearance + 0.1·D, the pipe's outer surface just reaches z =
            // -clearance.
            circle = Graphics3D.CreateCircle(new Position(0.8 * this.parFace1toCenter, 0, -0.4 * pipeDiameter), new Vector(0, 0, 1), 0.1 * pipeDiameter);
            ReadOnlyCollection<BusinessObject> outputs = Graphics3D.CreateBySingleSweepWCaps(ls3d, circle, SkinningCornerOptions.SKINNING_ROUNDED, SkinningBreakOptions.SKINNING_SQUARE, SkinningCrossSectionStart.SKINNING_START_TO_PATH, false);

            i = 1;
            foreach (BusinessObject portion in outputs)
            {
                m_Physical.Outputs.Add("Equalizer_" + i, portion);
                i++;
            }

            // Operator
            ComponentOcc operator1 = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(this.parHandwheelAngle), 0, Math.Sin(this.parHandwheelAngle)), new Vector(0, 1, 0));
            if (operator1 != null)
            {
                // The offset is copied onto the operator only when it exposes that interface, and
                // the operator is added only when one was created.
                if (operator1.SupportsInterface("IJUAOffsetFrmValCen"))
                    operator1.SetPropertyValue( offsetFromValveCenter, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                m_Physical.Outputs.Add("ValveOperator", operator1);
            }
            // Create port 1 nozzle
            Position port1Position = new Position(-this.parFace1toCenter - cptOffset + depth, 0, 0);
            Vector port1Direction = new Vector(-1, 0, 0);
            PipeNozzle pn1 = (PipeNozzle)PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, port1Position, port1Direction,
                false, true);
            m_Physical.Outputs.Add("PNoz1", pn1);

            // Get port2 dimensions
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter,
                ref cptOffset, ref depth, true);
            //Create port 2 nozzle
            port1Position.Set(this.parFace2toCenter + cptOffset - depth, 0, 0);
            port1Direction.Set(1, 0, 0);
            PipeNozzle pn2 = (PipeNozzle)PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, port1Position, port1Direction,
               false, true);
            m_Physical.Outputs.Add("PNoz2", pn2);

            //Insulation
            //Bore insulation
            posStart.Set(0, 0, 0);
            // The insulated body stops one insulation thickness before 0.95·offset, so the wider
            // flange insulation covers that gap as well as the flange.
            posEnd.Set(0, 0.95 * offsetFromValveCenter - this.parInsulationThickness, 0);
            cyl = Graphics3D.CreateCylinder(posStart, posEnd, pipeDiameter + 2.0 * this.parInsulationThickness, true);
            m_Insulation.Outputs.Add("InsulatedBody", cyl);
            
            posStart.Set(0, 0.95 * offsetFromValveCenter - this.parInsulationThickness, 0);
            posEnd.Set(0, offsetFromValveCenter, 0);

            cyl = Graphics3D.CreateCylinder(posStart, posEnd, this.parDiameter + 2.0 * this.parInsulationThickness, true);
            m_Insulation.Outputs.Add("MountingFlangeIns", cyl);

            //Equalizer Pipe
            
            controlPoints.Clear();
            // The insulation loop follows the same path shape as the physical equalizer, but its x
            // coordinate is taken from parFace2toCenter.
            controlPoints.Add(new Position(0.8 * this.parFace2toCenter, 0, -0.4 * pipeDiameter));
            controlPoints.Add(new Position(0.8 * this.parFace2toCenter, 0, -this.parEqualizerClearance + 0.1 * pipeDiameter));
            controlPoints.Add(new Position(0, 0.8 * offsetFromValveCenter, -this.parEqualizerClearance + 0.1 * pipeDiameter));
            controlPoints.Add(new Position(0, 0.8 * offsetFromValveCenter, -0.4 * pipeDiameter));

            ls3d = Graphics3D.CreateLineString(controlPoints);

            double insEqualizerRadius = 0.1 * pipeDiameter + this.parInsulationThickness;
            // planDistance is the plan length of the diagonal leg, from (0.8·F2, 0) to (0,
            // 0.8·offset).
            double planDistance = Math.Sqrt(Math.Pow(0.8 * this.parFace2toCenter - 0, 2) + Math.Pow(0 - 0.8 * offsetFromValveCenter, 2));
            // The insulated radius is reduced when it exceeds half the diagonal or the clearance.
            // Example: F2 = 0.3 and offset = 0.4 give a half-diagonal of 0.2. With clearance 0.15
            // and radius 0.17 it becomes 0.1485. With clearance 0.5 and radius 0.25 it becomes
            // 0.176.
            if (UtilityFunctions.CompareDoubleGreaterThan(insEqualizerRadius, 0.5 * planDistance) || UtilityFunctions.CompareDoubleGreaterThan(insEqualizerRadius, this.parEqualizerClearance))
            {
                if (UtilityFunctions.CompareDoubleGreaterThan(0.5 * planDistance, this.parEqualizerClearance))
                {
                    insEqualizerRadius = 0.99 * this.parEqualizerClearance;
                }
                else
                {
                    insEqualizerRadius = 0.44 * planDistance;
                }
            }
            circle = Graphics3D.CreateCircle(new Position(0.8 * this.parFace2toCenter, 0, -0.4 * pipeDiameter), new Vector(0, 0, 1), insEqualizerRadius);
            ReadOnlyCollection<BusinessObject> outputs2 = Graphics3D.CreateBySingleSweepWCaps(ls3d, circle, SkinningCornerOptions.SKINNING_ROUNDED, SkinningBreakOptions.SKINNING_SQUARE, SkinningCrossSectionStart.SKINNING_START_TO_PATH, false);

            i = 1;
            foreach (BusinessObject portion in outputs2)
            {
                m_Insulation.Outputs.Add("EqualizerIns_" + i, portion);
                i++;
            }


            //Port1 Insulation
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter,
                ref cptOffset, ref depth, true);
            double insDiameter;
            // Only flanged ends, with a thickness above 1e-6, get a port insulation cylinder.
            if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness, 0.000001))
            {
                posStart.Set(-this.parFace1toCenter, 0, 0);
                // When the face is closer to the centre than the flange plus insulation, the
                // cylinder runs to the valve centre instead of past it.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parFace1toCenter, flangeThickness + this.parInsulationThickness))
                {
                    posEnd.Set(0, 0, 0);
                }
                else
                {
                    posEnd.Set(-this.parFace1toCenter + flangeThickness + this.parInsulationThickness, 0, 0);
                }
                // The diameter covers the larger of the flange and the pipe, plus insulation on
                // both sides.
                insDiameter = Math.Max(flangeDiameter, pipeDiameter) + 2.0 * this.parInsulationThickness;

                cyl = Graphics3D.CreateCylinder(posStart, posEnd, insDiameter, true);
                m_Insulation.Outputs.Add("Port1Ins", cyl);
            }

            //Port2 Insulation
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter,
                ref cptOffset, ref depth, true);
            // The port 2 insulation mirrors port 1 on the +X side, using the freshly read port 2
            // flange data.
            if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness, 0.000001))
            {
                posStart.Set(this.parFace2toCenter, 0, 0);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parFace2toCenter, flangeThickness + this.parInsulationThickness))
                {
                    posEnd.Set(0, 0, 0);
                }
                else
                {
                    posEnd.Set(this.parFace2toCenter - flangeThickness - this.parInsulationThickness, 0, 0);
                }
                insDiameter = Math.Max(flangeDiameter, pipeDiameter) + 2.0 * this.parInsulationThickness;

                cyl = Graphics3D.CreateCylinder(posStart, posEnd, insDiameter, true);
                m_Insulation.Outputs.Add("Port2Ins", cyl);
            }
        }
    }
}
