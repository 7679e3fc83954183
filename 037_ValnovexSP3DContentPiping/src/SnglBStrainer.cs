/*
 * Builds the 3D symbol of a piping component that has two or three pipe ports, producing physical
 * shapes, insulation solids and ports from numeric inputs and catalog port data. ConstructOutputs
 * must run first: it copies every input into the par fields, normalizes the piping point bases and
 * the per-port flow directions, and reads the part data basis code. It then hands control to one
 * of four builder methods chosen by that code. Each builder places its ports, reads pipe and
 * flange sizes back from them, draws the body, cover and handle, and derives insulation from the
 * same dimensions. The builders share the par fields and partDataBasis, and several of them
 * overwrite zero-valued par fields with derived or fixed values before using them.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /// <summary>
    /// The par fields are working copies of the inputs, refilled at the start of every
    /// ConstructOutputs call, so values a builder writes into them, such as a derived cover
    /// diameter, last only until the next call. The builders write output names that are not among
    /// the SymbolOutput declarations below, such as Cylinder1, Cover2 or Handle_2; whether those
    /// names appear depends on the part data basis.
    /// </summary>
    [VariableOutputs]
    [SymbolVersion("1.0.0.3")]
    [CacheOption(CacheOptionType.NonCached)]
    public class SnglBStrainer : CustomSymbolDefinition
    {
        /// <summary>
        /// Each of these doubles receives the matching input in ConstructOutputs before any builder
        /// runs. Some are later replaced inside a builder: parCoverDiameter, parFacetoFace,
        /// parDrainOffset, parDiameter and parFace2toCenter get derived or fixed values when they
        /// compare equal to zero, and every later step in the same builder sees the replaced value.
        /// </summary>
        private double parFacetoFace;
        private double parStrainerHeight;
        private double parCentertoBottom;
        private double parCoverDiameter;
        private double parInsulationThickness;
        private double parFacetoCenter;
        private double parDrainOffset;
        private double parDiameter;
        private double parNozzle2toBottom;
        private double parFace1toCenter;
        private double parFace2toCenter;
        private double parCentertoTop;
        private double parOffset1;
        private double parFace2toBranch;
        private double parA;
        private double parB;
        private double parC;
        private double parD;
        private double parNpd;
        private double parEndPreparation;
        private double parScheduleThickness;
        private double parEndStandard;
        private double parPressureRating;
        private double parFlowDirection;
        private double parPortIndex3;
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
        private double parNpd3;
        private double parEndPreparation3;
        private double parScheduleThickness3;
        private double parEndStandard3;
        private double parPressureRating3;
        private double parFlowDirection3;
        /// <summary>
        /// The unit type and Id strings are passed only to the dynamic port calls, which are used
        /// when the catalog part is a model component; for other parts the ports come from the part
        /// itself.
        /// </summary>
        private string parNpdUnitType;
        private string parId1;
        private string parNpdUnitType1;
        private string parId2;
        private string parNpdUnitType2;
        private string parId3;
        private string parNpdUnitType3;
        /// <summary>
        /// Set from the catalog part in ConstructOutputs and read by every builder to pick
        /// positions, sizes and which extra shapes to draw; the switch in ConstructOutputs decides
        /// which builder a given code reaches.
        /// </summary>
        private int partDataBasis = 0;
        /// <summary>
        /// Integer copies of the piping point basis inputs after truncation and the -1 replacement
        /// in ConstructOutputs. Only the builder for codes 2063 to 2067 passes these to its ports;
        /// the other builders pass the literal 5.
        /// </summary>
        private int parPipingPointBasis1;
        private int parPipingPointBasis2;
        private int parPipingPointBasis3;

        /// <summary>
        /// Input 1 is read in ConstructOutputs and cast to PipeComponent; its IsModelComponent flag
        /// decides, in every builder, whether ports are created dynamically from the per-port
        /// inputs or taken from the part, and its PartDataBasis picks the builder.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// Several of these dimensions are treated as not given when they compare equal to zero:
        /// FacetoFace, CoverDiameter, DrainOffset, Diameter, Face2toCenter and D each get a value
        /// derived from other inputs, or a fixed number for model components, in the builders that
        /// use them.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face", 0)] 
        public InputDouble m_FacetoFace;
        [InputDouble(3, "StrainerHeight", "Strainer Height", 1.143)] 
        public InputDouble m_StrainerHeight;
        [InputDouble(4, "CentertoBottom", "Strainer Center to Bottom", 0.476)] 
        public InputDouble m_CentertoBottom;
        [InputDouble(5, "CoverDiameter", "Cover Diameter", 0)] 
        public InputDouble m_CoverDiameter;
        [InputDouble(6, "InsulationThickness", "Insulation Thickness", 0.025)] 
        public InputDouble m_InsulationThickness;
        [InputDouble(7, "FacetoCenter", "Face to Center(Distance from port 2 to center)", 0.393)] 
        public InputDouble m_FacetoCenter;
        [InputDouble(8, "DrainOffset", "Drain Offset", 0)] 
        public InputDouble m_DrainOffset;
        [InputDouble(9, "Diameter", "Diameter Of The Cylinder", 0)] 
        public InputDouble m_Diameter;
        [InputDouble(10, "Nozzle2toBottom", "Nozzle2 to Bottom", 0.374)] 
        public InputDouble m_Nozzle2toBottom;
        [InputDouble(11, "Face1toCenter", "Face1 to Center", 0.496)] 
        public InputDouble m_Face1toCenter;
        [InputDouble(12, "Face2toCenter", "Face2 to Center", 0)] 
        public InputDouble m_Face2toCenter;
        [InputDouble(13, "CentertoTop", "Center to Top", 0.248)] 
        public InputDouble m_CentertoTop;
        [InputDouble(14, "Offset1", "Offset1", 0.022)] 
        public InputDouble m_Offset1;
        [InputDouble(15, "Face2toBranch", "Face2 to Branch", 0.225)] 
        public InputDouble m_Face2toBranch;
        [InputDouble(16, "A", "A", 0.609)] 
        public InputDouble m_A;
        [InputDouble(17, "B", "B", 0.330)]
        public InputDouble m_B;
        [InputDouble(18, "C", "C", 0.355)]
        public InputDouble m_C;
        [InputDouble(19, "D", "D", 0)]
        public InputDouble m_D;
        /// <summary>
        /// The unnumbered port values serve as a shared setting only for flow direction: in
        /// ConstructOutputs, a model component's per-port flow direction that is zero or negative
        /// is replaced by FlowDirection. The other unnumbered values are copied into fields but not
        /// passed to any port call here.
        /// </summary>
        [InputDouble(20, "Npd", "Npd", 100)]
        public InputDouble m_Npd;
        [InputDouble(21, "EndPreparation", "End Preparation", 21)]
        public InputDouble m_EndPreparation;
        [InputDouble(22, "ScheduleThickness", "Schedule Thickness", 100)]
        public InputDouble m_ScheduleThickness;
        [InputDouble(23, "EndStandard", "End Standard", 5)]
        public InputDouble m_EndStandard;
        [InputDouble(24, "PressureRating", "Pressure Rating", 35)]
        public InputDouble m_PressureRating;
        [InputDouble(25, "FlowDirection", "Flow Direction", 3)]
        public InputDouble m_FlowDirection;
        [InputString(26, "NpdUnitType", "Npd Unit Type", "mm")]
        public InputString m_NpdUnitType;
        /// <summary>
        /// Each numbered port group feeds one CreateDynamicPipePort call, with the doubles
        /// truncated to int at the call. These values reach a port only when the part is a model
        /// component.
        /// </summary>
        [InputDouble(27, "PortIndex1", "Port Index 1", 1)]
        public InputDouble m_PortIndex1;
        [InputDouble(28, "Npd1", "Npd 1", 0)]
        public InputDouble m_Npd1;
        [InputDouble(29, "EndPreparation1", "End Preparation 1", 0)]
        public InputDouble m_EndPreparation1;
        [InputDouble(30, "ScheduleThickness1", "Schedule Thickness 1", 0)]
        public InputDouble m_ScheduleThickness1;
        [InputDouble(31, "EndStandard1", "End Standard 1", 0)]
        public InputDouble m_EndStandard1;
        [InputDouble(32, "PressureRating1", "Pressure Rating 1", 0)]
        public InputDouble m_PressureRating1;
        [InputDouble(33, "FlowDirection1", "Flow Direction 1", 0)]
        public InputDouble m_FlowDirection1;
        [InputString(34, "Id1", "Id 1", "VNoz1")]
        public InputString m_Id1;
        [InputString(35, "NpdUnitType1", "Npd Unit Type 1", "")]
        public InputString m_NpdUnitType1;
        [InputDouble(36, "PortIndex2", "Port Index 2", 2)]
        public InputDouble m_PortIndex2;
        [InputDouble(37, "Npd2", "Npd 2", 0)]
        public InputDouble m_Npd2;
        [InputDouble(38, "EndPreparation2", "End Preparation 2", 0)]
        public InputDouble m_EndPreparation2;
        [InputDouble(39, "ScheduleThickness2", "Schedule Thickness 2", 0)]
        public InputDouble m_ScheduleThickness2;
        [InputDouble(40, "EndStandard2", "End Standard 2", 0)]
        public InputDouble m_EndStandard2;
        [InputDouble(41, "PressureRating2", "Pressure Rating 2", 0)]
        public InputDouble m_PressureRating2;
        [InputDouble(42, "FlowDirection2", "Flow Direction 2", 0)]
        public InputDouble m_FlowDirection2;
        [InputString(43, "Id2", "Id 2", "VNoz2")]
        public InputString m_Id2;
        [InputString(44, "NpdUnitType2", "Npd Unit Type 2", "")]
        public InputString m_NpdUnitType2;
        [InputDouble(45, "PortIndex3", "Port Index 3", 3)]
        public InputDouble m_PortIndex3;
        [InputDouble(46, "Npd3", "Npd 3", 0)]
        public InputDouble m_Npd3;
        [InputDouble(47, "EndPreparation3", "End Preparation 3", 0)]
        public InputDouble m_EndPreparation3;
        [InputDouble(48, "ScheduleThickness3", "Schedule Thickness 3", 0)]
        public InputDouble m_ScheduleThickness3;
        [InputDouble(49, "EndStandard3", "End Standard 3", 0)]
        public InputDouble m_EndStandard3;
        [InputDouble(50, "PressureRating3", "Pressure Rating 3", 0)]
        public InputDouble m_PressureRating3;
        [InputDouble(51, "FlowDirection3", "Flow Direction 3", 0)]
        public InputDouble m_FlowDirection3;
        [InputString(52, "Id3", "Id 3", "VNoz3")]
        public InputString m_Id3;
        [InputString(53, "NpdUnitType3", "Npd Unit Type 3", "")]
        public InputString m_NpdUnitType3;
        /// <summary>
        /// Read as doubles and truncated to int in ConstructOutputs; a value of -1 is replaced
        /// there with the same number these attributes declare.
        /// </summary>
        [InputDouble(54, "PipingPointBasis1", "Piping Point Basis1", 5)]
        public InputDouble m_PipingPointBasis1;
        [InputDouble(55, "PipingPointBasis2", "Piping Point Basis2", 10)]
        public InputDouble m_PipingPointBasis2;
        [InputDouble(56, "PipingPointBasis3", "Piping Point Basis3", 50)]
        public InputDouble m_PipingPointBasis3;

        /// <summary>
        /// Besides the declared Cylinder, Cover and ports, the builders put further physical shapes
        /// into this aspect under names such as Cylinder1 to Cylinder9, Cover2, CoverHandle, Handle
        /// or Handle_n, and Port3, depending on the part data basis.
        /// </summary>
        [SymbolOutput("Cylinder", "Plate")]
        [SymbolOutput("Port2", "Port 2")]
        [SymbolOutput("Cover", "Cone")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("Port1", "Port 1")]
        public AspectDefinition m_Physical;

        /// <summary>
        /// The builders write InsVerCylinder, InsHorCylinder, InsCover, InsPort1 and InsPort2 here,
        /// and, depending on the basis, also names such as InsDrainPort, InsFlange, Flange2 or
        /// InsPort3.
        /// </summary>
        [SymbolOutput("InsPort2", "Insulation for Port 2")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsVerCylinder", "Insulation for Vertical Cylinder")]
        [SymbolOutput("InsHorCylinder", "Insulation for Horizontal Cylinder")]
        [SymbolOutput("InsCover", "Insulation for Cover")]
        [SymbolOutput("InsPort1", "Insulation for Port 1")]
        public AspectDefinition m_Insulation;

        public SnglBStrainer()
        {
            // Runs once for each instance, so it has already been called by the time
            // ConstructOutputs runs on that instance.
            CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Copies the inputs into fields, normalizes them, reads the part data basis and calls the
        /// matching builder; a code with no builder goes to RaisePDBNotImplementedError with that
        /// code, and no shape is built in this method. Every builder reads the fields set here, so
        /// this copying must come before the switch.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Retrieve parameters
                parFacetoFace = m_FacetoFace.Value;
                parStrainerHeight = m_StrainerHeight.Value;
                parCentertoBottom = m_CentertoBottom.Value;
                parCoverDiameter = m_CoverDiameter.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parFacetoCenter = m_FacetoCenter.Value;
                parDrainOffset = m_DrainOffset.Value;
                parDiameter = m_Diameter.Value;
                parNozzle2toBottom = m_Nozzle2toBottom.Value;
                parFace1toCenter = m_Face1toCenter.Value;
                parFace2toCenter = m_Face2toCenter.Value;
                parCentertoTop = m_CentertoTop.Value;
                parOffset1 = m_Offset1.Value;
                parFace2toBranch = m_Face2toBranch.Value;
                parA = m_A.Value;
                parB = m_B.Value;
                parC = m_C.Value;
                parD = m_D.Value;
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
                parNpd3 = m_Npd3.Value;
                parEndPreparation3 = m_EndPreparation3.Value;
                parScheduleThickness3 = m_ScheduleThickness3.Value;
                parEndStandard3 = m_EndStandard3.Value;
                parPressureRating3 = m_PressureRating3.Value;
                parFlowDirection3 = m_FlowDirection3.Value;
                parId3 = m_Id3.Value;
                parNpdUnitType3 = m_NpdUnitType3.Value;
                parPortIndex3 = m_PortIndex3.Value;
                // The cast truncates toward zero, so an input of 5.9 becomes 5 and -1.5 becomes
                // -1, which the next check then replaces.
                parPipingPointBasis1 = (int)(this.m_PipingPointBasis1.Value);
                parPipingPointBasis2 = (int)(this.m_PipingPointBasis2.Value);
                parPipingPointBasis3 = (int)(this.m_PipingPointBasis3.Value);
                // -1 is taken as unset: basis 1 becomes 5, basis 2 becomes 10 and basis 3 becomes
                // 50. Any other value, including 0, is kept.
                if (parPipingPointBasis1 == -1) parPipingPointBasis1 = 5;
                if (parPipingPointBasis2 == -1) parPipingPointBasis2 = 10;
                if (parPipingPointBasis3 == -1) parPipingPointBasis3 = 50;
                // Get data from catalog
                PipeComponent pipeComponent = (PipeComponent)this.partFclt.Value;
                SP3DConnection connection = this.OccurrenceConnection;

                // Only model components inherit the shared direction: for example, with
                // FlowDirection 3 and FlowDirection1 0, port 1 gets 3, while a FlowDirection2 of 2
                // is kept. Catalog parts take their ports from the part, so these fields are not
                // used for them.
                if (pipeComponent.IsModelComponent)
                {
                    if (parFlowDirection1 <= 0) parFlowDirection1 = parFlowDirection;
                    if (parFlowDirection2 <= 0) parFlowDirection2 = parFlowDirection;
                    if (parFlowDirection3 <= 0) parFlowDirection3 = parFlowDirection;
                }
                
                partDataBasis = pipeComponent.PartDataBasis;
                // Codes are grouped by the builder that handles them; each builder then branches
                // again on partDataBasis for the differences within its group, so a code added
                // here must also be handled in the builder's own if chains.
                switch (partDataBasis)
                {
                    case 1:
                    case 140:
                    case 145:
                    case 147:
                        RunPDB1_140_145_147(pipeComponent, connection);
                        break;
                    case 1091:
                    case 1092:
                        RunPDB1091_1092(pipeComponent, connection);
                        break;
                    case 2063:
                    case 2064:
                    case 2065:
                    case 2066:
                    case 2067:
                        RunPDB2063_2064_2065_2066_2067(pipeComponent, connection);
                        break;
                    case 2870:
                    case 2871:
                    case 2872:
                    case 2873:
                        RunPDB2870_2871_2872_2873(pipeComponent, connection);
                        break;
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Handles codes 2870 to 2873. Port 1 sits at x = -0.5A facing -X, port 2 at x = +0.5A
        /// facing +X, and port 3 at y = -C facing -Y. The body is a vertical cylinder whose top
        /// height depends on the code, closed at the bottom by a revolved elliptical cap and a
        /// short drain stub, with a code-specific top cover and handle. Ports are output after the
        /// geometry because their length depends on the cover diameter; port data is then read a
        /// second time for the insulation.
        /// </summary>
        private void RunPDB2870_2871_2872_2873(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Initialize variables
                double[] pipeDiam = new double[3];
                double[] flangeDiam = new double[3];
                double[] flangeThick = new double[3];
                double[] cptOffset = new double[3];
                double[] depth = new double[3];
                double coverDiameter = 0.0;
                double portDiameter = 0.0;
                // At this point coverDiameter is still 0, so the length is only 0.5 * A. With A
                // = 0.609 that is 0.3045. It is recomputed after the cover diameter is known.
                double portLength = 0.5 * parA + 0.45 * coverDiameter;
                PipeNozzle port1 = null;
                PipeNozzle port2 = null;
                PipeNozzle port3 = null;
                
                // Set dimensional parameters
                if (pipeComponent.IsModelComponent)
                {
                    // For model components the ports are created first so that their pipe and
                    // flange sizes can be read. Port 1's length here is the provisional 0.5A, and
                    // port 2's is Face2toCenter; both are replaced by the final port length before
                    // output.
                    port1 = PortHelper.CreateDynamicPipePortWithLength(connection, 1, parNpd1, parNpdUnitType1, (int)parEndPreparation1, (int)parScheduleThickness1, (int)parEndStandard1, (int)parPressureRating1, (int)parFlowDirection1, parId1,
                                                                 5, new Position(-0.5 * parA, 0, 0), new Vector(-1, 0, 0), portLength);
                    port2 = PortHelper.CreateDynamicPipePortWithLength(connection, 2, parNpd2, parNpdUnitType2, (int)parEndPreparation2, (int)parScheduleThickness2, (int)parEndStandard2, (int)parPressureRating2, (int)parFlowDirection2, parId2,
                                                                 5, new Position(0.5 * parA, 0, 0), new Vector(1, 0, 0), parFace2toCenter);
                    // Port 3 is created without a length and is not changed later; its data feeds
                    // the drain stub diameter through pipeDiam[2].
                    port3 = PortHelper.CreateDynamicPipePort(connection, 3, parNpd3, parNpdUnitType3, (int)parEndPreparation3, (int)parScheduleThickness3, (int)parEndStandard3, (int)parPressureRating3, (int)parFlowDirection3, parId3,
                                                                 5, false, new Position(0, -parC, 0), new Vector(0, -1, 0));
                    // Get piping port data
                    UtilityFunctions.GetPipingPortData(pipeComponent, port1, ref pipeDiam[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0]);
                    UtilityFunctions.GetPipingPortData(pipeComponent, port2, ref pipeDiam[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1]);
                    UtilityFunctions.GetPipingPortData(pipeComponent, port3, ref pipeDiam[2], ref flangeThick[2], ref flangeDiam[2], ref cptOffset[2], ref depth[2]);
                }
                else
                {
                    // Catalog parts have no port objects yet, so the same sizes are read from the
                    // part by port index 1, 2 and 3.
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0]);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1]);
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam[2], ref flangeThick[2], ref flangeDiam[2], ref cptOffset[2], ref depth[2]);
                }

                // pos1 and pos2 are reused for every shape in this method: each shape sets both
                // ends just before it is created.
                Position pos1 = new Position();
                Position pos2 = new Position();
                // A zero flange thickness from the port data becomes 0.0001, so a value of
                // exactly zero is never passed on.
                if (flangeThick[0] == 0)
                {
                    flangeThick[0] = 0.0001;
                }
                if (flangeThick[1] == 0)
                {
                    flangeThick[1] = 0.0001;
                }
                if (flangeThick[1] == 0)
                {
                    flangeThick[1] = 0.0001;
                }
                // A missing flange diameter falls back to the pipe diameter of port 1 for
                // both ports 1 and 2.
                if (flangeDiam[0] == 0)
                {
                    flangeDiam[0] = pipeDiam[0];
                }
                if (flangeDiam[1] == 0)
                {
                    flangeDiam[1] = pipeDiam[0];
                }
                // When D compares equal to zero the cover diameter is 0.75A: with A = 0.609 that
                // is 0.45675. A nonzero D is used as given.
                if (UtilityFunctions.CompareDoubleEqualTo(parD, 0))
                {
                    coverDiameter = 0.75 * parA;
                }
                else
                {
                    coverDiameter = parD;
                }
                // The body diameter is 0.9 of the cover for 2870, 2872 and 2873, and equal to it
                // for 2871. With the cover at 0.45675 that is 0.411075 or 0.45675.
                if (partDataBasis == 2870 || partDataBasis == 2872 || partDataBasis == 2873)
                {
                    portDiameter = 0.9 * coverDiameter;
                }
                else if (partDataBasis == 2871)
                {
                    portDiameter = coverDiameter;
                }

                // The body top depends on the code: 0.8B, 0.6B or 0.4B. With B = 0.330 that is
                // 0.264 for 2870, 0.198 for 2871 and 2873, and 0.132 for 2872. The handle shapes
                // below start from these same heights.
                if (partDataBasis == 2870)
                {
                    pos1.Set(0, 0.8 * parB, 0);
                }
                else if (partDataBasis == 2871 || partDataBasis == 2873)
                {
                    pos1.Set(0, 0.6 * parB, 0);
                }
                else if (partDataBasis == 2872)
                {
                    pos1.Set(0, 0.4 * parB, 0);
                }
                // The body always ends at -0.7C, which is -0.2485 with C = 0.355; the elliptical
                // cap below is centred on this point.
                pos2.Set(0, -0.7 * parC, 0);
                
                // Create and output cylinder and cone
                var cylinder = Graphics3D.CreateCylinder(pos1, pos2, portDiameter, true);
                m_Physical.Outputs["Cylinder"] = cylinder;

                // The cap profile is an elliptical arc centred at the body bottom, with its axis
                // vector along +X of half the body diameter. The ratio am is 0.2C divided by that
                // half diameter, so that the ratio times the half diameter gives 0.2C. With C =
                // 0.355 and a body diameter of 0.411075, am = 0.071 / 0.2055375, about 0.345.
                double cx = 0;
                double cy = -0.7 * parC;
                double cz = 0;
                double ax = portDiameter / 2;
                double ay = 0;
                double az = 0;
                double am = (0.2 * parC) / (portDiameter / 2);
                // The angles are in radians: sa is π and ea is π/2.
                double sa = 180 * Math.PI / 180;
                double ea = 90 * Math.PI / 180;
                var ellipseArc = Graphics3D.CreateEllipticalArc(new Position(cx, cy, cz), new Vector(0, 0, 1), new Vector(ax, ay, az), am, sa, ea);
                // A full 2π turn about the vertical axis through the body bottom turns the arc
                // into a closed cap.
                var revolution = Graphics3D.CreateRevolution(ellipseArc, new Vector(0, 1, 0), new Position(0, -0.7 * parC, 0), 2 * Math.PI, true);
                m_Physical.Outputs["Cover"] = revolution;

                // The drain stub runs from -0.9 C to the port face at -C, sized by the pipe
                // diameter of port 3.
                pos1.Set(0, -0.9 * parC, 0);
                pos2.Set(0, -parC, 0);
                var cylinder1 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam[2], true);
                m_Physical.Outputs["Cylinder1"] = cylinder1;

                // Create and output handles for types 1, 2 and 3
                if (partDataBasis == 2870)
                {
                    pos1.Set(0, 0.8 * parB, 0);
                    pos2.Set(0, parB, 0);
                    var cylinder2 = Graphics3D.CreateCylinder(pos1, pos2, coverDiameter, true);
                    m_Physical.Outputs["Cylinder2"] = cylinder2;
                }
                else if (partDataBasis == 2871 || partDataBasis == 2873)
                {
                    pos1.Set(0, 0.6 * parB + 0.001, 0);
                    pos2.Set(0, 0.7 * parB, 0);
                    var cylinder2 = Graphics3D.CreateCylinder(pos1, pos2, portDiameter, true);
                    m_Physical.Outputs["Cylinder2"] = cylinder2;
                }
                // For 2870 a flat loop is built in the plane z = 0.1 × cover diameter: a line up
                // from 1.2B to 1.3B at x = -0.15 × cover, an arc about (0, 1.3B) over to x = +0.15
                // × cover, a line back down, and a closing line along 1.2B. With the example cover
                // of 0.45675, x is ±0.0685, and the heights are 0.396 and 0.429.
                if (partDataBasis == 2870)
                {
                    // Create complex string for handle on top cover
                    Collection<ICurve> curves = new Collection<ICurve>();

                    pos1.Set(0, parB + 0.001, 0);
                    pos2.Set(0, 1.2 * parB, 0);
                    // A second cover-diameter cylinder from 0.001 above B up to 1.2B carries the
                    // handle; the loop's bottom edge lies on its top face.
                    var cylinder3 = Graphics3D.CreateCylinder(pos1, pos2, coverDiameter, true);
                    m_Physical.Outputs["Cylinder3"] = cylinder3;
                    
                    Position lineStart1 = new Position(-0.15 * coverDiameter, 1.2 * parB, 0.1 * coverDiameter);
                    Position lineEnd1 = new Position(-0.15 * coverDiameter, 1.3 * parB, 0.1 * coverDiameter);
                    var line1 = Graphics3D.CreateLine(lineStart1, lineEnd1);
                    curves.Add(line1);
                    Position arcStart1 = new Position(0, 1.3 * parB, 0.1 * coverDiameter);
                    Position arcEnd1 = new Position(0.15 * coverDiameter, 1.3 * parB, 0.1 * coverDiameter);
                    var arc1 = Graphics3D.CreateArc(arcStart1, new Vector(0, 0, -1), lineEnd1, arcEnd1);
                    curves.Add(arc1);
                    Position lineStart2 = new Position(0.15 * coverDiameter, 1.2 * parB, 0.1 * coverDiameter);
                    var line2 = Graphics3D.CreateLine(arcEnd1, lineStart2);
                    curves.Add(line2);
                    var line3 = Graphics3D.CreateLine(lineStart2, lineStart1);
                    curves.Add(line3);
                    var handleCompString = Graphics3D.CreateComplexString(lineStart1, curves);
                    // The list is emptied so that the hole loop below starts with no curves from
                    // the outer loop.
                    curves.Clear();

                    // Create a plane
                    var handlePlane = Graphics3D.CreatePlane(handleCompString);

                    // Create a complex string hole on the plane
                    arcStart1.Set(0, 1.3 * parB, 0.1 * coverDiameter);
                    // The hole is a circle of radius 0.025 × cover about the same arc centre, made
                    // of two arcs running in opposite order between x = +0.025 × cover and x =
                    // -0.025 × cover; with a cover of 0.45675 its radius is about 0.0114.
                    lineStart1.Set(0.025 * coverDiameter, 1.3 * parB, 0.1 * coverDiameter);
                    lineEnd1.Set(-0.025 * coverDiameter, 1.3 * parB, 0.1 * coverDiameter);
                    var arc2 = Graphics3D.CreateArc(arcStart1, new Vector(0, 0, -1), lineStart1, lineEnd1);
                    curves.Add(arc2);
                    var arc3 = Graphics3D.CreateArc(arcStart1, new Vector(0, 0, -1), lineEnd1, lineStart1);
                    curves.Add(arc3);
                    var handleHoleCompString = Graphics3D.CreateComplexString(lineStart1, curves);
                    curves.Clear();
                    handlePlane.AddHole(handleHoleCompString);

                    // Create output
                    pos1.Set(0, 1.3 * parB, 0.1 * coverDiameter);
                    pos2.Set(0, 1.3 * parB, -0.1 * coverDiameter);
                    var handleLine = Graphics3D.CreateLine(pos1, pos2);
                    ReadOnlyCollection<BusinessObject> resultHandle = Graphics3D.CreateBySingleSweepWCaps(handleLine, handlePlane, SkinningCornerOptions.NormalizedRatio, SkinningBreakOptions.Smooth, SkinningCrossSectionStart.Barycenter, true);
                    // Each body returned by the sweep is output as Handle_1, Handle_2 and so on,
                    // so the number of handle outputs follows the sweep result.
                    int handleIndex = 1;
                    foreach (BusinessObject handle in resultHandle)
                    {
                        m_Physical.Outputs[$"Handle_{handleIndex}"] = handle;
                        handleIndex++;
                    }
                }
                else if (partDataBasis == 2871 || partDataBasis == 2873)
                {
                    pos1.Set(0, 0.7 * parB + 0.001, 0);
                    pos2.Set(0, 0.8 * parB, 0);
                    var cylinder3 = Graphics3D.CreateCylinder(pos1, pos2, portDiameter, true);
                    m_Physical.Outputs["Cylinder3"] = cylinder3;
                    cx = 0;
                    cy = 0.8 * parB;
                    cz = 0;
                    ax = -portDiameter / 2;
                    ay = 0;
                    az = 0;
                    am = (0.2 * parB) / (portDiameter / 2);
                    sa = 180 * Math.PI / 180;
                    ea = 90 * Math.PI / 180;
                    var ellipseArc2 = Graphics3D.CreateEllipticalArc(new Position(cx, cy, cz), new Vector(0, 0, 1), new Vector(ax, ay, az), am, sa, ea);
                    var revolution2 = Graphics3D.CreateRevolution(ellipseArc2, new Vector(0, 1, 0), new Position(0, 0.8 * parB, 0), 2 * Math.PI, true);
                    m_Physical.Outputs["Cover2"] = revolution2;
                    // 2873 adds a ring made by turning a circle of radius 0.05 × cover, centred at
                    // the body edge at 0.8B, once around the vertical axis. It also adds a
                    // horizontal bar at 0.5B from the body edge to x = 0.45A (0.27405 with A =
                    // 0.609), and an upright of diameter 0.1 × cover from 0.5B to 1.2B next to the
                    // bar's end.
                    if (partDataBasis == 2873)
                    {
                        var circle = Graphics3D.CreateCircle(new Position(portDiameter / 2, 0.8 * parB, 0), new Vector(0, 0, 1), 0.05 * coverDiameter);
                        var revolution3 = Graphics3D.CreateRevolution(circle, new Vector(0, 1, 0), new Position(0, 0.8 * parB, 0), 2 * Math.PI, true);
                        m_Physical.Outputs["CoverHandle1"] = revolution3;
                        pos1.Set(portDiameter / 2, 0.5 * parB, 0);
                        pos2.Set(0.45 * parA, 0.5 * parB, 0);
                        var cylinder4 = Graphics3D.CreateCylinder(pos1, pos2, 0.05 * coverDiameter, true);
                        m_Physical.Outputs["Cylinder4"] = cylinder4;
                        pos1.Set(0.45 * parA - 0.1 * coverDiameter / 2, 0.5 * parB, 0);
                        pos2.Set(0.45 * parA - 0.1 * coverDiameter / 2, 1.2 * parB, 0);
                        var cylinder5 = Graphics3D.CreateCylinder(pos1, pos2, 0.1 * coverDiameter, true);
                        m_Physical.Outputs["Cylinder5"] = cylinder5;
                    }
                    else
                    {
                        // 2871 instead gets two small posts at x = ±0.52 × body diameter, running
                        // from 0.7B to 0.8B with diameter 0.075 × body diameter, just outside the
                        // collar.
                        pos1.Set(-0.52 * portDiameter, 0.7 * parB, 0);
                        pos2.Set(-0.52 * portDiameter, 0.8 * parB, 0);
                        var cylinder4 = Graphics3D.CreateCylinder(pos1, pos2, 0.075 * portDiameter, true);
                        m_Physical.Outputs["Cylinder4"] = cylinder4;
                        pos1.Set(0.52 * portDiameter, 0.7 * parB, 0);
                        pos2.Set(0.52 * portDiameter, 0.8 * parB, 0);
                        var cylinder5 = Graphics3D.CreateCylinder(pos1, pos2, 0.075 * portDiameter, true);
                        m_Physical.Outputs["Cylinder5"] = cylinder5;
                    }
                }
                else if (partDataBasis == 2872)
                {
                    pos1.Set(0, 0.4 * parB, 0);
                    pos2.Set(0, 0.5 * parB, 0);
                    var cylinder3 = Graphics3D.CreateCylinder(pos1, pos2, 0.95 * coverDiameter, true);
                    m_Physical.Outputs["Cylinder3"] = cylinder3;
                    pos1.Set(0, 0.5 * parB, 0);
                    pos2.Set(0, 0.55 * parB, 0);
                    var cylinder4 = Graphics3D.CreateCylinder(pos1, pos2, coverDiameter, true);
                    m_Physical.Outputs["Cylinder4"] = cylinder4;
                    cx = 0;
                    cy = 0.55 * parB;
                    cz = 0;
                    ax = -coverDiameter / 2;
                    ay = 0;
                    az = 0;
                    am = (0.2 * parB) / (coverDiameter / 2);
                    sa = 180 * Math.PI / 180;
                    ea = 90 * Math.PI / 180;
                    var ellipseArc2 = Graphics3D.CreateEllipticalArc(new Position(cx, cy, cz), new Vector(0, 0, 1), new Vector(ax, ay, az), am, sa, ea);
                    var revolution2 = Graphics3D.CreateRevolution(ellipseArc2, new Vector(0, 1, 0), new Position(0, 0.55 * parB, 0), 2 * Math.PI, true);
                    m_Physical.Outputs["Cover2"] = revolution2;
                    pos1.Set(0, 0.75 * parB, 0);
                    pos2.Set(0, 0.95 * parB, 0);
                    var cylinder5 = Graphics3D.CreateCylinder(pos1, pos2, 0.05 * coverDiameter, true);
                    m_Physical.Outputs["Cylinder5"] = cylinder5;
                    pos1.Set(0, 0.95 * parB, 0);
                    pos2.Set(0, parB, 0);
                    var cylinder6 = Graphics3D.CreateCylinder(pos1, pos2, 0.1 * coverDiameter, true);
                    m_Physical.Outputs["Cylinder6"] = cylinder6;
                    // The side lever for 2872 is a bar at 0.3B from the body edge to x = 0.45A,
                    // and an upright from 0.3B to 0.8B at x = 0.45A - 0.025 × cover. With the
                    // example values that x is about 0.2626.
                    pos1.Set(portDiameter / 2, 0.3 * parB, 0);
                    pos2.Set(0.45 * parA, 0.3 * parB, 0);
                    var cylinder7 = Graphics3D.CreateCylinder(pos1, pos2, 0.05 * coverDiameter, true);
                    m_Physical.Outputs["Cylinder7"] = cylinder7;
                    pos1.Set(0.45 * parA - 0.05 * coverDiameter / 2, 0.3 * parB, 0);
                    pos2.Set(0.45 * parA - 0.05 * coverDiameter / 2, 0.8 * parB, 0);
                    var cylinder8 = Graphics3D.CreateCylinder(pos1, pos2, 0.05 * coverDiameter, true);
                    m_Physical.Outputs["Cylinder8"] = cylinder8;
                    // A circle of radius 0.025 × cover at the upright's top is turned a quarter
                    // turn about a Z axis placed 0.1B nearer the body. The bar at 0.9B then starts
                    // at that axis's x (about 0.2296 in the example) and runs back to the body
                    // axis.
                    var circle = Graphics3D.CreateCircle(new Position(0.45 * parA - 0.05 * coverDiameter / 2, 0.8 * parB, 0), new Vector(0, 1, 0), 0.05 * coverDiameter / 2);
                    var revolution3 = Graphics3D.CreateRevolution(circle, new Vector(0, 0, 1), new Position(0.45 * parA - 0.1 * parB - 0.05 * coverDiameter / 2, 0.8 * parB, 0), Math.PI / 2, true);
                    m_Physical.Outputs["CoverHandle"] = revolution3;
                    pos1.Set(0.45 * parA - 0.1 * parB - 0.05 * coverDiameter / 2, 0.9 * parB, 0);
                    pos2.Set(0, 0.9 * parB, 0);
                    var cylinder9 = Graphics3D.CreateCylinder(pos1, pos2, 0.05 * coverDiameter, true);
                    m_Physical.Outputs["Cylinder9"] = cylinder9;
                }
                // Set port locations and directions, and output ports
                portLength = 0.5 * parA + 0.45 * coverDiameter;
                // Dynamic ports created earlier are output once their length is updated. For
                // catalog parts the three nozzles are built here from the part, at the same
                // positions and directions the dynamic ports use.
                if (pipeComponent.IsModelComponent && port1 != null && port2 != null && port3 != null)
                {
                    port1.Length = portLength;
                    m_Physical.Outputs["Port1"] = port1;
                    port2.Length = portLength;
                    m_Physical.Outputs["Port2"] = port2;
                    m_Physical.Outputs["Port3"] = port3;
                }
                else
                {
                    PipeNozzle port = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-0.5 * parA, 0, 0), new Vector(-1, 0, 0), portLength);
                    m_Physical.Outputs["Port1"] = port;
                    port = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(0.5 * parA, 0, 0), new Vector(1, 0, 0), portLength);
                    m_Physical.Outputs["Port2"] = port;
                    port = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(0, -parC, 0), new Vector(0, -1, 0));
                    m_Physical.Outputs["Port3"] = port;
                }

                // The insulation uses its own fallback of 0.7A when D compares equal to zero:
                // 0.4263 for A = 0.609, against 0.45675 for the shapes. A nonzero D is used for
                // both.
                if (UtilityFunctions.CompareDoubleEqualTo(parD, 0))
                {
                    coverDiameter = 0.7 * parA;
                }
                else
                {
                    coverDiameter = parD;
                }

                // The vertical insulation spans from the port 3 face at -C to the top at B, each
                // end pushed out by the insulation thickness. With C = 0.355, B = 0.330 and t =
                // 0.025 it runs from -0.38 to 0.355, with diameter cover + 0.05.
                pos1.Set(0, -parC - parInsulationThickness, 0);
                pos2.Set(0, parB + parInsulationThickness, 0);
                // Create and output insulation for the vertical cylinder
                var vertIns = Graphics3D.CreateCylinder(pos1, pos2, coverDiameter + 2.0 * parInsulationThickness, true);
                m_Insulation.Outputs["InsVerCylinder"] = vertIns;
                // The upper insulation depends on the code. For 2870 it reaches 1.3B + 0.15 ×
                // cover + t to cover the handle; 2872 and 2873 use a diameter of A + 2t over their
                // own height ranges. 2871 gets no cylinder here; its InsHorCylinder is filled just
                // below.
                if (partDataBasis == 2870)
                {
                    pos1.Set(0, parB - parInsulationThickness, 0);
                    pos2.Set(0, 1.3 * parB + 0.15 * coverDiameter + parInsulationThickness, 0);
                    // Create and output insulation for the horizontal cylinder
                    var horIns1 = Graphics3D.CreateCylinder(pos1, pos2, coverDiameter + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsHorCylinder"] = horIns1;
                }
                else if (partDataBasis == 2872)
                {
                    pos1.Set(0, 0.4 * parB - parInsulationThickness, 0);
                    pos2.Set(0, parB + parInsulationThickness, 0);
                    // Create and output insulation for the horizontal cylinder
                    var horIns1 = Graphics3D.CreateCylinder(pos1, pos2, parA + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsHorCylinder"] = horIns1;
                }
                else if (partDataBasis == 2873)
                {
                    pos1.Set(0, 0.3 * parB - parInsulationThickness, 0);
                    pos2.Set(0, 1.2 * parB + parInsulationThickness, 0);
                    // Create and output insulation for the horizontal cylinder
                    var horIns1 = Graphics3D.CreateCylinder(pos1, pos2, parA + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsHorCylinder"] = horIns1;
                }

                // Pipe insulation from the centre to the port 1 face uses port 1's pipe diameter.
                // For 2871 it is stored under InsHorCylinder, which 2871 otherwise lacks; the
                // other codes store it as InsCover.
                pos1.Set(0, 0, 0);
                pos2.Set(-0.5 * parA, 0, 0);
                // Create and output insulation for the cover
                var horIns2 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam[0] + 2.0 * parInsulationThickness, true);
                if (partDataBasis == 2871)
                {
                    m_Insulation.Outputs["InsHorCylinder"] = horIns2;
                }
                else
                {
                    m_Insulation.Outputs["InsCover"] = horIns2;
                }

                // Create the ports again for model components and get piping port data
                if (pipeComponent.IsModelComponent)
                {
                    port1 = PortHelper.CreateDynamicPipePortWithLength(connection, 1, parNpd1, parNpdUnitType1, (int)parEndPreparation1, (int)parScheduleThickness1, (int)parEndStandard1, (int)parPressureRating1, (int)parFlowDirection1, parId1,
                                                                 5, new Position(-0.5 * parA, 0, 0), new Vector(-1, 0, 0), portLength);
                    port2 = PortHelper.CreateDynamicPipePortWithLength(connection, 2, parNpd2, parNpdUnitType2, (int)parEndPreparation2, (int)parScheduleThickness2, (int)parEndStandard2, (int)parPressureRating2, (int)parFlowDirection2, parId2,
                                                                 5, new Position(0.5 * parA, 0, 0), new Vector(1, 0, 0), parFace2toCenter);
                    port3 = PortHelper.CreateDynamicPipePort(connection, 3, parNpd3, parNpdUnitType3, (int)parEndPreparation3, (int)parScheduleThickness3, (int)parEndStandard3, (int)parPressureRating3, (int)parFlowDirection3, parId3,
                                                                 5, false, new Position(0, -parC, 0), new Vector(0, -1, 0));
                    // Get piping port data
                    UtilityFunctions.GetPipingPortData(pipeComponent, port1, ref pipeDiam[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0]);
                    UtilityFunctions.GetPipingPortData(pipeComponent, port2, ref pipeDiam[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1]);
                    UtilityFunctions.GetPipingPortData(pipeComponent, port3, ref pipeDiam[2], ref flangeThick[2], ref flangeDiam[2], ref cptOffset[2], ref depth[2]);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0]);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1]);
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam[2], ref flangeThick[2], ref flangeDiam[2], ref cptOffset[2], ref depth[2]);
                }

                // Port insulation is produced only when the port's flange thickness exceeds
                // 1e-6.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick[0], 0.000001))
                {
                    pos1.Set(-0.5 * parA, 0, 0);
                    // Port 1 flange insulation starts at the port face and runs inward along +X by
                    // the flange thickness plus t, with diameter flangeDiam + 2t. For example, a
                    // flange thickness of 0.03 and t = 0.025 give a length of 0.055.
                    pos2.Set(-0.5 * parA + flangeThick[0] + parInsulationThickness, 0, 0);
                    // Create and output insulation for port1
                    var insPort1 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam[0] + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsPort1"] = insPort1;
                }

                pos1.Set(0, 0, 0);
                pos2.Set(0.5 * parA, 0, 0);
                // Create and output insulation from the center up to port2
                var insPort2 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam[1] + 2.0 * parInsulationThickness, true);
                m_Insulation.Outputs["InsPort3"] = insPort2;

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick[1], 0.000001))
                {
                    // Port 2 flange insulation mirrors port 1: from x = A/2 inward along -X by the
                    // flange thickness plus t. It is skipped when the thickness read just above is
                    // 1e-6 or less.
                    pos1.Set(parA / 2, 0, 0);
                    pos2.Set(parA / 2 - flangeThick[1] - parInsulationThickness, 0, 0);
                    // Create and output insulation for port2
                    var insPort3 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam[1] + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsPort2"] = insPort3;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Handles codes 2063 to 2067. Port 1 lies on the -X axis, and port 2's place depends on
        /// the code: level on +X for 2063 and 2066, along -Z or +Z for 2064 and 2065, straight down
        /// for 2067. Port 3 is a drain on the body surface. The body and cover are vertical, except
        /// for 2067, where they lie along X at y = -Offset1. Every code but 2066 gets a swept
        /// handle. A single set of scalars holds port data, so each read replaces the previous
        /// port's values.
        /// </summary>
        private void RunPDB2063_2064_2065_2066_2067(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // These scalars are filled by each GetPipingPortData call in turn, so before each use
            // the code re-reads the port whose sizes it needs.
            double pipeDiam = 0.0, flangeThick = 0.0, flangeDiam = 0.0, cptOffset = 0.0, depth = 0.0;
            try
            {
                double bodyDiameter;
                double faceToFace = 0.0;
                double strainerHeight = 0.0;
                double strainerCenter = 0.0;
                double offset = 0.0;
                double drainOffset = 0.0;
                double portLength;
                Position pos1;
                Position pos2;
                PipeNozzle port1 = null;
                PipeNozzle port2 = null;
                PipeNozzle port3 = null;

                // Set dimensional parameters
                if (partDataBasis == 2063)
                {
                    // For 2063 the cover falls back to 0.8 × FacetoFace; then FacetoFace falls
                    // back to the cover, which may just have been derived. For example, FacetoFace
                    // 0.5 and cover 0 give a cover of 0.4. When both are zero, both stay zero
                    // until the model-component values below.
                    parCoverDiameter = parCoverDiameter + (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0) ? 0.8*parFacetoFace : 0);
                    parFacetoFace = parFacetoFace + (UtilityFunctions.CompareDoubleEqualTo(parFacetoFace, 0) ? parCoverDiameter : 0);
                    // The body height above centre is StrainerHeight minus CentertoBottom: 1.143 -
                    // 0.476 = 0.667 with the attribute values.
                    strainerHeight = parStrainerHeight - parCentertoBottom;
                    // A zero drain offset becomes 0.25 × Nozzle2toBottom, which is 0.0935 with
                    // 0.374. The fixed 0.127 below is reached only if Nozzle2toBottom is also
                    // zero.
                    parDrainOffset = UtilityFunctions.CompareDoubleEqualTo(parDrainOffset, 0) ? (0.25 * parNozzle2toBottom) : parDrainOffset;
                    if (pipeComponent.IsModelComponent)
                    {
                        if (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0)) parCoverDiameter = 0.457;
                        if (UtilityFunctions.CompareDoubleEqualTo(parFacetoFace, 0)) parFacetoFace = 0.787;
                        if (UtilityFunctions.CompareDoubleEqualTo(parDrainOffset, 0)) parDrainOffset = 0.127;
                    }
                    // faceToFace is set only for 2063; the other codes leave it at 0 and place
                    // port 1 with Face1toCenter instead.
                    faceToFace = parFacetoFace;
                    drainOffset = parDrainOffset;
                }
                if (partDataBasis == 2064 || partDataBasis == 2065)
                {
                    strainerHeight = parStrainerHeight - parCentertoBottom;
                    if (pipeComponent.IsModelComponent)
                    {
                        if (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0)) parCoverDiameter = 0.457;
                        // The fixed model-component values come before the Face1toCenter fallback,
                        // so a model component with Face2toCenter 0 gets 0.225, not Face1toCenter.
                        if (UtilityFunctions.CompareDoubleEqualTo(parFace2toCenter, 0)) parFace2toCenter = 0.225;
                        if (UtilityFunctions.CompareDoubleEqualTo(parDrainOffset, 0)) parDrainOffset = 0.127;
                    }
                    // offset is Face2toCenter after the fallback, and serves as the distance from
                    // the body axis to port 2 for 2064, 2065 and 2066.
                    parFace2toCenter = (UtilityFunctions.CompareDoubleEqualTo(parFace2toCenter, 0)) ? parFace1toCenter : parFace2toCenter;
                    offset = parFace2toCenter;
                    if (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0))
                    {
                        // A cover that is still zero (a catalog part) becomes 1.6 times the
                        // smaller of Face1toCenter and offset: 1.6 × 0.225 = 0.36 for
                        // Face1toCenter 0.496 and offset 0.225.
                        parCoverDiameter = (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace1toCenter, offset) ? parFace1toCenter : offset) * 1.6;
                    }
                    parDrainOffset = UtilityFunctions.CompareDoubleEqualTo(parDrainOffset, 0) ? (0.25 * parNozzle2toBottom) : parDrainOffset;
                    drainOffset = parDrainOffset;
                }
                if (partDataBasis == 2066)
                {
                    strainerHeight = parStrainerHeight - parCentertoBottom;
                    if (pipeComponent.IsModelComponent)
                    {
                        if (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0)) parCoverDiameter = 0.457;
                        if (UtilityFunctions.CompareDoubleEqualTo(parFace2toCenter, 0)) parFace2toCenter = 0.225;
                        if (UtilityFunctions.CompareDoubleEqualTo(parDrainOffset, 0)) parDrainOffset = 0.127;
                    }
                    parFace2toCenter = (UtilityFunctions.CompareDoubleEqualTo(parFace2toCenter, 0)) ? parFace1toCenter : parFace2toCenter;
                    offset = parFace2toCenter;
                    if (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0))
                    {
                        parCoverDiameter = (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace1toCenter, offset) ? parFace1toCenter : offset) * 1.6;
                    }
                    // 2066 follows the same steps as 2064 and 2065, except that a zero drain
                    // offset falls back to 0.2 × CentertoBottom, which is 0.0952 for 0.476.
                    parDrainOffset = UtilityFunctions.CompareDoubleEqualTo(parDrainOffset, 0) ? (0.2 * parCentertoBottom) : parDrainOffset;
                    drainOffset = parDrainOffset;
                }
                // 2067 derives its cover from 1.6 × Face2toBranch (0.36 for 0.225), takes
                // CentertoTop as the height (0.248), and falls back to 0.25 × CentertoBottom
                // (0.119) for the drain, all before the fixed model-component values. Those fixed
                // values therefore apply only when the inputs they are derived from are zero too.
                if (partDataBasis == 2067)
                {
                    if (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0))
                    {
                        parCoverDiameter = 1.6 * parFace2toBranch;
                    }
                    strainerHeight = parCentertoTop;
                    parDrainOffset = UtilityFunctions.CompareDoubleEqualTo(parDrainOffset, 0) ? (0.25 * parCentertoBottom) : parDrainOffset;
                    if (pipeComponent.IsModelComponent)
                    {
                        if (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0)) parCoverDiameter = 0.457;
                        if (UtilityFunctions.CompareDoubleEqualTo(parDrainOffset, 0)) parDrainOffset = 0.127;
                    }
                    drainOffset = parDrainOffset;
                }
                pos1 = new Position();
                pos2 = new Position();
                
                port1 = null;
                port2 = null;
                port3 = null;
                // The body is 70% of the cover diameter: 0.3199 for a cover of 0.457.
                bodyDiameter = 0.7 * parCoverDiameter;

                Position pipeNozzle1Origin = new Position();
                Vector pipeNozzle1Direction = new Vector();
                Position pipeNozzle2Origin = new Position();
                Vector pipeNozzle2Direction = new Vector();

                // Port 1 lies on the -X axis: at half the face-to-face for 2063, at Face1toCenter
                // for the others. Its length equals that distance, so the port reaches back to the
                // centre.
                if (partDataBasis == 2063)
                {
                    pipeNozzle1Origin.Set(-(faceToFace / 2), 0, 0);
                    pipeNozzle1Direction.Set(-1, 0, 0);
                    portLength = faceToFace / 2;
                }
                else
                {
                    pipeNozzle1Origin.Set(-parFace1toCenter, 0, 0);
                    pipeNozzle1Direction.Set(-1, 0, 0);
                    portLength = parFace1toCenter;
                }
                if (pipeComponent.IsModelComponent)
                {
                    port1 = PortHelper.CreateDynamicPipePortWithLength(connection, 1, parNpd1, parNpdUnitType1, (int)parEndPreparation1, (int)parScheduleThickness1, (int)parEndStandard1, (int)parPressureRating1, (int)parFlowDirection1, parId1,
                                                                 parPipingPointBasis1, pipeNozzle1Origin, pipeNozzle1Direction, portLength);
                    UtilityFunctions.GetPipingPortData(pipeComponent, port1, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                // The body is widened to 1.1 times the inlet pipe diameter when it would be
                // narrower than the pipe.
                if (UtilityFunctions.CompareDoubleLessThan(bodyDiameter, pipeDiam))
                {
                    // For example, a port 1 pipe diameter of 0.35 against a body of 0.3199 widens
                    // the body to 0.385. This widened size also sets the drain port's place below.
                    bodyDiameter = 1.1 * pipeDiam;
                }

                // Create outputs
                if (partDataBasis == 2063)
                {
                    pos1.Set(0, -parCentertoBottom, 0);
                    pos2.Set(0, 0.6 * strainerHeight, 0);
                }
                else if (partDataBasis == 2064 || partDataBasis == 2065)
                {
                    pos1.Set(0, -parCentertoBottom, 0);
                    pos2.Set(0, 0.6 * strainerHeight, 0);
                }
                else if (partDataBasis == 2066)
                {
                    pos1.Set(0, -parCentertoBottom, 0);
                    pos2.Set(0, 0.7 * strainerHeight, 0);
                }
                else if (partDataBasis == 2067)
                {
                    pos1.Set(-parCentertoBottom, -parOffset1, 0);
                    pos2.Set(0.4 * strainerHeight, -parOffset1, 0);
                }
                var cylinder = Graphics3D.CreateCylinder(pos1, pos2, bodyDiameter, true);
                m_Physical.Outputs["Cylinder"] = cylinder;
                
                // The cover continues the body: from 0.6h to 0.7h, from 0.7h to h for 2066, or
                // from 0.4h to 0.7h along X for 2067. It uses the full cover diameter.
                if (partDataBasis == 2063 || partDataBasis == 2064 || partDataBasis == 2065)
                {
                    pos1.Set(0, 0.6 * strainerHeight, 0);
                    pos2.Set(0, 0.7 * strainerHeight, 0);
                }
                else if (partDataBasis == 2066)
                {
                    pos1.Set(0, 0.7 * strainerHeight, 0);
                    pos2.Set(0, strainerHeight, 0);
                }
                else if (partDataBasis == 2067)
                {
                    pos1.Set(0.4 * strainerHeight, -parOffset1, 0);
                    pos2.Set(0.7 * strainerHeight, -parOffset1, 0);
                }
                var cylinder1 = Graphics3D.CreateCylinder(pos1, pos2, parCoverDiameter, true);
                m_Physical.Outputs["Cover"] = cylinder1;
                
                // The handle path is drawn in the XY plane over the cover's top, which is 0.7h for
                // the vertical codes. It rises at x = -cover/2 + 0.05h from 0.7h to 0.85h, arcs to
                // 0.95h, crosses to x = cover/2 - 0.15h, arcs down and drops back to 0.7h. A
                // circle of radius 0.05h, normal to Y at the path start, is swept along it with
                // capped ends.
                if (partDataBasis == 2063 || partDataBasis == 2064 || partDataBasis == 2065 || partDataBasis == 2067)
                {
                    Matrix4X4 matrix = new Matrix4X4();
                    Matrix4X4 tempMatrix = new Matrix4X4();
                    Vector axis = new Vector();
                    // Create handle and transform it according to part data basis
                    Collection<ICurve> Curves = new Collection<ICurve>();
                    var profileCircle = Graphics3D.CreateCircle(new Position(-(parCoverDiameter / 2) + 0.05 * strainerHeight, 0.7 * strainerHeight, 0),
                                                         new Vector(0, 1, 0), 0.05 * strainerHeight);
                    var line1 = Graphics3D.CreateLine(new Position(-(parCoverDiameter / 2) + 0.05 * strainerHeight, 0.7 * strainerHeight, 0),
                                               new Position(-(parCoverDiameter / 2) + 0.05 * strainerHeight, 0.85 * strainerHeight, 0));
                    Curves.Add(line1);
                    var arc = Graphics3D.CreateArc(new Position(-(parCoverDiameter / 2) + 0.15 * strainerHeight, 0.85 * strainerHeight, 0),
                                            null, new Position(-(parCoverDiameter / 2) + 0.05 * strainerHeight, 0.85 * strainerHeight, 0),
                                            new Position(-(parCoverDiameter / 2) + 0.15 * strainerHeight, 0.95 * strainerHeight, 0));
                    Curves.Add(arc);
                    var line2 = Graphics3D.CreateLine(new Position(-(parCoverDiameter / 2) + 0.15 * strainerHeight, 0.95 * strainerHeight, 0), 
                                               new Position(parCoverDiameter / 2 - 0.15 * strainerHeight, 0.95 * strainerHeight, 0));
                    Curves.Add(line2);
                    var arc1 = Graphics3D.CreateArc(new Position(parCoverDiameter / 2 - 0.15 * strainerHeight, 0.85 * strainerHeight, 0), 
                                             null, new Position(parCoverDiameter / 2 - 0.15 * strainerHeight, 0.95 * strainerHeight, 0),
                                             new Position(parCoverDiameter / 2 - 0.05 * strainerHeight, 0.85 * strainerHeight, 0));
                    Curves.Add(arc1);
                    var line3 = Graphics3D.CreateLine(new Position(parCoverDiameter / 2 - 0.05 * strainerHeight, 0.85 * strainerHeight, 0),
                                               new Position(parCoverDiameter / 2 - 0.05 * strainerHeight, 0.7 * strainerHeight, 0));
                    Curves.Add(line3);
                    pos1.Set(-(parCoverDiameter / 2) + 0.05 * strainerHeight, 0.7 * strainerHeight, 0);
                    var handlePath = Graphics3D.CreateComplexString(Curves);
                    ReadOnlyCollection<BusinessObject> resultHandle = Graphics3D.CreateBySingleSweepWCaps(handlePath, profileCircle, SkinningCornerOptions.NormalizedRatio, SkinningBreakOptions.Smooth, SkinningCrossSectionStart.Barycenter, true);
                    int handleIndex = 1;
                    // For 2063 the handle is left as drawn. The first swept body is named Handle,
                    // and later ones Handle_1, Handle_2 and so on, since the name uses handleIndex
                    // - 1 after the first.
                    if (partDataBasis == 2063)
                    {
                        foreach (Surface3d handle in resultHandle)
                        {
                            m_Physical.Outputs[handleIndex == 1 ? "Handle" : $"Handle_{handleIndex - 1}"] = handle;
                            handleIndex++;
                        }
                    }
                    else if (partDataBasis == 2064 || partDataBasis == 2065)
                    {
                        // For 2064 the handle turns 45 degrees about the vertical axis through the
                        // origin, and for 2065 135 degrees, which changes how it sits relative to
                        // the side port.
                        matrix.SetIdentity();
                        axis.Set(0, 1, 0);
                        if (partDataBasis == 2064)
                        {
                            matrix.Rotate(45 * Math.PI / 180, axis);
                        }
                        else
                        {
                            matrix.Rotate(135 * Math.PI / 180, axis);

                        }
                        foreach (Surface3d handle in resultHandle)
                        {
                            handle.Transform(matrix);
                            m_Physical.Outputs[handleIndex == 1 ? "Handle" : $"Handle_{handleIndex - 1}"] = handle;
                            handleIndex++;
                        }
                    }
                    else if (partDataBasis == 2067)
                    {
                        // For 2067 a 270 degree turn about Z maps the handle's +Y direction onto
                        // +X, so it lines up with the horizontal cover. The translation by
                        // -Offset1 in Y then moves it onto the body's axis line; axis is reused as
                        // the translation vector.
                        tempMatrix.SetIdentity();
                        axis.Set(0, 0, 1);
                        tempMatrix.Rotate(270 * Math.PI / 180, axis);
                        matrix.SetIdentity();
                        axis.Set(0, -parOffset1, 0);
                        matrix.Translate(axis);
                        foreach (Surface3d handle in resultHandle)
                        {
                            handle.Transform(tempMatrix);
                            handle.Transform(matrix);
                            m_Physical.Outputs[handleIndex == 1 ? "Handle" : $"Handle_{handleIndex - 1}"] = handle;
                            handleIndex++;
                        }
                    }
                }

                // Create output ports
                PipeNozzle nozzle = null;
                // Catalog parts get their port 1 nozzle here, at the same place and length as the
                // dynamic port built earlier for model components.
                if (!pipeComponent.IsModelComponent)
                {
                    if (partDataBasis == 2063)
                    {
                        nozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-(faceToFace / 2), 0, 0), new Vector(-1, 0, 0), faceToFace / 2);
                    }
                    else
                    {
                        nozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), parFace1toCenter);
                    }
                    m_Physical.Outputs["Port1"] = nozzle;
                }
                else
                {
                    m_Physical.Outputs["Port1"] = port1;
                }

                // Port 2 sits at y = -(CentertoBottom - Nozzle2toBottom) for 2063 to 2065: -0.102
                // for 0.476 and 0.374. It faces +X at half the face-to-face for 2063, or -Z or +Z
                // at distance offset for 2064 and 2065. For 2066 it sits level at x = offset, and
                // for 2067 it points down from y = -Offset1 - Face2toBranch.
                if (partDataBasis == 2063)
                {
                    strainerCenter = parCentertoBottom - parNozzle2toBottom;
                    pipeNozzle2Origin.Set(faceToFace / 2, -strainerCenter, 0);
                    pipeNozzle2Direction.Set(1, 0, 0);
                    portLength = faceToFace / 2;
                }
                else
                    if (partDataBasis == 2064)
                    {
                        strainerCenter = parCentertoBottom - parNozzle2toBottom;
                        pipeNozzle2Origin.Set(0, -strainerCenter, -offset);
                        pipeNozzle2Direction.Set(0, 0, -1);
                        portLength = offset;
                    }
                    else
                        if (partDataBasis == 2065)
                        {
                            strainerCenter = parCentertoBottom - parNozzle2toBottom;
                            pipeNozzle2Origin.Set(0, -strainerCenter, offset);
                            pipeNozzle2Direction.Set(0, 0, 1);
                            portLength = offset;
                        }
                        else
                            if (partDataBasis == 2066)
                            {
                                pipeNozzle2Origin.Set(offset, 0, 0);
                                pipeNozzle2Direction.Set(1, 0, 0);
                                portLength = offset;
                            }
                            else
                                if (partDataBasis == 2067)
                                {
                                    pipeNozzle2Origin.Set(0, -parOffset1 - parFace2toBranch, 0);
                                    pipeNozzle2Direction.Set(0, -1, 0);
                                    portLength = parFace2toBranch;
                                }

                // Reading port 2's data here replaces port 1's values in the shared scalars.
                if (pipeComponent.IsModelComponent)
                {
                    port2 = PortHelper.CreateDynamicPipePortWithLength(connection, 2, parNpd2, parNpdUnitType2, (int)parEndPreparation2, (int)parScheduleThickness2, (int)parEndStandard2, (int)parPressureRating2, (int)parFlowDirection2, parId2,
                                                                 parPipingPointBasis2, pipeNozzle2Origin, pipeNozzle2Direction, portLength);
                    UtilityFunctions.GetPipingPortData(pipeComponent, port2, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    port2 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, pipeNozzle2Origin, pipeNozzle2Direction, portLength);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                m_Physical.Outputs["Port2"] = port2;

                // The port 2 position and direction variables are reused for port 3, the drain. It
                // is placed on the body surface at x = bodyDiameter / 2, which includes any
                // widening, and at y = -(CentertoBottom - drainOffset). With 0.476 and 0.0935 that
                // is y = -0.3825. For 2067 it sits under the horizontal body at x =
                // -CentertoBottom + drainOffset and points down.
                if (partDataBasis == 2063 || partDataBasis == 2064 || partDataBasis == 2065 || partDataBasis == 2066)
                {
                    strainerCenter = parCentertoBottom - drainOffset;
                    pipeNozzle2Origin.Set(bodyDiameter / 2, -strainerCenter, 0);
                    pipeNozzle2Direction.Set(1, 0, 0);
                }
                else
                    if (partDataBasis == 2067)
                    {
                        pipeNozzle2Origin.Set(-parCentertoBottom + drainOffset, -parOffset1 - bodyDiameter / 2, 0);
                        pipeNozzle2Direction.Set(0, -1, 0);
                    }
                // From here on, pipeDiam and the related values describe port 3, until the port 1
                // and port 2 insulation below reads its own port's data again.
                if (pipeComponent.IsModelComponent)
                {
                    port3 = PortHelper.CreateDynamicPipePort(connection, 3, parNpd3, parNpdUnitType3, (int)parEndPreparation3, (int)parScheduleThickness3, (int)parEndStandard3, (int)parPressureRating3, (int)parFlowDirection3, parId3,
                                                                 parPipingPointBasis3, false, pipeNozzle2Origin, pipeNozzle2Direction, false);
                    UtilityFunctions.GetPipingPortData(pipeComponent, port3, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    port3 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, pipeNozzle2Origin, pipeNozzle2Direction, false);
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                m_Physical.Outputs["Port3"] = port3;
                //------------------------------------------------------------------
                // BEGIN INSULATION ASPECT
                //------------------------------------------------------------------
                double insThickLength = 0.0;

                // Resets to 70% of the cover diameter for the insulation, dropping any widening to
                // 1.1 * pipeDiam.
                bodyDiameter = 0.7 * parCoverDiameter;

                // The vertical insulation shares the body's lower end pushed down by t, and stops
                // t below the body top (0.6h, or 0.7h for 2066). For 2067 it runs along X from the
                // smaller of CentertoBottom + t and Face1toCenter: 0.496 against 0.501 picks
                // 0.496.
                pos1 = new Position(0, -parCentertoBottom - parInsulationThickness, 0);
                pos2 = new Position(0, 0.6 * strainerHeight - parInsulationThickness, 0);
                if (partDataBasis == 2066)
                {
                    pos2.Set(0, 0.7 * strainerHeight - parInsulationThickness, 0);
                }
                else if (partDataBasis == 2067)
                {
                    double minFaceToCenter = UtilityFunctions.CompareDoubleGreaterThan(parCentertoBottom + parInsulationThickness, parFace1toCenter) ? parFace1toCenter : parCentertoBottom + parInsulationThickness;
                    pos1.Set(-minFaceToCenter, -parOffset1, 0);
                    pos2.Set(0.4 * strainerHeight, -parOffset1, 0);
                }

                // The insulation diameter is bodyDiameter + 2t, capped so that it does not pass
                // the port faces. For 2063 the cap is the face-to-face, so 0.3199 + 0.05 = 0.3699
                // stays below 0.787. For 2064 to 2066 the cap is twice the nearer face distance.
                // For 2067 the cap is 2 × Face2toBranch once the radius plus t passes
                // Face2toBranch: 0.126 + 0.025 = 0.151 < 0.225 keeps 0.302.
                if (partDataBasis == 2063)
                {
                    insThickLength = UtilityFunctions.CompareDoubleGreaterThan(bodyDiameter + 2.0 * parInsulationThickness, faceToFace) ? faceToFace : bodyDiameter + 2.0 * parInsulationThickness;
                }
                else if (partDataBasis == 2064 || partDataBasis == 2065 || partDataBasis == 2066)
                {
                    double minFaceToCenter = (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace1toCenter, offset)) ? parFace1toCenter : offset;
                    insThickLength = UtilityFunctions.CompareDoubleGreaterThan(bodyDiameter + 2.0 * parInsulationThickness, 2 * minFaceToCenter) ? 2 * minFaceToCenter : bodyDiameter + 2.0 * parInsulationThickness;
                }
                else if (partDataBasis == 2067)
                {
                    insThickLength = UtilityFunctions.CompareDoubleGreaterThan(bodyDiameter / 2 + parInsulationThickness, parFace2toBranch) ? 2 * parFace2toBranch : bodyDiameter + 2.0 * parInsulationThickness;
                }

                // Create and output insulation for the vertical cylinder
                var vertIns = Graphics3D.CreateCylinder(pos1, pos2, insThickLength, true);
                m_Insulation.Outputs["InsVerCylinder"] = vertIns;

                //Create and output insulation for the horizontal cylinder
                double horInsThicknessLength = 0;
                // The cover insulation extends the cover's span by t at each end and uses the same
                // caps on cover + 2t. For 2064 and 2065 the minimum uses a strict comparison,
                // while 2066 allows a tie; a tie gives the same value either way.
                pos1.Set(0, 0.6 * strainerHeight - parInsulationThickness, 0);
                pos2.Set(0, 0.7 * strainerHeight + parInsulationThickness, 0);
                if (partDataBasis == 2066)
                {
                    pos1.Set(0, 0.7 * strainerHeight - parInsulationThickness, 0);
                    pos2.Set(0, strainerHeight + parInsulationThickness, 0);
                }
                else if (partDataBasis == 2067)
                {
                    pos1.Set(0.4 * strainerHeight - parInsulationThickness, -parOffset1, 0);
                    pos2.Set(0.7 * strainerHeight + parInsulationThickness, -parOffset1, 0);
                }

                if (partDataBasis == 2063)
                {
                    horInsThicknessLength = UtilityFunctions.CompareDoubleGreaterThan(parCoverDiameter + 2.0 * parInsulationThickness, faceToFace) ? faceToFace : parCoverDiameter + 2.0 * parInsulationThickness;
                }
                else
                    if (partDataBasis == 2064 || partDataBasis == 2065)
                    {
                        double minFaceToCenter = (UtilityFunctions.CompareDoubleLessThan(parFace1toCenter, offset)) ? parFace1toCenter : offset;
                        horInsThicknessLength = UtilityFunctions.CompareDoubleGreaterThan(parCoverDiameter + 2.0 * parInsulationThickness, 2 * minFaceToCenter) ? 2 * minFaceToCenter : parCoverDiameter + 2.0 * parInsulationThickness;
                    }
                    else
                        if (partDataBasis == 2066)
                        {
                            double minFaceToCenter = (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace1toCenter, offset)) ? parFace1toCenter : offset;
                            horInsThicknessLength = UtilityFunctions.CompareDoubleGreaterThan(parCoverDiameter + 2.0 * parInsulationThickness, 2 * minFaceToCenter) ? 2 * minFaceToCenter : parCoverDiameter + 2.0 * parInsulationThickness;
                        }
                        else
                            if (partDataBasis == 2067)
                            {
                                horInsThicknessLength = UtilityFunctions.CompareDoubleGreaterThan(parCoverDiameter + 2.0 * parInsulationThickness, 2 * parFace2toBranch) ? 2 * parFace2toBranch : parCoverDiameter + 2.0 * parInsulationThickness;
                            }

                var horIns = Graphics3D.CreateCylinder(pos1, pos2, horInsThicknessLength, true);
                m_Insulation.Outputs["InsHorCylinder"] = horIns;

                //Create and output insulation for pipenozzle1
                if (partDataBasis == 2063)
                {
                    pos1.Set(-faceToFace / 2, 0, 0);
                    pos2.Set(0, 0, 0);
                }
                else
                    if (partDataBasis == 2064 || partDataBasis == 2065 || partDataBasis == 2066)
                    {
                        pos1.Set(-parFace1toCenter, 0, 0);
                        pos2.Set(0, 0, 0);
                    }
                    else
                        if (partDataBasis == 2067)
                        {
                            pos1.Set(-parFace1toCenter, 0, 0);
                            pos2.Set(-parCentertoBottom, 0, 0);
                        }
                // The shared scalars hold port 3's data at this point, so port 1 is read again
                // before its diameter is used.
                if (pipeComponent.IsModelComponent)
                {
                    UtilityFunctions.GetPipingPortData(pipeComponent, port1, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                var insCover = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam + 2.0 * parInsulationThickness, true);
                m_Insulation.Outputs["InsCover"] = insCover;

                // The thicker flange insulation is used only when the flange diameter exceeds
                // pipeDiam. Otherwise a 0.001-long disc of pipe diameter is output under the same name.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam, pipeDiam))
                {
                    if (partDataBasis == 2063)
                    {
                        pos1.Set(-faceToFace / 2, 0, 0);
                        // The flange insulation runs inward from the port 1 face by the flange
                        // thickness plus t; with 0.03 and 0.025 that is 0.055 long.
                        pos2.Set(-faceToFace / 2 + flangeThick + parInsulationThickness, 0, 0);
                    }
                    else
                        if (partDataBasis == 2064 || partDataBasis == 2065 || partDataBasis == 2066 || partDataBasis == 2067)
                        {
                            pos1.Set(-parFace1toCenter, 0, 0);
                            pos2.Set(-parFace1toCenter + flangeThick + parInsulationThickness, 0, 0);
                        }
                    var insPort1 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsPort1"] = insPort1;
                }
                else
                {
                    if (partDataBasis == 2063)
                    {
                        pos1.Set(-faceToFace / 2, 0, 0);
                        pos2.Set(-faceToFace / 2 + 0.001, 0, 0);
                    }
                    else
                        if (partDataBasis == 2064 || partDataBasis == 2065 || partDataBasis == 2066 || partDataBasis == 2067)
                        {
                            pos1.Set(-parFace1toCenter, 0, 0);
                            pos2.Set(-parFace1toCenter + 0.001, 0, 0);
                        }
                    var insPort1 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsPort1"] = insPort1;
                }
                //Create and output insulation for PipeNozzle2
                if (partDataBasis == 2063)
                {
                    pos1.Set(faceToFace / 2, -parCentertoBottom + parNozzle2toBottom, 0);
                    pos2.Set(0, pos1.Y, 0);
                }
                else
                    if (partDataBasis == 2064 || partDataBasis == 2065)
                    {
                        double port2Z = partDataBasis == 2064 ? -offset : offset;
                        pos1.Set(0, -(parCentertoBottom - parNozzle2toBottom), port2Z);
                        pos2.Set(0, pos1.Y, 0);
                    }
                    else
                        if (partDataBasis == 2066)
                        {
                            pos1.Set(offset, 0, 0);
                            pos2.Set(0, 0, 0);
                        }
                        else
                            if (partDataBasis == 2067)
                            {
                                pos1.Set(0, -parOffset1 - parFace2toBranch, 0);
                                pos2.Set(0, -parOffset1, 0);
                            }
                // Port 2's sizes are read again because the scalars now hold port 1's.
                if (pipeComponent.IsModelComponent)
                {
                    UtilityFunctions.GetPipingPortData(pipeComponent, port2, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                var insPort2 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam + 2.0 * parInsulationThickness, true);
                m_Insulation.Outputs["InsPort2"] = insPort2;

                // The flange insulation runs inward from the port 2 face. That is -X for 2063 and
                // 2066, +Z for 2064 (whose port sits at -offset), -Z for 2065, and +Y for 2067,
                // whose port points down. It is written under Flange2 in both branches.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam, pipeDiam))
                {
                    if (partDataBasis == 2063)
                    {
                        pos1.Set(faceToFace / 2, -parCentertoBottom + parNozzle2toBottom, 0);
                        pos2.Set(faceToFace / 2 - flangeThick - parInsulationThickness, pos1.Y, 0);
                    }
                    else
                        if (partDataBasis == 2064)
                        {
                            pos1.Set(0, -(parCentertoBottom - parNozzle2toBottom), -offset);
                            pos2.Set(0, pos1.Y, pos1.Z + flangeThick + parInsulationThickness);
                        }
                        else
                            if (partDataBasis == 2065)
                            {
                                pos1.Set(0, -(parCentertoBottom - parNozzle2toBottom), offset);
                                pos2.Set(0, pos1.Y, pos1.Z - flangeThick - parInsulationThickness);
                            }
                            else
                                if (partDataBasis == 2066)
                                {
                                    pos1.Set(offset, 0, 0);
                                    pos2.Set(offset - flangeThick - parInsulationThickness, 0, 0);
                                }
                                else
                                    if (partDataBasis == 2067)
                                    {
                                        pos1.Set(0, -parOffset1 - parFace2toBranch, 0);
                                        pos2.Set(0, -parOffset1 - parFace2toBranch + flangeThick + parInsulationThickness, 0);
                                    }
                    var insFlange2 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs["Flange2"] = insFlange2;
                }
                else
                {
                    if (partDataBasis == 2063)
                    {
                        pos1.Set(faceToFace / 2, -parCentertoBottom + parNozzle2toBottom, 0);
                        pos2.Set(faceToFace / 2 - 0.001, pos1.Y, 0);
                    }
                    else
                        if (partDataBasis == 2064)
                        {
                            pos1.Set(0, -(parCentertoBottom - parNozzle2toBottom), -offset);
                            pos2.Set(0, pos1.Y, pos1.Z + 0.001);
                        }
                        else
                            if (partDataBasis == 2065)
                            {
                                pos1.Set(0, -(parCentertoBottom - parNozzle2toBottom), offset);
                                pos2.Set(0, pos1.Y, pos1.Z - 0.001);
                            }
                            else
                                if (partDataBasis == 2066)
                                {
                                    pos1.Set(offset, 0, 0);
                                    pos2.Set(offset - 0.001, 0, 0);
                                }
                                else
                                    if (partDataBasis == 2067)
                                    {
                                        pos1.Set(0, -parOffset1 - parFace2toBranch, 0);
                                        pos2.Set(0, -parOffset1 - parFace2toBranch + 0.001, 0);
                                    }
                    var insFlange2 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs["Flange2"] = insFlange2;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Handles codes 1091 and 1092 with a horizontal body along X. Port 1 sits at x =
        /// -CentertoBottom facing -X, port 2 at y = -FacetoCenter facing -Y, and port 3, the drain,
        /// on top of the body facing +Y. The cover extends along +X, and 1092 adds a torus handle.
        /// Port data is read port by port into shared scalars, so the body positions use port 2's
        /// pipe diameter, the last one read before them.
        /// </summary>
        private void RunPDB1091_1092(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipeDiam = 0.0, flangeThick = 0.0, flangeDiam = 0.0, cptOffset = 0.0, depth = 0.0;
            try
            {
                double portDiameter;
                double insThickLength;
                PipeNozzle port1 = null;
                PipeNozzle port2 = null;
                PipeNozzle port3 = null;
                Position pos1 = new Position();
                Position pos2 = new Position();

                // An exactly zero Diameter becomes 0.8 × cover, which stays zero when the cover is
                // also zero; this runs again below after the model-component values.
                if (parDiameter == 0)
                {
                    parDiameter = 0.8 * parCoverDiameter;
                    portDiameter = parDiameter;
                }
                else
                {
                    portDiameter = parDiameter;
                }
                // Create output ports and set the dimensional parameters
                if (pipeComponent.IsModelComponent)
                {
                    // For model components each missing size is taken from the other, Diameter as
                    // 0.8 × cover and cover as 1.2 × Diameter. When both are zero the cover
                    // becomes 0.457 and the Diameter 0.3656.
                    if (UtilityFunctions.CompareDoubleGreaterThan(parCoverDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parDiameter, 0)) parDiameter = 0.8 * parCoverDiameter;
                    if (UtilityFunctions.CompareDoubleGreaterThan(parDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0)) parCoverDiameter = 1.2 * parDiameter;
                    if (UtilityFunctions.CompareDoubleEqualTo(parDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0))
                    {
                        parCoverDiameter = 0.457;
                        parDiameter = 0.8 * parCoverDiameter;
                    }
                    if (UtilityFunctions.CompareDoubleEqualTo(parDrainOffset, 0)) parDrainOffset = 0.127;

                    port1 = PortHelper.CreateDynamicPipePortWithLength(connection, 1, parNpd1, parNpdUnitType1, (int)parEndPreparation1, (int)parScheduleThickness1, (int)parEndStandard1, (int)parPressureRating1, (int)parFlowDirection1, parId1,
                                                                 5, new Position(-parCentertoBottom, 0, 0), new Vector(-1, 0, 0), parFace1toCenter);
                    UtilityFunctions.GetPipingPortData(pipeComponent, port1, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }

                // Repeating the Diameter step makes portDiameter pick up any value set for model
                // components above.
                if (parDiameter == 0)
                {
                    parDiameter = 0.8 * parCoverDiameter;
                    portDiameter = parDiameter;
                }
                else
                {
                    portDiameter = parDiameter;
                }
                // The body is widened to 1.1 * pipeDiam when it is narrower than port 1.
                if (UtilityFunctions.CompareDoubleLessThan(portDiameter, pipeDiam))
                {
                    portDiameter = 1.1 * pipeDiam;
                }

                if (pipeComponent.IsModelComponent)
                {
                    // The drain sits on top of the body at x = -CentertoBottom + DrainOffset and y
                    // = portDiameter / 2, so it moves up when the body is widened. With a body of
                    // 0.3656 and CentertoBottom 0.476, and a DrainOffset of 0.127, it sits at
                    // (-0.349, 0.1828).
                    port3 = PortHelper.CreateDynamicPipePort(connection, 3, parNpd3, parNpdUnitType3, (int)parEndPreparation3, (int)parScheduleThickness3, (int)parEndStandard3, (int)parPressureRating3, (int)parFlowDirection3, parId3,
                                                                 5, false, new Position(-parCentertoBottom + parDrainOffset, portDiameter / 2, 0), new Vector(0, 1, 0));
                    UtilityFunctions.GetPipingPortData(pipeComponent, port3, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);

                }
                else
                {
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                // A flange diameter of 0.001 or less is taken as pipeDiam of port 3.
                flangeDiam = UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiam, 0.001) ? pipeDiam : flangeDiam;

                double drainPortLength;
                // Port 1 length example: DrainOffset = 0.127 and flangeDiam = 0.05 give 0.0508 > 0.04,
                // so the length is 0.6 * 0.127 = 0.0762. Otherwise the length is the offset minus
                // 0.8 * flangeDiam.
                if (UtilityFunctions.CompareDoubleGreaterThan(0.4 * parDrainOffset, 0.8 * flangeDiam))
                {
                    drainPortLength = 0.6 * parDrainOffset;
                }
                else
                {
                    drainPortLength = parDrainOffset - 0.8 * flangeDiam;
                }
                if (pipeComponent.IsModelComponent)
                {
                    // Port 2 is read last before the geometry, so pipeDiam in the body and cover
                    // positions below is port 2's.
                    port2 = PortHelper.CreateDynamicPipePortWithLength(connection, 2, parNpd2, parNpdUnitType2, (int)parEndPreparation2, (int)parScheduleThickness2, (int)parEndStandard2, (int)parPressureRating2, (int)parFlowDirection2, parId2,
                                                                 5, new Position(0, -parFacetoCenter, 0), new Vector(0, -1, 0), parFacetoCenter);
                    UtilityFunctions.GetPipingPortData(pipeComponent, port2, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);

                }
                else
                {
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }

                // The body's +X end is k × (StrainerHeight - CentertoBottom - 0.5 pd) + 0.5 pd,
                // with k = 0.5 for 1091 and 0.3 for 1092 and pd the port 2 pipe diameter. With
                // 1.143, 0.476 and pd 0.1 the bracket is 0.617, giving 0.3585 or 0.2351. The
                // body's other end is the port 1 face moved in by the drain port length.
                if (partDataBasis == 1091)
                {
                    pos1.Set(0.5 * (parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam) + 0.5 * pipeDiam, 0, 0);
                    pos2.Set(-parCentertoBottom + drainPortLength, 0, 0);

                }
                else if (partDataBasis == 1092)
                {
                    pos1.Set(0.3 * (parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam) + 0.5 * pipeDiam, 0, 0);
                    pos2.Set(-parCentertoBottom + drainPortLength, 0, 0);
                }
                var cylinder = Graphics3D.CreateCylinder(pos1, pos2, portDiameter, true);
                m_Physical.Outputs["Cylinder"] = cylinder;

                // The insulation diameter is the body diameter + 2t, replaced by 2 × FacetoCenter
                // when its half passes FacetoCenter. For example, 0.3656 + 0.05 = 0.4156 has a
                // half of 0.2078 < 0.393, so it is kept. This cylinder reaches all the way to the
                // port 1 face.
                insThickLength = portDiameter + 2.0 * parInsulationThickness;
                insThickLength = (UtilityFunctions.CompareDoubleGreaterThan(insThickLength / 2, parFacetoCenter)) ? 2 * parFacetoCenter : insThickLength;
                var vertIns = Graphics3D.CreateCylinder(pos1, new Position(-parCentertoBottom, 0, 0), insThickLength, true);
                m_Insulation.Outputs["InsVerCylinder"] = vertIns;

                // The cover runs from the body's +X end to StrainerHeight - CentertoBottom for
                // 1091, or to the 0.7 point of the same bracket for 1092 (0.4819 with the example
                // values).
                if (partDataBasis == 1091)
                {
                    pos1.Set(0.5 * (parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam) + 0.5 * pipeDiam, 0, 0);
                    pos2.Set(parStrainerHeight - parCentertoBottom, 0, 0);
                }
                else if (partDataBasis == 1092)
                {
                    pos1.Set(0.3 * (parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam) + 0.5 * pipeDiam, 0, 0);
                    pos2.Set(0.7 * (parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam) + 0.5 * pipeDiam, 0, 0);
                }

                // Only a cover still zero at this point becomes 1.3 × portDiameter; model
                // components were given a cover earlier.
                if (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0))
                {
                    parCoverDiameter = 1.3 * portDiameter;
                }
                var cover = Graphics3D.CreateCylinder(pos1, pos2, parCoverDiameter, true);
                m_Physical.Outputs["Cover"] = cover;

                if (partDataBasis == 1091)
                {
                    pos1.Set(0.5 * (parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam) + 0.5 * pipeDiam - parInsulationThickness, 0, 0);
                    pos2.Set(parStrainerHeight - parCentertoBottom + parInsulationThickness, 0, 0);
                }
                else if (partDataBasis == 1092)
                {
                    pos1.Set(0.3 * (parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam) + 0.5 * pipeDiam - parInsulationThickness, 0, 0);
                    pos2.Set(0.7 * (parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam) + 0.5 * pipeDiam + parInsulationThickness, 0, 0);
                }
                // The cover insulation extends the cover by t at each end and uses the same
                // FacetoCenter cap on cover + 2t.
                insThickLength = parCoverDiameter + 2.0 * parInsulationThickness;
                insThickLength = (UtilityFunctions.CompareDoubleGreaterThan(insThickLength / 2, parFacetoCenter)) ? 2 * parFacetoCenter : insThickLength;
                var horIns = Graphics3D.CreateCylinder(pos1, pos2, insThickLength, true);
                m_Insulation.Outputs["InsHorCylinder"] = horIns;

                if (partDataBasis == 1092)
                {
                    // The 1092 torus is centred at the 0.775 point of the bracket, between the
                    // cover ends at 0.3 and 0.7, and has radii 0.15 and 0.075 of the bracket. With
                    // 0.617 these are 0.09255 and 0.04628.
                    Torus3d torus = Graphics3D.CreateTorus(new Position((parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam) * 0.775 + 0.5 * pipeDiam, 0, 0),
                       new Vector(0, 0, 1),
                       new Vector(0, 1, 0),
                       0.15 * (parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam),
                       0.075 * (parStrainerHeight - parCentertoBottom - 0.5 * pipeDiam), true);

                    m_Physical.Outputs.Add("Handle", torus);
                }

                // Port 1's length becomes the drain port length for both model and catalog parts.
                // For catalog parts the three nozzles are built here at the places the dynamic
                // ports use.
                if (pipeComponent.IsModelComponent && port1 != null && port2 != null && port3 != null)
                {
                    port1.Length = drainPortLength;
                    m_Physical.Outputs["Port1"] = port1;
                    m_Physical.Outputs["Port2"] = port2;
                    m_Physical.Outputs["Port3"] = port3;
                }
                else
                {
                    PipeNozzle port = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parCentertoBottom, 0, 0), new Vector(-1, 0, 0), drainPortLength);
                    m_Physical.Outputs["Port1"] = port;
                    port = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(0, -parFacetoCenter, 0), new Vector(0, -1, 0), parFacetoCenter);
                    m_Physical.Outputs["Port2"] = port;
                    port = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(-parCentertoBottom + parDrainOffset, portDiameter / 2, 0), new Vector(0, 1, 0), false);
                    m_Physical.Outputs["Port3"] = port;
                }

                // This cylinder runs from the port 2 face up to the body axis and uses port 2's
                // pipe diameter, which is still held in pipeDiam.
                double port2Y = -parFacetoCenter;
                pos1.Set(0, port2Y, 0);
                pos2.Set(0, 0, 0);
                insThickLength = pipeDiam + 2.0 * parInsulationThickness;
                var insCover = Graphics3D.CreateCylinder(pos1, pos2, insThickLength, true);
                m_Insulation.Outputs["InsCover"] = insCover;
                // Each port's insulation below reads that port's data again; port 2's was read last.
                if (pipeComponent.IsModelComponent)
                {
                    UtilityFunctions.GetPipingPortData(pipeComponent, port1, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                // A flange thickness that compares equal to zero is replaced by 0.0001 so the
                // cylinder has length. The diameter is the larger of pipe and flange diameter plus
                // 2t.
                double flangeLength = flangeThick;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeLength, 0))
                {
                    flangeLength = 0.0001;
                }

                double port1X = -parCentertoBottom;
                pos1.Set(port1X, 0, 0);
                pos2.Set(port1X + flangeLength + parInsulationThickness, 0, 0);
                insThickLength = Math.Max(pipeDiam, flangeDiam) + parInsulationThickness * 2;
                var insPort1 = Graphics3D.CreateCylinder(pos1, pos2, insThickLength, true);
                m_Insulation.Outputs["InsPort1"] = insPort1;

                if (pipeComponent.IsModelComponent)
                {
                    UtilityFunctions.GetPipingPortData(pipeComponent, port2, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                flangeLength = flangeThick;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeLength, 0))
                {
                    flangeLength = 0.0001;
                }
                pos1.Set(0, port2Y, 0);
                pos2.Set(0, port2Y + flangeLength + parInsulationThickness, 0);
                insThickLength = Math.Max(pipeDiam, flangeDiam) + parInsulationThickness * 2;
                var insPort2 = Graphics3D.CreateCylinder(pos1, pos2, insThickLength, true);
                m_Insulation.Outputs["InsPort2"] = insPort2;

                // The drain insulation starts at the drain port's place and reaches up by the
                // flange length only, with no insulation thickness added to its length.
                double drainPortY = portDiameter / 2;
                double drainPortX = -parCentertoBottom + parDrainOffset;
                if (pipeComponent.IsModelComponent)
                {
                    UtilityFunctions.GetPipingPortData(pipeComponent, port3, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                flangeLength = flangeThick;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeLength, 0))
                {
                    flangeLength = 0.0001;
                }
                pos1.Set(drainPortX, drainPortY, 0);
                pos2.Set(drainPortX, drainPortY + flangeLength, 0);
                insThickLength = Math.Max(pipeDiam, flangeDiam) + parInsulationThickness * 2;
                var insDrainPort = Graphics3D.CreateCylinder(pos1, pos2, insThickLength, true);
                m_Insulation.Outputs["InsDrainPort"] = insDrainPort;

                // InsFlange covers port 1's own region, from its face to the body's end, which
                // lies one drain port length in; port 1 is read again first because the scalars
                // hold port 3's data.
                if (pipeComponent.IsModelComponent)
                {
                    UtilityFunctions.GetPipingPortData(pipeComponent, port1, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                pos1.Set(-parCentertoBottom, 0, 0);
                pos2.Set(-parCentertoBottom + drainPortLength, 0, 0);
                insThickLength = Math.Max(pipeDiam, flangeDiam) + parInsulationThickness * 2;
                var insFlange = Graphics3D.CreateCylinder(pos1, pos2, insThickLength, true);
                m_Insulation.Outputs["InsFlange"] = insFlange;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Handles codes 1, 140, 145 and 147, which have two in-line ports on the X axis, a
        /// vertical body and a cover on top. For 1, 140 and 145 the ports sit at ±FacetoFace / 2;
        /// for 147 they are shifted so that port 2 is at FacetoCenter. The body and cover heights
        /// use StrainerHeight directly for 1 and 140, and StrainerHeight - CentertoBottom for 145
        /// and 147.
        /// </summary>
        private void RunPDB1_140_145_147(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipeDiam, flangeThick = 0.0, flangeDiam = 0.0, cptOffset = 0.0, depth = 0.0;
            try
            {
                pipeDiam = 0.0;
                double heightRatio = 0.7;
                // Port 1 is created with length 0; the length is set to FacetoFace before output.
                double port1Length = 0.0;
                PipeNozzle port1 = null;
                PipeNozzle port2 = null;

                if (pipeComponent.IsModelComponent)
                {
                    if (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0)) parCoverDiameter = 0.457;
                    if (UtilityFunctions.CompareDoubleEqualTo(parFacetoFace, 0)) parFacetoFace = 0.787;

                    // For 147, port 1 is at x = -FacetoFace + FacetoCenter. With the model values
                    // 0.787 and 0.393 that is -0.394, against -0.3935 for the other codes.
                    port1 = PortHelper.CreateDynamicPipePortWithLength(connection, 1, parNpd1, parNpdUnitType1, (int)parEndPreparation1, (int)parScheduleThickness1, (int)parEndStandard1, (int)parPressureRating1, (int)parFlowDirection1, parId1, 5, new Position(partDataBasis == 147 ? -parFacetoFace + parFacetoCenter : -parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0), port1Length);
                    UtilityFunctions.GetPipingPortData(pipeComponent, port1, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }

                // The body diameter starts at half of FacetoFace and is widened to 1.1 * pipeDiam
                // if that is narrower.
                double portDiameter = 0.5 * parFacetoFace;
                Position pos3 = new Position();
                Position pos4 = new Position();
                Position pos5 = new Position();
                Vector portDirection = new Vector();
                double poseX2 = 0;
                double poseX3 = 0;

                // poseX2 and poseX3 hold the port 1 and port 2 x positions and are reused for both
                // the ports and the insulation below.
                if (partDataBasis == 1 || partDataBasis == 140 || partDataBasis == 145)
                {
                    poseX2 = -parFacetoFace / 2;
                    poseX3 = parFacetoFace / 2;
                    port1Length = parFacetoFace;
                    portDirection.Set(-1, 0, 0);
                    pos5.Set(poseX2, 0, 0);

                }
                else if (partDataBasis == 147)
                {
                    poseX2 = -parFacetoFace + parFacetoCenter;
                    poseX3 = parFacetoCenter;
                    port1Length = parFacetoFace;
                    portDirection.Set(-1, 0, 0);
                    pos5.Set(poseX2, 0, 0);
                }

                // For example, half of 0.787 is 0.3935; a port 1 pipe diameter of 0.4 would widen
                // the body to 0.44.
                if (UtilityFunctions.CompareDoubleLessThan(portDiameter, pipeDiam))
                {
                    portDiameter = 1.1 * pipeDiam;
                }

                // The body spans from -CentertoBottom up to 0.7 of the height: 0.8001 for codes 1
                // and 140 with StrainerHeight 1.143, and 0.4669 for 145 and 147, where the height
                // is 0.667.
                if (partDataBasis == 1 || partDataBasis == 140)
                {
                    pos4.Set(0, heightRatio * parStrainerHeight, 0);
                    pos3.Set(0, -parCentertoBottom, 0);
                }
                else if (partDataBasis == 145 || partDataBasis == 147)
                {
                    pos4.Set(0, heightRatio * (parStrainerHeight - parCentertoBottom), 0);
                    pos3.Set(0, -parCentertoBottom, 0);
                }
                var cylinder = Graphics3D.CreateCylinder(pos4, pos3, portDiameter, true);
                m_Physical.Outputs["Cylinder"] = cylinder;

                // The body insulation uses the same end points as the body, without extending them
                // by t.
                var insP1 = Graphics3D.CreateCylinder(pos4, pos3, portDiameter + 2.0 * parInsulationThickness, true);
                m_Insulation.Outputs["InsVerCylinder"] = insP1;

                // The cover fills the rest of the height, from 0.7 of it up to the full height.
                if (partDataBasis == 1 || partDataBasis == 140)
                {
                    pos4.Set(0, parStrainerHeight, 0);
                    pos3.Set(0, heightRatio * parStrainerHeight, 0);
                }
                else if (partDataBasis == 145 || partDataBasis == 147)
                {
                    pos4.Set(0, parStrainerHeight - parCentertoBottom, 0);
                    pos3.Set(0, heightRatio * (parStrainerHeight - parCentertoBottom), 0);
                }


                // Only a cover still zero here becomes 1.3 × portDiameter; model components were
                // already given 0.457.
                if (UtilityFunctions.CompareDoubleEqualTo(parCoverDiameter, 0))
                {
                    parCoverDiameter = 1.3 * portDiameter;
                }
                var covP1 = Graphics3D.CreateCylinder(pos4, pos3, parCoverDiameter, true);
                m_Physical.Outputs["Cover"] = covP1;

                // A model component's port 1 gets FacetoFace as its length; catalog parts get a
                // nozzle built here with the same length, place and direction.
                if (pipeComponent.IsModelComponent && port1 != null)
                {
                    port1.Length = port1Length;
                    m_Physical.Outputs["Port1"] = port1;
                }
                else
                {
                    PipeNozzle port = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, pos5, portDirection, port1Length);
                    m_Physical.Outputs["Port1"] = port;
                }

                pos5.Set(poseX3, 0, 0);
                portDirection.Set(1, 0, 0);
                if (pipeComponent.IsModelComponent)
                {
                    // Port 2 is created without a length at poseX3, facing +X, and is not read
                    // until the insulation below.
                    port2 = PortHelper.CreateDynamicPipePort(connection, 2, parNpd2, parNpdUnitType2, (int)parEndPreparation2, (int)parScheduleThickness2, (int)parEndStandard2, (int)parPressureRating2, (int)parFlowDirection2, parId2, 5, false, pos5, portDirection);
                    m_Physical.Outputs["Port2"] = port2;
                }
                else
                {
                    PipeNozzle port = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, pos5, portDirection);
                    m_Physical.Outputs["Port2"] = port;
                }

                // The cover insulation extends only the top end by t, and its bottom stays at the
                // 0.7 point.
                if (partDataBasis == 1 || partDataBasis == 140)
                {
                    pos4.Set(0, parStrainerHeight + parInsulationThickness, 0);
                    pos3.Set(0, heightRatio * parStrainerHeight, 0);
                }
                else if (partDataBasis == 145 || partDataBasis == 147)
                {
                    pos4.Set(0, parStrainerHeight - parCentertoBottom + parInsulationThickness, 0);
                    pos3.Set(0, heightRatio * (parStrainerHeight - parCentertoBottom), 0);
                }

                var insC = Graphics3D.CreateCylinder(pos4, pos3, parCoverDiameter + 2.0 * parInsulationThickness, true);
                m_Insulation.Outputs["InsHorCylinder"] = insC;


                double port2Y = 0;
                if (partDataBasis == 1 || partDataBasis == 140 || partDataBasis == 145)
                {
                    poseX2 = -parFacetoFace / 2;
                    poseX3 = parFacetoFace / 2;
                    pos4.Set(poseX2, 0, 0);
                    pos3.Set(poseX3, 0, 0);
                }
                else if (partDataBasis == 147)
                {
                    poseX2 = -parFacetoFace + parFacetoCenter;
                    poseX3 = parFacetoCenter;
                    pos4.Set(poseX2, 0, 0);
                    pos3.Set(poseX3, 0, 0);
                }
                // This insulation spans from port 1 to port 2 and still uses port 1's pipe
                // diameter, since port 2 has not been read yet.
                var insP2 = Graphics3D.CreateCylinder(pos4, pos3, pipeDiam + 2.0 * parInsulationThickness, true);
                m_Insulation.Outputs["InsCover"] = insP2;

                double flangeLength = flangeThick;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeLength, 0))
                {
                    flangeLength = 0.0001;
                }
                // Port 1 flange insulation runs inward along +X by the flange length plus t; for
                // example 0.0001 + 0.025 when the flange thickness is zero.
                pos4.Set(poseX2, 0, 0);
                pos3.Set(poseX2 + flangeLength + parInsulationThickness, 0, 0);
                double insDiameter = System.Math.Max(pipeDiam, flangeDiam) + parInsulationThickness * 2;
                var pP1 = Graphics3D.CreateCylinder(pos4, pos3, insDiameter, true);
                m_Insulation.Outputs["InsPort1"] = pP1;

                // Reading port 2 replaces port 1's values, so the last cylinder is sized from port
                // 2 and runs inward along -X from poseX3.
                if (pipeComponent.IsModelComponent)
                {
                    UtilityFunctions.GetPipingPortData(pipeComponent, port2, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                }

                flangeLength = flangeThick;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeLength, 0))
                {
                    flangeLength = 0.0001;
                }
                pos4.Set(poseX3, port2Y, 0);
                pos3.Set(poseX3 - flangeLength - parInsulationThickness, port2Y, 0);
                insDiameter = System.Math.Max(pipeDiam, flangeDiam) + parInsulationThickness * 2;
                var pP2 = Graphics3D.CreateCylinder(pos4, pos3, insDiameter, true);
                m_Insulation.Outputs["InsPort2"] = pP2;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
