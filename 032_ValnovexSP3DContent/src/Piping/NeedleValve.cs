/*
 * Builds a needle valve symbol from catalog inputs. ConstructOutputs copies the operator, offset,
 * angle and insulation inputs into fields, reads the part's PartDataBasis, and hands off to one
 * drawing method: one method serves basis 1 and 1052, and 1053 and 1054 each have their own. Each
 * drawing method reads data for both ports, sets face1toCenter and face2toCenter, and adds body,
 * insulation, nozzle and operator outputs to the physical and insulation aspects. Bases 1/1052 and
 * 1053 put both ports on the X axis, while 1054 turns the second port down negative Y. After the
 * switch, a maintenance volume built from the six maintenance inputs and the operator offset is
 * added.
 */
using System;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Content.Piping;

using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// The aspect attributes below declare only part of what gets drawn. The drawing methods also
    /// add ValveOperator, ValveBody2 and ValveBody3 to the physical aspect, InsulatedBody3 and
    /// InsulatedBody4 to the insulation aspect, and MaintenaceBody to the maintenance aspect.
    /// </summary>
    [VariableOutputs]
    [CacheOption(CacheOptionType.Cached)]
    [SymbolVersion("1.0.0.0")]
    public class NeedleValve : CustomSymbolDefinition
    {
        // Catalog Parts
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt = new InputCatalogPart(1);

        // Inputs
        [InputDouble(2, "FacetoFace", "Face to Face", 0.1, true)]
        public InputDouble m_FacetoFace;

        /// <summary>
        /// Only RunPDB1054 reads this input, and it uses it as the full distance from each port
        /// face to the center. Bases 1/1052 and 1053 use half of FacetoFace instead, so a default
        /// of 0.1 there gives the same 0.05 per side as this default.
        /// </summary>
        [InputDouble(3, "FacetoCenter", "Face to Center", 0.05, true)]
        public InputDouble m_FacetoCenter;

        /// <summary>
        /// Copied to parOffsetFrmValCen and written onto the operator, but only for bases 1 and
        /// 1052. ConstructOutputs also passes the raw value to the maintenance volume for every
        /// basis that returns.
        /// </summary>
        [InputDouble(4, "OffsetFrmValCen", "Offset from Valve Centerline", 0.0, true)]
        public InputDouble m_OffsetFrmValCen;

        /// <summary>
        /// Counts as set only when above 0.000001. When set, the body height becomes 0.6 of it for
        /// bases 1/1052 and 1054, or 0.4 of it for 1053. Otherwise the body height falls back to
        /// the sum of both face-to-center distances.
        /// </summary>
        [InputDouble(5, "OperatorHeight", "Operator Height", 0.0, true)]
        public InputDouble m_OperatorHeight;

        /// <summary>
        /// Only RunPDB1053 reads this input, as the width of the top cylinder. At or below
        /// 0.000001, the width falls back to 0.9 of the face-to-face length.
        /// </summary>
        [InputDouble(6, "OperatorDiameter", "Operator Diameter", 0.0, true)]
        public InputDouble m_OperatorDiameter;

        /// <summary>
        /// The value goes straight into Math.Cos and Math.Sin, so it is taken in radians. It turns
        /// the handwheel direction within the XZ plane, about the operator's Y axis.
        /// </summary>
        [InputDouble(7, "HandwheelAngle", "Rotation", 0.0)]
        public InputDouble m_HandwheelAngle;

        /// <summary>
        /// The thickness is added twice to every insulated diameter. For bases 1/1052 and 1054 it
        /// is also added once to the insulation height. The default of 0.025 widens a 0.08 diameter
        /// to 0.13.
        /// </summary>
        [InputDouble(8, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        [InputDouble(9, "Npd", "Npd", 100.0, true)]
        public InputDouble m_Npd;

        [InputDouble(10, "EndPreparation", "End Preparation", 21.0, true)]
        public InputDouble m_EndPreparation;

        [InputDouble(11, "ScheduleThickness", "Schedule Thickness", 100.0, true)]
        public InputDouble m_ScheduleThickness;

        [InputDouble(12, "EndStandard", "End Standard", 5.0, true)]
        public InputDouble m_EndStandard;

        [InputDouble(13, "PressureRating", "Pressure Rating", 35.0, true)]
        public InputDouble m_PressureRating;

        [InputDouble(14, "FlowDirection", "Flow Direction", 3.0, true)]
        public InputDouble m_FlowDirection;

        [InputString(15, "NpdUnitType", "Npd Unit Type", "mm", true)]
        public InputString m_NpdUnitType;

        [InputDouble(16, "PortIndex1", "Port Index 1", 1.0, true)]
        public InputDouble m_PortIndex1;

        [InputDouble(17, "Npd1", "Npd 1", 0.0, true)]
        public InputDouble m_Npd1;

        [InputDouble(18, "EndPreparation1", "End Preparation 1", 0.0, true)]
        public InputDouble m_EndPreparation1;

        [InputDouble(19, "ScheduleThickness1", "Schedule Thickness 1", 0.0, true)]
        public InputDouble m_ScheduleThickness1;

        [InputDouble(20, "EndStandard1", "End Standard 1", 0.0, true)]
        public InputDouble m_EndStandard1;

        [InputDouble(21, "PressureRating1", "Pressure Rating 1", 0.0, true)]
        public InputDouble m_PressureRating1;

        [InputDouble(22, "FlowDirection1", "Flow Direction 1", 0.0, true)]
        public InputDouble m_FlowDirection1;

        [InputString(23, "Id1", "Id 1", "VNoz1", true)]
        public InputString m_Id1;

        [InputString(24, "NpdUnitType1", "Npd Unit Type 1", "", true)]
        public InputString m_NpdUnitType1;

        [InputDouble(25, "PortIndex2", "Port Index 2", 2.0, true)]
        public InputDouble m_PortIndex2;

        [InputDouble(26, "Npd2", "Npd 2", 0.0, true)]
        public InputDouble m_Npd2;

        [InputDouble(27, "EndPreparation2", "End Preparation 2", 0.0, true)]
        public InputDouble m_EndPreparation2;

        [InputDouble(28, "ScheduleThickness2", "Schedule Thickness 2", 0.0, true)]
        public InputDouble m_ScheduleThickness2;

        [InputDouble(29, "EndStandard2", "End Standard 2", 0.0, true)]
        public InputDouble m_EndStandard2;

        [InputDouble(30, "PressureRating2", "Pressure Rating 2", 0.0, true)]
        public InputDouble m_PressureRating2;

        [InputDouble(31, "FlowDirection2", "Flow Direction 2", 0.0, true)]
        public InputDouble m_FlowDirection2;

        [InputString(32, "Id2", "Id 2", "VNoz2", true)]
        public InputString m_Id2;

        [InputString(33, "NpdUnitType2", "Npd Unit Type 2", "", true)]
        public InputString m_NpdUnitType2;

        /// <summary>
        /// ConstructOutputs passes these six values in pairs (lengths, then heights, then widths),
        /// with side 1 before side 2 in each pair.
        /// </summary>
        [InputDouble(34, "ValveMaintenanceLength1", "Valve Maintenance Length 1", 0.0, true)]
        public InputDouble m_ValveMaintenanceLength1;

        [InputDouble(35, "ValveMaintenanceLength2", "Valve Maintenance Length 2", 0.0, true)]
        public InputDouble m_ValveMaintenanceLength2;

        [InputDouble(36, "ValveMaintenanceHeight1", "Valve Maintenance Height 1", 0.0, true)]
        public InputDouble m_ValveMaintenanceHeight1;

        [InputDouble(37, "ValveMaintenanceHeight2", "Valve Maintenance Height 2", 0.0, true)]
        public InputDouble m_ValveMaintenanceHeight2;

        [InputDouble(38, "ValveMaintenanceWidth1", "Valve Maintenance Width 1", 0.0, true)]
        public InputDouble m_ValveMaintenanceWidth1;

        [InputDouble(39, "ValveMaintenanceWidth2", "Valve Maintenance Width 2", 0.0, true)]
        public InputDouble m_ValveMaintenanceWidth2;

        // Aspect Outputs
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("Body", "Body")]
        public AspectDefinition m_PhysicalAspect;

        /// <summary>
        /// InsulatedBody2 always runs along the pipe ports. Basis 1053 adds InsulatedBody3 and
        /// InsulatedBody4, and basis 1054 adds InsulatedBody3.
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedBody1", "Insulated Body 1")]
        [SymbolOutput("InsulatedBody2", "Insulated Body 2")]
        public AspectDefinition m_InsulationAspect;

        /// <summary>
        /// No outputs are declared here; ConstructOutputs adds the single maintenance volume after
        /// the drawing method returns.
        /// </summary>
        [Aspect("Maintenance", "Maintenance", AspectID.Maintenance)]
        public AspectDefinition m_MaintenanceAspect;

        // Variables
        double parFacetoFace = 0.0;
        /// <summary>
        /// Set by each drawing method before any geometry is built. Bases 1/1052 and 1053 set both
        /// sides to FacetoFace / 2, and 1054 sets both to FacetoCenter.
        /// </summary>
        double face1toCenter = 0.0;
        double face2toCenter = 0.0;
        double parFacetoCenter = 0.0;
        /// <summary>
        /// These parameter fields are filled at the start of ConstructOutputs, and the drawing
        /// methods read them instead of the inputs, so the copy must run before the switch.
        /// </summary>
        double parOffsetFrmValCen = 0.0;
        double parOperatorHeight = 0.0;
        double parOperatorDiameter = 0.0;
        double parHandwheelAngle = 0.0;
        double parInsulationThickness = 0.0;

        /// <summary>
        /// Each construction calls the loader, so the shared symbol-function assembly is looked up
        /// under the current plant's symbol share before any drawing method uses UtilityFunctions
        /// or PortHelper.
        /// </summary>
        public NeedleValve()
        {
            CommonSymbolFunctionLoader.Load();
        }

        // Construct Outputs
        /// <summary>
        /// Construct the output symbol geometries.
        /// </summary>
        protected override void ConstructOutputs()
        {
            // The copies below must come before the switch, because every drawing method reads
            // operator height, diameter, angle and insulation thickness from these fields.
            try
            {
                //Assigning input to local variables
                parOffsetFrmValCen = m_OffsetFrmValCen.Value; // mm
                parOperatorHeight = m_OperatorHeight.Value; // mm
                parOperatorDiameter = m_OperatorDiameter.Value; // mm
                parHandwheelAngle = m_HandwheelAngle.Value;
                parInsulationThickness = m_InsulationThickness.Value;

                // Get Valve's information.
                PipeComponent valve = (PipeComponent)partFclt.Value;
                // The same occurrence connection is passed to every nozzle and to the operator, so
                // that all of them attach to this valve occurrence.
                SP3DConnection connection = base.OccurrenceConnection;
                // The catalog part's data basis alone picks the geometry. The face-to-face or
                // face-to-center inputs the chosen method checks follow from that choice.
                int partDataBasis = valve.PartDataBasis;

                switch (partDataBasis)
                {
                    // Bases 1 and 1052 share one drawing method and give identical geometry.
                    case 1:
                    case 1052:
                        this.RunPDB1_1052(valve, connection);
                        break;
                    case 1053:
                        this.RunPDB1053(valve, connection);
                        break;
                    case 1054:
                        this.RunPDB1054(valve, connection);
                        break;
                    // Any other basis is passed to RaisePDBNotImplementedError, and no body,
                    // insulation or nozzle outputs are added for it.
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;

                }

                // This runs after the drawing branch, so the maintenance output is added last,
                // using the six maintenance dimensions plus the unmodified offset input.
                m_MaintenanceAspect.Outputs.Add("MaintenaceBody", Graphics3D.CreateMaintenanceVolumeForValve(valve,
                    m_ValveMaintenanceLength1.Value, m_ValveMaintenanceLength2.Value,
                    m_ValveMaintenanceHeight1.Value, m_ValveMaintenanceHeight2.Value,
                    m_ValveMaintenanceWidth1.Value, m_ValveMaintenanceWidth2.Value, m_OffsetFrmValCen.Value));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return;
        }

        /// <summary>
        /// Draw with PDB 1 or 1052
        /// </summary>
        /// <param name="pipePart">the pipe component</param>
        /// <param name="connection">the occurrence connection</param>
        private void RunPDB1_1052(PipeComponent pipePart, SP3DConnection connection)
        {
            try
            {
                // look up pipe component data
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                // GetPipingPortData fills its ref arguments in the order D, T, D1, W, D2. That
                // differs from the declaration order here, so keep the call's argument order when
                // changing it.
                double port1D = 0.0, port1D1 = 0.0, port1D2 = 0.0, port1W = 0.0;
                double port1T = 0.0, port2D = 0.0, port2D1 = 0.0, port2D2 = 0.0;
                double port2W = 0.0, port2T = 0.0;

                // Port 1 and port 2 data are fetched separately. Later steps use each port's D and
                // D1 for the insulation diameter and each port's T to reduce the body diameter.
                UtilityFunctions.GetPipingPortData(1, pipePart, ref port1D, ref port1T,
                                                   ref port1D1, ref port1W, ref port1D2, true);
                UtilityFunctions.GetPipingPortData(2, pipePart, ref port2D, ref port2T,
                                                   ref port2D1, ref port2W, ref port2D2, true);

                // parameters
                parFacetoFace = m_FacetoFace.Value; // not used here; mm;
                // The face-to-face length is split evenly between the two sides. For example, 0.1
                // places the ports at x = -0.05 and x = +0.05.
                face1toCenter = m_FacetoFace.Value / 2.0; // mm;
                face2toCenter = m_FacetoFace.Value / 2.0; // mm;

                // The larger of each port's D and D1 is taken, then the larger of the two ports,
                // and then insulation is added. Example: port 1 (0.06, 0.08) and port 2 (0.07, 0)
                // give 0.08 + 2 × 0.025 = 0.13.
                double insulatedDiameter = (UtilityFunctions.CompareDoubleGreaterThan(Math.Max(port1D, port1D1), Math.Max(port2D, port2D1))
                                           ? Math.Max(port1D, port1D1) : Math.Max(port2D, port2D1)) + 2 * parInsulationThickness;
                double bodyHeight = 0.0, valveBodyDiameter = 0.0;
                double insulationHeight = 0.0;

                // Operator handling
                if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001))
                {
                    // With an operator height of 0.5, the body cylinder rises 0.3 along +Y.
                    bodyHeight = 0.6 * parOperatorHeight; // mm
                }
                else
                {
                    // With no operator height, the body is as tall as the valve is long;
                    // face-to-face 0.1 gives 0.1.
                    bodyHeight = face1toCenter + face2toCenter; // parFacetoFace
                }

                // The insulation is one thickness taller than the body: 0.1 + 0.025 = 0.125.
                insulationHeight = bodyHeight + parInsulationThickness;

                // Valve handling
                if (UtilityFunctions.CompareDoubleGreaterThan((face1toCenter + face2toCenter - port1T - port2T), 0.000001))
                {
                    // The body diameter is 0.7 of the length left after subtracting both ports' T.
                    // Example: face-to-face 0.1 with T = 0.01 at each port gives 0.7 × 0.08 =
                    // 0.056.
                    valveBodyDiameter = 0.7 * (face1toCenter + face2toCenter - port1T - port2T); // mm
                }
                else
                {
                    // When the port T values use up the whole length (for example 0.06 each on a
                    // 0.1 valve), the diameter is kept at a small positive 0.001 instead of zero
                    // or negative.
                    valveBodyDiameter = 0.001;
                }

                // The body insulation uses the same rule as the port insulation: 0.056 + 0.05 =
                // 0.106.
                double insulatedBodyDiameter = valveBodyDiameter + 2 * parInsulationThickness;

                // create geometry
                // valve geometry
                m_PhysicalAspect.Outputs.Add("Body", Graphics3D.CreateCylinder(new Position(0, 0, 0), new Position(0, bodyHeight, 0), valveBodyDiameter, true));
                // insualtion geometry for operator, a cylinder
                m_InsulationAspect.Outputs.Add("InsulatedBody1", Graphics3D.CreateCylinder(new Position(0, 0, 0), new Position(0, insulationHeight, 0), insulatedBodyDiameter, true));
                // This insulation cylinder spans the whole valve along X, from port face 1 to port
                // face 2, at the port-based diameter.
                m_InsulationAspect.Outputs.Add("InsulatedBody2", Graphics3D.CreateCylinder(new Position(-face1toCenter, 0, 0),
                                                             new Position(face2toCenter, 0, 0), insulatedDiameter, true));

                // create port
                m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 1, new Position(-face1toCenter, 0, 0),
                                                               new Vector(-1, 0, 0), face1toCenter, true, true));
                // Each nozzle sits at its face, points outward along X, and has a length equal to
                // its face-to-center distance, so it reaches the valve center.
                m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 2, new Position(face2toCenter, 0, 0),
                                                               new Vector(1, 0, 0), face2toCenter, true, true));

                // Create Operator and its insulation
                var valveOperator = UtilityFunctions.CreateOperator(this, connection, pipePart, new Position(0, 0, 0), // position at center of valve body
                                                            new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0)); // handwheel direction calculated from input angle
                // set offset for valve operator
                if (valveOperator != null && valveOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                    valveOperator.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                // Only this basis writes properties onto the operator. The offset above and this
                // height are each set only when the operator exists and supports the named
                // interface, and the height is also set only when it exceeds 0.000001.
                if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001))
                {
                    if (valveOperator != null && valveOperator.SupportsInterface("IJUAValveOperator"))
                        valveOperator.SetPropertyValue(parOperatorHeight, "IJUAValveOperator", "OperatorHeight");
                }

                // declare symbol geometry
                m_PhysicalAspect.Outputs.Add("ValveOperator", valveOperator);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draw with PDB 1053
        /// </summary>
        /// <param name="pipePart">the pipe component</param>
        /// <param name="connection">the occurrence connection</param>
        private void RunPDB1053(PipeComponent pipePart, SP3DConnection connection)
        {
            try
            {
                // look up pipe component data
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                double port1D = 0.0, port1D1 = 0.0, port1D2 = 0.0, port1W = 0.0;
                double port1T = 0.0, port2D = 0.0, port2D1 = 0.0, port2D2 = 0.0;
                double port2W = 0.0, port2T = 0.0;

                UtilityFunctions.GetPipingPortData(1, pipePart, ref port1D, ref port1T,
                                                   ref port1D1, ref port1W, ref port1D2, true);
                UtilityFunctions.GetPipingPortData(2, pipePart, ref port2D, ref port2T,
                                                   ref port2D1, ref port2W, ref port2D2, true);

                // parameters
                parFacetoFace = m_FacetoFace.Value; // not used here; mm;
                face1toCenter = m_FacetoFace.Value / 2.0; // mm;
                face2toCenter = m_FacetoFace.Value / 2.0; // mm;

                // This uses the same port-diameter rule as basis 1/1052; for example, ports 0.08
                // and 0.07 with 0.025 insulation give 0.13.
                double insulatedDiameter = (UtilityFunctions.CompareDoubleGreaterThan(Math.Max(port1D, port1D1), Math.Max(port2D, port2D1))
                                           ? Math.Max(port1D, port1D1) : Math.Max(port2D, port2D1)) + 2 * parInsulationThickness;
                double bodyHeight = 0.0, valveBodyDiameter = 0.0, operatorWidth = 0.0;
                double insulationHeight = 0.0;
                // Operator handling
                if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001))
                {
                    // This basis uses 0.4 instead of 0.6, so an operator height of 0.5 gives a 0.2
                    // body.
                    bodyHeight = 0.4 * parOperatorHeight; // mm
                }
                else
                {
                    bodyHeight = face1toCenter + face2toCenter; // OperatorHeight
                }
                // Here the insulation height equals the body height, and the insulation thickness
                // shows only in the diameters.
                insulationHeight = bodyHeight;
                // Valve handling
                if (UtilityFunctions.CompareDoubleGreaterThan((face1toCenter + face2toCenter - port1T - port2T), 0.000001))
                {
                    // Compared with the other bases, this one uses 0.9: face-to-face 0.1 with T =
                    // 0.01 at each port gives 0.9 × 0.08 = 0.072.
                    valveBodyDiameter = 0.9 * (face1toCenter + face2toCenter - port1T - port2T); // mm
                }
                else
                {
                    valveBodyDiameter = 0.001;
                }
                double insulatedBodyDiameter = valveBodyDiameter + 2 * parInsulationThickness;
                // Operator diameter
                if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorDiameter, 0.000001))
                {
                    // When set, the operator diameter becomes the width of the top cylinder
                    // directly.
                    operatorWidth = parOperatorDiameter;
                }
                else
                {
                    // When unset, the width falls back to 0.9 × face-to-face; for example, 0.1
                    // gives 0.09.
                    operatorWidth = 0.9 * (face1toCenter + face2toCenter); // parOperatorDiameter
                }
                double insulatedOperatorWidth = operatorWidth + 2 * parInsulationThickness;
                // create geometry
                // valve bodies
                m_PhysicalAspect.Outputs.Add("Body", Graphics3D.CreateSphere(new Position(0.0, 0.0, 0.0), 0.8 * valveBodyDiameter / 2, true));
                // The physical sphere and the insulation sphere are both centered at the origin
                // with radius 0.8 × diameter / 2. For example, 0.072 gives 0.0288.
                m_InsulationAspect.Outputs.Add("InsulatedBody1", Graphics3D.CreateSphere(new Position(0.0, 0.0, 0.0), 0.8 * insulatedBodyDiameter / 2, true));

                // The body is stacked along +Y in two parts: the lower 80 percent uses the body
                // diameter, and the top 20 percent uses the operator width. For example, a height
                // of 0.1 gives 0 to 0.08 and 0.08 to 0.1.
                m_PhysicalAspect.Outputs.Add("ValveBody2", Graphics3D.CreateCylinder(new Position(0, 0, 0), new Position(0, .8 * bodyHeight, 0), valveBodyDiameter, true));
                m_InsulationAspect.Outputs.Add("InsulatedBody3", Graphics3D.CreateCylinder(new Position(0, 0, 0), new Position(0, .8 * insulationHeight, 0), insulatedBodyDiameter, true));

                // The top cylinder starts exactly where ValveBody2 ends, so the two touch without
                // overlapping; its insulation copy follows the same split of insulationHeight.
                m_PhysicalAspect.Outputs.Add("ValveBody3", Graphics3D.CreateCylinder(new Position(0, 0.8 * bodyHeight, 0), new Position(0, bodyHeight, 0), operatorWidth, true));
                m_InsulationAspect.Outputs.Add("InsulatedBody4", Graphics3D.CreateCylinder(new Position(0, 0.8 * insulationHeight, 0), new Position(0, insulationHeight, 0), insulatedOperatorWidth, true));
                // As in basis 1/1052, this insulation runs the full port-to-port span along X.
                m_InsulationAspect.Outputs.Add("InsulatedBody2", Graphics3D.CreateCylinder(new Position(-face1toCenter, 0, 0), new Position(face2toCenter, 0, 0), insulatedDiameter, true));

                // create port
                m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 1, new Position(-face1toCenter, 0, 0),
                                                      new Vector(-1, 0, 0), face1toCenter, true, true));
                // The nozzles match basis 1/1052: they sit at ±face-to-center on X, point outward,
                // and reach the center. Unlike that basis, nothing is written onto the operator
                // here.
                m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 2, new Position(face2toCenter, 0, 0),
                                                      new Vector(1, 0, 0), face2toCenter, true, true));

                // Create Operator and its insulation
                var valveOperator = UtilityFunctions.CreateOperator(this, connection, pipePart, new Position(0, 0, 0), // position at center of valve body
                                                                    new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0)); // handwheel direction calculated from input angle

                // declare symbol geometry
                m_PhysicalAspect.Outputs.Add("ValveOperator", valveOperator);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draw with PDB 1054
        /// </summary>
        /// <param name="pipePart">the pipe component</param>
        /// <param name="connection">the occurrence connection</param>
        private void RunPDB1054(PipeComponent pipePart, SP3DConnection connection)
        {
            try
            {
                // look up pipe component data
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");

                double port1D = 0.0, port1D1 = 0.0, port1D2 = 0.0, port1W = 0.0;
                double port1T = 0.0, port2D = 0.0, port2D1 = 0.0, port2D2 = 0.0;
                double port2W = 0.0, port2T = 0.0;

                UtilityFunctions.GetPipingPortData(1, pipePart, ref port1D, ref port1T,
                                                   ref port1D1, ref port1W, ref port1D2, true);
                UtilityFunctions.GetPipingPortData(2, pipePart, ref port2D, ref port2T,
                                                   ref port2D1, ref port2W, ref port2D2, true);

                // parameters
                parFacetoCenter = m_FacetoCenter.Value; // not used here; mm;
                // Each side takes the full face-to-center value instead of half. The default of
                // 0.05 puts port 1 at x = -0.05 and port 2 at y = -0.05.
                face1toCenter = m_FacetoCenter.Value; // mm;
                face2toCenter = m_FacetoCenter.Value; // mm;

                // Operator handling
                double bodyHeight = 0.0;
                double valveBodyDiameter = 0.0;
                double insulationHeight;
                // This uses the same 0.6 rule as basis 1/1052. Without an operator height, the
                // body is 2 × face-to-center tall, so 0.05 gives 0.1.
                if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001))
                {
                    bodyHeight = 0.6 * parOperatorHeight; // mm
                }
                else
                {
                    bodyHeight = face1toCenter + face2toCenter; // OperatorHeight
                }
                // As in basis 1/1052, the insulation is one thickness taller than the body.
                insulationHeight = bodyHeight + parInsulationThickness;

                // Valve body handling
                if (UtilityFunctions.CompareDoubleGreaterThan((face1toCenter + face2toCenter - port1T - port2T), 0.000001))
                {
                    // The sum of both face-to-center distances plays the role of face-to-face
                    // here: 0.05 + 0.05 with T = 0.01 at each port gives 0.7 × 0.08 = 0.056.
                    valveBodyDiameter = 0.7 * (face1toCenter + face2toCenter - port1T - port2T); // mm
                }
                else
                {
                    valveBodyDiameter = 0.001;
                }

                double insulatedValveBodyDiameter = valveBodyDiameter + 2 * parInsulationThickness;

                // create geometry
                // operator
                m_PhysicalAspect.Outputs.Add("Body", Graphics3D.CreateCylinder(new Position(0, 0, 0), new Position(0, bodyHeight, 0), valveBodyDiameter, true));
                // The body and its insulation rise along +Y from the center, on the side opposite
                // port 2, which runs down -Y.
                m_InsulationAspect.Outputs.Add("InsulatedBody1", Graphics3D.CreateCylinder(new Position(0, 0, 0), new Position(0, insulationHeight, 0), insulatedValveBodyDiameter, true));
                // valve body
                double insulatedDiameter1 = Math.Max(port1D, port1D1) + 2 * parInsulationThickness;
                // Each port gets its own insulation leg, sized from that port's larger D or D1
                // alone. This leg runs from face 1 on -X to the center.
                m_InsulationAspect.Outputs.Add("InsulatedBody2", Graphics3D.CreateCylinder(new Position(-face1toCenter, 0, 0), new Position(0, 0, 0), insulatedDiameter1, true));

                double insulatedDiameter2 = Math.Max(port2D, port2D1) + 2 * parInsulationThickness;
                // The second leg runs from the center down to face 2 on -Y, at right angles to the
                // first.
                m_InsulationAspect.Outputs.Add("InsulatedBody3", Graphics3D.CreateCylinder(new Position(0, 0, 0), new Position(0, -face2toCenter, 0), insulatedDiameter2, true));

                // create port
                m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 1, new Position(-face1toCenter, 0, 0),
                                                               new Vector(-1, 0, 0), face1toCenter, true, true));
                // Port 2 points down -Y, so the two ports are 90 degrees apart. Each nozzle's
                // length still equals its face-to-center distance.
                m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 2, new Position(0, -face2toCenter, 0),
                                                               new Vector(0, -1, 0), face2toCenter, true, true));

                // Create Operator and its insulation
                var valveOperator = UtilityFunctions.CreateOperator(this, connection, pipePart, new Position(0, 0, 0), // position at center of valve body
                                                                    new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0)); // handwheel direction calculated from input angle

                // declare symbol geometry
                m_PhysicalAspect.Outputs.Add("ValveOperator", valveOperator);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
