/*
 * Builds the 3D symbol of a three-port reducing tee. ConstructOutputs copies the ten inputs into
 * fields and reads the catalog part's part data basis. It then hands the part and the occurrence
 * connection to one of three builders, or raises a not-implemented error for any other basis. Each
 * builder reads pipe diameter, flange thickness and diameter, offset and depth for ports 1 to 3
 * through UtilityFunctions.GetPipingPortData, adds a body and three nozzles to the physical
 * aspect, and adds body and port cylinders or cones to the insulation aspect. Port 1 always points
 * along -X. The constructor loads the shared symbol function assembly first, and the 2160 family
 * builder reads the partDataBasis field, so it relies on ConstructOutputs having set that field
 * before the call.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;                                                                        // For ReadOnlyCollection
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;                                // CommonSymbolFunctions.dll
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;

    [SymbolVersion("1.0.0.1")]
    [Valnovex.SP3D.Common.Middle.VariableOutputs]
    [Valnovex.SP3D.Common.Middle.CacheOption(Valnovex.SP3D.Common.Middle.CacheOptionType.Cached)]

    public class ReducingTee : CustomSymbolDefinition
    {
        /// <summary>
        /// Length of the thin port insulation disc used by the 2133/2134 builder when a port's
        /// flange diameter is not greater than its pipe diameter.
        /// </summary>
        private const double NEGLIGIBLE_THICKNESS = 0.001;
        //Parameters 
        private double parFace1toCenter;
        /// <summary>
        /// Copies of the input values, filled at the start of ConstructOutputs; every builder reads
        /// these fields rather than the InputDouble objects.
        /// </summary>
        private double parFace2toCenter;
        private double parFace3toCenter;
        private double parInsulationThickness;
        private double parSeattoCenter1;
        private double parEndtoCenter2;
        private double parEndtoCenter3;
        private double parSeattoCenter;
        private double parFacetoCenter;
        /// <summary>
        /// Part data basis of the catalog part, stored by ConstructOutputs before dispatch;
        /// RunPDB2160_2181_2182_2183 branches on this field, while RunPDB2133_2134 reads its own
        /// local copy from the part.
        /// </summary>
        private int partDataBasis = 0;

        /// <summary>
        /// Inputs are numbered 1 to 10, with the catalog part first; the builders refer to inputs
        /// by these same name strings when they call CheckParameterForZeroValues, so a renamed
        /// input also has to be renamed in those arrays.
        /// </summary>
        [ InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        [ InputDouble( 2,  "Face1toCenter",  "Face1 to Center",         0.1,  true)]
        public InputDouble m_Face1toCenter;
        [ InputDouble( 3,  "Face2toCenter",  "Face2 to Center",         0.25,  true)]
        public InputDouble m_Face2toCenter;
        [ InputDouble( 4,  "Face3toCenter",  "Face3 to Center",         0.25,  true)]
        public InputDouble m_Face3toCenter;
        [ InputDouble( 5,  "InsulationThickness",  "Insulation Thickness",         0.025)]
        public InputDouble m_InsulationThickness;
        /// <summary>
        /// Inputs 6 to 10 default to 0, and each is read by only some bases: SeattoCenter1,
        /// EndtoCenter2 and EndtoCenter3 by 2133/2134, SeattoCenter by 2182, and FacetoCenter by
        /// 2181.
        /// </summary>
        [ InputDouble( 6,  "SeattoCenter1", "Seat to Center 1", 0,  true)]
        public InputDouble m_SeattoCenter1;
        [ InputDouble( 7,  "EndtoCenter2", "End to Center 2", 0,  true)]
        public InputDouble m_EndtoCenter2;
        [ InputDouble( 8,  "EndtoCenter3", "End to Center 3", 0,  true)]
        public InputDouble m_EndtoCenter3;
        [ InputDouble( 9,  "SeattoCenter",  "Seat to Center", 0,  true)]
        public InputDouble m_SeattoCenter;
        [ InputDouble( 10,  "FacetoCenter",  "Face to Center", 0,  true)]
        public InputDouble m_FacetoCenter;

        /// <summary>
        /// Physical aspect holds the body, which is named TruncCone even where it is built as a
        /// cylinder, and the three nozzles; basis 2134 also adds its swept solids here.
        /// </summary>
        [ SymbolOutput("PNoz1", "Nozzle 1")]
        [ SymbolOutput("PNoz2", "Nozzle 2")]
        [ SymbolOutput("PNoz3", "Nozzle 3")]
        [ SymbolOutput("TruncCone", "Truncated Cone")]
        [ Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;
        /// <summary>
        /// Insulation aspect holds, for each port, a body piece running from the center toward the
        /// port and a short ring at the port face.
        /// </summary>
        [SymbolOutput("InsulatedBody1",  "Insulated Body (Port1 side)")] 
        [SymbolOutput("InsulatedBody2",  "Insulated Body (Port2 side)")] 
        [SymbolOutput("InsulatedPort2",  "Insulated Port2")] 
        [SymbolOutput("InsulatedBranch",  "Insulated Branch (Port3 side)")] 
        [SymbolOutput("InsulatedPort3",  "Insulated Port3")] 
        [ Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedPort1",  "Insulated Port1")] 
        public AspectDefinition m_Insulation;
         /// <summary>
         /// Loads the shared symbol function assembly when the symbol is created, before any output
         /// is built, because the builders call UtilityFunctions from the CommonSymbolFunctions
         /// namespace.
         /// </summary>
         public ReducingTee()
        {
            CommonSymbolFunctionLoader.Load();
        }
        /// <summary>
        /// Copies every input first so the builders can read plain fields, then picks the builder
        /// by the part's data basis. For example, basis 2181 goes to RunPDB2160_2181_2182_2183,
        /// while basis 5 reaches the default case and adds no outputs here.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                //Get values for Parameters
                this.parFace1toCenter = m_Face1toCenter.Value;
                this.parFace2toCenter = m_Face2toCenter.Value;
                this.parFace3toCenter = m_Face3toCenter.Value;
                this.parInsulationThickness = m_InsulationThickness.Value;
                this.parSeattoCenter1 = m_SeattoCenter1.Value;
                this.parEndtoCenter2 = m_EndtoCenter2.Value;
                this.parEndtoCenter3 = m_EndtoCenter3.Value;
                this.parSeattoCenter = m_SeattoCenter.Value;
                this.parFacetoCenter = m_FacetoCenter.Value;
			    //
			    // Retrieve the input part from the input catalog part.
			    // 

			    PipeComponent pipeComponent = (PipeComponent)(this.partFclt.Value);
                // Passed unchanged to each nozzle creation call in the builders.
                SP3DConnection connection = this.OccurrenceConnection;

                //get the part data basis to determine which aspect rule to run
                this.partDataBasis = pipeComponent.PartDataBasis;
                switch (this.partDataBasis)
			    {
				    case 1:
						RunPDB1(pipeComponent, connection);
                        break;
                    case 2133:
                    case 2134:
						RunPDB2133_2134(pipeComponent, connection);
						break;
                    case 2160:
                    case 2181:
                    case 2182:
					case 2183:
						{
							RunPDB2160_2181_2182_2183(pipeComponent, connection);
						} break;
				    default:
                        CommonSymbolFunctions.UtilityFunctions.RaisePDBNotImplementedError(this, this.partDataBasis);
                        break;
			    }
                
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Places port 1 on -X at Face1toCenter, port 2 on +X at Face2toCenter and port 3 on +Y at
        /// Face3toCenter, all measured from the origin. The body is a cone from the origin to one
        /// port 2 flange thickness short of port 2, tapering from half pipe 1 to half pipe 2.
        /// </summary>
        private void RunPDB1(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipeDiameter1 = 0, flangeThickness1 = 0, cptOffset1 = 0, flangeDiameter1 = 0, depth1 = 0;
            double pipeDiameter2 = 0, flangeThickness2 = 0, cptOffset2 = 0, flangeDiameter2 = 0, depth2 = 0;
            double pipeDiameter3 = 0, flangeThickness3 = 0, cptOffset3 = 0, flangeDiameter3 = 0, depth3 = 0;
            try
            {
                //
                // Check the various PDB parameters for ZeroValue
                // 
                string[] inputName = new string[3] { "Face1toCenter", "Face2toCenter", "Face3toCenter" };
                // The zero check runs before any port data is read or any output is added.
                UtilityFunctions.CheckParameterForZeroValues(this, inputName);
            
                //Retrieve the part data for ports
                UtilityFunctions.GetPipingPortData(1, pipeComponent,
                                               ref pipeDiameter1, ref flangeThickness1, ref flangeDiameter1,
                                               ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent,
                                               ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2,
                                               ref cptOffset2, ref depth2, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent,
                                               ref pipeDiameter3, ref flangeThickness3, ref flangeDiameter3,
                                               ref cptOffset3, ref depth3, true);
                //Part Geometry
                Cone3d cone1 = Graphics3D.CreateCone(new Position(0, 0, 0), new Position(this.parFace2toCenter - flangeThickness2, 0, 0),
                    pipeDiameter1 / 2, pipeDiameter2 / 2, false);
                m_Physical.Outputs.Add("TruncCone", cone1);
                // Nozzles 1 and 3 are given a length equal to their face-to-center distance, so
                // they reach back to the origin; nozzle 2 has no length because the cone already
                // fills that side.
                m_Physical.Outputs.Add("PNoz1", (BusinessObject)PortHelper.CreatePipeNozzleWithLength(
                    pipeComponent, connection, 1, new Position(-this.parFace1toCenter, 0, 0),
                    new Vector(-1, 0, 0), this.parFace1toCenter, true, true));
                m_Physical.Outputs.Add("PNoz2", (BusinessObject)PortHelper.CreatePipeNozzle(
                    pipeComponent, connection, false, 2, new Position(this.parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true));
                m_Physical.Outputs.Add("PNoz3", (BusinessObject)PortHelper.CreatePipeNozzleWithLength(
                    pipeComponent, connection, 3, new Position(0, this.parFace3toCenter, 0),
                    new Vector(0, 1, 0), this.parFace3toCenter, true, true));
 
                //for a zero flange thickness use a small value instead
                if (flangeThickness1 == 0)
                {
                    // The substitute thickness affects only the insulation below; the nozzles and
                    // cone above were already built with the catalog value.
                    flangeThickness1 = 0.0001;
                }

                //insulation outputs
                Position insCylinderStartPoint = new Position(-(this.parFace1toCenter - flangeThickness1), 0, 0);
                Position insCylinderEndPoint = new Position(0, 0, 0);
                // Insulation diameter is the pipe diameter plus the thickness on both sides,
                // e.g. 0.1 + 2 * 0.025 = 0.15.
                double insDiameter = pipeDiameter1 + this.parInsulationThickness * 2;
                Projection3d insulatedBody1 = Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insDiameter, true);
                m_Insulation.Outputs.Add("InsulatedBody1", insulatedBody1);
                // The port ring reuses both Position objects and spans inward from the face by
                // flange plus insulation thickness; for example, 0.1, 0.02 and 0.025 give x -0.1
                // to -0.055.
                insCylinderStartPoint.Set(-this.parFace1toCenter, 0, 0);
                insCylinderEndPoint.Set(-(this.parFace1toCenter - flangeThickness1 - this.parInsulationThickness), 0, 0);
                // The port insulation ring covers whichever is larger, the pipe diameter or the
                // port's flange diameter.
                double insPortDiameter = System.Math.Max(pipeDiameter1, flangeDiameter1) + this.parInsulationThickness * 2;
                Projection3d insulatedPort1 = Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insPortDiameter, true);
                m_Insulation.Outputs.Add("InsulatedPort1", insulatedPort1);
                if (flangeThickness2 == 0)
                {
                    flangeThickness2 = 0.0001;
                }
                insCylinderEndPoint.Set(this.parFace2toCenter - flangeThickness2, 0, 0);
                insCylinderStartPoint.Set(0, 0, 0);

                // The port 2 body insulation is a cone whose start radius reuses insDiameter from
                // port 1, so it tapers from pipe 1 plus insulation to pipe 2 plus insulation, as
                // the physical cone does.
                double insCylinderDiameter = pipeDiameter2 + this.parInsulationThickness * 2;
                Cone3d insulatedBody2 = Graphics3D.CreateCone(insCylinderStartPoint, insCylinderEndPoint, insDiameter / 2, insCylinderDiameter / 2, true);
                m_Insulation.Outputs.Add("InsulatedBody2", insulatedBody2);
                insCylinderStartPoint.Set(this.parFace2toCenter, 0, 0);
                insCylinderEndPoint.Set(this.parFace2toCenter - flangeThickness2 - this.parInsulationThickness, 0, 0);
                insPortDiameter = System.Math.Max(pipeDiameter2, flangeDiameter2) + this.parInsulationThickness * 2;
                Projection3d insulatedPort2 = Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insPortDiameter, true);
                m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort2);
                if (flangeThickness3 == 0)
                {
                    flangeThickness3 = 0.0001;
                }
                // Branch insulation runs along Y from one flange thickness inside the port 3 face
                // to the origin; insDiameter is overwritten here with the port 3 value.
                insCylinderStartPoint.Set(0, this.parFace3toCenter - flangeThickness3, 0);
                insCylinderEndPoint.Set(0, 0, 0);
                insDiameter = pipeDiameter3 + this.parInsulationThickness * 2;
                Projection3d insulatedBranch = Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insDiameter, true);
                m_Insulation.Outputs.Add("InsulatedBranch", insulatedBranch);
                // The port 3 ring follows the same rule along Y, spanning inward from y
                // Face3toCenter by flange plus insulation thickness, with the larger of pipe 3 and
                // flange 3 diameter.
                insCylinderStartPoint.Set(0, this.parFace3toCenter, 0);
                insCylinderEndPoint.Set(0, this.parFace3toCenter - flangeThickness3 - this.parInsulationThickness, 0);
                insPortDiameter = System.Math.Max(pipeDiameter3, flangeDiameter3) + this.parInsulationThickness * 2;
                Projection3d insulatedPort3 = Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insPortDiameter, true);
                m_Insulation.Outputs.Add("InsulatedPort3", insulatedPort3);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Positions ports from seat and end distances: port 1 at -(SeattoCenter1 + depth1), port 2
        /// at EndtoCenter2 on +X and port 3 at EndtoCenter3 on +Y. The body is a straight cylinder
        /// of pipe 1 diameter, and basis 2134 adds two swept solids around the run plus an
        /// insulation cylinder covering them.
        /// </summary>
        private void RunPDB2133_2134(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipeDiameter1 = 0, flangeThickness1 = 0, cptOffset1 = 0, flangeDiameter1 = 0, depth1 = 0;
            double pipeDiameter2 = 0, flangeThickness2 = 0, cptOffset2 = 0, flangeDiameter2 = 0, depth2 = 0;
            double pipeDiameter3 = 0, flangeThickness3 = 0, cptOffset3 = 0, flangeDiameter3 = 0, depth3 = 0;
            try
            {
                //get the values for the parameters
                double seatcenter;
                // Local copy read from the part; it hides the field of the same name and decides
                // whether the 2134 extras are built.
                int partDataBasis;
                // 
                //Check the various PDB parameters for ZeroValue
                //
                string[] inputName = new string[2] { "EndtoCenter2", "EndtoCenter3"};
                // SeattoCenter1 is not part of this zero check.
                UtilityFunctions.CheckParameterForZeroValues(this, inputName);

                UtilityFunctions.GetPipingPortData(1, pipeComponent,
                                               ref pipeDiameter1, ref flangeThickness1, ref flangeDiameter1,
                                               ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent,
                                               ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2,
                                               ref cptOffset2, ref depth2, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent,
                                               ref pipeDiameter3, ref flangeThickness3, ref flangeDiameter3,
                                               ref cptOffset3, ref depth3, true);			

                //position of port 1
                seatcenter = this.parSeattoCenter1 + depth1;

                partDataBasis = pipeComponent.PartDataBasis;

                // The body cylinder starts at the seat position shifted back by the same port 1
                // depth and by the port 1 offset.
                Position p1 = new Position(-seatcenter + depth1 - cptOffset1, 0, 0);
                Position p2 = new Position(this.parEndtoCenter2, 0, 0);
                m_Physical.Outputs.Add("TruncCone", Graphics3D.CreateCylinder(p1, p2, pipeDiameter1, true));
                // 2134 only: two arcs of the branch diameter are swept around the run, each at a
                // radius of half the run pipe plus half the branch pipe.
                if (partDataBasis == 2134)
                {
                    // First sweep: a circle of branch radius, centered on +Y at half pipe 1 plus
                    // half pipe 3, is swept along an arc through that point and the matching point
                    // on -Z.
                    Circle3d c1 = Graphics3D.CreateCircle(
                    new Position(0, pipeDiameter1 / 2 + pipeDiameter3 / 2, 0), new Vector(0, 0, 1), pipeDiameter3 / 2);
                    Arc3d a1 = Graphics3D.CreateArc(new Position(0, 0, 0), null, new Position(0, pipeDiameter1 / 2 + pipeDiameter3 / 2, 0),
                                       new Position(0, 0, -(pipeDiameter1 / 2 + pipeDiameter3 / 2)));
                    System.Collections.ObjectModel.ReadOnlyCollection<BusinessObject> vortex = Graphics3D.CreateBySingleSweepWCaps(a1, c1, SkinningCornerOptions.RoundSmooth, SkinningBreakOptions.SplitAtBreaks, SkinningCrossSectionStart.Unrounded, true);

                    // A sweep can return several bodies; the first is named Vortex and the rest
                    // Vortex_1, Vortex_2 and so on, so every output name stays distinct.
                    for (int i1 = 0; i1 < vortex.Count; i1++)
                    {
                        m_Physical.Outputs.Add(i1 == 0 ? "Vortex" : "Vortex_" + i1.ToString(), vortex[i1]);
                    }
                    // The second sweep's profile circle sits on -Z at the same distance from the
                    // run axis, and its outputs are named Vortex1, Vortex1_1 and so on, so they do
                    // not clash with the first set.
                    c1 = Graphics3D.CreateCircle(
                    new Position(0, 0, -pipeDiameter1 / 2 - pipeDiameter3 / 2), new Vector(0, 1, 0), pipeDiameter3 / 2);
                    a1 = Graphics3D.CreateArc(new Position(0, 0, -pipeDiameter1 / 2 - pipeDiameter3 / 2), new Position(0, -pipeDiameter1 / 2, -pipeDiameter3 / 2),
                                       new Position(0, 0, pipeDiameter1 / 2 - pipeDiameter3 / 2));
                    vortex = Graphics3D.CreateBySingleSweepWCaps(a1, c1, SkinningCornerOptions.RoundSmooth, SkinningBreakOptions.SplitAtBreaks, SkinningCrossSectionStart.Unrounded, true);

                    for (int i1 = 0; i1 < vortex.Count; i1++)
                    {
                        m_Physical.Outputs.Add(i1 == 0 ? "Vortex1" : "Vortex1_" + i1.ToString(), vortex[i1]);
                    }
                }
                // Nozzles 1 and 2 have no length because the body cylinder spans the run; only
                // nozzle 3 carries a length back to the origin.
                m_Physical.Outputs.Add("PNoz1", (BusinessObject)PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-seatcenter, 0, 0), new Vector(-1, 0, 0), true, true));
                m_Physical.Outputs.Add("PNoz2", (BusinessObject)PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(this.parEndtoCenter2, 0, 0), new Vector(1, 0, 0), true, true));
                m_Physical.Outputs.Add("PNoz3", (BusinessObject)PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(0, this.parEndtoCenter3, 0), new Vector(0, 1, 0), this.parEndtoCenter3, true, true));

                double insDiameter, insPortDiameter, scLength;
                Position insCylinderStartPoint = new Position(-seatcenter, 0, 0);
                Position insCylinderEndPoint = new Position(0, 0, 0);

                // Body insulation radius is capped by the branch end distance: pipe 0.2 and
                // insulation 0.025 give 0.125, but EndtoCenter3 0.1 limits it to 0.1, a diameter
                // of 0.2.
                scLength = System.Math.Min(pipeDiameter1 / 2 + this.parInsulationThickness, this.parEndtoCenter3);

                insDiameter = 2 * scLength;

                m_Insulation.Outputs.Add("InsulatedBody1", Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insDiameter, true));

                insCylinderStartPoint.Set(-seatcenter, 0, 0);
            

                // When the flange diameter exceeds the pipe diameter, the ring covers the flange
                // thickness and the insulation thickness; otherwise it is a thin disc of the pipe
                // diameter.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter1, pipeDiameter1))
                {
                    // Port 1 faces -X, so the ring grows toward the origin by adding to
                    // -seatcenter; the rings for ports 2 and 3 subtract instead.
                    insCylinderEndPoint.Set(-seatcenter + flangeThickness1 + this.parInsulationThickness, 0, 0);
                    insPortDiameter = flangeDiameter1 + (2 * this.parInsulationThickness);
                }
                else
                {
                    // Without a wider flange, the ring still gets a nonzero length of 0.001 from
                    // NEGLIGIBLE_THICKNESS.
                    insCylinderEndPoint.Set(-seatcenter + NEGLIGIBLE_THICKNESS, 0, 0);
                    insPortDiameter = pipeDiameter1 + (2 * this.parInsulationThickness);
                }
                m_Insulation.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insPortDiameter, true));

                insCylinderStartPoint.Set(this.parEndtoCenter2, 0, 0);
                insCylinderEndPoint.Set(0, 0, 0);

                // The port 2 side body insulation gets the same radius cap, again against
                // EndtoCenter3.
                scLength = System.Math.Min((pipeDiameter2 / 2 + this.parInsulationThickness), this.parEndtoCenter3);
                insDiameter = 2 * scLength;
                m_Insulation.Outputs.Add("InsulatedBody2", Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insDiameter, true));

                insCylinderStartPoint.Set(this.parEndtoCenter2, 0, 0);

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter2, pipeDiameter2))
                {
                    insCylinderEndPoint.Set(this.parEndtoCenter2 - flangeThickness2 - this.parInsulationThickness, 0, 0);
                    insPortDiameter = flangeDiameter2 + (2 * this.parInsulationThickness);
                }
                else
                {
                    insCylinderEndPoint.Set(this.parEndtoCenter2 - NEGLIGIBLE_THICKNESS, 0, 0);
                    insPortDiameter = pipeDiameter2 + (2 * this.parInsulationThickness);
                }
                m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insPortDiameter, true));

                insCylinderStartPoint.Set(0, 0, 0);
                insCylinderEndPoint.Set(0, this.parEndtoCenter3, 0);

                // Branch insulation diameter is capped at twice the shorter run side: seat 0.1,
                // end 0.15, pipe 3 0.2 and insulation 0.025 give min(0.25, 0.2) = 0.2.
                double maxDistance = System.Math.Min(seatcenter, this.parEndtoCenter2);
                insDiameter = System.Math.Min(pipeDiameter3 + (2 * this.parInsulationThickness), 2 * maxDistance);

                m_Insulation.Outputs.Add("InsulatedBranch", Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insDiameter, true));

                insCylinderStartPoint.Set(0, this.parEndtoCenter3, 0);

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter3, pipeDiameter3))
                {
                    insCylinderEndPoint.Set(0, this.parEndtoCenter3 - flangeThickness3 - this.parInsulationThickness, 0);
                    insPortDiameter = flangeDiameter3 + (2 * this.parInsulationThickness);
                }
                else
                {
                    insCylinderEndPoint.Set(0, this.parEndtoCenter3 - NEGLIGIBLE_THICKNESS, 0);
                    insPortDiameter = pipeDiameter3 + (2 * this.parInsulationThickness);
                }
                m_Insulation.Outputs.Add("InsulatedPort3", Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insPortDiameter, true));
                // For 2134, one extra cylinder along X covers the swept solids. It extends half
                // pipe 3 plus insulation each way, capped by the seat and end distances. Its
                // diameter is twice half pipe 1 plus pipe 3 plus insulation, capped at twice
                // EndtoCenter3.
                if (partDataBasis == 2134)
                {
                    double insulatedVortexDiameter;
                    scLength = System.Math.Min(pipeDiameter3 / 2 + this.parInsulationThickness, seatcenter);
                    insCylinderStartPoint.Set(-scLength, 0, 0);
                    scLength = System.Math.Min(pipeDiameter3 / 2 + this.parInsulationThickness, this.parEndtoCenter2);
                    insCylinderEndPoint.Set(scLength, 0, 0);
                    insulatedVortexDiameter = 2 * System.Math.Min(pipeDiameter1 / 2 + pipeDiameter3 + this.parInsulationThickness, this.parEndtoCenter3);
                    m_Insulation.Outputs.Add("InsulatedVortex", Graphics3D.CreateCylinder(insCylinderStartPoint, insCylinderEndPoint, insulatedVortexDiameter, true));
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }

        }
        /// <summary>
        /// Shared by four bases that differ only in how the arm lengths are chosen: z for port 1 on
        /// -X, y for port 2 on +Y and x for port 3 on +X. One geometry is then built from them, and
        /// the branch is taken from the partDataBasis field set in ConstructOutputs.
        /// </summary>
        private void RunPDB2160_2181_2182_2183(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipeDiameter1 = 0, flangeThickness1 = 0, cptOffset1 = 0, flangeDiameter1 = 0, depth1 = 0;
            double pipeDiameter2 = 0, flangeThickness2 = 0, cptOffset2 = 0, flangeDiameter2 = 0, depth2 = 0;
            double pipeDiameter3 = 0, flangeThickness3 = 0, cptOffset3 = 0, flangeDiameter3 = 0, depth3 = 0;
            try
            {
                UtilityFunctions.GetPipingPortData(1, pipeComponent,
                                               ref pipeDiameter1, ref flangeThickness1, ref flangeDiameter1,
                                               ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent,
                                               ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2,
                                               ref cptOffset2, ref depth2, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent,
                                               ref pipeDiameter3, ref flangeThickness3, ref flangeDiameter3,
                                               ref cptOffset3, ref depth3, true);
                // These stay 0 if the field holds none of the four bases.
                double zVariable = 0.0;
                double yVariable = 0.0;
                double xVariable = 0.0;
                Position endPoint = new Position();
                Position startPoint = new Position();
                if (partDataBasis == 2160)
                {
                    string[] inputName = new string[3] { "Face1toCenter", "Face2toCenter", "Face3toCenter" };
                    UtilityFunctions.CheckParameterForZeroValues(this, inputName);

                    zVariable = this.parFace1toCenter;
                    yVariable = this.parFace2toCenter;
                    xVariable = (this.parFace3toCenter);
                }
                else if (partDataBasis == 2181)
                {
                    string[] inputName = new string[1] { "FacetoCenter" };
                    UtilityFunctions.CheckParameterForZeroValues(this, inputName);

                    // One face distance sets all three arms; for example, 0.15 puts ports at x
                    // -0.15, y 0.15 and x 0.15.
                    zVariable = this.parFacetoCenter;
                    yVariable = this.parFacetoCenter;
                    xVariable = this.parFacetoCenter;
                }
                else if (partDataBasis == 2182)
                {
                    string[] inputName = new string[1] { "SeattoCenter" };
                    UtilityFunctions.CheckParameterForZeroValues(this, inputName);
                    // 2182 extends the shared seat distance by each port's own depth, so the three
                    // arms can differ.
                    zVariable = this.parSeattoCenter + depth1;
                    yVariable = this.parSeattoCenter + depth2;
                    xVariable = (this.parSeattoCenter) + depth3;
                }
                else if (partDataBasis == 2183)
                {
                    zVariable = this.parFace1toCenter;
                    yVariable = this.parFace2toCenter;
                    xVariable = this.parFace1toCenter;
                }
                // The tapered body runs along +X from 30 percent of the port 3 arm to one flange
                // thickness short of port 3; for example, x 0.2 and a thickness of 0.02 give 0.06
                // to 0.18, with radius going from half pipe 1 to half pipe 3.
                startPoint.Set(0.3 * xVariable, 0, 0);
                endPoint.Set(xVariable - flangeThickness3, 0, 0);
                m_Physical.Outputs.Add("TruncCone", Graphics3D.CreateCone(startPoint, endPoint, (pipeDiameter1/ 2),
                                    (pipeDiameter3 / 2), true));
                // Nozzle 1's length z + 0.3x reaches from -z to the cone start; for example, z
                // 0.15 and x 0.2 give a length of 0.21, ending at x 0.06.
                Valnovex.SP3D.Equipment.Middle.PipeNozzle noz = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-zVariable, 0, 0),
                                        new Vector(-1, 0, 0), zVariable + 0.3 * xVariable, true, true);
                m_Physical.Outputs.Add("PNoz1", (BusinessObject)noz);
                // Nozzle 2 carries length y back to the origin, while nozzle 3 has none because
                // the cone fills its arm.
                noz = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(0, yVariable, 0),
                                        new Vector(0, 1, 0), yVariable, true, true);
                m_Physical.Outputs.Add("PNoz2", (BusinessObject)noz);
                noz = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(xVariable, 0, 0),
                                        new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz3", (BusinessObject)noz);
			
                // Each zero-thickness substitute here applies only to the insulation; the nozzles
                // and body cone above used the catalog flange thicknesses.
                if (flangeThickness1 == 0)
                {
                    flangeThickness1 = 0.0001;
                }
			    // Port 1 body insulation runs past the origin and ends at 0.3x, where the branch
			    // insulation starts.
			    startPoint.Set(-(zVariable - flangeThickness1), 0, 0);
                endPoint.Set(0.3 * xVariable, 0, 0);

			    double insDiameter;
                //This is the insulation Body for port 1
			    insDiameter = pipeDiameter1 + this.parInsulationThickness * 2;
			    m_Insulation.Outputs.Add("InsulatedBody1", Graphics3D.CreateCylinder(startPoint, endPoint, insDiameter, true));
			
			    startPoint.Set(-zVariable, 0, 0);
                endPoint.Set(-(zVariable - flangeThickness1 - this.parInsulationThickness), 0, 0);
				
                //This is the insulation cylinder for port 1
			    double insPortDiameter = System.Math.Max(pipeDiameter1, flangeDiameter1) + this.parInsulationThickness * 2;
			    m_Insulation.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(startPoint, endPoint, insPortDiameter, true));
			
                if (flangeThickness2 == 0)
                {
                    flangeThickness2 = 0.0001;
                }
			    // Port 2 body insulation runs along +Y from one flange thickness inside its face
			    // to the origin.
			    startPoint.Set(0, yVariable - flangeThickness2, 0);
			    endPoint.Set(0, 0, 0);
            
                //This is the insulation Body for port 2
			    insDiameter = pipeDiameter2 + this.parInsulationThickness * 2;			
			    m_Insulation.Outputs.Add("InsulatedBody2", Graphics3D.CreateCylinder(startPoint, endPoint, insDiameter, true));
			
			    startPoint.Set(0, yVariable, 0);	 	
			    endPoint.Set(0, yVariable - flangeThickness2 - this.parInsulationThickness, 0);		

                //This is the insulation cylinder for port 2	
			    insPortDiameter = System.Math.Max(pipeDiameter2, flangeDiameter2) + this.parInsulationThickness * 2;			
			    m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(startPoint, endPoint, insPortDiameter, true));

			    if (flangeThickness3 == 0)
                {
                    flangeThickness3 = 0.0001;
                }
            
			    // The branch insulation starts at the same 0.3x point as the body cone and ends
			    // one flange thickness short of port 3.
			    startPoint.Set(0.3 * xVariable, 0, 0);
                endPoint.Set(xVariable - flangeThickness3, 0, 0);
	    
                //This is the insulation Body for port 3
			    double insBranchDiameter = pipeDiameter3 + this.parInsulationThickness * 2;		
			    // The branch insulation tapers, as the body cone does, from the port 1 insulation
			    // diameter to the port 3 insulation diameter.
			    m_Insulation.Outputs.Add("InsulatedBranch", Graphics3D.CreateCone(startPoint, endPoint, (pipeDiameter1 + this.parInsulationThickness * 2) / 2, insBranchDiameter / 2, true));
			
			    // The port 3 ring spans from its face toward the origin by flange plus insulation
			    // thickness; for example, x 0.2, 0.02 and 0.025 give x 0.2 to 0.155.
			    startPoint.Set(xVariable, 0, 0);			
			    endPoint.Set(xVariable - flangeThickness3 - this.parInsulationThickness, 0, 0);
		
                //This is the insulation cylinder for port 3
			    insPortDiameter = System.Math.Max(pipeDiameter3, flangeDiameter3) + this.parInsulationThickness * 2;		
			    Projection3d insulatedPort3 = Graphics3D.CreateCylinder(startPoint, endPoint, insPortDiameter, true);
			    m_Insulation.Outputs.Add("InsulatedPort3", insulatedPort3);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
    }
}
