/*
 * Builds the 3D symbol of a tee strainer. ConstructOutputs first copies every input into a private
 * par field, then dispatches on the catalog part's PartDataBasis to one of two geometry builders,
 * which both write into the Physical and Insulation aspects. Run1_85_90 places three ports on -X,
 * +X and +Y and wraps them in cylindrical insulation, re-reading a port's data into shared locals
 * before each use. RunPDB3491_3492 builds two ports, a body of cylinders, cones, an elliptic
 * transition and a stepped head with rods, polygon prisms and optional lifting lugs, then adds its
 * insulation. For model components the ports are built on the fly from the per-port inputs;
 * otherwise they come from the catalog part's port definitions. The par fields are state shared
 * between the methods: ConstructOutputs must fill them before a builder runs, and a builder may
 * overwrite some of them for the rest of that call.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;

    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /// <summary>
    /// Each public attributed field below is one symbol input, numbered from 1 (the catalog part)
    /// to 47; the numbers in the attributes, such as 0.088 for FacetoCenter or 0.266 for
    /// FacetoFace, are the sample values the worked examples in these comments use.
    /// </summary>
    [SymbolVersion("1.0.0.2")]
    [CacheOption(CacheOptionType.Cached)]
    [VariableOutputs]
    public class TeeStrainer: CustomSymbolDefinition
    {
        //Custom Part
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        //Custom Inputs
        [InputDouble(2, "FacetoCenter", "Face to Center", 0.088, true)]
        public InputDouble m_FacetoCenter;

        /// <summary>
        /// FacetoFace sets the run length for PDB 90 and, halved, each run range for PDB 3491; for
        /// example 0.266 puts the two run faces at x = -0.133 and x = +0.133.
        /// </summary>
        [InputDouble(3, "FacetoFace", "Face to Face", 0.266, true)]
        public InputDouble m_FacetoFace;

        /// <summary>
        /// The insulation thickness is added twice to every insulation diameter and once to the
        /// length of each port flange insulation; for example 0.025 adds 0.05 to a diameter.
        /// </summary>
        [InputDouble(4, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        [InputDouble(5, "BranchFacetoCenter", "Branch Face to Center", 0, true)]
        public InputDouble m_BranchFacetoCenter;

        [InputDouble(6, "BranchOffsetFrmInlet", "Branch Offset from Inlet", 0, true)]
        public InputDouble m_BranchOffsetFrmInlet;

        [InputDouble(7, "BranchOffsetFrmOutlet", "Branch Offset From Outlet", 0, true)]
        public InputDouble m_BranchOffsetFrmOutlet;

        [InputDouble(8, "DrainOffsetFrmInlet", "Drain Offset From Inlet", 0, true)]
        public InputDouble m_DrainOffsetFrmInlet;

        /// <summary>
        /// A is read only by RunPDB3491_3492, where it is the height of the head top along +Y
        /// before any PDB 3492 turn; 0.3 * A also stands in for the head step when port 1 has no
        /// flange thickness.
        /// </summary>
        [InputDouble(9, "A", "A", 0.155, true)]
        public InputDouble m_A;

        /// <summary>
        /// B is the length of the body cylinder centred on the origin in RunPDB3491_3492; a value
        /// at or below 1E-06 is replaced there by a value derived from port 1's range.
        /// </summary>
        [InputDouble(10, "B", "B", 0, true)]
        public InputDouble m_B;

        /// <summary>
        /// Only the exact value 5 adds the two lifting lug solids and raises the top of the head
        /// insulation; any other value leaves the lugs out. The comparison is exact equality on a
        /// double.
        /// </summary>
        [InputDouble(11, "LiftingLugRequirement", "Lifting Lug Requirement", 5, true)]
        public InputDouble m_LiftingLugRequirement;

        /// <summary>
        /// Face1toCenter is port 1's range for PDB 3492 and, in Run1_85_90, the first length given
        /// to the on-the-fly port 1, which is then replaced.
        /// </summary>
        [InputDouble(12, "Face1toCenter", "Face 1 to Center", 0.133, true)]
        public InputDouble m_Face1toCenter;

        /// <summary>
        /// Face2toCenter is port 2's range for PDB 3492 when it is above 1E-06, with Face1toCenter
        /// used otherwise. It is also the x position the on-the-fly port 2 gets when first created
        /// in RunPDB3491_3492.
        /// </summary>
        [InputDouble(13, "Face2toCenter", "Face 2 to Center", 0.133, true)]
        public InputDouble m_Face2toCenter;

        [InputDouble(14, "Npd", "Npd", 100, true)]
        public InputDouble m_Npd;

        [InputDouble(15, "EndPreparation", "End Preparation", 21, true)]
        public InputDouble m_EndPreparation;

        [InputDouble(16, "ScheduleThickness", "Schedule Thickness", 100, true)]
        public InputDouble m_ScheduleThickness;

        [InputDouble(17, "EndStandard", "End Standard", 5, true)]
        public InputDouble m_EndStandard;

        [InputDouble(18, "PressureRating", "Pressure Rating", 35, true)]
        public InputDouble m_PressureRating;
        
        /// <summary>
        /// FlowDirection is used only as a fallback for per-port flow directions that are zero or
        /// negative, and only for model components; for example FlowDirection1 = 0 with
        /// FlowDirection = 3 gives port 1 the value 3.
        /// </summary>
        [InputDouble(19, "FlowDirection", "Flow Direction", 3, true)]
        public InputDouble m_FlowDirection;

        [InputString(20, "NpdUnitType", "Npd Unit Type", "mm", true)]
        public InputString m_NpdUnitType;

        [InputDouble(21, "PortIndex1", "Port Index 1", 1, true)]
        public InputDouble m_PortIndex1;

        /// <summary>
        /// The Npd1 to NpdUnitType1 group, like the matching groups for ports 2 and 3, feeds the
        /// on-the-fly port 1. The double values are passed through (int) casts, which truncate
        /// toward zero, so 21.9 would be passed as 21.
        /// </summary>
        [InputDouble(22, "Npd1", "Npd 1", 0, true)]
        public InputDouble m_Npd1;

        [InputDouble(23, "EndPreparation1", "End Preparation 1", 0, true)]
        public InputDouble m_EndPreparation1;

        [InputDouble(24, "ScheduleThickness1", "Schedule Thickness 1", 0, true)]
        public InputDouble m_ScheduleThickness1;

        [InputDouble(25, "EndStandard1", "End Standard 1", 0, true)]
        public InputDouble m_EndStandard1;

        [InputDouble(26, "PressureRating1", "Pressure Rating 1", 0, true)]
        public InputDouble m_PressureRating1;

        [InputDouble(27, "FlowDirection1", "Flow Direction 1", 0, true)]
        public InputDouble m_FlowDirection1;

        /// <summary>
        /// Id1 is the id string passed when port 1 is created on the fly; Id2 and Id3 are passed
        /// the same way for ports 2 and 3.
        /// </summary>
        [InputString(28, "Id1", "Id 1", "VNoz1", true)]
        public InputString m_Id1;

        [InputString(29, "NpdUnitType1", "Npd Unit Type 1", "", true)]
        public InputString m_NpdUnitType1;

        [InputDouble(30, "PortIndex2", "Port Index 2", 2, true)]
        public InputDouble m_PortIndex2;

        [InputDouble(31, "Npd2", "Npd 2", 0, true)]
        public InputDouble m_Npd2;

        [InputDouble(32, "EndPreparation2", "End Preparation 2", 0, true)]
        public InputDouble m_EndPreparation2;

        [InputDouble(33, "ScheduleThickness2", "Schedule Thickness 2", 0, true)]
        public InputDouble m_ScheduleThickness2;

        [InputDouble(34, "EndStandard2", "End Standard 2", 0, true)]
        public InputDouble m_EndStandard2;

        [InputDouble(35, "PressureRating2", "Pressure Rating 2", 0, true)]
        public InputDouble m_PressureRating2;

        [InputDouble(36, "FlowDirection2", "Flow Direction 2", 0, true)]
        public InputDouble m_FlowDirection2;

        [InputString(37, "Id2", "Id 2", "VNoz2", true)]
        public InputString m_Id2;

        [InputString(38, "NpdUnitType2", "Npd Unit Type 2", "", true)]
        public InputString m_NpdUnitType2;

        [InputDouble(39, "PortIndex3", "Port Index 3", 3, true)]
        public InputDouble m_PortIndex3;

        [InputDouble(40, "Npd3", "Npd 3", 0, true)]
        public InputDouble m_Npd3;

        [InputDouble(41, "EndPreparation3", "End Preparation 3", 0, true)]
        public InputDouble m_EndPreparation3;

        [InputDouble(42, "ScheduleThickness3", "Schedule Thickness 3", 0, true)]
        public InputDouble m_ScheduleThickness3;

        [InputDouble(43, "EndStandard3", "End Standard 3", 0, true)]
        public InputDouble m_EndStandard3;

        [InputDouble(44, "PressureRating3", "Pressure Rating 3", 0, true)]
        public InputDouble m_PressureRating3;

        [InputDouble(45, "FlowDirection3", "Flow Direction 3", 0, true)]
        public InputDouble m_FlowDirection3;

        [InputString(46, "Id3", "Id 3", "VNoz3", true)]
        public InputString m_Id3;

        [InputString(47, "NpdUnitType3", "Npd Unit Type 3", "", true)]
        public InputString m_NpdUnitType3;

        /// <summary>
        /// Working copies of the inputs, all assigned at the top of ConstructOutputs; the geometry
        /// code reads these and not the input fields. Some are changed during a call (the per-port
        /// flow directions and parB), and each new ConstructOutputs call resets them from the
        /// inputs before any builder runs.
        /// </summary>
        private double parFacetoCenter;
        private double parFacetoFace;
        private double parInsulationThickness;
        private double parBranchFacetoCenter;
        private double parBranchOffsetFrmInlet;
        private double parBranchOffsetFrmOutlet;
        private double parDrainOffsetFrmInlet;
        private double parA;
        private double parB;
        private double parLiftingLugRequirement;
        private double parFace1toCenter;
        private double parFace2toCenter;
        private double parNpd;
        private double parEndPreparation;
        private double parScheduleThickness;
        private double parEndStandard;
        private double parPressureRating;
        private double parFlowDirection;
        private double parPortIndex1;
        private double parNpd1;
        private double parEndPreparation1;
        private double parScheduleThickness1;
        private double parEndStandard1;
        private double parPressureRating1;
        private double parFlowDirection1;
        private double parPortIndex2;
        private double parNpd2;
        private double parEndPreparation2;
        private double parScheduleThickness2;
        private double parEndStandard2;
        private double parPressureRating2;
        private double parFlowDirection2;
        private double parPortIndex3;
        private double parNpd3;
        private double parEndPreparation3;
        private double parScheduleThickness3;
        private double parEndStandard3;
        private double parPressureRating3;
        private double parFlowDirection3;
        private string parNpdUnitType;
        private string parId1;
        private string parNpdUnitType1;
        private string parId2;
        private string parNpdUnitType2;
        private string parId3;
        private string parNpdUnitType3;

        #region "Symbol definition block"
        /// <summary>
        /// Constructor of symbol 
        /// </summary>
        public TeeStrainer()
        {
            // Loads the common symbol functions each time a symbol object is constructed, so the
            // load happens before ConstructOutputs can run on that object.
            CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Both builders add port outputs here. RunPDB3491_3492 also adds body solids under names
        /// not listed, Output1 to Output11, and stores its elliptic body prism under PNoz3, so in
        /// that case PNoz3 holds a solid and not a port.
        /// </summary>
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("PNoz3", "Nozzle 3")]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Both builders fill InsStrainer and InsBranch; they also add outputs under names not
        /// listed here: InsPort1 to InsPort3 from Run1_85_90, and InsPort1, InsPort2 and InsOutput3
        /// from RunPDB3491_3492.
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("PNoz3", "Nozzle 3")]
        [SymbolOutput("InsStrainer", "Insulation for Strainer")]
        [SymbolOutput("InsBranch", "Insulation for Branch")]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// Entry point for building the outputs. The steps run in a fixed order: copy all inputs,
        /// cast the catalog part, fill in missing flow directions, then pick a builder. The catch
        /// block rethrows with a bare throw, so the caller sees the original exception and stack
        /// trace.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                parFacetoCenter = m_FacetoCenter.Value;
                parFacetoFace = m_FacetoFace.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parBranchFacetoCenter = m_BranchFacetoCenter.Value;
                parBranchOffsetFrmInlet = m_BranchOffsetFrmInlet.Value;
                parBranchOffsetFrmOutlet = m_BranchOffsetFrmOutlet.Value;
                parDrainOffsetFrmInlet = m_DrainOffsetFrmInlet.Value;
                parA = m_A.Value;
                parB = m_B.Value;
                parLiftingLugRequirement = m_LiftingLugRequirement.Value;
                parFace1toCenter = m_Face1toCenter.Value;
                parFace2toCenter = m_Face2toCenter.Value;
                parNpd = m_Npd.Value;
                parEndPreparation = m_EndPreparation.Value;
                parScheduleThickness = m_ScheduleThickness.Value;
                parEndStandard = m_EndStandard.Value;
                parPressureRating = m_PressureRating.Value;
                parFlowDirection = m_FlowDirection.Value;

                parNpdUnitType = m_NpdUnitType.Value;
                parPortIndex1 = m_PortIndex1.Value;
                parNpd1 = m_Npd1.Value;
                parEndPreparation1 = m_EndPreparation1.Value;
                parScheduleThickness1 = m_ScheduleThickness1.Value;
                parEndStandard1 = m_EndStandard1.Value;
                parPressureRating1 = m_PressureRating1.Value;
                parFlowDirection1 = m_FlowDirection1.Value;
                parId1 = m_Id1.Value;
                parNpdUnitType1 = m_NpdUnitType1.Value;
                parPortIndex2 = m_PortIndex2.Value;
                parNpd2 = m_Npd2.Value;
                parEndPreparation2 = m_EndPreparation2.Value;
                parScheduleThickness2 = m_ScheduleThickness2.Value;
                parEndStandard2 = m_EndStandard2.Value;
                parPressureRating2 = m_PressureRating2.Value;
                parFlowDirection2 = m_FlowDirection2.Value;
                parId2 = m_Id2.Value;
                parNpdUnitType2 = m_NpdUnitType2.Value;
                parPortIndex3 = m_PortIndex3.Value;
                parNpd3 = m_Npd3.Value;
                parEndPreparation3 = m_EndPreparation3.Value;
                parScheduleThickness3 = m_ScheduleThickness3.Value;
                parEndStandard3 = m_EndStandard3.Value;
                parPressureRating3 = m_PressureRating3.Value;
                parFlowDirection3 = m_FlowDirection3.Value;
                parId3 = m_Id3.Value;
                parNpdUnitType3 = m_NpdUnitType3.Value;

                // The cast throws InvalidCastException if the catalog part is not a PipeComponent.
                // The occurrence connection is passed on to every port creation call in both
                // builders.
                PipeComponent PipeComponent = (PipeComponent)this.partFclt.Value;
                SP3DConnection connection = this.OccurrenceConnection;

                if (PipeComponent.IsModelComponent)
                {
                    // The flow directions are filled only for model components, because only those
                    // ports are built from the per-port inputs; a catalog part's ports take their
                    // data from its port definitions.
                    if (this.parFlowDirection1 <= 0)
                    {
                         this.parFlowDirection1 = this.parFlowDirection;
                    }

                    if (this.parFlowDirection2 <= 0)
                    {
                        this.parFlowDirection2 = this.parFlowDirection;
                    }

                    if (this.parFlowDirection3 <= 0)
                    {
                        this.parFlowDirection3 = this.parFlowDirection;
                    }
                }

                // PDB 1, 85 and 90 give the three-port tee built by Run1_85_90, and PDB 3491 and
                // 3492 give the two-port body built by RunPDB3491_3492.
                switch (PipeComponent.PartDataBasis)
                {
                    case 1:
                    case 85:
                    case 90:
                        this.Run1_85_90(PipeComponent, connection);
                        break;
                    case 3491:
                    case 3492:
                        this.RunPDB3491_3492(PipeComponent, connection);
                        break;
                    // Any other PartDataBasis goes to RaisePDBNotImplementedError with the value,
                    // and neither builder runs.
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, PipeComponent.PartDataBasis);
                        break;
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, unlike throw with the caught
                // object.
                throw;
            }
        }

        /// <summary>
        /// Places port 1 on -X, port 2 on +X and port 3 on +Y, then builds run, branch and flange
        /// insulation. The five in_ locals are overwritten by every GetPipingPortData call, so each
        /// step must read its own port's data just before it uses the values. PDB 90 measures the
        /// run from FacetoFace, PDB 1 and 85 from FacetoCenter, and the branch always uses
        /// FacetoCenter.
        /// </summary>
        private void Run1_85_90(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double in_pipeDiameter = 0;
            double in_cptOffset = 0;
            double in_FlangeThickness = 0;
            double in_FlangeDiameter = 0;
            double in_depth = 0;
            try
            {
                // The branches below test pipingPDB <= 1 rather than == 1; since only 1, 85 and 90
                // are routed here, that test acts as a check for PDB 1.
                int pipingPDB = pipeComponent.PartDataBasis;

                PipeNozzle pipingPort1 = null;
                PipeNozzle pipingPort2 = null;
                PipeNozzle pipingPort3 = null;

                // For a model component port 1 is first created on the fly and its data read back
                // from that port object; for a catalog part the data comes from port definition 1
                // of the part.
                if (pipeComponent.IsModelComponent)
                {
                    // The on-the-fly port starts at (-FacetoCenter, 0, 0) facing -X with length
                    // Face1toCenter; both its location and its length are replaced after the
                    // connect point has been worked out below.
                    pipingPort1 = PortHelper.CreateDynamicPipePortWithLength(connection, 1, this.parNpd1, this.parNpdUnitType1,
                            (int)this.parEndPreparation1, (int)this.parScheduleThickness1, (int)this.parEndStandard1, (int)this.parPressureRating1,
                            (int)this.parFlowDirection1, this.parId1, 5, new Position(-this.parFacetoCenter, 0, 0), new Vector(-1, 0, 0), this.parFace1toCenter, true, true);

                    UtilityFunctions.GetPipingPortData(pipeComponent, pipingPort1, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }

                Position contectPosition = new Position();
                Vector normalVector = new Vector();
                double portLength = 0; 

                // Example for PDB 90: FacetoFace 0.266, cpt offset 0.002 and depth 0 give a
                // connect point at x = -0.133 - 0.002 + 0 = -0.135, and the port length starts at
                // the full 0.266.
                if (pipingPDB == 90)
                {
                    // The connect point is moved back from the face by the cpt offset and
                    // then forward by the depth.
                    contectPosition.Set(-(this.parFacetoFace / 2) - in_cptOffset + in_depth, 0, 0);
                    normalVector.Set(-1, 0, 0);
                    portLength = this.parFacetoFace;

                    // The port length is never shorter than the port's flange thickness, so
                    // short catalogue values still cover the fitting's own length.
                    if (UtilityFunctions.CompareDoubleLessThan(portLength, in_FlangeThickness))
                    {
                        portLength = in_FlangeThickness;
                    }
                }
                else if (pipingPDB <= 1 || pipingPDB == 85)
                {
                    // Example for PDB 1 or 85: FacetoCenter 0.088, cpt offset 0.002 and depth
                    // 0.001 give x = -0.089. The length starts at 0.088, and a flange thickness of
                    // 0.1 would raise it to 0.1.
                    contectPosition.Set(-this.parFacetoCenter - in_cptOffset + in_depth, 0, 0);
                    normalVector.Set(-1, 0, 0);
                    portLength = this.parFacetoCenter;

                    if (UtilityFunctions.CompareDoubleLessThan(portLength, in_FlangeThickness))
                    {
                        portLength = in_FlangeThickness;
                    }
                }

                // One nozzle variable serves all three catalog ports; each assignment is followed
                // by its own Add before the variable is reused.
                PipeNozzle pipeNozzle = null;

                // In the model case the on-the-fly port object itself is moved, resized and added.
                // If that object is null, the code falls through to creating a catalog nozzle
                // instead.
                if (pipeComponent.IsModelComponent && pipingPort1 != null)
                {
                    pipingPort1.Location = contectPosition;
                    pipingPort1.Length = portLength;
                    this.m_Physical.Outputs.Add("PNoz1", pipingPort1);
                }
                else
                {
                    pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, contectPosition, normalVector, portLength, false, true);
                    this.m_Physical.Outputs.Add("PNoz1", pipeNozzle);
                }

                // Port 2 is always created at (FacetoFace / 2, 0, 0) facing +X; for PDB 1 and 85
                // that location is replaced with (FacetoCenter, 0, 0) further down.
                if (pipeComponent.IsModelComponent)
                {
                    pipingPort2 = PortHelper.CreateDynamicPipePort(connection, 2, this.parNpd2, this.parNpdUnitType2,
                            (int)this.parEndPreparation2, (int)this.parScheduleThickness2, (int)this.parEndStandard2, (int)this.parPressureRating2,
                            (int)this.parFlowDirection2, this.parId2, 5, false, new Position(this.parFacetoFace / 2, 0, 0), new Vector(1, 0, 0), true, true);

                    UtilityFunctions.GetPipingPortData(pipeComponent, pipingPort2, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }

                if (pipingPDB == 90)
                {
                    // Port 2 mirrors port 1's offset for PDB 90: with 0.266, 0.002 and 0 it sits
                    // at x = 0.135. This position is used only for a catalog nozzle, which is
                    // created without a length, while a model port keeps the location it was
                    // created with.
                    contectPosition.Set((this.parFacetoFace / 2) + in_cptOffset - in_depth, 0, 0);
                    normalVector.Set(1, 0, 0);

                    if (!pipeComponent.IsModelComponent)
                    {
                        pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, contectPosition, normalVector, false, true);
                    }
                }
                else if (pipingPDB <= 1 || pipingPDB == 85)
                {
                    // For PDB 1 and 85, port 2 sits on the face itself, with no cpt offset or
                    // depth applied, unlike port 1. Its length follows the same flange thickness
                    // floor.
                    contectPosition.Set(this.parFacetoCenter, 0, 0);
                    normalVector.Set(1, 0, 0);
                    portLength = this.parFacetoCenter;

                    if (UtilityFunctions.CompareDoubleLessThan(portLength, in_FlangeThickness))
                    {
                        portLength = in_FlangeThickness;
                    }

                    if (!pipeComponent.IsModelComponent)
                    {
                        pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, contectPosition, normalVector, portLength, true, true);
                    }
                }

                // PNoz2 is either the catalog nozzle built just above or the on-the-fly port; in
                // the model case the location and length are rewritten only for PDB 1 and 85.
                if (!pipeComponent.IsModelComponent)
                {
                    this.m_Physical.Outputs.Add("PNoz2", pipeNozzle);
                }
                else if (pipingPort2 != null)
                {
                    if (pipingPDB <= 1 || pipingPDB == 85)
                    {
                        pipingPort2.Location = new Position(this.parFacetoCenter, 0, 0);
                        pipingPort2.Length = portLength;
                    }

                    this.m_Physical.Outputs.Add("PNoz2", pipingPort2);
                }

                if (pipeComponent.IsModelComponent)
                {
                    // Port 3 is created at (0, FacetoCenter, 0) facing +Y, which puts it on the
                    // branch for all three PDB values handled here.
                    pipingPort3 = PortHelper.CreateDynamicPipePort(connection, 3, this.parNpd3, this.parNpdUnitType3,
                            (int)this.parEndPreparation3, (int)this.parScheduleThickness3, (int)this.parEndStandard3, (int)this.parPressureRating3,
                            (int)this.parFlowDirection3, this.parId3, 5, false, new Position(0, this.parFacetoCenter, 0), new Vector(0, 1, 0), true, true);

                    UtilityFunctions.GetPipingPortData(pipeComponent, pipingPort3, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }

                // This test holds for every PDB that reaches this method, so port 3 is always
                // placed. Its location has no cpt offset or depth applied.
                if (pipingPDB <= 1 || pipingPDB == 85 || pipingPDB == 90)
                {
                    contectPosition.Set(0, this.parFacetoCenter, 0);
                    normalVector.Set(0, 1, 0);
                    portLength = this.parFacetoCenter;

                    if (UtilityFunctions.CompareDoubleLessThan(portLength, in_FlangeThickness))
                    {
                        portLength = in_FlangeThickness;
                    }

                    if (!pipeComponent.IsModelComponent)
                    {
                        pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, contectPosition, normalVector, portLength, true, true);
                        this.m_Physical.Outputs.Add("PNoz3", pipeNozzle);
                    }
                    else if (pipingPort3 != null)
                    {
                        // The on-the-fly port 3 keeps the location it was created with; only its
                        // length is set, with the flange thickness floor applied.
                        pipingPort3.Length = portLength;
                        this.m_Physical.Outputs.Add("PNoz3", pipingPort3);
                    }
                }
                // Create the Insulation for Strainer

                Position positionStrainer1 = new Position();
                // These two positions are reused as the two axis ends of every insulation cylinder
                // that follows, and each use sets them again with Set.
                Position positionStrainer2 = new Position();

                // Each insulation below reads its own port's data again; port 3's was read last.
                if (pipeComponent.IsModelComponent)
                {
                    UtilityFunctions.GetPipingPortData(pipeComponent, pipingPort1, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }

                if (pipingPDB == 90)
                {
                    // The run insulation covers the length between the two flange ends, which is
                    // each face minus the port flange thickness. It uses port 1's data.
                    positionStrainer1.Set(-this.parFacetoFace / 2 + in_FlangeThickness, 0, 0);
                    positionStrainer2.Set(this.parFacetoFace / 2 - in_FlangeThickness, 0, 0);
                }
                else if (pipingPDB <= 1 || pipingPDB == 85)
                {
                    // Example for PDB 1 or 85: FacetoCenter 0.088 and flange thickness 0.02 give a
                    // run insulation from x = -0.068 to x = 0.068.
                    positionStrainer1.Set(-this.parFacetoCenter + in_FlangeThickness, 0, 0);
                    positionStrainer2.Set(this.parFacetoCenter - in_FlangeThickness, 0, 0);
                }

                // The whole run insulation is sized from port 1's pipe diameter; for example
                // 0.1143 + 2 * 0.025 = 0.1643.
                double insDiameter = in_pipeDiameter + (this.parInsulationThickness * 2);

                Projection3d InsuStrainer = Graphics3D.CreateCylinder(positionStrainer1, positionStrainer2, insDiameter, true);

                this.m_Insulation.Outputs.Add("InsStrainer", InsuStrainer);

                // Port 3's data is read again so that the branch insulation takes the branch size
                // and not port 1's.
                if (pipeComponent.IsModelComponent)
                {
                    UtilityFunctions.GetPipingPortData(pipeComponent, pipingPort3, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }

                if (pipingPDB <= 1 || pipingPDB == 85 || pipingPDB == 90)
                {
                    // Create the Insulation for Branch
                    positionStrainer1.Set(0, 0, 0);
                    // The branch insulation starts at the origin, inside the run insulation, and
                    // stops short of the branch flange; for example 0.088 - 0.02 gives a top at y
                    // = 0.068.
                    positionStrainer2.Set(0, this.parFacetoCenter - in_FlangeThickness, 0);
                }

                insDiameter = in_pipeDiameter + (this.parInsulationThickness * 2);

                Projection3d InsuBranch = Graphics3D.CreateCylinder(positionStrainer1, positionStrainer2, insDiameter, true);
                this.m_Insulation.Outputs.Add("InsBranch", InsuBranch);

                // Port 1's data is read once more because the branch step has just replaced the
                // shared locals with port 3's values.
                if (pipeComponent.IsModelComponent)
                {
                    UtilityFunctions.GetPipingPortData(pipeComponent, pipingPort1, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }

                // A zero flange thickness is raised to 0.0001 so that the flange insulation cylinders
                // always have a nonzero length.
                if (UtilityFunctions.CompareDoubleEqualTo(in_FlangeThickness, 0))
                {
                    in_FlangeThickness = 0.0001;
                }

                if (pipingPDB == 90)
                {
                    // Example for PDB 90: the port 1 flange insulation runs from x = -0.133 to
                    // -0.133 + 0.02 + 0.025 = -0.088.
                    positionStrainer1.Set(-this.parFacetoFace / 2, 0, 0);
                    // Each flange insulation runs from the face inward by the flange thickness
                    // plus the insulation thickness.
                    positionStrainer2.Set(-this.parFacetoFace / 2 + in_FlangeThickness + this.parInsulationThickness, 0, 0);
                }
                else if (pipingPDB <= 1 || pipingPDB == 85)
                {
                    positionStrainer1.Set(-this.parFacetoCenter, 0, 0);
                    positionStrainer2.Set(-this.parFacetoCenter + in_FlangeThickness + this.parInsulationThickness, 0, 0);
                }

                // The flange insulation takes the larger of the flange diameter and the pipe
                // diameter, plus insulation: a flange of 0.22 gives 0.27, while a flange diameter
                // of 0 with a pipe of 0.1143 gives 0.1643.
                insDiameter = in_FlangeDiameter + (this.parInsulationThickness * 2);

                if (UtilityFunctions.CompareDoubleGreaterThan(in_pipeDiameter, in_FlangeDiameter))
                {
                    insDiameter = in_pipeDiameter + (this.parInsulationThickness * 2);
                }

                Projection3d InsuPort1 = Graphics3D.CreateCylinder(positionStrainer1, positionStrainer2, insDiameter, true);

                this.m_Insulation.Outputs.Add("InsPort1", InsuPort1);
                                
                if (pipeComponent.IsModelComponent)
                {
                    // Port 2's data goes through the same 0.0001 floor on flange thickness as port
                    // 1's.
                    UtilityFunctions.GetPipingPortData(pipeComponent, pipingPort2, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }

                if (UtilityFunctions.CompareDoubleEqualTo(in_FlangeThickness, 0))
                {
                    in_FlangeThickness = 0.0001;
                }

                if (pipingPDB == 90)
                {
                    // Port 2's flange insulation starts at the +X face and runs back toward the
                    // centre, so its ends are the mirror of port 1's.
                    positionStrainer1.Set(this.parFacetoFace / 2, 0, 0);
                    positionStrainer2.Set((this.parFacetoFace / 2) - in_FlangeThickness - this.parInsulationThickness, 0, 0);
                }
                else if (pipingPDB <= 1 || pipingPDB == 85)
                {
                    // Example for PDB 1 or 85: from x = 0.088 back to 0.088 - 0.02 - 0.025 =
                    // 0.043.
                    positionStrainer1.Set(this.parFacetoCenter, 0, 0);
                    positionStrainer2.Set(this.parFacetoCenter - in_FlangeThickness - this.parInsulationThickness, 0, 0);
                }

                insDiameter = in_FlangeDiameter + (this.parInsulationThickness * 2);

                if (UtilityFunctions.CompareDoubleGreaterThan(in_pipeDiameter, in_FlangeDiameter))
                {
                    insDiameter = in_pipeDiameter + (this.parInsulationThickness * 2);
                }

                Projection3d InsuPort2 = Graphics3D.CreateCylinder(positionStrainer1, positionStrainer2, insDiameter, true);

                this.m_Insulation.Outputs.Add("InsPort2", InsuPort2);

                if (pipeComponent.IsModelComponent)
                {
                    // Port 3's data is read again for the branch flange insulation, after the port
                    // 2 step has overwritten the shared locals.
                    UtilityFunctions.GetPipingPortData(pipeComponent, pipingPort3, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref in_pipeDiameter, ref in_FlangeThickness, ref in_FlangeDiameter, ref in_cptOffset, ref in_depth, true);
                }

                if (UtilityFunctions.CompareDoubleEqualTo(in_FlangeThickness, 0))
                {
                    in_FlangeThickness = 0.0001;
                }

                if (pipingPDB <= 1 || pipingPDB == 85 || pipingPDB == 90)
                {
                    // The branch flange insulation runs from the branch face at y = FacetoCenter
                    // down toward the run.
                    positionStrainer1.Set(0, this.parFacetoCenter, 0);
                    positionStrainer2.Set(0, this.parFacetoCenter - in_FlangeThickness - this.parInsulationThickness, 0);
                }

                insDiameter = in_FlangeDiameter + (this.parInsulationThickness * 2);

                if (UtilityFunctions.CompareDoubleGreaterThan(in_pipeDiameter, in_FlangeDiameter))
                {
                    insDiameter = in_pipeDiameter + (this.parInsulationThickness * 2);
                }

                Projection3d InsuPort3 = Graphics3D.CreateCylinder(positionStrainer1, positionStrainer2, insDiameter, true);

                this.m_Insulation.Outputs.Add("InsPort3", InsuPort3);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds two ports, on -X for port 1 and on +X (PDB 3491) or +Y (PDB 3492) for port 2. The
        /// body is built along X and the head along +Y, and for PDB 3492 some parts are then
        /// turned. Index 0 of each in_ array holds port 1's data and index 1 holds port 2's; each
        /// is read once and kept for the whole method, unlike in Run1_85_90.
        /// </summary>
        private void RunPDB3491_3492(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                double[] in_pipeDiameter = new double[2];
                double[] in_cptOffset = new double[2];
                double[] in_FlangeDiameter = new double[2];
                double[] in_FlangeThickness = new double[2];
                double[] in_depth = new double[2];
                PipeNozzle pipingPort1 = null;
                PipeNozzle pipingPort2 = null;

                // The two ranges are the distances from the origin to the faces of port 1 and port
                // 2. For PDB 3491 with 0.266, both are 0.133; for PDB 3492 with Face1toCenter
                // 0.133 and Face2toCenter 0, both are also 0.133.
                double range_1_Length, range_2_Length;
                int PDB = pipeComponent.PartDataBasis;
                if (PDB == 3491)
                {
                    range_1_Length = this.parFacetoFace / 2;
                    range_2_Length = this.parFacetoFace / 2;
                }
                else
                {
                    range_1_Length = this.parFace1toCenter;
                    if (UtilityFunctions.CompareDoubleGreaterThan(this.parFace2toCenter, 1E-06))
                    {
                        range_2_Length = this.parFace2toCenter;
                    }
                    else
                    {
                        range_2_Length = this.parFace1toCenter;
                    }
                }
                // Port 2's position and orientation are computed here, but
                // connectionPort2Orientation is reused further down as a scratch direction for
                // projections, so both values are set again just before port 2 is placed.
                Position pipingConnectionPort2Position = new Position();
                Vector connectionPort2Orientation = new Vector();
                if (PDB == 3491)
                {
                    pipingConnectionPort2Position.Set(range_2_Length, 0, 0);
                    connectionPort2Orientation.Set(1, 0, 0);
                }
                else
                {
                    pipingConnectionPort2Position.Set(0, range_2_Length, 0);
                    connectionPort2Orientation.Set(0, 1, 0);
                }
                // FlangeLength holds each port's raised-face projection, which is zero unless the
                // port's termination class is 5.
                double[] FlangeLength = new double[2];
                double taperEndDiameter, bodyDiameter;
                // currentHeadFlangeProjection (h) is used below as the head diameter scale, and
                // pipeNozzleHeadFlangeProjection (p) as the step height of the head; both are set
                // once B is known.
                double currentHeadFlangeProjection = 0;
                double pipeNozzleHeadFlangeProjection = 0;

                if (pipeComponent.IsModelComponent)
                {
                    // Port 1 is created at (-range_1_Length, 0, 0) facing -X, and that location is
                    // kept.
                    pipingPort1 = PortHelper.CreateDynamicPipePort(connection, 1, this.parNpd1, this.parNpdUnitType1,
                           (int)this.parEndPreparation1, (int)this.parScheduleThickness1, (int)this.parEndStandard1,
                           (int)this.parPressureRating1, (int)this.parFlowDirection1, this.parId1, 5, false, new Position(-range_1_Length, 0, 0), new Vector(-1, 0, 0), true, true);
                    // Port 2 is created at (Face2toCenter, 0, 0) facing +X; its location and
                    // normal are replaced before it is added as PNoz2.
                    pipingPort2 = PortHelper.CreateDynamicPipePort(connection, 2, this.parNpd2, this.parNpdUnitType2,
                            (int)this.parEndPreparation2, (int)this.parScheduleThickness2, (int)this.parEndStandard2,
                            (int)this.parPressureRating2, (int)this.parFlowDirection2, this.parId2, 5, false, new Position(this.parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true);

                    // The ref arguments are passed in the order pipe diameter, flange thickness,
                    // flange diameter, cpt offset and depth, the same order as in Run1_85_90; the
                    // rest of this method reads the arrays under these names.
                    UtilityFunctions.GetPipingPortData(pipeComponent, pipingPort1, ref in_pipeDiameter[0], ref in_FlangeThickness[0], ref in_FlangeDiameter[0], ref in_cptOffset[0], ref in_depth[0], true);
                    UtilityFunctions.GetPipingPortData(pipeComponent, pipingPort2, ref in_pipeDiameter[1], ref in_FlangeThickness[1], ref in_FlangeDiameter[1], ref in_cptOffset[1], ref in_depth[1], true);

                    // Both diameters follow the termination class of a port, with different
                    // factors: for a class 5 port with flange 0.22, the taper end is 0.65 * 0.22 =
                    // 0.143 and the body is 0.52 * 0.22 = 0.1144.
                    taperEndDiameter = this.GetDiameterfromOntheFlyPort1(pipingPort1, in_FlangeDiameter[0], in_pipeDiameter[0]);
                    bodyDiameter = this.GetDiameterfromOntheFlyPort2(pipingPort2, in_FlangeDiameter[1], in_pipeDiameter[1]);

                    FlangeLength[0] = this.GetRaisedFlangeFaceProjectionForOntheFlyPort(pipingPort1);
                    FlangeLength[1] = this.GetRaisedFlangeFaceProjectionForOntheFlyPort(pipingPort2);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref in_pipeDiameter[0], ref in_FlangeThickness[0], ref in_FlangeDiameter[0], ref in_cptOffset[0], ref in_depth[0], true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref in_pipeDiameter[1], ref in_FlangeThickness[1], ref in_FlangeDiameter[1], ref in_cptOffset[1], ref in_depth[1], true);

                    // In the catalog case both diameters are taken from port definition 1 and port
                    // 1's flange and pipe sizes.
                    taperEndDiameter = this.GetDiameter1(1, pipeComponent, in_FlangeDiameter[0], in_pipeDiameter[0]);
                    bodyDiameter = this.GetDiameter2(1, pipeComponent, in_FlangeDiameter[0], in_pipeDiameter[0]);

                    FlangeLength[0] = this.GetRaisedFlangeFaceProjection(1, pipeComponent);
                    FlangeLength[1] = this.GetRaisedFlangeFaceProjection(2, pipeComponent);
                }

                // Example: range 0.133, flange thickness 0.02 and raised face 0.002 give B = 1.3 *
                // 0.111 = 0.1443. The value is written into the field, so every later use in this
                // call sees it.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parB, 1E-06))
                {
                    this.parB = 1.3 * (range_1_Length - in_FlangeThickness[0] - FlangeLength[0]);
                }

                // With no port 1 flange diameter, h falls back to 1.4 * B; for example 1.4 *
                // 0.1443 = 0.20202.
                if (UtilityFunctions.CompareDoubleGreaterThan(in_FlangeDiameter[0], 1E-06))
                {
                    currentHeadFlangeProjection = in_FlangeDiameter[0];
                }
                else
                {
                    currentHeadFlangeProjection = 1.4 * this.parB;
                }

                // With no port 1 flange thickness, p falls back to 0.3 * A; for example 0.3 *
                // 0.155 = 0.0465.
                if (UtilityFunctions.CompareDoubleGreaterThan(in_FlangeThickness[0], 1E-06))
                {
                    pipeNozzleHeadFlangeProjection = in_FlangeThickness[0];
                }
                else
                {
                    pipeNozzleHeadFlangeProjection = 0.3 * this.parA;
                }
                // The body cylinder is centred on the origin with length B and the body diameter;
                // with B 0.1443 it spans x = -0.07215 to 0.07215.
                Position contactPosition1 = new Position(-this.parB / 2, 0, 0);
                Position contactPosition2 = new Position(this.parB / 2, 0, 0);
                Projection3d Outputs1 = Graphics3D.CreateCylinder(contactPosition1, contactPosition2, bodyDiameter, true);
                this.m_Physical.Outputs.Add("Output1", Outputs1);
                contactPosition1.Set(-this.parB / 2, 0, 0);
                // The -X cone runs from the body end to the inner side of port 1's flange and
                // raised face, for example -0.133 + 0.02 + 0.002 = -0.111, and narrows or widens
                // from half the body diameter to half the taper end diameter.
                contactPosition2.Set(-range_1_Length + in_FlangeThickness[0] + FlangeLength[0], 0, 0);
                Cone3d Outputs2 = Graphics3D.CreateCone(contactPosition1, contactPosition2, 0.5 * bodyDiameter, 0.5 * taperEndDiameter, true);
                this.m_Physical.Outputs.Add("Output2", Outputs2);
                // The ellipse is centred at y = body / 2, with a major semi-axis of B / 2 along X;
                // its ratio is body / B, for example 0.1144 / 0.1443 ≈ 0.793.
                Position CenterPt3 = new Position(0, 0.5 * bodyDiameter, 0);
                double dMajorAxis = this.parB / 2;
                double dMinorAxis = bodyDiameter / 2;
                double dRatioMinorToMajorAxis = dMinorAxis / dMajorAxis;
                Ellipse3d baseEllipse3 = Graphics3D.CreateEllipse(CenterPt3, new Vector(0, -1, 0), new Vector(dMajorAxis, 0, 0), dRatioMinorToMajorAxis);
                connectionPort2Orientation.Set(0, -1, 0);
                // Projecting the ellipse along -Y by half the body diameter gives a prism from y =
                // body / 2 down to the origin; the prism is stored under PNoz3.
                Projection3d Outputs3 = Graphics3D.CreateProjection(baseEllipse3, connectionPort2Orientation, 0.5 * bodyDiameter, true);
                this.m_Physical.Outputs.Add("PNoz3", Outputs3);
                connectionPort2Orientation.Set(0, 1, 0);
                CenterPt3.Set(0, this.parB / 2, 0);
                // The circle at y = B / 2 with radius body / 2 is the top end of the ruled
                // surface, whose bottom end is the ellipse, so the surface links the elliptic base
                // to a round section.
                Circle3d baseEllipse4 = Graphics3D.CreateCircle(CenterPt3, connectionPort2Orientation, 0.5 * bodyDiameter);
                Ruled3d Outputs4 = Graphics3D.CreateRuledSurface(baseEllipse3, baseEllipse4, false);
                this.m_Physical.Outputs.Add("Output3", Outputs4);
                contactPosition1.Set(this.parB / 2, 0, 0);
                // The +X cone runs from the body end to the inner side of port 2's raised face and
                // flange. It is added to the outputs only after the possible PDB 3492 turn.
                contactPosition2.Set(range_2_Length - FlangeLength[1] - in_FlangeThickness[1], 0, 0);
                Cone3d Outputs5 = Graphics3D.CreateCone(contactPosition1, contactPosition2, 0.5 * bodyDiameter, 0.5 * taperEndDiameter, true);
                contactPosition1.Set(0, this.parB / 2, 0);
                // The head cone runs along +Y from y = B / 2 to y = A - 2p, and its radius goes
                // from body / 2 to 0.325 * h.
                contactPosition2.Set(0, this.parA - (2 * pipeNozzleHeadFlangeProjection), 0);
                Cone3d Outputs6 = Graphics3D.CreateCone(contactPosition1, contactPosition2, 0.5 * bodyDiameter, 0.325 * currentHeadFlangeProjection, true);
                // Two stacked head cylinders of diameter h follow: with A 0.155 and p 0.0465, one
                // runs from y = 0.062 to 0.1085 and the other from 0.1085 to 0.155.
                contactPosition1.Set(0, this.parA - (2 * pipeNozzleHeadFlangeProjection), 0);
                contactPosition2.Set(0, this.parA - pipeNozzleHeadFlangeProjection, 0);
                Projection3d Outputs7 = Graphics3D.CreateCylinder(contactPosition1, contactPosition2, currentHeadFlangeProjection, true);
                contactPosition1.Set(0, this.parA - pipeNozzleHeadFlangeProjection, 0);
                contactPosition2.Set(0, this.parA, 0);
                Projection3d Outputs8 = Graphics3D.CreateCylinder(contactPosition1, contactPosition2, currentHeadFlangeProjection, true);
                // Two rods sit at x = ±0.4 h and run from A - 2.8p to A + 0.8p with diameter 0.065
                // h; with h 0.2, A 0.155 and p 0.0465 they sit at x = ±0.08, span y = 0.0248 to
                // 0.1922 and are 0.013 thick.
                contactPosition1.Set(0.4 * currentHeadFlangeProjection, this.parA - (2.8 * pipeNozzleHeadFlangeProjection), 0);
                contactPosition2.Set(0.4 * currentHeadFlangeProjection, this.parA + (0.8 * pipeNozzleHeadFlangeProjection), 0);
                Projection3d Outputs9 = Graphics3D.CreateCylinder(contactPosition1, contactPosition2, (0.325 * currentHeadFlangeProjection) / 5, true);
                contactPosition1.Set(-0.4 * currentHeadFlangeProjection, this.parA - (2.8 * pipeNozzleHeadFlangeProjection), 0);
                contactPosition2.Set(-0.4 * currentHeadFlangeProjection, this.parA + (0.8 * pipeNozzleHeadFlangeProjection), 0);
                Projection3d Outputs10 = Graphics3D.CreateCylinder(contactPosition1, contactPosition2, (0.325 * currentHeadFlangeProjection) / 5, true);
                contactPosition1.Set(0.4 * currentHeadFlangeProjection, this.parA - (2 * pipeNozzleHeadFlangeProjection), 0);
                // The helper carries the active position and orientation that CreatePolygon reads;
                // it is passed by ref and reset before each of the four polygon prisms. The second
                // orientation vector lies in the XZ plane at π/3 from Z, about (∓0.866, 0, 0.5).
                SymbolGeometryHelper activePositionMatrix = new SymbolGeometryHelper();
                activePositionMatrix.ActivePosition = contactPosition1;
                activePositionMatrix.SetOrientation(new Vector(0, -1, 0), new Vector(-System.Math.Sin(System.Math.PI / 3), 0, System.Math.Cos(System.Math.PI / 3)));
                // The four prisms sit at the two ends of each rod, at y = A - 2p facing -Y and at
                // y = A facing +Y. Each gets 6, 0.13 * h / 2 and 0.5 * p, for example 0.013 and
                // 0.02325 with h 0.2 and p 0.0465.
                Projection3d Outputs11 = Graphics3D.CreatePolygon(ref activePositionMatrix, 6, 0.13 * currentHeadFlangeProjection / 2, 0.5 * pipeNozzleHeadFlangeProjection, true);
                contactPosition1.Set(0.4 * currentHeadFlangeProjection, this.parA, 0);
                activePositionMatrix.ActivePosition = contactPosition1;
                activePositionMatrix.SetOrientation(new Vector(0, 1, 0), new Vector(System.Math.Sin(System.Math.PI / 3), 0, System.Math.Cos(System.Math.PI / 3)));
                Projection3d Outputs12 = Graphics3D.CreatePolygon(ref activePositionMatrix, 6, 0.13 * currentHeadFlangeProjection / 2, 0.5 * pipeNozzleHeadFlangeProjection, true);
                contactPosition1.Set(-0.4 * currentHeadFlangeProjection, this.parA - (2 * pipeNozzleHeadFlangeProjection), 0);
                activePositionMatrix.ActivePosition = contactPosition1;
                activePositionMatrix.SetOrientation(new Vector(0, -1, 0), new Vector(-System.Math.Sin(System.Math.PI / 3), 0, System.Math.Cos(System.Math.PI / 3)));
                Projection3d Outputs13 = Graphics3D.CreatePolygon(ref activePositionMatrix, 6, 0.13 * currentHeadFlangeProjection / 2, 0.5 * pipeNozzleHeadFlangeProjection, true);
                contactPosition1.Set(-0.4 * currentHeadFlangeProjection, this.parA, 0);
                activePositionMatrix.ActivePosition = contactPosition1;
                activePositionMatrix.SetOrientation(new Vector(0, 1, 0), new Vector(System.Math.Sin(System.Math.PI / 3), 0, System.Math.Cos(System.Math.PI / 3)));
                Projection3d Outputs14 = Graphics3D.CreatePolygon(ref activePositionMatrix, 6, 0.13 * currentHeadFlangeProjection / 2, 0.5 * pipeNozzleHeadFlangeProjection, true);

                // The lug solids stay null unless the requirement is 5; the later transform and
                // Add calls are guarded by the same test, so the null values are never used.
                Projection3d OutputsLiftingLug1 = null;
                Projection3d OutputsLiftingLug2 = null;
                if (this.parLiftingLugRequirement == 5)
                {
                    // Lug 1's outline lies in the plane z = 0.025 h: six points step from x =
                    // 0.035 h out to 0.07 h, down to the head top at y = A, across to -0.07 h,
                    // back up to y = A + 0.5p and in to -0.035 h. With h 0.2 this gives x = ±0.007
                    // and ±0.014, and z = 0.005.
                    Collection<Position> cylinderPoints1 = new Collection<Position>();
                    Collection<ICurve> LiftingLugCurve1 = new Collection<ICurve>();
                    cylinderPoints1.Add(new Position((35E-3) * currentHeadFlangeProjection, this.parA + (0.5 * pipeNozzleHeadFlangeProjection), (25E-3) * currentHeadFlangeProjection));
                    cylinderPoints1.Add(new Position((70E-3) * currentHeadFlangeProjection, this.parA + (0.5 * pipeNozzleHeadFlangeProjection), (25E-3 * currentHeadFlangeProjection)));
                    cylinderPoints1.Add(new Position((70E-3 * currentHeadFlangeProjection), this.parA, (25E-3 * currentHeadFlangeProjection)));
                    cylinderPoints1.Add(new Position(-(70E-3 * currentHeadFlangeProjection), this.parA, (25E-3 * currentHeadFlangeProjection)));
                    cylinderPoints1.Add(new Position(-(70E-3 * currentHeadFlangeProjection), this.parA + (0.5 * pipeNozzleHeadFlangeProjection), (25E-3 * currentHeadFlangeProjection)));
                    cylinderPoints1.Add(new Position(-(35E-3 * currentHeadFlangeProjection), this.parA + (0.5 * pipeNozzleHeadFlangeProjection), 25E-3 * currentHeadFlangeProjection));
                    LineString3d lineString31 = Graphics3D.CreateLineString(cylinderPoints1);
                    LiftingLugCurve1.Add(lineString31);
                    CenterPt3.Set(0, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    contactPosition1.Set(-(35E-3) * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, (25E-3) * currentHeadFlangeProjection);
                    contactPosition2.Set(35E-3 * currentHeadFlangeProjection, (this.parA + 0.5 * pipeNozzleHeadFlangeProjection), (25E-3) * currentHeadFlangeProjection);
                    // The arc about (0, A + 0.5p) joins the two inner points at ±0.035 h and
                    // closes the outline that the line string opened.
                    Arc3d Outputs15 = Graphics3D.CreateArc(CenterPt3, new Vector(0, 0, 1), contactPosition1, contactPosition2);
                    LiftingLugCurve1.Add(Outputs15);
                    contactPosition1.Set(35E-3 * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, (25E-3 * currentHeadFlangeProjection));
                    // The complex string starts at the line string's first point, and projecting
                    // it by 0.05 h along -Z makes the lug span z = 0.025 h to -0.025 h.
                    ComplexString3d Outputlug1 = Graphics3D.CreateComplexString(contactPosition1, LiftingLugCurve1);
                    connectionPort2Orientation.Set(0, 0, -1);
                    OutputsLiftingLug1 = Graphics3D.CreateProjection(Outputlug1, connectionPort2Orientation, 5E-2 * currentHeadFlangeProjection, true);

                    // Lug 2 is a band between radii 0.035 h and 0.07 h about (0, A + 0.5p): an
                    // inner-to-outer line, an outer arc with normal -Z, an outer-to-inner line and
                    // an inner arc with normal +Z, starting at (-0.035 h, A + 0.5p).
                    Collection<ICurve> LiftingLugCurve2 = new Collection<ICurve>();
                    contactPosition1.Set(-35E-3 * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    contactPosition2.Set(-70E-3 * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    Line3d Outputs16 = Graphics3D.CreateLine(contactPosition1, contactPosition2);
                    LiftingLugCurve2.Add(Outputs16);
                    CenterPt3.Set(0, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    contactPosition1.Set(-70E-3 * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    contactPosition2.Set(70E-3 * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    Arc3d Outputs17 = Graphics3D.CreateArc(CenterPt3, new Vector(0, 0, -1), contactPosition1, contactPosition2);
                    LiftingLugCurve2.Add(Outputs17);
                    contactPosition1.Set(70E-3 * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    contactPosition2.Set(35E-3 * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    Line3d Outputs18 = Graphics3D.CreateLine(contactPosition1, contactPosition2);
                    LiftingLugCurve2.Add(Outputs18);
                    CenterPt3.Set(0, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    contactPosition1.Set(35E-3 * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    contactPosition2.Set(-35E-3 * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    Arc3d Outputs19 = Graphics3D.CreateArc(CenterPt3, new Vector(0, 0, 1), contactPosition1, contactPosition2);
                    LiftingLugCurve2.Add(Outputs19);
                    contactPosition1.Set(-35E-3 * currentHeadFlangeProjection, this.parA + 0.5 * pipeNozzleHeadFlangeProjection, 25E-3 * currentHeadFlangeProjection);
                    ComplexString3d Outputlug2 = Graphics3D.CreateComplexString(contactPosition1, LiftingLugCurve2);
                    connectionPort2Orientation.Set(0, 0, -1);
                    OutputsLiftingLug2 = Graphics3D.CreateProjection(Outputlug2, connectionPort2Orientation, 5E-2 * currentHeadFlangeProjection, true);
                }
                // For PDB 3492 the matrix is reset to identity before each rotation so the two
                // turns do not combine. The +X cone is turned π/2 about +Z onto the +Y axis where
                // port 2 sits, and the head parts built along +Y are turned π/2 about -Z onto +X,
                // where the PDB 3492 head insulation is built. The body cylinder, the -X cone, the
                // elliptic prism and the ruled surface are not turned.
                if (PDB == 3492)
                {
                    Matrix4X4 matrix = new Matrix4X4();
                    Vector RotationAxis = new Vector();
                    matrix.SetIdentity();
                    RotationAxis.Set(0, 0, 1);
                    matrix.Rotate(System.Math.PI / 2, RotationAxis);
                    Outputs5.Transform(matrix);
                    matrix.SetIdentity();
                    RotationAxis.Set(0, 0, -1);
                    matrix.Rotate(System.Math.PI / 2, RotationAxis);
                    Outputs6.Transform(matrix);
                    Outputs7.Transform(matrix);
                    Outputs8.Transform(matrix);
                    Outputs9.Transform(matrix);
                    Outputs10.Transform(matrix);
                    Outputs11.Transform(matrix);
                    Outputs12.Transform(matrix);
                    Outputs13.Transform(matrix);
                    Outputs14.Transform(matrix);
                    if (this.parLiftingLugRequirement == 5)
                    {
                        OutputsLiftingLug1.Transform(matrix);
                        OutputsLiftingLug2.Transform(matrix);
                    }
                }
                // These parts are added only after the possible turn, so the stored geometry is in
                // its final position.
                this.m_Physical.Outputs.Add("Output4", Outputs5);
                this.m_Physical.Outputs.Add("Output5", Outputs6);
                this.m_Physical.Outputs.Add("Output6", Outputs7);
                this.m_Physical.Outputs.Add("Output7", Outputs8);
                this.m_Physical.Outputs.Add("Output8_1", Outputs9);
                this.m_Physical.Outputs.Add("Output8_2", Outputs10);
                this.m_Physical.Outputs.Add("Output9_1", Outputs11);
                this.m_Physical.Outputs.Add("Output9_2", Outputs12);
                this.m_Physical.Outputs.Add("Output9_3", Outputs13);
                this.m_Physical.Outputs.Add("Output9_4", Outputs14);
                if (this.parLiftingLugRequirement == 5)
                {
                    this.m_Physical.Outputs.Add("Output10", OutputsLiftingLug1);
                    this.m_Physical.Outputs.Add("Output11", OutputsLiftingLug2);
                }

                PipeNozzle pipeNozzle;
                // A catalog part gets a new nozzle at (-range_1_Length, 0, 0) facing -X; a model
                // component adds the on-the-fly port 1 with the location it was created with.
                if (!pipeComponent.IsModelComponent)
                {
                    pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-range_1_Length, 0, 0), new Vector(-1, 0, 0), true, true);
                    this.m_Physical.Outputs.Add("PNoz1", pipeNozzle);
                }
                else
                {
                    this.m_Physical.Outputs.Add("PNoz1", pipingPort1);
                }
                // Port 2's position and orientation are set again here because
                // connectionPort2Orientation was last left as a projection direction. For PDB 3492
                // with a range of 0.133, port 2 goes to (0, 0.133, 0) facing +Y.
                if (PDB == 3491)
                {
                     pipingConnectionPort2Position.Set(range_2_Length, 0, 0);
                      connectionPort2Orientation.Set(1, 0, 0);
                }
                else
                {
                    pipingConnectionPort2Position.Set(0, range_2_Length, 0);
                    connectionPort2Orientation.Set(0, 1, 0);
                }
                if (!pipeComponent.IsModelComponent)
                {
                    pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, pipingConnectionPort2Position, connectionPort2Orientation, true, true);
                    this.m_Physical.Outputs.Add("PNoz2", pipeNozzle);
                }
                else
                {
                    // This replaces the location and normal the on-the-fly port 2 got at creation
                    // with the ones that match the PDB.
                    pipingPort2.Location = pipingConnectionPort2Position;
                    pipingPort2.NormalVector = connectionPort2Orientation;
                    this.m_Physical.Outputs.Add("PNoz2", pipingPort2);
                }
                // For PDB 3491 the strainer insulation spans flange to flange, for example -0.113
                // to 0.113. For PDB 3492 it stops at x = B / 2, because port 2 is on Y.
                if (PDB == 3491)
                {
                    contactPosition1.Set(-range_1_Length + in_FlangeThickness[0], 0, 0);
                    contactPosition2.Set(range_2_Length - in_FlangeThickness[1], 0, 0);
                }
                else
                {
                    contactPosition1.Set(-range_1_Length + in_FlangeThickness[0], 0, 0);
                    contactPosition2.Set(this.parB / 2, 0, 0);
                }
                double dInsulDiameter = taperEndDiameter + (2 * this.parInsulationThickness);
                // Example: a 0.1 taper end diameter with 0.025 insulation gives 0.15; with B = 0.1443
                // the diameter is capped to 0.1443.
                dInsulDiameter = (UtilityFunctions.CompareDoubleGreaterThan(dInsulDiameter, this.parB)) ? this.parB : dInsulDiameter;
                Projection3d Insulation1 = Graphics3D.CreateCylinder(contactPosition1, contactPosition2, dInsulDiameter, true);
                this.m_Insulation.Outputs.Add("InsStrainer", Insulation1);
                double branchInsulDiameter;
                // For PDB 3491 the branch insulation runs along +Y from the top of the body at y =
                // body / 2 to above the head, with the top height depending on the lugs.
                if (PDB == 3491)
                {
                    contactPosition1.Set(0, (bodyDiameter / 2), 0);
                    if (this.parLiftingLugRequirement == 5)
                    {
                        // With lugs: 0.155 + 0.5 * 0.0465 + 0.07 * 0.2 + 0.025 = 0.21725.
                        contactPosition2.Set(0, this.parA + (0.5 * pipeNozzleHeadFlangeProjection) + (70E-3 * currentHeadFlangeProjection) + this.parInsulationThickness, 0);
                    }
                    else
                    {
                        // Without lugs: 0.155 + 0.8 * 0.0465 + 0.025 = 0.2172.
                        contactPosition2.Set(0, this.parA + (0.8 * pipeNozzleHeadFlangeProjection) + this.parInsulationThickness, 0);
                    }

                    // The head insulation diameter is h plus twice the insulation thickness; for
                    // example 0.2 + 0.05 = 0.25.
                    branchInsulDiameter = currentHeadFlangeProjection + (2 * this.parInsulationThickness);
                }
                else
                {
                    // For PDB 3492 the branch insulation follows port 2's leg on +Y up to its
                    // flange, and is sized on the larger of B and the taper end; for example
                    // max(0.1443, 0.143) + 0.05 = 0.1943.
                    contactPosition1.Set(0, bodyDiameter / 2, 0);
                    contactPosition2.Set(0, range_2_Length - in_FlangeThickness[1], 0);
                    branchInsulDiameter = (System.Math.Max(this.parB, taperEndDiameter) + (2 * this.parInsulationThickness));
                }

                // When half the diameter exceeds port 1's range, the diameter becomes that range:
                // 0.25 stays 0.25 against a range of 0.133 (0.125 < 0.133), but becomes 0.1
                // against a range of 0.1.
                branchInsulDiameter = (UtilityFunctions.CompareDoubleGreaterThan((branchInsulDiameter / 2), range_1_Length)) ? range_1_Length : branchInsulDiameter;
                Projection3d Insulation2 = Graphics3D.CreateCylinder(contactPosition1, contactPosition2, branchInsulDiameter, true);
                this.m_Insulation.Outputs.Add("InsBranch", Insulation2);
                // For PDB 3492 the head lies on +X after the turn, so this insulation uses the
                // same top values as the PDB 3491 branch but along X. It is capped against port
                // 2's range in the same way.
                if (PDB == 3492)
                {
                    contactPosition1.Set(this.parB / 2, 0, 0);
                    if (this.parLiftingLugRequirement == 5)
                    {
                        contactPosition2.Set(this.parA + (0.5 * pipeNozzleHeadFlangeProjection) + (70E-3 * currentHeadFlangeProjection) + this.parInsulationThickness, 0, 0);
                    }
                    else
                    {
                        contactPosition2.Set(this.parA + (0.8 * pipeNozzleHeadFlangeProjection) + this.parInsulationThickness, 0, 0);
                    }
                      double dInsulDiameter2 = currentHeadFlangeProjection + (2 * this.parInsulationThickness);
                    dInsulDiameter2 = (UtilityFunctions.CompareDoubleGreaterThan((dInsulDiameter2 / 2), range_2_Length)) ? range_2_Length : dInsulDiameter2;
                    Projection3d Insulation3 = Graphics3D.CreateCylinder(contactPosition1, contactPosition2, dInsulDiameter2, true);
                    this.m_Insulation.Outputs.Add("InsOutput3", Insulation3);
                    
                }

              
                // Port flange insulation is built only when the flange thickness exceeds 1E-06;
                // there is no 0.0001 floor here, so a port with no flange thickness gets no
                // InsPort output. The diameter is the flange diameter plus insulation, for example
                // 0.22 + 0.05 = 0.27, without comparing it to the pipe diameter.
                if (UtilityFunctions.CompareDoubleGreaterThan(in_FlangeThickness[0], 1E-06))
                {
                    contactPosition1.Set(-range_1_Length, 0, 0);
                    contactPosition2.Set(-range_1_Length + in_FlangeThickness[0] + this.parInsulationThickness, 0, 0);
                    Projection3d Insulation4 = Graphics3D.CreateCylinder(contactPosition1, contactPosition2, in_FlangeDiameter[0] + (2 * this.parInsulationThickness), true);
                    this.m_Insulation.Outputs.Add("InsPort1", Insulation4);
                }
                // Port 2's flange insulation runs from its face back toward the centre, along X
                // for PDB 3491 and along Y for PDB 3492.
                if (UtilityFunctions.CompareDoubleGreaterThan(in_FlangeThickness[1], 1E-06))
                {
                    if (PDB == 3491)
                    {
                        contactPosition1.Set(range_2_Length, 0, 0);
                        contactPosition2.Set(range_2_Length - in_FlangeThickness[1] - this.parInsulationThickness, 0, 0);
                    }
                    else
                    {
                        contactPosition1.Set(0, range_2_Length, 0);
                        contactPosition2.Set(0, range_2_Length - in_FlangeThickness[1] - this.parInsulationThickness, 0);
                    }
                    Projection3d Insulation5 = Graphics3D.CreateCylinder(contactPosition1, contactPosition2, in_FlangeDiameter[1] + (2 * this.parInsulationThickness), true);
                    this.m_Insulation.Outputs.Add("InsPort2", Insulation5);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        //GetRaisedFlangeFaceProjection
        private double GetRaisedFlangeFaceProjectionForOntheFlyPort(PipeNozzle pipePort)
        {
            // Returns the port's FlangeProjectionOrSocketOffset only when its termination class is
            // 5 and returns 0 for any other class. RunPDB3491_3492 uses the result to set where
            // the cones end and, through the fallback for B, how long the body is.
            try
            {
                double FlangeLength = 0;
                //End Prep       -Setting flange length 
                if (pipePort.TerminationClass == 5)
                {
                    FlangeLength = pipePort.FlangeProjectionOrSocketOffset;
                }
                return FlangeLength;
            }
            catch (Exception)
            {
                throw;
            }
        }


        // GetDiameter
        private double GetDiameterfromOntheFlyPort2(PipeNozzle port1, double FlangeDia, double PipeDia)
        {
            // Gives the body diameter for an on-the-fly port: class 5 gives 0.52 of the flange
            // diameter, class 10 the pipe diameter, classes 15 and 20 give 0.8 of the flange
            // diameter, and any other class gives 0. With a flange of 0.22 that is 0.1144 or
            // 0.176.
            try
            {
                double pipeDiameter = 0;
                //End Prep       -Setting diameter 
                if (port1.TerminationClass == 5)
                {
                    pipeDiameter = 0.52 * FlangeDia;
                }
                else if (port1.TerminationClass == 10)
                {
                    pipeDiameter = PipeDia;
                }
                else if (port1.TerminationClass == 15 || port1.TerminationClass == 20)
                {
                    pipeDiameter = 0.8 * FlangeDia;
                }
                return pipeDiameter;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gives the taper end diameter for an on-the-fly port with the same class rules as the
        /// body version, but with factors 0.65 and 0.85; with a flange of 0.22 that is 0.143 or
        /// 0.187.
        /// </summary>
        private double GetDiameterfromOntheFlyPort1(PipeNozzle port1, double FlangeDia, double PipeDia)
        {
            try
            {
                double pipeDiameter = 0;
                //End Prep       -Setting diameter 
                if (port1.TerminationClass == 5)
                {
                    pipeDiameter = 0.65 * FlangeDia;
                }
                else if (port1.TerminationClass == 10)
                {
                    pipeDiameter = PipeDia;
                }
                else if (port1.TerminationClass == 15 || port1.TerminationClass == 20)
                {
                    pipeDiameter = 0.85 * FlangeDia;
                }
                return pipeDiameter;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Catalog version of GetDiameterfromOntheFlyPort1, with the same factors, reading the
        /// termination class from the part's port definition. The cast throws if that definition is
        /// not a PipePortDef.
        /// </summary>
        private double GetDiameter1(int index, PipeComponent pipeComponent, double FlangeDia, double PipeDia)
        {
            try
            {
                double pipeDiameter = 0;
                ReadOnlyCollection<BusinessObject> portDef = pipeComponent.PortDefinitions;
                // Port numbers are 1-based and the definition list is 0-based, as in
                // GetRaisedFlangeFaceProjection.
                PipePortDef pipePort = (PipePortDef)portDef[index - 1];
                //End Prep       -Setting diameter 
                if (pipePort.TerminationClass == 5)
                {
                    pipeDiameter = 0.65 * FlangeDia;
                }
                else if (pipePort.TerminationClass == 10)
                {
                    pipeDiameter = PipeDia;
                }
                else if (pipePort.TerminationClass == 15 || pipePort.TerminationClass == 20)
                {
                    pipeDiameter = 0.85 * FlangeDia;
                }
                return pipeDiameter;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Catalog version of GetDiameterfromOntheFlyPort2, using the factors 0.52 and 0.8 from the
        /// port definition's termination class.
        /// </summary>
        private double GetDiameter2(int index, PipeComponent pipeComponent, double FlangeDia, double PipeDia)
        {
            try
            {
                double pipeDiameter = 0;
                ReadOnlyCollection<BusinessObject> portDef = pipeComponent.PortDefinitions;
                // Port numbers are 1-based and the definition list is 0-based, like GetDiameter1.
                PipePortDef pipePort = (PipePortDef)portDef[index - 1];
                //End Prep       -Setting diameter 
                if (pipePort.TerminationClass == 5)
                {
                    pipeDiameter = 0.52 * FlangeDia;
                }
                else if (pipePort.TerminationClass == 10)
                {
                    pipeDiameter = PipeDia;
                }
                else if (pipePort.TerminationClass == 15 || pipePort.TerminationClass == 20)
                {
                    pipeDiameter = 0.8 * FlangeDia;
                }
                return pipeDiameter;
            }
            catch (Exception)
            {
                throw;
            }
        }



        // GetRaisedFlangeFaceProjection
        private double GetRaisedFlangeFaceProjection(int index, PipeComponent pipeComponent)
        {
            // Catalog version of GetRaisedFlangeFaceProjectionForOntheFlyPort: index 1 reads
            // PortDefinitions[0], and an index of 0 or above the definition count throws from the
            // indexer.
            try
            {
                double FlangeLength = 0;
                ReadOnlyCollection<BusinessObject> portDef = pipeComponent.PortDefinitions;
                PipePortDef pipePort = (PipePortDef)portDef[index - 1];
                //End Prep       -Setting flange length 
                if (pipePort.TerminationClass == 5)
                {
                    FlangeLength = pipePort.FlangeProjectionOrSocketOffset;
                }
                return FlangeLength;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
