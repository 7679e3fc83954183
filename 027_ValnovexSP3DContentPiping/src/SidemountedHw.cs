/*
 * Builds the 3D graphics of a valve operator with a side-mounted handwheel as a parametric symbol.
 * The framework fills the numbered InputDouble fields and the catalog part, then calls
 * ConstructOutputs. ConstructOutputs copies every input into a par field, reads the part's
 * DimensionalBasis and hands control to the one RunPDB builder for that basis. Each builder
 * derives unset sizes from the inputs it has, adds named shapes to the Physical aspect and, for
 * most bases, places a valve accessory at the handwheel. The par fields are shared state: some
 * builders overwrite zero inputs with defaults in place, so later reads in the same run see the
 * derived value. After the builder returns, one maintenance volume goes to the Maintenance aspect,
 * while the private handwheel helpers add their own Spoke_n outputs and return the rim torus for
 * the caller to store.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// The set of outputs changes with the basis. Besides the six names declared on the Physical
    /// aspect, the builders add names such as BodyCylinder1, ExtensionStem, Dome, Hub, Output7 and
    /// Spoke_1, so this symbol's output list is not fixed.
    /// </summary>
    [SymbolVersion("1.0.0.3")]
    [CacheOption(CacheOptionType.NonCached)]
    [VariableOutputs]
    public class SidemountedHw : CustomSymbolDefinition
    {
        #region "Parameter declarations"
        /// <summary>
        /// Working copies of the inputs, filled at the top of ConstructOutputs. The builders read
        /// these rather than the InputDouble fields. The maintenance volume is the exception: it
        /// reads the actuator maintenance InputDouble values directly.
        /// </summary>
        private double parOperatorHeight;
        private double parOffsetFrmValCen;
        private double parGearDiameter;
        private double parGearRadius;
        /// <summary>
        /// RunPDB1_11_15, RunPDB25_26 and RunPDB21_24_27_28 overwrite this field in place when it
        /// is not positive. Within those builders, every later read sees the handwheel-based
        /// default rather than the raw input.
        /// </summary>
        private double parGearDepth;
        private double parHandwheelDiameter;
        private double parHandwheelRadius;
        private double parHwXOffsetFrmOpStem;
        /// <summary>
        /// Height of the operator base above the valve centerline along Y. Nearly every builder
        /// stacks its shapes upward from this value, and the maintenance volume is placed with it
        /// too.
        /// </summary>
        private double parHwZOffsetOpFrmStem;
        private double parHwYOffsetFrmGearBot;
        private double parHwOffsetFrmValCen;
        private double parHwOffsetFrmOpTop;
        private double parValCenToHWTop;
        private double parValCenToHWCen;
        private double parExStemLen;
        private double parExStemLenFrmValCen;
        private double parExStemDia;
        private double parShaftHeight;
        private double parOffset;
        private double parStemDiameter;
        private double parShaftDiameter;
        private double parB;
        private double parGearWidth;
        private double parFacetoFace;
        private double parFlangeFaceProjection;
        private double parFlangeOutsideDia;
        private double parDepth;
        private double parA;
        private double parC;
        private double parActuatorMaintenanceLength1;
        private double parActuatorMaintenanceLength2;
        private double parActuatorMaintenanceHeight;
        private double parActuatorMaintenanceWidth1;
        private double parActuatorMaintenanceWidth2;
        private double parHwYOffsetFrmOpStem;
        private double parDiameter;
        private double parGearBoxDia;
        private double parGearLength;
        private double parD;
        private double parE;
        /// <summary>
        /// RunPDB348 overwrites parHandWheelDepth and parExtensionLength in place when they are at
        /// or below 0.000001, using 0.3 × handwheel diameter and 0.2 × parC. No other builder reads
        /// them.
        /// </summary>
        private double parHandWheelDepth;
        private double parExtensionLength;
        /// <summary>
        /// The basis read from the catalog part is kept in a field so that RunPDB21_24_27_28 and
        /// RunPDB63_64 can branch on it without the part object. The other builders read the basis
        /// from the part instead.
        /// </summary>
        private int partDataBasis;

        #endregion

        #region "Definition of Inputs to the Symbol"

        // Create an input for the Valve Operator part
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// Each input has an index after the catalog part at index 1, a name, a label and a default
        /// of 0.0. An unset input arrives as 0.0, so the builders test each one against zero or the
        /// 0.000001 tolerance and substitute a value derived from other inputs when it is not
        /// given.
        /// </summary>
        [InputDouble(2, "OperatorHeight", "Operator Height", 0.0, true)]
        public InputDouble m_OperatorHeight;

        [InputDouble(3, "OffsetFrmValCen", "Offset from Valve Centerline", 0.0, true)]
        public InputDouble m_OffsetFrmValCen;

        [InputDouble(4, "GearDiameter", "Gear Diameter", 0.0, true)]
        public InputDouble m_GearDiameter;

        [InputDouble(5, "GearRadius", "Gear Radius", 0.0, true)]
        public InputDouble m_GearRadius;

        [InputDouble(6, "GearDepth", "Gear Depth", 0.0, true)]
        public InputDouble m_GearDepth;

        [InputDouble(7, "HandwheelDiameter", "Handwheel Diameter", 0.0, true)]
        public InputDouble m_HandwheelDiameter;

        [InputDouble(8, "HandwheelRadius", "Handwheel Radius", 0.0, true)]
        public InputDouble m_HandwheelRadius;

        [InputDouble(9, "HwXOffsetFrmOpStem", "Handwheel X-Offset from Operator Stem", 0.0, true)]
        public InputDouble m_HwXOffsetFrmOpStem;

        [InputDouble(10, "HwZOffsetOpFrmStem", "Handwheel Z-Offset from Operator Stem", 0.0, true)]
        public InputDouble m_HwZOffsetOpFrmStem;

        [InputDouble(11, "HwYOffsetFrmGearBot", "Handwheel Y Offset from Bottom of Gear Box", 0.0, true)]
        public InputDouble m_HwYOffsetFrmGearBot;

        [InputDouble(12, "HwOffsetFrmValCen", "Handwheel Offset from Valve Centerline", 0.0, true)]
        public InputDouble m_HwOffsetFrmValCen;

        [InputDouble(13, "HwOffsetFrmOpTop", "Handwheel Offset from Operator Top", 0.0, true)]
        public InputDouble m_HwOffsetFrmOpTop;

        [InputDouble(14, "ValCenToHWTop", "Valve Centerline to Top of Handwheel", 0.0, true)]
        public InputDouble m_ValCenToHWTop;

        [InputDouble(15, "ValCenToHWCen", "Valve Centerline to Handwheel Centerline", 0.0, true)]
        public InputDouble m_ValCenToHWCen;

        [InputDouble(16, "ExStemLen", "Extension Stem Length", 0.0, true)]
        public InputDouble m_ExStemLen;

        [InputDouble(17, "ExStemLenFrmValCen", "Extension Stem Length from Valve Centerline", 0.0, true)]
        public InputDouble m_ExStemLenFrmValCen;

        [InputDouble(18, "ExStemDia", "Extension Stem Diameter", 0.0, true)]
        public InputDouble m_ExStemDia;

        [InputDouble(19, "ShaftHeight", "Shaft Height", 0.0, true)]
        public InputDouble m_ShaftHeight;

        [InputDouble(20, "Offset", "Offset", 0.0, true)]
        public InputDouble m_Offset;

        [InputDouble(21, "StemDiameter", "Stem Diameter", 0.0, true)]
        public InputDouble m_StemDiameter;

        [InputDouble(22, "ShaftDiameter", "Shaft Diameter", 0.0, true)]
        public InputDouble m_ShaftDiameter;

        [InputDouble(23, "B", "B", 0.0, true)]
        public InputDouble m_B;

        [InputDouble(24, "GearWidth", "GearWidth", 0.0, true)]
        public InputDouble m_GearWidth;

        [InputDouble(25, "FacetoFace", "FacetoFace", 0.0, true)]
        public InputDouble m_FacetoFace;

        [InputDouble(26, "FlangeFaceProjection", "FlangeFaceProjection", 0.0, true)]
        public InputDouble m_FlangeFaceProjection;

        [InputDouble(27, "FlangeOutsideDia", "FlangeOutsideDia", 0.0, true)]
        public InputDouble m_FlangeOutsideDia;

        [InputDouble(28, "Depth", "Depth", 0.0, true)]
        public InputDouble m_Depth;

        [InputDouble(29, "A", "A", 0.0, true)]
        public InputDouble m_A;

        [InputDouble(30, "C", "C", 0.0, true)]
        public InputDouble m_C;

        [InputDouble(31, "ActuatorMaintenanceLength1", "Actuator Maintenance Length 1", 0.0, true)]
        public InputDouble m_ActuatorMaintenanceLength1;

        [InputDouble(32, "ActuatorMaintenanceLength2", "Actuator Maintenance Length 2", 0.0, true)]
        public InputDouble m_ActuatorMaintenanceLength2;

        [InputDouble(33, "ActuatorMaintenanceHeight", "Actuator Maintenance Height", 0.0, true)]
        public InputDouble m_ActuatorMaintenanceHeight;

        [InputDouble(34, "ActuatorMaintenanceWidth1", "Actuator Maintenance Width 1", 0.0, true)]
        public InputDouble m_ActuatorMaintenanceWidth1;

        [InputDouble(35, "ActuatorMaintenanceWidth2", "Actuator Maintenance Width 2", 0.0, true)]
        public InputDouble m_ActuatorMaintenanceWidth2;

        [InputDouble(36, "HwYOffsetFrmOpStem", "HwYOffsetFrmOpStem", 0.0, true)]
        public InputDouble m_HwYOffsetFrmOpStem;

        [InputDouble(37, "Diameter", "Diameter", 0.0, true)]
        public InputDouble m_Diameter;

        [InputDouble(38, "GearBoxDia", "GearBoxDia", 0.0, true)]
        public InputDouble m_GearBoxDia;

        [InputDouble(39, "GearLength", "GearLength", 0.0, true)]
        public InputDouble m_GearLength;

        [InputDouble(40, "D", "D", 0.0, true)]
        public InputDouble m_D;

        [InputDouble(41, "E", "E", 0.0, true)]
        public InputDouble m_E;

        [InputDouble(42, "HandWheelDepth", "HandWheel Depth", 0.0, true)]
        public InputDouble m_HandWheelDepth;

        [InputDouble(43, "ExtensionLength", "Extension Length", 0.0, true)]
        public InputDouble m_ExtensionLength;
        #endregion

        #region "Definition of Outputs of the Symbol"

        /// <summary>
        /// Only these six names are declared for the Physical aspect. The same names hold different
        /// shapes per basis; for example, RunPDB154 stores a spoke under Handwheel and the rim
        /// under HandwheelSpoke3.
        /// </summary>
        [SymbolOutput("HandwheelSpoke2", "Handwheel Spoke 2")]
        [SymbolOutput("HandwheelSpoke1", "Handwheel Spoke 1")]
        [SymbolOutput("HandwheelStem", "Handwheel Stem")]
        [SymbolOutput("Handwheel", "Handwheel")]
        [SymbolOutput("GearBox", "Gear Box")]
        [SymbolOutput("HandwheelSpoke3", "Handwheel Spoke 3")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Receives exactly one output, MaintenaceActuatorBody, added after the basis builder
        /// returns.
        /// </summary>
        [Aspect("Maintenance", "Maintenance", AspectID.Maintenance)]
        public AspectDefinition m_Maintenance;
        #endregion

        public SidemountedHw()
        {
            // Runs once per instance, before ConstructOutputs can be called on it. Whatever the
            // loader prepares is therefore in place for the Graphics3D and UtilityFunctions calls
            // made there.
            CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        ///     Defines the inputs from either the catalog input ports or the user defined input ports
        /// </summary>
        protected override void ConstructOutputs()
        {
            // Get the symbol inputs

            // Assign input values to parameter variables.
            parOperatorHeight = m_OperatorHeight.Value;
            // Every input is copied whatever the basis, so a builder that ignores an input simply
            // never reads its copy. The copies are taken outside the try block, before the catalog
            // part is read.
            parOffsetFrmValCen = m_OffsetFrmValCen.Value;
            parGearDiameter = m_GearDiameter.Value;
            parGearRadius = m_GearRadius.Value;
            parGearDepth = m_GearDepth.Value;
            parHandwheelDiameter = m_HandwheelDiameter.Value;
            parHandwheelRadius = m_HandwheelRadius.Value;
            parHwXOffsetFrmOpStem = m_HwXOffsetFrmOpStem.Value;
            parHwZOffsetOpFrmStem = m_HwZOffsetOpFrmStem.Value;
            parHwYOffsetFrmGearBot = m_HwYOffsetFrmGearBot.Value;
            parHwOffsetFrmValCen = m_HwOffsetFrmValCen.Value;
            parHwOffsetFrmOpTop = m_HwOffsetFrmOpTop.Value;
            parValCenToHWTop = m_ValCenToHWTop.Value;
            parValCenToHWCen = m_ValCenToHWCen.Value;
            parExStemLen = m_ExStemLen.Value;
            parExStemLenFrmValCen = m_ExStemLenFrmValCen.Value;
            parExStemDia = m_ExStemDia.Value;
            parShaftHeight = m_ShaftHeight.Value;
            parOffset = m_Offset.Value;
            parStemDiameter = m_StemDiameter.Value;
            parShaftDiameter = m_ShaftDiameter.Value;
            parB = m_B.Value;
            parGearWidth = m_GearWidth.Value;
            parFacetoFace = m_FacetoFace.Value;
            parFlangeFaceProjection = m_FlangeFaceProjection.Value;
            parFlangeOutsideDia = m_FlangeOutsideDia.Value;
            parDepth = m_Depth.Value;
            parA = m_A.Value;
            parC = m_C.Value;
            parActuatorMaintenanceLength1 = m_ActuatorMaintenanceLength1.Value;
            parActuatorMaintenanceLength2 = m_ActuatorMaintenanceLength2.Value;
            parActuatorMaintenanceHeight = m_ActuatorMaintenanceHeight.Value;
            parActuatorMaintenanceWidth1 = m_ActuatorMaintenanceWidth1.Value;
            parActuatorMaintenanceWidth2 = m_ActuatorMaintenanceWidth2.Value;
            parHwYOffsetFrmOpStem = m_HwYOffsetFrmOpStem.Value;
            parDiameter = m_Diameter.Value;
            parGearBoxDia = m_GearBoxDia.Value;
            parGearLength = m_GearLength.Value;
            parD = m_D.Value;
            parE = m_E.Value;
            parHandWheelDepth = m_HandWheelDepth.Value;
            parExtensionLength = m_ExtensionLength.Value;
            try
            {
                //< Get the part object >
                ValveOperator pipePart = (ValveOperator)partFclt.Value;
                SP3DConnection oConnection = OccurrenceConnection;
                // Stored before dispatch. The grouped builders branch on this field for details
                // such as the handwheel side or an extra shaft.
                partDataBasis = pipePart.DimensionalBasis;
                // Each basis value maps to one builder. Grouped values share a builder whose small
                // differences come from the basis itself: 11 moves the stem to +Z in
                // RunPDB1_11_15, 21, 25 and 27 put the handwheel at −X, and 27 and 28 add a shaft
                // under the gear box.
                switch (partDataBasis)
                {
                    case 1:
                    case 11:
                    case 15: RunPDB1_11_15(pipePart, oConnection); break;
                    case 25:
                    case 26: RunPDB25_26(pipePart, oConnection); break;
                    case 21:
                    case 24:
                    case 27:
                    case 28: RunPDB21_24_27_28(pipePart, oConnection); break;
                    case 63:
                    case 64: RunPDB63_64(pipePart, oConnection); break;
                    case 154: RunPDB154(pipePart, oConnection); break;
                    case 215: RunPDB215(pipePart, oConnection); break;
                    case 220: RunPDB220(pipePart, oConnection); break;
                    case 221: RunPDB221(pipePart, oConnection); break;
                    case 234: RunPDB234(pipePart, oConnection); break;
                    case 319: RunPDB319(pipePart, oConnection); break;
                    case 320: RunPDB320(pipePart, oConnection); break;
                    case 322: RunPDB322(pipePart, oConnection); break;
                    case 323: RunPDB323(pipePart, oConnection); break;
                    case 329: RunPDB329(pipePart, oConnection); break;
                    case 348: RunPDB348(pipePart, oConnection); break;
                    // Any other basis is reported through the shared not-implemented error with
                    // the basis value, and no builder runs.
                    default: UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;

                }
                //Maintenance Area
                m_Maintenance.Outputs.Add("MaintenaceActuatorBody", Graphics3D.CreateMaintenanceVolumeForActuator(m_ActuatorMaintenanceLength1.Value, m_ActuatorMaintenanceLength2.Value,
                    m_ActuatorMaintenanceHeight.Value, m_ActuatorMaintenanceWidth1.Value, m_ActuatorMaintenanceWidth2.Value, parOffsetFrmValCen));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws a vertical stack of five coaxial cylinders on the Y axis: two body cylinders, the
        /// gear box and two gear caps. A stem then runs along X at the handwheel height, offset in
        /// Z, ending in a rim torus with an X axis and three spokes in the YZ plane. Unset sizes
        /// fall back through chains on the handwheel and gear inputs; the zero checks only post a
        /// to-do message, and drawing carries on.
        /// </summary>
        private void RunPDB1_11_15(ValveOperator pipePart, SP3DConnection connection)
        {
            try
            {
                //"Check for zero value of input variables and raise ToDoListMessage"
                if (UtilityFunctions.CompareDoubleEqualTo(parHwZOffsetOpFrmStem, 0) &&
                    UtilityFunctions.CompareDoubleEqualTo(parHandwheelDiameter, 0) &&
                    UtilityFunctions.CompareDoubleEqualTo(parHandwheelRadius, 0))
                {
                    // The message is posted only when all three are exactly zero. If any one of
                    // them is set, the chain below can still derive a handwheel diameter. Posting
                    // the message does not stop the method.
                    this.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.ToDoMessageError, "The following value(s) is/are zero : HwZOffsetOpFrmStem, HandwheelDiameter, HandwheelRadius " + pipePart.DimensionalBasis);
                }

                //House Keeping
                double handwheelDiameter = UtilityFunctions.CompareDoubleGreaterThan(parHandwheelDiameter, 0.000001) ? parHandwheelDiameter : UtilityFunctions.CompareDoubleGreaterThan(parHandwheelRadius, 0.000001) ? (double)2 * parHandwheelRadius : 2 * parHwZOffsetOpFrmStem;
                // handwheelDiameter above takes the first positive of HandwheelDiameter, 2 ×
                // HandwheelRadius and 2 × HwZOffsetOpFrmStem. handleLength is the Z offset when
                // positive, else half that diameter. Example: diameter 0, radius 0.15 and Z offset
                // 0 give diameter 0.3 and handleLength 0.15.
                double handleLength = UtilityFunctions.CompareDoubleGreaterThan(parHwZOffsetOpFrmStem, 0.000001) ? parHwZOffsetOpFrmStem : handwheelDiameter / 2;
                // Defaults the shared field to 0.95 × handwheel diameter (0.3 gives 0.285). The
                // stack heights and operatorHt below all read this updated value.
                parGearDepth = UtilityFunctions.CompareDoubleGreaterThan(parGearDepth, 0.000001) ? parGearDepth : 0.95 * handwheelDiameter;

                //"Check for zero value of input variables and raise ToDoListMessage"
                double gearDiameter = UtilityFunctions.CompareDoubleGreaterThan(parGearDiameter, 0.000001) ? parGearDiameter : 2 * parGearRadius;
                
                // gearDiameter above is GearDiameter when positive, otherwise 2 × GearRadius,
                // which may be zero. Only that zero case posts the message, and the next step then
                // sizes the gear from handleLength alone.
                if (UtilityFunctions.CompareDoubleEqualTo(gearDiameter, 0))
                {
                    this.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.ToDoMessageError, "The following value(s) is/are zero : GearDiameter " + pipePart.DimensionalBasis);
                }
                // Widens the gear so that the 0.8 × gearDiameter cap has a radius at least
                // handleLength, the Z distance of the stem start from the axis. Example:
                // handleLength 0.15 and gear 0.3 give 0.12, which is not above 0.15, so
                // gearDiameter becomes 2 × 0.15 / 0.8 = 0.375 and the cap radius equals 0.15.
                gearDiameter = UtilityFunctions.CompareDoubleGreaterThan(0.8 * gearDiameter / 2, handleLength) ? gearDiameter : 2 * (handleLength / 0.8);
                // gearLength is the X coordinate the stem and wheel reach: HwXOffsetFrmOpStem when
                // positive, else the widened gear diameter.
                double gearLength = UtilityFunctions.CompareDoubleGreaterThan(parHwXOffsetFrmOpStem, 0.000001) ? parHwXOffsetFrmOpStem : gearDiameter;

                //"Check for zero value of input variables and raise ToDoListMessage"
                if (UtilityFunctions.CompareDoubleEqualTo(parOperatorHeight, 0) &&
                    UtilityFunctions.CompareDoubleEqualTo(parHwOffsetFrmValCen, 0))
                {
                    this.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.ToDoMessageError, "The following value(s) is/are zero : OperatorHeight, HwOffsetFrmValCen " + pipePart.DimensionalBasis);
                }

                // Top of the stack. It is OperatorHeight when given; else HwOffsetFrmValCen +
                // HwOffsetFrmOpTop; else HwOffsetFrmValCen plus half the already defaulted gear
                // depth.
                double operatorHt = UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001) ? parOperatorHeight : UtilityFunctions.CompareDoubleGreaterThan(parHwOffsetFrmOpTop, 0.000001) ? parHwOffsetFrmValCen + parHwOffsetFrmOpTop : parHwOffsetFrmValCen + parGearDepth / 2;
                // Handwheel centre height. It is HwOffsetFrmValCen when given; else OperatorHeight
                // − HwOffsetFrmOpTop; else OperatorHeight − 0.475 × handwheel diameter. These
                // fallbacks read the raw OperatorHeight input, not operatorHt.
                double handwheelOffsetValCen = UtilityFunctions.CompareDoubleGreaterThan(parHwOffsetFrmValCen, 0.000001) ? parHwOffsetFrmValCen : UtilityFunctions.CompareDoubleGreaterThan(parHwOffsetFrmOpTop, 0.000001) ? parOperatorHeight - parHwOffsetFrmOpTop : parOperatorHeight - 0.95 * handwheelDiameter / 2;

                Position firstPosition = new Position(0, parOffsetFrmValCen, 0);
                // The space between the base and the gear bottom (operatorHt − gearDepth) is split
                // 20/80 between the two body cylinders. The gear depth is then split 25/60/15
                // among the gear box and two caps, so the top lands on operatorHt. Example with
                // base 0.2, operatorHt 1.0 and depth 0.3: 0.2–0.3, 0.3–0.7, 0.7–0.775,
                // 0.775–0.955, 0.955–1.0.
                Position secondPosition = new Position(0, parOffsetFrmValCen + 0.2 * (operatorHt - parOffsetFrmValCen - parGearDepth), 0);

                m_Physical.Outputs.Add("BodyCylinder1", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.2 * gearDiameter));
                // Copies the coordinates so each cylinder starts where the previous one ended. The
                // two Position objects stay distinct for the next reset of secondPosition.
                firstPosition.Set(secondPosition.X, secondPosition.Y, secondPosition.Z);
                secondPosition.Set(firstPosition.X, parOffsetFrmValCen + (operatorHt - parOffsetFrmValCen - parGearDepth), firstPosition.Z);
  
                m_Physical.Outputs.Add("BodyCylinder2", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.25 * gearDiameter));
                firstPosition.Set(secondPosition.X, secondPosition.Y, secondPosition.Z);
                secondPosition.Set(firstPosition.X, firstPosition.Y + 0.25 * parGearDepth, firstPosition.Z);

                // The widest piece, at the full gear diameter; the caps above it use 0.8 and 0.5
                // of it.
                m_Physical.Outputs.Add("GearBox", Graphics3D.CreateCylinder(firstPosition, secondPosition, gearDiameter));
                firstPosition.Set(secondPosition.X, secondPosition.Y, secondPosition.Z);
                secondPosition.Set(firstPosition.X, firstPosition.Y + 0.6 * parGearDepth, firstPosition.Z);

                m_Physical.Outputs.Add("GearBoxCylinder2", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.8 * gearDiameter));
                firstPosition.Set(secondPosition.X, secondPosition.Y, secondPosition.Z);
                secondPosition.Set(firstPosition.X, firstPosition.Y + 0.15 * parGearDepth, firstPosition.Z);

                m_Physical.Outputs.Add("GearBoxCylinder3", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.5 * gearDiameter));

                // The int basis is compared through the double helper. Basis 11 puts the stem on
                // +Z; bases 1 and 15 put it on −Z.
                int zSign = UtilityFunctions.CompareDoubleEqualTo(pipePart.DimensionalBasis, 11) ? 1 : -1;
                // The stem starts on the operator axis (X is still 0 from the stack), at the
                // handwheel height and offset sideways in Z.
                firstPosition.Set(secondPosition.X, handwheelOffsetValCen, zSign * parHwZOffsetOpFrmStem);
                // The stem stops short of gearLength by 0.15 × diameter / 2, which is the rim tube
                // radius. The torus is centred here, so its tube reaches exactly gearLength in X.
                secondPosition.Set(gearLength - 0.15 * handwheelDiameter / 2, firstPosition.Y, firstPosition.Z);

                m_Physical.Outputs.Add("HandwheelStem", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * handwheelDiameter));

                Vector axisVector = new Vector(1, 0, 0);

                Matrix4X4 m = new Matrix4X4();
                m.Rotate(Math.PI, axisVector);

                // A direction perpendicular to the wheel axis, passed as the torus reference
                // direction.
                Vector rVec = UtilityFunctions.GetOrthonormalVector(axisVector);

                // A major radius of 0.425 × diameter and a tube radius of 0.075 × diameter put the
                // rim's outer edge on the handwheel diameter. Example: diameter 0.4 gives 0.17 and
                // 0.03, for an outer radius of 0.2.
                Torus3d handWheel = Graphics3D.CreateTorus(secondPosition, axisVector, rVec, handwheelDiameter / 2 - 0.15 * handwheelDiameter / 2, 0.15 * handwheelDiameter / 2);
                m_Physical.Outputs.Add("Handwheel", handWheel);

                firstPosition.Set(secondPosition.X, secondPosition.Y, secondPosition.Z);
                // Spokes radiate from the wheel centre. Their length, 0.85 × diameter / 2, equals
                // the rim's major radius, so each spoke ends on the tube centreline. Spoke 1
                // points straight down in −Y.
                secondPosition.Set(firstPosition.X, firstPosition.Y - 0.85 * handwheelDiameter / 2, firstPosition.Z);

                m_Physical.Outputs.Add("HandwheelSpoke1", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * handwheelDiameter));

                // Spokes 2 and 3 go sin 30° up and ±cos 30° in Z, which places the three spokes
                // 120° apart in the wheel's YZ plane.
                secondPosition.Set(firstPosition.X, firstPosition.Y + 0.85 * handwheelDiameter / 2 * Math.Sin(Math.PI / 6), firstPosition.Z + 0.85 * handwheelDiameter / 2 * Math.Cos(Math.PI / 6));
                m_Physical.Outputs.Add("HandwheelSpoke2", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * handwheelDiameter));

                secondPosition.Set(firstPosition.X, firstPosition.Y + 0.85 * handwheelDiameter / 2 * Math.Sin(Math.PI / 6), firstPosition.Z - 0.85 * handwheelDiameter / 2 * Math.Cos(Math.PI / 6));
                m_Physical.Outputs.Add("HandwheelSpoke3", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * handwheelDiameter));
                
                // Any exception while creating the accessory is caught and dropped here. The
                // operator geometry already added stays in place without the accessory.
                try
                {
			        //Create Valve Accessory at hand wheel stem
                    Position accessoryPosition = new Position(gearLength - 0.15 * handwheelDiameter / 2, handwheelOffsetValCen, zSign * parHwZOffsetOpFrmStem);
                    // Places catalog accessory index 1 at the stem end, which is also the wheel
                    // centre, oriented by the two given vectors.
                    this.m_Physical.Outputs.Add("ValveAccessory", UtilityFunctions.CreateAccessoryGivenIndex(connection, pipePart, 1, accessoryPosition, new Vector(0, 0, 1), new Vector(-1, 0, 0)));
                }
                catch
                {
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws a turned extension stem from the base and a vertical gear box cylinder on top of
        /// it. A stem runs along Z from an X-offset start to a rim torus with a Z axis and three
        /// spokes in the XY plane. A box encloses the gear and the handle side. Basis 25 puts the
        /// handwheel at −X and basis 26 at +X.
        /// </summary>
        private void RunPDB25_26(ValveOperator pipePart, SP3DConnection connection)
        {
            try
            {
                //"Check for zero value of input variables and raise ToDoListMessage"
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parHwXOffsetFrmOpStem, 0.000001) &&
                    UtilityFunctions.CompareDoubleLessThanOrEqualTo(parHandwheelDiameter, 0.000001) &&
                    UtilityFunctions.CompareDoubleLessThanOrEqualTo(parHandwheelRadius, 0.000001))
                {
                    // Unlike RunPDB1_11_15, this test treats any value at or below 0.000001 as
                    // zero, not only exact zeros.
                    this.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.ToDoMessageError, "The following value(s) is/are zero : HwXOffsetFrmOpStem, HandwheelDiameter, HandwheelRadius " + pipePart.DimensionalBasis);
                }

                //House Keeping
                double handwheelDiameter = UtilityFunctions.CompareDoubleGreaterThan(parHandwheelDiameter, 0.000001) ? parHandwheelDiameter : UtilityFunctions.CompareDoubleGreaterThan(parHandwheelRadius, 0.000001) ? (double)2 * parHandwheelRadius : 2 * parHwXOffsetFrmOpStem;
                // Same fallback chain as RunPDB1_11_15 but keyed on HwXOffsetFrmOpStem.
                // handwheelDiameter is the diameter, else 2 × radius, else 2 × X offset;
                // handleLength is the X offset, else half the diameter.
                double handleLength = UtilityFunctions.CompareDoubleGreaterThan(parHwXOffsetFrmOpStem, 0.000001) ? parHwXOffsetFrmOpStem : handwheelDiameter / 2;
                // Defaults the shared gear depth to 0.65 × handwheel diameter. It is then positive
                // whenever the diameter is, so when OperatorHeight is not given the gear-depth
                // branches of the height chains below are the ones normally taken.
                parGearDepth = UtilityFunctions.CompareDoubleGreaterThan(parGearDepth, 0.000001) ? parGearDepth : 0.65 * handwheelDiameter;
                
                //"Check for zero value of input variables and raise ToDoListMessage"
                double gearDiameter = 0;
                double gearLength = 0;

                // A zero Z offset makes the gear length follow the gear diameter. Otherwise the Z
                // offset sets the length and is also the last fallback for the diameter.
                if (UtilityFunctions.CompareDoubleEqualTo(parHwZOffsetOpFrmStem, 0))
                {
                    gearDiameter = UtilityFunctions.CompareDoubleGreaterThan(parGearDiameter, 0.000001) ? parGearDiameter : 2 * parGearRadius;
                    gearLength = gearDiameter;
                }
                else
                {
                    gearDiameter = UtilityFunctions.CompareDoubleGreaterThan(parGearDiameter, 0.000001) ? parGearDiameter : UtilityFunctions.CompareDoubleGreaterThan(parGearRadius, 0.000001) ? (double)2 * parGearRadius : parHwZOffsetOpFrmStem;
                    gearLength = parHwZOffsetOpFrmStem;
                }

                if (UtilityFunctions.CompareDoubleEqualTo(gearDiameter, 0))
                {
                    this.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.ToDoMessageError, "The following value(s) is/are zero : GearDiameter " + pipePart.DimensionalBasis);
                }

                // Keeps the stem from ending inside the gear box: a length under half the diameter
                // is replaced by the full diameter. Example: Z offset 0.1 and gear diameter 0.4
                // give 0.1 < 0.2, so gearLength becomes 0.4.
                if (UtilityFunctions.CompareDoubleLessThan(gearLength, gearDiameter / 2))
                    gearLength = gearDiameter;

                //"Check for zero value of input variables and raise ToDoListMessage"
                double exStemLengthFromValCen = 0;

                if (UtilityFunctions.CompareDoubleEqualTo(parExStemLen, 0) &&
                    UtilityFunctions.CompareDoubleEqualTo(parExStemLenFrmValCen, 0))
                {
                    this.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.ToDoMessageError, "The following value(s) is/are zero : ExStemLen, ExStemLenFrmValCen " + pipePart.DimensionalBasis);
                }

                // A length measured from the valve centerline becomes a length above the operator
                // base by subtracting OffsetFrmValCen; for example, 0.8 with base 0.2 gives 0.6.
                // When that input is zero, ExStemLen is used as is.
                exStemLengthFromValCen = UtilityFunctions.CompareDoubleEqualTo(parExStemLenFrmValCen, 0) ? parExStemLen : parExStemLenFrmValCen - parOffsetFrmValCen;
                // A zero stem diameter defaults to half the gear diameter.
                double exStemDia = UtilityFunctions.CompareDoubleEqualTo(parExStemDia, 0) ? 0.5 * gearDiameter : parExStemDia;

                // shaftHeight stays 0 in this builder, so the terms that add it below leave
                // heights unchanged. handWheelHeight starts as ValCenToHWCen and is derived only
                // when that is zero.
                double shaftHeight = 0, handWheelHeight = parValCenToHWCen;
                if (UtilityFunctions.CompareDoubleEqualTo(parValCenToHWCen, 0))
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan(parHwYOffsetFrmGearBot, 0.000001))
                    {
                        // Measured from the bottom of the gear box, which sits on top of the
                        // extension stem. Example: base 0.2, stem 0.6 and offset 0.15 give 0.95.
                        handWheelHeight = parOffsetFrmValCen + parHwYOffsetFrmGearBot + exStemLengthFromValCen + shaftHeight;
                    }
                    else if (UtilityFunctions.CompareDoubleGreaterThan(parValCenToHWTop, 0.000001))
                        handWheelHeight = parValCenToHWTop - handwheelDiameter / 2;
                    else
                    {
                        // With no vertical reference, the centre sits 0.25 × diameter below
                        // OperatorHeight. When OperatorHeight is not given, it sits at mid gear
                        // depth above the extension stem instead.
                        handWheelHeight = UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001) ? parOperatorHeight - 0.25 * handwheelDiameter : parOffsetFrmValCen + exStemLengthFromValCen + shaftHeight + parGearDepth / 2;
                    }
                }

                // oprHeight serves only as the gear box top in the final branches, reached when
                // neither OperatorHeight nor a positive gear depth exists.
                double oprHeight = UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001) ? parOperatorHeight : UtilityFunctions.CompareDoubleGreaterThan(parGearDepth, 0.000001) ? parOffsetFrmValCen + exStemDia + shaftHeight + parGearDepth : handWheelHeight - 0.4 * handwheelDiameter + parGearDepth;

                // The gear box starts where the extension stem ends.
                Position firstPosition = new Position(0, parOffsetFrmValCen + exStemLengthFromValCen + shaftHeight, 0);
                Position secondPosition = new Position();

                if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001))
                    secondPosition.Set(0, parOperatorHeight, 0);
                else if (UtilityFunctions.CompareDoubleGreaterThan(parGearDepth, 0.000001))
                    secondPosition.Set(0, firstPosition.Y + parGearDepth, 0);
                else
                    secondPosition.Set(0, oprHeight, 0);

                m_Physical.Outputs.Add("GearBox", Graphics3D.CreateCylinder(firstPosition, secondPosition, gearDiameter));
                
                // Handwheel side: −1 for bases 21, 25 and 27, +1 otherwise. In this builder that
                // sends 25 to −X and 26 to +X.
                int a = pipePart.DimensionalBasis == 21 || pipePart.DimensionalBasis == 25 || pipePart.DimensionalBasis == 27 ? -1 : 1;
                firstPosition.Set(a * handleLength, handWheelHeight, 0);
                // The stem runs along +Z to gearLength less half the rim tube thickness. Its end
                // is the wheel centre used next.
                secondPosition.Set(firstPosition.X, firstPosition.Y, gearLength - 0.15 * handwheelDiameter / 2);

                m_Physical.Outputs.Add("HandwheelStem", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.1 * handwheelDiameter));

                Vector axisVector = new Vector(0, 0, 1);

                Matrix4X4 m = new Matrix4X4();
                m.Rotate(Math.PI / 2, axisVector);

                Vector rVec = UtilityFunctions.GetOrthonormalVector(axisVector);

                // The rim uses the same 0.425/0.075 split of the diameter as RunPDB1_11_15, so its
                // outer edge equals the handwheel diameter.
                m_Physical.Outputs.Add("Handwheel", Graphics3D.CreateTorus(secondPosition, axisVector, rVec, handwheelDiameter / 2 - 0.15 * handwheelDiameter / 2, 0.15 * handwheelDiameter / 2));

                firstPosition.Set(secondPosition.X, secondPosition.Y, secondPosition.Z);
                secondPosition.Set(firstPosition.X, firstPosition.Y - 0.85 * handwheelDiameter / 2, firstPosition.Z);

                m_Physical.Outputs.Add("HandwheelSpoke1", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * handwheelDiameter));

                // Spoke 1 points down −Y. Spokes 2 and 3 go ±cos 30° in X and sin 30° up in Y,
                // giving three spokes 120° apart in the XY plane.
                secondPosition.Set(firstPosition.X + 0.85 * handwheelDiameter / 2 * Math.Cos(Math.PI / 6), firstPosition.Y + 0.85 * handwheelDiameter / 2 * Math.Sin(Math.PI / 6), firstPosition.Z);
                m_Physical.Outputs.Add("HandwheelSpoke2", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * handwheelDiameter));

                secondPosition.Set(firstPosition.X - 0.85 * handwheelDiameter / 2 * Math.Cos(Math.PI / 6), firstPosition.Y + 0.85 * handwheelDiameter / 2 * Math.Sin(Math.PI / 6), firstPosition.Z);
                m_Physical.Outputs.Add("HandwheelSpoke3", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * handwheelDiameter));

                // Half-section of the extension stem in the XY plane, from the axis out and back.
                // The radius is exStemDia/2 over the first and last 5% of the length, 3/8 of the
                // diameter up to 25% and from 75%, and 1/4 of it in the middle. Example with
                // diameter 0.1 and length 0.6: radius 0.05 for 0–0.03, 0.0375 up to 0.15, 0.025 up
                // to 0.45.
                Collection<Position> positions = new Collection<Position>();
                positions.Add(new Position(0, parOffsetFrmValCen, 0));
                positions.Add(new Position(exStemDia / 2, parOffsetFrmValCen, 0));
                positions.Add(new Position(exStemDia / 2, parOffsetFrmValCen + 0.05 * exStemLengthFromValCen, 0));
                positions.Add(new Position(3 * exStemDia / 8, parOffsetFrmValCen + 0.05 * exStemLengthFromValCen, 0));
                positions.Add(new Position(3 * exStemDia / 8, parOffsetFrmValCen + 0.25 * exStemLengthFromValCen, 0));
                positions.Add(new Position(exStemDia / 4, parOffsetFrmValCen + 0.25 * exStemLengthFromValCen, 0));
                positions.Add(new Position(exStemDia / 4, parOffsetFrmValCen + 0.75 * exStemLengthFromValCen, 0));
                positions.Add(new Position(3 * exStemDia / 8, parOffsetFrmValCen + 0.75 * exStemLengthFromValCen, 0));
                positions.Add(new Position(3 * exStemDia / 8, parOffsetFrmValCen + 0.95 * exStemLengthFromValCen, 0));
                positions.Add(new Position(exStemDia / 2, parOffsetFrmValCen + 0.95 * exStemLengthFromValCen, 0));
                positions.Add(new Position(exStemDia / 2, parOffsetFrmValCen + exStemLengthFromValCen, 0));
                positions.Add(new Position(0, parOffsetFrmValCen + exStemLengthFromValCen, 0));

                // The outline is turned a full turn about the Y axis through the base point,
                // giving a solid of revolution with wider ends.
                m_Physical.Outputs.Add("ExtensionStem", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(positions), new Vector(0, 1, 0), new Position(0, parOffsetFrmValCen, 0), 2 * Math.PI));

                firstPosition.Set(0, parOffsetFrmValCen + exStemLengthFromValCen + shaftHeight, gearDiameter / 2);

                // The box spans ±gearDiameter/2 in Z and runs in X from the axis to 1.2 ×
                // handleLength on the handwheel side. Its top matches the gear box top chosen
                // above.
                if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001))
                    secondPosition.Set(1.2 * a * handleLength, parOperatorHeight, -gearDiameter / 2);
                else if (UtilityFunctions.CompareDoubleGreaterThan(parGearDepth, 0.000001))
                    secondPosition.Set(1.2 * a * handleLength, firstPosition.Y + parGearDepth, -gearDiameter / 2);
                else
                    secondPosition.Set(1.2 * a * handleLength, oprHeight, -gearDiameter / 2);

                m_Physical.Outputs.Add("ActBox1", Graphics3D.CreateBox(firstPosition, secondPosition));
                
                //Create Valve Accessory at hand wheel stem
                try
                {
                    // Placed at the wheel centre, the end of the stem.
                    Position accessoryPosition = new Position(a * handleLength, handWheelHeight, gearLength - 0.15 * handwheelDiameter / 2);
                    this.m_Physical.Outputs.Add("ValveAccessory", UtilityFunctions.CreateAccessoryGivenIndex(connection, pipePart, 1, accessoryPosition, new Vector(1, 0, 0), new Vector(0, 0, -1)));
                }
                catch
                {
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same layout as RunPDB25_26 without the extension stem: gear box on the base, a Z stem at
        /// the handle offset, a rim torus and three XY spokes. Bases 27 and 28 lift the gear box by
        /// ShaftHeight and fill the gap with a shaft cylinder. Bases 21 and 27 put the handwheel at
        /// −X; 24 and 28 put it at +X.
        /// </summary>
        private void RunPDB21_24_27_28(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {

                // Zero checks go through the shared helpers by input name instead of inline
                // messages. Only 27 and 28 also check ShaftHeight, because only they draw the
                // shaft.
                UtilityFunctions.CheckAllParametersForZeroValues(this, "HwXOffsetFrmOpStem", "HandwheelDiameter", "HandwheelRadius");

                if (partDataBasis == 27 || partDataBasis == 28)
                    UtilityFunctions.CheckParameterForZeroValues(this, "ShaftHeight");

                //House Keeping
                double handwheelDiameter = UtilityFunctions.CompareDoubleGreaterThan(parHandwheelDiameter, 0.000001) ? parHandwheelDiameter : UtilityFunctions.CompareDoubleGreaterThan(parHandwheelRadius, 0.000001) ? (double)2 * parHandwheelRadius : 2* parHwXOffsetFrmOpStem;
                double handleLength = UtilityFunctions.CompareDoubleGreaterThan(parHwXOffsetFrmOpStem, 0.000001) ? parHwXOffsetFrmOpStem : handwheelDiameter / 2;
                parGearDepth = UtilityFunctions.CompareDoubleGreaterThan(parGearDepth, 0.000001) ? parGearDepth : 0.65 * handwheelDiameter;

                double gearDiameter = 0;
                double gearLength = 0;

                if (UtilityFunctions.CompareDoubleEqualTo(parHwZOffsetOpFrmStem, 0))
                {
                    gearDiameter = UtilityFunctions.CompareDoubleGreaterThan(parGearDiameter, 0.000001) ? parGearDiameter : 2 * parGearRadius;
                    gearLength = gearDiameter;
                }
                else
                {
                    gearDiameter = UtilityFunctions.CompareDoubleGreaterThan(parGearDiameter, 0.000001) ? parGearDiameter : UtilityFunctions.CompareDoubleGreaterThan(parGearRadius, 0.000001) ? (double)2 * parGearRadius : parHwZOffsetOpFrmStem;
                    gearLength = parHwZOffsetOpFrmStem;
                }

                // Widens the gear to at least 2 × handleLength so the handle offset lies within
                // the gear radius. Example: handleLength 0.25 and gear 0.4 give radius 0.2, not
                // above 0.25, so the diameter becomes 0.5.
                gearDiameter = UtilityFunctions.CompareDoubleGreaterThan(gearDiameter / 2, handleLength) ? gearDiameter : 2 * handleLength;
                if (UtilityFunctions.CompareDoubleLessThan(gearLength, gearDiameter / 2))
                {
                    gearLength = gearDiameter;
                }

                // shaftHeight is ShaftHeight for 27 and 28 and 0 for 21 and 24. It raises the gear
                // box bottom and the derived handwheel heights.
                double shaftHeight = UtilityFunctions.CompareDoubleEqualTo(partDataBasis, 27) || UtilityFunctions.CompareDoubleEqualTo(partDataBasis, 28) ? parShaftHeight : 0, handWheelHeight = parValCenToHWCen;
                if (UtilityFunctions.CompareDoubleEqualTo(parValCenToHWCen, 0))
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan(parHwYOffsetFrmGearBot, 0.000001))
                    {
                        handWheelHeight = parOffsetFrmValCen + parHwYOffsetFrmGearBot + shaftHeight;
                    }
                    else if (UtilityFunctions.CompareDoubleGreaterThan(parValCenToHWTop, 0.000001))
                        handWheelHeight = parValCenToHWTop - handwheelDiameter / 2;
                    else
                    {
                        // For 21 and 24, the centre is taken 0.25 × diameter below OperatorHeight
                        // even when that input is zero. For 27 and 28, a missing OperatorHeight
                        // falls back to mid gear depth above the shaft.
                        handWheelHeight = UtilityFunctions.CompareDoubleEqualTo(partDataBasis, 21) || UtilityFunctions.CompareDoubleEqualTo(partDataBasis, 24) ? parOperatorHeight - 0.25 * handwheelDiameter : UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001) ? parOperatorHeight - 0.25 * handwheelDiameter : parOffsetFrmValCen + shaftHeight + parGearDepth / 2;
                    }
                }

                double oprHeight = UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001) ? parOperatorHeight : UtilityFunctions.CompareDoubleGreaterThan(parGearDepth, 0.000001) ? parOffsetFrmValCen + shaftHeight + parGearDepth : handWheelHeight - 0.4 * handwheelDiameter + parGearDepth;

                // The gear box bottom sits on top of the shaft for 27 and 28, and on the base for
                // 21 and 24.
                Position firstPosition = new Position(0, parOffsetFrmValCen + shaftHeight, 0);
                Position secondPosition = new Position();

                if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001))
                {
                    secondPosition.Set(0, parOperatorHeight, 0);
                }
                else if (UtilityFunctions.CompareDoubleGreaterThan(parGearDepth, 0.000001))
                {
                    secondPosition.Set(0, firstPosition.Y + parGearDepth, 0);
                }
                else
                {
                    secondPosition.Set(0, oprHeight, 0);
                }

                m_Physical.Outputs.Add("GearBox", Graphics3D.CreateCylinder(firstPosition, secondPosition, gearDiameter));

                // −1 for 21 and 27 puts the handwheel at −X; 24 and 28 get +1.
                int a = partDataBasis == 21 || partDataBasis == 25 || partDataBasis == 27 ? -1 : 1;
                firstPosition.Set(a * handleLength, handWheelHeight, 0);
                secondPosition.Set(firstPosition.X, firstPosition.Y, gearLength - 0.15 * handwheelDiameter / 2);

                m_Physical.Outputs.Add("HandwheelStem", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.1 * handwheelDiameter));


                Vector axisVector = new Vector(0, 0, 1);

                Vector rVec = UtilityFunctions.GetOrthonormalVector(axisVector);

                // A separate Position object carries the stem end to the torus as its centre,
                // while secondPosition is reused for the spoke ends.
                Position handleStemPosition = new Position(secondPosition);

                Torus3d handWheel = Graphics3D.CreateTorus(handleStemPosition, axisVector, rVec, handwheelDiameter / 2 - 0.15 * handwheelDiameter / 2, 0.15 * handwheelDiameter / 2);
                m_Physical.Outputs.Add("Handwheel", handWheel);

                firstPosition.Set(secondPosition.X, secondPosition.Y, secondPosition.Z);
                secondPosition.Set(firstPosition.X, firstPosition.Y - 0.85 * handwheelDiameter / 2, firstPosition.Z);

                m_Physical.Outputs.Add("HandwheelSpoke1", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * handwheelDiameter));

                secondPosition.Set(firstPosition.X + 0.85 * handwheelDiameter / 2 * Math.Cos(Math.PI / 6), firstPosition.Y + 0.85 * handwheelDiameter / 2 * Math.Sin(Math.PI / 6), firstPosition.Z);
                m_Physical.Outputs.Add("HandwheelSpoke2", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * handwheelDiameter));

                secondPosition.Set(firstPosition.X - 0.85 * handwheelDiameter / 2 * Math.Cos(Math.PI / 6), firstPosition.Y + 0.85 * handwheelDiameter / 2 * Math.Sin(Math.PI / 6), firstPosition.Z);
                m_Physical.Outputs.Add("HandwheelSpoke3", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * handwheelDiameter));

                // The shaft fills the ShaftHeight gap between the base and the raised gear box, at
                // 0.75 × gear diameter.
                if (partDataBasis == 27 || partDataBasis == 28)
                {
                    firstPosition.Set(0, parOffsetFrmValCen, 0);
                    secondPosition.Set(firstPosition.X, firstPosition.Y + parShaftHeight, 0);

                    m_Physical.Outputs.Add("Shaft", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.75 * gearDiameter));
                }

                //Create Valve Accessory at hand wheel stem
                Vector vx = new Vector(1, 0, 0);
                Vector vz = new Vector(0, 0, -1);
                Vector vy = new Vector(0, -1, 0);

                Position accessoryPosition = new Position(a * handleLength, handWheelHeight, gearLength - 0.15 * handwheelDiameter / 2);
                // Unlike the two builders above, failures here are not caught locally: an
                // exception reaches the method's outer handler and is rethrown. A null result
                // simply adds no accessory.
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition, vx, vz);
                if (componentOcc != null)
                    m_Physical.Outputs.Add("ValveAccessory", componentOcc);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws a box and a gear box cylinder on the base, each GearDepth tall, the cylinder 2 ×
        /// Offset across. A stem then runs along Z at (±HwXOffsetFrmOpStem, base +
        /// HwYOffsetFrmGearBot) and ends in a rim torus with three spokes in the XY plane. Basis 63
        /// puts the box and handwheel on −X, basis 64 on +X; the handwheel sizes come straight from
        /// the inputs, without fallbacks.
        /// </summary>
        private void RunPDB63_64(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "GearDepth", "HandwheelDiameter", "Offset");

                int a;
                Position firstPosition = new Position(0, parOffsetFrmValCen, parOffset);
                // Box corners run from (0, base, Offset) to (±1.2 × Offset, base + GearDepth,
                // −Offset). The box spans the gear width in Z and reaches 1.2 × Offset toward the
                // handwheel side.
                Position secondPosition = new Position(1.2 * (partDataBasis == 63 ? -1 : 1) * parOffset, parOffsetFrmValCen + parGearDepth, -parOffset);

                Projection3d p1 = Graphics3D.CreateBox(firstPosition, secondPosition);
                m_Physical.Outputs.Add("box", p1);
                firstPosition.Set(0, parOffsetFrmValCen, 0);
                // When GearDepth is not positive, secondPosition keeps the box corner, so the
                // cylinder ends at that corner instead of a point on the axis.
                if (UtilityFunctions.CompareDoubleGreaterThan(parGearDepth, 0.000001))
                {
                    secondPosition.Set(0, parOffsetFrmValCen + parGearDepth, 0);
                }

                m_Physical.Outputs.Add("GearBox", Graphics3D.CreateCylinder(firstPosition, secondPosition, 2 * parOffset));

                if (partDataBasis == 63)
                {
                    a = -1;
                }
                else
                {
                    a = 1;
                }

                firstPosition.Set(a * parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0);
                // The stem ends 0.05 × diameter short of HwZOffsetOpFrmStem, which equals the rim
                // tube radius used below. The rim's outer face therefore reaches that Z offset.
                secondPosition.Set(firstPosition.X, firstPosition.Y, parHwZOffsetOpFrmStem - 0.1 * parHandwheelDiameter / 2);

                m_Physical.Outputs.Add("HandwheelStem", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.1 * parHandwheelDiameter));

                Position handleStemPosition = new Position(secondPosition.X, parOffsetFrmValCen + parHwYOffsetFrmGearBot, secondPosition.Z);

                Vector axisVector = new Vector(0, 0, 1);
                Vector rVec = UtilityFunctions.GetOrthonormalVector(axisVector);

                // Here the major radius is the full half diameter and the tube radius is 0.05 ×
                // diameter, so the rim's outer edge reaches 0.55 × diameter. The other builders
                // instead fit the outer edge to the diameter.
                Torus3d handWheel = Graphics3D.CreateTorus(handleStemPosition, axisVector, rVec, parHandwheelDiameter / 2, 0.1 * parHandwheelDiameter / 2);
                m_Physical.Outputs.Add("Handwheel", handWheel);

                firstPosition.Set(secondPosition.X, secondPosition.Y, secondPosition.Z);
                // A spoke length of 0.9 × diameter / 2 = 0.45 × diameter ends each spoke at the
                // inner edge of the rim tube (0.5 − 0.05). Spokes 2 and 3 follow at ±cos 30° and
                // sin 30°, 120° apart.
                secondPosition.Set(firstPosition.X, firstPosition.Y - 0.9 * parHandwheelDiameter / 2, firstPosition.Z);

                m_Physical.Outputs.Add("HandwheelSpoke1", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * parHandwheelDiameter));

                secondPosition.Set(firstPosition.X + 0.9 * parHandwheelDiameter / 2 * Math.Cos(Math.PI / 6), firstPosition.Y + 0.9 * parHandwheelDiameter / 2 * Math.Sin(Math.PI / 6), firstPosition.Z);
                m_Physical.Outputs.Add("HandwheelSpoke2", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * parHandwheelDiameter));

                secondPosition.Set(firstPosition.X - 0.9 * parHandwheelDiameter / 2 * Math.Cos(Math.PI / 6), firstPosition.Y + 0.9 * parHandwheelDiameter / 2 * Math.Sin(Math.PI / 6), firstPosition.Z);
                m_Physical.Outputs.Add("HandwheelSpoke3", Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * parHandwheelDiameter));

                Vector vx = new Vector(1, 0, 0);
                Vector vz = new Vector(0, 0, -1);
                Vector vy = new Vector(0, -1, 0);

                // The accessory sits on the stem, 80% of the way from the gear face at Z = Offset
                // to the handwheel offset. Example: Offset 0.1 and Z offset 0.3 give Z = 0.26.
                Position accessoryPosition = new Position(a * parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, parOffset + 0.8 * (parHwZOffsetOpFrmStem - parOffset));
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition, vx, vz);
                if (componentOcc != null)
                    m_Physical.Outputs.Add("ValveAccessory", componentOcc);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws a gear box cylinder topped by a turned elliptical dome, a shaft rising to
        /// OperatorHeight, a horizontal stem along +Z at mid gear depth, four inclined spokes and a
        /// rim torus facing +Z. The output names follow their own order: the first spoke is stored
        /// as Handwheel, the others as HandwheelSpoke1, HandwheelSpoke2 and Spoke4, and the rim as
        /// HandwheelSpoke3.
        /// </summary>
        private void RunPDB154(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {

                UtilityFunctions.CheckParameterForZeroValues(this, "OperatorHeight", "GearDiameter", "HandwheelDiameter", "HwZOffsetOpFrmStem");

                double gearDepth;
                // A zero gear depth defaults to 20% of OperatorHeight. Example: OperatorHeight 1.0
                // gives 0.2, so the cylinder below is 0.14 tall.
                if (UtilityFunctions.CompareDoubleEqualTo(parGearDepth, 0.0))
                {
                    gearDepth = 0.2 * parOperatorHeight;
                }
                else
                {
                    gearDepth = parGearDepth;
                }

                Position firstPosition = new Position(0, parOffsetFrmValCen, 0);
                // The cylinder takes 70% of the gear depth; the dome fills the remaining 30%.
                Position secondPosition = new Position(0, parOffsetFrmValCen + gearDepth * 0.7, 0);

                Projection3d gearBox = Graphics3D.CreateCylinder(firstPosition, secondPosition, parGearDiameter);
                this.m_Physical.Outputs.Add("GearBox", gearBox);

                Vector axisVector = new Vector(0, 0, 1);

                // These three values go into the slots that the other arc calls in this class use
                // for ratio, start angle and sweep. The arc therefore has ratio 0.3 × gearDepth /
                // gear radius, starts at 0 and sweeps a quarter turn. Example: depth 0.2 and
                // diameter 0.4 give a ratio of 0.3.
                double startAngle = 0.3 * (gearDepth / (parGearDiameter / 2));
                double sweepAngle = 0;
                double majorAxisRatio = Math.PI / 2;
                Vector majorAxis = new Vector(0, 1, 0);


                Position centerPos = new Position();

                // A quarter ellipse centred on the axis at the cylinder top, with a semi-axis of
                // one gear radius along X. Taking the ratio as minor over major, as in the other
                // arc calls here, its height is 0.3 × gearDepth. Turned about Y through the
                // origin, it becomes the dome.
                EllipticalArc3d arc = Graphics3D.CreateEllipticalArc(new Position(0, parOffsetFrmValCen + 0.7 * gearDepth, 0), axisVector, new Vector(parGearDiameter / 2, 0, 0), startAngle, sweepAngle, majorAxisRatio);

                Revolution3d dome = Graphics3D.CreateRevolution(arc, majorAxis, centerPos, 2 * Math.PI);
                this.m_Physical.Outputs.Add("Dome", dome);
                // startAngle is reused as the shaft diameter: ShaftDiameter, or 0.3 × gear
                // diameter when that is zero.
                if (UtilityFunctions.CompareDoubleEqualTo(parShaftDiameter, 0.0))
                {
                    startAngle = 0.3 * parGearDiameter;
                }
                else
                {
                    startAngle = parShaftDiameter;
                }

                firstPosition.Set(0, parOffsetFrmValCen + gearDepth * 0.7, 0);
                // The shaft runs from the cylinder top up to OperatorHeight, taken as an absolute
                // Y and not added to the base offset.
                secondPosition.Set(0, parOperatorHeight, 0);

                Projection3d shaft = Graphics3D.CreateCylinder(firstPosition, secondPosition, startAngle);
                this.m_Physical.Outputs.Add("Shaft", shaft);
                // sweepAngle is reused as the stem diameter: StemDiameter, or 0.4 × handwheel
                // diameter when that is zero. The spokes get 30% of it.
                if (UtilityFunctions.CompareDoubleEqualTo(parStemDiameter, 0.0))
                {
                    sweepAngle = 0.4 * parHandwheelDiameter;
                }
                else
                {
                    sweepAngle = parStemDiameter;
                }

                firstPosition.Set(0, parOffsetFrmValCen + gearDepth * 0.5, 0);
                // The stem leaves the gear at mid gear depth and runs along +Z to 75% of the
                // handwheel Z offset, where all four spokes start.
                secondPosition.Set(0, parOffsetFrmValCen + gearDepth * 0.5, parHwZOffsetOpFrmStem * 0.75);

                Projection3d stem = Graphics3D.CreateCylinder(firstPosition, secondPosition, sweepAngle);
                this.m_Physical.Outputs.Add("HandwheelStem", stem);

                double handleDiameter = 0.3 * sweepAngle;

                // Each spoke runs from the stem end to a point 0.475 × diameter from the wheel
                // axis at Z = offset − 0.05 × diameter. They go to +Y, −Y, +X and −X in turn, so
                // the spokes lean outward toward the rim.
                firstPosition.Set(0, parOffsetFrmValCen + gearDepth * 0.5, parHwZOffsetOpFrmStem * 0.75);
                secondPosition.Set(0, parOffsetFrmValCen + gearDepth * 0.5 + parHandwheelDiameter * 0.475, parHwZOffsetOpFrmStem - parHandwheelDiameter * 0.05);
                Projection3d spoke1 = Graphics3D.CreateCylinder(firstPosition, secondPosition, handleDiameter);
                this.m_Physical.Outputs.Add("Handwheel", spoke1);

                firstPosition.Set(0, parOffsetFrmValCen + gearDepth * 0.5, parHwZOffsetOpFrmStem * 0.75);
                secondPosition.Set(0, parOffsetFrmValCen + gearDepth * 0.5 - parHandwheelDiameter * 0.475, parHwZOffsetOpFrmStem - parHandwheelDiameter * 0.05);
                Projection3d spoke2 = Graphics3D.CreateCylinder(firstPosition, secondPosition, handleDiameter);
                this.m_Physical.Outputs.Add("HandwheelSpoke1", spoke2);

                firstPosition.Set(0, parOffsetFrmValCen + gearDepth * 0.5, parHwZOffsetOpFrmStem * 0.75);
                secondPosition.Set(parHandwheelDiameter * 0.475, parOffsetFrmValCen + gearDepth * 0.5, parHwZOffsetOpFrmStem - parHandwheelDiameter * 0.05);
                Projection3d spoke3 = Graphics3D.CreateCylinder(firstPosition, secondPosition, handleDiameter);
                this.m_Physical.Outputs.Add("HandwheelSpoke2", spoke3);

                firstPosition.Set(0, parOffsetFrmValCen + gearDepth * 0.5, parHwZOffsetOpFrmStem * 0.75);
                secondPosition.Set(-parHandwheelDiameter * 0.475, parOffsetFrmValCen + gearDepth * 0.5, parHwZOffsetOpFrmStem - parHandwheelDiameter * 0.05);
                Projection3d spoke4 = Graphics3D.CreateCylinder(firstPosition, secondPosition, handleDiameter);
                this.m_Physical.Outputs.Add("Spoke4", spoke4);

                firstPosition.Set(0, parOffsetFrmValCen + gearDepth * 0.5, parHwZOffsetOpFrmStem - parHandwheelDiameter * 0.05);
                Vector axis = new Vector(0, 0, 1);
                Vector rVector = UtilityFunctions.GetOrthonormalVector(axis);
                // The rim is centred where the spokes end, with a major radius of half the
                // diameter and a tube radius of 0.1 × diameter. The spoke ends, 0.475 × diameter
                // out, lie inside the tube.
                Torus3d torus = Graphics3D.CreateTorus(firstPosition, axis, rVector, parHandwheelDiameter / 2, 0.1 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("HandwheelSpoke3", torus);

                //Create Valve Accessory at hand wheel stem
                Vector vx = new Vector(1, 0, 0);
                Vector vz = new Vector(0, 0, -1);
                Vector vy = new Vector(0, -1, 0);

                Position accessoryPosition = new Position(0, parOffsetFrmValCen + gearDepth * 0.5, parHwZOffsetOpFrmStem - parHandwheelDiameter * 0.05);
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition, vx, vz);
                if (componentOcc != null)
                    this.m_Physical.Outputs.Add("ValveAccessory", componentOcc);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws two stacked boxes reaching to the −X side. At X = −HwXOffsetFrmOpStem it adds a
        /// stem and a wider hub along +Z, a rim torus facing +Z and four spokes toward ±X and ±Y.
        /// RunPDB221 builds the same shapes mirrored to +X.
        /// </summary>
        private void RunPDB220(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "GearDepth", "HandwheelDiameter", "HwZOffsetOpFrmStem");

                // The base box runs in X from −2 × HwXOffsetFrmOpStem to Offset + 0.2 × that
                // offset. It covers the lower 20% of GearDepth and Z within ±0.6 ×
                // HwZOffsetOpFrmStem.
                Position firstPosition = new Position(-2 * parHwXOffsetFrmOpStem, parOffsetFrmValCen, 0.6 * parHwZOffsetOpFrmStem);
                Position secondPosition = new Position(parOffset + 0.2 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + 0.2 * parGearDepth, -0.6 * parHwZOffsetOpFrmStem);
                Projection3d baseBox = Graphics3D.CreateBox(firstPosition, secondPosition);
                this.m_Physical.Outputs.Add("BaseBox", baseBox);

                firstPosition.Set(-1.8 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + 0.2 * parGearDepth, 0.6 * parHwZOffsetOpFrmStem);
                // The upper box covers the rest of GearDepth. It is slightly narrower in X and
                // pulled in from −Z by 0.2 × HwXOffsetFrmOpStem.
                secondPosition.Set(parOffset, parOffsetFrmValCen + parGearDepth, -0.6 * parHwZOffsetOpFrmStem + 0.2 * parHwXOffsetFrmOpStem);

                Projection3d gearBox = Graphics3D.CreateBox(firstPosition, secondPosition);
                this.m_Physical.Outputs.Add("GearBox", gearBox);

                // The stem spans 0.6 to 0.75 of the Z offset and the hub 0.75 to 0.88, both at
                // height base + HwYOffsetFrmGearBot. The stem starts at 0.6, the Z face of the
                // boxes.
                firstPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.6 * parHwZOffsetOpFrmStem);
                secondPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.75 * parHwZOffsetOpFrmStem);
                Projection3d stem = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.1 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("HandwheelStem", stem);

                firstPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.75 * parHwZOffsetOpFrmStem);
                secondPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.88 * parHwZOffsetOpFrmStem);
                Projection3d hub = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.18 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("Hub", hub);

                // The rim tube diameter is 0.1 × handwheel diameter, clamped to 0.015–0.05.
                // Examples: 0.3 gives 0.03; 0.1 gives 0.01, raised to 0.015; 0.8 gives 0.08, cut
                // to 0.05.
                double handleDiameter = 0.1 * parHandwheelDiameter;

                if (UtilityFunctions.CompareDoubleLessThan(handleDiameter, 0.015))
                {
                    handleDiameter = 0.015;
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(handleDiameter, 0.05))
                {
                    handleDiameter = 0.05;
                }

                Position centerPos = new Position(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, parHwZOffsetOpFrmStem - 0.5 * handleDiameter);
                Vector axisVector = new Vector(0, 0, 1);
                Vector rVec = UtilityFunctions.GetOrthonormalVector(axisVector);

                // The centre sits half a tube diameter inside the Z offset, with a major radius of
                // (diameter − tube)/2. The rim's outer edge and outer face thus reach the
                // handwheel diameter and the Z offset.
                Torus3d handwheel = Graphics3D.CreateTorus(centerPos, axisVector, rVec, (double)((parHandwheelDiameter - handleDiameter) / 2), handleDiameter / 2);
                this.m_Physical.Outputs.Add("Handwheel", handwheel);

                double spokeDiam = 0.1 * parHandwheelDiameter;

                // Spokes start inside the hub at 0.82 of the Z offset and end on the rim
                // centreline, (diameter − tube)/2 from the axis. Their 0.1 × diameter thickness is
                // not clamped.
                firstPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.82 * parHwZOffsetOpFrmStem);
                secondPosition.Set(-parHwXOffsetFrmOpStem + 0.5 * parHandwheelDiameter - 0.5 * handleDiameter, parOffsetFrmValCen + parHwYOffsetFrmGearBot, parHwZOffsetOpFrmStem - 0.5 * handleDiameter);
                Projection3d spoke1 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("HandwheelSpoke1", spoke1);

                firstPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.82 * parHwZOffsetOpFrmStem);
                secondPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot + 0.5 * parHandwheelDiameter - 0.5 * handleDiameter, parHwZOffsetOpFrmStem - 0.5 * handleDiameter);
                Projection3d spoke2 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("HandwheelSpoke2", spoke2);

                firstPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.82 * parHwZOffsetOpFrmStem);
                secondPosition.Set(-parHwXOffsetFrmOpStem - 0.5 * parHandwheelDiameter + 0.5 * handleDiameter, parOffsetFrmValCen + parHwYOffsetFrmGearBot, parHwZOffsetOpFrmStem - 0.5 * handleDiameter);
                Projection3d spoke3 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("HandwheelSpoke3", spoke3);

                firstPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.82 * parHwZOffsetOpFrmStem);
                secondPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot - 0.5 * parHandwheelDiameter + 0.5 * handleDiameter, parHwZOffsetOpFrmStem - 0.5 * handleDiameter);
                Projection3d spoke4 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("Spoke4", spoke4);

                //Create Valve Accessory At Hand Wheel Stem  
                Vector vx = new Vector(1, 0, 0);
                Vector vz = new Vector(0, 0, -1);
                Vector vy = new Vector(0, -1, 0);

                // The accessory sits on the wheel axis at 0.82 of the Z offset, where all the
                // spokes start.
                Position accessoryPosition = new Position(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.82 * parHwZOffsetOpFrmStem);
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition, vx, vz);
                if (componentOcc != null)
                    this.m_Physical.Outputs.Add("ValveAccessory", componentOcc);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Mirror of RunPDB220 about the YZ plane: the boxes reach to +X, and the stem, hub, rim
        /// and spokes sit at X = +HwXOffsetFrmOpStem. The rim tube is 0.1 × diameter, with no
        /// clamp.
        /// </summary>
        private void RunPDB221(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "GearDepth", "HandwheelDiameter", "HwZOffsetOpFrmStem");

                // The base box runs in X from −Offset − 0.2 × HwXOffsetFrmOpStem to 2 × that
                // offset. It covers the lower 20% of GearDepth and Z within ±0.6 × the Z offset.
                Position firstPosition = new Position(-parOffset - 0.2 * parHwXOffsetFrmOpStem, parOffsetFrmValCen, 0.6 * parHwZOffsetOpFrmStem);
                Position secondPosition = new Position(2 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + 0.2 * parGearDepth, -0.6 * parHwZOffsetOpFrmStem);
                Projection3d baseBox = Graphics3D.CreateBox(firstPosition, secondPosition);
                this.m_Physical.Outputs.Add("BaseBox", baseBox);

                firstPosition.Set(-parOffset, parOffsetFrmValCen + 0.2 * parGearDepth, 0.6 * parHwZOffsetOpFrmStem);
                secondPosition.Set(1.8 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + parGearDepth, -0.6 * parHwZOffsetOpFrmStem + 0.2 * parHwXOffsetFrmOpStem);
                Projection3d gearBox = Graphics3D.CreateBox(firstPosition, secondPosition);
                this.m_Physical.Outputs.Add("GearBox", gearBox);

                firstPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.6 * parHwZOffsetOpFrmStem);
                secondPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.75 * parHwZOffsetOpFrmStem);
                Projection3d stem = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.1 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("HandwheelStem", stem);

                firstPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.75 * parHwZOffsetOpFrmStem);
                secondPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.88 * parHwZOffsetOpFrmStem);
                Projection3d hub = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.18 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("Hub", hub);

                Vector axisVector = new Vector(0, 0, 1);
                Vector rVec = UtilityFunctions.GetOrthonormalVector(axisVector);
                // RunPDB220 clamps this value; here it is not clamped, so a 0.8 handwheel gives a
                // 0.08 tube.
                double handleDiameter = 0.1 * parHandwheelDiameter;

                Position centerPos = new Position(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, parHwZOffsetOpFrmStem - 0.5 * handleDiameter);
                Torus3d handwheel = Graphics3D.CreateTorus(centerPos, axisVector, rVec, (double)((parHandwheelDiameter - handleDiameter) / 2), handleDiameter / 2);
                this.m_Physical.Outputs.Add("Handwheel", handwheel);

                double spokeDiam = 0.1 * parHandwheelDiameter;

                firstPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.82 * parHwZOffsetOpFrmStem);
                secondPosition.Set(parHwXOffsetFrmOpStem - 0.5 * parHandwheelDiameter + 0.5 * handleDiameter, parOffsetFrmValCen + parHwYOffsetFrmGearBot, parHwZOffsetOpFrmStem - 0.5 * handleDiameter);
                Projection3d spoke1 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("HandwheelSpoke1", spoke1);

                firstPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.82 * parHwZOffsetOpFrmStem);
                secondPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot + 0.5 * parHandwheelDiameter - 0.5 * handleDiameter, parHwZOffsetOpFrmStem - 0.5 * handleDiameter);
                Projection3d spoke2 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("HandwheelSpoke2", spoke2);

                firstPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.82 * parHwZOffsetOpFrmStem);
                secondPosition.Set(parHwXOffsetFrmOpStem + 0.5 * parHandwheelDiameter - 0.5 * handleDiameter, parOffsetFrmValCen + parHwYOffsetFrmGearBot, parHwZOffsetOpFrmStem - 0.5 * handleDiameter);
                Projection3d spoke3 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("HandwheelSpoke3", spoke3);

                firstPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.82 * parHwZOffsetOpFrmStem);
                secondPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot - 0.5 * parHandwheelDiameter + 0.5 * handleDiameter, parHwZOffsetOpFrmStem - 0.5 * handleDiameter);
                Projection3d spoke4 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("Spoke4", spoke4);

                //Create Valve Accessory At Hand Wheel Stem  
                Vector vx = new Vector(1, 0, 0);
                Vector vz = new Vector(0, 0, -1);
                Vector vy = new Vector(0, -1, 0);

                Position accessoryPosition = new Position(parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmGearBot, 0.82 * parHwZOffsetOpFrmStem);
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition,new Vector(1,0,0),new Vector(0,0,-1));
                if (componentOcc != null)
                    this.m_Physical.Outputs.Add("ValveAccessory", componentOcc);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws a turned body with a rounded shoulder and a stepped neck, then a turned gear box
        /// with a domed top and an inner cylinder. A horizontal support and stem run toward −X to a
        /// rim torus facing X with four spokes. A tapered cone sits on the top spoke, and a disc
        /// closes the cone end. OperatorHeight is measured from the base to the top of the
        /// handwheel.
        /// </summary>
        private void RunPDB234(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "OperatorHeight", "GearDiameter", "HandwheelDiameter", "B");

                double gearDpth = parGearDepth;
                double l = parHwXOffsetFrmOpStem;
                double h = 0.5 * parGearDiameter;

                // Zero or negative inputs fall back: the gear depth to 0.8 × handwheel diameter,
                // and the handle reach l to 1.8 × gear radius (0.9 × gear diameter).
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parGearDepth, 0.0))
                {
                    gearDpth = 0.8 * parHandwheelDiameter;
                }

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parHwXOffsetFrmOpStem, 0.0))
                {
                    l = 1.8 * h;
                }

                // Handwheel centre height: the base plus OperatorHeight, minus half a diameter, so
                // the wheel top lands at base + OperatorHeight. Example: base 0.2, OperatorHeight
                // 1.2 and diameter 0.4 give 1.2.
                double operatorHeight = parOffsetFrmValCen + parOperatorHeight - 0.5 * parHandwheelDiameter;
                // The body takes OperatorHeight less the gear depth; the gear box then fills the
                // remaining gearDpth up to base + OperatorHeight.
                double stemHeight = parOperatorHeight - gearDpth;

                Position firstPosition = new Position(0, parOffsetFrmValCen, 0);
                Line3d line1 = Graphics3D.CreateLine(new Position(0, firstPosition.Y, 0), new Position(0.5 * parB, firstPosition.Y, 0));
                Line3d line2 = Graphics3D.CreateLine(new Position(0.5 * parB, firstPosition.Y, 0), new Position(0.5 * parB, firstPosition.Y + 0.2 * stemHeight, 0));
                Line3d line3, line4, line5, line6;
                EllipticalArc3d arc1;
                // A quarter-ellipse shoulder narrows from radius 0.5 × parB to 0.23 × parB while
                // rising from 0.2 to 0.35 of stemHeight. The branch puts the axis vector along the
                // longer span and passes the shorter-to-longer ratio, which keeps the ratio at
                // most 1. Example: parB 0.2 and stemHeight 0.3 give 0.054 across against 0.045 up,
                // ratio 0.833, with the major axis on X.
                if (UtilityFunctions.CompareDoubleGreaterThan((0.5 * parB - 0.23 * parB) / (firstPosition.Y + 0.35 * stemHeight - (firstPosition.Y + 0.2 * stemHeight)), 1))
                    arc1 = Graphics3D.CreateEllipticalArc(new Position(0.23 * parB, firstPosition.Y + 0.2 * stemHeight, 0), new Vector(0, 0, 1), new Vector(0.5 * parB - 0.23 * parB, 0, 0), (firstPosition.Y + 0.35 * stemHeight - (firstPosition.Y + 0.2 * stemHeight)) / (0.5 * parB - 0.23 * parB), 0, Math.PI / 2);
                else
                    arc1 = Graphics3D.CreateEllipticalArc(new Position(0.23 * parB, firstPosition.Y + 0.2 * stemHeight, 0), new Vector(0, 0, 1), new Vector(0, firstPosition.Y + 0.35 * stemHeight - (firstPosition.Y + 0.2 * stemHeight), 0), (0.5 * parB - 0.23 * parB) / (firstPosition.Y + 0.35 * stemHeight - (firstPosition.Y + 0.2 * stemHeight)), 3 * Math.PI / 2, Math.PI / 2);


                // The neck runs at 0.23 × parB up to 80% of stemHeight, steps out to 0.27 × parB,
                // and rises to stemHeight. The outline then returns to the axis and runs down it,
                // closing the profile.
                line3 = Graphics3D.CreateLine(new Position(0.23 * parB, firstPosition.Y + 0.35 * stemHeight, 0), new Position(0.23 * parB, firstPosition.Y + 0.8 * stemHeight, 0));
                line4 = Graphics3D.CreateLine(new Position(0.23 * parB, firstPosition.Y + 0.8 * stemHeight, 0), new Position(0.27 * parB, firstPosition.Y + 0.8 * stemHeight, 0));
                line5 = Graphics3D.CreateLine(new Position(0.27 * parB, firstPosition.Y + 0.8 * stemHeight, 0), new Position(0.27 * parB, firstPosition.Y + stemHeight, 0));
                line6 = Graphics3D.CreateLine(new Position(0.27 * parB, firstPosition.Y + stemHeight, 0), new Position(0, firstPosition.Y + stemHeight, 0));
                Line3d line7 = Graphics3D.CreateLine(new Position(0, firstPosition.Y + stemHeight, 0), new Position(0, firstPosition.Y, 0));


                // Curves are added in path order, each starting where the previous one ended, from
                // the base point on the axis round to the axis again.
                Collection<ICurve> profile = new Collection<ICurve>();
                profile.Add(line1);
                profile.Add(line2);
                profile.Add(arc1);
                profile.Add(line3);
                profile.Add(line4);
                profile.Add(line5);
                profile.Add(line6);
                profile.Add(line7);

                Position centerPos = new Position(0, firstPosition.Y, 0);

                ComplexString3d profileCstr = Graphics3D.CreateComplexString(centerPos, profile);
                Vector axis = new Vector(0, 1, 0);
                centerPos.Set(-0.0000001,0,0);

                Revolution3d body = Graphics3D.CreateRevolution(profileCstr, axis, centerPos, 2 * Math.PI);
                this.m_Physical.Outputs.Add("Body", body);

                profile.Clear();

                Line3d line8 = Graphics3D.CreateLine(new Position(0, firstPosition.Y + stemHeight, 0), new Position(0.5 * parGearDiameter, firstPosition.Y + stemHeight, 0));
                Line3d line9 = Graphics3D.CreateLine(new Position(0.5 * parGearDiameter, firstPosition.Y + stemHeight, 0), new Position(0.5 * parGearDiameter, firstPosition.Y + stemHeight + 0.4 * gearDpth, 0));
                EllipticalArc3d arc2;
                // Gear box outline: out to the gear radius, up 40% of gearDpth, then a quarter
                // ellipse over to the axis at 60%. As with the shoulder, the branch places the
                // axis vector along the longer of 0.2 × gearDpth and the gear radius.
                if (UtilityFunctions.CompareDoubleGreaterThan((firstPosition.Y + stemHeight + 0.6 * gearDpth - (firstPosition.Y + stemHeight + 0.4 * gearDpth)) / (0.5 * parGearDiameter - 0), 1))
                    arc2 = Graphics3D.CreateEllipticalArc(new Position(0, firstPosition.Y + stemHeight + 0.4 * gearDpth, 0), new Vector(0, 0, 1), new Vector(0, firstPosition.Y + stemHeight + 0.6 * gearDpth - (firstPosition.Y + stemHeight + 0.4 * gearDpth), 0), (0.5 * parGearDiameter - 0) / (firstPosition.Y + stemHeight + 0.6 * gearDpth - (firstPosition.Y + stemHeight + 0.4 * gearDpth)), 3 * Math.PI / 2, Math.PI / 2);
                else
                    arc2 = Graphics3D.CreateEllipticalArc(new Position(0, firstPosition.Y + stemHeight + 0.4 * gearDpth, 0), new Vector(0, 0, 1), new Vector(0.5 * parGearDiameter - 0, 0, 0), (firstPosition.Y + stemHeight + 0.6 * gearDpth - (firstPosition.Y + stemHeight + 0.4 * gearDpth)) / (0.5 * parGearDiameter - 0), 0, Math.PI / 2);


                Line3d line10 = Graphics3D.CreateLine(new Position(0, firstPosition.Y + stemHeight + 0.6 * gearDpth, 0), new Position(0, firstPosition.Y + stemHeight, 0));

                profile.Add(line8);
                profile.Add(line9);
                profile.Add(arc2);
                profile.Add(line10);

                centerPos.Set(0, firstPosition.Y + stemHeight, 0);

                profileCstr = Graphics3D.CreateComplexString(centerPos, profile);
                centerPos.Set(-0.000001, 0, 0);

                axis.Set(0, 1, 0);
                Revolution3d gearBox = Graphics3D.CreateRevolution(profileCstr, axis, centerPos, 2 * Math.PI);
                this.m_Physical.Outputs.Add("GearBox", gearBox);

                profile.Clear();

                // GearBody2 overlaps the turned gear box from 30% to the full gear depth, at 0.5 ×
                // GearDiameter, and rises above the dome top at 60%.
                centerPos.Set(0, firstPosition.Y + stemHeight + 0.3 * gearDpth, 0);
                Position secondPosition = new Position(0, firstPosition.Y + stemHeight + gearDpth, 0);
                Projection3d gearBody2 = Graphics3D.CreateCylinder(centerPos, secondPosition, 0.5 * parGearDiameter);
                this.m_Physical.Outputs.Add("GearBody2", gearBody2);

                // upperLength is 45% of OperatorHeight − stemHeight, which equals gearDpth, and it
                // sizes the support and stem. Example: gear depth 0.32 gives 0.144.
                double upperLength = 0.45 * (parOperatorHeight - stemHeight);
                firstPosition.Set(0, operatorHeight + 0.25 * upperLength, 0);
                // The support runs from the axis toward −X for 0.65 × l, a quarter of upperLength
                // above the wheel centre. The stem continues from 0.65 × l to 0.8 × l at the
                // centre height.
                secondPosition.Set(-0.65 * l, operatorHeight + 0.25 * upperLength, 0);
                Projection3d supportCyl = Graphics3D.CreateCylinder(firstPosition, secondPosition, upperLength);
                this.m_Physical.Outputs.Add("HandWheelSupport", supportCyl);

                firstPosition.Set(-0.65 * l, operatorHeight, 0);
                secondPosition.Set(-0.8 * l, operatorHeight, 0);
                Projection3d stemCyl = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.3 * upperLength);
                this.m_Physical.Outputs.Add("HandwheelStem", stemCyl);

                firstPosition.Set(-0.95 * l, operatorHeight, 0);
                Vector abVec = new Vector(1, 0, 0);
                Vector carVec = UtilityFunctions.GetOrthonormalVector(abVec);
                // The rim sits at 0.95 × l with an X axis. Its major radius of 0.5 × (diameter −
                // 0.1 × l) and tube radius of 0.05 × l put the outer edge at half the diameter.
                Torus3d tor = Graphics3D.CreateTorus(firstPosition, abVec, carVec, 0.5 * (parHandwheelDiameter - 0.1 * l), 0.05 * l);
                this.m_Physical.Outputs.Add("Handwheel", tor);


                // The spoke size is the smaller of 0.075 × l and 0.24 × upperLength, so both the
                // handle reach and the gear depth cap it.
                double spokeDiam = System.Math.Min(0.075 * l, 0.24 * upperLength);
                firstPosition.Set(-0.8 * l, operatorHeight, 0);
                // Each spoke leans from the stem end at 0.8 × l out to the rim plane at 0.95 × l,
                // 0.45 × diameter from the axis. The four spokes point to +Y, +Z, −Y and −Z.
                secondPosition.Set(-0.95 * l, operatorHeight + 0.45 * parHandwheelDiameter, 0);
                Projection3d spoke1 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("HandwheelSpoke1", spoke1);

                firstPosition.Set(-0.8 * l, operatorHeight, 0);
                secondPosition.Set(-0.95 * l, operatorHeight, 0.45 * parHandwheelDiameter);
                Projection3d spoke2 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("HandwheelSpoke2", spoke2);

                firstPosition.Set(-0.8 * l, operatorHeight, 0);
                secondPosition.Set(-0.95 * l, operatorHeight - 0.45 * parHandwheelDiameter, 0);
                Projection3d spoke3 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("HandwheelSpoke3", spoke3);

                firstPosition.Set(-0.8 * l, operatorHeight, 0);
                secondPosition.Set(-0.95 * l, operatorHeight, -0.45 * parHandwheelDiameter);
                Projection3d spoke4 = Graphics3D.CreateCylinder(firstPosition, secondPosition, spokeDiam);
                this.m_Physical.Outputs.Add("HandwheelSpoke4", spoke4);

                firstPosition.Set(-0.95 * l, operatorHeight + 0.45 * parHandwheelDiameter, 0);
                secondPosition.Set(-1.3 * l, operatorHeight + 0.45 * parHandwheelDiameter, 0);
                // A cone runs from the top spoke's end outward to 1.3 × l, with end sizes of 0.5
                // and 0.85 × spokeDiam.
                Cone3d hwHandle = Graphics3D.CreateCone(firstPosition, secondPosition, 0.5 * spokeDiam, 0.85 * spokeDiam);
                this.m_Physical.Outputs.Add("HwHandle", hwHandle);

                // A flat disc, 0.85 × spokeDiam in size and facing −X, closes the cone's outer
                // end.
                Circle3d cir = Graphics3D.CreateCircle(new Position(-1.3 * l, operatorHeight + 0.45 * parHandwheelDiameter, 0), new Vector(-1, 0, 0), 0.85 * spokeDiam);
                Plane3d plane = Graphics3D.CreatePlane(cir);
                this.m_Physical.Outputs.Add("HSurface", plane);

                //Create Valve Accessory at hand wheel stem
                Vector vx = new Vector(1, 0, 0);
                Vector vz = new Vector(0, 0, -1);
                Vector vy = new Vector(0, -1, 0);

                Position accessoryPosition = new Position(-0.95 * l, operatorHeight, 0);
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition, vx, vz);
                if (componentOcc != null)
                    this.m_Physical.Outputs.Add("ValveAccessory", componentOcc);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws a vertical gear box and stem stack up to HwOffsetFrmValCen, a polygon shape,
        /// collars, and a post and crossbar above the top. A horizontal cylinder then runs toward
        /// +X to a handwheel facing X; CreateHandwheelWithSpokes adds its four spokes. A short
        /// cylinder sits on the rim's top, and a disc caps the neck cone.
        /// </summary>
        private void RunPDB319(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "HwXOffsetFrmOpStem", "HwOffsetFrmValCen");

                // upperLimit is the height from the base to the handwheel axis, and most heights
                // below are fractions of it. Example: HwOffsetFrmValCen 0.9 and base 0.2 give 0.7.
                double upperLimit = parHwOffsetFrmValCen - parOffsetFrmValCen;
                double handwheelDiameter = parHandwheelDiameter;

                // A zero diameter becomes twice the gap from the handwheel axis to OperatorHeight,
                // so the wheel top meets OperatorHeight. Example: 1.1 and 0.9 give 0.4.
                if (UtilityFunctions.CompareDoubleEqualTo(parHandwheelDiameter, 0.0))
                {
                    handwheelDiameter = 2 * (parOperatorHeight - parHwOffsetFrmValCen);
                }
                double l = 0.4 * handwheelDiameter;
                double h = parHwXOffsetFrmOpStem;

                Position firstPosition = new Position(0, parOffsetFrmValCen, 0);
                Position secondPosition = new Position(0, parOffsetFrmValCen + 0.15 * upperLimit, 0);
                // h starts as HwXOffsetFrmOpStem and sets the gear box size and most stack widths;
                // it is replaced further down.
                Projection3d gearBox = Graphics3D.CreateCylinder(firstPosition, secondPosition, h);
                this.m_Physical.Outputs.Add("GearBox", gearBox);

                firstPosition.Set(0, parOffsetFrmValCen + 0.15 * upperLimit, 0);
                secondPosition.Set(0, parOffsetFrmValCen + upperLimit, 0);
                Projection3d stem = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.3 * h);
                this.m_Physical.Outputs.Add("HandwheelStem", stem);

                SymbolGeometryHelper symbolGeometryHelper = new SymbolGeometryHelper();
                // The helper is positioned at 35% of upperLimit and 0.25 × h toward −X, with X and
                // Y as its two orientation vectors. CreatePolygon then builds the shape from it,
                // with sizes derived from h.
                UtilityFunctions.SetPosOrien(ref symbolGeometryHelper, new Position(-0.25 * h, parOffsetFrmValCen + 0.35 * upperLimit, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                Projection3d handWheel = Graphics3D.CreatePolygon(ref symbolGeometryHelper, 6, (double)0.07 * h, (double)0.5 * h);
                this.m_Physical.Outputs.Add("Handwheel", handWheel);

                firstPosition.Set(0, parOffsetFrmValCen + 0.7 * upperLimit, 0);
                secondPosition.Set(0, parOffsetFrmValCen + 0.78 * upperLimit, 0);
                Projection3d spoke1 = Graphics3D.CreateCylinder(firstPosition, secondPosition, (double)0.65 * h);
                this.m_Physical.Outputs.Add("HandwheelSpoke1", spoke1);

                firstPosition.Set(0, parOffsetFrmValCen + upperLimit, 0);
                secondPosition.Set(0, parOffsetFrmValCen + upperLimit + 0.8 * l, 0);
                Projection3d spoke2 = Graphics3D.CreateCylinder(firstPosition, secondPosition, (double)0.07 * h);
                this.m_Physical.Outputs.Add("HandwheelSpoke2", spoke2);


                firstPosition.Set((double)0.18 * h, parOffsetFrmValCen + upperLimit + 0.85 * l, 0);
                secondPosition.Set((double)-0.18 * h, parOffsetFrmValCen + upperLimit + 0.85 * l, 0);
                Projection3d spoke3 = Graphics3D.CreateCylinder(firstPosition, secondPosition, (double)0.3 * l);
                this.m_Physical.Outputs.Add("HandwheelSpoke3", spoke3);

                firstPosition.Set(0, parOffsetFrmValCen + 0.85 * upperLimit, 0);
                secondPosition.Set(0, parOffsetFrmValCen + upperLimit, 0);
                Projection3d spoke4 = Graphics3D.CreateCylinder(firstPosition, secondPosition, (double)0.65 * h);
                this.m_Physical.Outputs.Add("Output7", spoke4);

                firstPosition.Set(0, parOffsetFrmValCen + upperLimit, 0);
                secondPosition.Set(0, parOffsetFrmValCen + upperLimit + (double)0.25 * l, 0);
                Cone3d neck = Graphics3D.CreateCone(firstPosition, secondPosition, (double)0.65 * h / 2, (double)0.35 * h / 2);
                this.m_Physical.Outputs.Add("Output8", neck);

                firstPosition.Set(0, parOffsetFrmValCen + upperLimit, 0);
                secondPosition.Set((double)0.65 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + upperLimit, 0);

                // h is reused here as the horizontal cylinder size: the smaller of 0.5 × l and 0.2
                // × upperLimit. Example: l 0.16 and upperLimit 0.7 give 0.08 against 0.14, so
                // 0.08. The disc radius below also reads this new h.
                h = UtilityFunctions.CompareDoubleLessThan(0.5 * l, 0.2 * upperLimit) ? 0.5 * l : 0.2 * upperLimit;
                Projection3d cylinder2 = Graphics3D.CreateCylinder(firstPosition, secondPosition, h);
                this.m_Physical.Outputs.Add("Output9", cylinder2);

                firstPosition.Set((double)0.65 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + upperLimit, 0);

                Vector normalVec = new Vector(1, 0, 0);
                // The helper adds the four Spoke_n outputs itself and returns only the rim, which
                // is stored here.
                Torus3d t = CreateHandwheelWithSpokes(firstPosition, normalVec, 4, handwheelDiameter, (double)0.05 * handwheelDiameter);
                this.m_Physical.Outputs.Add("Output10", t);

                firstPosition.Set((double)0.65 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + upperLimit + handwheelDiameter / 2 - (double)0.05 * handwheelDiameter, 0);
                secondPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + upperLimit + handwheelDiameter / 2 - (double)0.05 * handwheelDiameter, 0);
                Projection3d spokeInner = Graphics3D.CreateCylinder(firstPosition, secondPosition, (double)0.1 * handwheelDiameter);
                this.m_Physical.Outputs.Add("Output11", spokeInner);

                double circleRadius = 0.35 * h / 2;
                Circle3d circ = Graphics3D.CreateCircle(new Position(0, parOffsetFrmValCen + upperLimit + (double)0.25 * l, 0), new Vector(0, 1, 0), circleRadius);
                Plane3d plane = Graphics3D.CreatePlane(circ);
                this.m_Physical.Outputs.Add("Output12", plane);

				//Create Valve Accessory at hand wheel stem
                Vector vx = new Vector(0, 0, 1);
                Vector vz = new Vector(-1, 0, 0);
                Vector vy = new Vector(0, -1, 0);

                Position accessoryPosition = new Position(0.65 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + upperLimit, 0);
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition, vx, vz);
                if (componentOcc != null)
                    this.m_Physical.Outputs.Add("ValveAccessory", componentOcc);


            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Similar to RunPDB319, with a thin gear plate, a block, a turned surface, posts, a
        /// crossbox and a top block. A horizontal cylinder at Z = −HwZOffsetOpFrmStem runs toward
        /// +X to a handwheel facing X with six spokes.
        /// </summary>
        private void RunPDB320(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "HwXOffsetFrmOpStem");

                // Same upperLimit and handwheel-diameter fallback as RunPDB319; here h is 0.8 ×
                // HwXOffsetFrmOpStem.
                double upperLimit = parHwOffsetFrmValCen - parOffsetFrmValCen;
                double handwheelDiameter = parHandwheelDiameter;

                if (UtilityFunctions.CompareDoubleEqualTo(parHandwheelDiameter, 0.0))
                {
                    handwheelDiameter = 2 * (parOperatorHeight - parHwOffsetFrmValCen);
                }

                double l = 0.4 * handwheelDiameter;
                double h = 0.8 * parHwXOffsetFrmOpStem;

                Position firstPosition = new Position(0, parOffsetFrmValCen, 0);
                Position secondPosition = new Position(0, parOffsetFrmValCen + 0.05 * upperLimit, 0);
                Projection3d gearBox = Graphics3D.CreateCylinder(firstPosition, secondPosition, h);
                this.m_Physical.Outputs.Add("GearBox", gearBox);

                firstPosition.Set(-0.2 * h, parOffsetFrmValCen + 0.05 * upperLimit, -0.4 * h);
                secondPosition.Set(0.2 * h, parOffsetFrmValCen + 0.25 * upperLimit, 0.4 * h);
                Projection3d output2 = Graphics3D.CreateBox(firstPosition, secondPosition);
                this.m_Physical.Outputs.Add("Output2", output2);

                firstPosition.Set(0, parOffsetFrmValCen + 0.25 * upperLimit, 0);
                secondPosition.Set(0, parOffsetFrmValCen + 0.3 * upperLimit, 0);
                Projection3d stem = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.8 * h);
                this.m_Physical.Outputs.Add("HandwheelStem", stem);

                // The rounding size is the smaller of 0.03 × upperLimit and 0.05 × h.
                double offsetForCone = UtilityFunctions.CompareDoubleLessThan(0.03 * upperLimit, 0.05 * h) ? 0.03 * upperLimit : 0.05 * h;

                Line3d line1 = Graphics3D.CreateLine(new Position(0, parOffsetFrmValCen + 0.5 * upperLimit, 0), new Position(0.3 * h - offsetForCone, parOffsetFrmValCen + 0.5 * upperLimit, 0));
                // A quarter arc, centred one rounding size in from and below the corner at (0.3 ×
                // h, 50% of upperLimit), joins the top line to the side line. The side line then
                // runs down to 30% of upperLimit.
                Arc3d arc = Graphics3D.CreateArc(new Position(0.3 * h - offsetForCone, parOffsetFrmValCen + 0.5 * upperLimit - offsetForCone, 0), null, new Position(0.3 * h - offsetForCone, parOffsetFrmValCen + 0.5 * upperLimit, 0), new Position(0.3 * h, parOffsetFrmValCen + 0.5 * upperLimit - offsetForCone, 0));
                Line3d line2 = Graphics3D.CreateLine(new Position(0.3 * h, parOffsetFrmValCen + 0.5 * upperLimit - offsetForCone, 0), new Position(0.3 * h, parOffsetFrmValCen + 0.3 * upperLimit, 0));

                Collection<ICurve> profile1 = new Collection<ICurve>();
                profile1.Add(line1);
                profile1.Add(arc);
                profile1.Add(line2);
                firstPosition.Set(0, parOffsetFrmValCen + 0.5 * upperLimit, 0);
                ComplexString3d profileCstr = Graphics3D.CreateComplexString(firstPosition, profile1);
                Vector axis = new Vector(0, 1, 0);

                firstPosition.Set(0, 0, 0);
                // The profile starts on the axis and ends away from it at 30% of upperLimit, so
                // the full turn about Y through the origin gives a surface that is open at the
                // bottom.
                Revolution3d handWheel = Graphics3D.CreateRevolution(profileCstr, axis, firstPosition, 2 * Math.PI);
                this.m_Physical.Outputs.Add("Handwheel", handWheel);

                firstPosition.Set(0, parOffsetFrmValCen + 0.5 * upperLimit, 0);
                secondPosition.Set(0, parOffsetFrmValCen + upperLimit, 0);
                Projection3d spoke1 = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.4 * h);
                this.m_Physical.Outputs.Add("HandwheelSpoke1", spoke1);

                firstPosition.Set(-0.4 * h, parOffsetFrmValCen + 0.9 * upperLimit, -parHwZOffsetOpFrmStem - 0.75 * (0.1 * upperLimit + 0.2 * l));
                // The box spans Z by ±(HwZOffsetOpFrmStem + 0.75 × (0.1 × upperLimit + 0.2 × l)).
                // In Y it runs from 90% of upperLimit to 0.2 × l above the top.
                secondPosition.Set(0.4 * h, parOffsetFrmValCen + upperLimit + 0.2 * l, parHwZOffsetOpFrmStem + 0.75 * (0.1 * upperLimit + 0.2 * l));
                Projection3d spoke2 = Graphics3D.CreateBox(firstPosition,secondPosition);
                this.m_Physical.Outputs.Add("HandwheelSpoke2", spoke2);

                firstPosition.Set(0, parOffsetFrmValCen + upperLimit + 0.2 * l, 0);
                secondPosition.Set(0, parOffsetFrmValCen + upperLimit + 0.3 * l, 0);
                Projection3d spoke3 = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.35 * h);
                this.m_Physical.Outputs.Add("HandwheelSpoke3", spoke3);

                firstPosition.Set(0, parOffsetFrmValCen + upperLimit + 0.3 * l, 0);
                secondPosition.Set(0, parOffsetFrmValCen + upperLimit + 0.8 * l, 0);
                Projection3d output8 = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.075 * h);
                this.m_Physical.Outputs.Add("Output8", output8);

                firstPosition.Set(-0.085 * h, parOffsetFrmValCen + upperLimit + 0.8 * l, -0.45 * h / 2);
                secondPosition.Set(0.085 * h, parOffsetFrmValCen + upperLimit + l, 0.45 * h / 2);
                Projection3d output9 = Graphics3D.CreateBox(firstPosition, secondPosition);
                this.m_Physical.Outputs.Add("Output9", output9);

                firstPosition.Set(0, parOffsetFrmValCen + upperLimit, -parHwZOffsetOpFrmStem);
                secondPosition.Set(0.75 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + upperLimit, -parHwZOffsetOpFrmStem);

                // h becomes 0.75 × (0.1 × upperLimit + 0.2 × l), the same margin the crossbox
                // uses. Example: upperLimit 0.5 and l 0.2 give 0.0675.
                h = 0.75 * (0.1 * upperLimit + 0.2 * l);
                Projection3d output10 = Graphics3D.CreateCylinder(firstPosition, secondPosition, h);
                this.m_Physical.Outputs.Add("Output10", output10);

                firstPosition.Set(0.75 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + upperLimit, -parHwZOffsetOpFrmStem);
                axis.Set(1, 0, 0);
                // Six spokes, with the spoke thickness tied to the X offset rather than the wheel
                // diameter.
                Torus3d t = CreateHandwheelWithSpokes(firstPosition, axis, 6, handwheelDiameter, (double)0.1 * parHwXOffsetFrmOpStem);
                this.m_Physical.Outputs.Add("Output11", t);

                firstPosition.Set(0.775 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + upperLimit, -parHwZOffsetOpFrmStem + (double)0.5 * handwheelDiameter - (double)0.05 * parHwXOffsetFrmOpStem);
                secondPosition.Set(parHwXOffsetFrmOpStem, parOffsetFrmValCen + upperLimit, -parHwZOffsetOpFrmStem + (double)0.5 * handwheelDiameter - (double)0.05 * parHwXOffsetFrmOpStem);
                Projection3d spokeInner = Graphics3D.CreateCylinder(firstPosition, secondPosition, (double)0.1 * parHwXOffsetFrmOpStem);
                this.m_Physical.Outputs.Add("Output12", spokeInner);

				//Create Valve Accessory at hand wheel stem
                Vector vx = new Vector(0, 0, 1);
                Vector vz = new Vector(-1, 0, 0);
                Vector vy = new Vector(0, -1, 0);

                Position accessoryPosition = new Position(0.75 * parHwXOffsetFrmOpStem, parOffsetFrmValCen + upperLimit, -parHwZOffsetOpFrmStem);
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition, vx, vz);
                if (componentOcc != null)
                    this.m_Physical.Outputs.Add("ValveAccessory", componentOcc);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws a short gear cylinder and a stem sized from FacetoFace, then a closed outline
        /// extruded in Z between the flange faces and a U-shaped profile extruded upward. A
        /// two-step stem runs along +Z at X = −HwXOffsetFrmOpStem to a four-spoke handwheel facing
        /// +Z, whose spokes lean back toward the stem.
        /// </summary>
        private void RunPDB322(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "Depth", "HandwheelDiameter");

                double handlength = parGearWidth;
                if (UtilityFunctions.CompareDoubleEqualTo(handlength, 0.0))
                {
                    handlength = 0.5 * parHandwheelDiameter;
                }

                // p is the height from the base to the handwheel axis. a is the face-to-face
                // length less both flange projections, the span used across X. Example: 0.5 with
                // projections of 0.05 gives 0.4.
                double p = parHwOffsetFrmValCen - parOffsetFrmValCen;
                double a = parFacetoFace - 2 * parFlangeFaceProjection;

                Position firstPosition = new Position(0, parOffsetFrmValCen, 0);
                Position secondPosition = new Position(0, parOffsetFrmValCen + 0.2 * p, 0);
                Projection3d gearbox = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.2 * parFacetoFace);
                this.m_Physical.Outputs.Add("GearBox", gearbox);

                firstPosition.Set(0, parOffsetFrmValCen + 0.2 * p, 0);
                secondPosition.Set(0, parOffsetFrmValCen + 0.7 * p, 0);
                Projection3d stem = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.35 * parFacetoFace);
                this.m_Physical.Outputs.Add("HandwheelStem", stem);

                // Thirteen points, first and last equal, trace a closed outline in the plane Z =
                // Depth/2, spanning X = ±a/2 and rising to base + 0.8 × p. The outline is then
                // extruded by Depth toward −Z. The lower ends use half the flange outside diameter
                // as an absolute Y, not added to the base.
                Collection<Position> pntCol = new Collection<Position>();
                pntCol.Add(new Position(-0.5 * a, 0.5 * parFlangeOutsideDia, 0.5 * parDepth));
                pntCol.Add(new Position(-0.46 * a + 0.1 * p, 0.5 * parFlangeOutsideDia, 0.5 * parDepth));
                pntCol.Add(new Position(-0.46 * a + 0.1 * p, parOffsetFrmValCen + 0.7 * p, 0.5 * parDepth));
                pntCol.Add(new Position(0.46 * a - 0.1 * p, parOffsetFrmValCen + 0.7 * p, 0.5 * parDepth));
                pntCol.Add(new Position(0.46 * a - 0.1 * p, 0.5 * parFlangeOutsideDia, 0.5 * parDepth));
                pntCol.Add(new Position(0.5 * a, 0.5 * parFlangeOutsideDia, 0.5 * parDepth));
                pntCol.Add(new Position(0.5 * a, 0.5 * parFlangeOutsideDia + 0.1 * p, 0.5 * parDepth));
                pntCol.Add(new Position(0.46 * a, 0.5 * parFlangeOutsideDia + 0.1 * p, 0.5 * parDepth));
                pntCol.Add(new Position(0.46 * a, parOffsetFrmValCen + 0.8 * p, 0.5 * parDepth));
                pntCol.Add(new Position(-0.46 * a, parOffsetFrmValCen + 0.8 * p, 0.5 * parDepth));
                pntCol.Add(new Position(-0.46 * a, 0.5 * parFlangeOutsideDia + 0.1 * p, 0.5 * parDepth));
                pntCol.Add(new Position(-0.5 * a, 0.5 * parFlangeOutsideDia + 0.1 * p, 0.5 * parDepth));
                pntCol.Add(new Position(-0.5 * a, 0.5 * parFlangeOutsideDia, 0.5 * parDepth));
                LineString3d hndlProfile = Graphics3D.CreateLineString(pntCol);
                Vector normalHndl = new Vector(0, 0, -1);
                Projection3d hndlBox = Graphics3D.CreateProjection(hndlProfile, normalHndl, parDepth);
                this.m_Physical.Outputs.Add("Handwheel", hndlBox);

                Line3d line1 = Graphics3D.CreateLine(new Position(0, parOffsetFrmValCen + 0.8 * p, 0.45 * parDepth), new Position(-0.7 * handlength, parOffsetFrmValCen + 0.8 * p, 0.45 * parDepth));
                Line3d line2 = Graphics3D.CreateLine(new Position(-0.7 * handlength, parOffsetFrmValCen + 0.8 * p, 0.45 * parDepth), new Position(-0.7 * handlength, parOffsetFrmValCen + 0.8 * p, -0.45 * parDepth));
                Line3d line3 = Graphics3D.CreateLine(new Position(-0.7 * handlength, parOffsetFrmValCen + 0.8 * p, -0.45 * parDepth), new Position(0, parOffsetFrmValCen + 0.8 * p, -0.45 * parDepth));
                EllipticalArc3d arc1;
                // A half-ellipse arc, centred on the axis at that height, closes the U between the
                // two line ends at ±0.45 × Depth. The branch picks which axis carries the given
                // vector from the 0.3 × handlength to 0.45 × Depth ratio.
                if (0.3 * handlength / (0.45 * parDepth) >= 1)
                {
                    arc1 = Graphics3D.CreateEllipticalArc(new Position(0, parOffsetFrmValCen + 0.8 * p, 0), new Vector(0, -1, 0), new Vector(0, 0, -0.45 * parDepth), 0.3 * handlength / (0.45 * parDepth), 0, Math.PI);
                }
                else
                    arc1 = Graphics3D.CreateEllipticalArc(new Position(0, parOffsetFrmValCen + 0.8 * p, 0), new Vector(0, -1, 0), new Vector(0.3 * handlength, 0, 0), 0.45 * parDepth / (0.3 * handlength), -Math.PI / 2, Math.PI);


                Collection<ICurve> pntColl1 = new Collection<ICurve>();
                pntColl1.Add(line1);
                pntColl1.Add(line2);
                pntColl1.Add(line3);
                pntColl1.Add(arc1);
                ComplexString3d profile = Graphics3D.CreateComplexString(new Position(0, parOffsetFrmValCen + 0.8 * p, 0.45 * parDepth), pntColl1);
                normalHndl.Set(0, 1, 0);
                // The closed U is extruded 0.7 × p in +Y, starting at base + 0.8 × p.
                Projection3d spoke1 = Graphics3D.CreateProjection(profile, normalHndl, (double)0.7 * p);
                this.m_Physical.Outputs.Add("HandwheelSpoke1", spoke1);

                // stemLength is the Z distance from the face at 0.45 × Depth to the handwheel
                // offset. The thin stem takes its first 20% and the thick one the next 40%.
                double stemLength = parHwZOffsetOpFrmStem - 0.45 * parDepth;
                firstPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + p, 0.45 * parDepth);
                secondPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + p, 0.45 * parDepth + 0.2 * stemLength);
                Projection3d spoke2 = Graphics3D.CreateCylinder(firstPosition, secondPosition, (double)0.1 * handlength);
                this.m_Physical.Outputs.Add("HandwheelSpoke2", spoke2);

                firstPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + p, 0.45 * parDepth + 0.2 * stemLength);
                secondPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + p, 0.45 * parDepth + 0.6 * stemLength);
                Projection3d spoke3 = Graphics3D.CreateCylinder(firstPosition, secondPosition, (double)0.3 * handlength);
                this.m_Physical.Outputs.Add("HandwheelSpoke3", spoke3);

                firstPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + p, 0.45 * parDepth + stemLength - 0.05 * parHandwheelDiameter);
                normalHndl.Set(0, 0, 1);
                // The wheel centre is 0.05 × diameter inside the Z offset. A height of 0.6 ×
                // stemLength − 0.05 × diameter puts the spoke hub behind it, at 0.45 × Depth + 0.4
                // × stemLength, inside the thick stem segment.
                Torus3d t = CreateHandwheelWithSpokes(firstPosition, normalHndl, 4, parHandwheelDiameter, 0.05 * parHandwheelDiameter, (double)0.6 * stemLength - 0.05 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("Output7", t);

				//Create Valve Accessory at hand wheel stem
                Vector vx = new Vector(1, 0, 0);
                Vector vz = new Vector(0, 0, -1);
                Vector vy = new Vector(0, -1, 0);

                Position accessoryPosition = new Position(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + p, 0.45 * parDepth + stemLength - 0.05 * parHandwheelDiameter);
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition, vx, vz);
                // This builder, RunPDB323 and RunPDB329 store the accessory under the output name
                // ValveAccesory, which differs from the ValveAccessory name the other builders
                // use. Code that looks up outputs by name must use the exact string.
                if (componentOcc != null)
                    this.m_Physical.Outputs.Add("ValveAccesory", componentOcc);




            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws a stem below the base, a flat box from the base up to parC, and a horizontal
        /// cylinder and ball at Z = −parB toward −X. A four-spoke handwheel facing −X sits near X =
        /// −parA.
        /// </summary>
        private void RunPDB323(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "A", "B", "HwOffsetFrmValCen");

                double stemDia = 0.4 * parA;
                Position firstPosition = new Position(0, parOffsetFrmValCen, 0);
                // The second end is at 0.75 × OffsetFrmValCen, so the stem runs from the base back
                // toward the valve centerline; for example, from 0.4 down to 0.3.
                Position secondPosition = new Position(0, 0.75 * parOffsetFrmValCen, 0);

                Projection3d handStem = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.3 * stemDia);
                this.m_Physical.Outputs.Add("Stem", handStem);

                firstPosition.Set(-0.5 * stemDia, parOffsetFrmValCen, 1.3 * parB);
                secondPosition.Set(0.5 * stemDia, parC, -1.3 * parB);
                Projection3d hWheel = Graphics3D.CreateBox(firstPosition, secondPosition);
                this.m_Physical.Outputs.Add("Handwheel", hWheel);

                // The cylinder and sphere size is the smaller of 0.3 × parB and the height from
                // the base to the handwheel axis.
                double cylDiam = UtilityFunctions.CompareDoubleLessThan(0.3 * parB, parHwOffsetFrmValCen - parOffsetFrmValCen) ? 0.3 * parB : (parHwOffsetFrmValCen - parOffsetFrmValCen);
                firstPosition.Set(-0.5 * stemDia, parHwOffsetFrmValCen, -parB);
                secondPosition.Set(-0.75 * parA, parHwOffsetFrmValCen, -parB);
                Projection3d output3 = Graphics3D.CreateCylinder(firstPosition, secondPosition, cylDiam);
                this.m_Physical.Outputs.Add("Output3", output3);

                firstPosition.Set(-0.75 * parA, parHwOffsetFrmValCen, -parB);
                Sphere3d output4 = Graphics3D.CreateSphere(firstPosition, cylDiam);
                this.m_Physical.Outputs.Add("Output4", output4);

                firstPosition.Set(-parA + 0.05 * parHandwheelDiameter, parHwOffsetFrmValCen, -parB);
                Vector vec = new Vector(-1, 0, 0);
                // The hub is pulled back along +X, opposite the wheel normal, by 0.25 × parA −
                // 0.05 × diameter. That puts it at X = −0.75 × parA, the cylinder's end and the
                // sphere's centre.
                Torus3d output5 = CreateHandwheelWithSpokes(firstPosition, vec, 4, parHandwheelDiameter, 0.05 * parHandwheelDiameter, (double)0.25 * parA - 0.05 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("Output5", output5);

				//Create Valve Accessory at hand wheel stem
                Vector vx = new Vector(0, 1, 0);
                Vector vz = new Vector(1, 0, 0);
                Vector vy = new Vector(0, 1, 0);

                Position accessoryPosition = new Position(-parA + 0.05 * parHandwheelDiameter, parHwOffsetFrmValCen, -parB);
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition, vx, vz);
                if (componentOcc != null)
                    this.m_Physical.Outputs.Add("ValveAccesory", componentOcc);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws a gear box parB tall at Diameter, then a short stem and a taller overlapping
        /// cylinder above it. A line and quarter ellipse are turned into a dome. Three stepped
        /// cylinders run toward −X at base + HwYOffsetFrmOpStem, with a six-spoke handwheel facing
        /// X near their far end.
        /// </summary>
        private void RunPDB329(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "Offset", "B", "A", "Diameter", "GearBoxDia");

                Position firstPosition = new Position(0, parOffsetFrmValCen, 0);
                Position secondPosition = new Position(0, parOffsetFrmValCen + parB, 0);

                Projection3d gearBox = Graphics3D.CreateCylinder(firstPosition, secondPosition, parDiameter);
                this.m_Physical.Outputs.Add("GearBox", gearBox);

                firstPosition.Set(0, parOffsetFrmValCen + parB, 0);
                secondPosition.Set(0, parOffsetFrmValCen + parB + 0.2 * parA, 0);
                // The stem covers the lower 20% of the parA height above the gear box. The
                // Handwheel cylinder below spans all of that height at the full Diameter.
                Projection3d handStem = Graphics3D.CreateCylinder(firstPosition, secondPosition, parGearBoxDia);
                this.m_Physical.Outputs.Add("HandwheelStem", handStem);

                firstPosition.Set(0, parOffsetFrmValCen + parB, 0);
                secondPosition.Set(0, parOffsetFrmValCen + parB + parA, 0);
                Projection3d hWheel = Graphics3D.CreateCylinder(firstPosition, secondPosition, parDiameter);
                this.m_Physical.Outputs.Add("Handwheel", hWheel);

                Line3d line1 = Graphics3D.CreateLine(new Position(0.45 * parGearBoxDia, parOffsetFrmValCen + parB + 0.2 * parA, 0), new Position(0.45 * parGearBoxDia, parOffsetFrmValCen + parB + 0.55 * parA, 0));
                EllipticalArc3d arc2;
                // The outline runs up at 0.45 × GearBoxDia from 0.2 to 0.55 of parA, then a
                // quarter ellipse reaches the axis 0.25 × parA higher. The branch picks which span
                // carries the axis vector from their ratio. Example: parA 0.4 and GearBoxDia 0.2
                // give a rise of 0.1 against 0.09 across.
                if ((0.25 * parA / (0.45 * parGearBoxDia)) >= 1)
                {
                    arc2 = Graphics3D.CreateEllipticalArc(new Position(0, parOffsetFrmValCen + parB + 0.55 * parA, 0), new Vector(0, 0, 1), new Vector((double)0.45 * parGearBoxDia, 0, 0), (0.25 * parA / (0.45 * parGearBoxDia)), 0, Math.PI / 2);
                }
                else
                    arc2 = Graphics3D.CreateEllipticalArc(new Position(0, parOffsetFrmValCen + parB + (double)0.55 * parA, 0), new Vector(0, 0, 1), new Vector(0, (0.25 * parA), 0), (0.45 * parGearBoxDia) / (0.25 * parA), 3 * Math.PI / 2, Math.PI / 2);

                Collection<ICurve> pntColl1 = new Collection<ICurve>();
                pntColl1.Add(line1);
                pntColl1.Add(arc2);

                firstPosition.Set((0.45 * parGearBoxDia), parOffsetFrmValCen + parB + (0.2 * parA), 0);
                ComplexString3d profile = Graphics3D.CreateComplexString(firstPosition, pntColl1);
                Vector normalHndl = new Vector(0, 1, 0);
                firstPosition.Set(0, 0, 0);
                Revolution3d handWheelSpoke1 = Graphics3D.CreateRevolution(profile, normalHndl, firstPosition, 2 * Math.PI);
                this.m_Physical.Outputs.Add("HandwheelSpoke1", handWheelSpoke1);

                firstPosition.Set(0, parOffsetFrmValCen + parHwYOffsetFrmOpStem, 0);
                // Three coaxial cylinders step from the operator axis toward −X. The first runs to
                // −HwXOffsetFrmOpStem + Offset at 0.8 × parA, the second half an Offset further at
                // 0.4 × parA, and the third to −HwXOffsetFrmOpStem at 0.55 × parA.
                secondPosition.Set((-parHwXOffsetFrmOpStem) + parOffset, parOffsetFrmValCen + parHwYOffsetFrmOpStem, 0);

                Projection3d handwheelSpoke2 = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.8 * parA);
                this.m_Physical.Outputs.Add("HandwheelSpoke2", handwheelSpoke2);

                firstPosition.Set((-parHwXOffsetFrmOpStem) + parOffset, parOffsetFrmValCen + parHwYOffsetFrmOpStem, 0);
                secondPosition.Set((-parHwXOffsetFrmOpStem) + 0.5 * parOffset, parOffsetFrmValCen + parHwYOffsetFrmOpStem, 0);

                Projection3d handwheelSpoke3 = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.4 * parA);
                this.m_Physical.Outputs.Add("HandwheelSpoke3", handwheelSpoke3);

                firstPosition.Set((-parHwXOffsetFrmOpStem) + 0.5 * parOffset, parOffsetFrmValCen + parHwYOffsetFrmOpStem, 0);
                secondPosition.Set(-parHwXOffsetFrmOpStem, parOffsetFrmValCen + parHwYOffsetFrmOpStem, 0);

                Projection3d output7 = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.55 * parA);
                this.m_Physical.Outputs.Add("Output7", output7);
                firstPosition.Set((-parHwXOffsetFrmOpStem) + 0.3 * parOffset, parOffsetFrmValCen + parHwYOffsetFrmOpStem, 0);
                normalHndl.Set(1, 0, 0);
                // The wheel centre sits 0.3 × Offset in from the far end; the six spokes are 0.15
                // × Offset thick.
                Torus3d output8 = CreateHandwheelWithSpokes(firstPosition, normalHndl, 6, parHandwheelDiameter, (double)0.15 * parOffset);
                this.m_Physical.Outputs.Add("Output8", output8);

				//Create Valve Accessory at hand wheel stem
                Vector vx = new Vector(0, 0, -1);
                Vector vz = new Vector(1, 0, 0);
                Vector vy = new Vector(0, -1, 0);

                Position accessoryPosition = new Position((-parHwXOffsetFrmOpStem) + 0.3 * parOffset, parOffsetFrmValCen + parHwYOffsetFrmOpStem, 0);
                ComponentOcc componentOcc = UtilityFunctions.CreateAccessoryGivenIndex(connection, valveOperator, 1, accessoryPosition, vx, vz);
                if (componentOcc != null)
                    this.m_Physical.Outputs.Add("ValveAccesory", componentOcc);




            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Extrudes a gear box outline upward by GearDepth; the outline is built from lines clipped
        /// against a circle about the operator axis, plus an arc of that circle. A stem runs along
        /// +Z at X = HwXOffsetFrmOpStem on the gear box top, with a rim torus facing Z and four
        /// spokes leaning from the stem end to the rim. No accessory is placed for this basis.
        /// </summary>
        private void RunPDB215(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "GearWidth", "GearDepth", "GearLength", "HandwheelDiameter");

                Line3d[] line = new Line3d[4];
                // z is half of GearLength − HwZOffsetOpFrmStem and serves as the circle radius;
                // the outline's far side sits at Z = HwZOffsetOpFrmStem + z. Example: GearLength
                // 0.6 and Z offset 0.2 give z = 0.2, with the far side at 0.4.
                double z = 0.5 * (parGearLength - parHwZOffsetOpFrmStem);

                Circle3d circ = Graphics3D.CreateCircle(new Position(0, parOffsetFrmValCen, 0), new Vector(0, 1, 0), z);
                // A probe line runs from the far-side corner at X = −0.25 × GearWidth toward −Z,
                // down to Z = −z. The code reads its first circle crossing, so the line must cross
                // the circle, which needs 0.25 × GearWidth < z.
                line[0] = Graphics3D.CreateLine(new Position((-0.25 * parGearWidth), parOffsetFrmValCen, parHwZOffsetOpFrmStem + z), new Vector(0, 0, -1), parGearLength);

                Collection<Position> interPoints = new Collection<Position>();
                Collection<Position> interPoints1 = new Collection<Position>();
                GeometryIntersectionType type;
                // The probe is replaced by the segment from its first circle crossing back to the
                // corner.
                line[0].Intersect(circ, out interPoints, out interPoints1, out type);
                line[0] = Graphics3D.CreateLine(interPoints[0], new Position((-0.25 * parGearWidth), parOffsetFrmValCen, parHwZOffsetOpFrmStem + z));

                line[1] = Graphics3D.CreateLine(new Position((-0.25 * parGearWidth), parOffsetFrmValCen, parHwZOffsetOpFrmStem + z), new Position((-0.25 * parGearWidth) + parGearWidth, parOffsetFrmValCen, parHwZOffsetOpFrmStem + z));
                line[2] = Graphics3D.CreateLine(new Position((-0.25 * parGearWidth) + parGearWidth, parOffsetFrmValCen, parHwZOffsetOpFrmStem + z), new Position((-0.25 * parGearWidth) + parGearWidth, parOffsetFrmValCen, interPoints[0].Z));
                // The fourth edge leaves the opposite corner toward −X and −Z at 60° from the X
                // axis. It is made infinite next so it can be cut against the circle, and its
                // second crossing is kept.
                line[3] = Graphics3D.CreateLine(new Position((-0.25 * parGearWidth) + parGearWidth, parOffsetFrmValCen, interPoints[0].Z), new Vector(-System.Math.Cos(Math.PI / 3), 0, -System.Math.Sin(Math.PI / 3)), 1);

                Collection<Position> interPoints2 = new Collection<Position>();
                line[3].Infinite = true;
                line[3].Intersect(circ, out interPoints2, out interPoints1, out type);
                line[3] = Graphics3D.CreateLine(new Position((-0.25 * parGearWidth) + parGearWidth, parOffsetFrmValCen, interPoints[0].Z), interPoints2[1]);

                // An arc about the circle centre runs from that second crossing back to the first,
                // closing the outline for the extrusion.
                Arc3d arc = Graphics3D.CreateArc(new Position(0, parOffsetFrmValCen, 0), new Vector(0, 1, 0), interPoints2[1], interPoints[0]);
                Collection<ICurve> pntColl1 = new Collection<ICurve>();
                pntColl1.Add(line[0]);
                pntColl1.Add(line[1]);
                pntColl1.Add(line[2]);
                pntColl1.Add(line[3]);
                pntColl1.Add(arc);

                Position firstPosition = new Position(interPoints[0].X, interPoints[0].Y, interPoints[0].Z);
                ComplexString3d profile = Graphics3D.CreateComplexString(firstPosition, pntColl1);
                Vector normalHndl = new Vector(0, 1, 0);
                // The closed outline is projected GearDepth along +Y from the base.
                Projection3d gearBox = Graphics3D.CreateProjection(profile, normalHndl, parGearDepth);
                this.m_Physical.Outputs.Add("GearBox", gearBox);

                firstPosition.Set((parHwXOffsetFrmOpStem), parOffsetFrmValCen + parGearDepth, (-z) + parGearLength);
                // The stem runs from Z = GearLength − z to that value plus parA − parB, on the
                // gear box top. Example: GearLength 0.6, z 0.2, parA 0.3 and parB 0.1 give 0.4 to
                // 0.6.
                Position secondPosition = new Position((parHwXOffsetFrmOpStem), parOffsetFrmValCen + parGearDepth, ((-z) + parGearLength + parA - parB));
                Projection3d handwheelStem = Graphics3D.CreateCylinder(firstPosition, secondPosition, (0.075 * parHandwheelDiameter));
                this.m_Physical.Outputs.Add("HandwheelStem", handwheelStem);

                firstPosition.Set((parHwXOffsetFrmOpStem), parOffsetFrmValCen + parGearDepth, ((-z) + parGearLength + parA - 0.05 * parHandwheelDiameter / 2));
                normalHndl.Set(0, 0, 1);
                Vector axisVector = UtilityFunctions.GetOrthonormalVector(normalHndl);
                // The rim sits 0.025 × diameter inside GearLength − z + parA, with a major radius
                // of 0.475 × diameter and a tube radius of 0.025 × diameter. Its outer edge and
                // face therefore reach the diameter and that Z.
                Torus3d handWheel = Graphics3D.CreateTorus(firstPosition, normalHndl, axisVector, 0.95 * parHandwheelDiameter / 2, 0.05 * parHandwheelDiameter / 2);
                this.m_Physical.Outputs.Add("Handwheel", handWheel);

                firstPosition.Set((parHwXOffsetFrmOpStem), parOffsetFrmValCen + parGearDepth, ((-z) + parGearLength + parA - parB));
                // Each spoke leans from the stem end to the rim centreline at 0.475 × diameter,
                // toward +X, −X, −Y and +Y. Each one rises in Z from the stem end to the rim
                // plane.
                secondPosition.Set((parHwXOffsetFrmOpStem) + (0.95 * parHandwheelDiameter) / 2, parOffsetFrmValCen + parGearDepth, ((-z) + parGearLength + parA - 0.05 * parHandwheelDiameter / 2));
                Projection3d handwheelSpoke1 = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("HandwheelSpoke1", handwheelSpoke1);

                firstPosition.Set((parHwXOffsetFrmOpStem), parOffsetFrmValCen + parGearDepth, ((-z) + parGearLength + parA - parB));
                secondPosition.Set((parHwXOffsetFrmOpStem) - (0.95 * parHandwheelDiameter) / 2, parOffsetFrmValCen + parGearDepth, ((-z) + parGearLength + parA - 0.05 * parHandwheelDiameter / 2));
                Projection3d handwheelSpoke2 = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("HandwheelSpoke2", handwheelSpoke2);

                firstPosition.Set((parHwXOffsetFrmOpStem), parOffsetFrmValCen + parGearDepth, ((-z) + parGearLength + parA - parB));
                secondPosition.Set((parHwXOffsetFrmOpStem), parOffsetFrmValCen + parGearDepth - (0.95 * parHandwheelDiameter) / 2, ((-z) + parGearLength + parA - 0.05 * parHandwheelDiameter / 2));
                Projection3d handwheelSpoke3 = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("HandwheelSpoke3", handwheelSpoke3);

                firstPosition.Set((parHwXOffsetFrmOpStem), parOffsetFrmValCen + parGearDepth, ((-z) + parGearLength + parA - parB));
                secondPosition.Set((parHwXOffsetFrmOpStem), parOffsetFrmValCen + parGearDepth + (0.95 * parHandwheelDiameter) / 2, ((-z) + parGearLength + parA - 0.05 * parHandwheelDiameter / 2));
                Projection3d handwheelSpoke4 = Graphics3D.CreateCylinder(firstPosition, secondPosition, 0.05 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("HandwheelSpoke4", handwheelSpoke4);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Extrudes a six-sided gear box outline down to the base. It adds a side block, a
        /// rounded-rectangle frame extruded in Z and a two-step stem along −X at Z = −parE. At X =
        /// −parC it places a handwheel facing −X, with four inclined spokes from
        /// CreateHandweelwithNinclinedSpokes. No accessory is placed.
        /// </summary>
        private void RunPDB348(ValveOperator ValveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "HandwheelDiameter");

                // A zero depth and extension get defaults written back to the shared fields: 0.3 ×
                // diameter and 0.2 × parC. z below reads these values.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parHandWheelDepth, 0.000001))
                {
                    parHandWheelDepth = 0.3 * parHandwheelDiameter;
                }

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parExtensionLength, 0.000001))
                {
                    parExtensionLength = 0.2 * parC;
                }

                // upperLimit is 80% of the rise from the base to parB; the gear box spans it from
                // the base up.
                double upperLimit = 0.8 * (parB - parOffsetFrmValCen);
                Collection<Position> profilePos = new Collection<Position>();

                // z is half of parC less the handwheel depth and extension. The box spans X = ±z,
                // and the frame and stem sit beyond −z. Example: parC 1.0, depth 0.09 and
                // extension 0.2 give z = 0.355.
                double z = 0.5 * (parC - parHandWheelDepth - parExtensionLength);
                // Seven points, first and last equal, form a closed six-sided outline in the plane
                // of the box top. It is pointed at X = ±z and spans Z from −0.8 × parD to 0.4 ×
                // parD.
                profilePos.Add(new Position(-z, parOffsetFrmValCen + upperLimit, 0));
                profilePos.Add(new Position(-0.8 * z, parOffsetFrmValCen + upperLimit, -0.8 * parD));
                profilePos.Add(new Position(0.8 * z, parOffsetFrmValCen + upperLimit, -0.8 * parD));
                profilePos.Add(new Position(z, parOffsetFrmValCen + upperLimit, 0));
                profilePos.Add(new Position(0.8 * z, parOffsetFrmValCen + upperLimit, (double)0.4 * parD));
                profilePos.Add(new Position(-0.8 * z, parOffsetFrmValCen + upperLimit, (double)0.4 * parD));
                profilePos.Add(new Position(-z, parOffsetFrmValCen + upperLimit, 0));

                LineString3d profileLinestr = Graphics3D.CreateLineString(profilePos);
                // Projected by upperLimit toward −Y, so the box reaches down to the base.
                Projection3d gearBox = Graphics3D.CreateProjection(profileLinestr, new Vector(0, -1, 0), upperLimit);
                this.m_Physical.Outputs.Add("GearBox", gearBox);

                Position firstPosition = new Position(z, parOffsetFrmValCen + (double)0.8 * upperLimit, -(double)0.7 * parD);
                Position secondPosition = new Position(-(double)1.3 * z, parOffsetFrmValCen + (double)0.2 * upperLimit, -(double)0.4 * parD);
                Projection3d handWheel = Graphics3D.CreateBox(firstPosition, secondPosition);
                this.m_Physical.Outputs.Add("HandwheelStem", handWheel);

                Collection<ICurve> profileCollection = new Collection<ICurve>();
                firstPosition.Set((-(double)1.9 * z), parB, -(double)0.1 * parD);
                secondPosition.Set((-(double)1.4 * z), parB, -(double)0.1 * parD);

                Line3d line1 = Graphics3D.CreateLine(firstPosition, secondPosition);
                profileCollection.Add(line1);

                // xVec is the frame height measured down from parB: parB − OffsetFrmValCen + 0.2 ×
                // upperLimit. The frame's straight sides cover its middle 80%, and each corner
                // takes 10%.
                double xVec = parB - (parOffsetFrmValCen - (double)0.2 * upperLimit);
                firstPosition.Set((-(double)1.4 * z), parB - (double)0.1 * xVec, -(double)0.1 * parD);
                double start = (double)0.1 * z;
                double sweep = (double)0.1 * xVec;
                double ratio = sweep / start;
                EllipticalArc3d arc1;

                // Each corner is a quarter ellipse with semi-axes of 0.1 × z across and 0.1 × xVec
                // down. The branch passes the ratio when it is below 1 and otherwise its inverse,
                // swapping which semi-axis the vector carries; the start angle changes with that
                // choice.
                if (UtilityFunctions.CompareDoubleLessThan(ratio, 1.0))
                {
                    arc1 = Graphics3D.CreateEllipticalArc(firstPosition, new Vector(0, 0, -1), new Vector(start, 0, 0), ratio, -Math.PI / 2, Math.PI / 2);
                }
                else
                {
                    ratio = start / sweep;
                    arc1 = Graphics3D.CreateEllipticalArc(firstPosition, new Vector(0, 0, -1), new Vector(0, sweep, 0), ratio, 0, Math.PI / 2);
                }

                profileCollection.Add(arc1);

                // Path order: top edge from −1.9 z to −1.4 z, right side at −1.3 z, bottom edge
                // back to −1.9 z, then the left side at −2 z, with a corner arc between each pair.
                firstPosition.Set((-(double)1.3 * z), parB - (double)0.1 * xVec, -(double)0.1 * parD);
                secondPosition.Set((-(double)1.3 * z), parB - (double)0.9 * xVec, -(double)0.1 * parD);
                Line3d line2 = Graphics3D.CreateLine(firstPosition, secondPosition);
                profileCollection.Add(line2);

                firstPosition.Set((-(double)1.3 * z), parB - (double)0.9 * xVec, -(double)0.1 * parD);
                start = (double)0.1 * z;
                sweep = (double)0.1 * xVec;
                ratio = sweep / start;
                EllipticalArc3d arc2;
                if (UtilityFunctions.CompareDoubleLessThan(ratio, 1.0))
                {
                    arc2 = Graphics3D.CreateEllipticalArc(firstPosition, new Vector(0, 0, -1), new Vector(start, 0, 0), ratio, 0, Math.PI / 2);
                }
                else
                {
                    ratio = start / sweep;
                    arc2 = Graphics3D.CreateEllipticalArc(firstPosition, new Vector(0, 0, -1), new Vector(0, -sweep, 0), ratio, -Math.PI / 2, Math.PI / 2);
                }
                profileCollection.Add(arc2);

                firstPosition.Set((-(double)1.4 * z), parB - xVec, -(double)0.1 * parD);
                secondPosition.Set((-(double)1.9 * z), parB - xVec, -(double)0.1 * parD);
                Line3d line3 = Graphics3D.CreateLine(firstPosition, secondPosition);
                profileCollection.Add(line3);

                firstPosition.Set((-(double)1.9 * z), parB - (double)0.9 * xVec, -(double)0.1 * parD);
                start = (double)0.1 * z;
                sweep = (double)0.1 * xVec;
                ratio = sweep / start;
                EllipticalArc3d arc3;
                if (UtilityFunctions.CompareDoubleLessThan(ratio, 1.0))
                {
                    arc3 = Graphics3D.CreateEllipticalArc(firstPosition, new Vector(0, 0, -1), new Vector(-start, 0, 0), ratio, -Math.PI / 2, Math.PI / 2);
                }
                else
                {
                    ratio = start / sweep;
                    arc3 = Graphics3D.CreateEllipticalArc(firstPosition, new Vector(0, 0, -1), new Vector(0, -sweep, 0), ratio, 0, Math.PI / 2);
                }
                profileCollection.Add(arc3);

                firstPosition.Set((-(double)2 * z), parB - (double)0.9 * xVec, -(double)0.1 * parD);
                secondPosition.Set((-(double)2 * z), parB - (double)0.1 * xVec, -(double)0.1 * parD);
                Line3d line4 = Graphics3D.CreateLine(firstPosition, secondPosition);
                profileCollection.Add(line4);

                firstPosition.Set((-(double)1.9 * z), parB - (double)0.1 * xVec, -(double)0.1 * parD);
                start = (double)0.1 * z;
                sweep = (double)0.1 * xVec;
                ratio = sweep / start;
                EllipticalArc3d arc4;
                if (UtilityFunctions.CompareDoubleLessThan(ratio, 1.0))
                {
                    arc4 = Graphics3D.CreateEllipticalArc(firstPosition, new Vector(0, 0, -1), new Vector(-start, 0, 0), ratio, 0, Math.PI / 2);
                }
                else
                {
                    ratio = start / sweep;
                    arc4 = Graphics3D.CreateEllipticalArc(firstPosition, new Vector(0, 0, -1), new Vector(0, sweep, 0), ratio, -Math.PI / 2, Math.PI / 2);
                }
                profileCollection.Add(arc4);

                // The eight curves are joined from the point (−1.9 z, parB) and extruded 0.9 ×
                // parD toward −Z, then stored under Handwheel.
                ComplexString3d profile = Graphics3D.CreateComplexString(new Position(-(double)1.9 * z, parB, -(double)0.1 * parD), profileCollection);
                Projection3d handWheelSpoke3 = Graphics3D.CreateProjection(profile, new Vector(0, 0, -1), (double)0.9 * parD);
                this.m_Physical.Outputs.Add("Handwheel", handWheelSpoke3);

                // The first stem segment starts at the frame's outer side, X = −2 z, and runs
                // parExtensionLength toward −X. The second adds 0.3 × the handwheel depth at three
                // times the width.
                firstPosition.Set(-(double)2 * z, parOffsetFrmValCen + (double)0.5 * upperLimit, -parE);
                secondPosition.Set(-(double)2 * z - parExtensionLength, parOffsetFrmValCen + (double)0.5 * upperLimit, -parE);
                Projection3d stem = Graphics3D.CreateCylinder(firstPosition, secondPosition, (double)0.1 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("HandwheelSpoke1", stem);

                firstPosition.Set(-(double)2 * z - parExtensionLength, parOffsetFrmValCen + (double)0.5 * upperLimit, -parE);
                secondPosition.Set(-(double)2 * z - parExtensionLength - (double)0.3 * parHandWheelDepth, parOffsetFrmValCen + (double)0.5 * upperLimit, -parE);
                Projection3d spoke2 = Graphics3D.CreateCylinder(firstPosition, secondPosition, (double)0.3 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("HandwheelSpoke2", spoke2);

                firstPosition.Set(-parC, parOffsetFrmValCen + (double)0.5 * upperLimit, -parE);
                SymbolGeometryHelper symbolGeometryHelper = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref symbolGeometryHelper, firstPosition, new Vector(-1, 0, 0), new Vector(0, 1, 0));
                double hexLength = (double)0.1 * parHandwheelDiameter;
                hexLength = UtilityFunctions.CompareDoubleGreaterThan(hexLength, 0.05) ? 0.05 : hexLength;
                hexLength = UtilityFunctions.CompareDoubleLessThan(hexLength, 0.015) ? 0.015 : hexLength;

                // Four spokes start 0.85 × handwheel depth from the wheel centre along +X,
                // opposite the −X normal, and reach the rim. Example: parC 1.0 and depth 0.09 put
                // that start at −0.9235, inside the second stem segment (−0.91 to −0.937). The
                // helper adds Spoke_1 to Spoke_4 and returns the rim.
                Torus3d spoke3 = CreateHandweelwithNinclinedSpokes(firstPosition, new Vector(-1, 0, 0), (double)0.85 * parHandWheelDepth, 4, parHandwheelDiameter, (double)0.1 * parHandwheelDiameter);
                this.m_Physical.Outputs.Add("HandwheelSpoke3", spoke3);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Adds noofSpokes spoke cylinders as Spoke_1, Spoke_2, and so on to the Physical aspect.
        /// It returns the rim torus without adding it, so the caller names and stores the rim.
        /// Spokes lie in the wheel plane, from the centre to the rim centreline. Each handwheel
        /// helper numbers its spokes from Spoke_1, and each builder here calls at most one of them.
        /// </summary>
        private Torus3d CreateHandwheelWithSpokes(Position center, Vector normal, int noofSpokes, double handWheelDia, double spokeDia)
        {
            Vector initial = Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetOrthonormalVector(normal);
            // The rim tube width is 0.1 × wheel diameter, clamped to 0.015–0.05. Example: 0.4
            // gives 0.04, and 1.0 gives 0.05.
            double handleWidth = (double)0.1 * handWheelDia;
            handleWidth = UtilityFunctions.CompareDoubleGreaterThan(handleWidth, 0.05) ? 0.05 : handleWidth;
            handleWidth = UtilityFunctions.CompareDoubleLessThan(handleWidth, 0.015) ? 0.015 : handleWidth;

            // The spoke length reaches the rim tube centreline, (diameter − width)/2 from the
            // centre.
            initial.Length = handWheelDia / 2 - handleWidth / 2;
            Position startPt = new Position(0, 0, 0);
            Position endPt = new Position(startPt.X + initial.X, startPt.Y + initial.Y, startPt.Z + initial.Z);

            // Spoke i is turned by i × 2π / noofSpokes about the normal; with 4 spokes that is 0°,
            // 90°, 180° and 270°. A zero count adds no spokes.
            for (int i = 0; i < noofSpokes; i++)
            {
                Projection3d spoke = Graphics3D.CreateCylinder(startPt, endPt, spokeDia);
                Matrix4X4 m = new Matrix4X4();
                // Each spoke is built at the origin and rotated first, because the rotation axis
                // passes through the origin. Translating to the centre afterwards keeps every
                // spoke on the wheel axis.
                m.Rotate(i * 2 * Math.PI / noofSpokes, normal);
                spoke.Transform(m);
                m.SetIdentity();
                m.Translate(new Valnovex.SP3D.Common.Middle.Vector(center.X, center.Y, center.Z));
                spoke.Transform(m);
                m_Physical.Outputs.Add("Spoke_" + (i + 1), spoke);
            }

            Matrix4X4 m1 = new Matrix4X4();
            m1.Rotate(Math.PI, normal);

            Vector rVec = UtilityFunctions.GetOrthonormalVector(normal);

            // The same width gives a major radius of (diameter − width)/2 and a tube radius of
            // width/2, so the outer edge equals half the diameter.
            Torus3d handWheel = Graphics3D.CreateTorus(center, normal, rVec, handWheelDia / 2 - handleWidth / 2, handleWidth / 2);

            return handWheel;
        }

        /// <summary>
        /// Variant whose spokes start on the wheel axis at a distance height behind the centre,
        /// against the given normal, so they slope from a hub out to the rim. It sets the length
        /// and direction of the normal vector it receives, and uses that reversed vector for the
        /// spoke rotation and the rim.
        /// </summary>
        private Torus3d CreateHandwheelWithSpokes(Position center, Vector normal, int noofSpokes, double handWheelDia, double spokeDia, double height)
        {
            Vector initial = Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetOrthonormalVector(normal);
            // The normal is resized to height and reversed, so its tip is the hub point relative
            // to the centre.
            normal.Length = height;
            normal.Scale(-1);
            double handleWidth = (double)0.1 * handWheelDia;
            handleWidth = UtilityFunctions.CompareDoubleGreaterThan(handleWidth, 0.05) ? 0.05 : handleWidth;
            handleWidth = UtilityFunctions.CompareDoubleLessThan(handleWidth, 0.015) ? 0.015 : handleWidth;
            initial.Length = handWheelDia / 2 - handleWidth / 2;
            // startPt lies on the axis and endPt on the rim circle, both relative to the centre,
            // before rotation and translation.
            Position startPt = new Position(normal.X, normal.Y, normal.Z);
            Position endPt = new Position(initial.X, initial.Y, initial.Z);
            for (int i = 0; i < noofSpokes; i++)
            {
                Projection3d spoke = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(startPt, endPt, spokeDia);
                Matrix4X4 m = new Matrix4X4();
                // Rotating about the reversed normal turns the spokes the other way round the same
                // axis. With equal spacing the spoke set is unchanged, and the hub point on the
                // axis stays fixed.
                m.Rotate(i * 2 * Math.PI / noofSpokes, normal);
                spoke.Transform(m);
                m.SetIdentity();
                m.Translate(new Valnovex.SP3D.Common.Middle.Vector(center.X, center.Y, center.Z));
                spoke.Transform(m);
                m_Physical.Outputs.Add("Spoke_" + (i + 1), spoke);
            }

            Vector rVec = UtilityFunctions.GetOrthonormalVector(normal);

            Torus3d handWheel = Graphics3D.CreateTorus(center, normal, rVec, handWheelDia / 2 - handleWidth / 2, handleWidth / 2);

            return handWheel;
        }

        /// <summary>
        /// Builds the same shapes as the height overload of CreateHandwheelWithSpokes, with height
        /// taken before the spoke count. It applies the rim-width bounds in the other order and
        /// reuses one matrix for all spokes.
        /// </summary>
        private Torus3d CreateHandweelwithNinclinedSpokes(Position center, Vector normal, double height, int noofSpokes, double handWheelDia, double spokeDia)
        {
            try
            {
                Vector initial = Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetOrthonormalVector(normal);

                // Clamped to 0.015–0.05. The lower bound is applied first, which gives the same
                // result because the two bounds do not overlap.
                double handleWidth = 0.10 * handWheelDia;
                if (UtilityFunctions.CompareDoubleLessThan(handleWidth, 0.015))
                    handleWidth = 0.015;

                if (UtilityFunctions.CompareDoubleGreaterThan(handleWidth, 0.05))
                    handleWidth = 0.05;

                initial.Length = handWheelDia / 2 - handleWidth / 2;
                Vector direction = normal;
                direction.Length = height;
                direction.Scale(-1);
                Position startPt = new Position(direction.X, direction.Y, direction.Z);
                Position endPt = new Position(initial.X, initial.Y, initial.Z);
                Matrix4X4 m1 = new Matrix4X4();

                for (int i = 0; i < noofSpokes; i++)
                {
                    Projection3d spoke = Graphics3D.CreateCylinder(startPt, endPt, spokeDia);
                    // The matrix is reset to identity before each rotation and before each
                    // translation, so no earlier transform carries over to the next spoke.
                    m1.SetIdentity();
                    m1.Rotate((i) * 2 * Math.PI / noofSpokes, normal);
                    spoke.Transform(m1);
                    m1.SetIdentity();
                    m1.Translate(new Valnovex.SP3D.Common.Middle.Vector(center.X, center.Y, center.Z));
                    spoke.Transform(m1);
                    m_Physical.Outputs.Add("Spoke_" + (i + 1), spoke);
                }

                Vector rVec = UtilityFunctions.GetOrthonormalVector(normal);

                Torus3d handWheel = Graphics3D.CreateTorus(center, normal, rVec, handWheelDia / 2 - handleWidth / 2, handleWidth / 2);

                return handWheel;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
