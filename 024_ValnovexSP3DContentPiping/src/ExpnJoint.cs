/*
 * Builds the physical and insulation graphics and the piping ports of an expansion-joint symbol,
 * choosing one of ten shape builders from the catalog part's data basis value. ConstructOutputs
 * copies every input into private fields and then dispatches. Each builder first creates dynamic
 * ports from the per-port inputs (model components) or reads catalog port definitions, which fills
 * shared diameter and thickness fields by ref. It then writes named solids into the physical
 * aspect and ends by calling RunInsulation. RunInsulation reads the port data again and picks its
 * shape from the partDataBasis field, so it relies on ConstructOutputs having stored that value
 * first.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.Content.Piping;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;

    /// <summary>
    /// Represents the Expansion Joint
    /// </summary>
    [VariableOutputs]
    [CacheOption(CacheOptionType.LowerLevelDynamicCaching)]
    [SymbolVersion("1.0.0.2")]
    public class ExpnJoint : CustomSymbolDefinition
    {
        /// <summary>
        /// Working copies of the numeric inputs, taken afresh at the start of every
        /// ConstructOutputs. Builders may change them in place during a run. The 942 builder
        /// replaces FacetoFace and CenterSpoolLength with values derived from the two center
        /// distances. The 937 and 944 builders replace zero drain offsets with the purge offsets.
        /// After a run these fields therefore need not match the inputs.
        /// </summary>
        private double parFacetoFace;
        private double parPipingSpecialtyDiameter;
        private double parCenterSpoolLength;
        private double parOuterCasingLength;
        private double parPurgePortLenoffset;
        private double parPurgePortHeioffset;
        private double parDrainPortLenoffset;
        private double parDrainPortHeioffset;
        private double parAngleFlangeWidth;
        private double parHingeWidth;
        private double parGimbalWidth;
        private double parFace1toCenter;
        private double parFace2toCenter;
        private double parFlangeWidth;
        private double parInsulationThickness;
        private double parNpd;
        private double parEndPreparation;
        private double parScheduleThickness;
        private double parEndStandard;
        private double parPressureRating;
        /// <summary>
        /// Flow direction for the whole part. For model components, ConstructOutputs copies it into
        /// any per-port flow direction that is zero or negative, so a port left at its 0.0 default
        /// inherits it (3 with the default input).
        /// </summary>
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
        private double parPortIndex4;
        private double parNpd4;
        private double parEndPreparation4;
        private double parScheduleThickness4;
        private double parEndStandard4;
        private double parPressureRating4;
        private double parFlowDirection4;

        // Local declarations
        private double pipeDiam = 0.0;
        /// <summary>
        /// Port data filled by ref from GetPipingPortData. The unsuffixed set holds port 1, suffix
        /// 1 holds port 2, suffix 2 holds port 3 and suffix 3 holds port 4, so each suffix is one
        /// less than its port number. The values persist between methods: a builder fills them,
        /// some catalog branches briefly overwrite the port 1 set with port 2 data, and
        /// RunInsulation refills the first two sets before drawing.
        /// </summary>
        private double flangeThick = 0.0;
        private double flangeDiam = 0.0;
        private double sptOffset = 0.0;
        private double depth = 0.0;
        private double pipeDiam1 = 0.0;
        private double flangeThick1 = 0.0;
        private double flangeDiam1 = 0.0;
        private double sptOffset1 = 0.0;
        private double depth1 = 0.0;
        private double pipeDiam2 = 0.0;
        private double flangeThick2 = 0.0;
        private double flangeDiam2 = 0.0;
        private double sptOffset2 = 0.0;
        private double depth2 = 0.0;
        private double pipeDiam3 = 0.0;
        private double flangeThick3 = 0.0;
        private double flangeDiam3 = 0.0;
        private double sptOffset3 = 0.0;
        private double depth3 = 0.0;
        /// <summary>
        /// The per-port unit strings (suffix 1 to 4) travel with their Npd values into the
        /// dynamic-port helper. The port inputs default to an empty string; the part-level one
        /// defaults to mm.
        /// </summary>
        private string parNpdUnitType;
        /// <summary>
        /// Port identifiers passed to the dynamic-port helper for model components; their input
        /// defaults are VNoz1 to VNoz4.
        /// </summary>
        private string parId1;
        private string parNpdUnitType1;
        private string parId2;
        private string parNpdUnitType2;
        private string parId3;
        private string parNpdUnitType3;
        private string parId4;
        private string parNpdUnitType4;

        // End of Local declarations

        /// <summary>
        /// Input Catalog Part Property
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// RULE DEFINITION - None
        /// Face to Face 
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face ", 0.17, true)]
        public InputDouble m_FacetoFace;

        /// <summary>
        /// Piping Specialty Diameter
        /// RULE DEFINITION - None
        /// </summary>
        [InputDouble(3, "PipingSpecialtyDiameter", "Piping Specialty Diameter", 0.127, true)]
        public InputDouble m_PipingSpecialtyDiameter;

        /// <summary>
        /// Center Spool Length
        /// RULE DEFINITION - None
        /// Center Spool Length.
        /// </summary>
        [InputDouble(4, "CenterSpoolLength", "Center Spool Length", 0.127, true)]
        public InputDouble m_CenterSpoolLength;

        /// <summary>
        /// Outer Casing Length
        /// RULE DEFINITION - None
        /// Outer Casing Length.
        /// </summary>
        [InputDouble(5, "OuterCasingLength", "Outer Casing Length", 0.254, true)]
        public InputDouble m_OuterCasingLength;

        /// <summary>
        /// Purge Port Length offset
        /// RULE DEFINITION - None
        /// Purge Port Length offset.
        /// </summary>
        [InputDouble(6, "PurgePortLenoffset", "Purge Port Length offset", 0.127, true)]
        public InputDouble m_PurgePortLenoffset;

        /// <summary>
        /// Purge Port Height offset 
        /// RULE DEFINITION - None
        /// Purge Port Height offset.
        /// </summary>
        [InputDouble(7, "PurgePortHeioffset", "Purge Port Height offset", 0.1524, true)]
        public InputDouble m_PurgePortHeioffset;

        /// <summary>
        /// Drain Port Length offset
        /// RULE DEFINITION - None
        /// Drain Port Length offset.
        /// </summary>
        [InputDouble(8, "DrainPortLenoffset", "Drain Port Length offset", 0.0, true)]
        public InputDouble m_DrainPortLenoffset;

        /// <summary>
        /// Drain Port Height offset 
        /// RULE DEFINITION - None
        /// Drain Port Height offset.
        /// </summary>
        [InputDouble(9, "DrainPortHeioffset", "Drain Port Height offset", 0.0, true)]
        public InputDouble m_DrainPortHeioffset;

        /// <summary>
        /// Angle Flange Width
        /// RULE DEFINITION - None
        /// Angle Flange Width.
        /// </summary>
        [InputDouble(10, "AngleFlangeWidth", "Angle Flange Width", 0.2413, true)]
        public InputDouble m_AngleFlangeWidth;

        /// <summary>
        /// Hinge Width
        /// RULE DEFINITION - None
        /// Hinge Width.
        /// </summary>
        [InputDouble(11, "HingeWidth", "Angle Flange Width", 0.254, true)]
        public InputDouble m_HingeWidth;

        /// <summary>
        /// Gimbal Width
        /// RULE DEFINITION - None
        /// Gimbal Width.
        /// </summary>
        [InputDouble(12, "GimbalWidth", "Angle Flange Width", 0.254, true)]
        public InputDouble m_GimbalWidth;

        /// <summary>
        /// Face 1 to Center
        /// RULE DEFINITION - None
        /// Face 1 to Center.
        /// </summary>
        [InputDouble(13, "Face1toCenter", "Face 1 to Center", 0.1778, true)]
        public InputDouble m_Face1toCenter;

        /// <summary>
        /// Face 2 to Center 
        /// RULE DEFINITION - None
        /// Face 2 to Center.
        /// </summary>
        [InputDouble(14, "Face2toCenter", "Face 2 to Center", 0.1016, true)]
        public InputDouble m_Face2toCenter;

        /// <summary>
        /// Flange Width
        /// RULE DEFINITION - None
        /// Flange Width.
        /// </summary>
        [InputDouble(15, "FlangeWidth", "Flange Width", 0.254, true)]
        public InputDouble m_FlangeWidth;

        /// <summary>
        /// Insulation Thickness
        /// RULE DEFINITION - None
        /// Insulation Thickness.
        /// </summary>
        [InputDouble(16, "InsulationThickness", "Insulation Thickness", 0.0, true)]
        public InputDouble m_InsulationThickness;

        /// <summary>
        /// Nominal Pipe Diameter
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(17, "Npd", "Npd", 100, true)]
        public InputDouble m_Npd;

        /// <summary>
        /// End Preparation Code
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(18, "EndPreparation", "End Preparation", 21, true)]
        public InputDouble m_EndPreparation;

        /// <summary>
        /// Schedule/Thickness
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(19, "ScheduleThickness", "Schedule Thickness", 100, true)]
        public InputDouble m_ScheduleThickness;

        /// <summary>
        /// End Standard 
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(20, "EndStandard", "End Standard", 5, true)]
        public InputDouble m_EndStandard;

        /// <summary>
        /// Pressure Rating
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(21, "PressureRating", "Pressure Rating", 35, true)]
        public InputDouble m_PressureRating;

        /// <summary>
        /// Flow Direction
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(22, "FlowDirection", "Flow Direction", 3, true)]
        public InputDouble m_FlowDirection;

        /// <summary>
        /// Unit type selection for the NPD
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputString(23, "NpdUnitType", "Npd Unit Type", "mm", true)]
        public InputString m_NpdUnitType;

        /// <summary>
        /// --- Port 1 Input Parameters ---
        /// Port Index 1
        /// RULE DEFINITION - None
        /// </summary>
        [InputDouble(24, "PortIndex1", "Port Index 1", 1, true)]
        public InputDouble m_PortIndex1;

        /// <summary>
        /// Nominal Pipe Diameter of Port 1
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(25, "Npd1", "Npd 1", 0.0, true)]
        public InputDouble m_Npd1;

        /// <summary>
        /// End Preparation of Port 1
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(26, "EndPreparation1", "End Preparation 1", 0.0, true)]
        public InputDouble m_EndPreparation1;

        /// <summary>
        /// Schedule/Thickness of Port 1
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(27, "ScheduleThickness1", "Schedule Thickness 1", 0.0, true)]
        public InputDouble m_ScheduleThickness1;

        /// <summary>
        /// End Standard of Port 1
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(28, "EndStandard1", "End Standard 1", 0.0, true)]
        public InputDouble m_EndStandard1;

        /// <summary>
        /// Pressure Rating of Port 1
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(29, "PressureRating1", "Pressure Rating 1", 0.0, true)]
        public InputDouble m_PressureRating1;

        /// <summary>
        /// Flow Direction of Port 1
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(30, "FlowDirection1", "Flow Direction 1", 0.0, true)]
        public InputDouble m_FlowDirection1;

        /// <summary>
        /// Id of Port 1
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputString(31, "Id1", "Id 1", "VNoz1", true)]
        public InputString m_Id1;

        /// <summary>
        /// Unit type selection for the NPD of Port 1
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputString(32, "NpdUnitType1", "Npd Unit Type 1", "", true)]
        public InputString m_NpdUnitType1;

        /// <summary>
        /// --- Port 2 Input Parameters ---
        /// Port Index 2
        /// RULE DEFINITION - None
        /// </summary>
        [InputDouble(33, "PortIndex2", "Port Index 2", 2, true)]
        public InputDouble m_PortIndex2;

        /// <summary>
        /// Nominal Pipe Diameter of Port 2
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(34, "Npd2", "Npd 2", 0.0, true)]
        public InputDouble m_Npd2;

        /// <summary>
        /// End Preparation of Port 2
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(35, "EndPreparation2", "End Preparation 2", 0.0, true)]
        public InputDouble m_EndPreparation2;

        /// <summary>
        /// Schedule/Thickness of Port 2
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(36, "ScheduleThickness2", "Schedule Thickness 2", 0.0, true)]
        public InputDouble m_ScheduleThickness2;

        /// <summary>
        /// End Standard of Port 2
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(37, "EndStandard2", "End Standard 2", 0.0, true)]
        public InputDouble m_EndStandard2;

        /// <summary>
        /// Pressure Rating of Port 2
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(38, "PressureRating2", "Pressure Rating 2", 0.0, true)]
        public InputDouble m_PressureRating2;

        /// <summary>
        /// Flow Direction of Port 2
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(39, "FlowDirection2", "Flow Direction 2", 0.0, true)]
        public InputDouble m_FlowDirection2;

        /// <summary>
        /// Id of Port 2
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputString(40, "Id2", "Id 2", "VNoz2", true)]
        public InputString m_Id2;

        /// <summary>
        /// Unit type selection for the NPD of Port 2
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputString(41, "NpdUnitType2", "Npd Unit Type 2", "", true)]
        public InputString m_NpdUnitType2;

        /// <summary>
        /// --- Port 3 Input Parameters ---
        /// Port Index 3
        /// RULE DEFINITION - None
        /// </summary>
        [InputDouble(42, "PortIndex3", "Port Index 3", 3, true)]
        public InputDouble m_PortIndex3;

        /// <summary>
        /// Nominal Pipe Diameter of Port 3
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(43, "Npd3", "Npd 3", 0.0, true)]
        public InputDouble m_Npd3;

        /// <summary>
        /// End Preparation of Port 3
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(44, "EndPreparation3", "End Preparation 3", 0.0, true)]
        public InputDouble m_EndPreparation3;

        /// <summary>
        /// Schedule/Thickness of Port 3
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(45, "ScheduleThickness3", "Schedule Thickness 3", 0.0, true)]
        public InputDouble m_ScheduleThickness3;

        /// <summary>
        /// End Standard of Port 3
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(46, "EndStandard3", "End Standard 3", 0.0, true)]
        public InputDouble m_EndStandard3;

        /// <summary>
        /// Pressure Rating of Port 3
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(47, "PressureRating3", "Pressure Rating 3", 0.0, true)]
        public InputDouble m_PressureRating3;

        /// <summary>
        /// Flow Direction of Port 3
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(48, "FlowDirection3", "Flow Direction 3", 0.0, true)]
        public InputDouble m_FlowDirection3;

        /// <summary>
        /// Id of Port 3
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputString(49, "Id3", "Id 3", "VNoz3", true)]
        public InputString m_Id3;

        /// <summary>
        /// Unit type selection for the NPD of Port 3
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputString(50, "NpdUnitType3", "Npd Unit Type 3", "", true)]
        public InputString m_NpdUnitType3;

        /// <summary>
        /// --- Port 4 Input Parameters ---
        /// Port Index 4
        /// RULE DEFINITION - None
        /// </summary>
        [InputDouble(51, "PortIndex4", "Port Index 4", 4, true)]
        public InputDouble m_PortIndex4;

        /// <summary>
        /// Nominal Pipe Diameter of Port 4
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(52, "Npd4", "Npd 4", 0.0, true)]
        public InputDouble m_Npd4;

        /// <summary>
        /// End Preparation of Port 4
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(53, "EndPreparation4", "End Preparation 4", 0.0, true)]
        public InputDouble m_EndPreparation4;

        /// <summary>
        /// Schedule/Thickness of Port 4
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(54, "ScheduleThickness4", "Schedule Thickness 4", 0.0, true)]
        public InputDouble m_ScheduleThickness4;

        /// <summary>
        /// End Standard of Port 4
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(55, "EndStandard4", "End Standard 4", 0.0, true)]
        public InputDouble m_EndStandard4;

        /// <summary>
        /// Pressure Rating of Port 4
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(56, "PressureRating4", "Pressure Rating 4", 0.0, true)]
        public InputDouble m_PressureRating4;

        /// <summary>
        /// Flow Direction of Port 4
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputDouble(57, "FlowDirection4", "Flow Direction 4", 0.0, true)]
        public InputDouble m_FlowDirection4;

        /// <summary>
        /// Id of Port 4
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputString(58, "Id4", "Id 4", "VNoz4", true)]
        public InputString m_Id4;

        /// <summary>
        /// Unit type selection for the NPD of Port 4
        /// RULE DEFINITION - None
        /// Shared Content - None
        /// </summary>
        [InputString(59, "NpdUnitType4", "Npd Unit Type 4", "", true)]
        public InputString m_NpdUnitType4;

        /// <summary>
        ///  --- Physical Aspect Outputs ---
        /// </summary>
        [SymbolOutput("ExpnJointBody", "Body of Expansion Joint")]
        [SymbolOutput("RHSFlange", "Right Hand SideFlange")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("LHSFlange", "Left Hand Side Flange")]
        public AspectDefinition m_PhysicalAspect;

        /// <summary>
        ///  --- Insulation Aspect Outputs ---
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_InsulationAspect;

        /// <summary>
        /// Data basis value of the current catalog part. ConstructOutputs writes it before dispatch
        /// and RunInsulation reads it to pick the insulation shape. Because it is a field,
        /// RunInsulation always sees the value from the latest ConstructOutputs on this instance.
        /// </summary>
        int partDataBasis = 0;


        /// <summary>
        /// constructor for the ExpnJoint class
        /// </summary>
        public ExpnJoint()
        {
            // Runs the common symbol-function loader in the constructor, so it has been called
            // before any ConstructOutputs on this instance.
            CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Method containing the Code for the Custom Symbol
        /// </summary>
        protected override void ConstructOutputs()
        {
            // --- First Part Based Custom Input Parameters ---
            parFacetoFace = m_FacetoFace.Value;
            // Every input is copied into fields before the try block, so the builders and
            // RunInsulation all read one snapshot. No range or sign checks happen here. Builders
            // that need nonzero dimensions hand them to CheckParameterForZeroValues themselves;
            // the rest use whatever values arrive, including zero.
            parPipingSpecialtyDiameter = m_PipingSpecialtyDiameter.Value;
            parCenterSpoolLength = m_CenterSpoolLength.Value;
            parOuterCasingLength = m_OuterCasingLength.Value;
            parPurgePortLenoffset = m_PurgePortLenoffset.Value;
            parPurgePortHeioffset = m_PurgePortHeioffset.Value;
            parDrainPortLenoffset = m_DrainPortLenoffset.Value;
            parDrainPortHeioffset = m_DrainPortHeioffset.Value;
            parAngleFlangeWidth = m_AngleFlangeWidth.Value;
            parHingeWidth = m_HingeWidth.Value;
            parGimbalWidth = m_GimbalWidth.Value;
            parFace1toCenter = m_Face1toCenter.Value;
            parFace2toCenter = m_Face2toCenter.Value;
            parFlangeWidth = m_FlangeWidth.Value;
            parInsulationThickness = m_InsulationThickness.Value;
            parNpd = m_Npd.Value;
            parEndPreparation = m_EndPreparation.Value;
            parScheduleThickness = m_ScheduleThickness.Value;
            parEndStandard = m_EndStandard.Value;
            parPressureRating = m_PressureRating.Value;
            parFlowDirection = m_FlowDirection.Value;
            parNpdUnitType = m_NpdUnitType.Value;
            // --- Second Part Based Custom Input Parameters ---
            parPortIndex1 = m_PortIndex1.Value;
            parNpd1 = m_Npd1.Value;
            parEndPreparation1 = m_EndPreparation1.Value;
            parScheduleThickness1 = m_ScheduleThickness1.Value;
            parEndStandard1 = m_EndStandard1.Value;
            parPressureRating1 = m_PressureRating1.Value;
            parFlowDirection1 = m_FlowDirection1.Value;
            parId1 = m_Id1.Value;
            parNpdUnitType1 = m_NpdUnitType1.Value;
             // --- Third Part Based Custom Input Parameters ---
            parPortIndex2 = m_PortIndex2.Value;
            parNpd2 = m_Npd2.Value;
            parEndPreparation2 = m_EndPreparation2.Value;
            parScheduleThickness2 = m_ScheduleThickness2.Value;
            parEndStandard2 = m_EndStandard2.Value;
            parPressureRating2 = m_PressureRating2.Value;
            parFlowDirection2 = m_FlowDirection2.Value;
            parId2 = m_Id2.Value;
            parNpdUnitType2 = m_NpdUnitType2.Value;
             // --- Fourth Part Based Custom Input Parameters ---
            parPortIndex3 = m_PortIndex3.Value;
            parNpd3 = m_Npd3.Value;
            parEndPreparation3 = m_EndPreparation3.Value;
            parScheduleThickness3 = m_ScheduleThickness3.Value;
            parEndStandard3 = m_EndStandard3.Value;
            parPressureRating3 = m_PressureRating3.Value;
            parFlowDirection3 = m_FlowDirection3.Value;
            parId3 = m_Id3.Value;
            parNpdUnitType3 = m_NpdUnitType3.Value;
             // --- Fifth Part Based Custom Input Parameters ---
            parPortIndex4 = m_PortIndex4.Value;
            parNpd4 = m_Npd4.Value;
            parEndPreparation4 = m_EndPreparation4.Value;
            parScheduleThickness4 = m_ScheduleThickness4.Value;
            parEndStandard4 = m_EndStandard4.Value;
            parPressureRating4 = m_PressureRating4.Value;
            parFlowDirection4 = m_FlowDirection4.Value;
            parId4 = m_Id4.Value;
            parNpdUnitType4 = m_NpdUnitType4.Value;

            try
            {
                // The catalog part input is cast to PipeComponent. Any other object type throws
                // InvalidCastException, which the catch below passes on unchanged.
                PipeComponent pipeComponent = (PipeComponent)(this.partFclt.Value);
                // Connection of the occurrence being built; every port and nozzle helper call
                // below receives it.
                SP3DConnection connection = this.OccurrenceConnection;

                // Only model components use the per-port inputs, so only they get the
                // flow-direction fallback. Example: FlowDirection1 left at 0 with FlowDirection 3
                // gives port 1 a flow direction of 3. A positive per-port value is kept as it is.
                if (pipeComponent.IsModelComponent == true)
                {
                    if (parFlowDirection1 <= 0) parFlowDirection1 = parFlowDirection;
                    if (parFlowDirection2 <= 0) parFlowDirection2 = parFlowDirection;
                    if (parFlowDirection3 <= 0) parFlowDirection3 = parFlowDirection;
                    if (parFlowDirection4 <= 0) parFlowDirection4 = parFlowDirection;
                }
                // Stored in the field before dispatch because RunInsulation, called at the end of
                // each builder, reads partDataBasis instead of taking it as an argument.
                partDataBasis = pipeComponent.PartDataBasis;
                // Each data basis value from 935 to 944 selects its own builder, and every builder
                // ends by calling RunInsulation, so one ConstructOutputs fills both aspects.
                switch (partDataBasis)
                {
                    case 935: RunPDB935(pipeComponent, connection);
                        break;
                    case 936: RunPDB936(pipeComponent, connection);
                        break;
                    case 937: RunPDB937(pipeComponent, connection);
                        break;
                    case 938: RunPDB938(pipeComponent, connection);
                        break;
                    case 939: RunPDB939(pipeComponent, connection);
                        break;
                    case 940: RunPDB940(pipeComponent, connection);
                        break;
                    case 941: RunPDB941(pipeComponent, connection);
                        break;
                    case 942: RunPDB942(pipeComponent, connection);
                        break;
                    case 943: RunPDB943(pipeComponent, connection);
                        break;
                    case 944: RunPDB944(pipeComponent, connection);
                        break;
                    // Any other basis, including values below 935, goes to
                    // RaisePDBNotImplementedError, and this method draws no geometry for it.
                    default: UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }

            }
            catch (Exception )
            {
                // The bare throw rethrows the caught exception with its original stack trace.
                // Nothing is undone, so outputs already written to the aspects before the failure
                // stay as they are. Every builder with a try block uses the same pattern.
                throw;
            }
        }

        /// <summary>
        /// Builds a plain flanged joint. It places two axial ports at minus and plus FacetoFace/2,
        /// a thin end cylinder of diameter PipingSpecialtyDiameter at each face, and a body
        /// cylinder 1.2 times the port 2 pipe diameter between them. Example with FacetoFace 0.17
        /// and flangeThick1 0.02: the left flange spans -0.085 to -0.065, the body -0.065 to 0.065,
        /// and the right flange 0.085 back to 0.065.
        /// </summary>
        private void RunPDB1(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                PipeNozzle port1Nozzle = null;
                PipeNozzle port2Nozzle = null;

                // Model components build dynamic ports from the per-port inputs and then read the
                // resulting port data. Catalog parts read the same data straight from catalog
                // ports 1 and 2. Either way, the shared pipeDiam and flange fields are filled
                // before any graphics use them.
                if (pipeComponent.IsModelComponent == true)
                {
                    // The per-port codes are stored as doubles and truncated by the int casts, so
                    // an input of 21.9 reaches the helper as 21. This port sits on the left face
                    // and faces -x.
                    port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    1, //PortIndex
                                                                    parNpd1,
                                                                    parNpdUnitType1,
                                                                    (int)parEndPreparation1,
                                                                    (int)parScheduleThickness1,
                                                                    (int)parEndStandard1,
                                                                    (int)parPressureRating1,
                                                                    (int)parFlowDirection1,
                                                                    parId1,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(-parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(-1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                   );

                    // Reads port 1's pipe diameter, flange thickness, flange diameter, offset and
                    // depth from the new nozzle into the unsuffixed fields by ref.
                    UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                    ref sptOffset, ref depth, true);

                    port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    2, //PortIndex
                                                                    parNpd2,
                                                                    parNpdUnitType2,
                                                                    (int)parEndPreparation2,
                                                                    (int)parScheduleThickness2,
                                                                    (int)parEndStandard2,
                                                                    (int)parPressureRating2,
                                                                    (int)parFlowDirection2,
                                                                    parId2,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                    );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                }
                else
                {
                    // Catalog path: the same data comes from the part's port definitions 1 and 2.
                    // No nozzle objects exist yet, so port1Nozzle and port2Nozzle stay null.
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                            ref sptOffset, ref depth, true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                            ref sptOffset1, ref depth1, true);
                }

                // A zero flange thickness is replaced by 0.0001 so the end cylinders below have
                // nonzero length. RunInsulation reads the port data again, so this replacement
                // does not carry into the insulation.
                if (flangeThick == 0)
                {
                    flangeThick = 0.0001;
                }
                // A zero flange diameter falls back to the pipe diameter of the same port.
                if (flangeDiam == 0)
                {
                    flangeDiam = pipeDiam;
                }
                if (flangeThick1 == 0)
                {
                    flangeThick1 = 0.0001;
                }
                if (flangeDiam1 == 0)
                {
                    flangeDiam1 = pipeDiam1;
                }
                // Left end cylinder, running from the left face inward by flangeThick1 with
                // PipingSpecialtyDiameter as its diameter. ptFlg11 and ptFlg12 are reused by Set
                // for the next two solids.
                Position ptFlg11 = new Position(-parFacetoFace / 2.0, 0, 0);
                Position ptFlg12 = new Position(ptFlg11.X + flangeThick1, 0, 0);
                Projection3d flg1Cyl = Graphics3D.CreateCylinder(ptFlg11, ptFlg12, parPipingSpecialtyDiameter, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Projection3d)flg1Cyl;

                // The body diameter is 20 percent larger than the port 2 pipe, so a 0.1 pipe gives
                // 0.12. The body fills the gap between the inner faces of the two end cylinders.
                double dia = (pipeDiam1 * 1.2);
                ptFlg11.Set((-parFacetoFace / 2.0) + flangeThick1, 0, 0);
                ptFlg12.Set((parFacetoFace / 2.0) - flangeThick1, 0, 0);
                Projection3d cyl = Graphics3D.CreateCylinder(ptFlg11, ptFlg12, dia, true);
                m_PhysicalAspect.Outputs["ExpnJointBody"] = (Projection3d)cyl;

                // Right end cylinder, drawn from the right face back toward the origin by
                // flangeThick1.
                ptFlg11.Set((parFacetoFace / 2.0), 0, 0);
                ptFlg12.Set(ptFlg11.X - flangeThick1, 0, 0);
                Projection3d flg2Cyl = Graphics3D.CreateCylinder(ptFlg11, ptFlg12, parPipingSpecialtyDiameter, true);
                m_PhysicalAspect.Outputs["RHSFlange"] = (Projection3d)flg2Cyl;

                // Model components publish the dynamic ports already built. Catalog parts create
                // their nozzles here, at the same positions and directions.
                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["PNoz1"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["PNoz2"] = port2Nozzle;
                }
                else
                {
                    PipeNozzle pnozzle = null;
                    // These catalog nozzles are created with isDynamic true, while the other
                    // builders pass false for their catalog nozzles.
                    pnozzle = PortHelper.CreatePipeNozzle(
                                                        pipeComponent,
                                                        connection,
                                                        true, //isDynamic
                                                        1,
                                                        (new Position(-parFacetoFace / 2.0, 0, 0)),
                                                        (new Vector(-1.0, 0, 0)),
                                                        true,
                                                        true
                                                        );
                    m_PhysicalAspect.Outputs["PNoz1"] = pnozzle;
                    pnozzle = PortHelper.CreatePipeNozzle(
                                                        pipeComponent,
                                                        connection,
                                                        true, //isDynamic
                                                        2,
                                                        (new Position(parFacetoFace / 2.0, 0, 0)),
                                                        (new Vector(1.0, 0, 0)),
                                                        true,
                                                        true
                                                       );
                    m_PhysicalAspect.Outputs["PNoz2"] = pnozzle;
                }

                // In the catalog path both nozzle arguments are null, so RunInsulation reads
                // catalog port data instead of nozzle data.
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }
            catch (Exception )
            {
                throw;
            }

        }

        /// <summary>
        /// Builds a bellows joint: a core tube of the port 1 pipe diameter across the full
        /// FacetoFace, plus five rings (tori) and five discs spaced evenly and symmetrically about
        /// the origin. The ring pitch depends on whether port 1's termination class is 5. Otherwise
        /// it is FacetoFace/9; for class 5 it is (FacetoFace - 2 x flangeThick)/5.5. The rings take
        /// the names LHSFlange, ExpnJointBody, RHSFlange, PNoz1 and PNoz2, so the nozzles are
        /// published as objNozz_1 and objNozz_2.
        /// </summary>
        private void RunPDB935(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // FacetoFace goes through the shared zero-value check before any port or solid is
            // made. Every size in this builder is a fraction of it, so a zero would collapse the
            // rings.
            UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
            PipeNozzle port1Nozzle = null;
            PipeNozzle port2Nozzle = null;
            // Read from port 1 only: from the nozzle in the model path, and from the first catalog
            // port definition otherwise. It chooses between the two ring layouts below.
            int terminationClass = 0;
            if (pipeComponent.IsModelComponent == true)
            {
                // Per-port codes arrive as doubles and are truncated by the int casts before
                // reaching the port helper.
                port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                connection,
                                                                1,
                                                                parNpd1,
                                                                parNpdUnitType1,
                                                                (int)parEndPreparation1,
                                                                (int)parScheduleThickness1,
                                                                (int)parEndStandard1,
                                                                (int)parPressureRating1,
                                                                (int)parFlowDirection1,
                                                                parId1,
                                                                (int)PortAxisType.Axial,
                                                                false,
                                                                new Position(-parFacetoFace / 2.0, 0, 0),
                                                                new Vector(-1.0, 0, 0),
                                                                true,
                                                                true
                                                                );

                UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                    ref sptOffset, ref depth, true);

                port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                connection,
                                                                2,
                                                                parNpd2,
                                                                parNpdUnitType2,
                                                                (int)parEndPreparation2,
                                                                (int)parScheduleThickness2,
                                                                (int)parEndStandard2,
                                                                (int)parPressureRating2,
                                                                (int)parFlowDirection2,
                                                                parId2,
                                                                (int)PortAxisType.Axial,
                                                                false,
                                                                new Position(parFacetoFace / 2.0, 0, 0),
                                                                new Vector(1.0, 0, 0),
                                                                true,
                                                                true
                                                                );

                UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                    ref sptOffset1, ref depth1, true);
                // In the model path, the class comes from the nozzle just created from the port 1
                // inputs.
                terminationClass = port1Nozzle.TerminationClass;
            }
            else
            {
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                            ref sptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                // In the catalog path, the termination class comes from element 0 of
                // PortDefinitions.
                PipePortDef pipePortDef1 = (PipePortDef)pipeComponent.PortDefinitions[0];
                terminationClass = pipePortDef1.TerminationClass;

            }

            // pos1, pos2, matrix and revolveVector are reused by Set in both branches, and the
            // matrix is reset to identity before each use.
            Position pos1 = new Position();
            Position pos2 = new Position();

            Matrix4X4 matrix = new Matrix4X4();
            Vector revolveVector = new Vector();

            // Any termination class other than 5 uses the layout whose pitch ignores flange
            // thickness.
            if (terminationClass != 5)
            {
                pos1.Set(-parFacetoFace / 2.0, 0, 0);
                pos2.Set(parFacetoFace / 2.0, 0, 0);
                // Core tube with the port 1 pipe diameter, spanning face to face; all rings and
                // discs are drawn around it.
                Projection3d cylinder1 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_1"] = (Projection3d)cylinder1;

                // t is FacetoFace/18. It is both the ring tube diameter and half the ring pitch.
                // With the default FacetoFace of 0.17, t = 0.0094444 and the pitch is 0.0188889.
                double tangentDist = (0.5 * parFacetoFace / 9.0); //Cal of Section Top Flange Face Thickness

                // The ring centre radius is PipingSpecialtyDiameter/2 minus the tube radius t/2,
                // so the outer edge of every ring lands exactly on PipingSpecialtyDiameter/2. With
                // 0.127 this is 0.0635 - 0.0047222 = 0.0587778.
                double distY = ((parPipingSpecialtyDiameter / 2.0) - tangentDist / 2.0);

                // The profile circle lies in the XZ plane (normal +y), with radius t/2. Its centre
                // is at x = -(FacetoFace/4 - t/2) = -4t, which is -0.0377778 for the default
                // length.
                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-((parFacetoFace / 4.0) - tangentDist / 2.0), 0, distY),
                    new Vector(0, 1, 0), tangentDist / 2.0);
                Position pos = new Position(-((parFacetoFace / 4.0) - tangentDist / 2.0), 0, 0);

                Vector vec = new Vector(-1.0, 0.0, 0.0);
                // A full turn of the circle about the x axis makes the first ring; the direction
                // -x and a point on the x axis fix that axis.
                Revolution3d revolution1 = Graphics3D.CreateRevolution(circle1, vec, pos, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Revolution3d)revolution1;

                // The disc diameter is PipingSpecialtyDiameter - t/2, giving a radius halfway
                // between the ring centre and its outer edge. The disc runs from -FacetoFace/4
                // (-4.5t) to -3.5t, so it is t long and centred on the first ring.
                double discDiameter = (parPipingSpecialtyDiameter) - (tangentDist / 2.0);
                pos1.Set(-parFacetoFace / 4.0, 0, 0);
                pos2.Set(-((parFacetoFace / 4.0) - tangentDist), 0, 0);

                Projection3d cylinder2 = Graphics3D.CreateCylinder(pos1, pos2, discDiameter, true);
                m_PhysicalAspect.Outputs["ObjCyl_2"] = (Projection3d)cylinder2;

                // Disc outputs continue the ObjCyl_ numbering after ObjCyl_1 (core) and ObjCyl_2
                // (first disc), so the loop writes ObjCyl_3 to ObjCyl_6.
                int Index = 3;
                // Names for rings two to five. They reuse declared output names, so PNoz1 and
                // PNoz2 hold rings here, not nozzles.
                string[] outputpipe = { "ExpnJointBody", "RHSFlange", "PNoz1", "PNoz2" };

                // Adds four more ring-and-disc pairs, each shifted along +x by 2 x Count x t. With
                // the defaults, shifts of 0.0188889, 0.0377778, 0.0566667 and 0.0755556 put the
                // rings at -0.0188889, 0, 0.0188889 and 0.0377778, mirroring the first ring.
                for (int Count = 1; Count <= 4; Count++)
                {
                    // Each pass builds a fresh ring and disc from the original profile and end
                    // points, because Transform changes the solid it is applied to. With the
                    // matrix reset to identity each time, every shift is measured from the first
                    // pair and does not accumulate.
                    revolution1 = Graphics3D.CreateRevolution(circle1, vec, pos, 2.0 * Math.PI, true);
                    cylinder2 = Graphics3D.CreateCylinder(pos1, pos2, discDiameter, true);
                    double distZ1 = 2.0 * Count * tangentDist;
                    matrix.SetIdentity();
                    revolveVector.Set(distZ1, 0.0, 0.0);
                    matrix.Translate(revolveVector);
                    revolution1.Transform(matrix);
                    cylinder2.Transform(matrix);

                    m_PhysicalAspect.Outputs[outputpipe[Count - 1]] = (Revolution3d)revolution1;
                    m_PhysicalAspect.Outputs["ObjCyl_" + Index] = (Projection3d)cylinder2;
                    Index = Index + 1;

                }
                // Nozzles go to objNozz_1 and objNozz_2 because the declared PNoz names were used
                // for rings above.
                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["objNozz_1"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["objNozz_2"] = port2Nozzle;
                }
                else
                {
                    // pos is reused as the nozzle location, first for the left face and then for
                    // the right face.
                    pos.Set(-(parFacetoFace / 2.0), 0, 0);
                    PipeNozzle pnozzle = null;
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, pos, (new Vector(-1.0, 0, 0)),
                                                                                true, true);
                    m_PhysicalAspect.Outputs["objNozz_1"] = pnozzle;
                    pos.Set(parFacetoFace / 2.0, 0, 0);
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, pos, (new Vector(1.0, 0, 0)),
                                                                                 true, true);
                    m_PhysicalAspect.Outputs["objNozz_2"] = pnozzle;
                }
                // In the catalog path the nozzle variables are still null, so the insulation reads
                // catalog port data.
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }
            else if (terminationClass == 5)
            {
                pos1.Set(-parFacetoFace / 2.0, 0, 0);
                pos2.Set(parFacetoFace / 2.0, 0, 0);

                Projection3d cylinder1 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_1"] = (Projection3d)cylinder1;

                // For termination class 5, t = (FacetoFace - 2 x flangeThick)/11, so the rings fit
                // between the two flanges. Example: FacetoFace 0.17 and flangeThick 0.02 give t =
                // 0.13/11 = 0.0118182.
                double tangentDist = (parFacetoFace - 2 * flangeThick) / 11.0; //Cal of Section Top Flange Face Thickness

                double distY = ((parPipingSpecialtyDiameter / 2.0) - tangentDist / 2.0);

                // distZ works out to exactly 4t, because FacetoFace/2 - flangeThick equals 5.5t;
                // in the example it is 0.0472727. The first ring sits at -4t and the four shifted
                // copies at -2t, 0, 2t and 4t, leaving 1.5t from each outer ring centre to the
                // inner flange face.
                double distZ = (parFacetoFace / 2 - 3 * tangentDist / 2) - flangeThick;
                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-distZ, 0, distY), new Vector(0, 1, 0), tangentDist / 2.0);
                Position pos = new Position(-distZ, 0, 0);

                Vector vec = new Vector(-1.0, 0.0, 0.0);
                Revolution3d revolution1 = Graphics3D.CreateRevolution(circle1, vec, pos, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Revolution3d)revolution1;

                // distY is reused as the disc diameter, PipingSpecialtyDiameter - t/2, the same
                // rule the other layout uses.
                distY = (parPipingSpecialtyDiameter) - (tangentDist / 2.0);
                // The disc is centred on the first ring and is t long, from -(distZ + t/2) to
                // -(distZ - t/2).
                pos1.Set(-(distZ + tangentDist / 2), 0, 0);
                pos2.Set(-(distZ - tangentDist / 2), 0, 0);

                Projection3d cylinder2 = Graphics3D.CreateCylinder(pos1, pos2, distY, true);
                m_PhysicalAspect.Outputs["ObjCyl_2"] = (Projection3d)cylinder2;

                int Index = 3;
                string[] outputpipe = { "ExpnJointBody", "RHSFlange", "PNoz1", "PNoz2" };

                // The same four shifted copies as in the other layout, with a pitch of 2t =
                // 0.0236364 in the example; the discs become ObjCyl_3 to ObjCyl_6.
                for (int Count = 1; Count <= 4; Count++)
                {
                    revolution1 = Graphics3D.CreateRevolution(circle1, vec, pos, 2.0 * Math.PI, true);
                    cylinder2 = Graphics3D.CreateCylinder(pos1, pos2, distY, true);
                    double distZ1 = 2.0 * Count * tangentDist;
                    matrix.SetIdentity();
                    revolveVector.Set(distZ1, 0.0, 0.0);
                    matrix.Translate(revolveVector);
                    revolution1.Transform(matrix);
                    cylinder2.Transform(matrix);

                    m_PhysicalAspect.Outputs[outputpipe[Count - 1]] = (Revolution3d)revolution1;
                    m_PhysicalAspect.Outputs["ObjCyl_" + Index] = (Projection3d)cylinder2;
                    Index = Index + 1;

                }
                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["objNozz_1"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["objNozz_2"] = port2Nozzle;
                }
                else
                {
                    pos.Set(-parFacetoFace / 2.0, 0, 0);

                    PipeNozzle pnozzle = null;
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, pos, (new Vector(-1.0, 0, 0)),
                                                                                true, true);
                    m_PhysicalAspect.Outputs["objNozz_1"] = pnozzle;
                    pos.Set(parFacetoFace / 2.0, 0, 0);
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, pos, (new Vector(1.0, 0, 0)),
                                                                                 true, true);
                    m_PhysicalAspect.Outputs["objNozz_2"] = pnozzle;

                }
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }

        }

        /// <summary>
        /// Builds a bellows joint with a centre spool. It draws a core tube, then three rings on
        /// each side of a central gap of CenterSpoolLength + t, where t = |FacetoFace - 2 x
        /// flangeThick - CenterSpoolLength|/12. Each ring has a disc of diameter
        /// PipingSpecialtyDiameter - t/2 centred on it. The left rings go to LHSFlange,
        /// ExpnJointBody and RHSFlange, and the right rings to CurSur_1 to CurSur_3. The ports keep
        /// the PNoz names.
        /// </summary>
        private void RunPDB936(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // These three inputs go through the shared zero-value check; each feeds a size or
                // divisor below.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "PipingSpecialtyDiameter", "CenterSpoolLength");
                PipeNozzle port1Nozzle = null;
                PipeNozzle port2Nozzle = null;

                if (pipeComponent.IsModelComponent == true)
                {
                    port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    1,
                                                                    parNpd1,
                                                                    parNpdUnitType1,
                                                                    (int)parEndPreparation1,
                                                                    (int)parScheduleThickness1,
                                                                    (int)parEndStandard1,
                                                                    (int)parPressureRating1,
                                                                    (int)parFlowDirection1,
                                                                    parId1,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(-parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(-1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                   );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                        ref sptOffset, ref depth, true);

                    port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    2,
                                                                    parNpd2,
                                                                    parNpdUnitType2,
                                                                    (int)parEndPreparation2,
                                                                    (int)parScheduleThickness2,
                                                                    (int)parEndStandard2,
                                                                    (int)parPressureRating2,
                                                                    (int)parFlowDirection2,
                                                                    parId2,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                   );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                       ref sptOffset, ref depth, true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                }

                // Core tube of the port 1 pipe diameter from face to face, numbered ObjCyl_1.
                Projection3d cyl = Graphics3D.CreateCylinder(new Position(-parFacetoFace / 2.0, 0, 0), new Position(parFacetoFace / 2.0, 0, 0),
                                                    pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_1"] = (Projection3d)cyl;

                // Math.Abs keeps the ring size positive when the flanges and spool together exceed
                // FacetoFace. Example: FacetoFace 0.5, flangeThick 0.02 and CenterSpoolLength
                // 0.127 give t = 0.333/12 = 0.02775.
                double tangentDist = Math.Abs((parFacetoFace - 2 * flangeThick - 1 * parCenterSpoolLength) / 12.0); //Cal of Section Top Flange Face Thickness

                double distY = ((parPipingSpecialtyDiameter / 2.0) - tangentDist / 2.0);

                // When the bracket is positive, FacetoFace/2 - flangeThick = CenterSpoolLength/2 +
                // 6t, so distZ = CenterSpoolLength/2 + 4.5t and distZt = CenterSpoolLength/2 +
                // 0.5t. Example: distZ = 0.188375 and distZt = 0.077375. The left rings sit at
                // -0.188375, -0.132875 and -0.077375, and the right rings mirror them.
                double distZ = (parFacetoFace / 2 - 3 * tangentDist / 2) - flangeThick;
                double distZt = (1 * parCenterSpoolLength / 2.0) + tangentDist / 2.0;
                // Both profile circles have radius t/2 and centre radius distY, so the ring outer
                // edges reach PipingSpecialtyDiameter/2 on both sides.
                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-distZ, 0, distY), new Vector(0, 1, 0), tangentDist / 2.0);
                Circle3d circle2 = Graphics3D.CreateCircle(new Position(distZt, 0, distY), new Vector(0, 1, 0), tangentDist / 2.0);
                Position pos = new Position(-distZ, 0, 0);

                Vector vec = new Vector(-1.0, 0.0, 0.0);
                Revolution3d revolution1 = Graphics3D.CreateRevolution(circle1, vec, pos, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Revolution3d)revolution1;
                // pos and vec move to the first right-hand ring; both still describe the x axis,
                // so the revolution axis is unchanged.
                pos.Set(distZt, 0, 0);
                vec.Set(1, 0, 0);
                Revolution3d revolution2 = Graphics3D.CreateRevolution(circle2, vec, pos, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["CurSur_1"] = (Revolution3d)revolution2;

                // Disc diameter shared by all six discs, PipingSpecialtyDiameter - t/2.
                double distY1 = (parPipingSpecialtyDiameter) - (tangentDist / 2.0);
                Projection3d cylinder1 = Graphics3D.CreateCylinder(new Position(-(distZ + tangentDist / 2), 0, 0),
                            new Position(-(distZ - tangentDist / 2), 0, 0), distY1, true);
                m_PhysicalAspect.Outputs["ObjCyl_2"] = (Projection3d)cylinder1;

                //Copy code to multiply the two outputs separatly
                Collection<string> outputpipe = new Collection<string>();
                outputpipe.Add("ExpnJointBody");
                outputpipe.Add("RHSFlange");
                //Transform the multiply elements corresponding to spparation distance(twice the tangentDist)
                Matrix4X4 matrix = new Matrix4X4();
                Revolution3d revolution = null;
                Projection3d cylinder = null;
                double distZ1 = 0;

                // Adds two more left rings, shifted +2t and +4t from the first; with t = 0.02775
                // the shifts are 0.0555 and 0.111.
                for (int count = 1; count <= 2; count++)
                {
                    // Built from circle1 with vec (1,0,0) and pos (distZt,0,0) as left by the
                    // CurSur_1 step. That axis is still the x axis, so before its shift this ring
                    // coincides with LHSFlange.
                    revolution = Graphics3D.CreateRevolution(circle1, vec, pos, 2.0 * Math.PI, true);
                    cylinder = Graphics3D.CreateCylinder(new Position(-(distZ + tangentDist / 2), 0, 0),
                            new Position(-(distZ - tangentDist / 2), 0, 0), distY1, true);

                    distZ1 = 2.0 * count * tangentDist;
                    matrix.SetIdentity();
                    matrix.Translate(new Vector(distZ1, 0.0, 0.0));
                    revolution.Transform(matrix);
                    cylinder.Transform(matrix);
                    m_PhysicalAspect.Outputs[outputpipe[count - 1]] = (Revolution3d)revolution;
                    // The discs take ObjCyl_3 and ObjCyl_4, after the core (ObjCyl_1) and the
                    // first disc (ObjCyl_2).
                    m_PhysicalAspect.Outputs["ObjCyl_" + (count + 2)] = (Projection3d)cylinder;
                }

                // First right-hand disc, centred on the CurSur_1 ring, t long, and stored as
                // ObjCyl_5.
                Projection3d cylinder12 = Graphics3D.CreateCylinder(new Position(distZt - tangentDist / 2, 0, 0),
                                    new Position(distZt + tangentDist / 2, 0, 0), distY1, true);
                m_PhysicalAspect.Outputs["ObjCyl_5"] = (Projection3d)cylinder12;

                // Code to multiply the outputs separatly
                // Transform the multiply elements corresponding to spparation distance
                for (int count = 1; count <= 2; count++)
                {
                    // Adds two more right rings, shifted outward by 2t and 4t. Their discs are
                    // named ObjCyl1_1 and ObjCyl1_2, a series separate from ObjCyl_n.
                    revolution = Graphics3D.CreateRevolution(circle2, vec, pos, 2.0 * Math.PI, true);
                    cylinder = Graphics3D.CreateCylinder(new Position(distZt - tangentDist / 2, 0, 0),
                                    new Position(distZt + tangentDist / 2, 0, 0), distY1, true);
                    distZ1 = 2.0 * count * tangentDist;
                    matrix.SetIdentity();
                    matrix.Translate(new Vector(distZ1, 0.0, 0.0));
                    revolution.Transform(matrix);
                    cylinder.Transform(matrix);
                    m_PhysicalAspect.Outputs["CurSur_" + (count + 1)] = (Revolution3d)revolution;
                    m_PhysicalAspect.Outputs["ObjCyl1_" + (count)] = (Projection3d)cylinder;
                }
                // The ports keep the declared PNoz1 and PNoz2 names here, because no ring uses
                // them in this builder.
                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["PNoz1"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["PNoz2"] = port2Nozzle;
                }
                else
                {
                    m_PhysicalAspect.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(
                                                pipeComponent,
                                                connection,
                                                false, //isDynamic
                                                1,
                                                (new Position(-parFacetoFace / 2.0, 0, 0)),
                                                (new Vector(-1.0, 0, 0)),
                                                true,
                                                true
                                                );
                    m_PhysicalAspect.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(
                                                pipeComponent,
                                                connection,
                                                false, //isDynamic
                                                2,
                                                (new Position(parFacetoFace / 2.0, 0, 0)),
                                                (new Vector(1.0, 0, 0)),
                                                true,
                                                true
                                                );
                }
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }
            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a four-port casing joint: a core tube of the port 1 pipe diameter, a casing
        /// cylinder twice that diameter over OuterCasingLength, a purge port 3 pointing +y and a
        /// drain port 4 pointing -y. Ports 1 to 4 are written to ExpnJointBody, RHSFlange, PNoz1
        /// and PNoz2, in that order. Zero drain offsets take the purge offsets, so with the
        /// defaults the two side ports are point-symmetric about the origin.
        /// </summary>
        private void RunPDB937(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // These four inputs go through the shared zero-value check. The drain offsets are
                // not listed, because zero drain values are replaced below.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "OuterCasingLength", "PurgePortLenoffset", "PurgePortHeioffset");

                PipeNozzle port1Nozzle = null;
                PipeNozzle port2Nozzle = null;
                PipeNozzle port3Nozzle = null;
                PipeNozzle port4Nozzle = null;

                // Model path: all four ports are dynamic, and each one's data is read into its own
                // field set right after it is created.
                if (pipeComponent.IsModelComponent == true)
                {
                    port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    1,
                                                                    parNpd1,
                                                                    parNpdUnitType1,
                                                                    (int)parEndPreparation1,
                                                                    (int)parScheduleThickness1,
                                                                    (int)parEndStandard1,
                                                                    (int)parPressureRating1,
                                                                    (int)parFlowDirection1,
                                                                    parId1,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(-parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(-1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                    );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                    ref sptOffset, ref depth, true);

                    port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    2,
                                                                    parNpd2,
                                                                    parNpdUnitType2,
                                                                    (int)parEndPreparation2,
                                                                    (int)parScheduleThickness2,
                                                                    (int)parEndStandard2,
                                                                    (int)parPressureRating2,
                                                                    (int)parFlowDirection2,
                                                                    parId2,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                    );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                    ref sptOffset1, ref depth1, true);
                    // The drain offsets are defaulted before port 4 is created, so the dynamic
                    // port is placed with the final values. With default inputs they become 0.127
                    // and 0.1524 instead of 0.
                    if (UtilityFunctions.CompareDoubleEqualTo(parDrainPortHeioffset, 0.0))
                        parDrainPortHeioffset = parPurgePortHeioffset;
                    if (UtilityFunctions.CompareDoubleEqualTo(parDrainPortLenoffset, 0.0))
                        parDrainPortLenoffset = parPurgePortLenoffset;
                    // Purge port at x = -FacetoFace/2 + PurgePortLenoffset and y =
                    // PurgePortHeioffset, pointing +y, with a length equal to the height offset.
                    // The defaults give (0.042, 0.1524, 0) and a length of 0.1524.
                    port3Nozzle = PortHelper.CreateDynamicPipePortWithLength(
                                                                    connection,
                                                                    3,
                                                                    parNpd3,
                                                                    parNpdUnitType3,
                                                                    (int)parEndPreparation3,
                                                                    (int)parScheduleThickness3,
                                                                    (int)parEndStandard3,
                                                                    (int)parPressureRating3,
                                                                    (int)parFlowDirection3,
                                                                    parId3,
                                                                    (int)PortAxisType.Axial,
                                                                    new Position((-parFacetoFace / 2.0) + parPurgePortLenoffset,
                                                                                    parPurgePortHeioffset, 0),
                                                                    new Vector(0, 1.0, 0),
                                                                    parPurgePortHeioffset,
                                                                    true,
                                                                    true
                                                                   );

                    // Port 3 data goes to the suffix-2 fields; port 4 data below goes to the
                    // suffix-3 fields.
                    UtilityFunctions.GetPipingPortData(pipeComponent, port3Nozzle, ref pipeDiam2, ref flangeThick2, ref flangeDiam2,
                                                                        ref sptOffset2, ref depth2, true);

                    // Drain port at x = FacetoFace/2 - DrainPortLenoffset and y =
                    // -DrainPortHeioffset, pointing -y. With the purge values copied in, the
                    // defaults give (-0.042, -0.1524, 0), the purge port reflected through the
                    // origin.
                    port4Nozzle = PortHelper.CreateDynamicPipePortWithLength(
                                                                    connection,
                                                                    4,
                                                                    parNpd4,
                                                                    parNpdUnitType4,
                                                                    (int)parEndPreparation4,
                                                                    (int)parScheduleThickness4,
                                                                    (int)parEndStandard4,
                                                                    (int)parPressureRating4,
                                                                    (int)parFlowDirection4,
                                                                    parId4,
                                                                    (int)PortAxisType.Axial,
                                                                    new Position((parFacetoFace / 2.0) - parDrainPortLenoffset,
                                                                                -parDrainPortHeioffset, 0),
                                                                    new Vector(0, -1.0, 0),
                                                                    parDrainPortHeioffset,
                                                                    true,
                                                                    true
                                                                   );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port4Nozzle, ref pipeDiam3, ref flangeThick3, ref flangeDiam3,
                                                                        ref sptOffset3, ref depth3, true);
                }
                else
                {
                    // Catalog path: reads catalog ports 1 to 4 in order into the four field sets.
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                           ref sptOffset, ref depth, true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                            ref sptOffset1, ref depth1, true);
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2,
                                                                            ref sptOffset2, ref depth2, true);
                    UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3,
                                                                            ref sptOffset3, ref depth3, true);
                }

                // Core tube from face to face with the port 1 pipe diameter.
                Projection3d cyl = Graphics3D.CreateCylinder(new Position(-parFacetoFace / 2.0, 0, 0), new Position(parFacetoFace / 2.0, 0, 0),
                                                    pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_1"] = (Projection3d)cyl;

                // Casing cylinder of diameter 2 x pipeDiam over OuterCasingLength, centred on the
                // origin. With the default 0.254 it spans -0.127 to 0.127, past the faces at
                // ±0.085 when FacetoFace keeps its default.
                Projection3d flg1Cyl = Graphics3D.CreateCylinder(new Position(-parOuterCasingLength / 2.0, 0, 0), new Position(parOuterCasingLength / 2.0, 0, 0),
                                                        2 * pipeDiam, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Projection3d)flg1Cyl;

                //In this section the values related to DrainPortHeight and DrainPortLength
                //are checked and provided same as values of purge port height and length
                //in case the input is zero.
                //The reason for doing this is, during initial placement without the attribute
                //values, the port locations would be defined by the catalog, which needs to be
                //same as the port locations generated by the STEP EDGES again reading the attribute
                //during post placement recompute.
                if (UtilityFunctions.CompareDoubleEqualTo(parDrainPortHeioffset, 0.0))
                    parDrainPortHeioffset = parPurgePortHeioffset;
                // In the model path this repeats the check made before port 4 was created and
                // changes nothing. In the catalog path it is the only check, and it must stay
                // ahead of the port 4 nozzle call below.
                if (UtilityFunctions.CompareDoubleEqualTo(parDrainPortLenoffset, 0.0))
                    parDrainPortLenoffset = parPurgePortLenoffset;

                // The declared output names carry the four nozzles here; no ring uses them in this
                // builder.
                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["ExpnJointBody"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["RHSFlange"] = port2Nozzle;
                    m_PhysicalAspect.Outputs["PNoz1"] = port3Nozzle;
                    m_PhysicalAspect.Outputs["PNoz2"] = port4Nozzle;

                    // All four nozzles are passed, and RunInsulation takes its port data from the
                    // first two.
                    RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle, port3Nozzle, port4Nozzle);
                }
                else
                {
                    m_PhysicalAspect.Outputs["ExpnJointBody"] = PortHelper.CreatePipeNozzle(
                                                pipeComponent,
                                                connection,
                                                false, //isDynamic
                                                1,
                                                (new Position(-parFacetoFace / 2.0, 0, 0)),
                                                (new Vector(-1.0, 0, 0)),
                                                true,
                                                true);
                    m_PhysicalAspect.Outputs["RHSFlange"] = PortHelper.CreatePipeNozzle(
                                                pipeComponent,
                                                connection,
                                                false, //isDynamic
                                                2,
                                                (new Position(parFacetoFace / 2.0, 0, 0)),
                                                (new Vector(1.0, 0, 0)),
                                                true,
                                                true);
                    // Catalog purge nozzle with the same position, direction and length rule as
                    // dynamic port 3.
                    m_PhysicalAspect.Outputs["PNoz1"] = PortHelper.CreatePipeNozzleWithLength(
                                                pipeComponent,
                                                connection,
                                                3,
                                                (new Position((- parFacetoFace / 2.0) + parPurgePortLenoffset,
                                                                parPurgePortHeioffset, 0)),
                                                (new Vector(0, 1.0, 0)),
                                                parPurgePortHeioffset,
                                                true,
                                                true);
                    // Catalog drain nozzle, using the offsets as possibly replaced above.
                    m_PhysicalAspect.Outputs["PNoz2"] = PortHelper.CreatePipeNozzleWithLength(
                                                pipeComponent,
                                                connection,
                                                4,
                                                (new Position((parFacetoFace / 2.0) - parDrainPortLenoffset,
                                                                -parDrainPortHeioffset, 0)),
                                                (new Vector(0, -1.0, 0)),
                                                parDrainPortHeioffset,
                                                true,
                                                true);

                    // In the catalog path all four nozzle variables are still null, so
                    // RunInsulation reads catalog ports 1 and 2.
                    this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle, port3Nozzle, port4Nozzle);
                }
            }

            catch (Exception )
            {
                throw;
            }

        }

        /// <summary>
        /// Builds a bellows with angle flanges. It uses the five-ring, five-disc layout of the 935
        /// builder's default case (pitch FacetoFace/9), two square end boxes of side
        /// AngleFlangeWidth, and four tie rods running between them. The rings again take
        /// LHSFlange, ExpnJointBody, RHSFlange, PNoz1 and PNoz2, so the nozzles become objNozz_1
        /// and objNozz_2. No input goes through the zero-value check.
        /// </summary>
        private void RunPDB938(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                PipeNozzle port1Nozzle = null;
                PipeNozzle port2Nozzle = null;

                if (pipeComponent.IsModelComponent == true)
                {
                    port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    1,
                                                                    parNpd1,
                                                                    parNpdUnitType1,
                                                                    (int)parEndPreparation1,
                                                                    (int)parScheduleThickness1,
                                                                    (int)parEndStandard1,
                                                                    (int)parPressureRating1,
                                                                    (int)parFlowDirection1,
                                                                    parId1,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(-parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(-1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                    );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                        ref sptOffset, ref depth, true);

                    port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    2,
                                                                    parNpd2,
                                                                    parNpdUnitType2,
                                                                    (int)parEndPreparation2,
                                                                    (int)parScheduleThickness2,
                                                                    (int)parEndStandard2,
                                                                    (int)parPressureRating2,
                                                                    (int)parFlowDirection2,
                                                                    parId2,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                    );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                           ref sptOffset, ref depth, true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                            ref sptOffset1, ref depth1, true);
                }

                // count numbers the ObjCyl_ outputs: 1 for the core, 2 for the first disc, and 3
                // to 6 for the loop's discs.
                int count = 1;
                Position pos = new Position(-parFacetoFace / 2.0, 0, 0);
                Position pos1 = new Position(parFacetoFace / 2.0, 0, 0);
                Projection3d cylinder1 = Graphics3D.CreateCylinder(pos, pos1, pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_" + count] = (Projection3d)cylinder1;

                count++;
                // distX plays the role of t: FacetoFace/18, which is 0.0094444 with the default
                // 0.17. The rings end up at 0, ±0.0188889 and ±0.0377778.
                double distX = (0.5 * parFacetoFace / 9.0);
                double distY = ((parPipingSpecialtyDiameter / 2.0) - distX / 2.0);
                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-(parFacetoFace / 4.0 - distX / 2.0), 0, distY),
                                        new Vector(0, 1, 0), distX / 2.0);
                Position position = new Position(-(parFacetoFace / 4.0 - distX / 2.0), 0, 0);
                Vector vec = new Vector(-1.0, 0.0, 0.0);
                Revolution3d revolution1 = Graphics3D.CreateRevolution(circle1, vec, position, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Revolution3d)revolution1;

                // Disc diameter PipingSpecialtyDiameter - distX/2. The disc spans -FacetoFace/4 to
                // -(FacetoFace/4 - distX), so it is distX long and centred on the first ring at -4
                // x distX.
                double discDiameter = (parPipingSpecialtyDiameter) - (distX / 2.0);
                pos.Set(-parFacetoFace / 4, 0, 0);
                pos1.Set(-(parFacetoFace / 4.0 - distX), 0, 0);
                Projection3d cylinder2 = Graphics3D.CreateCylinder(pos, pos1, discDiameter, true);
                m_PhysicalAspect.Outputs["ObjCyl_" + count] = (Projection3d)cylinder2;

                count++;
                string[] outputpipe = { "ExpnJointBody", "RHSFlange", "PNoz1", "PNoz2" };
                Matrix4X4 matrix = new Matrix4X4();
                // Shift i moves a freshly built ring and disc by 2 x i x distX from the first
                // pair; the matrix starts from identity each time.
                for (int i = 1; i <= 4; i++)
                {
                    revolution1 = Graphics3D.CreateRevolution(circle1, vec, position, 2.0 * Math.PI, true);
                    cylinder2 = Graphics3D.CreateCylinder(pos, pos1, discDiameter, true);
                    //Transform the multiply elements corresponding to spparation distance(distancing, ctr ctr the elements i.e 0.2)
                    double multiplyDist = (2 * i * distX);
                    matrix.SetIdentity();
                    matrix.Translate(new Vector(multiplyDist, 0.0, 0.0));
                    revolution1.Transform(matrix);
                    cylinder2.Transform(matrix);
                    m_PhysicalAspect.Outputs[outputpipe[i - 1]] = (Revolution3d)revolution1;
                    m_PhysicalAspect.Outputs["ObjCyl_" + (count)] = (Projection3d)cylinder2;
                    count++;
                }

                // Left angle-flange box from -0.4 to -0.35 of FacetoFace in x, with a square
                // cross-section AngleFlangeWidth wide centred on the axis. The defaults give x
                // from -0.068 to -0.0595 and a side of 0.2413.
                pos.Set(-0.4 * parFacetoFace, -parAngleFlangeWidth / 2.0, -parAngleFlangeWidth / 2.0);
                pos1.Set(-0.35 * parFacetoFace, parAngleFlangeWidth / 2.0, parAngleFlangeWidth / 2.0);
                Projection3d box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_1"] = (Projection3d)box1;

                // The right box mirrors the left. The two points are opposite corners, here given
                // with the larger x first.
                pos.Set(0.4 * parFacetoFace, -parAngleFlangeWidth / 2.0, -parAngleFlangeWidth / 2.0);
                pos1.Set(0.35 * parFacetoFace, parAngleFlangeWidth / 2.0, parAngleFlangeWidth / 2.0);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_2"] = (Projection3d)box1;

                pos.Set(0.4 * parFacetoFace, -parAngleFlangeWidth / 2.0, -parAngleFlangeWidth / 2.0);
                pos1.Set(0.35 * parFacetoFace, parAngleFlangeWidth / 2.0, parAngleFlangeWidth / 2.0);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjCylinder_1"] = (Projection3d)box1;

                // Four tie rods of diameter 0.1 x AngleFlangeWidth at the corners (±0.35, ±0.35) x
                // AngleFlangeWidth, each running from -0.45 to 0.45 of FacetoFace so it passes
                // through both boxes. Defaults: rods at ±0.084455, diameter 0.02413, x from
                // -0.0765 to 0.0765.
                pos.Set(-0.45 * parFacetoFace, -0.35 * parAngleFlangeWidth, -0.35 * parAngleFlangeWidth);
                pos1.Set(0.45 * parFacetoFace, -0.35 * parAngleFlangeWidth, -0.35 * parAngleFlangeWidth);
                Projection3d cylinder = Graphics3D.CreateCylinder(pos, pos1, 0.1 * parAngleFlangeWidth, true);
                m_PhysicalAspect.Outputs["ObjCylinder_2"] = (Projection3d)cylinder;

                pos.Set(-0.45 * parFacetoFace, -0.35 * parAngleFlangeWidth, 0.35 * parAngleFlangeWidth);
                pos1.Set(0.45 * parFacetoFace, -0.35 * parAngleFlangeWidth, 0.35 * parAngleFlangeWidth);
                cylinder = Graphics3D.CreateCylinder(pos, pos1, 0.1 * parAngleFlangeWidth, true);
                m_PhysicalAspect.Outputs["ObjCylinder_3"] = (Projection3d)cylinder;

                pos.Set(-0.45 * parFacetoFace, 0.35 * parAngleFlangeWidth, -0.35 * parAngleFlangeWidth);
                pos1.Set(0.45 * parFacetoFace, 0.35 * parAngleFlangeWidth, -0.35 * parAngleFlangeWidth);
                cylinder = Graphics3D.CreateCylinder(pos, pos1, 0.1 * parAngleFlangeWidth, true);
                m_PhysicalAspect.Outputs["ObjCylinder_4"] = (Projection3d)cylinder;

                pos.Set(-0.45 * parFacetoFace, 0.35 * parAngleFlangeWidth, 0.35 * parAngleFlangeWidth);
                pos1.Set(0.45 * parFacetoFace, 0.35 * parAngleFlangeWidth, 0.35 * parAngleFlangeWidth);
                cylinder = Graphics3D.CreateCylinder(pos, pos1, 0.1 * parAngleFlangeWidth, true);
                m_PhysicalAspect.Outputs["ObjCylinder_5"] = (Projection3d)cylinder;
                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["objNozz_1"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["objNozz_2"] = port2Nozzle;
                }
                else
                {
                    pos.Set(-(parFacetoFace / 2.0), 0, 0);
                    PipeNozzle pnozzle = null;
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, pos, (new Vector(-1.0, 0, 0)),
                                                                                true, true);
                    m_PhysicalAspect.Outputs["objNozz_1"] = pnozzle;
                    // This catalog read puts port 2 data into the port 1 fields. The nozzle call
                    // below does not take them, and RunInsulation reads port 1 again, so the
                    // insulation still uses port 1 values.
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                        ref sptOffset, ref depth, true);
                    pos.Set(parFacetoFace / 2.0, 0, 0);
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, pos, (new Vector(1.0, 0, 0)),
                                                                                 true, true);
                    m_PhysicalAspect.Outputs["objNozz_2"] = pnozzle;
                }
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }
            catch (Exception )
            {
                throw;
            }

        }

        /// <summary>
        /// Builds a centre-spool bellows like the 936 builder, then adds tie-rod hardware sized
        /// from port 1's flange. There are four lugs at each end and four rods joining them, placed
        /// at ±60 and ±120 degrees about the x axis. Lug and rod sizes scale with flangeDiam and
        /// flangeThick, which fall back to the pipe diameter and 0.0001 when zero. No input goes
        /// through the zero-value check.
        /// </summary>
        private void RunPDB939(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                PipeNozzle port1Nozzle = null;
                PipeNozzle port2Nozzle = null;
                if (pipeComponent.IsModelComponent == true)
                {
                    port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                     1,
                                                                    parNpd1,
                                                                    parNpdUnitType1,
                                                                    (int)parEndPreparation1,
                                                                    (int)parScheduleThickness1,
                                                                    (int)parEndStandard1,
                                                                    (int)parPressureRating1,
                                                                    (int)parFlowDirection1,
                                                                    parId1,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(-parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(-1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                    );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                        ref sptOffset, ref depth, true);

                    port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    2,
                                                                    parNpd2,
                                                                    parNpdUnitType2,
                                                                    (int)parEndPreparation2,
                                                                    (int)parScheduleThickness2,
                                                                    (int)parEndStandard2,
                                                                    (int)parPressureRating2,
                                                                    (int)parFlowDirection2,
                                                                    parId2,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                    );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                           ref sptOffset, ref depth, true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                            ref sptOffset1, ref depth1, true);
                }
                // Core tube ObjCyl_1 with the port 1 pipe diameter; pos and pos1 are reused below
                // for the left discs.
                Position pos = new Position(-parFacetoFace / 2.0, 0, 0);
                Position pos1 = new Position(parFacetoFace / 2.0, 0, 0);
                Projection3d cyl = Graphics3D.CreateCylinder(pos, pos1, pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_1"] = (Projection3d)cyl;

                // The fallback must happen before t and the lugs are computed, because both use
                // flangeThick and flangeDiam.
                if (flangeThick == 0)
                {
                    flangeThick = 0.0001;
                }
                if (flangeDiam == 0)
                {
                    flangeDiam = pipeDiam;
                }
                // Same ring rule as the 936 builder: t = |FacetoFace - 2 x flangeThick -
                // CenterSpoolLength|/12. The defaults with a 0.02 flange give 0.003/12 = 0.00025,
                // a very fine bellows.
                double tangentDist = Math.Abs((parFacetoFace - 2 * flangeThick - 1 * parCenterSpoolLength) / 12.0); //Cal of Section Top Flange Face Thickness
                double distY = ((parPipingSpecialtyDiameter / 2.0) - tangentDist / 2.0);
                double distZ = (parFacetoFace / 2 - 3 * tangentDist / 2) - flangeThick;
                double distZt = (1 * parCenterSpoolLength / 2.0) + tangentDist / 2.0;

                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-distZ, 0, distY), new Vector(0, 1, 0),

                        tangentDist / 2.0);
                Circle3d circle2 = Graphics3D.CreateCircle(new Position(distZt, 0, distY), new Vector(0, 1, 0),

                        tangentDist / 2.0);

                // position and vec start on the left ring and are then moved to the right ring;
                // both stay on the x axis.
                Position position = new Position(-distZ, 0, 0);
                Vector vec = new Vector(-1.0, 0.0, 0.0);
                Revolution3d revolution1 = Graphics3D.CreateRevolution(circle1, vec, position, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Revolution3d)revolution1;
                position.Set(distZt, 0, 0);
                vec.Set(1, 0, 0);
                Revolution3d revolution2 = Graphics3D.CreateRevolution(circle2, vec, position, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["CurSur_1"] = (Revolution3d)revolution2;

                double distY1 = (parPipingSpecialtyDiameter) - (tangentDist / 2.0);

                pos.Set(-(distZ + tangentDist / 2), 0, 0);
                pos1.Set(-(distZ - tangentDist / 2), 0, 0);
                Projection3d cylinder1 = Graphics3D.CreateCylinder(pos, pos1, distY1, true);
                m_PhysicalAspect.Outputs["ObjCyl_2"] = (Projection3d)cylinder1;

                // One matrix serves every shift and rotation below, and each use starts from
                // SetIdentity.
                Matrix4X4 matrix = new Matrix4X4();
                //Copy code to multiply the two outputs separatly
                Collection<string> outputpipe = new Collection<string>();
                outputpipe.Add("ExpnJointBody");
                outputpipe.Add("RHSFlange");
                //Transform the multiply elements corresponding to spparation distance(twice the tangentDist)
                for (int count = 1; count <= 2; count++)
                {
                    // Uses vec and position as left by the CurSur_1 step. Both still define the x
                    // axis, so before its +2t or +4t shift the copy matches LHSFlange.
                    revolution1 = Graphics3D.CreateRevolution(circle1, vec, position, 2.0 * Math.PI, true);
                    cylinder1 = Graphics3D.CreateCylinder(pos, pos1, distY1, true);

                    double distZ1 = 2.0 * count * tangentDist;

                    matrix.SetIdentity();
                    matrix.Translate(new Vector(distZ1, 0.0, 0.0));
                    revolution1.Transform(matrix);
                    cylinder1.Transform(matrix);

                    m_PhysicalAspect.Outputs[outputpipe[count - 1]] = (Revolution3d)revolution1;
                    // The left discs are ObjCyl_3 and ObjCyl_4, after ObjCyl_1 (core) and ObjCyl_2
                    // (first left disc).
                    m_PhysicalAspect.Outputs["ObjCyl_" + (count + 2)] = (Projection3d)cylinder1;

                }
                // The first right disc is ObjCyl1_1 and the loop adds ObjCyl1_2 and ObjCyl1_3,
                // whereas the 936 builder names this disc ObjCyl_5.
                Projection3d cylinder12 = Graphics3D.CreateCylinder(new Position(distZt - tangentDist / 2, 0, 0),
                                                new Position(distZt + (tangentDist / 2), 0, 0), distY1, true);
                m_PhysicalAspect.Outputs["ObjCyl1_1"] = (Projection3d)cylinder12;

                // Code to multiply the outputs separatly
                for (int count = 1; count <= 2; count++)
                {
                    // Right copies shifted outward by 2t and 4t, written as CurSur_2 and CurSur_3.
                    revolution1 = Graphics3D.CreateRevolution(circle2, vec, position, 2.0 * Math.PI, true);
                    cylinder1 = Graphics3D.CreateCylinder(new Position(distZt - tangentDist / 2, 0, 0),
                                            new Position(distZt + (tangentDist / 2), 0, 0), distY1, true);
                    double distZ1 = 2.0 * count * tangentDist;

                    matrix.SetIdentity();
                    matrix.Translate(new Vector(distZ1, 0.0, 0.0));
                    revolution1.Transform(matrix);
                    cylinder1.Transform(matrix);
                    m_PhysicalAspect.Outputs["CurSur_" + (count + 1)] = (Revolution3d)revolution1;
                    m_PhysicalAspect.Outputs["ObjCyl1_" + (count + 1)] = (Projection3d)cylinder1;

                }
                // Lug outline: a closed rectangle in the plane x = FacetoFace/2 - 0.8 x
                // flangeThick, 0.2 x flangeDiam wide in y and spanning z from 0.45 to 0.6 x
                // flangeDiam. The fifth point repeats the first to close it. Example with
                // flangeDiam 0.2, flangeThick 0.02 and FacetoFace 0.17: x = 0.069, y ±0.02, z 0.09
                // to 0.12.
                Collection<Position> pts1 = new Collection<Position>();

                pts1.Add(new Position((0.5 * parFacetoFace) - 0.8 * flangeThick, 0.1 * flangeDiam, 0.6 * flangeDiam));
                pts1.Add(new Position((0.5 * parFacetoFace) - 0.8 * flangeThick, 0.1 * flangeDiam, 0.45 * flangeDiam));
                pts1.Add(new Position((0.5 * parFacetoFace) - 0.8 * flangeThick, -0.1 * flangeDiam, 0.45 * flangeDiam));
                pts1.Add(new Position((0.5 * parFacetoFace) - 0.8 * flangeThick, -0.1 * flangeDiam, 0.6 * flangeDiam));
                pts1.Add(new Position((0.5 * parFacetoFace) - 0.8 * flangeThick, 0.1 * flangeDiam, 0.6 * flangeDiam));

                LineString3d ls1 = Graphics3D.CreateLineString(pts1);
                Vector vec1 = new Vector(1.0, 0.0, 0.0);
                // The right lug is extruded 0.6 x flangeThick along +x, so in the example it
                // reaches x = 0.081, still inside the face at 0.085.
                Projection3d proj1 = Graphics3D.CreateProjection(ls1, vec1, 0.6 * flangeThick, true);

                Collection<Position> pts2 = new Collection<Position>();
                pts2.Add(new Position(-(0.5 * parFacetoFace - 0.8 * flangeThick), 0.1 * flangeDiam, 0.6 * flangeDiam));
                pts2.Add(new Position(-(0.5 * parFacetoFace - 0.8 * flangeThick), 0.1 * flangeDiam, 0.45 * flangeDiam));
                pts2.Add(new Position(-(0.5 * parFacetoFace - 0.8 * flangeThick), -0.1 * flangeDiam, 0.45 * flangeDiam));
                pts2.Add(new Position(-(0.5 * parFacetoFace - 0.8 * flangeThick), -0.1 * flangeDiam, 0.6 * flangeDiam));
                pts2.Add(new Position(-(0.5 * parFacetoFace - 0.8 * flangeThick), 0.1 * flangeDiam, 0.6 * flangeDiam));
                LineString3d ls2 = Graphics3D.CreateLineString(pts2);
                Vector vec2 = new Vector(-1.0, 0.0, 0.0);
                // The left lug mirrors it: the outline at x = -0.069 is extruded along -x.
                Projection3d proj2 = Graphics3D.CreateProjection(ls2, vec2, 0.6 * flangeThick, true);
                // Rotating about the x axis by 60 degrees swings both lugs off the top (+z)
                // position. The unrotated pair is never output, so lugs appear only at ±60 and
                // ±120 degrees.
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 3.0, vec1);
                proj1.Transform(matrix);
                proj2.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjBody_1"] = proj1;
                m_PhysicalAspect.Outputs["ObjBody_2"] = proj2;

                // The extrusions are rebuilt from the same outlines before each rotation, because
                // Transform changes the solid it is applied to.
                proj1 = Graphics3D.CreateProjection(ls1, vec1, 0.6 * flangeThick, true);
                proj2 = Graphics3D.CreateProjection(ls2, vec2, 0.6 * flangeThick, true);
                matrix.SetIdentity();
                matrix.Rotate(-Math.PI / 3.0, vec1);
                proj1.Transform(matrix);
                proj2.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjBody_3"] = proj1;
                m_PhysicalAspect.Outputs["ObjBody_4"] = proj2;

                proj1 = Graphics3D.CreateProjection(ls1, vec1, 0.6 * flangeThick, true);
                proj2 = Graphics3D.CreateProjection(ls2, vec2, 0.6 * flangeThick, true);
                matrix.SetIdentity();
                matrix.Rotate(-2.0 * Math.PI / 3.0, vec1);
                proj1.Transform(matrix);
                proj2.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjBody_5"] = proj1;
                m_PhysicalAspect.Outputs["ObjBody_6"] = proj2;

                proj1 = Graphics3D.CreateProjection(ls1, vec1, 0.6 * flangeThick, true);
                proj2 = Graphics3D.CreateProjection(ls2, vec2, 0.6 * flangeThick, true);
                matrix.SetIdentity();
                matrix.Rotate(2.0 * Math.PI / 3.0, vec1);
                proj1.Transform(matrix);
                proj2.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjBody_7"] = proj1;
                m_PhysicalAspect.Outputs["ObjBody_8"] = proj2;

                //Cylinder 1
                pos.Set((1.05 * parFacetoFace / 2.0), 0.0, 0.55 * flangeDiam);
                // Rod line at radius 0.55 x flangeDiam (0.11 in the example), inside the lug's
                // 0.45 to 0.6 band. It runs 1.05 x FacetoFace, so it sticks slightly past both
                // faces, and its diameter is 0.1 x flangeDiam.
                pos1.Set(-(1.05 * parFacetoFace / 2.0), 0.0, 0.55 * flangeDiam);
                cyl = Graphics3D.CreateCylinder(pos, pos1, 0.1 * flangeDiam, true);
                matrix.SetIdentity();
                // The rods take the same four angles as the lugs, and their span reaches past both
                // lug extrusions, so each rod passes through one lug at each end.
                matrix.Rotate(Math.PI / 3.0, vec1);
                cyl.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjCylinder_1"] = (Projection3d)cyl;
                //Cylinder 2
                cyl = Graphics3D.CreateCylinder(pos, pos1, 0.1 * flangeDiam, true);
                matrix.SetIdentity();
                matrix.Rotate(-Math.PI / 3.0, vec1);
                cyl.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjCylinder_2"] = (Projection3d)cyl;
                //Cylinder 3
                cyl = Graphics3D.CreateCylinder(pos, pos1, 0.1 * flangeDiam, true);
                matrix.SetIdentity();
                matrix.Rotate(-2.0 * Math.PI / 3.0, vec1);
                cyl.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjCylinder_3"] = (Projection3d)cyl;
                //Cylinder 4
                cyl = Graphics3D.CreateCylinder(pos, pos1, 0.1 * flangeDiam, true);
                matrix.SetIdentity();
                matrix.Rotate(2.0 * Math.PI / 3.0, vec1);
                cyl.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjCylinder_4"] = (Projection3d)cyl;

                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["PNoz1"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["PNoz2"] = port2Nozzle;
                }
                else
                {
                    PipeNozzle pnozzle = null;
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, (new Position(-parFacetoFace / 2.0, 0, 0)), (new Vector(-1.0, 0, 0)),
                                                                                true, true);
                    m_PhysicalAspect.Outputs["PNoz1"] = pnozzle;

                    // As in the 938 builder, port 2 data briefly replaces the port 1 fields;
                    // RunInsulation reads port 1 again before drawing.
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                                ref sptOffset, ref depth, true);
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, ((new Position(parFacetoFace / 2.0, 0, 0))), (new Vector(1.0, 0, 0)),
                                                                                true, true);
                    m_PhysicalAspect.Outputs["PNoz2"] = pnozzle;
                }
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }
            catch (Exception )
            {
                throw;
            }

        }

        /// <summary>
        /// Builds a hinged bellows: the same five rings and five discs as the 938 builder, two
        /// square end boxes of side HingeWidth, and two thin plates along the top and bottom (z)
        /// faces joining the boxes. The rings use LHSFlange, ExpnJointBody, RHSFlange, PNoz1 and
        /// PNoz2, and the nozzles go to objNozz_1 and objNozz_2.
        /// </summary>
        private void RunPDB940(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                PipeNozzle port1Nozzle = null;
                PipeNozzle port2Nozzle = null;
                if (pipeComponent.IsModelComponent == true)
                {
                    port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                     1,
                                                                    parNpd1,
                                                                    parNpdUnitType1,
                                                                    (int)parEndPreparation1,
                                                                    (int)parScheduleThickness1,
                                                                    (int)parEndStandard1,
                                                                    (int)parPressureRating1,
                                                                    (int)parFlowDirection1,
                                                                    parId1,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(-parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(-1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                   );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                        ref sptOffset, ref depth, true);

                    port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    2,
                                                                    parNpd2,
                                                                    parNpdUnitType2,
                                                                    (int)parEndPreparation2,
                                                                    (int)parScheduleThickness2,
                                                                    (int)parEndStandard2,
                                                                    (int)parPressureRating2,
                                                                    (int)parFlowDirection2,
                                                                    parId2,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                   );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                           ref sptOffset, ref depth, true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                            ref sptOffset1, ref depth1, true);
                }

                int count = 1;
                Position pos = new Position(-parFacetoFace / 2.0, 0, 0);
                Position pos1 = new Position(parFacetoFace / 2.0, 0, 0);
                Projection3d cylinder1 = Graphics3D.CreateCylinder(pos, pos1, pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_" + count] = (Projection3d)cylinder1;

                count++;
                // distX = FacetoFace/18 is the ring tube diameter and half the pitch, as in the
                // 935 default case.
                double distX = (0.5 * parFacetoFace / 9.0);
                double distY = ((parPipingSpecialtyDiameter / 2.0) - distX / 2.0);
                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-(parFacetoFace / 4.0 - distX / 2.0), 0, distY),
                                        new Vector(0, 1, 0), (distX / 2.0));
                Position posi = new Position(-(parFacetoFace / 4.0 - distX / 2.0), 0, 0);
                Vector vec = new Vector(-1.0, 0.0, 0.0);
                Revolution3d revolution1 = Graphics3D.CreateRevolution(circle1, vec, posi, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Revolution3d)revolution1;

                // distZ here is a diameter, PipingSpecialtyDiameter - distX/2, used for all five
                // discs.
                double distZ = (parPipingSpecialtyDiameter) - (distX / 2.0);
                pos.Set(-parFacetoFace / 4, 0, 0);
                pos1.Set(-(parFacetoFace / 4.0 - distX), 0, 0);
                Projection3d cylinder2 = Graphics3D.CreateCylinder(pos, pos1, distZ, true);
                m_PhysicalAspect.Outputs["ObjCyl_" + count] = (Projection3d)cylinder2;

                count++;
                string[] outputpipe = { "ExpnJointBody", "RHSFlange", "PNoz1", "PNoz2" };
                Matrix4X4 matrix = new Matrix4X4();
                // Four shifted pairs at 2, 4, 6 and 8 times distX, giving rings symmetric about
                // the origin and discs ObjCyl_3 to ObjCyl_6.
                for (int i = 1; i <= 4; i++)
                {
                    revolution1 = Graphics3D.CreateRevolution(circle1, vec, posi, 2.0 * Math.PI, true);
                    cylinder2 = Graphics3D.CreateCylinder(pos, pos1, distZ, true);

                    //Transform the multiply elements corresponding to spparation distance(distancing, ctr ctr the elements i.e 0.2)
                    double multiplyDist = (2 * i * distX);
                    matrix.SetIdentity();
                    matrix.Translate(new Vector(multiplyDist, 0.0, 0.0));
                    revolution1.Transform(matrix);
                    cylinder2.Transform(matrix);

                    m_PhysicalAspect.Outputs[outputpipe[i - 1]] = (Revolution3d)revolution1;
                    m_PhysicalAspect.Outputs["ObjCyl_" + (count)] = (Projection3d)cylinder2;
                    count++;
                }


                // End boxes between 0.35 and 0.4 of FacetoFace on each side, HingeWidth square.
                // The defaults give x 0.0595 to 0.068 and a side of 0.254.
                pos.Set(-0.4 * parFacetoFace, -parHingeWidth / 2.0, -parHingeWidth / 2.0);
                pos1.Set(-0.35 * parFacetoFace, parHingeWidth / 2.0, parHingeWidth / 2.0);
                Projection3d box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_1"] = (Projection3d)box1;

                pos.Set(0.4 * parFacetoFace, -parHingeWidth / 2.0, -parHingeWidth / 2.0);
                pos1.Set(0.35 * parFacetoFace, parHingeWidth / 2.0, parHingeWidth / 2.0);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_2"] = (Projection3d)box1;

                // Hinge plate below the axis: x from -0.4 to 0.4 of FacetoFace, 0.2 x HingeWidth
                // wide in y, and z from -0.5 to -0.4 x HingeWidth. Its outer face lines up with
                // the boxes' bottom faces, and its ends reach the boxes' outer faces.
                pos.Set(-0.4 * parFacetoFace, -0.1 * parHingeWidth, -parHingeWidth / 2.0);
                pos1.Set(0.4 * parFacetoFace, 0.1 * parHingeWidth, -0.4 * parHingeWidth);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_3"] = (Projection3d)box1;

                // Matching plate on the +z side, with z from 0.4 to 0.5 x HingeWidth.
                pos.Set(-0.4 * parFacetoFace, -0.1 * parHingeWidth, parHingeWidth / 2.0);
                pos1.Set(0.4 * parFacetoFace, 0.1 * parHingeWidth, 0.4 * parHingeWidth);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_4"] = (Projection3d)box1;
                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["objNozz_1"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["objNozz_2"] = port2Nozzle;
                }
                else
                {
                    pos.Set(-(parFacetoFace / 2.0), 0, 0);
                    PipeNozzle pnozzle = null;
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, pos, (new Vector(-1.0, 0, 0)),
                                                                                true, true);
                    m_PhysicalAspect.Outputs["objNozz_1"] = pnozzle;
                    // Port 2 data briefly replaces the port 1 fields here; RunInsulation reads
                    // port 1 again.
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                                ref sptOffset, ref depth, true);
                    pos.Set(parFacetoFace / 2.0, 0, 0);
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, pos, (new Vector(1.0, 0, 0)),
                                                                                 true, true);
                    m_PhysicalAspect.Outputs["objNozz_2"] = pnozzle;
                }
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }
            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a gimbal bellows: the same ring and disc layout as the 938 and 940 builders, two
        /// square end boxes of side GimbalWidth, a square frame at the middle, and four link
        /// plates. Links on the ±z sides tie the right box to the frame, and links on the ±y sides
        /// tie the left box to it. The nozzles again go to objNozz_1 and objNozz_2.
        /// </summary>
        private void RunPDB941(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                PipeNozzle port1Nozzle = null;
                PipeNozzle port2Nozzle = null;
                if (pipeComponent.IsModelComponent == true)
                {
                    port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    1,
                                                                    parNpd1,
                                                                    parNpdUnitType1,
                                                                    (int)parEndPreparation1,
                                                                    (int)parScheduleThickness1,
                                                                    (int)parEndStandard1,
                                                                    (int)parPressureRating1,
                                                                    (int)parFlowDirection1,
                                                                    parId1,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(-parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(-1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                    );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                        ref sptOffset, ref depth, true);

                    port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    2,
                                                                    parNpd2,
                                                                    parNpdUnitType2,
                                                                    (int)parEndPreparation2,
                                                                    (int)parScheduleThickness2,
                                                                    (int)parEndStandard2,
                                                                    (int)parPressureRating2,
                                                                    (int)parFlowDirection2,
                                                                    parId2,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                    );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                           ref sptOffset, ref depth, true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                            ref sptOffset1, ref depth1, true);
                }
                Position pos = new Position(-parFacetoFace / 2.0, 0, 0);
                Position pos1 = new Position(parFacetoFace / 2.0, 0, 0);
                Projection3d cylinder1 = Graphics3D.CreateCylinder(pos, pos1, pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_1"] = (Projection3d)cylinder1;

                // distX = FacetoFace/18, as in the 940 builder; distZ below is the disc diameter.
                double distX = (0.5 * parFacetoFace / 9.0);
                double distY = ((parPipingSpecialtyDiameter / 2.0) - distX / 2.0);
                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-(parFacetoFace / 4.0 - distX / 2.0), 0, distY),
                                        new Vector(0, 1, 0), distX / 2.0);
                Position position = new Position(-(parFacetoFace / 4.0 - distX / 2.0), 0, 0);
                Vector vec = new Vector(-1.0, 0.0, 0.0);
                Revolution3d revolution1 = Graphics3D.CreateRevolution(circle1, vec, position, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Revolution3d)revolution1;

                double distZ = (parPipingSpecialtyDiameter) - (distX / 2.0);
                pos.Set(-parFacetoFace / 4, 0, 0);
                pos1.Set(-(parFacetoFace / 4.0 - distX), 0, 0);
                Projection3d cylinder2 = Graphics3D.CreateCylinder(pos, pos1, distZ, true);
                m_PhysicalAspect.Outputs["ObjCyl_2"] = (Projection3d)cylinder2;

                string[] outputpipe = { "ExpnJointBody", "RHSFlange", "PNoz1", "PNoz2" };
                Matrix4X4 matrix = new Matrix4X4();
                for (int i = 1; i <= 4; i++)
                {
                    revolution1 = Graphics3D.CreateRevolution(circle1, vec, position, 2.0 * Math.PI, true);
                    cylinder2 = Graphics3D.CreateCylinder(pos, pos1, distZ, true);

                    //Transform the multiply elements corresponding to spparation distance(distancing, ctr ctr the elements i.e 0.2)
                    double multiplyDist = (2 * i * distX);
                    matrix.SetIdentity();
                    matrix.Translate(new Vector(multiplyDist, 0.0, 0.0));
                    revolution1.Transform(matrix);
                    cylinder2.Transform(matrix);

                    m_PhysicalAspect.Outputs[outputpipe[i - 1]] = (Revolution3d)revolution1;
                    // Disc names are computed as i + 2, giving ObjCyl_3 to ObjCyl_6 without a
                    // running counter.
                    m_PhysicalAspect.Outputs["ObjCyl_" + (i + 2)] = (Projection3d)cylinder2;
                }


                // End boxes between 0.35 and 0.4 of FacetoFace on each side, GimbalWidth square.
                pos.Set(-0.4 * parFacetoFace, -parGimbalWidth / 2.0, -parGimbalWidth / 2.0);
                pos1.Set(-0.35 * parFacetoFace, parGimbalWidth / 2.0, parGimbalWidth / 2.0);
                Projection3d box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_1"] = (Projection3d)box1;

                pos.Set(0.4 * parFacetoFace, -parGimbalWidth / 2.0, -parGimbalWidth / 2.0);
                pos1.Set(0.35 * parFacetoFace, parGimbalWidth / 2.0, parGimbalWidth / 2.0);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_2"] = (Projection3d)box1;

                // Links 3 and 4 run from -0.05 to 0.4 of FacetoFace on the -z and +z sides, with z
                // between 0.4 and 0.5 of GimbalWidth, joining the centre frame to the right box.
                pos.Set(-0.05 * parFacetoFace, -0.1 * parGimbalWidth, -parGimbalWidth / 2.0);
                pos1.Set(0.4 * parFacetoFace, 0.1 * parGimbalWidth, -0.4 * parGimbalWidth);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_3"] = (Projection3d)box1;

                pos.Set(-0.05 * parFacetoFace, -0.1 * parGimbalWidth, parGimbalWidth / 2.0);
                pos1.Set(0.4 * parFacetoFace, 0.1 * parGimbalWidth, 0.4 * parGimbalWidth);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_4"] = (Projection3d)box1;

                // Links 5 and 6 run from -0.4 to 0.05 of FacetoFace on the -y and +y sides,
                // joining the left box to the frame.
                pos.Set(0.05 * parFacetoFace, -parGimbalWidth / 2.0, -0.1 * parGimbalWidth);
                pos1.Set(-0.4 * parFacetoFace, -0.4 * parGimbalWidth, 0.1 * parGimbalWidth);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_5"] = (Projection3d)box1;

                pos.Set(0.05 * parFacetoFace, parGimbalWidth / 2.0, -0.1 * parGimbalWidth);
                pos1.Set(-0.4 * parFacetoFace, 0.4 * parGimbalWidth, 0.1 * parGimbalWidth);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_6"] = (Projection3d)box1;

                // Boxes 7 to 10 are the four sides of a square frame, 0.1 x FacetoFace thick in x
                // and 0.1 x GimbalWidth deep, with an outer size of GimbalWidth. Defaults: x
                // within ±0.0085, and sides between 0.1016 and 0.127 from the axis.
                pos.Set(-0.05 * parFacetoFace, parGimbalWidth / 2.0, -0.5 * parGimbalWidth);
                pos1.Set(0.05 * parFacetoFace, 0.4 * parGimbalWidth, 0.5 * parGimbalWidth);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_7"] = (Projection3d)box1;

                pos.Set(-0.05 * parFacetoFace, -parGimbalWidth / 2.0, -0.5 * parGimbalWidth);
                pos1.Set(0.05 * parFacetoFace, -0.4 * parGimbalWidth, 0.5 * parGimbalWidth);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_8"] = (Projection3d)box1;

                pos.Set(-0.05 * parFacetoFace, -0.5 * parGimbalWidth, parGimbalWidth / 2.0);
                pos1.Set(0.05 * parFacetoFace, 0.5 * parGimbalWidth, 0.4 * parGimbalWidth);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_9"] = (Projection3d)box1;

                pos.Set(-0.05 * parFacetoFace, -0.5 * parGimbalWidth, -parGimbalWidth / 2.0);
                pos1.Set(0.05 * parFacetoFace, 0.5 * parGimbalWidth, -0.4 * parGimbalWidth);
                box1 = Graphics3D.CreateBox(pos, pos1);
                m_PhysicalAspect.Outputs["ObjBox_10"] = (Projection3d)box1;

                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["objNozz_1"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["objNozz_2"] = port2Nozzle;
                }
                else
                {
                    pos.Set(-(parFacetoFace / 2.0), 0, 0);
                    PipeNozzle pnozzle = null;
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, pos, (new Vector(-1.0, 0, 0)),
                                                                                true, true);
                    m_PhysicalAspect.Outputs["objNozz_1"] = pnozzle;
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                                ref sptOffset, ref depth, true);
                    pos.Set(parFacetoFace / 2.0, 0, 0);
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, pos, (new Vector(1.0, 0, 0)),
                                                                                 true, true);
                    m_PhysicalAspect.Outputs["objNozz_2"] = pnozzle;
                }
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }

            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Builds an elbow-shaped joint. Port 1 lies on the x axis at -Face1toCenter facing -x, and
        /// port 2 on the y axis at -Face2toCenter facing -y. It rewrites FacetoFace as 2 x
        /// Face1toCenter and CenterSpoolLength as 2 x Face2toCenter, then draws the spool-style
        /// bellows along x, flange boxes at both x ends, four tie rods, and a quarter-turn bend
        /// tube CurSur_4. The rewritten FacetoFace stays in the field for RunInsulation.
        /// </summary>
        private void RunPDB942(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // These four inputs go through the shared zero-value check. FacetoFace is not in
                // the list; it is recomputed from Face1toCenter below.
                UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter", "PipingSpecialtyDiameter", "FlangeWidth");
                PipeNozzle port1Nozzle = null;
                PipeNozzle port2Nozzle = null;

                if (pipeComponent.IsModelComponent == true)
                {
                    port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                     1,
                                                                    parNpd1,
                                                                    parNpdUnitType1,
                                                                    (int)parEndPreparation1,
                                                                    (int)parScheduleThickness1,
                                                                    (int)parEndStandard1,
                                                                    (int)parPressureRating1,
                                                                    (int)parFlowDirection1,
                                                                    parId1,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(-parFace1toCenter, 0, 0),
                                                                    new Vector(-1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                   );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                        ref sptOffset, ref depth, true);

                    // Port 2 lies on the -y axis, not on x, so this builder's two ports are at
                    // right angles.
                    port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    2,
                                                                    parNpd2,
                                                                    parNpdUnitType2,
                                                                    (int)parEndPreparation2,
                                                                    (int)parScheduleThickness2,
                                                                    (int)parEndStandard2,
                                                                    (int)parPressureRating2,
                                                                    (int)parFlowDirection2,
                                                                    parId2,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(0, -parFace2toCenter, 0),
                                                                    new Vector(0, -1.0, 0),
                                                                    true,
                                                                    true
                                                                   );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                           ref sptOffset, ref depth, true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                            ref sptOffset1, ref depth1, true);
                }
                // Overwrites the FacetoFace field. With the default Face1toCenter of 0.1778,
                // FacetoFace becomes 0.3556, and the core tube spans -0.1778 to 0.1778.
                parFacetoFace = 2 * parFace1toCenter;

                Projection3d cyl = Graphics3D.CreateCylinder(new Position(-parFacetoFace / 2.0, 0, 0), new Position(parFacetoFace / 2.0, 0, 0),
                                                    pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_1"] = (Projection3d)cyl;
                // Likewise, CenterSpoolLength becomes 2 x Face2toCenter, which is 0.2032 with the
                // default 0.1016.
                parCenterSpoolLength = 2 * parFace2toCenter;
                // t follows the sign of the bracket here. With the defaults and flangeThick 0.02:
                // (0.3556 - 0.04 - 0.2032)/12 = 0.0093667, giving distZ = 0.14375 and distZt =
                // 0.1062833.
                double tangentDist = ((parFacetoFace - 2 * flangeThick) - 1 * parCenterSpoolLength) / 12.0; //Cal of Section Top Flange Face Thickness

                double distY = ((parPipingSpecialtyDiameter / 2.0) - tangentDist / 2.0);

                double distZ = (parFacetoFace / 2 - 3 * tangentDist / 2) - flangeThick;

                double distZt = (parCenterSpoolLength / 2.0) + tangentDist / 2.0;

                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-distZ, 0, distY), new Vector(0, 1, 0),
                        tangentDist / 2.0);
                Circle3d circle2 = Graphics3D.CreateCircle(new Position(distZt, 0, distY), new Vector(0, 1, 0),
                        tangentDist / 2.0);

                // Left ring about the x axis (direction -x through -distZ) and right ring about
                // the same axis (direction +x through distZt).
                Revolution3d revolution1 = Graphics3D.CreateRevolution(circle1, new Vector(-1, 0, 0), new Position(-distZ, 0, 0), 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Revolution3d)revolution1;

                Revolution3d revolution2 = Graphics3D.CreateRevolution(circle2, new Vector(1, 0, 0), new Position(distZt, 0, 0), 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["CurSur_1"] = (Revolution3d)revolution2;

                double distY1 = (parPipingSpecialtyDiameter) - (tangentDist / 2.0);

                Projection3d cylinder1 = Graphics3D.CreateCylinder(new Position(-(distZ + tangentDist / 2), 0, 0),
                            new Position(-(distZ - tangentDist / 2), 0, 0), distY1, true);
                m_PhysicalAspect.Outputs["ObjCyl_2"] = (Projection3d)cylinder1;

                Collection<string> outputpipe = new Collection<string>();
                outputpipe.Add("ExpnJointBody");
                outputpipe.Add("RHSFlange");
                Matrix4X4 matrix = new Matrix4X4();
                Revolution3d revolution = null;
                Projection3d cylinder = null;

                //Copy code to multiply the two outputs separatly
                for (int count = 1; count <= 2; count++)
                {
                    // The copies revolve circle1 about an axis through (distZt,0,0) along +x. That
                    // is still the x axis, so each copy equals LHSFlange before its +2t or +4t
                    // shift, placing ExpnJointBody and RHSFlange at -distZ + 2t and -distZ + 4t.
                    revolution = Graphics3D.CreateRevolution(circle1, new Vector(1, 0, 0), new Position(distZt, 0, 0), 2.0 * Math.PI, true);
                    cylinder = Graphics3D.CreateCylinder(new Position(-(distZ + tangentDist / 2), 0, 0),
                            new Position(-(distZ - tangentDist / 2), 0, 0), distY1, true);

                    double distZ1 = 2.0 * count * tangentDist; //Transform the multiply elements corresponding to spparation distance
                    matrix.SetIdentity();
                    matrix.Translate(new Vector(distZ1, 0.0, 0.0));
                    revolution.Transform(matrix);
                    cylinder.Transform(matrix);
                    m_PhysicalAspect.Outputs[outputpipe[count - 1]] = (Revolution3d)revolution;
                    m_PhysicalAspect.Outputs["ObjCyl_" + (count + 2)] = (Projection3d)cylinder;

                }

                // First right disc, written straight to ObjCyl1_1; the loop then adds ObjCyl1_2
                // and ObjCyl1_3.
                m_PhysicalAspect.Outputs["ObjCyl1_1"] = (Projection3d)Graphics3D.CreateCylinder(new Position(distZt - tangentDist / 2, 0, 0),
                                new Position(distZt + tangentDist / 2, 0, 0), distY1, true);

                // Code to multiply the outputs separatly
                for (int count = 1; count <= 2; count++)
                {
                    revolution = Graphics3D.CreateRevolution(circle2, new Vector(1, 0, 0), new Position(distZt, 0, 0), 2.0 * Math.PI, true);
                    cylinder = Graphics3D.CreateCylinder(new Position(distZt - tangentDist / 2, 0, 0),
                                    new Position(distZt + tangentDist / 2, 0, 0), distY1, true);

                    double distZ1 = 2.0 * count * tangentDist;
                    matrix.SetIdentity();
                    matrix.Translate(new Vector(distZ1, 0.0, 0.0));
                    revolution.Transform(matrix);
                    cylinder.Transform(matrix);
                    m_PhysicalAspect.Outputs["CurSur_" + (count + 1)] = (Revolution3d)revolution;
                    m_PhysicalAspect.Outputs["ObjCyl1_" + (count + 1)] = (Projection3d)cylinder;

                }

                // Flange boxes FlangeWidth square at each x end, from 0.45 to 0.5 of FacetoFace.
                // The left box's outer face is at port 1's face, and the right box's is at its
                // mirror point.
                Position pos = new Position(parFacetoFace / 2.0, -parFlangeWidth / 2.0, -parFlangeWidth / 2.0);
                Position pos1 = new Position(0.45 * parFacetoFace, parFlangeWidth / 2.0, parFlangeWidth / 2.0);
                m_PhysicalAspect.Outputs["ObjBox_1"] = (Projection3d)Graphics3D.CreateBox(pos, pos1);

                pos.Set(-parFacetoFace / 2.0, -parFlangeWidth / 2.0, -parFlangeWidth / 2.0);
                pos1.Set(-0.45 * parFacetoFace, parFlangeWidth / 2.0, parFlangeWidth / 2.0);
                m_PhysicalAspect.Outputs["ObjBox_2"] = (Projection3d)Graphics3D.CreateBox(pos, pos1);

                // Four tie rods of diameter 0.1 x FlangeWidth at (±0.4, ±0.4) x FlangeWidth, each
                // running 1.05 x FacetoFace so it sticks past both boxes.
                pos.Set(1.05 * parFacetoFace / 2.0, -0.4 * parFlangeWidth, -0.4 * parFlangeWidth);
                pos1.Set(-1.05 * parFacetoFace / 2.0, -0.4 * parFlangeWidth, -0.4 * parFlangeWidth);
                m_PhysicalAspect.Outputs["ObjCylinder_1"] = (Projection3d)Graphics3D.CreateCylinder(pos, pos1, 0.1 * parFlangeWidth, true);

                pos.Set(1.05 * parFacetoFace / 2.0, 0.4 * parFlangeWidth, 0.4 * parFlangeWidth);
                pos1.Set(-1.05 * parFacetoFace / 2.0, 0.4 * parFlangeWidth, 0.4 * parFlangeWidth);
                m_PhysicalAspect.Outputs["ObjCylinder_2"] = (Projection3d)Graphics3D.CreateCylinder(pos, pos1, 0.1 * parFlangeWidth, true);

                pos.Set(1.05 * parFacetoFace / 2.0, 0.4 * parFlangeWidth, -0.4 * parFlangeWidth);
                pos1.Set(-1.05 * parFacetoFace / 2.0, 0.4 * parFlangeWidth, -0.4 * parFlangeWidth);
                m_PhysicalAspect.Outputs["ObjCylinder_3"] = (Projection3d)Graphics3D.CreateCylinder(pos, pos1, 0.1 * parFlangeWidth, true);

                pos.Set(1.05 * parFacetoFace / 2.0, -0.4 * parFlangeWidth, 0.4 * parFlangeWidth);
                pos1.Set(-1.05 * parFacetoFace / 2.0, -0.4 * parFlangeWidth, 0.4 * parFlangeWidth);
                m_PhysicalAspect.Outputs["ObjCylinder_4"] = (Projection3d)Graphics3D.CreateCylinder(pos, pos1, 0.1 * parFlangeWidth, true);

                // Bend tube: a circle of the port 1 pipe radius, centred at (-Face2toCenter, 0, 0)
                // in a plane normal to x, swept a quarter turn about a line parallel to z through
                // (-Face2toCenter, -Face2toCenter, 0). The circle centre is Face2toCenter from
                // that line, so the tube's bend radius equals Face2toCenter.
                double bendRadius = parFace2toCenter;
                Circle3d bendCircle = Graphics3D.CreateCircle(new Position(-bendRadius, 0, 0), new Vector(-1, 0, 0), pipeDiam / 2.0);
                m_PhysicalAspect.Outputs["CurSur_4"] = (Revolution3d)Graphics3D.CreateRevolution(bendCircle, new Vector(0, 0, -1),
                        new Position(-parFace2toCenter, -parFace2toCenter, 0), (0.5 * Math.PI), true);

                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["PNoz1"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["PNoz2"] = port2Nozzle;
                }
                else
                {
                    m_PhysicalAspect.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1,
                                    (new Position(-parFace1toCenter, 0, 0)), (new Vector(-1.0, 0, 0)),
                                    true, true);

                    m_PhysicalAspect.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                                        ((new Position(0, -parFace2toCenter, 0))), (new Vector(0, -1.0, 0)),
                                        true, true);
                }
                // RunInsulation reads partDataBasis 942 and builds its own elbow-shaped insulation
                // from the same Face1toCenter and Face2toCenter.
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }

            catch (Exception )
            {
                throw;
            }

        }

        /// <summary>
        /// Builds a bellows with three small rings near each end and a middle bellows of four rings
        /// at twice the diameter. It adds four square plates and eight rods, all sized as fixed
        /// fractions of FacetoFace and PipingSpecialtyDiameter, and the ring size dx is
        /// FacetoFace/34. Port 1 is published as objNozz_1 and port 2 as PNoz2, because PNoz1 holds
        /// the first middle ring. No input goes through the zero-value check.
        /// </summary>
        private void RunPDB943(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                int count = 1;
                PipeNozzle port1Nozzle = null;
                PipeNozzle port2Nozzle = null;

                if (pipeComponent.IsModelComponent == true)
                {
                    port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    1,
                                                                    parNpd1,
                                                                    parNpdUnitType1,
                                                                    (int)parEndPreparation1,
                                                                    (int)parScheduleThickness1,
                                                                    (int)parEndStandard1,
                                                                    (int)parPressureRating1,
                                                                    (int)parFlowDirection1,
                                                                    parId1,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(-parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(-1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                   );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                        ref sptOffset, ref depth, true);

                    port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    2,
                                                                    parNpd2,
                                                                    parNpdUnitType2,
                                                                    (int)parEndPreparation2,
                                                                    (int)parScheduleThickness2,
                                                                    (int)parEndStandard2,
                                                                    (int)parPressureRating2,
                                                                    (int)parFlowDirection2,
                                                                    parId2,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                   );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                           ref sptOffset, ref depth, true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                            ref sptOffset1, ref depth1, true);
                }

                Position pos = new Position(-parFacetoFace / 2.0, 0, 0);
                Position pos1 = new Position(parFacetoFace / 2.0, 0, 0);
                Projection3d cylinder1 = Graphics3D.CreateCylinder(pos, pos1, pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_" + count] = (Projection3d)cylinder1;

                count++;
                // Hd is half of FacetoFace and dx is one seventeenth of Hd, so dx = 0.005 with the
                // default 0.17. dx is both the ring tube diameter and half the ring pitch.
                double Hd = 0.5 * parFacetoFace, dx = Hd / 17.000;
                double distY = ((parPipingSpecialtyDiameter / 2.0) - dx / 2.0);
                // tdist places the left ring group, x places the right group, and tdist1 = 0.05 x
                // FacetoFace is the plate thickness. Defaults: tdist = 0.0715 and x = 0.0535. The
                // left rings sit at -0.0715, -0.0615 and -0.0515, and the right rings at 0.0535,
                // 0.0635 and 0.0735.
                double tdist = (0.45 * parFacetoFace - dx), x = (0.3 * parFacetoFace + (dx / 2.00)), tdist1 = (0.05 * parFacetoFace);

                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-tdist, 0, distY),
                        new Vector(0, 1, 0), dx / 2.0);
                Circle3d circle2 = Graphics3D.CreateCircle(new Position(x, 0, distY),
                        new Vector(0, 1, 0), dx / 2.0);

                Position position = new Position(-tdist, 0, 0);
                Vector vec = new Vector(-1.0, 0.0, 0.0);
                // LHSFlange is the first left ring. CurSur_1 is the first right ring, built after
                // position and vec move to x on the x axis.
                Revolution3d revolution1 = Graphics3D.CreateRevolution(circle1, vec, position, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Revolution3d)revolution1;
                position.Set(x, 0, 0);
                vec.Set(1, 0, 0);
                Revolution3d revolution2 = Graphics3D.CreateRevolution(circle2, vec, position, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["CurSur_1"] = (Revolution3d)revolution2;

                double distY1 = (parPipingSpecialtyDiameter) - (dx / 2.0);

                pos.Set(-(tdist + dx / 2), 0, 0);
                pos1.Set(-(tdist - dx / 2), 0, 0);
                Projection3d cylinder2 = Graphics3D.CreateCylinder(pos, pos1, distY1, true);
                m_PhysicalAspect.Outputs["ObjCyl_" + count] = (Projection3d)cylinder2;
                count++;

                //Copy code to multiply the two outputs separatly
                Collection<string> outputpipe = new Collection<string>();
                outputpipe.Add("ExpnJointBody");
                outputpipe.Add("RHSFlange");
                Matrix4X4 matrix = new Matrix4X4();
                //Transform the multiply elements corresponding to spparation distance(twice the tangentDist)
                for (int i = 1; i <= 2; i++)
                {
                    // Left copies revolve circle1 about the x axis as currently set by vec and
                    // position, then shift by 2dx and 4dx. They become ExpnJointBody and
                    // RHSFlange, with discs ObjCyl_3 and ObjCyl_4.
                    revolution1 = Graphics3D.CreateRevolution(circle1, vec, position, 2.0 * Math.PI, true);
                    cylinder2 = Graphics3D.CreateCylinder(pos, pos1, distY1, true);
                    double distZ1 = 2.0 * i * dx;
                    matrix.SetIdentity();
                    matrix.Translate(new Vector(distZ1, 0.0, 0.0));
                    revolution1.Transform(matrix);
                    cylinder2.Transform(matrix);

                    m_PhysicalAspect.Outputs[outputpipe[i - 1]] = (Revolution3d)revolution1;
                    m_PhysicalAspect.Outputs["ObjCyl_" + (count)] = (Projection3d)cylinder2;
                    count++;
                }

                // Right disc centred on x and dx long; pos and pos1 keep these values for the
                // copies below.
                pos.Set((x - (dx / 2.0)), 0, 0);
                pos1.Set((x + (dx / 2.0)), 0, 0);
                Projection3d cylinder12 = Graphics3D.CreateCylinder(pos, pos1, distY1, true);
                m_PhysicalAspect.Outputs["ObjCyl1_1"] = (Projection3d)cylinder12;

                // Code to multiply the outputs separatly
                for (int i = 1; i <= 2; i++)
                {
                    // Right copies go to CurSur_2 and CurSur_3, with discs ObjCyl1_2 and
                    // ObjCyl1_3.
                    revolution1 = Graphics3D.CreateRevolution(circle2, vec, position, 2.0 * Math.PI, true);
                    cylinder2 = Graphics3D.CreateCylinder(pos, pos1, distY1, true);
                    double distZ1 = 2 * i * dx;
                    matrix.SetIdentity();
                    matrix.Translate(new Vector(distZ1, 0.0, 0.0));
                    revolution1.Transform(matrix);
                    cylinder2.Transform(matrix);

                    m_PhysicalAspect.Outputs["CurSur_" + (i + 1)] = (Revolution3d)revolution1;
                    m_PhysicalAspect.Outputs["ObjCyl1_" + (i + 1)] = (Projection3d)cylinder2;
                }

                // Middle bellows: tdist is reset to 0.1 x FacetoFace - dx, and the ring centre
                // radius becomes PipingSpecialtyDiameter - dx/2. These rings therefore reach a
                // radius of PipingSpecialtyDiameter, twice that of the end rings. Defaults: first
                // ring at -0.012, centre radius 0.1245.
                tdist = (0.1 * parFacetoFace - dx);
                distY = ((2.0 * parPipingSpecialtyDiameter / 2.0) - dx / 2.0);
                circle1 = Graphics3D.CreateCircle(new Position(-tdist, 0, distY),
                        new Vector(0, 1, 0), dx / 2.0);
                position.Set(-tdist, 0, 0);
                vec.Set(-1, 0, 0);
                revolution1 = Graphics3D.CreateRevolution(circle1, vec, position, 2.0 * Math.PI, true);
                m_PhysicalAspect.Outputs["PNoz1"] = (Revolution3d)revolution1;

                // Middle disc diameter 2 x PipingSpecialtyDiameter - dx/2, which is 0.2515 with
                // the defaults.
                distY1 = (2.0 * parPipingSpecialtyDiameter) - (dx / 2.0);
                pos.Set(-(tdist + dx / 2), 0, 0);
                pos1.Set(-(tdist - dx / 2), 0, 0);
                cylinder2 = Graphics3D.CreateCylinder(pos, pos1, distY1, true);
                m_PhysicalAspect.Outputs["ObjCyl_" + count] = (Projection3d)cylinder2;
                count++;

                // Three more middle rings, shifted 2dx, 4dx and 6dx; the defaults place them at
                // -0.002, 0.008 and 0.018. They are named ObjCur_1 to ObjCur_3, and their discs
                // continue the ObjCyl_ count.
                for (int i = 1; i <= 3; i++)
                {
                    revolution1 = Graphics3D.CreateRevolution(circle1, vec, position, 2.0 * Math.PI, true);
                    cylinder2 = Graphics3D.CreateCylinder(pos, pos1, distY1, true);
                    double distZ1 = 2 * i * dx;
                    matrix.SetIdentity();
                    matrix.Translate(new Vector(distZ1, 0.0, 0.0));
                    revolution1.Transform(matrix);
                    cylinder2.Transform(matrix);

                    m_PhysicalAspect.Outputs["ObjCur_" + i] = (Revolution3d)revolution1;
                    m_PhysicalAspect.Outputs["ObjCyl_" + (count)] = (Projection3d)cylinder2;
                    count++;
                }

                // Plate outline: a closed square of side 2.5 x PipingSpecialtyDiameter in the
                // plane x = -FacetoFace/2; the last point repeats the first.
                Collection<Position> pts1 = new Collection<Position>();

                pts1.Add(new Position(-0.5 * parFacetoFace, 1.25 * parPipingSpecialtyDiameter, 1.25 * parPipingSpecialtyDiameter));
                pts1.Add(new Position(-0.5 * parFacetoFace, -1.25 * parPipingSpecialtyDiameter, 1.25 * parPipingSpecialtyDiameter));
                pts1.Add(new Position(-0.5 * parFacetoFace, -1.25 * parPipingSpecialtyDiameter, -1.25 * parPipingSpecialtyDiameter));
                pts1.Add(new Position(-0.5 * parFacetoFace, 1.25 * parPipingSpecialtyDiameter, -1.25 * parPipingSpecialtyDiameter));
                pts1.Add(new Position(-0.5 * parFacetoFace, 1.25 * parPipingSpecialtyDiameter, 1.25 * parPipingSpecialtyDiameter));

                LineString3d ls1 = Graphics3D.CreateLineString(pts1);
                Vector vec1 = new Vector(1.0, 0.0, 0.0);
                // ObjBox_1 extrudes the square by tdist1 along +x, spanning -0.5 to -0.45 of
                // FacetoFace.
                Projection3d proj1 = Graphics3D.CreateProjection(ls1, vec1, tdist1, true);
                m_PhysicalAspect.Outputs["ObjBox_1"] = (Projection3d)proj1;

                // ObjBox_2 is the same plate turned 45 degrees about the x axis and moved 0.35 x
                // FacetoFace, spanning -0.15 to -0.1 of FacetoFace. The turn is about x and the
                // move is along x, so their order does not change the result.
                proj1 = Graphics3D.CreateProjection(ls1, vec1, tdist1, true);
                matrix.SetIdentity();
                vec1.Set(1, 0, 0);
                matrix.Rotate(Math.PI / 4.0, vec1);
                vec1.Set(0.35 * parFacetoFace, 0.0, 0.0);
                matrix.Translate(vec1);
                proj1.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjBox_2"] = (Projection3d)proj1;

                // vec1 now holds (0.35 x FacetoFace, 0, 0) but still points along +x, so the
                // extrusion direction is unchanged. ObjBox_3 is moved 0.6 x FacetoFace without
                // turning, spanning 0.1 to 0.15 of FacetoFace.
                proj1 = Graphics3D.CreateProjection(ls1, vec1, tdist1, true);
                matrix.SetIdentity();
                vec1.Set(0.6 * parFacetoFace, 0.0, 0.0);
                matrix.Translate(vec1);
                proj1.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjBox_3"] = (Projection3d)proj1;

                // ObjBox_4 is turned 45 degrees about vec1, which still lies along x, and moved
                // 0.95 x FacetoFace, so it ends at +FacetoFace/2.
                proj1 = Graphics3D.CreateProjection(ls1, vec1, tdist1, true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 4.0, vec1);
                vec1.Set(0.95 * parFacetoFace, 0.0, 0.0);
                matrix.Translate(vec1);
                proj1.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjBox_4"] = (Projection3d)proj1;

                // Each rod pair has one rod at a corner (±0.95, ±0.95) x PipingSpecialtyDiameter
                // spanning -0.5 to 0.2 of FacetoFace. An identical copy is turned 45 degrees about
                // x and moved 0.3 x FacetoFace, spanning -0.2 to 0.5. The turn puts the copy on a
                // y or z axis at radius 0.95 x sqrt 2, about 1.34 x PipingSpecialtyDiameter.
                pos.Set(-0.5 * parFacetoFace, 0.95 * parPipingSpecialtyDiameter, 0.95 * parPipingSpecialtyDiameter);
                pos1.Set(0.2 * parFacetoFace, 0.95 * parPipingSpecialtyDiameter, 0.95 * parPipingSpecialtyDiameter);
                // cylinder stays where it is drawn; proj1 is the second, identical solid that gets
                // turned and moved.
                Projection3d cylinder = Graphics3D.CreateCylinder(pos, pos1, 0.08 * parPipingSpecialtyDiameter, true);
                proj1 = Graphics3D.CreateCylinder(pos, pos1, 0.08 * parPipingSpecialtyDiameter, true);
                m_PhysicalAspect.Outputs["ObjCylinder_1"] = (Projection3d)cylinder;

                // vec1 holds (0.95 x FacetoFace, 0, 0) from the ObjBox_4 step here, still an x
                // direction, so the turn is about the x axis.
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 4.0, vec1);
                vec1.Set(0.3 * parFacetoFace, 0.0, 0.0);
                matrix.Translate(vec1);
                proj1.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjCylinder_2"] = (Projection3d)proj1;

                pos.Set(-0.5 * parFacetoFace, -0.95 * parPipingSpecialtyDiameter, 0.95 * parPipingSpecialtyDiameter);
                pos1.Set(0.2 * parFacetoFace, -0.95 * parPipingSpecialtyDiameter, 0.95 * parPipingSpecialtyDiameter);
                cylinder = Graphics3D.CreateCylinder(pos, pos1, 0.08 * parPipingSpecialtyDiameter, true);
                proj1 = Graphics3D.CreateCylinder(pos, pos1, 0.08 * parPipingSpecialtyDiameter, true);
                m_PhysicalAspect.Outputs["ObjCylinder_3"] = (Projection3d)cylinder;

                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 4.0, vec1);
                vec1.Set(0.3 * parFacetoFace, 0.0, 0.0);
                matrix.Translate(vec1);
                proj1.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjCylinder_4"] = (Projection3d)proj1;

                pos.Set(-0.5 * parFacetoFace, 0.95 * parPipingSpecialtyDiameter, -0.95 * parPipingSpecialtyDiameter);
                pos1.Set(0.2 * parFacetoFace, 0.95 * parPipingSpecialtyDiameter, -0.95 * parPipingSpecialtyDiameter);
                cylinder = Graphics3D.CreateCylinder(pos, pos1, 0.08 * parPipingSpecialtyDiameter, true);
                proj1 = Graphics3D.CreateCylinder(pos, pos1, 0.08 * parPipingSpecialtyDiameter, true);
                m_PhysicalAspect.Outputs["ObjCylinder_5"] = (Projection3d)cylinder;

                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 4.0, vec1);
                vec1.Set(0.3 * parFacetoFace, 0.0, 0.0);
                matrix.Translate(vec1);
                proj1.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjCylinder_6"] = (Projection3d)proj1;

                pos.Set(-0.5 * parFacetoFace, -0.95 * parPipingSpecialtyDiameter, -0.95 * parPipingSpecialtyDiameter);
                pos1.Set(0.2 * parFacetoFace, -0.95 * parPipingSpecialtyDiameter, -0.95 * parPipingSpecialtyDiameter);
                cylinder = Graphics3D.CreateCylinder(pos, pos1, 0.08 * parPipingSpecialtyDiameter, true);
                proj1 = Graphics3D.CreateCylinder(pos, pos1, 0.08 * parPipingSpecialtyDiameter, true);
                m_PhysicalAspect.Outputs["ObjCylinder_7"] = (Projection3d)cylinder;

                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 4.0, vec1);
                vec1.Set(0.3 * parFacetoFace, 0.0, 0.0);
                matrix.Translate(vec1);
                proj1.Transform(matrix);
                m_PhysicalAspect.Outputs["ObjCylinder_8"] = (Projection3d)proj1;
                // Port 1 is published as objNozz_1 and port 2 as PNoz2, because PNoz1 already
                // holds the first middle ring.
                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["objNozz_1"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["PNoz2"] = port2Nozzle;
                }
                else
                {
                    PipeNozzle pnozzle = null;
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, (new Position(-parFacetoFace / 2.0, 0, 0)), (new Vector(-1.0, 0, 0)),
                                                                                true, true);
                    m_PhysicalAspect.Outputs["objNozz_1"] = pnozzle;
                    // As in the 938 builder, port 2 data briefly replaces the port 1 fields;
                    // RunInsulation reads port 1 again.
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                                ref sptOffset, ref depth, true);
                    pnozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, (new Position(parFacetoFace / 2.0, 0, 0)), (new Vector(1.0, 0, 0)),
                                                                                 true, true);
                    m_PhysicalAspect.Outputs["PNoz2"] = pnozzle;
                }
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }

            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the same four-port casing joint as the 937 builder, but without zero checks: core
        /// tube, casing cylinder twice the pipe diameter over OuterCasingLength, purge port 3 and
        /// drain port 4. Here the dynamic ports are created before zero drain offsets are replaced
        /// by the purge offsets, so port 4 is repositioned afterwards. Only ports 1 and 2 are
        /// passed to RunInsulation.
        /// </summary>
        private void RunPDB944(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                PipeNozzle port1Nozzle = null;
                PipeNozzle port2Nozzle = null;
                PipeNozzle port3Nozzle = null;
                PipeNozzle port4Nozzle = null;

                if (pipeComponent.IsModelComponent == true)
                {
                    port1Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                    1,
                                                                    parNpd1,
                                                                    parNpdUnitType1,
                                                                    (int)parEndPreparation1,
                                                                    (int)parScheduleThickness1,
                                                                    (int)parEndStandard1,
                                                                    (int)parPressureRating1,
                                                                    (int)parFlowDirection1,
                                                                    parId1,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(-parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(-1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                   );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port1Nozzle, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                        ref sptOffset, ref depth, true);

                    port2Nozzle = PortHelper.CreateDynamicPipePort(
                                                                    connection,
                                                                     2,
                                                                    parNpd2,
                                                                    parNpdUnitType2,
                                                                    (int)parEndPreparation2,
                                                                    (int)parScheduleThickness2,
                                                                    (int)parEndStandard2,
                                                                    (int)parPressureRating2,
                                                                    (int)parFlowDirection2,
                                                                    parId2,
                                                                    (int)PortAxisType.Axial,
                                                                    false,
                                                                    new Position(parFacetoFace / 2.0, 0, 0),
                                                                    new Vector(1.0, 0, 0),
                                                                    true,
                                                                    true
                                                                    );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port2Nozzle, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
                    // Purge port at (-FacetoFace/2 + PurgePortLenoffset, PurgePortHeioffset, 0),
                    // pointing +y, with a length equal to the height offset.
                    port3Nozzle = PortHelper.CreateDynamicPipePortWithLength(
                                                                        connection,
                                                                        3,
                                                                        parNpd3,
                                                                        parNpdUnitType3,
                                                                        (int)parEndPreparation3,
                                                                        (int)parScheduleThickness3,
                                                                        (int)parEndStandard3,
                                                                        (int)parPressureRating3,
                                                                        (int)parFlowDirection3,
                                                                        parId3,
                                                                        (int)PortAxisType.Axial,
                                                                        new Position((-parFacetoFace / 2.0) + parPurgePortLenoffset,
                                                                                        parPurgePortHeioffset, 0),
                                                                        new Vector(0, 1.0, 0),
                                                                        parPurgePortHeioffset,
                                                                        true,
                                                                        true
                                                                        );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port3Nozzle, ref pipeDiam2, ref flangeThick2, ref flangeDiam2,
                                                                        ref sptOffset2, ref depth2, true);


                    // Created with the drain offsets as input. With zero inputs this port starts
                    // at (FacetoFace/2, 0, 0) with zero length until it is moved below.
                    port4Nozzle = PortHelper.CreateDynamicPipePortWithLength(
                                                                        connection,
                                                                        4,
                                                                        parNpd4,
                                                                        parNpdUnitType4,
                                                                        (int)parEndPreparation4,
                                                                        (int)parScheduleThickness4,
                                                                        (int)parEndStandard4,
                                                                        (int)parPressureRating4,
                                                                        (int)parFlowDirection4,
                                                                        parId4,
                                                                        (int)PortAxisType.Axial,
                                                                        new Position((parFacetoFace / 2.0) - parDrainPortLenoffset,
                                                                                        -parDrainPortHeioffset, 0),
                                                                        new Vector(0, -1.0, 0),
                                                                        parDrainPortHeioffset,
                                                                        true,
                                                                        true
                                                                        );

                    UtilityFunctions.GetPipingPortData(pipeComponent, port4Nozzle, ref pipeDiam3, ref flangeThick3, ref flangeDiam3,
                                                                        ref sptOffset3, ref depth3, true);
                }
                else
                {
                    UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                           ref sptOffset, ref depth, true);
                    UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                            ref sptOffset1, ref depth1, true);
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2,
                                                                        ref sptOffset2, ref depth2, true);
                    UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3,
                                                                        ref sptOffset3, ref depth3, true);
                }

                // Core tube from face to face with the port 1 pipe diameter.
                Position pos = new Position(-parFacetoFace / 2.0, 0, 0);
                Position pos1 = new Position(parFacetoFace / 2.0, 0, 0);
                Projection3d cyl = Graphics3D.CreateCylinder(pos, pos1, pipeDiam, true);
                m_PhysicalAspect.Outputs["ObjCyl_1"] = (Projection3d)cyl;

                // Casing cylinder of diameter 2 x pipeDiam over OuterCasingLength, centred on the
                // origin.
                Position ptFlg11 = new Position(-parOuterCasingLength / 2.0, 0, 0);
                Position ptFlg12 = new Position(parOuterCasingLength / 2.0, 0, 0);
                Projection3d flg1Cyl = Graphics3D.CreateCylinder(ptFlg11, ptFlg12, 2.0 * pipeDiam, true);
                m_PhysicalAspect.Outputs["LHSFlange"] = (Projection3d)flg1Cyl;

                //In this section the values related to DrainPortHeight and DrainPortLength
                //are checked and provided same as values of purge port height and length
                //in case the input is zero.
                //The reason for doing this is, during initial placement without the attribute
                //values, the port locations would be defined by the catalog, which needs to be
                //same as the port locations generated by the STEP EDGES again reading the attribute
                //during post placement recompute.
                if (UtilityFunctions.CompareDoubleEqualTo(parDrainPortHeioffset, 0.0))
                {
                    parDrainPortHeioffset = parPurgePortHeioffset;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(parDrainPortLenoffset, 0.0))
                {
                    parDrainPortLenoffset = parPurgePortLenoffset;
                }

                // The declared output names carry the four nozzles, in port order.
                if (pipeComponent.IsModelComponent == true)
                {
                    m_PhysicalAspect.Outputs["ExpnJointBody"] = port1Nozzle;
                    m_PhysicalAspect.Outputs["RHSFlange"] = port2Nozzle;

                    m_PhysicalAspect.Outputs["PNoz1"] = port3Nozzle;
                    // Moves port 4 to the defaulted drain position and length. With default inputs
                    // it goes from (0.085, 0, 0) with length 0 to (-0.042, -0.1524, 0) with length
                    // 0.1524, the purge port reflected through the origin.
                    port4Nozzle.Location = new Position((parFacetoFace / 2.0) - parDrainPortLenoffset, -parDrainPortHeioffset, 0);
                    port4Nozzle.Length = parDrainPortHeioffset;
                    m_PhysicalAspect.Outputs["PNoz2"] = port4Nozzle;
                }
                else
                {
                    m_PhysicalAspect.Outputs["ExpnJointBody"] = PortHelper.CreatePipeNozzle(
                                                pipeComponent,
                                                connection,
                                                false, //isDynamic
                                                1,
                                                (new Position(-parFacetoFace / 2.0, 0, 0)),
                                                (new Vector(-1.0, 0, 0)),
                                                true,
                                                true);
                    m_PhysicalAspect.Outputs["RHSFlange"] = PortHelper.CreatePipeNozzle(
                                                pipeComponent,
                                                connection,
                                                false, //isDynamic
                                                2,
                                                (new Position(parFacetoFace / 2.0, 0, 0)),
                                                (new Vector(1.0, 0, 0)),
                                                true,
                                                true);
                    // The catalog nozzles use the offsets after the replacement above, so they
                    // land where the model path puts its ports.
                    m_PhysicalAspect.Outputs["PNoz1"] = PortHelper.CreatePipeNozzleWithLength(
                                                pipeComponent,
                                                connection,
                                                3,
                                                (new Position((-parFacetoFace / 2.0) + parPurgePortLenoffset,
                                                                parPurgePortHeioffset, 0)),
                                                (new Vector(0, 1.0, 0)),
                                                parPurgePortHeioffset,
                                                true,
                                                true);
                    m_PhysicalAspect.Outputs["PNoz2"] = PortHelper.CreatePipeNozzleWithLength(
                                                pipeComponent,
                                                connection,
                                                4,
                                                (new Position((parFacetoFace / 2.0) - parDrainPortLenoffset,
                                                                -parDrainPortHeioffset, 0)),
                                                (new Vector(0, -1.0, 0)),
                                                parDrainPortHeioffset,
                                                true,
                                                true);
                }
                // Only ports 1 and 2 are passed; RunInsulation applies the casing diameter rule
                // for this basis.
                this.RunInsulation(pipeComponent, connection, port1Nozzle, port2Nozzle);
            }

            catch (Exception )
            {
                throw;
            }

        }

        /// <summary>
        /// Draws the insulation aspect. It first refreshes the port 1 and port 2 fields: from the
        /// nozzles when both exist on a model component, and from catalog ports 1 and 2 otherwise.
        /// It then picks a shape from partDataBasis: a body cylinder plus one insulation cylinder
        /// per flange, with a casing-sized body for 937 and 944 and an added bend for 942. A
        /// flange's insulation is skipped when its thickness compares equal to zero.
        /// </summary>
        private void RunInsulation(PipeComponent pipePart, SP3DConnection connection, PipeNozzle port1 = null, PipeNozzle port2 = null,
            PipeNozzle port3 = null, PipeNozzle port4 = null)
        {
            Position ptFlg11 = new Position();
            Position ptFlg12 = new Position();
            double dia;
            int index;
            double sepDis, newFlangeDiam, tangentDist;
            Circle3d circle;
            // The nozzle path needs both nozzles. If either is null, as in every catalog call,
            // catalog data is read instead.
            if (pipePart.IsModelComponent == true && port1 != null && port2 != null)
            {
                UtilityFunctions.GetPipingPortData(pipePart, port1, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                         ref sptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(pipePart, port2, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
            }
            else
            {
                UtilityFunctions.GetPipingPortData(1, pipePart, ref pipeDiam, ref flangeThick, ref flangeDiam,
                                                                       ref sptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(2, pipePart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1,
                                                                        ref sptOffset1, ref depth1, true);
            }

            // A basis of 1 or less draws three cylinders following the flanged layout of RunPDB1;
            // the dispatched bases 935 to 944 all take the other branch.
            if (partDataBasis <= 1)
            {
                // Part 1
                ptFlg11.Set(-parFacetoFace / 2.0, 0, 0);
                // Left flange insulation runs from the left face inward by flangeThick +
                // InsulationThickness.
                ptFlg12.Set(ptFlg11.X + flangeThick + parInsulationThickness, 0, 0);
                m_InsulationAspect.Outputs["ObjIns_1"] =
                    Graphics3D.CreateCylinder(ptFlg11, ptFlg12, parPipingSpecialtyDiameter + parInsulationThickness, true);

                // Part 2
                dia = (pipeDiam * 1.20);
                // Body insulation spans between the two flange thicknesses, with diameter 1.2 x
                // pipeDiam + 2 x InsulationThickness; a 0.1 pipe with 0.025 insulation gives 0.17.
                ptFlg11.Set(-parFacetoFace / 2.0 + flangeThick, 0, 0);
                ptFlg12.Set(parFacetoFace / 2.0 - flangeThick, 0, 0);
                m_InsulationAspect.Outputs["ObjIns_2"] =
                    Graphics3D.CreateCylinder(ptFlg11, ptFlg12, dia + (2 * parInsulationThickness), true);

                // Part 3
                ptFlg11.Set(parFacetoFace / 2.0, 0, 0);
                // Right flange insulation runs from the right face back by flangeThick.
                ptFlg12.Set(ptFlg11.X - flangeThick, 0, 0);
                m_InsulationAspect.Outputs["ObjIns_3"] =
                    Graphics3D.CreateCylinder(ptFlg11, ptFlg12, parPipingSpecialtyDiameter + (2 * parInsulationThickness), true);
            }
            else
            {
                // Casing styles: the insulation body is the casing cylinder (twice the pipe
                // diameter) plus the insulation, rather than the specialty diameter.
                if (partDataBasis == 937 || partDataBasis == 944)
                {
                    // Create insulation
                    ptFlg11.Set(-(parFacetoFace / 2.0), 0, 0);
                    ptFlg12.Set((parFacetoFace / 2.0), 0, 0);
                    // Body insulation over the full FacetoFace. Example: pipeDiam 0.1 and
                    // InsulationThickness 0.025 give a diameter of 0.25.
                    m_InsulationAspect.Outputs["ObjCyl_1"] =
                        Graphics3D.CreateCylinder(ptFlg11, ptFlg12, (2.0 * pipeDiam + (2 * parInsulationThickness)), true);
                    //create insulation for Flange1
                    index = 1;
                    // Flange insulation is flangeThick + InsulationThickness long from the left
                    // face, with diameter flangeDiam + 2 x InsulationThickness. Example:
                    // flangeThick 0.02, flangeDiam 0.22 and insulation 0.025 give a length of
                    // 0.045 and a diameter of 0.27.
                    if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                    {
                        sepDis = flangeThick + parInsulationThickness;
                        ptFlg11.Set(-(parFacetoFace / 2.0), 0, 0);
                        ptFlg12.Set(-(parFacetoFace / 2.0) + sepDis, 0, 0);
                        newFlangeDiam = flangeDiam + (2 * parInsulationThickness);
                        m_InsulationAspect.Outputs["ObjIns_" + index] = Graphics3D.CreateCylinder(ptFlg11, ptFlg12, newFlangeDiam, true);
                        // index only advances when flange 1 exists, so with a zero left flange the
                        // right flange insulation is named ObjIns_1 instead of ObjIns_2.
                        index++;
                    }
                    //create insulation for Flange2
                    if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0))
                    {
                        // Right flange insulation, from the right face back toward the origin by
                        // flangeThick1 + InsulationThickness.
                        sepDis = flangeThick1 + parInsulationThickness;
                        ptFlg11.Set(parFacetoFace / 2.0, 0, 0);
                        ptFlg12.Set(parFacetoFace / 2.0 - sepDis, 0, 0);
                        newFlangeDiam = flangeDiam1 + (2 * parInsulationThickness);
                        m_InsulationAspect.Outputs["ObjIns_" + index] = Graphics3D.CreateCylinder(ptFlg11, ptFlg12, newFlangeDiam, true);
                    }
                }
                else if (partDataBasis == 935 || partDataBasis == 936 || partDataBasis == 938 || partDataBasis == 939 || partDataBasis == 940
                        || partDataBasis == 941 || partDataBasis == 943)
                {
                    // Create insulation
                    ptFlg11.Set(-(parFacetoFace / 2.0), 0, 0);
                    ptFlg12.Set((parFacetoFace / 2.0), 0, 0);
                    // For the ring-style bases, the body insulation uses PipingSpecialtyDiameter +
                    // 2 x InsulationThickness; 0.127 with 0.025 gives 0.177.
                    m_InsulationAspect.Outputs["ObjCyl_1"] =
                        Graphics3D.CreateCylinder(ptFlg11, ptFlg12, (parPipingSpecialtyDiameter + (2 * parInsulationThickness)), true);
                    //create insulation for Flange1
                    index = 1;
                    if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                    {
                        sepDis = flangeThick + parInsulationThickness;
                        ptFlg11.Set(-(parFacetoFace / 2.0), 0, 0);
                        ptFlg12.Set(-(parFacetoFace / 2.0) + sepDis, 0, 0);
                        newFlangeDiam = flangeDiam + (2 * parInsulationThickness);
                        m_InsulationAspect.Outputs["ObjIns_" + index] = Graphics3D.CreateCylinder(ptFlg11, ptFlg12, newFlangeDiam, true);
                        index++;
                    }
                    //create insulation for Flange2
                    if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0))
                    {
                        sepDis = flangeThick1 + parInsulationThickness;
                        ptFlg11.Set(parFacetoFace / 2.0, 0, 0);
                        ptFlg12.Set(parFacetoFace / 2.0 - sepDis, 0, 0);
                        newFlangeDiam = flangeDiam1 + (2 * parInsulationThickness);
                        m_InsulationAspect.Outputs["ObjIns_" + (index)] =
                            Graphics3D.CreateCylinder(ptFlg11, ptFlg12, newFlangeDiam, true);
                    }
                }
                else if (partDataBasis == 942)
                {
                    // Recomputes FacetoFace from Face1toCenter, the same value RunPDB942 already
                    // stored, so the body insulation spans -Face1toCenter to Face1toCenter.
                    parFacetoFace = 2 * parFace1toCenter;
                    ptFlg11.Set(-(parFacetoFace / 2.0), 0, 0);
                    ptFlg12.Set((parFacetoFace / 2.0), 0, 0);
                    m_InsulationAspect.Outputs["ObjCyl_1"] =
                        Graphics3D.CreateCylinder(ptFlg11, ptFlg12, (parPipingSpecialtyDiameter + (2 * parInsulationThickness)), true);
                    // Bend insulation repeats the bend tube of RunPDB942 with its radius enlarged
                    // by InsulationThickness, for example pipeDiam/2 + 0.025 with 0.025
                    // insulation.
                    tangentDist = parFace2toCenter;
                    circle = Graphics3D.CreateCircle(new Position(-tangentDist, 0, 0), new Vector(-1, 0, 0),
                            pipeDiam / 2.0 + parInsulationThickness);
                    m_InsulationAspect.Outputs["CurSur_1"] = Graphics3D.CreateRevolution(circle, new Vector(0, 0, -1),
                            new Position(-parFace2toCenter, -parFace2toCenter, 0), (0.5 * Math.PI), true);
                    //create insulation for Flange1
                    index = 1;
                    if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                    {
                        sepDis = flangeThick + parInsulationThickness;
                        // Left flange insulation starts at port 1's face at -Face1toCenter.
                        ptFlg11.Set(-parFace1toCenter, 0, 0);
                        ptFlg12.Set(-parFace1toCenter + sepDis, 0, 0);
                        newFlangeDiam = flangeDiam + (2 * parInsulationThickness);
                        m_InsulationAspect.Outputs["ObjIns_" + (index)] =
                            Graphics3D.CreateCylinder(ptFlg11, ptFlg12, newFlangeDiam, true);
                        index++;
                    }
                    //create insulation for Flange2
                    if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0))
                    {
                        sepDis = flangeThick1 + parInsulationThickness;
                        // Port 2 sits on the y axis in this basis, so its flange insulation runs
                        // along y from -Face2toCenter toward the origin by flangeThick1 +
                        // InsulationThickness.
                        ptFlg11.Set(0, -parFace2toCenter, 0);
                        ptFlg12.Set(0, -parFace2toCenter + sepDis, 0);
                        newFlangeDiam = flangeDiam1 + (2 * parInsulationThickness);
                        m_InsulationAspect.Outputs["ObjIns_" + (index)] =
                            Graphics3D.CreateCylinder(ptFlg11, ptFlg12, newFlangeDiam, true);
                    }
                }
            }
        }
    }
}
