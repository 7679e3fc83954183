/*
 * Builds the 3D symbol of a pipe cross with two run ports and two branch ports, filling a physical
 * aspect with nozzles and body shapes and an insulation aspect with matching solids.
 * ConstructOutputs copies every InputDouble into a private par field, reads the catalog part,
 * stores its PartDataBasis and dispatches to one RunPDB method per group of basis values; any
 * other value goes to RaisePDBNotImplementedError. Each RunPDB method reads port sizes from the
 * catalog through UtilityFunctions.GetPipingPortData, derives its dimensions from the par fields,
 * and adds shapes to m_SimplePhysical and m_Insulation under string output names. The methods for
 * groups 589–605, 2099–2102 and 2103–2104 switch on partDataBasis again internally, so that field
 * must be set before they run. Run ports lie on the X axis and branch ports on the Y axis around
 * the origin, except that the 589–605 group turns the run by the Angle input.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;

    /// <summary>
    /// Carries a cache option and the VariableOutputs attribute. The two aspects below declare a
    /// fixed list of output names, yet several RunPDB methods also add names that are not in those
    /// lists, such as Header, Elbow2, Port1Body, Nozzle4, SideOpening1, InsPort4 and InsCrossBody,
    /// and each method chooses which shape it stores under each declared name.
    /// </summary>
    [SymbolVersion("1.0.0.1"), CacheOption(CacheOptionType.SharedWithCoordinateKey), VariableOutputs]
    public class CrossGeneric : CustomSymbolDefinition
    {
        
        /// <summary>
        /// Working copies of the InputDouble values, written at the start of every ConstructOutputs
        /// call before dispatch. The RunPDB methods read only these fields and never the m_ inputs,
        /// so a new input needs both an InputDouble member and a copy line in ConstructOutputs
        /// before any RunPDB method can use it.
        /// </summary>
        private double parFace1toCenter;
        private double parFace2toCenter;
        private double parFace3toCenter;
        private double parFace4toCenter;
        private double parInsulationThickness;
        private double parFacetoFace;
        private double parAngle;
        private double parFace5toCenter;
        private double parSeattoSeat;
        private double parSeat1toOpening;
        private double parSeat1toCenter;
        private double parSeat2toCenter;
        private double parSeat3toCenter;
        private double parPorttoPortOffset;
        private double parBranchRadius;
        private double parTangentLength1;
        private double parTangentLength3;
        private double parFacetoCenter;
        private double parBranchFacetoCenter;
        private double parBodyOutsideDia;
        private double parRadius;
        #region Input Parameters
        /// <summary>
        /// The first attribute argument numbers the inputs 2 through 22 in declaration order;
        /// number 1 belongs to the catalog part input partFclt. Apart from InsulationThickness and
        /// Angle, every input defaults to 0, and most branches pass the dimensions they depend on
        /// to a zero-value check before building geometry.
        /// </summary>
        [InputDouble(2, "Face1toCenter", "Main run Face to Center", (double)0, true)]
        public InputDouble m_Face1toCenter;
        [InputDouble(3, "Face2toCenter", "Main Taper run Face to Center", (double)0, true)]
        public InputDouble m_Face2toCenter;
        [InputDouble(4, "Face3toCenter", "Center to Branch Face", (double)0, true)]
        public InputDouble m_Face3toCenter;
        [InputDouble(5, "Face4toCenter", "Center to Branch Face", (double)0, true)]
        public InputDouble m_Face4toCenter;
        /// <summary>
        /// Defaults to 0.1, unlike the other length inputs, and is the only input declared without
        /// the trailing true argument. Most branches add twice this value to a port or body
        /// diameter to size insulation, and several also add it once along an axis so flange
        /// insulation reaches past the flange's back face.
        /// </summary>
        [InputDouble(6, "InsulationThickness", "Insulation Thickness", 0.10000000000000001)]
        public InputDouble m_InsulationThickness;
        [InputDouble(7, "FacetoFace", "Face to Center in Branch Line", (double)0, true)]
        public InputDouble m_FacetoFace;
        /// <summary>
        /// Defaults to π/2 and is read only by the 589–605 group, which turns ports 1 and 2 and the
        /// run insulation by it: port 1 goes to (−L·sin A, L·cos A, 0). At the default, sin A is 1
        /// and cos A is 0, so port 1 lands at (−L, 0, 0) on the X axis. The bends, branch ports and
        /// side openings of that group do not read this input and use a fixed right angle.
        /// </summary>
        [InputDouble(8, "Angle", "Angle Between Branch and Run", Math.PI / 2, true)]
        public InputDouble m_Angle;
        [InputDouble(9, "Face5toCenter", "Face 5 to Center", (double)0, true)]
        public InputDouble m_Face5toCenter;
        [InputDouble(10, "SeattoSeat", "Seat 1 to Seat 2", (double)0, true)]
        public InputDouble m_SeattoSeat;
        [InputDouble(11, "Seat1toOpening", "Seat 1 to Opening", (double)0, true)]
        public InputDouble m_Seat1toOpening;
        [InputDouble(12, "Seat1toCenter", "Seat 1 to Center", (double)0, true)]
        public InputDouble m_Seat1toCenter;
        [InputDouble(13, "Seat2toCenter", "Seat 2 to Center", (double)0, true)]
        public InputDouble m_Seat2toCenter;
        [InputDouble(14, "Seat3toCenter", "Seat 3 to Center", (double)0, true)]
        public InputDouble m_Seat3toCenter;
        [InputDouble(15, "PorttoPortOffset", "Port to Port Offset", (double)0, true)]
        public InputDouble m_PorttoPortOffset;
        [InputDouble(16, "BranchRadius", "Branch Radius", (double)0, true)]
        public InputDouble m_BranchRadius;
        [InputDouble(17, "TangentLength1", "Tangent Length 1", (double)0, true)]
        public InputDouble m_TangentLength1;
        [InputDouble(18, "TangentLength3", "Tangent Length 3", (double)0, true)]
        public InputDouble m_TangentLength3;
        [InputDouble(19, "FacetoCenter", "Face to Center", (double)0, true)]
        public InputDouble m_FacetoCenter;
        [InputDouble(20, "BranchFacetoCenter", "Branch Face to Center", (double)0, true)]
        public InputDouble m_BranchFacetoCenter;
        [InputDouble(21, "BodyOutsideDia", "Body outside Dia", (double)0, true)]
        public InputDouble m_BodyOutsideDia;
        [InputDouble(22, "Radius", "Radius", (double)0, true)]
        public InputDouble m_Radius;
        #endregion


        #region Private Members

        /// <summary>
        /// Holds the catalog part's PartDataBasis for the current call. ConstructOutputs sets it
        /// before dispatch, and RunPDB589..., RunPDB2099_2100_2101_2102 and RunPDB2103_2104 switch
        /// on it again to choose their inner case; with a value outside those cases their dimension
        /// variables would stay at 0.
        /// </summary>
        private int partDataBasis = 0;
        
        #endregion
        /// <summary>
        /// Catalog part input number 1, of process connection type. ConstructOutputs casts its
        /// Value to PipeComponent, and every RunPDB method reads port dimensions from that
        /// component by port index 1 to 4, or 5 and 6 for the side openings of bases 594 to 596.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt = new InputCatalogPart(ConnectionType.Process);
        #region Output Parameters
        /// <summary>
        /// Physical aspect. The output names are slots whose contents depend on the branch:
        /// TaperCone, for example, holds a ruled reducer in bases 1 and 3581, a swept bend in
        /// 589–605 and 2099–2102, a straight run cylinder in 2103–2104 and a port-3 nozzle in 2208
        /// and 2209.
        /// </summary>
        [Aspect("Physical", "Physical", AspectID.SimplePhysical),
        SymbolOutput("MainNozwithLen", "Main run Nozzle with Length"),
        SymbolOutput("Nozzle", "Nozzle in Main Line"),
        SymbolOutput("TaperCone", "Main run Reducer"),
        SymbolOutput("BranchNozLen", "Branch run Nozzle with Length"),
        SymbolOutput("BranchNozLen1", "Branch run Nozzle with Length")]
        public AspectDefinition m_SimplePhysical;
        /// <summary>
        /// Insulation aspect, filled alongside the physical one. Each branch decides which
        /// insulation solid goes under each name, so the same name can hold a flange cylinder in
        /// one branch, a body cylinder in another and a swept bend in a third.
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation),
        SymbolOutput("Port1Insulation", "Insulation for Port 1"),
        SymbolOutput("MainBodyInsul", "Insulation for the Main Body"),
        SymbolOutput("Port2Insulation", "Insulation for Port 2"),
        SymbolOutput("TaperConeInsul", "Insulation for Taper Cone"),
        SymbolOutput("Port3Insulation", "Insulation for Port 3"),
        SymbolOutput("BranchInsulation", "Insulation for Branch"),
        SymbolOutput("Port4Insulation", "Insulation for Port 4"),
        SymbolOutput("BranchInsulation1", "Insulation for Branch 1")]
        public AspectDefinition m_Insulation;
        #endregion
        /// <summary>
        /// Runs CommonSymbolFunctionLoader.Load on every construction, before any input values are
        /// read or outputs built.
        /// </summary>
        public CrossGeneric()
        {

            CommonSymbolFunctionLoader.Load();
        }
       /// <summary>
       /// Builds all outputs for one evaluation in three steps: copy the inputs into the par
       /// fields, read the catalog part and the occurrence connection, then pick a RunPDB method by
       /// PartDataBasis. The copy must come first because every RunPDB method reads only the
       /// fields. Exceptions from any step are caught and thrown again to the caller.
       /// </summary>
       protected override void ConstructOutputs()
        {
            try
            {
                // Get Values of Symbol Input parameters
                this.parFace1toCenter = this.m_Face1toCenter.Value;
                this.parFace2toCenter = this.m_Face2toCenter.Value;
                this.parFace3toCenter = this.m_Face3toCenter.Value;
                this.parFace4toCenter = this.m_Face4toCenter.Value;
                this.parInsulationThickness = this.m_InsulationThickness.Value;
                this.parFacetoFace = this.m_FacetoFace.Value;
                this.parAngle = this.m_Angle.Value;
                this.parFace5toCenter = this.m_Face5toCenter.Value;
                this.parSeattoSeat = this.m_SeattoSeat.Value;
                this.parSeat1toOpening = this.m_Seat1toOpening.Value;
                this.parSeat1toCenter = this.m_Seat1toCenter.Value;
                this.parSeat2toCenter = this.m_Seat2toCenter.Value;
                this.parSeat3toCenter = this.m_Seat3toCenter.Value;
                this.parPorttoPortOffset = this.m_PorttoPortOffset.Value;
                this.parBranchRadius = this.m_BranchRadius.Value;
                this.parTangentLength1 = this.m_TangentLength1.Value;
                this.parTangentLength3 = this.m_TangentLength3.Value;
                this.parFacetoCenter = this.m_FacetoCenter.Value;
                this.parBranchFacetoCenter = this.m_BranchFacetoCenter.Value;
                this.parBodyOutsideDia = this.m_BodyOutsideDia.Value;
                this.parRadius = this.m_Radius.Value;
                //Get Data from the Catalog
                PipeComponent pipeComponent = (PipeComponent) this.partFclt.Value;
                // The occurrence connection is passed unchanged to every PortHelper nozzle call
                // inside the RunPDB methods.
                SP3DConnection connection = this.OccurrenceConnection;

                // Kept in a field rather than a local because three of the RunPDB methods switch
                // on it again internally to pick their dimension rules.
                this.partDataBasis = pipeComponent.PartDataBasis;
                // Each group of basis values maps to one method; values within a group share the
                // port layout and differ mainly in how their dimensions are derived inside that
                // method. Bases 1 and 3581 go to separate methods that build the same
                // ruled-reducer run with different insulation handling.
                switch (this.partDataBasis)
                {
                    case 1:
                        RunPDB1(pipeComponent  ,connection);
                        break;
                    case 589:
                    case 590:
                    case 591:
                    case 592:
                    case 593:
                    case 594:
                    case 595:
                    case 596:
                    case 597:
                    case 598:
                    case 599:
                    case 600:
                    case 601:
                    case 602:
                    case 603:
                    case 604:
                    case 605:
                        RunPDB589_590_591_592_593_594_595_596_597_598_599_600_601_602_603_604_605(pipeComponent ,connection);
                        break;
                    case 2099:
                    case 2100:
                    case 2101:
                    case 2102:
                        RunPDB2099_2100_2101_2102(pipeComponent  ,connection);
                        break;
                    case 2103:
                    case 2104:
                        RunPDB2103_2104(pipeComponent  ,connection);
                        break;
                    case 2208:
                        RunPDB2208(pipeComponent  ,connection);
                        break;
                    case 2209:
                        RunPDB2209(pipeComponent  ,connection);
                        break;
                    case 3581:
                        RunPDB3581(pipeComponent  ,connection);
                        break;

                    // Any basis value not listed goes to RaisePDBNotImplementedError, and no
                    // RunPDB method runs, so no outputs are added by this class.
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, this.partDataBasis);
                        break;

                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Base-1 layout: port 1 at −Face1toCenter on X, port 2 at +Face2toCenter, port 3 at
        /// +Face3toCenter on Y and port 4 at −Face4toCenter, each facing outward. Ports 1, 3 and 4
        /// are nozzles whose length reaches back to the origin, and the run between the origin and
        /// port 2's flange is a ruled surface that changes from port 1's diameter to port 2's, so
        /// the run can reduce.
        /// </summary>
        private void RunPDB1(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Hands the four face distances to the helper's zero-value check; the geometry
                // below relies on each being non-zero, since a zero one would put its port at the
                // origin and give its leg no length.
                UtilityFunctions.CheckParameterForZeroValues(this, "Face2toCenter", "Face3toCenter", "Face1toCenter", "Face4toCenter");
                // Every port variable starts at 0 and is filled through the ref arguments of
                // GetPipingPortData below; this branch uses the diameter, flange thickness and
                // flange diameter of each port.
                double Port1Diameter = 0;
			    double Port1FlangeThickness = 0;
			    double Port2Diameter = 0;
			    double Port2FlangeThickness = 0;
			    double Port3Diameter = 0;
			    double Port3FlangeThickness = 0;
			    double Port4Diameter = 0;
			    double Port4FlangeThickness = 0;
			    double Port1FlangeDiameter = 0;
			    double Port1CptOffset = 0;
			    double Port2FlangeDiameter = 0;
			    double Port2CptOffset = 0;
			    double Port3FlangeDiameter = 0;
			    double Port3CptOffset = 0;
			    double Port4FlangeDiameter = 0;
			    double Port4CptOffset = 0;
                double Port1Depth = 0;
                double Port2Depth = 0;
                double Port3Depth = 0;
                double Port4Depth = 0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref Port2Diameter, ref Port2FlangeThickness, ref Port2FlangeDiameter, ref Port2CptOffset, ref Port2Depth, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref Port3Diameter, ref Port3FlangeThickness, ref Port3FlangeDiameter, ref Port3CptOffset, ref Port3Depth, true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref Port4Diameter, ref Port4FlangeThickness, ref Port4FlangeDiameter, ref Port4CptOffset, ref Port4Depth, true);
                // Port 1 nozzle with length Face1toCenter, so its pipe reaches from the face at
                // −Face1toCenter to the origin. Port 2 on the next line is a plain nozzle; the
                // ruled surface built below supplies the run between the origin and port 2.
                this.m_SimplePhysical.Outputs.Add("MainNozwithLen", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-this.parFace1toCenter, 0d, 0d), new Vector(-1d, 0d, 0d), this.parFace1toCenter, true, true));
			    this.m_SimplePhysical.Outputs.Add("Nozzle", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,new Position(this.parFace2toCenter, 0d, 0d), new Vector(1d, 0d, 0d), true, true));
			    // Reducer outline: a circle of port 1's radius at the origin and one of port 2's
			    // radius at port 2's flange back face, both in planes normal to X, joined by a
			    // ruled surface. Example: Port1Diameter 0.1, Port2Diameter 0.05, Face2toCenter 0.2
			    // and Port2FlangeThickness 0.02 give a cone from radius 0.05 at x = 0 to radius
			    // 0.025 at x = 0.18.
			    Circle3d geomCirc1 =
                    Graphics3D.CreateCircle(
                                    new Position(0d, 0d, 0d),
                                    new Vector(1d, 0d, 0d),
                                    Port1Diameter * 0.5);
                Circle3d circle1 =
                    Graphics3D.CreateCircle(
                                    new Position(this.parFace2toCenter - Port2FlangeThickness, 0d, 0d),
                                    new Vector(1d, 0d, 0d),
                                    Port2Diameter * 0.5);
                Ruled3d ruled1 =
                    Graphics3D.CreateRuledSurface(
                                    geomCirc1,
                                    circle1,
                                    true);
                this.m_SimplePhysical.Outputs.Add("TaperCone", ruled1);
                // Branch nozzles run from their ±Y faces back to the origin with lengths
                // Face3toCenter and Face4toCenter, so the two branch legs can differ in length.
                this.m_SimplePhysical.Outputs.Add("BranchNozLen", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(0d, this.parFace3toCenter, 0d), new Vector(0d, 1d, 0d), this.parFace3toCenter, true, true));
			    this.m_SimplePhysical.Outputs.Add("BranchNozLen1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 4, new Position(0d, -this.parFace4toCenter, 0d), new Vector(0d, -1d, 0d), this.parFace4toCenter, true, true));
			    // A zero flange thickness is raised to 0.0001 before the insulation geometry reads
			    // it, so that with InsulationThickness also zero the port-1 flange insulation
			    // cylinder still spans a non-zero length. The raised value also moves the start of
			    // MainBodyInsul by 0.0001.
			    if (UtilityFunctions.CompareDoubleEqualTo(Port1FlangeThickness, 0d))
				    Port1FlangeThickness = 0.0001;
			    // Flange insulation uses the larger of the port diameter and the port flange
			    // diameter, each plus twice the insulation thickness. Example: port 0.1, flange
			    // diameter 0.12, insulation thickness 0.05 gives 0.22.
			    Projection3d port1FlangeIns =
                    Graphics3D.CreateCylinder(
                                    new Position(-this.parFace1toCenter, 0d, 0d),
                                    new Position(-(this.parFace1toCenter - Port1FlangeThickness - this.parInsulationThickness), 0d, 0d),
                                    (Port1Diameter + this.parInsulationThickness * 2d) > (Port1FlangeDiameter + this.parInsulationThickness * 2d) ? (Port1Diameter + this.parInsulationThickness * 2d) : (Port1FlangeDiameter + this.parInsulationThickness * 2d),
                                    true);
                this.m_Insulation.Outputs.Add("Port1Insulation", port1FlangeIns);
                // Run insulation on the port-1 side spans from the flange back face to the origin
                // at the bare pipe diameter plus twice the insulation. It overlaps the flange
                // insulation by InsulationThickness, since that cylinder reaches that far past the
                // flange's back face.
                Projection3d leg1Ins =
                    Graphics3D.CreateCylinder(
                                    new Position(-(this.parFace1toCenter - Port1FlangeThickness), 0d, 0d),
                                    new Position(0d, 0d, 0d),
                                    Port1Diameter + (this.parInsulationThickness * 2d),
                                    true);
                this.m_Insulation.Outputs.Add("MainBodyInsul", leg1Ins);
			    // Same 0.0001 floor for port 2, applied before both the port-2 flange insulation
			    // and the reducer insulation read Port2FlangeThickness.
			    if (UtilityFunctions.CompareDoubleEqualTo(Port2FlangeThickness, 0d))
				    Port2FlangeThickness = 0.0001;
                // Port-2 flange insulation runs inward from +Face2toCenter by the flange thickness
                // plus the insulation thickness, sized by the larger of pipe and flange diameter
                // plus twice the insulation.
                Projection3d port2FlangeIns =
                    Graphics3D.CreateCylinder(
                                    new Position(this.parFace2toCenter, 0d, 0d),
                                    new Position(this.parFace2toCenter - Port2FlangeThickness - this.parInsulationThickness, 0d, 0d),
                                    (Port2Diameter + (this.parInsulationThickness * 2d)) > (Port2FlangeDiameter + (this.parInsulationThickness * 2d)) ? (Port2Diameter + (this.parInsulationThickness * 2d)) : (Port2FlangeDiameter + (this.parInsulationThickness * 2d)),
                                    true);
                this.m_Insulation.Outputs.Add("Port2Insulation", port2FlangeIns);
                // From here Port1Diameter and Port2Diameter hold insulated diameters, changed in
                // place; the reducer insulation below relies on that, and any later code in this
                // method that needs bare diameters must read them before this point. Example: 0.1
                // with InsulationThickness 0.05 becomes 0.2.
                Port1Diameter += (2d * this.parInsulationThickness);
                Port2Diameter += (2d * this.parInsulationThickness);
                // The insulated reducer uses the same two stations as the physical one, the origin
                // and port 2's flange back face, with both radii grown by the insulation
                // thickness.
                Circle3d geomCirc2 =
                    Graphics3D.CreateCircle(
                                        new Position(0d, 0d, 0d),
                                        new Vector(1d, 0d, 0d),
                                        Port1Diameter * 0.5);
                Circle3d circle2 =
                    Graphics3D.CreateCircle(
                                        new Position(this.parFace2toCenter - Port2FlangeThickness, 0d, 0d),
                                        new Vector(1d, 0d, 0d),
                                        Port2Diameter * 0.5);
                Ruled3d ruled2 =
                    Graphics3D.CreateRuledSurface(
                                        geomCirc2,
                                        circle2,
                                        true);
                this.m_Insulation.Outputs.Add("TaperConeInsul", ruled2);
			    // Port 3 uses the same 0.0001 floor and flange-then-leg pattern along +Y: a flange
			    // cylinder from the face inward, then a leg from the flange back face to the
			    // origin.
			    if (UtilityFunctions.CompareDoubleEqualTo(Port3FlangeThickness, 0d))
				    Port3FlangeThickness = 0.0001;
                Projection3d port3FlangeIns =
                    Graphics3D.CreateCylinder(
                                    new Position(0d, this.parFace3toCenter, 0d),
                                    new Position(0d, this.parFace3toCenter - Port3FlangeThickness - this.parInsulationThickness, 0d),
                                    (Port3Diameter + (this.parInsulationThickness * 2d)) > (Port3FlangeDiameter + (this.parInsulationThickness * 2d)) ? (Port3Diameter + (this.parInsulationThickness * 2d)) : (Port3FlangeDiameter + (this.parInsulationThickness * 2d)),
                                    true);
                this.m_Insulation.Outputs.Add("Port3Insulation", port3FlangeIns);
                Projection3d leg3Ins =
                    Graphics3D.CreateCylinder(
                                    new Position(0d, (this.parFace3toCenter - Port3FlangeThickness), 0d),
                                    new Position(0d, 0d, 0d),
                                    Port3Diameter + (this.parInsulationThickness * 2d),
                                    true);
                this.m_Insulation.Outputs.Add("BranchInsulation", leg3Ins);
                // Port 4 mirrors port 3 on −Y, so positions are negated and the flange
                // insulation's inner end is found by adding the flange and insulation thickness to
                // −Face4toCenter. Example: Face4toCenter 0.2, thickness 0.02 and insulation 0.05
                // give an inner end at y = −0.13.
                if (UtilityFunctions.CompareDoubleEqualTo(Port4FlangeThickness, 0d))
                    Port4FlangeThickness = 0.0001;

                Projection3d port4FlangeIns =
                    Graphics3D.CreateCylinder(
                                    new Position(0d, -this.parFace4toCenter, 0d),
                                    new Position(0d, (-this.parFace4toCenter) + Port4FlangeThickness + this.parInsulationThickness, 0d),
                                    (Port4Diameter + (this.parInsulationThickness * 2d)) > (((this.parInsulationThickness * 2d) + Port4FlangeDiameter)) ? (Port4Diameter + (this.parInsulationThickness * 2d)) : (((this.parInsulationThickness * 2d) + Port4FlangeDiameter)),
                                    true);
                this.m_Insulation.Outputs.Add("Port4Insulation", port4FlangeIns);
                // Leg from port 4's flange back face at −(Face4toCenter − thickness) to the
                // origin, at the bare pipe diameter plus twice the insulation.
                Projection3d leg4Ins =
                    Graphics3D.CreateCylinder(
                                    new Position(0d, -(this.parFace4toCenter - Port4FlangeThickness), 0d),
                                    new Position(0d, 0d, 0d),
                                    Port4Diameter + (this.parInsulationThickness * 2d),
                                    true); 
                this.m_Insulation.Outputs.Add("BranchInsulation1", leg4Ins);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Builds the group whose run and branches are joined by swept bends. A switch sets, per
        /// basis, L, the distance from the origin to port 1; W, the run length from port 1 to port
        /// 2; H, the distance from the origin to each branch face; B, the bend radius; and C = L −
        /// B·tan(Angle/2) and D = H − B·tan(Angle/2), the straight lengths left beside the bend.
        /// Shared code then places nozzles, bends, side openings for 594 to 596, and insulation
        /// from these values.
        /// </summary>
        private void RunPDB589_590_591_592_593_594_595_596_597_598_599_600_601_602_603_604_605(PipeComponent pipeComponent, SP3DConnection connection)
        {

            try
            {
                double Port1Diameter = 0;
                double Port1FlangeThickness = 0;
                double Port1FlangeDiameter = 0;
                double Port1CptOffset = 0;
                double Port1Depth = 0;
                double Port2Diameter = 0;
                double Port2FlangeThickness = 0;
                double Port2FlangeDiameter = 0;
                double Port2CptOffset = 0;
                double Port2Depth = 0;
                double Port3Diameter = 0;
                double Port3FlangeThickness = 0;
                double Port3FlangeDiameter = 0;
                double Port3CptOffset = 0;
                double Port3Depth = 0;
                double Port4Diameter = 0;
                double Port4FlangeThickness = 0;
                double Port4FlangeDiameter = 0;
                double Port4CptOffset = 0;
                double Port4Depth = 0;
                // Side-opening port data, read inside the loops for ports 5 and 6 and overwritten
                // on each pass.
                double SideOpeningDiameter = 0;
                double SideOpeningFlangeThickness = 0;
                double SideOpeningFlangeDiameter = 0;
                double SideOpeningCptOffset = 0;
                double SideOpeningDepth = 0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
			    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref Port2Diameter, ref Port2FlangeThickness, ref Port2FlangeDiameter, ref Port2CptOffset, ref Port2Depth, true);
			    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref Port3Diameter, ref Port3FlangeThickness, ref Port3FlangeDiameter, ref Port3CptOffset, ref Port3Depth, true);
			    UtilityFunctions.GetPipingPortData(4, pipeComponent, ref Port4Diameter, ref Port4FlangeThickness, ref Port4FlangeDiameter, ref Port4CptOffset, ref Port4Depth, true);

			    // Every case sets Angle to π/2, so tan(Angle/2) is 1 and each C and D below
			    // reduces to L − B and H − B.
			    double H = 0;
			    double L = 0;
			    double W = 0;
			    double Angle = 0;
			    double B = 0;
			    double C = 0;
			    double D = 0;
			    // Only values 589 to 605 reach this method from ConstructOutputs, and each has its
			    // own case.
			    switch (this.partDataBasis)
				{
					case 589:
                        // 589: symmetric run, W = 2·Face1toCenter, with L and H from the face
                        // inputs. Example: Face1toCenter 0.3 and Face3toCenter 0.2 give W 0.6, B =
                        // 0.8·0.2 = 0.16, C = 0.14 and D = 0.04.
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face3toCenter");
						L = this.parFace1toCenter;
						H = this.parFace3toCenter;
						W = 2 * this.parFace1toCenter;
						Angle = System.Math.PI / 2;
						// The default bend radius is 80% of the shorter of L and H, which leaves C
						// and D at 20% or more of L and H when both are positive.
						B = System.Math.Min(L, H) * 0.8;
						C = L - B * System.Math.Tan(Angle / 2);
						D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 590:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Seat1toCenter", "Seat3toCenter");
						// Seat dimensions have Port1Depth and Port3Depth added to reach L and H, as
						// the catalogue port data provides them.
						L = this.parSeat1toCenter + Port1Depth;
                        H = this.parSeat3toCenter + Port3Depth;
                        // When Seat2toCenter compares equal to 1e-06 the run is made symmetric, W
                        // = 2L; otherwise the port-2 side adds Seat2toCenter and Port2Depth to L.
                        // Example: L 0.25, Seat2toCenter 0.2 and Port2Depth 0.03 give W 0.48.
                        if (UtilityFunctions.CompareDoubleEqualTo(this.parSeat2toCenter, 1e-06))
                            W = 2 * L;
                        else
                            W = L + this.parSeat2toCenter + Port2Depth;
                        B = System.Math.Min(L, H) * 0.8;
                        Angle = System.Math.PI / 2;
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 591:
                        // 591: like 589, but the run length comes from FacetoFace, so port 2 sits
                        // W − L from the origin and need not mirror port 1.
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face3toCenter", "FacetoFace");
						L = this.parFace1toCenter;
                        H = this.parFace3toCenter;
                        W = this.parFacetoFace;
                        Angle = System.Math.PI / 2;
                        B = System.Math.Min(L, H) * 0.8;
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 592:
                        // 592: seat dimensions gain the port depths, and the run length adds both
                        // run-port depths to SeattoSeat. Example: SeattoSeat 0.5, Port1Depth 0.02
                        // and Port2Depth 0.03 give W 0.55.
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat", "Seat1toCenter", "Seat3toCenter");
                        L = this.parSeat1toCenter + Port1Depth;
                        H = this.parSeat3toCenter + Port3Depth;
                        W = this.parSeattoSeat + Port1Depth + Port2Depth;
                        B = 0;
                        B = System.Math.Min(L, H) * 0.8;
                        Angle = System.Math.PI / 2;
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 593:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat", "Seat1toCenter");
                        L = this.parSeat1toCenter + Port1Depth;
                        // 593: H comes straight from Face3toCenter, while L and W use seat inputs
                        // plus port depths.
                        H = this.parFace3toCenter;
                        W = this.parSeattoSeat + Port1Depth + Port2Depth;
                        B = System.Math.Min(L, H) * 0.8;
                        Angle = System.Math.PI / 2;
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 594:
                        // 594: same dimension rules as 599; it differs in having a single side
                        // opening, built after the switch.
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat", "Seat1toCenter");
                        L = this.parSeat1toCenter + Port1Depth;
                        H = this.parSeat3toCenter + Port3Depth;
                        W = this.parSeattoSeat + Port1Depth + Port2Depth;
                        Angle = System.Math.PI / 2;
                        B = System.Math.Min(L, H) * 0.8;
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 595:
                        // 595 and 596 take both L and H from Face1toCenter, so the branch faces
                        // sit as far from the origin as port 1, and W comes from FacetoFace. They
                        // differ only in how their side openings are placed.
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "FacetoFace");
                        L = this.parFace1toCenter;
                        H = this.parFace1toCenter;
                        W = this.parFacetoFace;
                        Angle = System.Math.PI / 2;
                        B = System.Math.Min(L, H) * 0.8;
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 596:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "FacetoFace");
                        L = this.parFace1toCenter;
                        H = this.parFace1toCenter;
                        W = this.parFacetoFace;
                        Angle = System.Math.PI / 2;
                        B = System.Math.Min(L, H) * 0.8;
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 597:
                        // 597: the same L, H and W rules as 595, with only Face1toCenter passed to
                        // the zero check.
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter");
                        L = this.parFace1toCenter;
                        H = this.parFace1toCenter;
                        W = this.parFacetoFace;
                        Angle = System.Math.PI / 2;
                        B = System.Math.Min(L, H) * 0.8;
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 598:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter");
                        L = this.parFace1toCenter;
                        H = this.parFace1toCenter;
                        // 598: W = Face1toCenter + Face2toCenter, so port 2 lies Face2toCenter
                        // from the origin. Example: 0.3 and 0.25 give W 0.55 and port 2 at x =
                        // 0.25 when Angle is π/2.
                        W = this.parFace1toCenter + this.parFace2toCenter;
                        Angle = System.Math.PI / 2;
                        B = System.Math.Min(L, H) * 0.8;
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 599:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat", "Seat1toCenter");
                        L = this.parSeat1toCenter + Port1Depth;
                        H = this.parSeat3toCenter + Port3Depth;
                        W = this.parSeattoSeat + Port1Depth + Port2Depth;
                        Angle = System.Math.PI / 2;
                        B = System.Math.Min(L, H) * 0.8;
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 600:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat", "Seat1toCenter");
                        L = this.parSeat1toCenter + Port1Depth;
                        H = this.parSeat3toCenter + Port3Depth;
                        W = this.parSeattoSeat + Port1Depth + Port2Depth;
                        Angle = System.Math.PI / 2;
                        // 600 chooses B in three ways. When Seat3toCenter compares equal to 1e-06
                        // and TangentLength3 and BranchRadius both exceed 1e-06, H is rebuilt as
                        // TangentLength3 + BranchRadius and B = BranchRadius, so D ends up equal
                        // to TangentLength3. Example: TangentLength3 0.1 and BranchRadius 0.15
                        // give H 0.25, B 0.15 and D 0.1.
                        if (UtilityFunctions.CompareDoubleEqualTo(this.parSeat3toCenter, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parTangentLength3, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06))
                        {
                            B = this.parBranchRadius;
                            H = this.parTangentLength3 + this.parBranchRadius;
                        }
                        else if (UtilityFunctions.CompareDoubleEqualTo(this.parTangentLength3, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parSeat3toCenter, this.parBranchRadius))
                        {
                            // Second choice: TangentLength3 compares equal to 1e-06 and
                            // BranchRadius lies between 1e-06 and Seat3toCenter, so H keeps its
                            // seat-based value and the radius becomes B.
                            B = this.parBranchRadius;

                        }
                        else
                        {
                            // Fallback when neither radius rule holds: the 80% default used by the
                            // other cases.
                            B = System.Math.Min(L, H) * 0.8;
                        }
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 601:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face3toCenter", "FacetoFace");
                        L = this.parFace1toCenter;
                        H = this.parFace3toCenter;
                        W = this.parFacetoFace;
                        Angle = System.Math.PI / 2;
                        // 601 to 604 repeat the three-way radius choice of 600 with Face3toCenter
                        // in place of Seat3toCenter.
                        if (UtilityFunctions.CompareDoubleEqualTo(this.parFace3toCenter, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parTangentLength3, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06))
                        {
                            B = this.parBranchRadius;
                            H = this.parTangentLength3 + this.parBranchRadius;
                        }
                        else if (UtilityFunctions.CompareDoubleEqualTo(this.parTangentLength3, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parFace3toCenter, this.parBranchRadius))
                        {
                            B = this.parBranchRadius;

                        }
                        else
                        {
                            B = System.Math.Min(L, H) * 0.8;
                        }
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 602:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face3toCenter");
                        L = this.parFace1toCenter;
                        H = this.parFace3toCenter;
                        // 602: W = Face1toCenter + Face2toCenter, as in 598.
                        W = this.parFace1toCenter + this.parFace2toCenter;
                        Angle = System.Math.PI / 2;
                        if (UtilityFunctions.CompareDoubleEqualTo(this.parFace3toCenter, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parTangentLength3, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06))
                        {
                            B = this.parBranchRadius;
                            H = this.parTangentLength3 + this.parBranchRadius;
                        }
                        else if (UtilityFunctions.CompareDoubleEqualTo(this.parTangentLength3, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parFace3toCenter, this.parBranchRadius))
                        {
                            B = this.parBranchRadius;

                        }
                        else
                        {
                            B = System.Math.Min(L, H) * 0.8;
                        }
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 603:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face3toCenter", "FacetoFace");
                        // 603 and 604 build L from TangentLength1 + BranchRadius instead of a face
                        // input. Example: TangentLength1 0.1 and BranchRadius 0.15 give L 0.25;
                        // with Face3toCenter 0.3 and TangentLength3 comparing equal to 1e-06, B
                        // becomes 0.15, so C = 0.1, equal to TangentLength1, and D = 0.15.
                        L = this.parTangentLength1 + this.parBranchRadius;
                        H = this.parFace3toCenter;
                        W = this.parFacetoFace;
                        Angle = System.Math.PI / 2;
                        if (UtilityFunctions.CompareDoubleEqualTo(this.parFace3toCenter, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parTangentLength3, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06))
                        {
                            B = this.parBranchRadius;
                            H = this.parTangentLength3 + this.parBranchRadius;
                        }
                        else if (UtilityFunctions.CompareDoubleEqualTo(this.parTangentLength3, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parFace3toCenter, this.parBranchRadius))
                        {
                            B = this.parBranchRadius;

                        }
                        else
                        {
                            B = System.Math.Min(L, H) * 0.8;
                        }
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 604:
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face3toCenter", "Face2toCenter");
                        L = this.parTangentLength1 + this.parBranchRadius;
                        H = this.parFace3toCenter;
                        // 604: port 2 lies Face2toCenter beyond the origin, since W = L +
                        // Face2toCenter.
                        W = L + this.parFace2toCenter;
                        Angle = System.Math.PI / 2;
                        if (UtilityFunctions.CompareDoubleEqualTo(this.parFace3toCenter, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parTangentLength3, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06))
                        {
                            B = this.parBranchRadius;
                            H = this.parTangentLength3 + this.parBranchRadius;
                        }
                        else if (UtilityFunctions.CompareDoubleEqualTo(this.parTangentLength3, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parFace3toCenter, this.parBranchRadius))
                        {
                            B = this.parBranchRadius;

                        }
                        else
                        {
                            B = System.Math.Min(L, H) * 0.8;
                        }
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
					case 605:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat", "Seat1toCenter");
                        L = this.parSeat1toCenter + Port1Depth;
                        H = this.parFace3toCenter;
                        W = this.parSeattoSeat + Port1Depth + Port2Depth;
                        Angle = System.Math.PI / 2;
                        // 605 has two choices only: a BranchRadius above 1e-06 and below
                        // Face3toCenter becomes B, otherwise the 80% default applies.
                        if (UtilityFunctions.CompareDoubleGreaterThan(this.parBranchRadius, 1e-06) && UtilityFunctions.CompareDoubleGreaterThan(this.parFace3toCenter, this.parBranchRadius))
                        {
                            B = this.parBranchRadius;

                        }
                        else
                        {
                            B = System.Math.Min(L, H) * 0.8;
                        }
                        C = L - B * System.Math.Tan(Angle / 2);
                        D = H - B * System.Math.Tan(Angle / 2);
						break;
				}
				// Main Cross Nozzle1
                this.m_SimplePhysical.Outputs.Add("MainNozwithLen", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-L * System.Math.Sin(this.parAngle), L * System.Math.Cos(this.parAngle), 0d), new Vector(-System.Math.Sin(this.parAngle), System.Math.Cos(this.parAngle), 0d), W - Port2FlangeThickness, true, true));
				//Main Cross Nozzle2
                this.m_SimplePhysical.Outputs.Add("Nozzle", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position((W - L) * System.Math.Sin(this.parAngle), -(W - L) * System.Math.Cos(this.parAngle), 0d), new Vector(System.Math.Sin(this.parAngle), -System.Math.Cos(this.parAngle), 0d), true, true));
				// Main Taper Cone
				double X2 = L - C;
				// X2 = L − C equals B·tan(Angle/2), which is B here. The upper bend starts from a
				// circle of port 3's radius centred at (−X2, H − D − B) in a plane normal to X,
				// then revolves a quarter turn about Z through (−X2, H − D). With the right angle,
				// H − D − B is zero, so the circle sits on the run axis and the turn carries it to
				// (0, H − D) on the branch axis, where the port-3 nozzle of length D begins.
				// Example: L 0.3, H 0.2 and B 0.16 give the circle at (−0.16, 0) and the pivot at
				// (−0.16, 0.16).
				double Y2 = (H - D - B);
				Circle3d circle2 = Graphics3D.CreateCircle(new Position(-X2, Y2, 0d), new Vector(1d, 0d, 0d), Port3Diameter / 2);
				Y2 = H - D;
                this.m_SimplePhysical.Outputs.Add("TaperCone", Graphics3D.CreateRevolution(circle2, new Vector(0d, 0d, 1d), new Position(-X2, Y2, 0d), System.Math.PI / 2, true));
				// Branch Nozzle 1
                this.m_SimplePhysical.Outputs.Add("BranchNozLen", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(0d, H, 0d), new Vector(0d, 1d, 0d), D, true, true));
				//Branch Taper Cone
				X2 = L - C;
				// The lower bend mirrors the upper one in Y: its circle uses port 4's diameter and
				// the turn runs about −Z, carrying it to (0, −(H − D)). The port-4 nozzle uses the
				// same H and D as port 3, so both branch legs have equal length in this group.
				Y2 = H - D - B;
				circle2 = Graphics3D.CreateCircle(new Position(-X2, -Y2, 0d), new Vector(1d, 0d, 0d), Port4Diameter / 2);
				Y2 = H - D;
                this.m_SimplePhysical.Outputs.Add("BranchNozLen1", Graphics3D.CreateRevolution(circle2, new Vector(0d, 0d, -1d), new Position(-X2, -Y2, 0d), System.Math.PI / 2, true));
				//Branch Nozzle 2
                this.m_SimplePhysical.Outputs.Add("Nozzle4", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 4, new Position(0d, -H, 0d), new Vector(0d, -1d, 0d), D, true, true));
                // Side Openings
                if (this.partDataBasis == 594 || this.partDataBasis == 595 || this.partDataBasis == 596)
                {
                    // Side openings exist for 594, 595 and 596 only. Their run position comes from
                    // Seat1toOpening plus Port1Depth when Seat1toOpening does not compare equal to
                    // 1e-06, else from PorttoPortOffset, else 0, measured along X from x = −L,
                    // which is port 1's face when Angle is π/2. Example: Seat1toOpening 0.1,
                    // Port1Depth 0.02 and L 0.3 give x = −0.18.
                    double openingOffset = 0;
                    if (!UtilityFunctions.CompareDoubleEqualTo(this.parSeat1toOpening, 1e-06))
                        openingOffset = this.parSeat1toOpening + Port1Depth;
                    else if (!UtilityFunctions.CompareDoubleEqualTo(this.parPorttoPortOffset, 1e-06))
                        openingOffset = this.parPorttoPortOffset;
                    double openingX = openingOffset - L;
                    double openingAngle = System.Math.PI / 4;
                    double openingLength;
                    // 594 places its opening at the pipe surface, half of port 1's diameter from
                    // the axis; 595 and 596 use Face5toCenter.
                    if (this.partDataBasis == 594)
                        openingLength = Port1Diameter / 2;
                    else
                        openingLength = this.parFace5toCenter;
                    Position openingPosition = new Position();
                    Vector openingDirection = new Vector();
                    // Two passes, for ports 5 and 6; Pow(−1, index) gives +1 then −1 to mirror the
                    // second opening. 594 leaves after the first pass, so it has port 5 only.
                    for (int index = 0; index <= 1; index++)
                    {
                        // Reads port 5, then port 6, into the shared side-opening variables,
                        // replacing the previous pass's values.
                        UtilityFunctions.GetPipingPortData(5 + index, pipeComponent, ref SideOpeningDiameter, ref SideOpeningFlangeThickness, ref SideOpeningFlangeDiameter, ref SideOpeningCptOffset, ref SideOpeningDepth, true);
                        if (this.partDataBasis == 594 || this.partDataBasis == 595)
                        {
                            // 594 and 595 point the openings along +Z and −Z from the run axis.
                            openingPosition.Set(openingX, 0d, System.Math.Pow(-1d, index) * openingLength);
                            openingDirection.Set(0d, 0d, System.Math.Pow(-1d, index));
                        }
                        else
                        {
                            // 596 tilts both openings 45° from Z in the YZ plane, mirrored in Y
                            // with both on the +Z side. Example: Face5toCenter 0.2 gives positions
                            // (x, ±0.1414, 0.1414).
                            openingPosition.Set(openingX, System.Math.Pow(-1d, index) * openingLength * System.Math.Sin(openingAngle), openingLength * System.Math.Cos(openingAngle));
                            openingDirection.Set(0d, System.Math.Pow(-1d, index) * System.Math.Sin(openingAngle), System.Math.Cos(openingAngle));
                        }
                        // Each opening nozzle's length equals its distance from the axis, so it
                        // reaches back to the run; the outputs are named SideOpening1 and
                        // SideOpening2.
                        this.m_SimplePhysical.Outputs.Add("SideOpening" + (index + 1), PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 5 + index, openingPosition, openingDirection, openingLength, false, true));
                        if (this.partDataBasis == 594)
                            break;
                    }
                }
				//Port 1
                double insDia = System.Math.Max(Port1Diameter, Port1FlangeDiameter) + 2 * this.parInsulationThickness;
                double insOffset;
                if (UtilityFunctions.CompareDoubleEqualTo(Port1FlangeThickness, 1e-06))
                {
                    Port1FlangeThickness = 0.0001;
                    insDia = Port1Diameter + 2 * this.parInsulationThickness;
                    insOffset = 0;
                }
                else
                    insOffset = this.parInsulationThickness;
                double insLength = System.Math.Min(W, Port1FlangeThickness + insOffset);
                // The circle sits on port 1's face with its normal pointing out of the port, and
                // the projection runs the opposite way, toward port 2, by insLength.
                Circle3d insCircle = Graphics3D.CreateCircle(new Position(-L * System.Math.Sin(this.parAngle), L * System.Math.Cos(this.parAngle), 0d), new Vector(-System.Math.Sin(this.parAngle), System.Math.Cos(this.parAngle), 0d), insDia / 2);
                this.m_Insulation.Outputs.Add("Port1Insulation", Graphics3D.CreateProjection(insCircle, new Vector(System.Math.Sin(this.parAngle), -System.Math.Cos(this.parAngle), 0d), insLength, true));
				//Main Run
                insDia = Port1Diameter + 2 * this.parInsulationThickness;
                insCircle = Graphics3D.CreateCircle(new Position(-L * System.Math.Sin(this.parAngle), L * System.Math.Cos(this.parAngle), 0d), new Vector(-System.Math.Sin(this.parAngle), System.Math.Cos(this.parAngle), 0d), insDia / 2);
                this.m_Insulation.Outputs.Add("MainBodyInsul", Graphics3D.CreateProjection(insCircle, new Vector(System.Math.Sin(this.parAngle), -System.Math.Cos(this.parAngle), 0d), W, true));
				//Port 2
                insDia = System.Math.Max(Port2Diameter, Port2FlangeDiameter) + 2 * this.parInsulationThickness;
                if (UtilityFunctions.CompareDoubleEqualTo(Port2FlangeThickness, 1e-06))
                {
                    Port2FlangeThickness = 0.0001;
                    insDia = Port2Diameter + 2 * this.parInsulationThickness;
                    insOffset = 0;
                }
                else
                    insOffset = this.parInsulationThickness;
                // The same cap at W as for port 1, written as a comparison instead of Min.
                if (UtilityFunctions.CompareDoubleGreaterThan(W, Port2FlangeThickness + insOffset))
                    insLength = Port2FlangeThickness + insOffset;
                else
                    insLength = W;
                // Starts at port 2's face, W − L along the turned run direction, and projects back
                // toward port 1.
                insCircle = Graphics3D.CreateCircle(new Position((W - L) * System.Math.Sin(this.parAngle), -(W - L) * System.Math.Cos(this.parAngle), 0d), new Vector(System.Math.Sin(this.parAngle), -System.Math.Cos(this.parAngle), 0d), insDia / 2);
                this.m_Insulation.Outputs.Add("Port2Insulation", Graphics3D.CreateProjection(insCircle, new Vector(-System.Math.Sin(this.parAngle), System.Math.Cos(this.parAngle), 0d), insLength, true));
				//Main Taper Cone
                Y2 = (H - D - B);
				double ins_r = Port3Diameter / 2 + this.parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(ins_r, B)) ins_r = B - 0.0001;
				circle2 = Graphics3D.CreateCircle(new Position(-X2, Y2, 0d), new Vector(1d, 0d, 0d), ins_r);
				Y2 = H - D;
                this.m_Insulation.Outputs.Add("BranchInsulation", Graphics3D.CreateRevolution(circle2, new Vector(0d, 0d, 1d), new Position(-X2, Y2, 0d), Angle, true));
				//Branch
				ins_r = Port3Diameter / 2 + this.parInsulationThickness;
                // Straight branch insulation from the port-3 face down to H − D, where the bend
                // ends; it is not revolved, so no B cap applies.
                this.m_Insulation.Outputs.Add("Port4Insulation", Graphics3D.CreateCylinder(new Position(0d, H, 0d), new Position(0d, H - D, 0d), 2 * ins_r, true));
				//Branch Taper Cone
                Y2 = (H - D - B);
				ins_r = Port4Diameter / 2 + this.parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(ins_r, B)) ins_r = B - 0.0001;
				circle2 = Graphics3D.CreateCircle(new Position(-X2, -Y2, 0d), new Vector(1d, 0d, 0d), ins_r);
				Y2 = H - D;
                this.m_Insulation.Outputs.Add("BranchInsulation1", Graphics3D.CreateRevolution(circle2, new Vector(0d, 0d, -1d), new Position(-X2, -Y2, 0d), Angle, true));
				//Branch 2
				ins_r = Port4Diameter / 2 + this.parInsulationThickness;
                this.m_Insulation.Outputs.Add("TaperConeInsul", Graphics3D.CreateCylinder(new Position(0d, -H, 0d), new Position(0d, -(H - D), 0d), 2 * ins_r, true));
				//Port 3
                insDia = System.Math.Max(Port3Diameter, Port3FlangeDiameter) + 2 * this.parInsulationThickness;
                if (UtilityFunctions.CompareDoubleEqualTo(Port3FlangeThickness, 1e-06))
                {
                    Port3FlangeThickness = 0.0001;
                    insDia = Port3Diameter + 2 * this.parInsulationThickness;
                    insOffset = 0;
                }
                else
                    insOffset = this.parInsulationThickness;
                Position insStart = new Position(0d, H, 0d);
                Position insEnd = new Position();
                // The flange insulation's inner end is H − thickness − offset. When that end would
                // lie at −2H or beyond, that is when thickness plus offset is 3H or more, the end
                // is set to −H, the opposite branch face. Example: H 0.05, thickness 0.1 and
                // insulation 0.06 give a reach of 0.16, above 0.15, so the end becomes −0.05.
                if (UtilityFunctions.CompareDoubleGreaterThan(2 * H, System.Math.Abs(H - Port3FlangeThickness - insOffset)))
                    insEnd.Set(0d, H - Port3FlangeThickness - insOffset, 0d);
                else
                    insEnd.Set(0d, -H, 0d);
                this.m_Insulation.Outputs.Add("Port3Insulation", Graphics3D.CreateCylinder(insStart, insEnd, insDia, true));
				//Port 4
                insDia = System.Math.Max(Port4Diameter, Port4FlangeDiameter) + 2 * this.parInsulationThickness;
                if (UtilityFunctions.CompareDoubleEqualTo(Port4FlangeThickness, 1e-06))
                {
                    Port4FlangeThickness = 0.0001;
                    insDia = Port4Diameter + 2 * this.parInsulationThickness;
                    insOffset = 0;
                }
                else
                    insOffset = this.parInsulationThickness;
                // Port 4 mirrors port 3 on −Y with the same clamp, ending at +H when it triggers;
                // the result is stored as InsPort4.
                insStart.Set(0d, -H, 0d);
                if (UtilityFunctions.CompareDoubleGreaterThan(2 * H, System.Math.Abs(H - Port4FlangeThickness - insOffset)))
                    insEnd.Set(0d, -(H - Port4FlangeThickness - insOffset), 0d);
                else
                    insEnd.Set(0d, H, 0d);
                this.m_Insulation.Outputs.Add("InsPort4", Graphics3D.CreateCylinder(insStart, insEnd, insDia, true));
                // Side Openings Insulation
                if (this.partDataBasis == 594 || this.partDataBasis == 595 || this.partDataBasis == 596)
                {
                    // Recomputes the same opening offset, x position and length as the physical
                    // side-opening loop; both blocks must change together or the insulation will
                    // not line up with the openings.
                    double openingOffset = 0;
                    if (!UtilityFunctions.CompareDoubleEqualTo(this.parSeat1toOpening, 1e-06))
                        openingOffset = this.parSeat1toOpening + Port1Depth;
                    else if (!UtilityFunctions.CompareDoubleEqualTo(this.parPorttoPortOffset, 1e-06))
                        openingOffset = this.parPorttoPortOffset;
                    double openingX = openingOffset - L;
                    double openingAngle = System.Math.PI / 4;
                    double openingLength;
                    if (this.partDataBasis == 594)
                        openingLength = Port1Diameter / 2;
                    else
                        openingLength = this.parFace5toCenter;
                    // Two passes for ports 5 and 6, reading their data into the shared
                    // side-opening variables; as in the physical loop, 594 stops after port 5.
                    for (int index = 0; index <= 1; index++)
                    {
                        UtilityFunctions.GetPipingPortData(5 + index, pipeComponent, ref SideOpeningDiameter, ref SideOpeningFlangeThickness, ref SideOpeningFlangeDiameter, ref SideOpeningCptOffset, ref SideOpeningDepth, true);
                        Position openingCenter = new Position();
                        double openingInsDia;
                        // The larger of the opening diameter and its flange diameter
                        // sets the insulation size. Each insulation cylinder runs from the opening
                        // face back to the run axis.
                        if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(SideOpeningDiameter, SideOpeningFlangeDiameter))
                            openingInsDia = SideOpeningDiameter + 2 * this.parInsulationThickness;
                        else
                            openingInsDia = SideOpeningFlangeDiameter + 2 * this.parInsulationThickness;
                        // Both layouts end the cylinder at (openingX, 0, 0) on the run axis; for
                        // 596 this gives a cylinder tilted 45° from Z.
                        if (this.partDataBasis == 594 || this.partDataBasis == 595)
                        {
                            insStart.Set(openingX, 0d, System.Math.Pow(-1d, index) * openingLength);
                            openingCenter.Set(openingX, 0d, 0d);
                        }
                        else
                        {
                            insStart.Set(openingX, System.Math.Pow(-1d, index) * openingLength * System.Math.Sin(openingAngle), openingLength * System.Math.Cos(openingAngle));
                            openingCenter.Set(openingX, 0d, 0d);
                        }
                        // Named InsSideOpening1 and InsSideOpening2, one for each SideOpening
                        // output.
                        this.m_Insulation.Outputs.Add("InsSideOpening" + (index + 1), Graphics3D.CreateCylinder(insStart, openingCenter, openingInsDia, true));
                        if (this.partDataBasis == 594)
                            break;
                    }
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Builds the group whose body is a cylinder of Body_Dia, 1.2 × port 1's diameter when
        /// BodyOutsideDia is not given, with four quarter-turn bends joining each half of the run
        /// to each branch. The switch sets L1, the distance from the origin to port 1; H, the
        /// distance to each branch face; W; Body_Dia; the bend radius L2; and the straight lengths
        /// C_X and C_Y. Port stubs of stubLength/2 at each face carry each port's own diameter
        /// between face and body.
        /// </summary>
        private void RunPDB2099_2100_2101_2102(PipeComponent pipeComponent, SP3DConnection connection)
        {

            try
            {
                double Port1Diameter = 0;
                double Port1FlangeThickness = 0;
                double Port1FlangeDiameter = 0;
                double Port1CptOffset = 0;
                double Port1Depth = 0;
                double Port2Diameter = 0;
                double Port2FlangeThickness = 0;
                double Port2FlangeDiameter = 0;
                double Port2CptOffset = 0;
                double Port2Depth = 0;
                double Port3Diameter = 0;
                double Port3FlangeThickness = 0;
                double Port3FlangeDiameter = 0;
                double Port3CptOffset = 0;
                double Port3Depth = 0;
                double Port4Diameter = 0;
                double Port4FlangeThickness = 0;
                double Port4FlangeDiameter = 0;
                double Port4CptOffset = 0;
                double Port4Depth = 0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref Port2Diameter, ref Port2FlangeThickness, ref Port2FlangeDiameter, ref Port2CptOffset, ref Port2Depth, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref Port3Diameter, ref Port3FlangeThickness, ref Port3FlangeDiameter, ref Port3CptOffset, ref Port3Depth, true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref Port4Diameter, ref Port4FlangeThickness, ref Port4FlangeDiameter, ref Port4CptOffset, ref Port4Depth, true);

                // Fixed at π/2 and never changed, so tan(angle/2) is 1 and C_X = L1 − L2, C_Y = H
                // − L2.
                double angle = System.Math.PI / 2;
                // Each port gets a stub half this length, 0.0127, at its face at the port's own
                // diameter; the body cylinders stop that far short of the faces.
                double stubLength = 0.0254;
                double H = 0;
                double W = 0;
                double Body_Dia = 0;
                double L1 = 0;
                double L2 = 0;
                double C_Y = 0;
                double C_X = 0;
                Position P1;
                Vector P1_Normal;
                PipeNozzle nozzle;
                Position P2;
                Vector P2_Normal;
                Position P3;
                Projection3d header;
                Projection3d portBody;
                Position P8;
                Position T1Pos;
                Vector xAxis1;
                Vector bendAxis;
                Circle3d circle1;
                Circle3d circle2;
                Revolution3d TaperCone;
                Revolution3d Elbow2;
                Matrix4X4 mr1;
                Vector v3;
                Projection3d port2Body;
                Projection3d Branch1;
                Projection3d Branch2;
                Position P4;
                Position P5;
                Projection3d projection1;
                Projection3d projection3;
                Projection3d projection7;
                Projection3d projection8;
                Projection3d projection5;
                Projection3d projection1a;
                // Only the four listed values reach this method, so each case sets every dimension
                // variable used below.
                switch (this.partDataBasis)
                {
                    case 2099:
                        UtilityFunctions.CheckAllParametersForZeroValues(this, "FacetoFace");
                        L1 = this.parFacetoFace / 2;
                        H = this.parBranchFacetoCenter;
                        W = this.parFacetoFace;
                        // Body_Dia is BodyOutsideDia when that exceeds 1e-06, else 1.2 × port 1's
                        // diameter. Example: Port1Diameter 0.1 with no body diameter gives 0.12.
                        if (UtilityFunctions.CompareDoubleGreaterThan(this.parBodyOutsideDia, 1e-06))
                            Body_Dia = this.parBodyOutsideDia;
                        else
                            Body_Dia = 1.2 * Port1Diameter;
                        // 2099 uses Radius as the bend radius; a Radius at or below 1e-06 falls
                        // back to 80% of the shorter of L1 and H. Example: FacetoFace 0.6,
                        // BranchFacetoCenter 0.25 and Radius 0 give L1 0.3, L2 0.2, C_X 0.1 and
                        // C_Y 0.05.
                        L2 = this.parRadius;
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parRadius, 1e-06))
                        {
                            L2 = System.Math.Min(L1, H) * 0.8;
                        }
                        C_X = L1 - L2 * System.Math.Tan(angle / 2);
                        C_Y = H - L2 * System.Math.Tan(angle / 2);
                        break;
                    case 2100:
                        UtilityFunctions.CheckAllParametersForZeroValues(this, "FacetoFace");
                        L1 = this.parFacetoFace / 2;
                        H = this.parBranchFacetoCenter;
                        W = this.parFacetoFace;
                        if (UtilityFunctions.CompareDoubleGreaterThan(this.parBodyOutsideDia, 1e-06))
                            Body_Dia = this.parBodyOutsideDia;
                        else
                            Body_Dia = 1.2 * Port1Diameter;
                        // 2100 adds half the body diameter to Radius before using it as the bend
                        // radius. Example: Radius 0.1 and Body_Dia 0.12 give L2 0.16. The 80%
                        // fallback replaces the whole sum.
                        L2 = this.parRadius + Body_Dia / 2;
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parRadius, 1e-06))
                        {
                            L2 = System.Math.Min(L1, H) * 0.8;
                        }
                        C_X = L1 - L2 * System.Math.Tan(angle/2);
                        C_Y = H - L2 * System.Math.Tan(angle/2);
				        break;
                    // 2101 and 2102 repeat 2099 and 2100 with L1 = FacetoCenter and W =
                    // 2·FacetoCenter.
                    case 2101:
                        UtilityFunctions.CheckAllParametersForZeroValues(this, "FacetoCenter");
                        L1 = this.parFacetoCenter;
                        H = this.parBranchFacetoCenter;
                        W = 2 * this.parFacetoCenter;
                        if (UtilityFunctions.CompareDoubleGreaterThan(this.parBodyOutsideDia, 1e-06))
                            Body_Dia = this.parBodyOutsideDia;
                        else
                            Body_Dia = 1.2 * Port1Diameter;
                        L2 = this.parRadius;
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parRadius, 1e-06))
                        {
                            L2 = System.Math.Min(L1, H) * 0.8;
                        }
                        C_X = L1 - L2 * System.Math.Tan(angle / 2);
                        C_Y = H - L2 * System.Math.Tan(angle / 2);
				        break;
                    case 2102:
                        UtilityFunctions.CheckAllParametersForZeroValues(this, "FacetoCenter");
                        L1 = this.parFacetoCenter;
                        H = this.parBranchFacetoCenter;
                        W = 2 * this.parFacetoCenter;
                        if (UtilityFunctions.CompareDoubleGreaterThan(this.parBodyOutsideDia, 1e-06))
                            Body_Dia = this.parBodyOutsideDia;
                        else
                            Body_Dia = 1.2 * Port1Diameter;
                        L2 = this.parRadius + Body_Dia / 2;
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parRadius, 1e-06))
                        {
                            L2 = System.Math.Min(L1, H) * 0.8;
                        }
                        C_X = L1 - L2 * System.Math.Tan(angle / 2);
                        C_Y = H - L2 * System.Math.Tan(angle / 2);
				        break;
                }
                //Main Cross Nozzle1
                P1 = new Position(-L1, 0, 0);
                P1_Normal = new Vector(-1, 0, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, P1, P1_Normal, true, true);
                this.m_SimplePhysical.Outputs.Add("MainNozwithLen", nozzle);

                //Main Cross Nozzle2
                P2 = new Position(W - L1, 0, 0);
                P2_Normal = new Vector(1, 0, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, P2, P2_Normal, true, true);
                this.m_SimplePhysical.Outputs.Add("Nozzle", nozzle);

                // Main Cross Body
                P3 = new Position(-(L1 - stubLength / 2), 0, 0);
                Position P4_2 = new Position((L1 - stubLength / 2), 0, 0);
                header = Graphics3D.CreateCylinder(P3, P4_2, Body_Dia, true);
                this.m_SimplePhysical.Outputs.Add("Header", header);

                //Main Cross Body
                P3.Set(-L1, 0, 0);
                P4_2.Set(-(L1 - stubLength / 2), 0, 0);
                portBody = Graphics3D.CreateCylinder(P3, P4_2, Port1Diameter, true);
                this.m_SimplePhysical.Outputs.Add("Port1Body", portBody);

                //Main Cross Body
                P3.Set(L1, 0, 0);
                P4_2.Set(L1 - stubLength / 2, 0, 0);
                port2Body = Graphics3D.CreateCylinder(P3, P4_2, Port2Diameter, true);
                this.m_SimplePhysical.Outputs.Add("Port2Body", port2Body);

                //Main Taper Cone
                T1Pos = new Position(-(L1 - C_X), (H - C_Y - L2), 0);
                xAxis1 = new Vector(1, 0, 0);
                circle1 = Graphics3D.CreateCircle(T1Pos, xAxis1, Body_Dia / 2);
                P8 = new Position(-(L1 - C_X), H - C_Y, 0);
                bendAxis = new Vector(0, 0, 1);
                TaperCone = Graphics3D.CreateRevolution(circle1, bendAxis, P8, angle, true);
                this.m_SimplePhysical.Outputs.Add("TaperCone", TaperCone);
                // Elbow2 is a second revolution of the same circle, then rotated π about Y, which
                // sends (x, y, z) to (−x, y, −z); since the bend is symmetric in z, this mirrors
                // it to the +X side, joining port 2's half of the run to the upper branch. A
                // separate object is built because Transform is applied to the object it is called
                // on, and TaperCone must keep its position.
                Elbow2 = Graphics3D.CreateRevolution(circle1, bendAxis, P8, angle, true);
                // Created once and reused for all four mirrored bends in this method, the
                // insulation bends included.
                mr1 = new Matrix4X4();
                mr1.SetIdentity();
                v3 = new Vector(0, 1, 0);
                mr1.Rotate(Math.PI, v3);
                Elbow2.Transform(mr1);
                this.m_SimplePhysical.Outputs.Add("Elbow2", Elbow2);

                //Branch Nozzle 1
                P1 = new Position(0, H, 0);
                P1_Normal = new Vector(0, 1, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, P1, P1_Normal, true, true);
                this.m_SimplePhysical.Outputs.Add("BranchNozLen", nozzle);

                //Branch Cross
                P2 = new Position(0, H - stubLength / 2, 0);
                P3 = new Position(0, H - C_Y, 0);
                Branch1 = Graphics3D.CreateCylinder(P2, P3, Body_Dia, true);
                this.m_SimplePhysical.Outputs.Add("Branch1", Branch1);

                // Branch Cross
                P2.Set(0, H, 0);
                P3.Set(0, H - stubLength / 2, 0);
                portBody = Graphics3D.CreateCylinder(P2, P3, Port3Diameter, true);
                this.m_SimplePhysical.Outputs.Add("Port3Body", portBody);

                //Branch Taper Cone
                T1Pos.Set(-(L1 - C_X), -(H - C_Y - L2), 0);
                xAxis1.Set(1, 0, 0);
                circle1 = Graphics3D.CreateCircle(T1Pos, xAxis1, Body_Dia / 2);
                P8.Set(-(L1 - C_X), -(H - C_Y), 0);
                bendAxis.Set(0, 0, -1);
                TaperCone = Graphics3D.CreateRevolution(circle1, bendAxis, P8, angle, true);
                this.m_SimplePhysical.Outputs.Add("BranchNozLen1", TaperCone);
                Elbow2 = Graphics3D.CreateRevolution(circle1, bendAxis, P8, angle, true);
                // Reset before rotating again, so the earlier π turn does not stack with this one.
                mr1.SetIdentity();
                v3.Set(0, -1, 0);
                mr1.Rotate(Math.PI, v3);
                Elbow2.Transform(mr1);
                this.m_SimplePhysical.Outputs.Add("Elbow4", Elbow2);

                //Branch Nozzle 2
                P1.Set(0, -H, 0);
                P1_Normal.Set(0, -1, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, P1, P1_Normal, true, true);
                this.m_SimplePhysical.Outputs.Add("Nozzle4", nozzle);

                //Branch Cross
                P2 = new Position(0, -(H - stubLength / 2), 0);
                P3 = new Position(0, -(H - C_Y), 0);
                Branch2 = Graphics3D.CreateCylinder(P2, P3, Body_Dia, true);
                this.m_SimplePhysical.Outputs.Add("Branch2", Branch2);

                // Branch Cross
                P2.Set(0, -H, 0);
                P3.Set(0, -(H - stubLength / 2), 0);
                portBody = Graphics3D.CreateCylinder(P2, P3, Port4Diameter, true);
                this.m_SimplePhysical.Outputs.Add("Port4Body", portBody);

                // Flange insulation for port 1 comes from GetInsDiaAndThick, with its length
                // capped at L1 so it ends at the origin at most.
                double insDia = 0;
                double insLength = 0;
                this.GetInsDiaAndThick(1, pipeComponent, connection, ref insDia, ref insLength, parInsulationThickness);
                insLength = System.Math.Min(L1, insLength);

                // Insulation Port1
                projection1 = Graphics3D.CreateCylinder(new Position(-L1, 0, 0), new Position(-(L1 - insLength), 0, 0), insDia, true);
                this.m_Insulation.Outputs.Add("Port1Insulation", projection1);

                // Main Body Insulation
                insDia = Body_Dia + 2 * parInsulationThickness;
                Projection3d projection2 = Graphics3D.CreateCylinder(new Position(-L1, 0, 0), new Position(L1, 0, 0), insDia, true);
                this.m_Insulation.Outputs.Add("MainBodyInsul", projection2);

                // Insulation Port2
                this.GetInsDiaAndThick(2, pipeComponent, connection, ref insDia, ref insLength, parInsulationThickness);
                insLength = System.Math.Min(L1, insLength);
                projection3 = Graphics3D.CreateCylinder(new Position(L1, 0, 0), new Position(L1 - insLength, 0, 0), insDia, true);
                this.m_Insulation.Outputs.Add("Port2Insulation", projection3);

                //Main Taper Cone
                Vector vectorX = new Vector(1, 0, 0);
                // Bend insulation radius is held 0.0001 below L2, as in the 589 group, because a
                // revolved circle of radius L2 or more would reach the pivot axis.
                double insRadius = Body_Dia / 2 + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(insRadius,L2))
                    insRadius = L2-0.0001 ;
                P4 = new Position(-(L1 - C_X), (H - C_Y - L2), 0);
                circle2 = Graphics3D.CreateCircle(P4, vectorX, insRadius);
                P5 = new Position(-(L1 - C_X), H - C_Y, 0);
                Vector insBendAxis = new Vector(0, 0, 1);
                Revolution3d revolutionX = Graphics3D.CreateRevolution(circle2, insBendAxis, P5, angle, true);
                this.m_Insulation.Outputs.Add("TaperConeInsul", revolutionX);
                Revolution3d revolutionY = Graphics3D.CreateRevolution(circle2, insBendAxis, P5, angle, true);
                mr1.SetIdentity();
                v3.Set(0, 1, 0);
                mr1.Rotate(Math.PI, v3);
                revolutionY.Transform(mr1);
                this.m_Insulation.Outputs.Add("InsElbow2", revolutionY);

                // Branch Cross
                insRadius = Body_Dia / 2 + parInsulationThickness;
                // Straight branch insulation at Body_Dia plus twice the insulation, from the face
                // down to H − C_Y; stored as Port3Insulation.
                projection1a = Graphics3D.CreateCylinder(new Position(0, H, 0), new Position(0, H - C_Y, 0), 2 * insRadius, true);
                this.m_Insulation.Outputs.Add("Port3Insulation", projection1a); 
                //Branch Taper Cone
                P4 = new Position(-(L1 - C_X), -(H - C_Y - L2), 0);
                insRadius = Body_Dia / 2 + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(insRadius,L2))
                    insRadius = L2-0.0001 ;
                circle2 = Graphics3D.CreateCircle(P4, vectorX, insRadius);
                P5.Set(-(L1 - C_X), -(H - C_Y), 0);
                insBendAxis.Set(0, 0, -1);
                revolutionX = Graphics3D.CreateRevolution(circle2, insBendAxis, P5, angle, true);
                this.m_Insulation.Outputs.Add("BranchInsulation", revolutionX);
                revolutionY = Graphics3D.CreateRevolution(circle2, insBendAxis, P5, angle, true);
                mr1.SetIdentity();
                v3.Set(0, -1, 0);
                mr1.Rotate(Math.PI, v3);
                revolutionY.Transform(mr1);
                this.m_Insulation.Outputs.Add("InsElbow4", revolutionY);

                //Branch Nozzle 2
                insRadius = Body_Dia / 2 + parInsulationThickness;
                // Lower straight branch insulation from −H to −(H − C_Y), stored as
                // Port4Insulation.
                projection7 = Graphics3D.CreateCylinder(new Position(0, -H, 0), new Position(0, -(H - C_Y), 0), 2 * insRadius, true);
                this.m_Insulation.Outputs.Add("Port4Insulation", projection7);
                // Both branch flange insulations take their diameter and length from ports 3 and 4,
                // with the length capped at H.
                this.GetInsDiaAndThick(3, pipeComponent, connection, ref insDia, ref insLength, parInsulationThickness);
                insLength = Math.Min(H, insLength);
                projection8 = Graphics3D.CreateCylinder(new Position(0, H, 0), new Position(0, H - insLength, 0), insDia, true);
                this.m_Insulation.Outputs.Add("BranchInsulation1", projection8);
                this.GetInsDiaAndThick(4, pipeComponent, connection, ref insDia, ref insLength, parInsulationThickness);
                insLength = Math.Min(H, insLength);
                projection5 = Graphics3D.CreateCylinder(new Position(0, -H, 0), new Position(0, -(H - insLength), 0), insDia, true);
                this.m_Insulation.Outputs.Add("InsPort4", projection5);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds straight crosses with no bends: one cylinder along X for the run and one along Y
        /// through the origin for both branches, with ports at ±FacetoCenter and
        /// ±BranchFacetoCenter. 2103 uses port 1's diameter and bodies reaching each face; 2104
        /// uses a separate body diameter and leaves 0.0127 at each face for a port-size stub.
        /// </summary>
        private void RunPDB2103_2104(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                double Port1Diameter = 0;
                double Port1FlangeThickness = 0;
                double Port1FlangeDiameter = 0;
                double Port1CptOffset = 0;
                double Port1Depth = 0;
                double Port2Diameter = 0;
                double Port2FlangeThickness = 0;
                double Port2FlangeDiameter = 0;
                double Port2CptOffset = 0;
                double Port2Depth = 0;
                double Port3Diameter = 0;
                double Port3FlangeThickness = 0;
                double Port3FlangeDiameter = 0;
                double Port3CptOffset = 0;
                double Port3Depth = 0;
                double Port4Diameter = 0;
                double Port4FlangeThickness = 0;
                double Port4FlangeDiameter = 0;
                double Port4CptOffset = 0;
                double Port4Depth = 0;

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref Port2Diameter, ref Port2FlangeThickness, ref Port2FlangeDiameter, ref Port2CptOffset, ref Port2Depth, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref Port3Diameter, ref Port3FlangeThickness, ref Port3FlangeDiameter, ref Port3CptOffset, ref Port3Depth, true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref Port4Diameter, ref Port4FlangeThickness, ref Port4FlangeDiameter, ref Port4CptOffset, ref Port4Depth, true);

                double Insulation_Dia = 0;
                double Body_Dia = 0;
                double bodyOffset = 0;
                double stubLength = 0.0254;
                // Only 2103 and 2104 reach this method from ConstructOutputs.
                switch (this.partDataBasis)
                {
                    // 2103: body at port 1's diameter, with bodyOffset left at 0 so the bodies
                    // reach each face.
                    case 2103:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                        Body_Dia = Port1Diameter;
                        break;
                    // 2104: Body_Dia is BodyOutsideDia when it exceeds 0.000001, else 1.2 × port
                    // 1's diameter.
                    case 2104:
                        UtilityFunctions.CheckParameterForZeroValues(this, "BodyOutsideDia");
                        if (UtilityFunctions.CompareDoubleGreaterThan(this.parBodyOutsideDia, 0.000001))
                            Body_Dia = this.parBodyOutsideDia;
                        else
                            Body_Dia = 1.2 * Port1Diameter;
                        bodyOffset = stubLength / 2;//to create cylinder
                        break;
                }

                // Main Cross Body
                Position P1 = new Position(-(this.parFacetoCenter - bodyOffset), 0, 0);
                Position P4 = new Position(this.parFacetoCenter - bodyOffset, 0, 0);
                Projection3d runBody = Graphics3D.CreateCylinder(P1, P4, Body_Dia, true);
                this.m_SimplePhysical.Outputs.Add("TaperCone", runBody);

                //Branch Cross Body
                P1.Set(0, (this.parBranchFacetoCenter - bodyOffset), 0);
                P4.Set(0, -(this.parBranchFacetoCenter - bodyOffset), 0);
                Projection3d Branch1 = Graphics3D.CreateCylinder(P1, P4, Body_Dia, true);
                this.m_SimplePhysical.Outputs.Add("Branch", Branch1);

                Position tempPos;
                Vector tempVector;
                // Four plain nozzles at the faces, run on ±X and branches on ±Y, each facing
                // outward.
                tempPos = new Position(-this.parFacetoCenter, 0, 0);
                tempVector = new Vector(-1, 0, 0);
                PipeNozzle nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, tempPos, tempVector, true, true);
                this.m_SimplePhysical.Outputs.Add("MainNozwithLen", nozzle);

                tempPos.Set(this.parFacetoCenter, 0, 0);
                tempVector.Set(1, 0, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, tempPos, tempVector, true, true);
                this.m_SimplePhysical.Outputs.Add("Nozzle", nozzle);

                tempPos.Set(0, this.parBranchFacetoCenter, 0);
                tempVector.Set(0, 1, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, tempPos, tempVector, true, true);
                this.m_SimplePhysical.Outputs.Add("BranchNozLen", nozzle);

                tempPos.Set(0, -this.parBranchFacetoCenter, 0);
                tempVector.Set(0, -1, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, tempPos, tempVector, true, true);
                this.m_SimplePhysical.Outputs.Add("BranchNozLen1", nozzle);

                // Stubs for 2104 only: port-diameter cylinders over the last bodyOffset at each
                // face, filling the gap the body leaves.
                if (this.partDataBasis == 2104)
                {
                    bodyOffset = stubLength / 2;//to create cylinder
                    P1.Set(-this.parFacetoCenter, 0, 0);
                    P4.Set(-(this.parFacetoCenter - bodyOffset), 0, 0);
                    Projection3d Header = Graphics3D.CreateCylinder(P1, P4, Port1Diameter, true);
                    this.m_SimplePhysical.Outputs.Add("Port1Body", Header);

                    P1.Set(this.parFacetoCenter, 0, 0);
                    P4.Set(this.parFacetoCenter - bodyOffset, 0, 0);
                    Header = Graphics3D.CreateCylinder(P1, P4, Port2Diameter, true);
                    this.m_SimplePhysical.Outputs.Add("Port2Body", Header);

                    P1.Set(0, this.parBranchFacetoCenter, 0);
                    P4.Set(0, (this.parBranchFacetoCenter - bodyOffset), 0);
                    Header = Graphics3D.CreateCylinder(P1, P4, Port3Diameter, true);
                    this.m_SimplePhysical.Outputs.Add("Port3Body", Header);

                    P1.Set(0, -this.parBranchFacetoCenter, 0);
                    P4.Set(0, -(this.parBranchFacetoCenter - bodyOffset), 0);
                    Header = Graphics3D.CreateCylinder(P1, P4, Port4Diameter, true);
                    this.m_SimplePhysical.Outputs.Add("Port4Body", Header);
                }

                // Body insulation diameter follows the body rule per basis plus twice the
                // insulation. Example for 2104: Port1Diameter 0.1, no BodyOutsideDia and
                // insulation 0.05 give 0.12 + 0.1 = 0.22.
                if (this.partDataBasis == 2103)
                    Insulation_Dia = Port1Diameter + 2 * parInsulationThickness;
                else if (UtilityFunctions.CompareDoubleGreaterThan(this.parBodyOutsideDia, 1e-06))
                    Insulation_Dia = parBodyOutsideDia + 2 * parInsulationThickness;
                else
                    Insulation_Dia = 1.2 * Port1Diameter + 2 * parInsulationThickness;

                // Four half-body insulation cylinders from the origin to each face, stored in turn
                // as Port1Insulation (−X), MainBodyInsul (+X), Port2Insulation (+Y) and
                // TaperConeInsul (−Y).
                P1.Set(-this.parFacetoCenter, 0, 0);
                P4.Set(0, 0, 0);
                Projection3d Icross = Graphics3D.CreateCylinder(P1, P4, Insulation_Dia, true);
                this.m_Insulation.Outputs.Add("Port1Insulation", Icross);

                P1.Set(0, 0, 0);
                P4.Set(this.parFacetoCenter, 0, 0);
                Icross = Graphics3D.CreateCylinder(P1, P4, Insulation_Dia, true);
                this.m_Insulation.Outputs.Add("MainBodyInsul", Icross);

                P1.Set(0, 0, 0);
                P4.Set(0, this.parBranchFacetoCenter, 0);
                Projection3d Bcross = Graphics3D.CreateCylinder(P1, P4, Insulation_Dia, true);
                this.m_Insulation.Outputs.Add("Port2Insulation", Bcross);

                P1.Set(0, 0, 0);
                P4.Set(0, -this.parBranchFacetoCenter, 0);
                Bcross = Graphics3D.CreateCylinder(P1, P4, Insulation_Dia, true);
                this.m_Insulation.Outputs.Add("TaperConeInsul", Bcross);

                double insDia = 0;
                double insLength = 0;

                // Flange insulation per port from GetInsDiaAndThick, capped at that port's
                // face-to-origin distance; ports 1 to 4 go to Port3Insulation, BranchInsulation,
                // Port4Insulation and BranchInsulation1.
                this.GetInsDiaAndThick(1, pipeComponent, connection, ref insDia, ref insLength, parInsulationThickness);
                insLength = System.Math.Min(this.parFacetoCenter, insLength);

                // Port 1 and Port 2 Insulation Replaced from Standard Insulation Attributes
                P1.Set(-(this.parFacetoCenter), 0, 0);
                P4.Set(-(this.parFacetoCenter - insLength), 0, 0);
                Projection3d Insulation_H = Graphics3D.CreateCylinder(P1, P4, insDia, true);
                this.m_Insulation.Outputs.Add("Port3Insulation", Insulation_H);

                this.GetInsDiaAndThick(2, pipeComponent, connection, ref insDia, ref insLength, parInsulationThickness);
                insLength = System.Math.Min(this.parFacetoCenter, insLength);

                P1.Set(this.parFacetoCenter, 0, 0);
                P4.Set(this.parFacetoCenter - insLength, 0, 0);
                Projection3d Insulation_H1 = Graphics3D.CreateCylinder(P1, P4, insDia, true);
                this.m_Insulation.Outputs.Add("BranchInsulation", Insulation_H1);


                // Port 3 and Port 4 Insulation Replaced from standard Insulation Attribute
                this.GetInsDiaAndThick(3, pipeComponent, connection, ref insDia, ref insLength, parInsulationThickness);
                insLength = System.Math.Min(this.parBranchFacetoCenter, insLength);

                P1.Set(0, this.parBranchFacetoCenter, 0);
                P4.Set(0, this.parBranchFacetoCenter - insLength, 0);
                Projection3d Insulation_H2 = Graphics3D.CreateCylinder(P1, P4, insDia, true);
                this.m_Insulation.Outputs.Add("Port4Insulation", Insulation_H2);

                this.GetInsDiaAndThick(4, pipeComponent, connection, ref insDia, ref insLength, parInsulationThickness);
                insLength = System.Math.Min(this.parBranchFacetoCenter, insLength);

                P1.Set(0, -this.parBranchFacetoCenter, 0);
                P4.Set(0, -(this.parBranchFacetoCenter - insLength), 0);
                Projection3d Insulation_H3 = Graphics3D.CreateCylinder(P1, P4, insDia, true);
                this.m_Insulation.Outputs.Add("BranchInsulation1", Insulation_H3);

            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds a cross with all four ports at FacetoCenter from the origin and a cube body. Each
        /// leg has a collar cylinder and a short cone at the face, and the collar starts at
        /// 0.75·FacetoCenter, the cube's face.
        /// </summary>
        private void RunPDB2208(PipeComponent pipeComponent, SP3DConnection connection)
        {

            try
            {
                double Port1Diameter = 0;
                double Port1FlangeThickness = 0;
                double Port1FlangeDiameter = 0;
                double Port1CptOffset = 0;
                double Port1Depth = 0;
                double Port2Diameter = 0;
                double Port2FlangeThickness = 0;
                double Port2FlangeDiameter = 0;
                double Port2CptOffset = 0;
                double Port2Depth = 0;
                double Port3Diameter = 0;
                double Port3FlangeThickness = 0;
                double Port3FlangeDiameter = 0;
                double Port3CptOffset = 0;
                double Port3Depth = 0;
                double Port4Diameter = 0;
                double Port4FlangeThickness = 0;
                double Port4FlangeDiameter = 0;
                double Port4CptOffset = 0;
                double Port4Depth = 0;
                // Only FacetoCenter is checked, since every position in this branch is derived
                // from it.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
			    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref Port2Diameter, ref Port2FlangeThickness, ref Port2FlangeDiameter, ref Port2CptOffset, ref Port2Depth, true);
			    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref Port3Diameter, ref Port3FlangeThickness, ref Port3FlangeDiameter, ref Port3CptOffset, ref Port3Depth, true);
			    UtilityFunctions.GetPipingPortData(4, pipeComponent, ref Port4Diameter, ref Port4FlangeThickness, ref Port4FlangeDiameter, ref Port4CptOffset, ref Port4Depth, true);
			    // R is the cone length, 5% of FacetoCenter. Example: FacetoCenter 0.2 gives R
			    // 0.01, a collar from 0.15 to 0.19, a cone from 0.19 to 0.2 and a cube of
			    // half-side 0.15.
			    double R = 0.05 * this.parFacetoCenter;
			    Position p = new Position(-this.parFacetoCenter, 0, 0);
			    Vector normal = new Vector(-1, 0, 0);
			    PipeNozzle nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, p, normal, true, true);
                this.m_SimplePhysical.Outputs.Add("MainNozwithLen", nozzle);

                // Collar diameter is 1.1 × the port diameter; the cone narrows from the collar's
                // radius, 0.55 × diameter, to the port radius at the face.
                Position p1 = new Position(-this.parFacetoCenter * 0.75, 0, 0);
                Position p2 = new Position(-this.parFacetoCenter + R, 0, 0);
                Projection3d collar1 = Graphics3D.CreateCylinder(p1, p2, 1.1 * Port1Diameter, true);
                this.m_SimplePhysical.Outputs.Add("Body1_1", collar1);
                p1.Set(-this.parFacetoCenter + R, 0, 0);
                p2.Set(-this.parFacetoCenter, 0, 0);
                Cone3d cone1 = Graphics3D.CreateCone(p1, p2, 0.55 * Port1Diameter, Port1Diameter / 2, true);
                this.m_SimplePhysical.Outputs.Add("Body1_2", cone1);

                p.Set(this.parFacetoCenter, 0, 0);
                normal.Set(1, 0, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, p, normal, true, true);
                this.m_SimplePhysical.Outputs.Add("Nozzle", nozzle);


                p1.Set(this.parFacetoCenter * 0.75, 0, 0);
                p2.Set(this.parFacetoCenter - R, 0, 0);
                Projection3d collar2 = Graphics3D.CreateCylinder(p1, p2, 1.1 * Port2Diameter, true);
                this.m_SimplePhysical.Outputs.Add("Body2_1", collar2);
                p1.Set(this.parFacetoCenter - R, 0, 0);
                p2.Set(this.parFacetoCenter, 0, 0);
                Cone3d cone2 = Graphics3D.CreateCone(p1, p2, 0.55 * Port2Diameter, Port2Diameter / 2, true);
                this.m_SimplePhysical.Outputs.Add("Body2_2", cone2);


                // Port 3's nozzle is stored as TaperCone and port 4's as BranchNozLen; the cube
                // goes under BranchNozLen1.
                p.Set(0, this.parFacetoCenter, 0);
                normal.Set(0, 1, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, p, normal, true, true);
                this.m_SimplePhysical.Outputs.Add("TaperCone", nozzle);
                p1.Set(0, this.parFacetoCenter * 0.75, 0);
                p2.Set(0, this.parFacetoCenter - R, 0);
                Projection3d collar3 = Graphics3D.CreateCylinder(p1, p2, 1.1 * Port3Diameter, true);
                this.m_SimplePhysical.Outputs.Add("Body3_1", collar3);
                p1.Set(0, this.parFacetoCenter - R, 0);
                p2.Set(0, this.parFacetoCenter, 0);
                Cone3d cone3 = Graphics3D.CreateCone(p1, p2, 0.55 * Port3Diameter, Port3Diameter / 2, true);
                this.m_SimplePhysical.Outputs.Add("Body3_2", cone3);


                p.Set(0, -this.parFacetoCenter, 0);
                normal.Set(0, -1, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, p, normal, true, true);
                this.m_SimplePhysical.Outputs.Add("BranchNozLen", nozzle);
                p1.Set(0, -this.parFacetoCenter * 0.75, 0);
                p2.Set(0, -this.parFacetoCenter + R, 0);
                Projection3d collar4 = Graphics3D.CreateCylinder(p1, p2, 1.1 * Port4Diameter, true);
                this.m_SimplePhysical.Outputs.Add("Body4_1", collar4);
                p1.Set(0, -this.parFacetoCenter + R, 0);
                p2.Set(0, -this.parFacetoCenter, 0);
                Cone3d cone4 = Graphics3D.CreateCone(p1, p2, 0.55 * Port4Diameter, Port4Diameter / 2, true);
                this.m_SimplePhysical.Outputs.Add("Body4_2", cone4);
                // Cube from −0.75·FacetoCenter to +0.75·FacetoCenter on all three axes.
                p1.Set(-this.parFacetoCenter * 0.75, -this.parFacetoCenter * 0.75, -this.parFacetoCenter * 0.75);
                p2.Set(this.parFacetoCenter * 0.75, this.parFacetoCenter * 0.75, this.parFacetoCenter * 0.75);
                Projection3d box1 = Graphics3D.CreateBox(p1, p2);
                this.m_SimplePhysical.Outputs.Add("BranchNozLen1", box1);
			    double ins_dia=0;
			    double ins_r;

				// A flange thickness at or below 0 is raised to 0.0001, so that with zero
				// insulation the flange insulation cylinder still has a length and the leg
				// insulation, which starts at its inner end, still starts inside the face.
				if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Port1FlangeThickness , 0))
					Port1FlangeThickness = 0.0001;
                p1.Set(-this.parFacetoCenter, 0, 0);
                p2.Set(-this.parFacetoCenter + Port1FlangeThickness + parInsulationThickness, 0, 0);
                Projection3d port1FlangeIns = Graphics3D.CreateCylinder(p1, p2, System.Math.Max(Port1FlangeDiameter, Port1Diameter) + 2 * this.parInsulationThickness, true);
                this.m_Insulation.Outputs.Add("Port1Insulation", port1FlangeIns);

                // Leg insulation runs from the flange insulation's inner end to a quarter of
                // FacetoCenter, inside the cube. Its diameter is 1.1 × port diameter plus twice
                // the insulation, cut to 2·FacetoCenter when half of it would exceed FacetoCenter.
                // Example: FacetoCenter 0.2, port 0.3 and insulation 0.05 give 0.43, cut to 0.4.
                p1.Set(-this.parFacetoCenter + Port1FlangeThickness + parInsulationThickness, 0, 0);
                p2.Set(-this.parFacetoCenter / 4, 0, 0);
				ins_dia = 1.1 * Port1Diameter + 2 * parInsulationThickness;
				if (UtilityFunctions.CompareDoubleLessThan(parFacetoCenter, ins_dia/2))
					ins_dia = 2 * parFacetoCenter;
                Projection3d leg1Ins = Graphics3D.CreateCylinder(p1, p2, ins_dia, true);
                this.m_Insulation.Outputs.Add("MainBodyInsul", leg1Ins);

				// Ports 2 to 4 repeat the flange and leg insulation pattern on +X, +Y and −Y.
				if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Port2FlangeThickness , 0))
					Port2FlangeThickness = 0.0001;
                p1.Set(this.parFacetoCenter, 0, 0);
                p2.Set(this.parFacetoCenter - Port2FlangeThickness - parInsulationThickness, 0, 0);
                Projection3d port2FlangeIns = Graphics3D.CreateCylinder(p1, p2, System.Math.Max(Port2FlangeDiameter, Port2Diameter) + 2 * this.parInsulationThickness, true);
                this.m_Insulation.Outputs.Add("Port2Insulation", port2FlangeIns);

                p1.Set(this.parFacetoCenter - Port2FlangeThickness - parInsulationThickness, 0, 0);
                p2.Set(this.parFacetoCenter / 4, 0, 0);
                ins_dia = 1.1 * Port2Diameter + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleLessThan(parFacetoCenter ,  ins_dia/ 2))
                    ins_dia = 2 * parFacetoCenter;
                Projection3d leg2Ins = Graphics3D.CreateCylinder(p1, p2, ins_dia, true);
                this.m_Insulation.Outputs.Add("TaperConeInsul", leg2Ins);

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Port3FlangeThickness , 0))
                    Port3FlangeThickness = 0.0001;
                p1.Set(0, this.parFacetoCenter, 0);
                p2.Set(0, this.parFacetoCenter - Port3FlangeThickness - parInsulationThickness, 0);
                Projection3d port3FlangeIns = Graphics3D.CreateCylinder(p1, p2, System.Math.Max(Port3FlangeDiameter, Port3Diameter) + 2 * this.parInsulationThickness, true);
                this.m_Insulation.Outputs.Add("Port3Insulation", port3FlangeIns);

                p1.Set(0, this.parFacetoCenter - Port3FlangeThickness - parInsulationThickness, 0);
                p2.Set(0, this.parFacetoCenter / 4, 0);
                ins_dia = 1.1 * Port3Diameter + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleLessThan(parFacetoCenter , ins_dia / 2))
                    ins_dia = 2 * parFacetoCenter;
                Projection3d leg3Ins = Graphics3D.CreateCylinder(p1, p2, ins_dia, true);
                this.m_Insulation.Outputs.Add("BranchInsulation", leg3Ins);

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Port4FlangeThickness , 0))
                    Port4FlangeThickness = 0.0001;
                p1.Set(0, -this.parFacetoCenter, 0);
                p2.Set(0, -this.parFacetoCenter + Port4FlangeThickness + parInsulationThickness, 0);
                Projection3d port4FlangeIns = Graphics3D.CreateCylinder(p1, p2, System.Math.Max(Port4FlangeDiameter, Port4Diameter) + 2 * this.parInsulationThickness, true);
                this.m_Insulation.Outputs.Add("Port4Insulation", port4FlangeIns);

                p1.Set(0, -this.parFacetoCenter + Port4FlangeThickness + parInsulationThickness, 0);
                p2.Set(0, -this.parFacetoCenter / 4, 0);
                ins_dia = 1.1 * Port4Diameter + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleLessThan(parFacetoCenter , ins_dia / 2))
                    ins_dia = 2 * parFacetoCenter;
                Projection3d leg4Ins = Graphics3D.CreateCylinder(p1, p2, ins_dia, true);
                this.m_Insulation.Outputs.Add("BranchInsulation1", leg4Ins);

                // Cross Body Insulation
                ins_r = parFacetoCenter * 0.75 + parInsulationThickness;
                ins_r = System.Math.Min(ins_r ,  this.parFacetoCenter);
                p1.Set(-ins_r, -ins_r, -ins_r);
                p2.Set(ins_r, ins_r, ins_r);
                Projection3d box10 = Graphics3D.CreateBox(p1, p2);
                this.m_Insulation.Outputs.Add("InsCrossBody", box10);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Builds a box-bodied cross: ports 1 and 2 at ±Face1toCenter on X, ports 3 and 4 at
        /// ±Face3toCenter on Y, all plain nozzles on the box faces.
        /// </summary>
        private void RunPDB2209(PipeComponent pipeComponent, SP3DConnection connection)
        {

            try
            {
                double Port1Diameter = 0;
                double Port1FlangeThickness = 0;
                double Port1FlangeDiameter = 0;
                double Port1CptOffset = 0;
                double Port1Depth = 0;
                double Port2Diameter = 0;
                double Port2FlangeThickness = 0;
                double Port2FlangeDiameter = 0;
                double Port2CptOffset = 0;
                double Port2Depth = 0;
                double Port3Diameter = 0;
                double Port3FlangeThickness = 0;
                double Port3FlangeDiameter = 0;
                double Port3CptOffset = 0;
                double Port3Depth = 0;
                double Port4Diameter = 0;
                double Port4FlangeThickness = 0;
                double Port4FlangeDiameter = 0;
                double Port4CptOffset = 0;
                double Port4Depth = 0;

                // Ports 2 and 4 mirror ports 1 and 3 here, so these two distances are the ones
                // checked.
                UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face3toCenter");
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref Port2Diameter, ref Port2FlangeThickness, ref Port2FlangeDiameter, ref Port2CptOffset, ref Port2Depth, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref Port3Diameter, ref Port3FlangeThickness, ref Port3FlangeDiameter, ref Port3CptOffset, ref Port3Depth, true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref Port4Diameter, ref Port4FlangeThickness, ref Port4FlangeDiameter, ref Port4CptOffset, ref Port4Depth, true);

                Position p = new Position(-this.parFace1toCenter, 0, 0);
                Vector normal = new Vector(-1, 0, 0);
                PipeNozzle nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, p, normal, true, true);
                this.m_SimplePhysical.Outputs.Add("MainNozwithLen", nozzle);

                p.Set(this.parFace1toCenter, 0, 0);
                normal.Set(1, 0, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, p, normal, true, true);
                this.m_SimplePhysical.Outputs.Add("Nozzle", nozzle);

                p.Set(0, this.parFace3toCenter, 0);
                normal.Set(0, 1, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, p, normal, true, true);
                this.m_SimplePhysical.Outputs.Add("TaperCone", nozzle);

                p.Set(0, -this.parFace3toCenter, 0);
                normal.Set(0, -1, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, p, normal, true, true);
                this.m_SimplePhysical.Outputs.Add("BranchNozLen", nozzle);

                // The box spans the port faces in X and Y and half their sum either side in Z.
                // Example: Face1toCenter 0.3 and Face3toCenter 0.2 give z from −0.25 to 0.25.
                Position p1 = new Position(-this.parFace1toCenter, -this.parFace3toCenter, -(this.parFace1toCenter + this.parFace3toCenter) / 2);
                Position p2 = new Position(this.parFace1toCenter, this.parFace3toCenter, (this.parFace1toCenter + this.parFace3toCenter) / 2);
                Projection3d box2 = Graphics3D.CreateBox(p1, p2);
                this.m_SimplePhysical.Outputs.Add("BranchNozLen1", box2);

                // The insulation box grows only in Z, by InsulationThickness on each side, and
                // keeps the port faces as its X and Y limits; it is stored as Port1Insulation, the
                // only insulation output of this branch.
                p1.Set(-this.parFace1toCenter, -this.parFace3toCenter, -(this.parFace1toCenter + this.parFace3toCenter) / 2 - this.parInsulationThickness);
                p2.Set(this.parFace1toCenter, this.parFace3toCenter, (this.parFace1toCenter + this.parFace3toCenter) / 2 + this.parInsulationThickness);
                Projection3d box3 = Graphics3D.CreateBox(p1, p2);
                this.m_Insulation.Outputs.Add("Port1Insulation", box3);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Like base 1: each nozzle is placed at its face, and each branch nozzle is at least as
        /// long as its port's thickness. Ports 3 and 4 reuse the Port1 variables.
        /// </summary>
        private void RunPDB3581(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Two sets of port variables serve all four ports: the Port1 set is refilled for port
            // 3, port 4 and port 1 again, so each value must be used before the next read replaces
            // it.
            double Port1Diameter = 0;
            double Port1FlangeThickness = 0;
            double Port1FlangeDiameter = 0;
            double Port1CptOffset = 0;
            double Port1Depth = 0;
            double Port2Diameter = 0;
            double Port2FlangeThickness = 0;
            double Port2FlangeDiameter = 0;
            double Port2CptOffset = 0;
            double Port2Depth = 0;
            try
            {
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
            Position P1 = new Position(-this.parFace1toCenter, 0, 0);
            Vector normal = new Vector(-1, 0, 0);
            // Port 1 nozzle reaches from its face to the origin, as in base 1.
            PipeNozzle port1 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, P1, normal, this.parFace1toCenter, true, true);
            this.m_SimplePhysical.Outputs.Add("MainNozwithLen", port1);

            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref Port2Diameter, ref Port2FlangeThickness, ref Port2FlangeDiameter, ref Port2CptOffset, ref Port2Depth, true);
            P1.Set(this.parFace2toCenter, 0, 0);
            normal.Set(1, 0, 0);
            // Port 2 is a plain nozzle; the ruled reducer supplies the run from the origin to port
            // 2's flange back face.
            PipeNozzle port2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, P1, normal, true, true);
            this.m_SimplePhysical.Outputs.Add("Nozzle", port2);
            // The reducer reads Port1Diameter and Port2FlangeThickness while they still hold port
            // 1 and port 2 data, before the Port1 set is refilled for port 3.
            Circle3d geomCirc1 =
                    Graphics3D.CreateCircle(
                                    new Position(0d, 0d, 0d),
                                    new Vector(1d, 0d, 0d),
                                    Port1Diameter * 0.5);
            Circle3d circle1 =
                Graphics3D.CreateCircle(
                                new Position(this.parFace2toCenter - Port2FlangeThickness, 0d, 0d),
                                new Vector(1d, 0d, 0d),
                                Port2Diameter * 0.5);
            Ruled3d ruled1 =
                Graphics3D.CreateRuledSurface(
                                geomCirc1,
                                circle1,
                                true);
            this.m_SimplePhysical.Outputs.Add("TaperCone", ruled1);

            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
            P1.Set(0, this.parFace3toCenter, 0);
            normal.Set(0, 1, 0);
            // Example: Face3toCenter 0.01 and flange thickness 0.03 give a nozzle length of 0.03,
            // longer than the distance to the origin.
            double t = Math.Max(this.parFace3toCenter ,  Port1FlangeThickness);
            PipeNozzle port3 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, P1, normal, t, true, true);
            this.m_SimplePhysical.Outputs.Add("BranchNozLen", port3);

            UtilityFunctions.GetPipingPortData(4, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
            P1.Set(0, -this.parFace4toCenter, 0);
            normal.Set(0, -1, 0);
            // Port 4's nozzle takes the larger of Face4toCenter and port 4's flange thickness,
            // just read into the Port1 set.
            t = this.parFace4toCenter;
            t = Math.Max(t ,  Port1FlangeThickness);
            PipeNozzle port4 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 4, P1, normal, t, true, true);
            this.m_SimplePhysical.Outputs.Add("BranchNozLen1", port4);

            // Insulation
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
            // Port-1 data was read again just before this, replacing port 4's values. The flange
            // insulation reaches inward by thickness plus insulation; when the thickness is at or
            // below 0 the end is placed 0.0001 inside the face with no insulation added.
            Position P1_Ins = new Position(-this.parFace1toCenter, 0, 0);
            Position P2_Ins = new Position(-(this.parFace1toCenter - Port1FlangeThickness - this.parInsulationThickness), 0, 0);
            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Port1FlangeThickness ,  0))
            {
                P2_Ins.Set(-(this.parFace1toCenter - 0.0001), 0, 0);
            }
            // The flange diameter replaces the pipe diameter only when it is larger; both get
            // twice the insulation added.
            double Ins_port1Dia = Port1Diameter + this.parInsulationThickness * 2;
            if (UtilityFunctions.CompareDoubleGreaterThan(Port1FlangeDiameter , Port1Diameter))
                Ins_port1Dia = Port1FlangeDiameter + this.parInsulationThickness * 2;
            Projection3d Port1Insulation = Graphics3D.CreateCylinder(P1_Ins, P2_Ins, Ins_port1Dia, true);
            this.m_Insulation.Outputs.Add("Port1Insulation", Port1Insulation);

            // Main Body Insulation
            P1_Ins.Set(-(this.parFace1toCenter - Port1FlangeThickness), 0, 0);
            P2_Ins.Set(0, 0, 0);
            double Ins_Header_Dia = Port1Diameter + this.parInsulationThickness * 2;
            Projection3d ProjectionHeader = Graphics3D.CreateCylinder(P1_Ins, P2_Ins, Ins_Header_Dia, true);
            this.m_Insulation.Outputs.Add("MainBodyInsul", ProjectionHeader);

            // port2 Ins
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref Port2Diameter, ref Port2FlangeThickness, ref Port2FlangeDiameter, ref Port2CptOffset, ref Port2Depth, true);
            // Port 2 data is read again before its insulation, with the same 0.0001 placement for
            // a thickness at or below 0.
            P1_Ins.Set(this.parFace2toCenter, 0, 0);
            P2_Ins.Set(this.parFace2toCenter - Port2FlangeThickness - this.parInsulationThickness, 0, 0);
            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Port2FlangeThickness ,  0))
            {
                P2_Ins.Set(this.parFace2toCenter - 0.0001, 0, 0);
            }
            double Ins_port2Dia = Port2Diameter + this.parInsulationThickness * 2;
            if (UtilityFunctions.CompareDoubleGreaterThan(Port2FlangeDiameter ,  Port2Diameter))
                Ins_port2Dia = Port2FlangeDiameter + this.parInsulationThickness * 2;
            Projection3d Port2Insulation = Graphics3D.CreateCylinder(P1_Ins, P2_Ins, Ins_port2Dia, true);
            this.m_Insulation.Outputs.Add("Port2Insulation", Port2Insulation);

            // Main Taper Cone
            Port1Diameter += this.parInsulationThickness * 2;
            Port2Diameter += this.parInsulationThickness * 2;
            Circle3d circle2 =
                    Graphics3D.CreateCircle(
                                    new Position(0d, 0d, 0d),
                                    new Vector(1d, 0d, 0d),
                                    Port1Diameter * 0.5);
            Circle3d circle3 =
                Graphics3D.CreateCircle(
                                new Position(this.parFace2toCenter - Port2FlangeThickness, 0d, 0d),
                                new Vector(1d, 0d, 0d),
                                Port2Diameter * 0.5);
            Ruled3d ruled2 =
                Graphics3D.CreateRuledSurface(
                                circle2,
                                circle3,
                                true);
            this.m_Insulation.Outputs.Add("TaperConeInsul", ruled2);

            // Branch port3
            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
            // The Port1 set now holds port 3's data; its flange insulation and branch leg on +Y
            // follow the port-1 pattern.
            P1_Ins.Set(0, this.parFace3toCenter, 0);
            P2_Ins.Set(0, this.parFace3toCenter - Port1FlangeThickness - this.parInsulationThickness, 0);
            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Port1FlangeThickness ,  0))
            {
                P2_Ins.Set(0, this.parFace3toCenter - 0.0001, 0);
            }
            double Ins_port3Dia = Port1Diameter + this.parInsulationThickness * 2;
            if (UtilityFunctions.CompareDoubleGreaterThan(Port1FlangeDiameter ,  Port1Diameter))
                Ins_port3Dia = Port1FlangeDiameter + this.parInsulationThickness * 2;
            Projection3d Port3Insulation = Graphics3D.CreateCylinder(P1_Ins, P2_Ins, Ins_port3Dia, true);
            this.m_Insulation.Outputs.Add("Port3Insulation", Port3Insulation);

            // Branch Cross Body Replaced from Standard Insulation Attribute
            P1_Ins.Set(0, this.parFace3toCenter - Port1FlangeThickness, 0);
            // Branch leg from port 3's flange back face to the origin at the pipe diameter plus
            // twice the insulation.
            P2_Ins.Set(0, 0, 0);
            double Ins_Header1_Dia = Port1Diameter + this.parInsulationThickness * 2;
            Projection3d ProjectionHeader1 = Graphics3D.CreateCylinder(P1_Ins, P2_Ins, Ins_Header1_Dia, true);
            this.m_Insulation.Outputs.Add("BranchInsulation", ProjectionHeader1);

            // Branch Port4 Insulation

            UtilityFunctions.GetPipingPortData(4, pipeComponent, ref Port1Diameter, ref Port1FlangeThickness, ref Port1FlangeDiameter, ref Port1CptOffset, ref Port1Depth, true);
            double face4toCenter = this.parFace4toCenter;
            P1_Ins.Set(0, -face4toCenter, 0);
            P2_Ins.Set(0, -(face4toCenter - Port1FlangeThickness - this.parInsulationThickness), 0);
            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Port1FlangeThickness ,  0))
            {
                P2_Ins.Set(0, -(face4toCenter - 0.0001), 0);
            }
            double Ins_port4Dia = Port1Diameter + this.parInsulationThickness * 2;
            if (UtilityFunctions.CompareDoubleGreaterThan(Port1FlangeDiameter ,  Port1Diameter))
                Ins_port4Dia = Port1FlangeDiameter + this.parInsulationThickness * 2;
            Projection3d Port4Insulation = Graphics3D.CreateCylinder(P1_Ins, P2_Ins, Ins_port4Dia, true);
            this.m_Insulation.Outputs.Add("Port4Insulation", Port4Insulation);
            // Leg from port 4's flange back face to the origin, stored as BranchInsulation1.
            P1_Ins.Set(0, -(face4toCenter - Port1FlangeThickness), 0);
            P2_Ins.Set(0, 0, 0);
            double Ins_Header4_Dia = Port1Diameter + this.parInsulationThickness * 2;
            Projection3d Header4 = Graphics3D.CreateCylinder(P1_Ins, P2_Ins, Ins_Header4_Dia, true);
            this.m_Insulation.Outputs.Add("BranchInsulation1", Header4);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the flange insulation diameter and length for one port. The diameter is the
        /// larger of the pipe and flange diameters plus twice InsulationThick. The length is the
        /// flange thickness plus InsulationThick, or 0.0001 when the thickness is zero. Example:
        /// diameter 0.1, flange diameter 0.12, flange thickness 0.02 and InsulationThick 0.05 give
        /// 0.22 and 0.07.
        /// </summary>
        private void GetInsDiaAndThick(int portIndex, PipeComponent pipeComponent, SP3DConnection connection, ref double insDia, ref double insPortThick, double InsulationThick)
        {
            // Local receivers for the five port values; the diameter, flange thickness and flange
            // diameter feed the two results.
            double pipeDia = 0;
            double flangeThickness = 0;
            double flangeDia = 0;
            double cptOffset = 0;
            double depth = 0;
            try
            {
                UtilityFunctions.GetPipingPortData(portIndex,
                                                    pipeComponent,
                                                    ref pipeDia,
                                                    ref flangeThickness,
                                                    ref flangeDia,
                                                    ref cptOffset,
                                                    ref depth, true);

                // Callers cap the returned length at their face-to-origin distance, L1, H,
                // FacetoCenter or BranchFacetoCenter, so the flange insulation ends at the origin
                // at most.
                insDia = System.Math.Max(pipeDia, flangeDia) + 2 * InsulationThick;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness, 0))
                {
                    insPortThick = 0.0001;
                }
                else
                {
                    insPortThick = flangeThickness + InsulationThick;
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Finds a port definition by index: scans PortDefinitions in order and returns the first
        /// entry whose PortIndex equals index, or null when none matches.
        /// </summary>
        private static PipePortDef GetPipePortDefintion(PipeComponent pipePart, int index)
        {
            PipePortDef portDefintion = null;

            foreach (PipePortDef item in pipePart.PortDefinitions)
            {
                if (item.PortIndex == index)
                {
                    portDefintion = item;
                    break;
                }
            }
            return portDefintion;
        }
    }
}
