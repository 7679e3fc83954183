/*
 * Builds the 3D outputs of a three-port pipe lateral from its catalog inputs. ConstructOutputs
 * copies every input into the par* fields, reads the part's PartDataBasis and hands off to one of
 * five Run methods. Each Run method reads port data through UtilityFunctions.GetPipingPortData and
 * adds nozzles and solids to the Physical and Insulation aspects. The header runs along X through
 * the origin and the branch lies in the XY plane at an angle. The par* fields are shared state:
 * ConstructOutputs must fill them before any Run method reads them, and
 * RunPDB1_13_608_609_610_2095_2096 may overwrite parBodyOutsideDia for the rest of that call.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Common.Exceptions;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /// <summary>
    /// ProgId: Lateral.Lateral
    /// Lateral symbol prepared for Catalog Intiative
    /// </summary>
    [SymbolVersion("1.0.0.1")]
    [VariableOutputs]
    [CacheOption(CacheOptionType.Shared)]
    public class Lateral : CustomSymbolDefinition
    {        
        //Declare the parameters on the symbol
        
        double parFacetoFace;
        /// <summary>
        /// Working copies of the inputs below, filled at the start of ConstructOutputs. The Run
        /// methods read these fields and not the InputDouble members, so a value derived in one
        /// step, such as the default body diameter for PDB 2095 and 2096, is what later steps see.
        /// </summary>
        double parFace2toBranch;
        double parInsulationThickness;
        double parSeattoSeat;
        double parSeat1toCenter;
        double parSeat3toCenter;
        double parFace1toCenter;
        double parFace2toCenter;
        double parFace3toCenter;
        double parAngle;
        double parBodyOutsideDia;
        double parPorttoPortOffset;
        double parRadius;
        double parA;
        
        /// <summary>
        /// Defines all the inputs for the symbol
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        /// <summary>
        /// The first attribute argument is the input's index: the catalog part is index 1 and the
        /// doubles follow as 2 through 15 in declaration order. The value after the description is
        /// the default, 0.0 for most inputs here.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face", 0.0, true)]
        public InputDouble m_FacetoFace;
        [InputDouble(3, "Face2toBranch", "Face2 to Center", 0.0, true)]
        public InputDouble m_Face2toBranch;
        /// <summary>
        /// Insulation thickness is added on each side of every insulated diameter, so the default
        /// of 0.025 grows a 0.1 diameter to 0.15.
        /// </summary>
        [InputDouble(4, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;
        [InputDouble(5, "SeattoSeat", "Seat to Seat", 0.0, true)]
        public InputDouble m_SeattoSeat;
        [InputDouble(6, "Seat1toCenter", "Seat 1 to Center", 0.0, true)]
        public InputDouble m_Seat1toCenter;
        [InputDouble(7, "Seat3toCenter", "Seat 3 to Center", 0.0, true)]  
        public InputDouble m_Seat3toCenter;
        [InputDouble(8, "Face1toCenter", "Face 1 to Center", 0.0, true)]
        public InputDouble m_Face1toCenter;
        [InputDouble(9, "Face2toCenter", "Face 2 to Center", 0.0, true)]
        public InputDouble m_Face2toCenter;
        [InputDouble(10, "Face3toCenter", "Face 3 to Center", 0.0, true)]
        public InputDouble m_Face3toCenter;
        /// <summary>
        /// The default 0.7853981633974483 is π/4 in radians. It goes straight into Math.Cos and
        /// Math.Sin, so any value given here must also be in radians.
        /// </summary>
        [InputDouble(11, "Angle", "Trim Angle", 0.7853981633974483, true)]
        public InputDouble m_Angle;
        [InputDouble(12, "BodyOutsideDia", "Body Outside Diameter", 0.0, true)]
        public InputDouble m_BodyOutsideDia;
        /// <summary>
        /// Used as the branch's lateral offset B by PDB 2126 to 2130 and in the origin shift that
        /// places port 1's face.
        /// </summary>
        [InputDouble(13, "PorttoPortOffset", "port to port offset", 0.0, true)]
        public InputDouble m_PorttoPortOffset;
        /// <summary>
        /// Read only by PDB 2127. There, when no body diameter is given and Radius is above
        /// 0.000001, the body diameter L is derived from Radius.
        /// </summary>
        [InputDouble(14, "Radius", "Radius", 0.0, true)] 
        public InputDouble m_Radius;
        /// <summary>
        /// Read only by PDB 2128 and 2130, both in the bend radius formula and in the origin shift.
        /// </summary>
        [InputDouble(15, "A", "Dimension A", 0.0,true)]        
        public InputDouble m_A;

        /// <summary>
        /// Defines all the physical aspect outputs.
        /// </summary>
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("PNoz3", "Nozzle 3")]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Defines all the insulation aspect outputs.
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedBody", "Insulated Body")]       
        [SymbolOutput("InsulatedPort1", "Insulated Port1")]
        [SymbolOutput("InsulatedPort2", "Insulated Port2")]
        [SymbolOutput("InsulatedBranch", "Insulated Branch")]
        [SymbolOutput("InsulatedPort3", "Insulated Port3")]       
        public AspectDefinition m_Insulation;

        /// <summary>
        /// regular constructor
        /// </summary>
        public Lateral()
        {
            // Loading happens in the constructor, so it comes before any call to ConstructOutputs
            // on this instance.
            CommonSymbolFunctionLoader.Load();
        }

       /// <summary>
       /// Construction of all the outputs for the symbol
       /// </summary>
        protected override void ConstructOutputs()
        {
            // Evaluate parameters
            parFacetoFace = m_FacetoFace.Value;
            parFace2toBranch = m_Face2toBranch.Value;
            parInsulationThickness = m_InsulationThickness.Value;
            parSeattoSeat = m_SeattoSeat.Value;
            parSeat1toCenter = m_Seat1toCenter.Value;
            parSeat3toCenter = m_Seat3toCenter.Value;
            parFace1toCenter = m_Face1toCenter.Value;
            parFace2toCenter = m_Face2toCenter.Value;
            parFace3toCenter = m_Face3toCenter.Value;
            parAngle = m_Angle.Value;
            parBodyOutsideDia = m_BodyOutsideDia.Value;
            parPorttoPortOffset = m_PorttoPortOffset.Value;
            parRadius = m_Radius.Value;
            parA = m_A.Value;
            
            // Every input has been copied to its field at this point, so any Run method may read
            // any par* value.
            try
            {
                // Get the Component and Part occurrence
                PipeComponent pipeComponent = (PipeComponent)this.partFclt.Value;
                SP3DConnection connection = this.OccurrenceConnection;

                // The PDB chooses the geometry recipe. Several values share one method, and that
                // method switches on the same PartDataBasis again to choose its dimensions.
                int partDataBasis = pipeComponent.PartDataBasis;
                switch (partDataBasis)
                {
                    // These seven PDBs share one layout: three face offsets are computed first,
                    // then ports 1 and 2 are placed on the X axis and port 3 along Angle.
                    case 1:
                    case 13:
                    case 608:
                    case 609:
                    case 610:
                    case 2095:
                    case 2096:
                        this.RunPDB1_13_608_609_610_2095_2096(pipeComponent, connection);
                        break;
                    // PDB 2088 places its ports from seat dimensions, and its branch leans toward
                    // the port 1 side.
                    case 2088:
                        this.RunPDB2088(pipeComponent, connection);
                        break;                                                
                    // PDB 2114 uses port data for ports 1 and 2 only.
                    case 2114:
                        this.RunPDB2114(pipeComponent, connection);
                        break;                    
                    // PDB 2126 to 2130 build the branch as a 20 degree bend swept from the header.
                    case 2126:
                    case 2127:
                    case 2128:
                    case 2129:
                    case 2130:
                        this.RunPDB2126_to_2130(pipeComponent, connection);
                        break;
                    // PDB 3580 joins ports 1 and 2 with a cone, so the two header ends may differ
                    // in size.
                    case 3580:
                        this.RunPDB3580(pipeComponent, connection);
                        break;
                    default:
                        // This throws before any output has been added, so an unsupported PDB
                        // produces no partial graphics.
                        throw new SymbolErrorException("This symbol does not support PDB " + partDataBasis, null);
                }
            }
            catch (Exception)
            {
                // The bare throw passes any failure, including the unsupported PDB error above, to
                // the caller with its stack unchanged.
                throw;
            }
        }

        /// <summary>
        /// Turns the PDB's dimensions into three distances from the center: nozzleOffset1 to port 1
        /// on -X, nozzleOffset2 to port 2 on +X, and nozzleOffset3 to port 3 along parAngle. From
        /// these it places the nozzles, draws a body for the fabricated PDBs 2095 and 2096, and
        /// then draws five insulation cylinders.
        /// </summary>
        void RunPDB1_13_608_609_610_2095_2096(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double port1Diameter = 0.0, port1FlangeThickness = 0.0, port1FlangeDiameter = 0.0, port1CptOffset = 0, port1Depth = 0.0;
            double port2Diameter = 0.0, port2FlangeThickness = 0.0, port2FlangeDiameter = 0.0, port2CptOffset = 0, port2Depth = 0.0;
            double port3Diameter = 0.0, port3FlangeThickness = 0.0, port3FlangeDiameter = 0.0, port3CptOffset = 0, port3Depth = 0.0;
            
            // All three ports are read before the switch because PDB 610 needs their depths to
            // compute offsets, and the insulation below needs the flange thicknesses and
            // diameters.
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1Diameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref port1CptOffset, ref port1Depth, true);
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref port2CptOffset, ref port2Depth, true);
            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Diameter, ref port3FlangeThickness, ref port3FlangeDiameter, ref port3CptOffset, ref port3Depth, true);
            // Each PDB routed to this method has a case in the switch below, so every offset is
            // assigned before use.
            double nozzleOffset1 = 0, nozzleOffset2 = 0, nozzleOffset3 = 0;
           
            // This reads the same PartDataBasis the dispatcher switched on, so it is one of the
            // seven values handled below.
            int PDB = pipeComponent.PartDataBasis;
            
            //Calculation the Parameter according to the PDB
            switch (PDB)
            {
                // Port 1 sits at FacetoFace less Face2toBranch, and ports 2 and 3 share the
                // Face2toBranch distance. For example, FacetoFace 0.4 and Face2toBranch 0.1 give
                // offsets 0.3, 0.1 and 0.1.
                case 1:
                    this.CheckParameterForZeroValues("FacetoFace", "Face2toBranch");
                    nozzleOffset1 = parFacetoFace - parFace2toBranch;
                    nozzleOffset2 = parFace2toBranch;
                    nozzleOffset3 = parFace2toBranch;
                  break;
                case 13:
                    // Ports 2 and 3 both take Face2toCenter, so the branch face sits as far from
                    // the center as port 2's face.
                    this.CheckParameterForZeroValues("Face1toCenter", "Face2toCenter");
                    nozzleOffset1 = parFace1toCenter;
                    nozzleOffset2 = parFace2toCenter;
                    nozzleOffset3 = parFace2toCenter;
                  break;
                // Port 2's distance is the remainder of FacetoFace. For example, FacetoFace 0.5
                // and Face1toCenter 0.2 give nozzleOffset2 0.3, while the branch uses its own
                // Face3toCenter.
                case 608:
                    this.CheckParameterForZeroValues("Face1toCenter", "FacetoFace", "Face3toCenter");
                    nozzleOffset1 = parFace1toCenter;
                    nozzleOffset2 = parFacetoFace - nozzleOffset1;
                    nozzleOffset3 = parFace3toCenter;
                  break;
                case 609:
                    // Only Face3toCenter is named in the check here, although all three
                    // Face*toCenter values are used as given.
                    this.CheckParameterForZeroValues("Face3toCenter");
                    nozzleOffset1 = parFace1toCenter;
                    nozzleOffset2 = parFace2toCenter;
                    nozzleOffset3 = parFace3toCenter;
                  break;
                case 610:
                    this.CheckParameterForZeroValues("SeattoSeat");
                    // For PDB 610, seat dimensions are turned into face offsets by adding each
                    // port's depth. Port 2's seat distance is SeattoSeat less
                    // Seat1toCenter.
                    nozzleOffset1 = parSeat1toCenter + port1Depth;
                    // Example: SeattoSeat 0.4, Seat1toCenter 0.15 and port2Depth 0.02 give
                    // nozzleOffset2 = 0.25 + 0.02 = 0.27.
                    nozzleOffset2 = (parSeattoSeat - parSeat1toCenter) + port2Depth;
                    nozzleOffset3 = parSeat3toCenter + port3Depth;
                  break;
                case 2095:
                    // A body diameter that compares equal to zero is replaced by 1.2 times port
                    // 1's diameter, so 0.1 becomes 0.12. The field keeps the new value, and the
                    // body cylinders below use it.
                    if (UtilityFunctions.CompareDoubleEqualTo(parBodyOutsideDia, 0))
                        parBodyOutsideDia = port1Diameter * 1.2;
                    nozzleOffset1 = parFace1toCenter;
                    // For PDB 2095, port 2's distance is the rest of FacetoFace after
                    // Face1toCenter, the same rule as PDB 608.
                    nozzleOffset2 = parFacetoFace - parFace1toCenter;
                    nozzleOffset3 = parFace3toCenter;
                  break;  
                case 2096:
                    // PDB 2096 takes the same default body diameter as 2095 but reads all three
                    // offsets directly.
                    if (UtilityFunctions.CompareDoubleEqualTo(parBodyOutsideDia, 0))
                        parBodyOutsideDia = port1Diameter * 1.2;
                    nozzleOffset1 = parFace1toCenter;
                    nozzleOffset2 = parFace2toCenter;
                    nozzleOffset3 = parFace3toCenter;
                  break;  
            }

            // origin and endPoint are reused through the rest of the method and are reset with Set
            // before each solid.
            Position origin = new Position(0, 0, 0);
            Position endPoint = new Position(0, 0, 0);
            double nozzleLength;
            // Fabricated PDBs give every nozzle a short stub of 5% of nozzleOffset1, so 0.2 gives
            // 0.01. The cast PDBs give nozzle 1 a length that runs from its face to port 2's
            // flange: offsets 0.3 and 0.1 with a 0.02 flange give 0.38, and that nozzle then forms
            // the header body.
            if ( PDB == 2095 || PDB == 2096)
                nozzleLength = nozzleOffset1*0.05;
            else
                nozzleLength = nozzleOffset1 + nozzleOffset2 - port2FlangeThickness;
            // Create Physical Nozzle
            PipeNozzle physicalNoz = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-nozzleOffset1, 0, 0), new Vector(-1, 0, 0), nozzleLength, true, true);
            // Nozzle 1 is added for both families. The other two nozzles depend on whether the
            // body is drawn separately.
            m_Physical.Outputs.Add("PNoz1", physicalNoz);

            // The header and branch body are drawn as cylinders of parBodyOutsideDia between the
            // inner ends of the three stub nozzles.
            if (PDB == 2095 || PDB == 2096)
            {   //Fabricated sample
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(nozzleOffset2, 0, 0), new Vector(1, 0, 0), nozzleLength, true, true));
                // Port 3's face sits nozzleOffset3 along the Angle direction. With offset 0.2 and
                // π/4 it lands at (0.1414, 0.1414) and points away from the center.
                m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(nozzleOffset3 * Math.Cos(parAngle), nozzleOffset3 * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), nozzleLength, true, true));
                
                //Draw main pipe
                origin.Set(-nozzleOffset1 + nozzleLength, 0, 0);
                // The header runs from nozzle 1's inner end to nozzle 2's inner end, so the body
                // meets both stubs without overlap.
                endPoint.Set(nozzleOffset2 - nozzleLength, 0, 0);
                m_Physical.Outputs.Add("MainPipe", Graphics3D.CreateCylinder(origin, endPoint, parBodyOutsideDia, true));
                
                //Draw Branch
                origin.Set(0, 0, 0);
                // The branch body starts at the center and stops nozzleLength short of port 3's
                // face, where the port 3 stub begins.
                endPoint.Set((nozzleOffset3 - nozzleLength) * Math.Cos(parAngle), (nozzleOffset3 - nozzleLength) * Math.Sin(parAngle), 0);
                Projection3d Branch = Graphics3D.CreateCylinder(origin, endPoint, parBodyOutsideDia, true);
                m_Physical.Outputs.Add("Brach", Branch);
            }
            else
            {   //Casted
                // Port 2 has no length here because nozzle 1 already spans the header. Port 3's
                // nozzle is nozzleOffset3 long, so it reaches from its face back to the center and
                // forms the branch.
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(nozzleOffset2, 0, 0), new Vector(1, 0, 0), true, true));
                m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3,
                    new Position(nozzleOffset3 * Math.Cos(parAngle), nozzleOffset3 * Math.Sin(parAngle), 0),
                    new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), nozzleOffset3, true, true));
            }
            
            // Insulation

            // Body of the lateral (grip pipe)
            double parGripPipeOD = port1Diameter + parInsulationThickness * 2;
            // The body insulation spans from the inner face of flange 1 to the inner face of
            // flange 2, with OD equal to port 1's diameter plus twice the insulation thickness.
            origin.Set(-(nozzleOffset1 - port1FlangeThickness), 0, 0);
            endPoint.Set(nozzleOffset2 - port2FlangeThickness, 0, 0);
            Projection3d instGripPipe = Graphics3D.CreateCylinder(origin, endPoint, parGripPipeOD, true);
            m_Insulation.Outputs.Add("InsulatedBody", instGripPipe);

            // Insulated Port 1
            double instLength = nozzleOffset1 + nozzleOffset2;
            // Raising the flange thickness to at least 0.0001 keeps the port 1 insulation cylinder
            // from having zero length when both flange and insulation thickness are zero. The body
            // cylinder above was drawn before this raise.
            port1FlangeThickness = Math.Max(port1FlangeThickness, 0.0001);
            origin.Set(-nozzleOffset1, 0, 0);
            // The insulation extends inward by flange plus insulation thickness but no further
            // than the full header length. For example, offsets 0.05 and 0.05 with a 0.03 flange
            // and 0.1 insulation give 0.13, which is capped at 0.1.
            endPoint.Set(-(nozzleOffset1 - Math.Min(port1FlangeThickness + parInsulationThickness, instLength)), 0, 0);
            parGripPipeOD = port1Diameter + parInsulationThickness * 2;
            // The flange diameter is used when it is larger than the pipe diameter, so the
            // insulation covers the flange. For example, pipe 0.1, flange 0.2 and insulation 0.025
            // give 0.25.
            parGripPipeOD = Math.Max(port1FlangeDiameter, port1Diameter) + parInsulationThickness * 2;
            Projection3d instPort1 = Graphics3D.CreateCylinder(origin, endPoint, parGripPipeOD, true);
            m_Insulation.Outputs.Add("InsulatedPort1", instPort1);

            // Insulated Port 2
            port2FlangeThickness = Math.Max(port2FlangeThickness, 0.0001);
            origin.Set(nozzleOffset2, 0, 0);
            // This mirrors port 1 from the +X face, and the run is capped by the same header
            // length.
            endPoint.Set(nozzleOffset2 - Math.Min(port2FlangeThickness + parInsulationThickness, instLength), 0, 0);
            parGripPipeOD = Math.Max(port2Diameter, port2FlangeDiameter) + parInsulationThickness * 2;
            Projection3d instPort2 = Graphics3D.CreateCylinder(origin, endPoint, parGripPipeOD, true);
            m_Insulation.Outputs.Add("InsulatedPort2", instPort2);

            // Insulated Branch
            port3FlangeThickness = Math.Max(port3FlangeThickness, 0.0001);
            // Branch insulation is sized from port 3's pipe diameter and runs from the center to
            // the inner face of port 3's flange.
            parGripPipeOD = port3Diameter + parInsulationThickness * 2;
            Position endpoint = new Position((nozzleOffset3 - port3FlangeThickness) * Math.Cos(parAngle), (nozzleOffset3 - port3FlangeThickness) * Math.Sin(parAngle), 0);
            Projection3d instBranch = Graphics3D.CreateCylinder(new Position(0, 0, 0), endpoint, parGripPipeOD, true);
            m_Insulation.Outputs.Add("InsulatedBranch", instBranch);

            // Insulated Port 3
            origin.Set(nozzleOffset3 * Math.Cos(parAngle), nozzleOffset3 * Math.Sin(parAngle), 0);
            // The port 3 insulation starts at the port face and steps back toward the center by
            // flange plus insulation thickness.
            endPoint.Set((nozzleOffset3 - port3FlangeThickness - (parInsulationThickness)) * Math.Cos(parAngle), (nozzleOffset3 - port3FlangeThickness - (parInsulationThickness)) * Math.Sin(parAngle), 0);
            // If that step would pass the center, the end is moved to the origin instead. For
            // example, offset 0.05 with a 0.03 flange and 0.025 insulation gives 0.055 > 0.05, so
            // the cylinder ends at the center.
            if (UtilityFunctions.CompareDoubleGreaterThan(port3FlangeThickness + parInsulationThickness, nozzleOffset3))
            {
                endPoint.Set(0, 0, 0);
            }
            parGripPipeOD = Math.Max(port3FlangeDiameter, port3Diameter) + parInsulationThickness * 2;
            Projection3d instBranchPort = Graphics3D.CreateCylinder(origin, endPoint, parGripPipeOD, true);
            m_Insulation.Outputs.Add("InsulatedPort3", instBranchPort);
        }
        /// <summary>
        /// Lays out the lateral from seat distances plus port depths. The header runs from
        /// -(Seat1toCenter + port1Depth) to Seat3toCenter + port2Depth. The branch is measured from
        /// the -X axis, so its unit direction is (-cos, sin), which leans toward port 1.
        /// </summary>
        void RunPDB2088(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double port1Diameter = 0.0, port1FlangeThickness = 0.0, port1FlangeDiameter = 0.0, port1CptOffset = 0.0, port1Depth = 0.0;
            double port2Diameter = 0.0, port2FlangeThickness = 0.0, port2FlangeDiameter = 0.0, port2CptOffset = 0.0, port2Depth = 0.0;
            double port3Diameter = 0.0, port3FlangeThickness = 0.0, port3FlangeDiameter = 0.0, port3CptOffset = 0.0, port3Depth = 0.0;

            try
            {
                // This check runs before any port data is read or geometry is built, and
                // Seat1toCenter sizes both the port 1 end and the branch.
                this.CheckParameterForZeroValues("Seat1toCenter");

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1Diameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref port1CptOffset, ref port1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref port2CptOffset, ref port2Depth, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Diameter, ref port3FlangeThickness, ref port3FlangeDiameter, ref port3CptOffset, ref port3Depth, true);

                // Draw the two cylinders of the body of the lateral
                Position pos1 = new Position(-(parSeat1toCenter + port1Depth), 0, 0);
                // Port 2's end uses Seat3toCenter, while port 3 below reuses Seat1toCenter. Header
                // and branch share port 1's diameter.
                Position pos2 = new Position(parSeat3toCenter + port2Depth, 0, 0);
                // Create Cylinder1
                m_Physical.Outputs.Add("Cylinder1", Graphics3D.CreateCylinder(pos1, pos2, port1Diameter, true));
                //Create Cylinder2              
                pos1.Set(0, 0, 0);
                // Example: Angle π/4 and a length of 0.2 place the branch end at (-0.1414,
                // 0.1414).
                pos2.Set(-(parSeat1toCenter + port1Depth) * Math.Cos(parAngle), (parSeat1toCenter + port1Depth) * Math.Sin(parAngle), 0);
                m_Physical.Outputs.Add("Cylinder2", Graphics3D.CreateCylinder(pos1, pos2, port1Diameter, true));

                // Create the physical nozzles
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parSeat1toCenter - port1CptOffset, 0, 0),
                                new Vector(-1, 0, 0), false, true));
                // Each nozzle sits at its seat distance plus that port's connect-point offset,
                // measured outward along its own direction.
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parSeat3toCenter + port2CptOffset, 0, 0),
                                new Vector(1, 0, 0), false, true));
                m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position((-parSeat1toCenter - port3CptOffset) * Math.Cos(parAngle),
                                (parSeat1toCenter + port3CptOffset) * Math.Sin(parAngle), 0), new Vector(-Math.Cos(parAngle), Math.Sin(parAngle), 0), false, true));

                // Insulation
                // Size the Insulation
                double dHead = parSeat1toCenter + port1Depth;
                double dRight = parSeat3toCenter + port2Depth;
                // The end insulation is flange plus insulation thickness long, or 0.0001 when the
                // flange thickness compares equal to zero. For example, a 0.02 flange and 0.025
                // insulation give 0.045.
                double dLeng = UtilityFunctions.CompareDoubleEqualTo(port1FlangeThickness, 0.0) ? 0.0001 : port1FlangeThickness + parInsulationThickness;
                double dDiam = Math.Max(port1Diameter, port1FlangeDiameter) + 2 * parInsulationThickness;     // Insulation OD

                // Check insulation thickness to fit into the length.
                dLeng = Math.Min(dHead, dLeng);

                // Insulated body  
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(new Position(-dHead, 0, 0), new Position(-(dHead - dLeng), 0, 0), dDiam, true));
                // Insulated Port_1

                dLeng = UtilityFunctions.CompareDoubleEqualTo(port2FlangeThickness, 0.0) ? 0.0001 : port2FlangeThickness + parInsulationThickness;
                // The same sizing is applied at port 2's end, capped by dRight.
                dLeng = Math.Min(dRight, dLeng);
               
                dDiam = Math.Max(port2Diameter, port2FlangeDiameter) + 2 * parInsulationThickness;
                // This cylinder sits at port 2's +X end, running inward from dRight.
                m_Insulation.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(new Position(dRight, 0, 0), new Position(dRight - dLeng, 0, 0), dDiam, true));
                // Insulated Port_2
                dHead = parSeat1toCenter + port3Depth;
                dLeng = UtilityFunctions.CompareDoubleEqualTo(port3FlangeThickness, 0.0) ? 0.0001 : port3FlangeThickness + parInsulationThickness;
                dLeng = Math.Min(dHead, dLeng);
                dDiam = Math.Max(port3Diameter, port3FlangeDiameter) + 2 * parInsulationThickness;
                pos1.Set(-dHead * Math.Cos(parAngle), dHead * Math.Sin(parAngle), 0);
                pos2.Set(-(dHead - dLeng) * Math.Cos(parAngle), (dHead - dLeng) * Math.Sin(parAngle), 0);
                m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(pos1, pos2, dDiam, true));
                // Insulated Port_3
                dDiam = port1Diameter + 2 * parInsulationThickness;
                pos1.Set(-(parSeat1toCenter + port1Depth - port1FlangeThickness), 0, 0);
                pos2.Set(dRight - port1FlangeThickness, 0, 0);
                m_Insulation.Outputs.Add("InsulatedPort3", Graphics3D.CreateCylinder(pos1, pos2, dDiam, true));

                // Insulated branch
                pos1.Set(0, 0, 0);
                pos2.Set(-parSeat1toCenter * Math.Cos(parAngle), parSeat1toCenter * Math.Sin(parAngle), 0);
                // The branch insulation reuses the header diameter set above and runs from the
                // center to Seat1toCenter along the branch.
                m_Insulation.Outputs.Add("InsulatedBranch", Graphics3D.CreateCylinder(pos1, pos2, dDiam, true));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds laterals whose branch is a swept bend. Psi is a fixed 20 degrees, R1RFmin is the
        /// bend radius, L is the body diameter and B is the branch's lateral offset. The physical
        /// pass places port 1's face at a shifted origin and draws end pieces, the body, nozzles,
        /// the bend, an optional straight and the branch end. The insulation pass then recomputes
        /// the same sizes and draws padded copies.
        /// </summary>
        void RunPDB2126_to_2130(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double port1Diameter = 0.0, port1FlangeThickness = 0.0, port1FlangeDiameter = 0.0, port1CptOffset = 0, port1Depth = 0.0;
            double port2Diameter = 0.0, port2FlangeThickness = 0.0, port2FlangeDiameter = 0.0, port2CptOffset = 0, port2Depth = 0.0;
            double port3Diameter = 0.0, port3FlangeThickness = 0.0, port3FlangeDiameter = 0.0, port3CptOffset = 0, port3Depth = 0.0;
            try
            {

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1Diameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref port1CptOffset, ref port1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref port2CptOffset, ref port2Depth, true);
                // Port 3 is read only for PDB 2126 to 2128. PDB 2129 and 2130 keep zero port 3
                // values and use port 2's data for the branch end, and for them no FacetoFace
                // check runs here.
                switch (pipeComponent.PartDataBasis)
                {
                    case 2126:
                        this.CheckParameterForZeroValues("FacetoFace");
                        UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Diameter, ref port3FlangeThickness, ref port3FlangeDiameter, ref port3CptOffset, ref port3Depth, true);
                      break;
                    case 2127:
                        this.CheckParameterForZeroValues("FacetoFace");
                        UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Diameter, ref port3FlangeThickness, ref port3FlangeDiameter, ref port3CptOffset, ref port3Depth, true);
                        break;
                    case 2128:
                        this.CheckParameterForZeroValues("FacetoFace");
                        UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Diameter, ref port3FlangeThickness, ref port3FlangeDiameter, ref port3CptOffset, ref port3Depth, true);
                        break;
                }
                double Psi, FtanPsi, cosPsi, sinPsi, Ts;
                // 20 degrees in radians is about 0.349, so tan ≈ 0.364, cos ≈ 0.940 and sin ≈
                // 0.342. Ts is 0.0125, the length used for the short end cylinders.
                Psi = 20.0 * Math.PI / 180.0;
                FtanPsi = Math.Tan(Psi);
                cosPsi = Math.Cos(Psi);
                sinPsi = Math.Sin(Psi);
                Ts = 12.5 * 0.001;

                // branchStraightLength is assigned only for PDB 2128 and 2130. For the other PDBs
                // it stays 0, which never exceeds Ts, so no straight branch cylinder is drawn.
                double R1RFmin = 0.0;
                double branchStraightLength = 0.0;
                double B = 0.0;
                double L = 0.0;
                if (pipeComponent.PartDataBasis == 2128 || pipeComponent.PartDataBasis == 2130)
                {
                    // Equipment Fitting Lateral, Weldolet lateral

                    B = parPorttoPortOffset;
                    // A body diameter at or below 0.000001 is replaced by 1.1 times port 1's
                    // diameter.
                    L = UtilityFunctions.CompareDoubleLessThanOrEqualTo(parBodyOutsideDia, 0.000001) ? 1.1 * port1Diameter : parBodyOutsideDia;
                    // Example: B 0.3, Face1toCenter 0.5 and A 0.1 give numerator 0.3 - 0.182 +
                    // 0.0364 = 0.1544 and denominator 1.7002, so R1RFmin ≈ 0.0908. The straight
                    // length is then (0.4 - 0.0908 × 0.658) / 0.940 ≈ 0.362.
                    R1RFmin = (((B - parFace1toCenter * FtanPsi) + parA * FtanPsi) / ((1 + cosPsi - FtanPsi) + (sinPsi * FtanPsi)));
                    // branchStraightLength is the length of straight branch beyond the bend. It is positive
                    // only while Face1toCenter exceeds A plus the bend's run. Further down, a
                    // straight cylinder is drawn only when it exceeds Ts.
                    branchStraightLength = (parFace1toCenter - parA - R1RFmin * (1 - sinPsi)) / cosPsi;
                }
                else
                {
                    //Equal stub Lateral
                    if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2129)
                    {
                        //Fabricated Sample / Weldolet Lateral

                        if (UtilityFunctions.CompareDoubleGreaterThan(parBodyOutsideDia, 0.000001))
                            L = parBodyOutsideDia;
                        else
                            L = 1.1 * port1Diameter;

                        B = parPorttoPortOffset;
                        // This R1RFmin makes R1RFmin × (1 + cosPsi) + Ts × sinPsi equal B, so the
                        // bend end plus the Ts end cylinder lands at Y = -B, where nozzle 3 sits.
                        // For example, B 0.3 gives (0.3 - 0.0043) / 1.940 ≈ 0.1525.
                        R1RFmin = ((B - Ts * sinPsi) / (1 + cosPsi));
                    }
                    else if (pipeComponent.PartDataBasis == 2127)
                    {
                        //Casted Fitting
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parBodyOutsideDia, 0.000001) && UtilityFunctions.CompareDoubleLessThanOrEqualTo(parRadius, 0.000001))
                        {
                            L = 1.1 * port1Diameter;
                            B = parPorttoPortOffset;
                            R1RFmin = ((B - Ts * sinPsi) / (1 + cosPsi));
                        }
                        else
                        {
                            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parBodyOutsideDia, 0.000001) && !UtilityFunctions.CompareDoubleLessThanOrEqualTo(parRadius, 0.000001))
                            {
                                B = parPorttoPortOffset;
                                // With no body diameter but a Radius, L is what remains of the
                                // bend radius after Radius, doubled. For example, B 0.3 and Radius
                                // 0.05 give L = 2 × (0.1525 - 0.05) ≈ 0.205, and R1RFmin returns
                                // to 0.1525.
                                L = 2 * ((B - Ts * sinPsi) / (1 + cosPsi) - parRadius);
                                R1RFmin = L / 2 + parRadius;
                            }
                            else
                            {
                                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parBodyOutsideDia, 0.000001) && UtilityFunctions.CompareDoubleLessThanOrEqualTo(parRadius, 0.000001))
                                {
                                    // Whenever a body diameter is given, it is used as L, whether
                                    // or not Radius is set.
                                    L = parBodyOutsideDia;
                                    B = parPorttoPortOffset;
                                    R1RFmin = ((B - Ts * sinPsi) / (1 + cosPsi));
                                }
                                else
                                {
                                    L = parBodyOutsideDia;
                                    B = parPorttoPortOffset;
                                    R1RFmin = ((B - Ts * sinPsi) / (1 + cosPsi));
                                }
                            }
                        }
                    }
                }
                Position origin = new Position(0, 0, 0);
                // The origin moves along -X so that port 1's face sits at origin.X and the bend
                // starts at the right distance. For example, FacetoFace 1.0, R 0.1525 and B 0.3
                // give -(0.2 + 0.052 + 0.821) ≈ -1.073. For PDB 2128/2130, A 0.1 and B 0.3 give
                // -(0.1 + 0.824) ≈ -0.924.
                if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2127 || pipeComponent.PartDataBasis == 2129)
                    origin.Set(origin.X - ((0.2 * parFacetoFace) + (R1RFmin * sinPsi) + (parPorttoPortOffset * (1 - Ts * sinPsi) / FtanPsi)), origin.Y, origin.Z);
                else if (pipeComponent.PartDataBasis == 2128 || pipeComponent.PartDataBasis == 2130)
                    origin.Set((origin.X - parA - parPorttoPortOffset / FtanPsi), origin.Y, origin.Z);


                //End cylinder 1  (pcEndCyl1)
                int iTempProxy = 0;
                // iTempProxy indexes the body name array in the insulation pass. The first end
                // cylinder is Ts long at port 1's face, with port 1's diameter.
                Position EndPoint = new Position(origin.X, origin.Y, origin.Z);
                Position Point2 = new Position(origin.X + (Ts), origin.Y, origin.Z);
                m_Physical.Outputs.Add("EndCylinder1", Graphics3D.CreateCylinder(EndPoint, Point2, port1Diameter, true));

                /* Body of the Lateral */
                EndPoint.Set(origin.X + (Ts), origin.Y, origin.Z);
                // PDB 2126 to 2128 stop the body Ts short of the far face, leaving room for a
                // second end cylinder. PDB 2129 and 2130 stop it L/2 short, where the rounded cap
                // begins.
                if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2127 || pipeComponent.PartDataBasis == 2128)
                {
                    // X + Facetoface - Ts
                    Point2.Set((origin.X + parFacetoFace) - (Ts), origin.Y, origin.Z);
                    // Body (Cylinder 2)
                    m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(EndPoint, Point2, L, true));

                    Point2.Set((origin.X + parFacetoFace) - (Ts), origin.Y, origin.Z); //Start for End cylinder 2
                }
                else if (pipeComponent.PartDataBasis == 2129 || pipeComponent.PartDataBasis == 2130)
                {
                    // X + FacetoFace - OutSideDia/2
                    Point2.Set((origin.X + parFacetoFace) - (L / 2), origin.Y, origin.Z);
                    // Body (Cylinder 2)
                    m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(EndPoint, Point2, L, true));

                    Point2.Set((origin.X + parFacetoFace) - (L / 2), origin.Y, origin.Z); //Start for End cylinder 2
                }
                // End cylinder 2

                EndPoint.Set((origin.X + parFacetoFace), origin.Y, origin.Z);
                // This far end cylinder covers the last Ts before port 2's face.
                if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2127 || pipeComponent.PartDataBasis == 2128)
                {
                    m_Physical.Outputs.Add("EndCylinder2", Graphics3D.CreateCylinder(Point2, EndPoint, port2Diameter, true));
                }
                else if (pipeComponent.PartDataBasis == 2129 || pipeComponent.PartDataBasis == 2130)
                {
                    // An elliptical arc with half-axis L/2 and π/2 angles, placed at the body's
                    // end, is revolved a full turn about the X axis to close that end. For these
                    // PDBs this solid is stored as PNoz1.
                    EllipticalArc3d capProfile = Graphics3D.CreateEllipticalArc(new Position(origin.X + (parFacetoFace) - (L / 2), origin.Y, origin.Z),
                                new Vector(0, 1, 0), new Vector(0, 0, L / 2), 1.0, Math.PI / 2.0, Math.PI / 2.0);
                    //NoBranch1(parallelogram shape)
                    m_Physical.Outputs.Add("PNoz1", Graphics3D.CreateRevolution(capProfile, new Vector(-1, 0, 0), new Position(origin.X + (L / 2), 0, 0), 2 * Math.PI, true));
                }


                // Nozzle 1
                if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2127 || pipeComponent.PartDataBasis == 2128)
                {
                    // Port 1 faces -X at the shifted origin, and port 2 faces +X one FacetoFace
                    // further along.
                    m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, origin, new Vector(-1, 0, 0), true, true));
                    //Nozzle 2
                    m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(origin.X + (parFacetoFace), origin.Y, origin.Z), new Vector(1, 0, 0), true, true));
                }
                else if (pipeComponent.PartDataBasis == 2129 || pipeComponent.PartDataBasis == 2130)
                {
                    // PDB 2129 and 2130 place port index 1 at the origin but store it as PNoz2,
                    // because PNoz1 already holds the cap.
                    m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, origin, new Vector(-1, 0, 0), true, true));
                }


                //--------------------------------- SIDE BRANCH PIECE -------------------------------
                // ---------------------Draw Lateral Neck    
                if (pipeComponent.PartDataBasis == 2128 || pipeComponent.PartDataBasis == 2130)
                {
                    // The bend starts Face1toCenter less R1RFmin from port 1's face for PDB
                    // 2128/2130, and 0.2 × FacetoFace from it for the equal laterals.
                    origin.Set((origin.X + parFace1toCenter) - R1RFmin, origin.Y, origin.Z);
                }
                //Equal Lateral
                else if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2127 || pipeComponent.PartDataBasis == 2129)
                {
                    origin.Set(origin.X + (0.2 * parFacetoFace), origin.Y, origin.Z);
                }
                // A circle of radius L/2 normal to X is swept about the -Z axis through a point
                // R1RFmin below it, by π - Psi = 160 degrees. It ends at (R sinPsi, -R(1 +
                // cosPsi)) from the start, heading along (-cosPsi, -sinPsi).
                Circle3d NeckCircle = Graphics3D.CreateCircle(origin, new Vector(1, 0, 0), L / 2);
                // Create the lateral neck
                m_Physical.Outputs.Add("Neck", Graphics3D.CreateRevolution(NeckCircle, new Vector(0, 0, -1), new Position(origin.X, origin.Y - R1RFmin, origin.Z), (Math.PI - Psi), true));
                //--------------- End of Neck

                if (UtilityFunctions.CompareDoubleGreaterThan(branchStraightLength, Ts))
                {
                    // Draw cylinder - no fabrication
                    EndPoint.Set(origin.X + (R1RFmin * sinPsi), origin.Y - (R1RFmin * (1 + cosPsi)), origin.Z);
                    // The straight runs from the bend end along (-cosPsi, -sinPsi) for
                    // branchStraightLength less Ts, which leaves Ts for the branch end below.
                    Point2.Set((origin.X + (R1RFmin * sinPsi) - (branchStraightLength - Ts) * cosPsi), (origin.Y - (R1RFmin * (1 + cosPsi)) - (branchStraightLength - Ts) * sinPsi), origin.Z);

                    // Cylinder
                    m_Physical.Outputs.Add("Cylinder", Graphics3D.CreateCylinder(EndPoint, Point2, L, true));
                    EndPoint.Set(Point2.X, Point2.Y, Point2.Z);
                    // Ts no longer holds the 12.5 mm end length after this line. Any later use in
                    // this physical section sees branchStraightLength instead.
                    Ts = branchStraightLength;
                }
                else
                {
                    EndPoint.Set(origin.X + (R1RFmin * sinPsi), origin.Y - (R1RFmin * (1 + cosPsi)), origin.Z);
                }
                // Y is set directly to -B rather than stepped along the branch direction. This
                // relies on R1RFmin matching B: with R 0.1525 the bend ends near Y = -0.2958, and
                // 0.0125 × 0.342 more reaches -0.3.
                Point2.Set((origin.X + (R1RFmin * sinPsi) - Ts * cosPsi), (origin.Y - B), origin.Z);
                switch (pipeComponent.PartDataBasis)
                {
                    case 2126:
                    case 2127:
                    case 2128:
                        // The branch end uses port 3's diameter for PDB 2126 to 2128 and port 2's
                        // for 2129/2130, which have no port 3 data.
                        m_Physical.Outputs.Add("EndCylinder3", Graphics3D.CreateCylinder(EndPoint, Point2, port3Diameter, true));
                        break;
                    case 2129:
                    case 2130:
                        m_Physical.Outputs.Add("EndCylinder3", Graphics3D.CreateCylinder(EndPoint, Point2, port2Diameter, true));
                        break;
                }

                //Nozzle 3
                switch (pipeComponent.PartDataBasis)
                {
                    case 2126:
                    case 2127:
                    case 2128:
                        // Nozzle 3 points along (-cosPsi, -sinPsi), 200 degrees from +X, which is
                        // the bend's exit direction.
                        m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3,
                                                                        new Position(Point2.X, origin.Y - B, Point2.Z), new Vector(-1 * cosPsi, -1 * sinPsi, 0),
                                                                        true, true));
                        break;
                    case 2129:
                    case 2130:
                        // For PDB 2129/2130, the branch nozzle is port index 2 and is stored as
                        // PNoz3.
                        m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                                                                        new Position(Point2.X, origin.Y - B, Point2.Z),
                                                                        new Vector(-1 * Math.Cos(Psi), -1 * Math.Sin(Psi), 0),
                                                                        true, true));
                        break;
                }

                //START OF CREATION OF INSULATION FOR LATERAL

                origin.Set(0, 0, 0);
                // Insulation pieces take their names from this array in build order, and
                // iTempProxy advances once per piece. For 2126 to 2128 it reaches index 3 and port
                // 3 is added by a literal name. For 2129/2130 the cap takes InsulatedPort1 and the
                // last branch port reaches index 4.
                string[] body = { "InsulatedBody", "InsulatedPort1", "InsulatedPort2", "InsulatedBranch", "InsulatedPort3" };

                iTempProxy = 0;
                // 25 × 0.0005 = 0.0125 restores Ts, which the physical pass may have replaced with
                // branchStraightLength.
                Ts = 25 * 0.0005;
                // These sizes repeat the physical pass with the same inputs and the same Ts, so
                // they give the same L, B and R1RFmin. A change to one block must be matched in
                // the other, or the insulation will not follow the physical shape.
                if (pipeComponent.PartDataBasis == 2128 || pipeComponent.PartDataBasis == 2130)
                {
                    // Equipment Fitting Lateral, Weldolet lateral
                    B = parPorttoPortOffset;
                    L = UtilityFunctions.CompareDoubleLessThanOrEqualTo(parBodyOutsideDia, 0.000001) ? 1.1 * port1Diameter : parBodyOutsideDia;
                    R1RFmin = (((B - parFace1toCenter * FtanPsi) + parA * FtanPsi) / ((1 + cosPsi - FtanPsi) + (sinPsi * FtanPsi)));
                    branchStraightLength = (parFace1toCenter - parA - R1RFmin * (1 - sinPsi)) / cosPsi;
                }
                else
                {
                    //Equal stub Lateral
                    if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2129)
                    {
                        //Fabricated Sample / Weldolet Lateral
                        if (UtilityFunctions.CompareDoubleGreaterThan(parBodyOutsideDia, 0.000001))
                            L = parBodyOutsideDia;
                        else
                            L = 1.1 * port1Diameter;

                        B = parPorttoPortOffset;
                        R1RFmin = ((B - Ts * sinPsi) / (1 + cosPsi));
                    }
                    else if (pipeComponent.PartDataBasis == 2127)
                    {
                        //Casted Fitting
                        if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parBodyOutsideDia, 0.000001) && UtilityFunctions.CompareDoubleLessThanOrEqualTo(parRadius, 0.000001))
                        {
                            //Cast Fitting - bodydiameter undefined
                            L = 1.1 * port1Diameter;
                            B = parPorttoPortOffset;
                            R1RFmin = ((B - Ts * sinPsi) / (1 + cosPsi));
                        }
                        else
                        {
                            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parBodyOutsideDia, 0.000001) && !UtilityFunctions.CompareDoubleLessThanOrEqualTo(parRadius, 0.000001))
                            {
                                B = parPorttoPortOffset;
                                L = 2 * ((B - Ts * sinPsi) / (1 + cosPsi) - parRadius);
                                R1RFmin = L / 2 + parRadius;
                            }
                            else
                            {
                                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parBodyOutsideDia, 0.000001) && UtilityFunctions.CompareDoubleLessThanOrEqualTo(parRadius, 0.000001))
                                {
                                    L = parBodyOutsideDia;
                                    B = parPorttoPortOffset;
                                    R1RFmin = ((B - Ts * sinPsi) / (1 + cosPsi));
                                }
                                else
                                {
                                    L = parBodyOutsideDia;
                                    B = parPorttoPortOffset;
                                    R1RFmin = ((B - Ts * sinPsi) / (1 + cosPsi));
                                }
                            }
                        }
                    } //End Casted(L2 - 2127)
                } //End Equal

                origin.Set(0.0, 0.0, 0.0);
                // The origin is rebuilt from zero with the same shift, so the insulation lines up
                // with the physical solids.
                if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2127 || pipeComponent.PartDataBasis == 2129)
                    origin.Set(origin.X - ((0.2 * parFacetoFace) + (R1RFmin * sinPsi) + (parPorttoPortOffset * (1 - Ts * sinPsi) / FtanPsi)), origin.Y, origin.Z);
                else if (pipeComponent.PartDataBasis == 2128 || pipeComponent.PartDataBasis == 2130)
                    origin.Set((origin.X - parA - parPorttoPortOffset / FtanPsi), origin.Y, origin.Z);

                //Body of the Lateral (ingrip pipe)
                EndPoint.Set(origin.X, origin.Y, origin.Z);
                if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2127 || pipeComponent.PartDataBasis == 2128)
                {
                    // X + Facetoface
                    Point2.Set((origin.X + parFacetoFace), origin.Y, origin.Z);
                }
                else if (pipeComponent.PartDataBasis == 2129 || pipeComponent.PartDataBasis == 2130)
                {
                    // X + FacetoFace - OutSideDia/2
                    Point2.Set((origin.X + parFacetoFace) - (L / 2), origin.Y, origin.Z);
                }
                // Body insulation is L plus twice the insulation thickness. It spans the full
                // FacetoFace for 2126 to 2128, and up to the cap for 2129/2130.
                m_Insulation.Outputs.Add(body[iTempProxy], Graphics3D.CreateCylinder(EndPoint, Point2, L + 2 * parInsulationThickness, true));

                if (pipeComponent.PartDataBasis == 2129 || pipeComponent.PartDataBasis == 2130)
                {
                    // The cap's insulation profile has half-axis L/2 plus the insulation thickness
                    // and uses the same sweep as the physical cap.
                    EllipticalArc3d insCapProfile = Graphics3D.CreateEllipticalArc(new Position(origin.X + parFacetoFace - (L / 2), origin.Y, origin.Z), new Vector(0, 1, 0), new Vector(0, 0, L / 2 + parInsulationThickness), 1.0, Math.PI / 2, Math.PI / 2);
                    iTempProxy += 1;
                    //NoBranch1(parallelogram shape)
                    m_Insulation.Outputs.Add(body[iTempProxy], Graphics3D.CreateRevolution(insCapProfile, new Vector(-1, 0, 0), new Position(origin.X + (L / 2), 0, 0), 2 * Math.PI, true));
                }

                // Insulated port 1
                double insPortDiameter = 0;
                // A flange thickness that compares equal to 0.000001 is raised to 0.0001 before
                // the port 1 insulation is sized.
                if (UtilityFunctions.CompareDoubleEqualTo(port1FlangeThickness, 0.000001))
                {
                    port1FlangeThickness = 0.0001;
                }
                EndPoint.Set(origin.X, origin.Y, origin.Z);
                if (UtilityFunctions.CompareDoubleEqualTo(port1FlangeThickness, 0.000001))
                {
                    Point2.Set(origin.X + port1FlangeThickness, origin.Y, origin.Z);
                }
                else
                {
                    Point2.Set(origin.X + port1FlangeThickness + parInsulationThickness, origin.Y, origin.Z);
                }

                // The flange diameter replaces the pipe diameter when it is larger. For example,
                // pipe 0.1, flange 0.2 and insulation 0.025 give 0.25.
                insPortDiameter = port1Diameter + parInsulationThickness * 2;
                if (UtilityFunctions.CompareDoubleGreaterThan(port1FlangeDiameter, port1Diameter))
                {
                    insPortDiameter = port1FlangeDiameter + parInsulationThickness * 2;
                }
                iTempProxy += 1;
                m_Insulation.Outputs.Add(body[iTempProxy], Graphics3D.CreateCylinder(EndPoint, Point2, insPortDiameter, true));

                if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2127 || pipeComponent.PartDataBasis == 2128)
                {
                    // Insulated port 2
                    EndPoint.Set(origin.X + parFacetoFace, origin.Y, origin.Z);
                    // Port 2's insulation runs inward from the far face by flange plus insulation
                    // thickness, or by only 0.0001 when the flange thickness is zero.
                    if (UtilityFunctions.CompareDoubleEqualTo(port2FlangeThickness, 0))
                    {
                        Point2.Set(origin.X + parFacetoFace - 0.0001, origin.Y, origin.Z);
                    }
                    else
                    {
                        Point2.Set(origin.X + parFacetoFace - (port2FlangeThickness + parInsulationThickness), origin.Y, origin.Z);
                    }
                    insPortDiameter = port2Diameter + parInsulationThickness * 2;
                    if (UtilityFunctions.CompareDoubleGreaterThan(port2FlangeDiameter, port2Diameter))
                    {
                        insPortDiameter = port2FlangeDiameter + parInsulationThickness * 2;
                    }
                    iTempProxy += 1;
                    m_Insulation.Outputs.Add(body[iTempProxy], Graphics3D.CreateCylinder(EndPoint, Point2, insPortDiameter, true));
                }

                // The bend insulation starts where the physical bend starts, because origin gets
                // the same shift.
                if (pipeComponent.PartDataBasis == 2128 || pipeComponent.PartDataBasis == 2130)
                {
                    // pcNeck1Ins)
                    origin.Set((origin.X + parFace1toCenter) - R1RFmin, origin.Y, origin.Z);

                }
                else if (pipeComponent.PartDataBasis == 2126 || pipeComponent.PartDataBasis == 2127 || pipeComponent.PartDataBasis == 2129)
                {
                    origin.Set(origin.X + (0.2 * parFacetoFace), origin.Y, origin.Z);
                }
                // The padded bend uses radius L/2 plus the insulation thickness, swept about the
                // same axis by the same angle.
                NeckCircle = Graphics3D.CreateCircle(origin, new Vector(1, 0, 0), (L / 2) + parInsulationThickness);
                iTempProxy += 1;
                m_Insulation.Outputs.Add(body[iTempProxy], Graphics3D.CreateRevolution(NeckCircle, new Vector(0, 0, -1), new Position(origin.X, origin.Y - R1RFmin, origin.Z), (Math.PI - Psi), true));

                // When a straight exists, Ts becomes its length. The single cylinder below then
                // covers the straight and its end in one piece instead of two.
                if (UtilityFunctions.CompareDoubleGreaterThan(branchStraightLength, Ts))
                {
                    EndPoint.Set((origin.X + (R1RFmin * sinPsi)), (origin.Y - ((R1RFmin * (1 + cosPsi)))), origin.Z);
                    Ts = branchStraightLength;
                }
                else
                {
                    EndPoint.Set((origin.X + (R1RFmin * sinPsi)), (origin.Y - ((R1RFmin * (1 + cosPsi)))), origin.Z);
                }
                Point2.Set((origin.X + (R1RFmin * sinPsi) - Ts * cosPsi), (origin.Y - B), origin.Z);
                // This cylinder uses the body diameter L, not the branch port's diameter, plus
                // twice the insulation thickness.
                m_Insulation.Outputs.Add("InsEndCylinder3", Graphics3D.CreateCylinder(EndPoint, Point2, L + parInsulationThickness * 2, true));

                switch (pipeComponent.PartDataBasis)
                {
                    case 2126:
                    case 2127:
                    case 2128:
                        // The branch port insulation starts at nozzle 3's position and steps back
                        // up the branch along (+cosPsi, +sinPsi) by flange plus insulation
                        // thickness, or by 0.0001 with no flange.
                        EndPoint.Set((origin.X + (R1RFmin * sinPsi) - Ts * cosPsi), (origin.Y - B), origin.Z);
                        if (UtilityFunctions.CompareDoubleEqualTo(port3FlangeThickness, 0))
                            Point2.Set(origin.X + (R1RFmin * sinPsi) - Ts * cosPsi + 0.0001 * cosPsi, origin.Y - B + 0.0001 * sinPsi, origin.Z);
                        else
                            Point2.Set(origin.X + (R1RFmin * sinPsi) - Ts * cosPsi + (port3FlangeThickness + parInsulationThickness) * cosPsi, origin.Y - B + (port3FlangeThickness + parInsulationThickness) * sinPsi, origin.Z);

                        insPortDiameter = port3Diameter + parInsulationThickness * 2;
                        if (UtilityFunctions.CompareDoubleGreaterThan(port3FlangeDiameter, port3Diameter))
                        {
                            insPortDiameter = port3FlangeDiameter + parInsulationThickness * 2;
                        }
                        m_Insulation.Outputs.Add("InsulatedPort3", Graphics3D.CreateCylinder(EndPoint, Point2, insPortDiameter, true));

                        break;

                    case 2129:
                    case 2130:

                        EndPoint.Set((origin.X + (R1RFmin * sinPsi) - Ts * cosPsi), (origin.Y - B), origin.Z);
                        if (UtilityFunctions.CompareDoubleEqualTo(port2FlangeThickness, 0))
                            Point2.Set(origin.X + (R1RFmin * sinPsi) - Ts * cosPsi + 0.0001 * cosPsi, origin.Y - B + 0.0001 * sinPsi, origin.Z);
                        else
                            Point2.Set(origin.X + (R1RFmin * sinPsi) - Ts * cosPsi + port2FlangeThickness * cosPsi, origin.Y - B + port2FlangeThickness * sinPsi, origin.Z);

                        insPortDiameter = port2Diameter + parInsulationThickness * 2;
                        if (UtilityFunctions.CompareDoubleGreaterThan(port2FlangeDiameter, port2Diameter))
                        {
                            insPortDiameter = port2FlangeDiameter + parInsulationThickness * 2;
                        }
                        // The index moves from 3 to 4 here, so this piece is named InsulatedPort3.
                        iTempProxy = iTempProxy + 1;
                        m_Insulation.Outputs.Add(body[iTempProxy], Graphics3D.CreateCylinder(EndPoint, Point2, insPortDiameter, true));
                        break;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Draws a lateral from port data for ports 1 and 2, using defaults for a missing body
        /// diameter or angle. PNoz1 is a header cylinder and not a port. Port index 1 becomes PNoz2
        /// on -X, and port index 2 becomes PNoz3 at the branch end.
        /// </summary>
        void RunPDB2114(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double port1Diameter = 0.0, port1FlangeThickness = 0.0, port1CptOffset= 0.0, port1Depth = 0, port1FlangeDiameter = 0.0;
            double port2Diameter = 0.0, port2FlangeThickness = 0.0, port2CptOffset = 0.0, port2Depth = 0, port2FlangeDiameter = 0.0;

            try
            {
                // Face3toCenter is named in this check before any port data is read, and it sets
                // the branch length.
                this.CheckParameterForZeroValues("Face3toCenter");
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1Diameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref port1CptOffset, ref port1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref port2CptOffset, ref port2Depth, true);

                // A body diameter at or below 0.000001 becomes 1.2 times port 1's diameter, and an
                // angle below 0.000001 becomes π/4.
                double dBodyOD = UtilityFunctions.CompareDoubleLessThanOrEqualTo(parBodyOutsideDia, 0.000001) ? 1.2 * port1Diameter : parBodyOutsideDia;
                double dAngle = UtilityFunctions.CompareDoubleLessThan(parAngle, 0.000001) ? (Math.PI / 4) : parAngle;
                double dEndThick = 0.00635;
                // The end stub length is port 1's flange thickness, or the fixed 0.00635 when the
                // flange thickness is at or below 0.000001. The same value is used at both ends.
                double dEndThickNek = UtilityFunctions.CompareDoubleLessThanOrEqualTo(port1FlangeThickness, 0.000001) ? dEndThick : port1FlangeThickness;

                Position origin = new Position(0, 0, 0);
                // Example: Face3toCenter 0.3 with the 0.00635 stub at π/4 gives a 0.29365 branch
                // ending near (0.2076, 0.2076).
                Position Point2 = new Position((parFace3toCenter - dEndThickNek) * Math.Cos(dAngle), (parFace3toCenter - dEndThickNek) * Math.Sin(dAngle), 0);
                m_Physical.Outputs.Add("Cylinder", Graphics3D.CreateCylinder(origin, Point2, dBodyOD, true));

                // Create insulated body from -Face1toCenter to X=0.0
                origin.Set(-parFace1toCenter + dEndThickNek, 0, 0);
                Point2.Set(0, 0, 0);
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(origin, Point2, dBodyOD + 2 * parInsulationThickness, true));

                // Create PNoz1 - Header Side Nozzle              
                origin.Set(-parFace1toCenter + dEndThickNek, 0, 0);
                // The header reaches FacetoFace less Face1toCenter on +X. For example, 0.5 and 0.2
                // give X = 0.3.
                Point2.Set(parFacetoFace - parFace1toCenter, 0, 0);
                m_Physical.Outputs.Add("PNoz1", Graphics3D.CreateCylinder(origin, Point2, dBodyOD, true));
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), dEndThickNek, true, true));
                //' Create PNoz3 - Lateral Nozzle
                m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(parFace3toCenter * Math.Cos(dAngle), parFace3toCenter * Math.Sin(dAngle), 0), new Vector(Math.Cos(dAngle), (Math.Sin(dAngle)), 0), dEndThickNek, true, true));

                // Insulations
                double dEndLen = (UtilityFunctions.CompareDoubleLessThanOrEqualTo(port1FlangeThickness, 0.000001) ? 0.0 : 2 * parInsulationThickness) + dEndThickNek;// Insulation length
                // The end insulation is only the stub length when port 1 has no flange, and
                // otherwise the stub plus twice the insulation thickness.
                origin.Set(-parFace1toCenter, 0, 0);
                Point2.Set(-parFace1toCenter + dEndLen, 0, 0);
                // Port 1's flange diameter is used only when it exceeds the pipe diameter.
                // Otherwise the body diameter is used, not the port diameter.
                double dDiam = (UtilityFunctions.CompareDoubleGreaterThan(port1FlangeDiameter, port1Diameter) ? port1FlangeDiameter : dBodyOD) + 2 * parInsulationThickness;
                m_Insulation.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(origin, Point2, dDiam, true));
                // Create insulated port2
                origin.Set(0, 0, 0);
                // Port 2's side insulation runs past the header end by one insulation thickness.
                Point2.Set(parFacetoFace - parFace1toCenter + parInsulationThickness, 0, 0);
                m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(origin, Point2, dBodyOD + 2 * parInsulationThickness, true));
                // Create insulated branch
                origin.Set(0, 0, 0);
                Point2.Set(((parFace3toCenter - dEndThickNek) * Math.Cos(dAngle)), (parFace3toCenter - dEndThickNek) * Math.Sin(dAngle), 0);
                m_Insulation.Outputs.Add("InsulatedBranch", Graphics3D.CreateCylinder(origin, Point2, dBodyOD + 2 * parInsulationThickness, true));
                // Create insulated port3

                dEndLen = (UtilityFunctions.CompareDoubleLessThanOrEqualTo(port1FlangeThickness, 0.000001) ? 0.0 : 2 * parInsulationThickness) + dEndThickNek;
                origin.Set((parFace3toCenter - dEndLen) * Math.Cos(dAngle), (parFace3toCenter - dEndLen) * Math.Sin(dAngle), 0);
                Point2.Set(parFace3toCenter * Math.Cos(dAngle), parFace3toCenter * Math.Sin(dAngle), 0);
                dDiam = (UtilityFunctions.CompareDoubleGreaterThan(port1FlangeDiameter, port1Diameter) ? port1FlangeDiameter : dBodyOD) + 2 * parInsulationThickness;
                m_Insulation.Outputs.Add("InsulatedPort3", Graphics3D.CreateCylinder(origin, Point2, dDiam, true));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draws a reducing lateral. Port 1 is a nozzle long enough to reach the center, and port 2
        /// is a plain nozzle on +X. Port 3's nozzle runs Face3toCenter along Angle back to the
        /// center. A cone from the center to port 2's flange narrows from port 1's diameter to port
        /// 2's, and the insulation follows the same pieces.
        /// </summary>
        void RunPDB3580(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double port1Diameter = 0.0, port1FlangeThickness = 0.0, port1FlangeDiameter = 0.0, port1CptOffset = 0.0, port1Depth = 0.0;
            double port2Diameter = 0.0, port2FlangeThickness = 0.0, port2FlangeDiameter = 0.0, port2CptOffset = 0.0, port2Depth = 0.0;
            double port3Diameter = 0.0, port3FlangeThickness = 0.0, port3FlangeDiameter = 0.0, port3CptOffset = 0.0, port3Depth = 0.0;

            try
            {
                // Only Face2toCenter is named in this check. It fixes port 2's position and the
                // cone's length.
                this.CheckParameterForZeroValues("Face2toCenter");

                Position origin = new Position(0, 0, 0);
                Position endPoint = new Position(origin.X, origin.Y, origin.Z);
                Position point = new Position(origin.X - parFace2toCenter, origin.Y, origin.Z);
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1Diameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref port1CptOffset, ref port1Depth, true);
                Position position = new Position(origin.X - parFace1toCenter, origin.Y, origin.Z);
                Vector orientation = new Vector(-1, 0, 0);
                // A length of Face1toCenter lets this nozzle run from its face to the center, so
                // it forms the port 1 half of the header.
                PipeNozzle physicalNoz = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, position, orientation, parFace1toCenter, true, true);
                // Port 1's diameter is stored here as the cone's starting size before port data is
                // read again.
                double outsideDiameter = port1Diameter;
                m_Physical.Outputs.Add("PNoz1", physicalNoz);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref port2CptOffset, ref port2Depth, true);
                position.Set(origin.X + parFace2toCenter, origin.Y, origin.Z);
                orientation.Set(1, 0, 0);
                physicalNoz = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, position, orientation, true, true);
                m_Physical.Outputs.Add("PNoz2", physicalNoz);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Diameter, ref port3FlangeThickness, ref port3FlangeDiameter, ref port3CptOffset, ref port3Depth, true);
                // Port 3 sits along the Angle input at its face, Face3toCenter, as ports 1 and 2 do.
                position.Set(origin.X + parFace3toCenter * Math.Cos(parAngle), origin.Y + parFace3toCenter * Math.Sin(parAngle), origin.Z);
                orientation.Set(Math.Cos(parAngle), Math.Sin(parAngle), 0);
                physicalNoz = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, position, orientation, parFace3toCenter, true, true);
                m_Physical.Outputs.Add("PNoz3", physicalNoz);
                // Port data is read again before each group of solids. Each read replaces any
                // value raised to 0.0001 earlier with the raw port value.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref port2CptOffset, ref port2Depth, true);
                endPoint.Set(origin.X, origin.Y, origin.Z);
                point.Set(origin.X + (parFace2toCenter - port2FlangeThickness), origin.Y, origin.Z);
                double coneEndDiameter = port2Diameter;
                // Radii are half the diameters. For example, 0.2 and 0.1 give a cone from radius
                // 0.1 at the center to 0.05 at port 2's flange.
                Cone3d cone = Graphics3D.CreateCone(endPoint, point, outsideDiameter / 2.0, coneEndDiameter / 2.0, true);
                m_Physical.Outputs.Add("TruncCone", cone);
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1Diameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref port1CptOffset, ref port1Depth, true);
                Position position1 = new Position(origin.X - (parFace1toCenter - port1FlangeThickness), origin.Y, origin.Z);
                // An exact zero flange thickness is raised to 0.0001, and the start point is
                // recomputed so the body insulation stops just inside port 1's face.
                if (port1FlangeThickness == 0.0)
                {
                    port1FlangeThickness = 0.0001;
                    position1.Set(origin.X - (parFace1toCenter - port1FlangeThickness), origin.Y, origin.Z);
                }
                Position position2 = new Position(origin.X, origin.Y, origin.Z);
                // This diameter is also the insulated cone's starting size below, so both
                // insulation pieces meet at the center with the same size.
                double diameter = port1Diameter + parInsulationThickness * 2;
                Projection3d insulatedBody = Graphics3D.CreateCylinder(position1, position2, diameter, true);
                m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);

                position1.Set(origin.X - parFace1toCenter, origin.Y, origin.Z);
                position2.Set(origin.X - (parFace1toCenter - port1FlangeThickness - parInsulationThickness), origin.Y, origin.Z);
                double insulatedPort1Diameter = port1Diameter + parInsulationThickness * 2;
                if (port1FlangeDiameter > port1Diameter)
                {
                    insulatedPort1Diameter = port1FlangeDiameter + parInsulationThickness * 2;
                }
                Projection3d insulatedPort1 = Graphics3D.CreateCylinder(position1, position2, insulatedPort1Diameter, true);
                m_Insulation.Outputs.Add("InsulatedPort1", insulatedPort1);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref port2CptOffset, ref port2Depth, true);
                if (port2FlangeThickness == 0.0)
                {
                    port2FlangeThickness = 0.0001;
                }
                position2.Set(origin.X + (parFace2toCenter - port2FlangeThickness), origin.Y, origin.Z);
                position1.Set(origin.X, origin.Y, origin.Z);
                double body2Diameter = port2Diameter + parInsulationThickness * 2;
                // Example: port diameters 0.2 and 0.1 with 0.025 insulation give radii 0.125 at
                // the center and 0.075 at port 2's flange.
                Cone3d cone2 = Graphics3D.CreateCone(position1, position2, diameter / 2.0, body2Diameter / 2.0, false);
                m_Insulation.Outputs.Add("InsulatedBody2", cone2);
                position1.Set(origin.X + parFace2toCenter, origin.Y, origin.Z);
                position2.Set(origin.X + (parFace2toCenter - port2FlangeThickness - parInsulationThickness), origin.Y, origin.Z);
                double insulatedPort2Diameter = port2Diameter + parInsulationThickness * 2;
                if (port2FlangeDiameter > port2Diameter)
                {
                    insulatedPort2Diameter = port2FlangeDiameter + parInsulationThickness * 2;
                }
                Projection3d insulatedPort = Graphics3D.CreateCylinder(position1, position2, insulatedPort2Diameter, true);
                m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Diameter, ref port3FlangeThickness, ref port3FlangeDiameter, ref port3CptOffset, ref port3Depth, true);
                if (port3FlangeThickness == 0.0)
                {
                    port3FlangeThickness = 0.0001;
                }
                // The branch insulation runs from inside port 3's flange back to the center, at
                // port 3's diameter plus twice the insulation thickness.
                position1.Set(origin.X + (parFace3toCenter - port3FlangeThickness) * Math.Cos(parAngle), origin.Y + (parFace3toCenter - port3FlangeThickness) * Math.Sin(parAngle), origin.Z);
                position2.Set(origin.X, origin.Y, origin.Z);
                double branchDiameter = port3Diameter + parInsulationThickness * 2;
                Projection3d insulatedBranch = Graphics3D.CreateCylinder(position1, position2, branchDiameter, true);
                m_Insulation.Outputs.Add("InsulatedBranch", insulatedBranch);

                position1.Set(origin.X + parFace3toCenter * Math.Cos(parAngle), origin.Y + parFace3toCenter * Math.Sin(parAngle), origin.Z);
                // The port 3 insulation steps back from the face along Angle by flange plus
                // insulation thickness, and uses the flange diameter when it is the larger.
                position2.Set(origin.X + (parFace3toCenter - port3FlangeThickness - parInsulationThickness) * Math.Cos(parAngle), origin.Y + ((parFace3toCenter - port3FlangeThickness) - parInsulationThickness) * Math.Sin(parAngle), origin.Z);
                double insulatedPort3Diameter = port3Diameter + parInsulationThickness * 2;
                if (port3FlangeDiameter > port3Diameter)
                {
                    insulatedPort3Diameter = port3FlangeDiameter + parInsulationThickness * 2;
                }
                Projection3d insulatedPort3 = Graphics3D.CreateCylinder(position1, position2, insulatedPort3Diameter, true);
                m_Insulation.Outputs.Add("InsulatedPort3", insulatedPort3);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
