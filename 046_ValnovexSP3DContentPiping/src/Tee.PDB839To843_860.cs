/*
 * Builds the physical and insulation geometry of a tee for several part data basis values, with
 * one method per value or pair of values. Each method reads piping port data for ports 1 to 3
 * through GetPipingPortData. It then works out face or seat distances for a run along the X axis
 * and a branch at parAngle in the XY plane, and creates the three nozzles (plus support boxes in
 * one case) in m_Physical. Insulation boxes or cylinders go into m_Insulation. The port fields
 * pipeDiam, flangeThick, flangeDiam, cptOffset and depth are shared instance state: some methods
 * reload them per port, so each insulation step uses whichever port was read last.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.ComponentModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;

    public partial class Tee : CustomSymbolDefinition
    {
        /// <summary>
        /// Runs the Part Data Basis Value 839 and 840 with the input Pipe Component
        /// </summary>
        /// <param name="pipeComponent">Pipe Component object with the Part Properties</param>
        /// <param name="connection">Connection object</param>
        private void RunPDB839_840(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // The part data basis selects between the 840 and 839 face rules below; any other
            // value leaves the face distances as they already are.
            int partDataBasis;
            // Locals passed by ref must be definitely assigned in C#, so each port 2 and port 3
            // value starts at 0 before GetPipingPortData fills it.
            double pipeDiam2 = 0;
            double flangeThick2 = 0;
            double flangeDiam2 = 0;
            double pipeDiam3 = 0;
            double flangeThick3 = 0;
            double flangeDiam3 = 0;
            double portCptOffset = 0;
            double depth2 = 0;
            double depth3 = 0;
            try
            {
                // Read once and tested twice below, so at most one of the two branches applies.
                partDataBasis = pipeComponent.PartDataBasis;

                // Port 1 data goes into the instance fields, while ports 2 and 3 use locals. Ports
                // 2 and 3 share the single portCptOffset variable, so after both reads it holds the port
                // 3 value.
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, true);
                // Ports 2 and 3 land in locals so the port 1 values in the instance fields stay
                // intact for the supports and insulation built later.
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref portCptOffset, ref depth2, true);
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref portCptOffset, ref depth3, true);

                // For 840, each face distance is derived from its seat distance plus the port's
                // depth. For example, seat 0.1 and depth 0.02 give a face-to-center of 0.12.
                if (partDataBasis == 840)
                {
                    this.parFace1toCenter = this.parSeat1toCenter + this.depth;
                    this.parFace2toCenter = this.parSeat2toCenter + depth2;
                    this.parFace3toCenter = this.parSeat3toCenter + depth3;
                }

                // For 839, the run is made symmetric by copying the port 1 face distance onto port
                // 2.
                if (partDataBasis == 839)
                {
                    this.parFace2toCenter = this.parFace1toCenter;
                }

                // These two positions are reused as the corners of every box and the end points of
                // every cylinder, so each Set call fully replaces the previous values.
                Position minPosition = new Position();
                Position maxPosition = new Position();

                // First support rib: X spans the base width, Z spans the rib thickness, and Y runs
                // from the pipe's underside down to the base. Example: width 0.2, pipe 0.1, rib
                // 0.01 and base-to-center 0.3 give X -0.1..0.1, Y -0.05..-0.3 and Z -0.005..0.005.
                minPosition.Set((0 - (this.parBaseWidth / 2)), (0 - (this.pipeDiam / 2)), (0 - (this.parRibThickness / 2)));
                maxPosition.Set((this.parBaseWidth / 2), (0 - this.parBasetoCenter), (this.parRibThickness / 2));

                Projection3d rib1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(minPosition, maxPosition);
                this.m_Physical.Outputs.Add("PNoz1", rib1);

                // The second rib swaps the X and Z extents of the first, so the two ribs cross at
                // the center under the pipe.
                minPosition.Set((0 - (this.parRibThickness / 2)), (0 - (this.pipeDiam / 2)), (0 - (this.parBaseWidth / 2)));
                maxPosition.Set((this.parRibThickness / 2), (0 - this.parBasetoCenter), (this.parBaseWidth / 2));
                Projection3d rib2 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(minPosition, maxPosition);
                this.m_Physical.Outputs.Add("PNoz2", rib2);

                // Base plate: it spans the full base width in X and Z, from the base level up by
                // the base thickness. With base-to-center 0.3 and thickness 0.02, Y runs from
                // -0.28 to -0.3.
                minPosition.Set((0 - (this.parBaseWidth / 2)), ((0 - this.parBasetoCenter) + (this.parBaseThickness)), (0 - (this.parBaseWidth / 2)));
                maxPosition.Set((this.parBaseWidth / 2), (0 - this.parBasetoCenter), (this.parBaseWidth / 2));

                Projection3d basePlate = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(minPosition, maxPosition);
                this.m_Physical.Outputs.Add("PNoz3", basePlate);

                /* create nozzles */
                Valnovex.SP3D.Equipment.Middle.PipeNozzle objNozzle;

                /* create nozzle 1 */
                objNozzle = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position((0 - this.parFace1toCenter), 0, 0), new Vector(-1, 0, 0), (this.parFace1toCenter + this.parFace2toCenter), true, true);
                // The counter numbers the nozzle outputs ObjNoz_1 to ObjNoz_3 in creation order.
                int i = 1;
                this.m_Physical.Outputs.Add("ObjNoz_" + i.ToString(), objNozzle);

                /* create nozzle 2 */
                objNozzle = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                i = i + 1;
                this.m_Physical.Outputs.Add("ObjNoz_" + i.ToString(), objNozzle);

                /* create nozzle 3 */
                objNozzle = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(this.parFace3toCenter * System.Math.Cos(this.parAngle), this.parFace3toCenter * System.Math.Sin(this.parAngle), 0), new Vector(System.Math.Cos(this.parAngle), System.Math.Sin(this.parAngle), 0), this.parFace3toCenter, true, true);
                i = i + 1;
                this.m_Physical.Outputs.Add("ObjNoz_" + i.ToString(), objNozzle);

                // Reloads port 1 into the instance fields, so the flange and pipe values below
                // describe port 1.
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, true);

                // Insulation around the first rib: the X and Z extents grow by the insulation
                // thickness on each side, and Y runs from the pipe axis down to insulation
                // thickness below the base.
                minPosition.Set((0 - (this.parBaseWidth / 2)) - this.parInsulationThickness, 0, (0 - (this.parRibThickness / 2)) - this.parInsulationThickness);
                maxPosition.Set((this.parBaseWidth / 2) + this.parInsulationThickness, (0 - this.parBasetoCenter) - this.parInsulationThickness, (this.parRibThickness / 2) + this.parInsulationThickness);

                Projection3d insulationBody = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(minPosition, maxPosition);
                this.m_Insulation.Outputs.Add("InsulatedBody", insulationBody);

                // Same growth for the crossing rib, with X and Z extents swapped as in the
                // physical rib.
                minPosition.Set((0 - (this.parRibThickness / 2)) - this.parInsulationThickness, 0, (0 - (this.parBaseWidth / 2)) - this.parInsulationThickness);
                maxPosition.Set((this.parRibThickness / 2) + this.parInsulationThickness, (0 - this.parBasetoCenter) - this.parInsulationThickness, (this.parBaseWidth / 2) + this.parInsulationThickness);

                Projection3d insulationPort1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(minPosition, maxPosition);
                this.m_Insulation.Outputs.Add("InsulatedPort1", insulationPort1);

                // Base plate insulation grows outward by the insulation thickness on every face.
                // With base-to-center 0.3, thickness 0.02 and insulation 0.025, Y runs from -0.255
                // to -0.325.
                minPosition.Set((0 - (this.parBaseWidth / 2)) - this.parInsulationThickness, ((0 - this.parBasetoCenter) + this.parBaseThickness + this.parInsulationThickness), (0 - (this.parBaseWidth / 2)) - this.parInsulationThickness);
                maxPosition.Set((this.parBaseWidth / 2) + this.parInsulationThickness, (0 - this.parBasetoCenter) - this.parInsulationThickness, (this.parBaseWidth / 2) + this.parInsulationThickness);

                Projection3d insulatedPort2 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(minPosition, maxPosition);
                this.m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort2);

                // length1 is the full run length, so length1 - parFace1toCenter equals
                // parFace2toCenter, the X of port 2.
                double length1 = this.parFace1toCenter + this.parFace2toCenter;

                // count numbers the ObjIns_ outputs only for cylinders that are actually created.
                // If port 1 has no flange, the run cylinder becomes ObjIns_1.
                int count = 0;
                // A port 1 flange insulation cylinder is added only when port 1 has a nonzero
                // flange thickness.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0) == false)

                {
                    double width;
                    // The flange insulation length is capped at the run length. With flange 0.02
                    // and insulation 0.025 it is 0.045 when the run exceeds that; a run of 0.03
                    // gives 0.03.
                    if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(length1, this.flangeThick + this.parInsulationThickness) == true)
                    {
                        width = this.flangeThick + this.parInsulationThickness;
                    }
                    else
                    {
                        width = length1;
                    }

                    minPosition.Set(0 - this.parFace1toCenter, 0, 0);
                    maxPosition.Set((0 - this.parFace1toCenter) + width, 0, 0);

                    // The flange cylinder diameter is the flange diameter plus insulation on both
                    // sides, for example 0.15 + 2 × 0.025 = 0.2.
                    double cylDiameter = this.flangeDiam + (2 * this.parInsulationThickness);
                    Projection3d cylinder = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, cylDiameter, true);
                    count = count + 1;
                    this.m_Insulation.Outputs.Add("ObjIns_" + count.ToString(), cylinder);
                }

                // The run pipe insulation starts just inside the port 1 flange and ends at the
                // port 2 face. Its diameter is the port 1 pipe diameter plus twice the insulation.
                double cylDiameter1 = this.pipeDiam + (2 * this.parInsulationThickness);
                minPosition.Set((0 - this.parFace1toCenter) + this.flangeThick, 0, 0);
                maxPosition.Set(length1 - this.parFace1toCenter, 0, 0);

                Projection3d cylinder1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, cylDiameter1, true);
                count = count + 1;
                this.m_Insulation.Outputs.Add("ObjIns_" + count.ToString(), cylinder1);

                // The port 2 flange insulation runs from the port 2 face back toward the center by
                // the port 2 flange thickness, and only when that thickness is nonzero.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0) == false)
                {
                    minPosition.Set(length1 - this.parFace1toCenter, 0, 0);

                    maxPosition.Set((length1 - this.parFace1toCenter) - flangeThick2, 0, 0);

                    cylDiameter1 = flangeDiam2 + (2 * this.parInsulationThickness);

                    Projection3d cylinder = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, cylDiameter1, true);
                    count = count + 1;

                    this.m_Insulation.Outputs.Add("ObjIns_" + count.ToString(), cylinder);
                }

                // The port 3 flange insulation lies along the branch direction, from the port 3
                // face inward by flange plus insulation. At π/2, face3 0.2, flange 0.02 and
                // insulation 0.025, it spans Y 0.2 to 0.155.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0) == false)
                {
                    cylDiameter1 = flangeDiam3 + (2 * this.parInsulationThickness);
                    minPosition.Set(this.parFace3toCenter * Math.Cos(this.parAngle), this.parFace3toCenter * Math.Sin(this.parAngle), 0);
                    maxPosition.Set((this.parFace3toCenter - flangeThick3 - this.parInsulationThickness) * Math.Cos(this.parAngle), (this.parFace3toCenter - flangeThick3 - this.parInsulationThickness) * Math.Sin(this.parAngle), 0);
                    Projection3d cylinder = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, cylDiameter1, true);
                    count = count + 1;
                    this.m_Insulation.Outputs.Add("ObjIns_" + count.ToString(), cylinder);
                }
            }
            catch (Exception e)
            {
                // Exceptions from port reads or geometry creation propagate to the caller through
                // this rethrow.
                throw e;
            }
        }

        /// <summary>
        /// Runs the Part Data Basis Value 841 with the input Pipe Component
        /// </summary>
        /// <param name="pipeComponent">Pipe Component object with the Part Properties</param>
        /// <param name="connection">Connection object</param>
        private void RunPDB841(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Only port 1 is read before the nozzles; the run length comes from parFacetoFace
            // instead of face1 + face2.
            try
            {
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, true);
                // The port 1 nozzle at -parFace1toCenter takes the full face-to-face as its
                // length.
                Valnovex.SP3D.Equipment.Middle.PipeNozzle objNozzle = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position((0 - this.parFace1toCenter), 0, 0), new Vector(-1, 0, 0), this.parFacetoFace, true, true);
                this.m_Physical.Outputs.Add("PNoz1", objNozzle);

                // Port 2 is placed face-to-face past port 1. With face-to-face 0.4 and face1 0.15,
                // it sits at X 0.25.
                objNozzle = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(this.parFacetoFace - this.parFace1toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", objNozzle);

                objNozzle = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(this.parFace3toCenter * Math.Cos(this.parAngle), this.parFace3toCenter * Math.Sin(this.parAngle), 0), new Vector(Math.Cos(this.parAngle), Math.Sin(this.parAngle), 0), this.parFace3toCenter, true, true);
                this.m_Physical.Outputs.Add("PNoz3", objNozzle);

                Position minPosition = new Position();
                Position maxPosition = new Position();

                // The body insulation cylinder is inset from each end by the port 1 flange
                // thickness. With face1 0.15, flange 0.02 and face-to-face 0.4, it spans X -0.13
                // to 0.23.
                minPosition.Set((0 - (this.parFace1toCenter - this.flangeThick)), 0, 0);
                maxPosition.Set(this.parFacetoFace - this.parFace1toCenter - this.flangeThick, 0, 0);
                double diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                Projection3d insulationBody = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", insulationBody);

                // A zero flange thickness becomes 0.0001, so the port cylinder length of flange
                // plus insulation stays above zero even with no insulation.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0) == true)
                {
                    this.flangeThick = .0001;
                }

                // The port 1 end cylinder runs inward from the port 1 face by flange plus
                // insulation.
                minPosition.Set(0 - this.parFace1toCenter, 0, 0);
                maxPosition.Set(0 - (this.parFace1toCenter - this.flangeThick - this.parInsulationThickness), 0, 0);
                // The port end diameter uses the larger of the flange and pipe diameters, plus
                // insulation on both sides.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(this.flangeDiam, this.pipeDiam) == true)
                {
                    diameter = this.flangeDiam + (this.parInsulationThickness * 2);
                }
                else
                {
                    diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                }

                Projection3d insulationPort1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort1", insulationPort1);

                // Overwrites the shared port fields with port 2 data; from here on, pipeDiam and
                // flangeThick no longer describe port 1.
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, true);
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0) == true)
                {
                    this.flangeThick = .0001;
                }

                // The port 2 end cylinder runs from the port 2 face back toward the center by
                // flange plus insulation.
                minPosition.Set(this.parFacetoFace - this.parFace1toCenter, 0, 0);
                maxPosition.Set(this.parFacetoFace - this.parFace1toCenter - this.flangeThick - this.parInsulationThickness, 0, 0);
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(this.flangeDiam, this.pipeDiam) == true)
                {
                    diameter = this.flangeDiam + (this.parInsulationThickness * 2);
                }
                else
                {
                    diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                }

                Projection3d insulatedPort2 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort2);

                // Port 3 data now replaces the port 2 values in the shared fields; the branch and
                // port 3 insulation below use it.
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(3, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, true);

                diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                // The branch insulation runs from the origin along parAngle to the inner side of
                // the port 3 flange. It is computed before the zero-thickness substitution, so a
                // flangeless port reaches the full face3 distance.
                minPosition.Set(0, 0, 0);
                maxPosition.Set(((this.parFace3toCenter - this.flangeThick) * Math.Cos(this.parAngle)), ((this.parFace3toCenter - this.flangeThick) * Math.Sin(this.parAngle)), 0);

                Projection3d insulatedBranch = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedBranch", insulatedBranch);

                // Substituted only after the branch cylinder, so the 0.0001 affects just the port
                // 3 end cylinder.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0) == true)
                {
                    this.flangeThick = .0001;
                }

                // The port 3 end cylinder spans from the port 3 face inward along the branch
                // direction by flange plus insulation.
                minPosition.Set(this.parFace3toCenter * Math.Cos(this.parAngle), this.parFace3toCenter * Math.Sin(this.parAngle), 0);
                maxPosition.Set((this.parFace3toCenter - this.flangeThick - this.parInsulationThickness) * Math.Cos(this.parAngle), (this.parFace3toCenter - this.flangeThick - this.parInsulationThickness) * Math.Sin(this.parAngle), 0);
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(this.flangeDiam, this.pipeDiam) == true)
                {
                    diameter = this.flangeDiam + (this.parInsulationThickness * 2);
                }
                else
                {
                    diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                }

                Projection3d insulatedPort3 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort3", insulatedPort3);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Runs the Part Data Basis Value 842 and 860 with the input Pipe Component
        /// </summary>
        /// <param name="pipeComponent">Pipe Component object with the Part Properties</param>
        /// <param name="connection">Connection object</param>
        private void RunPDB842_860(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // The part data basis decides whether port 2 mirrors port 1 before any nozzle is
                // placed.
                int partDataBasis = pipeComponent.PartDataBasis;

                // For 860, the run is symmetric: face2 takes the value of face1.
                if (partDataBasis == 860)
                {
                    this.parFace2toCenter = this.parFace1toCenter;
                }

                // Nozzles are built before any port data is read here; only the face distances and
                // parAngle decide their placement.
                Valnovex.SP3D.Equipment.Middle.PipeNozzle objNozzleLt = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position((0 - this.parFace1toCenter), 0, 0), new Vector(-1, 0, 0), (this.parFace1toCenter + this.parFace2toCenter), true, true);
                this.m_Physical.Outputs.Add("PNoz1", objNozzleLt);

                // Port 2 faces +X at parFace2toCenter, matching the symmetric value when the basis
                // is 860.
                objNozzleLt = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(this.parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", objNozzleLt);

                // The branch nozzle has the same placement as in the other methods: it lies along
                // (cos parAngle, sin parAngle) at face3, with length face3.
                objNozzleLt = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(this.parFace3toCenter * Math.Cos(this.parAngle), this.parFace3toCenter * Math.Sin(this.parAngle), 0), new Vector(Math.Cos(this.parAngle), Math.Sin(this.parAngle), 0), this.parFace3toCenter, true, true);
                this.m_Physical.Outputs.Add("PNoz3", objNozzleLt);

                Position minPosition = new Position();
                Position maxPosition = new Position();

                // Port 1 data fills the shared fields, which drive the body and port 1 insulation.
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, true);

                // The body insulation spans from the port 1 flange inner side to face2 minus the
                // port 1 flange thickness. Example: face1 0.15, face2 0.15 and flange 0.02 give
                // -0.13 to 0.13.
                minPosition.Set((0 - (this.parFace1toCenter - this.flangeThick)), 0, 0);
                maxPosition.Set(this.parFace2toCenter - this.flangeThick, 0, 0);
                double diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                Projection3d insulationBody = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", insulationBody);

                // The zero-thickness substitution comes after the body cylinder, so it only
                // affects the port end cylinders.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0) == true)
                {
                    this.flangeThick = .0001;
                }

                // The port 1 end cylinder runs from the port 1 face inward by flange plus
                // insulation.
                minPosition.Set(0 - this.parFace1toCenter, 0, 0);
                maxPosition.Set(0 - (this.parFace1toCenter - this.flangeThick - this.parInsulationThickness), 0, 0);
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(this.flangeDiam, this.pipeDiam) == true)
                {
                    diameter = this.flangeDiam + (this.parInsulationThickness * 2);
                }
                else
                {
                    diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                }

                Projection3d insulationPort1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort1", insulationPort1);

                // Reloading port 2 replaces the port 1 values held in the shared fields.
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, true);
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0) == true)
                {
                    this.flangeThick = .0001;
                }

                // The port 2 end cylinder starts at the port 2 face and runs toward the center.
                minPosition.Set(this.parFace2toCenter, 0, 0);
                maxPosition.Set(this.parFace2toCenter - this.flangeThick - this.parInsulationThickness, 0, 0);
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(this.flangeDiam, this.pipeDiam) == true)
                {
                    diameter = this.flangeDiam + (this.parInsulationThickness * 2);
                }
                else
                {
                    diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                }

                Projection3d insulatedPort2 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort2);

                // Port 3 data is loaded last, so the branch and port 3 cylinders use port 3 sizes.
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(3, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, true);

                // The branch cylinder ends at the port 3 flange inner side, measured along
                // parAngle from the origin.
                diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                minPosition.Set(0, 0, 0);
                maxPosition.Set(((this.parFace3toCenter - this.flangeThick) * Math.Cos(this.parAngle)), ((this.parFace3toCenter - this.flangeThick) * Math.Sin(this.parAngle)), 0);

                Projection3d insulatedBranch = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedBranch", insulatedBranch);

                // Only the port 3 end cylinder sees the 0.0001 substitute thickness.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0) == true)
                {
                    this.flangeThick = .0001;
                }

                // The port 3 end cylinder lies along the branch, from the face inward by flange
                // plus insulation.
                minPosition.Set(this.parFace3toCenter * Math.Cos(this.parAngle), this.parFace3toCenter * Math.Sin(this.parAngle), 0);
                maxPosition.Set((this.parFace3toCenter - this.flangeThick - this.parInsulationThickness) * Math.Cos(this.parAngle), (this.parFace3toCenter - this.flangeThick - this.parInsulationThickness) * Math.Sin(this.parAngle), 0);
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(this.flangeDiam, this.pipeDiam) == true)
                {
                    diameter = this.flangeDiam + (this.parInsulationThickness * 2);
                }
                else
                {
                    diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                }

                Projection3d insulatedPort3 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort3", insulatedPort3);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Runs the Part Data Basis Value 843 with the input Pipe Component
        /// </summary>
        /// <param name="pipeComponent">Pipe Component object with the Part Properties</param>
        /// <param name="connection">Connection object</param>
        private void RunPDB843(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Ports 2 and 3 each get their own locals here, including separate cptOffset values,
            // because the nozzle positions below use both offsets.
            double pipeDiam2 = 0;
            double flangeThick2 = 0;
            double flangeDiam2 = 0;
            double cptOffset2 = 0;
            double depth2 = 0;
            double pipeDiam3 = 0;
            double flangeThick3 = 0;
            double flangeDiam3 = 0;
            double cptOffset3 = 0;
            double depth3 = 0;

            try
            {
                // All three ports are read up front, because nozzle placement here depends on each
                // port's offset and depth.
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, true);

                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);

                // Port 1 sits at its seat distance plus its cptOffset on -X. Its length is the
                // seat-to-seat distance plus both port depths, for example 0.3 + 0.02 + 0.02 =
                // 0.34.
                Valnovex.SP3D.Equipment.Middle.PipeNozzle objNozzle = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position((0 - this.parSeat1toCenter - this.cptOffset), 0, 0), new Vector(-1, 0, 0), this.parSeat1toSeat2 + this.depth + depth2, false, true);
                this.m_Physical.Outputs.Add("PNoz1", objNozzle);

                // For example, a seat-to-seat of 0.3, a seat1 of 0.15 and cptOffset2 of 0.01 put port
                // 2 at X 0.16.
                objNozzle = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(this.parSeat1toSeat2 + cptOffset2 - this.parSeat1toCenter, 0, 0), new Vector(1, 0, 0), false, true);
                this.m_Physical.Outputs.Add("PNoz2", objNozzle);

                // Port 3 sits at its seat distance plus cptOffset3 along the branch direction,
                // with length seat3 plus depth3.
                objNozzle = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position((this.parSeat3toCenter + cptOffset3) * Math.Cos(this.parAngle), (this.parSeat3toCenter + cptOffset3) * Math.Sin(this.parAngle), 0), new Vector(Math.Cos(this.parAngle), Math.Sin(this.parAngle), 0), this.parSeat3toCenter + depth3, false, true);
                this.m_Physical.Outputs.Add("PNoz3", objNozzle);

                Position minPosition = new Position();
                Position maxPosition = new Position();
                // The body insulation spans seat to seat on X. With seat1 0.15 and seat-to-seat
                // 0.3, it runs from -0.15 to 0.15.
                minPosition.Set(0 - this.parSeat1toCenter, 0, 0);
                maxPosition.Set(this.parSeat1toSeat2 - this.parSeat1toCenter, 0, 0);
                double diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                Projection3d insulationBody = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", insulationBody);

                // The port 1 zero thickness is replaced after the body cylinder, so only the port
                // 1 end cylinder uses 0.0001.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0) == true)
                {
                    this.flangeThick = .0001;
                }

                // Face distances are derived here from seats and depths and stored in the instance
                // fields. Example: seat1 0.15 and depth 0.02 give face1 0.17; seat-to-seat 0.3
                // with depth2 0.02 gives face2 0.17.
                this.parFace1toCenter = this.parSeat1toCenter + this.depth;
                this.parFace2toCenter = this.parSeat1toSeat2 - this.parSeat1toCenter + depth2;
                this.parFace3toCenter = this.parSeat3toCenter + depth3;
                // The port 1 end cylinder runs from the derived port 1 face inward by flange plus
                // insulation.
                minPosition.Set(0 - this.parFace1toCenter, 0, 0);
                maxPosition.Set(0 -  (this.parFace1toCenter - this.flangeThick - this.parInsulationThickness), 0, 0);
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(this.flangeDiam, this.pipeDiam) == true)
                {
                    diameter = this.flangeDiam + (this.parInsulationThickness * 2);
                }
                else
                {
                    diameter = this.pipeDiam + (this.parInsulationThickness * 2);
                }

                Projection3d insulationPort1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);

                this.m_Insulation.Outputs.Add("InsulatedPort1", insulationPort1);

                // Port 2 uses its own local thickness, so the substitute does not touch the port 1
                // fields.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0) == true)
                {
                    flangeThick2 = .0001;
                }

                // The port 2 end cylinder starts at the derived port 2 face and runs toward the
                // center by flange2 plus insulation.
                minPosition.Set(this.parFace2toCenter, 0, 0);
                maxPosition.Set(this.parFace2toCenter - flangeThick2 - this.parInsulationThickness, 0, 0);
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, pipeDiam2) == true)
                {
                    diameter = flangeDiam2 + (this.parInsulationThickness * 2);
                }
                else
                {
                    diameter = pipeDiam2 + (this.parInsulationThickness * 2);
                }

                Projection3d insulatedPort2 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort2);

                // The branch cylinder is sized from the port 3 pipe diameter.
                diameter = pipeDiam3 + (this.parInsulationThickness * 2);
                // The branch runs from the origin to face3 minus the port 3 flange thickness,
                // before any zero-thickness substitution.
                minPosition.Set(0, 0, 0);
                maxPosition.Set(((this.parFace3toCenter - flangeThick3) * Math.Cos(this.parAngle)), ((this.parFace3toCenter - flangeThick3) * Math.Sin(this.parAngle)), 0);

                Projection3d insulatedBranch = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedBranch", insulatedBranch);


                // Only the port 3 end cylinder below sees the 0.0001 substitute.
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0) == true)
                {
                    flangeThick3 = .0001;
                }

                // The port 3 end cylinder spans along parAngle from the derived face3 inward by
                // flange3 plus insulation, sized by the larger of the port 3 flange and pipe
                // diameters.
                minPosition.Set(this.parFace3toCenter * Math.Cos(this.parAngle), this.parFace3toCenter * Math.Sin(this.parAngle), 0);
                maxPosition.Set((this.parFace3toCenter - flangeThick3 - this.parInsulationThickness) * Math.Cos(this.parAngle), (this.parFace3toCenter - flangeThick3 - this.parInsulationThickness) * Math.Sin(this.parAngle), 0);
                if (Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(flangeDiam3, pipeDiam3) == true)
                {
                    diameter = flangeDiam3 + (this.parInsulationThickness * 2);
                }
                else
                {
                    diameter = pipeDiam3 + (this.parInsulationThickness * 2);
                }

                Projection3d insulatedPort3 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(minPosition, maxPosition, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort3", insulatedPort3);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
