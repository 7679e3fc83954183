/*
 * Builds the 3D graphics of a lever-type valve operator symbol from catalog dimensions.
 * ConstructOutputs copies every numeric input into a private field and reads DimensionalBasis from
 * the catalog part. It then dispatches to one RunPDB builder per supported basis value. Each
 * builder reads only those fields, makes cylinders, boxes, projections, ruled surfaces or swept
 * bars, and stores them by string key in the Physical aspect; some also add a Maintenance volume.
 * The fields are the only state shared between the dispatcher and the builders, so they are filled
 * before dispatch, and after the chosen builder returns one actuator maintenance body is always
 * added.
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
    /// Symbol definition for a lever operator. The InputDouble, InputCatalogPart and
    /// AspectDefinition fields below are only read by this class's code, never assigned, so their
    /// contents must be in place before ConstructOutputs runs. The class attributes give a version
    /// string, mark the outputs as variable and select cached construction.
    /// </summary>
    [SymbolVersion("1.0.0.4")]
    [VariableOutputs]
    [CacheOption(CacheOptionType.Cached)]
    public class OPLever : CustomSymbolDefinition
    {
        #region Constants and parameters

        /// <summary>
        /// DimensionalBasis values that the switch in ConstructOutputs routes to the three named
        /// lever builders; the other supported basis values appear in the switch as plain literals.
        /// Basis 1 is routed to the Lever_Type1 builder as well.
        /// </summary>
        private const int Lever_Type1 = 60;
        private const int Lever_Type2 = 62;
        private const int Lever_Inclined_Type1 = 61;

        /// <summary>
        /// Working copies of the numeric inputs, filled in one block at the start of
        /// ConstructOutputs and read by the builders. The same field plays different geometric
        /// roles under different bases; parHeight, for example, is a total height in some builders
        /// and a bar height in others. parMaintenanceSweepAngle goes straight into Math.Cos and
        /// Math.Sin, so it is taken in radians.
        /// </summary>
        private double parOffsetFrmValCen;
        private double parLeverLength;
        private double parLeverLength1;
        private double parLeverHeight;
        private double parLeverHeight1;
        private double parLeverHeight2;
        private double parZoffset;
        private double parOperatorWidth;
        private double parOperatorHeight;
        private double parOperatorLength;
        private double parStemWidth;
        private double parStemFlatWidth;
        private double parBaseRadius;
        private double parHandleLength;
        private double parHeight;
        private double parLength;
        private double parHeighttoTopofHW;
        private double parValCenLineToBot;
        private double parA;
        private double parB;
        private double parActuatorMaintenanceLength1;
        private double parActuatorMaintenanceLength2;
        private double parActuatorMaintenanceHeight;
        private double parActuatorMaintenanceWidth1;
        private double parActuatorMaintenanceWidth2;
        /// <summary>
        /// RunPDB347 overwrites this copy with 0.6 * (Height - OffsetFrmValCen) when it is zero or
        /// negative; the input object is untouched, and the next ConstructOutputs call copies the
        /// input value in again.
        /// </summary>
        private double parDiameter;
        private double parMaintenanceSweepAngle;
        /// <summary>
        /// Basis value read from the catalog part on each construction; it selects the builder and
        /// is handed to the not-implemented error helper when no case matches.
        /// </summary>
        private int partDataBasis;

        #endregion

        #region Definitions of inputs, outputs and aspects

        /// <summary>
        /// Catalog part input at index 1; ConstructOutputs casts its Value to ValveOperator, so a
        /// part of any other type fails that cast before any geometry is built.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        /// <summary>
        /// Numeric inputs at indices 2 to 28, each with a name string, a description and a number
        /// such as 0.18 for LeverLength or 0.001 for A and B. The builders'
        /// CheckParameterForZeroValues calls name these inputs by the same strings, so renaming one
        /// here means updating those arrays too.
        /// </summary>
        [InputDouble(2, "OffsetFrmValCen", "Offset from Valve Centerline", 0.0)]
        public InputDouble m_OffsetFrmValCen;
        [InputDouble(3, "LeverLength", "Lever Length", 0.18, true)]
        public InputDouble m_LeverLength;
        [InputDouble(4, "LeverLength1", "LeverLength1", 0.0, true)]
        public InputDouble m_LeverLength1;
        [InputDouble(5, "LeverHeight", "Lever Height", 0.0, true)]
        public InputDouble m_LeverHeight;
        [InputDouble(6, "LeverHeight1", "Lever Height 1", 0.0, true)]
        public InputDouble m_LeverHeight1;
        [InputDouble(7, "LeverHeight2", "Lever Height 2", 0.0, true)]
        public InputDouble m_LeverHeight2;
        [InputDouble(8, "Zoffset", "Z offset", 0.0, true)]
        public InputDouble m_Zoffset;
        [InputDouble(9, "OperatorWidth", "Operator Width", 0.0, true)]
        public InputDouble m_OperatorWidth;
        [InputDouble(10, "OperatorHeight", "Operator Height", 0.0, true)]
        public InputDouble m_OperatorHeight;
        [InputDouble(11, "OperatorLength", "Operator Length", 0.0, true)]
        public InputDouble m_OperatorLength;
        [InputDouble(12, "StemWidth", "Stem Width", 0.0, true)]
        public InputDouble m_StemWidth;
        [InputDouble(13, "StemFlatWidth", "Stem Flat Width", 0.0, true)]
        public InputDouble m_StemFlatWidth;
        [InputDouble(14, "BaseRadius", "Base Radius", 0.0, true)]
        public InputDouble m_BaseRadius;
        [InputDouble(15, "HandleLength", "Handle Length", 0.108, true)]
        public InputDouble m_HandleLength;
        [InputDouble(16, "Height", "Height", 0.05, true)]
        public InputDouble m_Height;
        [InputDouble(17, "Length", "Length", 0.0, true)]
        public InputDouble m_Length;
        [InputDouble(18, "HeighttoTopofHW", "Height to Top of Handwheel", 0.0, true)]
        public InputDouble m_HeighttoTopofHW;
        [InputDouble(19, "ValCenLineToBot", "Valve Centerline to Bottom", 0.0, true)]
        public InputDouble m_ValCenLineToBot;
        [InputDouble(20, "A", "A", 0.001, true)]
        public InputDouble m_A;
        [InputDouble(21, "B", "B", 0.001, true)]
        public InputDouble m_B;
        [InputDouble(22, "ActuatorMaintenanceLength1", "Actuator Maintenance Length 1", 0.0, true)]
        public InputDouble m_ActuatorMaintenanceLength1;
        [InputDouble(23, "ActuatorMaintenanceLength2", "Actuator Maintenance Length 2", 0.0, true)]
        public InputDouble m_ActuatorMaintenanceLength2;
        [InputDouble(24, "ActuatorMaintenanceHeight", "Actuator Maintenance Height", 0.0, true)]
        public InputDouble m_ActuatorMaintenanceHeight;
        [InputDouble(25, "ActuatorMaintenanceWidth1", "Actuator Maintenance Width 1", 0.0, true)]
        public InputDouble m_ActuatorMaintenanceWidth1;
        [InputDouble(26, "ActuatorMaintenanceWidth2", "Actuator Maintenance Width 2", 0.0, true)]
        public InputDouble m_ActuatorMaintenanceWidth2;
        [InputDouble(27, "Diameter", "Diameter", 0.0, true)]
        public InputDouble m_Diameter;
        [InputDouble(28, "MaintenanceSweepAngle", "Maintenance Sweep Angle", 0.0, true)]
        public InputDouble m_MaintenanceSweepAngle;

        /// <summary>
        /// Physical aspect. Its attributes declare the Lever_ and LeverConnection outputs, while
        /// the builders also write keys such as Handle, StemBox, StemCylinder, Plate,
        /// CounterWeight, Lever, Lever Arm, LeverPart3 to LeverPart5, Output1 to Output8, Cylinder3
        /// and Handle Part1 into m_Physical.Outputs.
        /// </summary>
        [SymbolOutput("Lever_", "Lever")]
        [SymbolOutput("LeverConnection", "Lever Connection")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Maintenance aspect. ConstructOutputs adds MaintenaceActuatorBody here after the builder
        /// returns. The three named lever builders add a Maintenance key, and RunPDB347 adds
        /// MaintCyl.
        /// </summary>
        [Aspect("Maintenance", "Maintenance", AspectID.Maintenance)]
        public AspectDefinition m_Maintenance;

        #endregion

        #region Construct outputs

        /// <summary>
        /// Runs CommonSymbolFunctionLoader.Load in the constructor, so the load has happened before
        /// any ConstructOutputs call on this instance.
        /// </summary>
        public OPLever()
        {
            CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Geometry entry point that copies the inputs, picks a builder by DimensionalBasis, then
        /// adds the actuator maintenance volume. The order is fixed because the builders read the
        /// par fields and RunPDB347 may change parDiameter while it runs. An exception from a
        /// builder is thrown on out of this method, so the actuator volume is added only when the
        /// builder completes.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Every input is copied before the switch because the builders read only these
                // fields. Moving this block after the dispatch would leave the builders reading
                // zero, the default for fields, on the first call, and the previous construction's
                // values after that.
                parOffsetFrmValCen = m_OffsetFrmValCen.Value;
                parLeverLength = m_LeverLength.Value;
                parLeverLength1 = m_LeverLength1.Value;
                parLeverHeight = m_LeverHeight.Value;
                parLeverHeight1 = m_LeverHeight1.Value;
                parLeverHeight2 = m_LeverHeight2.Value;
                parZoffset = m_Zoffset.Value;
                parOperatorWidth = m_OperatorWidth.Value;
                parOperatorHeight = m_OperatorHeight.Value;
                parOperatorLength = m_OperatorLength.Value;
                parStemWidth = m_StemWidth.Value;
                parStemFlatWidth = m_StemFlatWidth.Value;
                parBaseRadius = m_BaseRadius.Value;
                parHandleLength = m_HandleLength.Value;
                parHeight = m_Height.Value;
                parLength = m_Length.Value;
                parHeighttoTopofHW = m_HeighttoTopofHW.Value;
                parValCenLineToBot = m_ValCenLineToBot.Value;
                parA = m_A.Value;
                parB = m_B.Value;
                parActuatorMaintenanceLength1 = m_ActuatorMaintenanceLength1.Value;
                parActuatorMaintenanceLength2 = m_ActuatorMaintenanceLength2.Value;
                parActuatorMaintenanceHeight = m_ActuatorMaintenanceHeight.Value;
                parActuatorMaintenanceWidth1 = m_ActuatorMaintenanceWidth1.Value;
                parActuatorMaintenanceWidth2 = m_ActuatorMaintenanceWidth2.Value;
                parDiameter = m_Diameter.Value;
                parMaintenanceSweepAngle = m_MaintenanceSweepAngle.Value;

                // The catalog part must be a ValveOperator. OccurrenceConnection is captured here
                // and passed to the builder together with the part.
                var valveOperator = (ValveOperator)partFclt.Value;
                var connection = OccurrenceConnection;

                // DimensionalBasis chooses the shape family. Its value is kept in partDataBasis
                // for both the switch and the error call.
                partDataBasis = valveOperator.DimensionalBasis;

                switch (partDataBasis)
                {
                    // Basis 1 shares the Lever_Type1 builder with value 60. Each case calls
                    // exactly one builder and then breaks, so no basis runs two builders.
                    case 1:
                    case Lever_Type1:
                        RunPDB_Lever_Type1(valveOperator, connection);
                        break;
                    case Lever_Inclined_Type1:
                        RunPDB_Lever_Inclined_Type1(valveOperator, connection);
                        break;
                    case Lever_Type2:
                        RunPDB_Lever_Type2(valveOperator, connection);
                        break;
                    case 81:
                        RunPDB81(valveOperator, connection);
                        break;
                    case 82:
                        RunPDB82(valveOperator, connection);
                        break;
                    case 112:
                        RunPDB112(valveOperator, connection);
                        break;
                    case 141:
                        RunPDB141(valveOperator, connection);
                        break;
                    case 159:
                        RunPDB159(valveOperator, connection);
                        break;
                    case 160:
                        RunPDB160(valveOperator, connection);
                        break;
                    case 188:
                        RunPDB188(valveOperator, connection);
                        break;
                    case 305:
                        RunPDB305(valveOperator, connection);
                        break;
                    case 306:
                        RunPDB306(valveOperator, connection);
                        break;
                    case 307:
                        RunPDB307(valveOperator, connection);
                        break;
                    case 308:
                        RunPDB308(valveOperator, connection);
                        break;
                    case 309:
                        RunPDB309(valveOperator, connection);
                        break;
                    case 310:
                        RunPDB310(valveOperator, connection);
                        break;
                    case 311:
                        RunPDB311(valveOperator, connection);
                        break;
                    case 347:
                        RunPDB347(valveOperator, connection);
                        break;
                    // Unlisted basis values go to RaisePDBNotImplementedError with this symbol and
                    // the value, and no physical geometry is built for them. If that helper
                    // returns, the actuator maintenance body below is still created.
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }

                // Built after whichever builder ran, so every supported basis gets this body in
                // addition to any Maintenance output the builder wrote. Its inputs are the two
                // actuator maintenance lengths, the maintenance height, the two widths and
                // parOffsetFrmValCen.
                m_Maintenance.Outputs["MaintenaceActuatorBody"] = Graphics3D.CreateMaintenanceVolumeForActuator(parActuatorMaintenanceLength1,
                                                                                                                 parActuatorMaintenanceLength2,
                                                                                                                 parActuatorMaintenanceHeight,
                                                                                                                 parActuatorMaintenanceWidth1,
                                                                                                                 parActuatorMaintenanceWidth2,
                                                                                                                 parOffsetFrmValCen);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds a straight lever on a vertical stem: a connection cylinder along +Y, three ruled
        /// surfaces forming the arm along +X, an inclined handle under the arm, and a full or
        /// sector maintenance volume. The arm sits 0.1 * LeverHeight1 above the offset. The
        /// handle's far end drops to offset - height1, which is also the bottom of the maintenance
        /// volume.
        /// </summary>
        private void RunPDB_Lever_Type1(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                // LeverLength and LeverHeight1 size the divisor of the slope angle and every
                // profile height, so both are checked for zero before any geometry is made.
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "LeverLength", "LeverHeight1" });

                // declare and initialize variables
                var angleP = 0.0;
                var refPositions = new Collection<Position>();
                // Handle width is 15% of LeverLength clamped into 0.05 to 0.1. For LeverLength
                // 0.18 the 0.027 is raised to 0.05, for 0.5 it stays 0.075, and for 1.0 the 0.15
                // is cut to 0.1.
                var handleLength = 0.15 * parLeverLength;
                handleLength = Math.Max(handleLength, 0.05);
                handleLength = Math.Min(handleLength, 0.1);
                var leverLength = parLeverLength;
                var lengthSplit = 0.0;
                // The split point where the arm narrows is LeverLength1 when that exceeds 1e-06,
                // otherwise 40% of LeverLength; for LeverLength 0.18 with no LeverLength1 it is
                // 0.072.
                if (UtilityFunctions.CompareDoubleGreaterThan(parLeverLength1, 1e-06))
                {
                    lengthSplit = parLeverLength1;
                }
                else
                {
                    lengthSplit = 0.4 * parLeverLength;
                }
                var height2 = parLeverHeight1;
                double height1;
                // height1 is how far the handle reaches below the offset. It is LeverHeight2 when
                // that is above 1e-06, otherwise 1.2 * LeverHeight1, so LeverHeight1 0.1 gives
                // 0.12.
                if (UtilityFunctions.CompareDoubleGreaterThan(parLeverHeight2, 1e-06))
                {
                    height1 = parLeverHeight2;
                }
                else
                {
                    height1 = 1.2 * height2;
                }

                // Handle slope, chosen so the handle drops height1 + 0.1 * height2 across 80% of
                // the outer arm. With 0.12, 0.1, 0.18 and 0.072 this is atan(0.13 / 0.0864), about
                // 0.98 rad. When lengthSplit equals LeverLength the quotient is infinite and
                // Math.Atan gives PI/2; when it exceeds LeverLength the angle comes out negative.
                var angle = Math.Atan((height1 + 0.1 * height2) / (0.8 * (parLeverLength - lengthSplit)));

                // The stem connection runs from the offset up by LeverHeight1 along +Y, with 1.5 *
                // handleLength as the size argument of the cylinder.
                var startPos = new Position(0.0, parOffsetFrmValCen, 0.0);
                var endPos = new Position(0.0, parOffsetFrmValCen + height2, 0.0);

                // Place connection at the axis of the stem
                var output4_1 = Graphics3D.CreateCylinder(startPos, endPos, 1.5 * handleLength);
                m_Physical.Outputs["LeverConnection"] = output4_1;


                // The arm consists of three surfaces built from four closed rectangular profiles
                // in the YZ plane, each surface joining two consecutive profiles.
                var output = new Ruled3d[3];

                var proj3 = new LineString3d[4];

                // Wide profile, 0.9 * height2 tall and handleLength across in Z, closed by
                // repeating its first point. The same point list feeds two line strings so that
                // the second can be moved away to form a straight prism.
                refPositions.Add(new Position(0.0, 0.0, -handleLength / 2.0));
                refPositions.Add(new Position(0.0, 0.9 * height2, -handleLength / 2.0));
                refPositions.Add(new Position(0.0, 0.9 * height2, handleLength / 2.0));
                refPositions.Add(new Position(0.0, 0.0, handleLength / 2.0));
                refPositions.Add(new Position(0.0, 0.0, -handleLength / 2.0));

                proj3[0] = Graphics3D.CreateLineString(refPositions);
                proj3[1] = Graphics3D.CreateLineString(refPositions);

                // Shifts the copy to x = lengthSplit + 0.3 * (leverLength - lengthSplit). With
                // 0.072 and 0.18 that is 0.1044, so the first surface is a constant wide section
                // from the stem out to there.
                var vector3D = new Vector(lengthSplit + 0.3 * (leverLength - lengthSplit), 0.0, 0.0);

                Matrix4X4 matrix = new Matrix4X4();
                matrix.Translate(vector3D);
                proj3[1].Transform(matrix);

                refPositions.Clear();
                // Narrow profile at x = lengthSplit + 0.5 * (leverLength - lengthSplit), spanning
                // 0.5 to 0.9 of height2 and half the wide profile's Z width. In the example it
                // sits at 0.126, so the second surface tapers from 0.1044 to 0.126.
                refPositions.Add(new Position(lengthSplit + 0.5 * (leverLength - lengthSplit), 0.5 * height2,
                                              -0.25 * handleLength));
                refPositions.Add(new Position(lengthSplit + 0.5 * (leverLength - lengthSplit), 0.9 * height2,
                                              -0.25 * handleLength));
                refPositions.Add(new Position(lengthSplit + 0.5 * (leverLength - lengthSplit), 0.9 * height2,
                                              0.25 * handleLength));
                refPositions.Add(new Position(lengthSplit + 0.5 * (leverLength - lengthSplit), 0.5 * height2,
                                              0.25 * handleLength));
                refPositions.Add(new Position(lengthSplit + 0.5 * (leverLength - lengthSplit), 0.5 * height2,
                                              -0.25 * handleLength));
                proj3[2] = Graphics3D.CreateLineString(refPositions);
                proj3[3] = Graphics3D.CreateLineString(refPositions);

                // SetIdentity clears the earlier shift from matrix before it is reused. Moving the
                // narrow copy by 0.5 * (leverLength - lengthSplit) places it at x = leverLength,
                // 0.18 in the example.
                vector3D.Set(0.5 * (leverLength - lengthSplit), 0.0, 0.0);
                matrix.SetIdentity();
                matrix.Translate(vector3D);
                proj3[3].Transform(matrix);

                // The surfaces join profiles 0 and 1, 1 and 2, then 2 and 3, giving the wide
                // section, the taper and the narrow tip.
                for (var i = 1; i <= 3; i++)
                {
                    // Ruled surface between consecutive profiles
                    output[i - 1] = Graphics3D.CreateRuledSurface(proj3[i - 1], proj3[i], true);
                }

                // matrix2 rotates about +Z by angleP. angleP is 0.0 here, so this rotation leaves
                // the surfaces where they are, and the Sin(angleP) term in the handle placement
                // adds nothing.
                var matrix2 = new Matrix4X4();
                vector3D.Set(0.0, 0.0, 1);
                matrix2.SetIdentity();
                matrix2.Rotate(angleP, vector3D);

                // Lifts the arm so that its profiles start 0.1 * height2 above the offset from
                // valve centre.
                vector3D.Set(0.0, parOffsetFrmValCen + 0.1 * height2, 0.0);
                matrix.SetIdentity();
                matrix.Translate(vector3D);

                for (var i = 1; i <= 3; i++)
                {
                    // Transform the surfaces in respect to the base cylinder
                    output[i - 1].Transform(matrix2);
                    // The rotation is applied before the lift so that it turns about the stem axis
                    // through the origin rather than about a point already moved up. The results
                    // are stored as Lever_1 to Lever_3.
                    output[i - 1].Transform(matrix);

                    m_Physical.Outputs["Lever_" + i] = output[i - 1];
                }

                // Length of the handle bar along its slope. Dividing the required drop by
                // sin(angle) makes its end fall exactly height1 + 0.1 * height2 below its start.
                // In the example 0.13 / 0.833 gives about 0.156, and its horizontal reach is 0.8 *
                // (leverLength - lengthSplit), or 0.0864.
                var handleHeight = (height1 + 0.1 * height2) / Math.Sin(angle);

                refPositions.Clear();
                // The handle profile is a bar 0.2 * height2 tall and handleHeight long in the XY
                // plane at z = -0.2 * handleLength. Projecting it +Z by 0.4 * handleLength centres
                // it on z = 0.
                refPositions.Add(new Position(0.0, 0.0, -0.2 * handleLength));
                refPositions.Add(new Position(0.0, 0.2 * height2, -0.2 * handleLength));
                refPositions.Add(new Position(handleHeight, 0.2 * height2, -0.2 * handleLength));
                refPositions.Add(new Position(handleHeight, 0.0, -0.2 * handleLength));
                refPositions.Add(new Position(0.0, 0.0, -0.2 * handleLength));

                var projection = Graphics3D.CreateLineString(refPositions);

                // Project the handle profile along Z and insert it as "Handle".
                var vector = new Vector(0.0, 0.0, 1.0);
                var projectOut = Graphics3D.CreateProjection(projection, vector, 0.4 * handleLength);

                // Rotating about -Z by a positive angle tips the bar's +X end downward, so the
                // handle slopes from the arm towards the bottom of the maintenance volume.
                vector.Set(0.0, 0.0, -1.0);
                matrix.SetIdentity();
                matrix.Rotate(angle, vector);
                projectOut.Transform(matrix);

                // Places the handle start 10% of the outer arm past lengthSplit, at the arm's base
                // height. Its end then lands at x = lengthSplit + 0.9 * (leverLength -
                // lengthSplit) and y = offset - height1, which is 0.1692 and offset - 0.12 in the
                // example.
                vector.Set(lengthSplit + 0.1 * (leverLength - lengthSplit),
                           parOffsetFrmValCen + 0.1 * height2 + (lengthSplit + 0.1 * (leverLength - lengthSplit)) * Math.Sin(angleP),
                           0.0);
                matrix.SetIdentity();
                matrix.Translate(vector);
                projectOut.Transform(matrix);

                m_Physical.Outputs["Handle"] = projectOut;

                // A sweep angle of exactly zero gives a full cylinder from offset - height1 to
                // offset + height2, with 2 * LeverLength as its size argument. Any other value
                // gives a sector volume spanning the same heights.
                if (parMaintenanceSweepAngle == 0)
                {
                    startPos.Set(0, parOffsetFrmValCen - height1, 0);
                    endPos.Set(0, parOffsetFrmValCen + height2, 0);

                    var maintCyl = Graphics3D.CreateCylinder(startPos, endPos, 2 * parLeverLength);
                    m_Maintenance.Outputs["Maintenance"] = maintCyl;
                }
                else
                {
                    // The sector outline lies in the plane y = offset - height1. It consists of a
                    // radius along +X of length LeverLength, an arc about the stem axis, and a
                    // line back to the axis.
                    startPos.Set(0, parOffsetFrmValCen - height1, 0);
                    endPos.Set(parLeverLength, parOffsetFrmValCen - height1, 0);
                    var dMaintLine1 = Graphics3D.CreateLine(startPos, endPos);

                    var initialPos = new Position(0, parOffsetFrmValCen - height1, 0);
                    var finalPos = new Position(parLeverLength, parOffsetFrmValCen - height1, 0);

                    // The second radius points along (cos a, 0, -sin a), scaled to LeverLength. A
                    // sweep angle of PI/2 puts the swept point at (0, y, -LeverLength), giving a
                    // quarter sector from +X round to -Z.
                    var RefVector1 = new Vector(Math.Cos(parMaintenanceSweepAngle), 0, -Math.Sin(parMaintenanceSweepAngle));
                    RefVector1.Length = parLeverLength;
                    var Move = new Position(0, parOffsetFrmValCen - height1, 0);
                    var Movf = new Position();
                    Movf = Move.Offset(RefVector1);

                    // The arc receives the axis point, the +Y normal, the +X end point and the
                    // swept point. Both end points lie at distance LeverLength from the stem axis.
                    var dMaintArc = Graphics3D.CreateArc(initialPos, new Vector(0, 1, 0), finalPos, Movf);

                    var dMaintLine2 = Graphics3D.CreateLine(Movf, startPos);

                    Collection<ICurve> colSurfaceCurves = new Collection<ICurve>();
                    colSurfaceCurves.Add(dMaintLine1);
                    colSurfaceCurves.Add(dMaintArc);
                    colSurfaceCurves.Add(dMaintLine2);

                    var dComplexStringBounding = Graphics3D.CreateComplexString(colSurfaceCurves);

                    // The sector starts at offset - height1 and is projected up by height1 +
                    // height2, to offset + height2 as the full disc above.
                    var projProf = Graphics3D.CreateProjection(dComplexStringBounding, new Vector(0, 1, 0), height1 + height2);

                    m_Maintenance.Outputs["Maintenance"] = projProf;
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a lever on a flat-sided stem: a box of StemWidth by StemFlatWidth, a stem
        /// cylinder, a lever profile and a cranked arm both extruded through the stem width, a
        /// fan-shaped base plate, and a maintenance volume spanning from offset + LeverHeight1 down
        /// to offset - LeverHeight2.
        /// </summary>
        private void RunPDB_Lever_Type2(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                // Only LeverHeight1 and StemFlatWidth are checked. LeverHeight1 scales almost
                // every height in this builder, and StemFlatWidth sets the depth of the box.
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "LeverHeight1", "StemFlatWidth" });

                // Create a flat based plate of dimensions: StemWidth by StemFlatWidth by LeverHeight1
                var startPos = new Position(parStemWidth / 2.0, parOffsetFrmValCen, parStemFlatWidth / 2.0);
                var endPos = new Position(-parStemWidth / 2.0, parOffsetFrmValCen + parLeverHeight1, -parStemFlatWidth / 2.0);
                var output5 = Graphics3D.CreateBox(startPos, endPos);

                // Set output 1
                m_Physical.Outputs["StemBox"] = output5;

                // stemMaxWidth is the larger stem dimension. It sets the stem cylinder size and
                // the thickness of both extruded lever profiles: these are drawn at z =
                // stemMaxWidth and projected -Z by twice that, so they span -stemMaxWidth to
                // +stemMaxWidth.
                var stemMaxWidth = Math.Max(parStemWidth, parStemFlatWidth);
                startPos.Set(0.0, parOffsetFrmValCen, 0.0);
                endPos.Set(0.0, parOffsetFrmValCen + parLeverHeight1 * 0.9, 0.0);
                var output10 = Graphics3D.CreateCylinder(startPos, endPos, stemMaxWidth * 2);

                m_Physical.Outputs["StemCylinder"] = output10;

                var refPositions = new Collection<Position>();

                // Lever profile: flat at 0.25 * LeverHeight1 out to 45% of LeverLength, ramping up
                // to 0.7 * LeverHeight1 by 60%, then a bar reaching to 0.9 * LeverHeight1 out to
                // LeverLength, closing back at the axis.
                refPositions.Add(new Position(0.0, parOffsetFrmValCen + parLeverHeight1 * 0.25, stemMaxWidth));
                refPositions.Add(new Position(parLeverLength * 0.45, parOffsetFrmValCen + parLeverHeight1 * 0.25,
                                              stemMaxWidth));
                refPositions.Add(new Position(parLeverLength * 0.6, parOffsetFrmValCen + parLeverHeight1 * 0.7, stemMaxWidth));
                refPositions.Add(new Position(parLeverLength, parOffsetFrmValCen + parLeverHeight1 * 0.7, stemMaxWidth));
                refPositions.Add(new Position(parLeverLength, parOffsetFrmValCen + parLeverHeight1 * 0.9, stemMaxWidth));
                refPositions.Add(new Position(0.0, parOffsetFrmValCen + parLeverHeight1 * 0.9, stemMaxWidth));
                refPositions.Add(new Position(0.0, parOffsetFrmValCen + parLeverHeight1 * 0.25, stemMaxWidth));

                // Lever like profile
                var lineString = Graphics3D.CreateLineString(refPositions);

                // Project it along -Z
                var vector = new Vector(0.0, 0.0, -1.0);
                var projOut = Graphics3D.CreateProjection(lineString, vector, stemMaxWidth * 2);

                // Set output 2
                m_Physical.Outputs["LeverConnection"] = projOut;

                // Arm thickness is 20% of LeverHeight1. armReach is the horizontal leg of a right
                // triangle whose slope is 0.7 * LeverLength and whose drop is LeverHeight2 + 0.25
                // * LeverHeight1. With LeverLength 0.18, LeverHeight1 0.1 and LeverHeight2 0.05
                // the drop is 0.075, and armReach is sqrt(0.015876 - 0.005625), about 0.101. If
                // the drop exceeds 0.7 * LeverLength the root argument is negative and Math.Sqrt
                // returns NaN.
                var armThickness = parLeverHeight1 * 0.2;
                var armReach = Math.Sqrt(Math.Pow(0.7 * parLeverLength, 2) - Math.Pow(parLeverHeight2 + parLeverHeight1 * 0.25, 2));

                // Second profile for the lever arm
                refPositions.Clear();

                // The arm profile starts at x = LeverLength1 on the offset plane, climbs to the
                // lever profile at 0.3 * LeverLength, then slopes down to LeverHeight2 below the
                // offset.
                refPositions.Add(new Position(parLeverLength1, parOffsetFrmValCen, stemMaxWidth));
                refPositions.Add(new Position(0.3 * parLeverLength, parOffsetFrmValCen + parLeverHeight1 * 0.25,
                                              stemMaxWidth));
                refPositions.Add(new Position(0.3 * parLeverLength + armReach, parOffsetFrmValCen - parLeverHeight2, stemMaxWidth));
                // Offsetting the arm's low end by armThickness / (0.7 * LeverLength) times (drop,
                // armReach) moves it perpendicular to the sloping edge by exactly armThickness.
                // This works because (drop, armReach) / (0.7 * LeverLength) is the unit normal of
                // that edge.
                refPositions.Add(new Position(0.3 * parLeverLength + armReach + armThickness / (0.7 * parLeverLength) * (parLeverHeight2 + parLeverHeight1 * 0.25), parOffsetFrmValCen - parLeverHeight2 + armThickness / (0.7 * parLeverLength) * armReach, stemMaxWidth));
                // The upper edge returns 2 * armThickness above the arm's joint and armThickness
                // above the offset at LeverLength1, then drops to close the outline.
                refPositions.Add(new Position(0.3 * parLeverLength, parOffsetFrmValCen + parLeverHeight1 * 0.25 + armThickness * 2, stemMaxWidth));
                refPositions.Add(new Position(parLeverLength1, parOffsetFrmValCen + armThickness, stemMaxWidth));
                refPositions.Add(new Position(parLeverLength1, parOffsetFrmValCen, stemMaxWidth));

                var lineString2 = Graphics3D.CreateLineString(refPositions);

                var projOut2 = Graphics3D.CreateProjection(lineString2, vector, stemMaxWidth * 2);

                // Set output 3
                m_Physical.Outputs["Lever_1"] = projOut2;

                // Base plate bounded by two lines, an arc and a closing line
                var refPositions3 = new Collection<Position>();
                var surface = new Collection<ICurve>();

                // Plate outline in the plane y = offset. It runs from the axis at z = 2 *
                // stemMaxWidth to a point at radius LeverLength1, turned 30 degrees from +Z
                // towards +X, which is (0.5 * LeverLength1, 0.866 * LeverLength1) in X and Z. It
                // continues to the mirror of that point in Z and then back to the axis at z = -2 *
                // stemMaxWidth.
                refPositions3.Add(new Position(0, parOffsetFrmValCen, stemMaxWidth * 2));
                refPositions3.Add(new Position(parLeverLength1 * Math.Sin(Math.PI / 6), parOffsetFrmValCen,
                                               parLeverLength1 * Math.Cos(Math.PI / 6)));
                refPositions3.Add(new Position(parLeverLength1 * Math.Sin(Math.PI / 6), parOffsetFrmValCen,
                                               -parLeverLength1 * Math.Cos(Math.PI / 6)));
                refPositions3.Add(new Position(0, parOffsetFrmValCen, -stemMaxWidth * 2));

                var line1 = Graphics3D.CreateLine(refPositions3[0], refPositions3[1]);
                surface.Add(line1);

                // The arc is centred on the stem axis with a +Y normal and joins the two points at
                // radius LeverLength1, forming the rounded outer edge of the plate.
                var arc = Graphics3D.CreateArc(new Position(0, parOffsetFrmValCen, 0),
                                               new Vector(0, 1, 0), refPositions3[1], refPositions3[2]);
                surface.Add(arc);

                var line3 = Graphics3D.CreateLine(refPositions3[2], refPositions3[3]);
                surface.Add(line3);

                var line4 = Graphics3D.CreateLine(refPositions3[3], refPositions3[0]);
                surface.Add(line4);


                var plateOutline = Graphics3D.CreateComplexString(surface);

                // Projecting up by 15% of LeverHeight1 from the offset plane gives the plate its
                // thickness.
                var proj = Graphics3D.CreateProjection(plateOutline, new Vector(0, 1, 0), parLeverHeight1 * 0.15);

                // Set output 4
                m_Physical.Outputs["Plate"] = proj;

                // A sweep angle of zero gives a full cylinder spanning offset - LeverHeight2 to
                // offset + LeverHeight1. Otherwise a sector outline is drawn at the top height and
                // projected downward.
                if (parMaintenanceSweepAngle == 0)
                {
                    startPos.Set(0, parOffsetFrmValCen + parLeverHeight1, 0);
                    endPos.Set(0, parOffsetFrmValCen - parLeverHeight2, 0);

                    var maintCyl = Graphics3D.CreateCylinder(startPos, endPos, 2 * parLeverLength);
                    m_Maintenance.Outputs["Maintenance"] = maintCyl;
                }
                else
                {
                    // Unlike Lever_Type1, the sector outline lies at y = offset + LeverHeight1,
                    // and the projection runs along -Y by LeverHeight1 + LeverHeight2. It ends at
                    // offset - LeverHeight2, the same bottom as in the cylinder case.
                    startPos.Set(0, parOffsetFrmValCen + parLeverHeight1, 0);
                    endPos.Set(parLeverLength, parOffsetFrmValCen + parLeverHeight1, 0);
                    var dMaintLine1 = Graphics3D.CreateLine(startPos, endPos);

                    var initialPos = new Position(0, parOffsetFrmValCen + parLeverHeight1, 0);
                    var finalPos = new Position(parLeverLength, parOffsetFrmValCen + parLeverHeight1, 0);

                    // The swept point uses the same direction (cos a, 0, -sin a) with length
                    // LeverLength as in Lever_Type1.
                    var RefVector1 = new Vector(Math.Cos(parMaintenanceSweepAngle), 0, -Math.Sin(parMaintenanceSweepAngle));
                    RefVector1.Length = parLeverLength;
                    var Move = new Position(0, parOffsetFrmValCen + parLeverHeight1, 0);
                    var Movf = new Position();
                    Movf = Move.Offset(RefVector1);

                    var dMaintArc = Graphics3D.CreateArc(initialPos, new Vector(0, 1, 0), finalPos, Movf);

                    var dMaintLine2 = Graphics3D.CreateLine(Movf, startPos);

                    Collection<ICurve> colSurfaceCurves = new Collection<ICurve>();
                    colSurfaceCurves.Add(dMaintLine1);
                    colSurfaceCurves.Add(dMaintArc);
                    colSurfaceCurves.Add(dMaintLine2);


                    var dComplexStringBounding = Graphics3D.CreateComplexString(colSurfaceCurves);

                    var projProf = Graphics3D.CreateProjection(dComplexStringBounding, new Vector(0, -1, 0), parLeverHeight1 + parLeverHeight2);

                    m_Maintenance.Outputs["Maintenance"] = projProf;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a lever that rises at an angle from the stem. It consists of a short connection
        /// cylinder, one tapered ruled surface along the inclined lever, and an inclined handle
        /// whose end comes back to the offset height at x = LeverLength. A maintenance volume is
        /// also added.
        /// </summary>
        private void RunPDB_Lever_Inclined_Type1(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                // Only LeverHeight is checked for zero here.
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "LeverHeight" });

                // calculation
                var handleLength = 0.15 * parLeverLength;
                // The same 0.05 to 0.1 clamp on 15% of LeverLength as in Lever_Type1 applies.
                // lengthSplit is fixed at 40% here, with no LeverLength1 override.
                handleLength = Math.Max(handleLength, 0.05);
                handleLength = Math.Min(handleLength, 0.1);
                var lengthSplit = 0.4 * parLeverLength;
                // angle raises the lever so that its tip climbs 0.8 * LeverHeight over
                // LeverLength. leverLength is the matching slope length, so after rotation the tip
                // sits at x = LeverLength. With LeverLength 0.18 and LeverHeight 0.1, angle is
                // atan(0.444), about 0.418 rad, and leverLength is about 0.197.
                var angle = Math.Atan(0.8 * parLeverHeight / parLeverLength);
                var leverLength = parLeverLength / Math.Cos(angle);
                // angleP is the handle's downward slope. It runs from the lever at lengthSplit,
                // which stands 0.2 * LeverHeight + lengthSplit * tan(angle) above the offset, down
                // to the offset at x = LeverLength. In the example this is atan(0.052 / 0.108),
                // about 0.449 rad.
                var angleP = Math.Atan((0.2 * parLeverHeight + lengthSplit * Math.Tan(angle)) / (parLeverLength - lengthSplit));

                var startPos = new Position(0.0, parOffsetFrmValCen, 0.0);
                // The connection is 30% of LeverHeight tall, with handleLength as the cylinder's
                // size argument.
                var endPos = new Position(0.0, parOffsetFrmValCen + 0.3 * parLeverHeight, 0.0);
                var cylinder = Graphics3D.CreateCylinder(startPos, endPos, handleLength);
                // Cylinder along Y from the offset from valve center, inserted as "LeverConnection".
                m_Physical.Outputs["LeverConnection"] = cylinder;

                var output = new Ruled3d[2];

                var proj5 = new LineString3d[2];
                var refPositions = new Collection<Position>();

                // Stem-end profile in the YZ plane, 0.2 * LeverHeight / cos(angle) tall, centred
                // on y = 0, and handleLength across. Dividing by cos(angle) keeps its vertical
                // extent at exactly 0.2 * LeverHeight once it is rotated by angle.
                refPositions.Add(new Position(0.0, -0.1 * parLeverHeight / Math.Cos(angle), -handleLength / 2.0));
                refPositions.Add(new Position(0.0, 0.1 * parLeverHeight / Math.Cos(angle), -handleLength / 2.0));
                refPositions.Add(new Position(0.0, 0.1 * parLeverHeight / Math.Cos(angle), handleLength / 2.0));
                refPositions.Add(new Position(0.0, -0.1 * parLeverHeight / Math.Cos(angle), handleLength / 2.0));
                refPositions.Add(new Position(0.0, -0.1 * parLeverHeight / Math.Cos(angle), -handleLength / 2.0));
                proj5[0] = Graphics3D.CreateLineString(refPositions);

                refPositions.Clear();
                // The tip profile at x = leverLength is half as tall and half as wide, so the
                // ruled surface tapers towards the end.
                refPositions.Add(new Position(leverLength, -0.05 * parLeverHeight / Math.Cos(angle), -0.25 * handleLength));
                refPositions.Add(new Position(leverLength, 0.05 * parLeverHeight / Math.Cos(angle), -0.25 * handleLength));
                refPositions.Add(new Position(leverLength, 0.05 * parLeverHeight / Math.Cos(angle), 0.25 * handleLength));
                refPositions.Add(new Position(leverLength, -0.05 * parLeverHeight / Math.Cos(angle), 0.25 * handleLength));
                refPositions.Add(new Position(leverLength, -0.05 * parLeverHeight / Math.Cos(angle), -0.25 * handleLength));
                proj5[1] = Graphics3D.CreateLineString(refPositions);

                // Rotate both profiles by the lever angle around Z
                var vector3d = new Vector(0, 0, 1);
                // Both profiles are rotated about +Z before the surface is built.
                // Counter-clockwise rotation by angle lifts the tip centre from (leverLength, 0)
                // to (LeverLength, 0.8 * LeverHeight).
                var m = new Matrix4X4();
                m.SetIdentity();
                m.Rotate(angle, vector3d);

                for (var i = 1; i <= 2; i++)
                {
                    proj5[i - 1].Transform(m);
                }

                output[0] = Graphics3D.CreateRuledSurface(proj5[0], proj5[1], true);


                // Lifting by 0.2 * LeverHeight puts the lever root at that height above the offset
                // and the tip centre at offset + LeverHeight.
                vector3d.Set(0, parOffsetFrmValCen + 0.2 * parLeverHeight, 0);
                m.SetIdentity();
                m.Translate(vector3d);

                // Move the surface along Y
                output[0].Transform(m);


                m_Physical.Outputs["Lever_1"] = output[0];


                refPositions.Clear();

                // Handle profile
                var handleHeight = (parLeverLength - lengthSplit) / Math.Cos(angleP);
                refPositions.Add(new Position(0.0, -0.05 * parLeverHeight, -0.2 * handleLength));
                refPositions.Add(new Position(0.0, 0.05 * parLeverHeight, -0.2 * handleLength));
                refPositions.Add(new Position(handleHeight, 0.05 * parLeverHeight, -0.2 * handleLength));
                refPositions.Add(new Position(handleHeight, 0.0, -0.2 * handleLength));
                refPositions.Add(new Position(0.0, -0.05 * parLeverHeight, -0.2 * handleLength));
                var proj = Graphics3D.CreateLineString(refPositions);

                var vector = new Vector(0.0, 0.0, 1.0);
                // Project it along Z and insert it as "Handle".
                var projOut = Graphics3D.CreateProjection(proj, vector, 0.4 * handleLength);

                // Rotating about -Z by angleP tilts the handle's +X end down, and the later
                // translation puts its start on the lever at x = lengthSplit. The drop
                // (LeverLength - lengthSplit) * tan(angleP) equals the start height above the
                // offset, so the handle end meets (LeverLength, offset).
                vector.Set(0.0, 0.0, -1.0);
                m.SetIdentity();
                m.Rotate(angleP, vector);
                projOut.Transform(m);

                vector.Set(lengthSplit, parOffsetFrmValCen + 0.2 * parLeverHeight + lengthSplit * Math.Tan(angle), 0.0);
                m.SetIdentity();
                m.Translate(vector);
                projOut.Transform(m);

                m_Physical.Outputs["Handle"] = projOut;

                // A sweep angle of zero gives a cylinder from the offset up by 1.05 * LeverHeight,
                // with size argument 2 * (LeverLength + 0.05 * LeverHeight * tan(angle)).
                // Otherwise a sector at the offset height is projected up by the same 1.05 *
                // LeverHeight.
                if (parMaintenanceSweepAngle == 0)
                {
                    startPos.Set(0, parOffsetFrmValCen, 0);
                    endPos.Set(0, startPos.Y + parLeverHeight + 0.05 * parLeverHeight, 0);

                    var maintCyl = Graphics3D.CreateCylinder(startPos, endPos, 2 * (parLeverLength + 0.05 * parLeverHeight * Math.Tan(angle)));
                    m_Maintenance.Outputs["Maintenance"] = maintCyl;
                }
                else
                {
                    startPos.Set(0, parOffsetFrmValCen, 0);
                    endPos.Set(parLeverLength, parOffsetFrmValCen, 0);
                    var dMaintLine1 = Graphics3D.CreateLine(startPos, endPos);

                    var initialPos = new Position(0, parOffsetFrmValCen, 0);
                    var finalPos = new Position(parLeverLength, parOffsetFrmValCen, 0);

                    var RefVector1 = new Vector(Math.Cos(parMaintenanceSweepAngle), 0, -Math.Sin(parMaintenanceSweepAngle));
                    RefVector1.Length = parLeverLength;
                    var Move = new Position(0, parOffsetFrmValCen, 0);
                    var Movf = new Position();
                    Movf = Move.Offset(RefVector1);

                    var dMaintArc = Graphics3D.CreateArc(initialPos, new Vector(0, 1, 0), finalPos, Movf);

                    var dMaintLine2 = Graphics3D.CreateLine(Movf, startPos);

                    Collection<ICurve> colSurfaceCurves = new Collection<ICurve>();
                    colSurfaceCurves.Add(dMaintLine1);
                    colSurfaceCurves.Add(dMaintArc);
                    colSurfaceCurves.Add(dMaintLine2);

                    var dComplexStringBounding = Graphics3D.CreateComplexString(colSurfaceCurves);

                    var projProf = Graphics3D.CreateProjection(dComplexStringBounding, new Vector(0, 1, 0), parLeverHeight * 1.05);

                    m_Maintenance.Outputs["Maintenance"] = projProf;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a flat teardrop-shaped lever plate in a plane set back along -Z. A connection
        /// cylinder runs along -Z from -Zoffset. A closed outline of two arcs and four lines wraps
        /// the stem and reaches out to LeverLength, and it is projected a further 0.05 *
        /// LeverLength along -Z.
        /// </summary>
        private void RunPDB81(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "LeverLength" });

                // All profile sizes are fractions of LeverLength; for 0.18, lengtha, lengthc and
                // lengthd are 0.036 and lengthe is 0.009. anglef of PI/4 puts the ends of the stem
                // arc at 45 degrees.
                var lengtha = 0.2 * parLeverLength;
                var lengthc = lengtha;
                var lengthd = 0.2 * parLeverLength;
                var lengthe = 0.05 * parLeverLength;
                var anglef = Math.PI / 4;

                // Stem connection: cylinder based at (0, offset from valve center, -Zoffset) along -Z.
                var startPos = new Position(0, parOffsetFrmValCen, -parZoffset);
                var endPos = new Position();
                // An OperatorWidth above 1e-06 sets the connection length. Otherwise a length of
                // 1e-06 keeps the cylinder's two ends apart.
                if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorWidth, 1e-06))
                {
                    endPos.Set(0, parOffsetFrmValCen, -parZoffset - parOperatorWidth);
                }
                else
                {
                    endPos.Set(0, parOffsetFrmValCen, -parZoffset - 1e-06);
                }

                var output8 = Graphics3D.CreateCylinder(startPos, endPos, lengtha / 2);
                m_Physical.Outputs["LeverConnection"] = output8;

                // jointW is the Z plane of the lever outline. It uses OperatorWidth directly, so
                // when OperatorWidth is zero the outline sits at -Zoffset.
                var jointW = -parZoffset - parOperatorWidth;

                // Stem arc: the start and end lie at radius lengtha / 2 at 45 degrees, lower right
                // and upper left, and the middle point is lower left. The arc therefore wraps the
                // side of the stem facing away from the lever.
                startPos.Set(lengtha * Math.Sin(anglef) / 2, parOffsetFrmValCen - lengtha * Math.Cos(anglef) / 2, jointW);
                endPos.Set(-lengtha * Math.Sin(anglef) / 2, parOffsetFrmValCen + lengtha * Math.Cos(anglef) / 2, jointW);
                var tmpEndPos = new Position(-lengtha * Math.Cos(anglef) / 2, parOffsetFrmValCen - lengtha * Math.Sin(anglef) / 2, jointW);

                var output7 = Graphics3D.CreateArc(
                    new Position(startPos.X, startPos.Y, startPos.Z),
                    new Position(tmpEndPos.X, tmpEndPos.Y, tmpEndPos.Z),
                    new Position(endPos.X, endPos.Y, endPos.Z));

                var proj = new Collection<ICurve>();
                proj.Add(output7);

                startPos.Set(-lengtha * Math.Sin(anglef) / 2, parOffsetFrmValCen + lengtha * Math.Cos(anglef) / 2, jointW);
                // The upper edge runs from the arc to (lengtha, offset + lengthc + lengthd / 2),
                // then narrows to a half-height of 0.35 * lengthd at the lever end.
                endPos.Set(lengtha, parOffsetFrmValCen + lengthc + lengthd / 2, jointW);

                var proj2 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(proj2);

                startPos.Set(lengtha, parOffsetFrmValCen + lengthc + lengthd / 2, jointW);
                endPos.Set(parLeverLength, parOffsetFrmValCen + lengthc + 0.35 * lengthd, jointW);

                var proj3 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(proj3);

                startPos.Set(parLeverLength, parOffsetFrmValCen + lengthc + 0.35 * lengthd, jointW);
                endPos.Set(parLeverLength, parOffsetFrmValCen + lengthc - 0.35 * lengthd, jointW);
                // The nose arc at x = LeverLength passes through a point 0.35 * lengthd further
                // out, rounding the tip about (LeverLength, offset + lengthc).
                tmpEndPos.Set(parLeverLength + 0.35 * lengthd, parOffsetFrmValCen + lengthc, jointW);

                var proj4 = Graphics3D.CreateArc(
                                  new Position(startPos.X, startPos.Y, startPos.Z),
                                  new Position(tmpEndPos.X, tmpEndPos.Y, tmpEndPos.Z),
                                  new Position(endPos.X, endPos.Y, endPos.Z));

                proj.Add(proj4);

                startPos.Set(parLeverLength, parOffsetFrmValCen + lengthc - 0.35 * lengthd, jointW);
                endPos.Set(lengtha, parOffsetFrmValCen + lengthc - 0.5 * lengthd, jointW);

                var proj5 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(proj5);

                startPos.Set(lengtha, parOffsetFrmValCen + lengthc - 0.5 * lengthd, jointW);
                endPos.Set(lengtha * Math.Sin(anglef) / 2, parOffsetFrmValCen - lengtha * Math.Cos(anglef) / 2, jointW);

                var proj6 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(proj6);

                // The start point is reset to the first arc's start so that the complex string
                // begins where the outline starts and closes there.
                startPos.Set(lengtha * Math.Sin(anglef) / 2, parOffsetFrmValCen - lengtha * Math.Cos(anglef) / 2, jointW);
                
                var proces = Graphics3D.CreateComplexString(startPos, proj);

                // Project it backward by 0.05 of the lever length.
                var projections = Graphics3D.CreateProjection(proces, new Vector(0, 0, -1), lengthe);
                m_Physical.Outputs["Lever_1"] = projections;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a straight lever plate with a rounded stem end, standing along +Y in a plane set
        /// back along -Z, plus a square counterweight block at its top.
        /// </summary>
        private void RunPDB82(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "LeverLength" });

                // lengthd and lengthc are both half of LeverLength. For 0.18 the plate is 0.036
                // wide and 0.09 tall above the offset, and the counterweight is a 0.09 square.
                var lengtha = 0.2 * parLeverLength;
                var lengthe = 0.05 * parLeverLength;
                double lengthc;
                var lengthd = lengthc = 0.5 * parLeverLength;

                // Stem connection: cylinder based at (0, offset from valve center, -Zoffset) along -Z.
                var startPos = new Position(0, parOffsetFrmValCen, -parZoffset);
                var endPos = new Position();
                if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorWidth, 1e-06))
                {
                    endPos.Set(0, parOffsetFrmValCen, -parZoffset - parOperatorWidth);
                }
                else
                {
                    endPos.Set(0, parOffsetFrmValCen, -parZoffset - 1e-06);
                }

                var output8 = Graphics3D.CreateCylinder(startPos, endPos, lengtha / 2);
                m_Physical.Outputs["LeverConnection"] = output8;


                var jointW = -parZoffset - parOperatorWidth;

                // A half circle of diameter lengtha sits under the stem, running from -X through
                // the point lengtha / 2 below the offset to +X. Three lines going up, across and
                // down then close the plate.
                startPos.Set(-lengtha / 2, parOffsetFrmValCen, jointW);
                endPos.Set(lengtha / 2, parOffsetFrmValCen, jointW);
                var tmpEndPos = new Position(0, parOffsetFrmValCen - lengtha / 2, jointW);

                var proj3 = Graphics3D.CreateArc(
                                    new Position(startPos.X, startPos.Y, startPos.Z),
                                    new Position(tmpEndPos.X, tmpEndPos.Y, tmpEndPos.Z),
                                    new Position(endPos.X, endPos.Y, endPos.Z));

                var proj = new Collection<ICurve>();
                proj.Add(proj3);

                startPos.Set(lengtha / 2, parOffsetFrmValCen, jointW);
                endPos.Set(lengtha / 2, parOffsetFrmValCen + lengthc, jointW);

                var output5 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(output5);

                startPos.Set(lengtha / 2, parOffsetFrmValCen + lengthc, jointW);
                endPos.Set(-lengtha / 2, parOffsetFrmValCen + lengthc, jointW);

                var output6 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(output6);

                startPos.Set(-lengtha / 2, parOffsetFrmValCen + lengthc, jointW);
                endPos.Set(-lengtha / 2, parOffsetFrmValCen, jointW);

                var output7 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(output7);

                var refString = Graphics3D.CreateComplexString(proj);

                // Project it backward by 0.05 of the lever length.
                var projOutput = Graphics3D.CreateProjection(refString, new Vector(0, 0, -1), lengthe);
                m_Physical.Outputs["Lever_1"] = projOutput;

                // Counter weight behind the lever plane.
                jointW = -parZoffset - parOperatorWidth - lengthe / 2 - lengthd / 2;

                // The collection is cleared and reused for the counterweight outline, a square
                // lengthd wide from offset + lengthc to offset + LeverLength. Moving jointW back
                // by lengthe / 2 + lengthd / 2 and projecting +Z by lengthd centres the block on
                // the plate's mid-plane, lengthe / 2 behind its front face.
                proj.Clear();

                startPos.Set(-lengthd / 2, parOffsetFrmValCen + lengthc, jointW);
                endPos.Set(-lengthd / 2, parOffsetFrmValCen + parLeverLength, jointW);

                var proj5 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(proj5);

                startPos.Set(-lengthd / 2, parOffsetFrmValCen + parLeverLength, jointW);
                endPos.Set(lengthd / 2, parOffsetFrmValCen + parLeverLength, jointW);

                var proj6 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(proj6);

                startPos.Set(lengthd / 2, parOffsetFrmValCen + parLeverLength, jointW);
                endPos.Set(lengthd / 2, parOffsetFrmValCen + lengthc, jointW);

                var proj7 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(proj7);

                startPos.Set(lengthd / 2, parOffsetFrmValCen + lengthc, jointW);
                endPos.Set(-lengthd / 2, parOffsetFrmValCen + lengthc, jointW);

                var proj8 = Graphics3D.CreateLine(startPos, endPos);
                proj.Add(proj8);

                var vv = Graphics3D.CreateComplexString(proj);

                // Project it forward.
                var projOutput2 = Graphics3D.CreateProjection(vv,
                                                              new Vector(0, 0, 1), lengthd);
                m_Physical.Outputs["CounterWeight"] = projOutput2;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a lever stacked along +Z instead of +Y: a connection cylinder from the origin, a
        /// flat lever body above it, and a grip cylinder at 65% of OperatorLength rising to
        /// OperatorHeight.
        /// </summary>
        private void RunPDB112(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "OperatorLength" });

                // calculation
                var lenghtp = 0.1;
                // A fixed 0.1 is taken off the top for the grip, and lenghtr is what remains above
                // the offset. With OperatorHeight 0.5 and offset 0.1, lenghtr is 0.3: the
                // connection reaches 0.34, the body fills 0.34 to 0.4 and the grip 0.4 to 0.5. An
                // OperatorHeight at or below offset + 0.1 makes lenghtr zero or negative.
                var lenghtr = parOperatorHeight - parOffsetFrmValCen - lenghtp;


                // Connection cylinder based at the origin along Z
                var startPos = new Position(0, 0, 0);
                var endPos = new Position(0, 0, parOffsetFrmValCen + 0.8 * lenghtr);
                var output4_1 = Graphics3D.CreateCylinder(startPos, endPos, 0.3 * parOperatorLength, true);
                m_Physical.Outputs["LeverConnection"] = output4_1;


                // The grip cylinder at x = 0.65 * OperatorLength runs from the body top at offset
                // + lenghtr up to OperatorHeight.
                startPos.Set(0.65 * parOperatorLength, 0, parOffsetFrmValCen + lenghtr);
                endPos.Set(0.65 * parOperatorLength, 0, parOperatorHeight);

                var output2 = Graphics3D.CreateCylinder(startPos, endPos, 0.3 * parOperatorLength, true);
                m_Physical.Outputs["Lever_1"] = output2;

                // calculation
                var lenghtW1 = parOffsetFrmValCen + 0.8 * lenghtr;

                // The body outline at z = offset + 0.8 * lenghtr tapers from a half-width of 0.2 *
                // OperatorLength at the stem to 0.15 at the grip. Arcs pass through x = 0.8 and x
                // = -0.2 times OperatorLength at the two ends. Projecting +Z by 0.2 * lenghtr
                // brings its top to offset + lenghtr.
                var bodyCurve = new Collection<ICurve>();

                // Lever body outline: line, end arc, line, back arc
                var item6 = Graphics3D.CreateLine(
                    new Position(0, 0.2 * parOperatorLength, lenghtW1),
                    new Position(0.65 * parOperatorLength, 0.15 * parOperatorLength, lenghtW1)
                    );
                bodyCurve.Add(item6);

                var item7 = Graphics3D.CreateArc(new Position(0.65 * parOperatorLength, 0.15 * parOperatorLength, lenghtW1),
                                                 new Position(0.8 * parOperatorLength, 0, lenghtW1),
                                                 new Position(0.65 * parOperatorLength, -0.15 * parOperatorLength, lenghtW1));
                bodyCurve.Add(item7);

                item6 = Graphics3D.CreateLine(new Position(0.65 * parOperatorLength, -0.15 * parOperatorLength, lenghtW1),
                                              new Position(0, -0.2 * parOperatorLength, lenghtW1));

                bodyCurve.Add(item6);

                var item4 = Graphics3D.CreateArc(new Position(0, -0.2 * parOperatorLength, lenghtW1),
                                                 new Position(-0.2 * parOperatorLength, 0, lenghtW1),
                                                 new Position(0, 0.2 * parOperatorLength, lenghtW1));

                bodyCurve.Add(item4);

                var item22 = Graphics3D.CreateComplexString(bodyCurve);

                // Project the lever body along Z
                var leverBody = Graphics3D.CreateProjection(item22,
                                              new Vector(0, 0, 1),
                                              0.2 * lenghtr);

                // This basis stores the body under Lever, the key with no index.
                m_Physical.Outputs["Lever"] = leverBody;
            }

            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a T-shaped operator. A connection cylinder and a stem run along +Y, with a
        /// trapezoid cross bar of length Length at the top and two grip cylinders at its ends, one
        /// rising and one hanging.
        /// </summary>
        private void RunPDB141(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "Length", "HeighttoTopofHW" });

                //  calculation
                var lenghta = 20 * (parHeighttoTopofHW - parValCenLineToBot - parOffsetFrmValCen) / 100.0;
                // The usable height HeighttoTopofHW - ValCenLineToBot - OffsetFrmValCen is split
                // 20/70/10 between connection, stem and cross bar, so the bar's top lands at
                // HeighttoTopofHW - ValCenLineToBot. For 0.5, 0.1 and 0.1 the parts are 0.06, 0.21
                // and 0.03. lenghtd is the amount by which Height exceeds that top; when it is
                // negative, both grips point the other way.
                var lenghtb = 70 * (parHeighttoTopofHW - parValCenLineToBot - parOffsetFrmValCen) / 100.0;
                var lenghtc = 10 * (parHeighttoTopofHW - parValCenLineToBot - parOffsetFrmValCen) / 100.0;
                var lenghtd = parHeight - (parHeighttoTopofHW - parValCenLineToBot);

                // The sizes are 12%, 8% and 4% of Length for the connection, the stem and the
                // grips; lengthe and lenghtf are also passed to the trapezoid.
                var lengthe = 12 * parLength / 100.0;
                var lenghtf = 8 * parLength / 100.0;
                var lengthg = 4 * parLength / 100.0;

                // Vertical element at the center of valve, inserted as "LeverConnection"
                var startPos = new Position(0, parOffsetFrmValCen, 0);
                var endPos = new Position(0, parOffsetFrmValCen + lenghta, 0);

                var output2 = Graphics3D.CreateCylinder(startPos, endPos, lengthe);
                m_Physical.Outputs["LeverConnection"] = output2;


                // The stem starts where the connection ends, by copying its end point.
                startPos.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0, startPos.Y + lenghtb, 0);

                // Stem
                var output7 = Graphics3D.CreateCylinder(startPos, endPos, lenghtf);
                m_Physical.Outputs["Lever_1"] = output7;

                // Trapezoid across the stem top
                startPos.Set(-parLength / 2, parOffsetFrmValCen + lenghta + lenghtb + lenghtc / 2.0, 0.0);
                var orientation = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref orientation, new Position(0.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0),
                                                   new Vector(0.0, 1.0, 0.0));

                var output14 = Graphics3D.CreateTrapezoid(orientation, lengthe, lenghtc, lenghtf, lenghtc, parLength, true);

                // Three quarter turns orient the trapezoid, the last two about the matrix's own
                // current Y and Z axes. The final translation moves it to x = -Length / 2, at the
                // middle of the bar's band above the stem.
                var trapezoidMatrix = new Matrix4X4();
                trapezoidMatrix.Rotate(Math.PI / 2.0, new Vector(1.0, 0.0, 0.0));
                trapezoidMatrix.Rotate(Math.PI / 2.0, trapezoidMatrix.YAxis);
                trapezoidMatrix.Rotate(Math.PI / 2.0, trapezoidMatrix.ZAxis);
                trapezoidMatrix.Translate(new Vector(-parLength / 2.0, parOffsetFrmValCen + lenghta + lenghtb + lenghtc / 2.0, 0.0));

                output14.Transform(trapezoidMatrix);
                m_Physical.Outputs["LeverPart3"] = output14;

                // The grips sit at x = ±(Length / 2 - lengthg / 2), inset by half a grip width.
                // The +X grip rises from the bar top and the -X grip hangs from the bar bottom,
                // each by lenghtd.
                startPos.Set(parLength / 2.0 - lengthg / 2.0, parOffsetFrmValCen + lenghta + lenghtb + lenghtc, 0.0);
                endPos.Set(startPos.X, startPos.Y + lenghtd, startPos.Z);

                // Grip going up along Y by lenghtd
                var output17 = Graphics3D.CreateCylinder(startPos, endPos, lengthg);
                m_Physical.Outputs["LeverPart4"] = output17;

                startPos.Set(-(parLength / 2.0 - lengthg / 2.0), parOffsetFrmValCen + lenghta + lenghtb, 0.0);
                endPos.Set(startPos.X, startPos.Y - lenghtd, startPos.Z);

                // Grip going down along Y by lenghtd
                var output19 = Graphics3D.CreateCylinder(startPos, endPos, lengthg);
                m_Physical.Outputs["Lever_2"] = output19;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a lever on a round base: a thin connection and a wide base disc on the stem, a
        /// three-part ruled arm along +X patterned on Lever_Type1 but sized by BaseRadius, and a
        /// sloping handle.
        /// </summary>
        private void RunPDB159(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "BaseRadius", "LeverLength", "LeverHeight" });

                // calculation
                var lengtha = parLeverLength;
                // lengtha is the full LeverLength and lengthb the 40% split. lengthc is the arm
                // height LeverHeight, and lengthd, 1.2 times that, is the drop used for the handle
                // slope.
                var lengthb = 0.4 * parLeverLength;
                var lengthc = parLeverHeight;
                var lengthd = 1.2 * lengthc;

                // With LeverLength 0.18 and LeverHeight 0.1, lengthb is 0.072 and lengthd is 0.12,
                // so lenghtangle is atan(0.13 / 0.0864), about 0.98 rad.
                var lenghtangle = Math.Atan((lengthd + 0.1 * lengthc) / (0.8 * (parLeverLength - lengthb)));

                var startPos = new Position(0, parOffsetFrmValCen, 0);
                var endPos = new Position(0, parOffsetFrmValCen + lengthc, 0);

                // Connection along Y, inserted as "LeverConnection".
                var output4_1 = Graphics3D.CreateCylinder(startPos, endPos, 0.5 * parBaseRadius);
                m_Physical.Outputs["LeverConnection"] = output4_1;


                startPos.Set(0, parOffsetFrmValCen, 0);
                endPos.Set(0, parOffsetFrmValCen + 0.1 * lengthc, 0);

                // Lever base cylinder
                var output2 = Graphics3D.CreateCylinder(startPos, endPos, 2 * parBaseRadius);
                m_Physical.Outputs["Lever_1"] = output2;

                var output = new Ruled3d[3];
                var output2_2 = new LineString3d[4];
                var refPositions = new Collection<Position>();

                // First wireframe profile
                refPositions.Add(new Position(-0.25 * parBaseRadius, 0.2 * lengthc, -0.25 * parBaseRadius));
                refPositions.Add(new Position(-0.25 * parBaseRadius, lengthc, -0.25 * parBaseRadius));
                refPositions.Add(new Position(-0.25 * parBaseRadius, lengthc, 0.25 * parBaseRadius));
                refPositions.Add(new Position(-0.25 * parBaseRadius, 0.2 * lengthc, 0.25 * parBaseRadius));
                refPositions.Add(new Position(-0.25 * parBaseRadius, 0.2 * lengthc, -0.25 * parBaseRadius));
                output2_2[0] = Graphics3D.CreateLineString(refPositions);

                // A copy of the first profile is shifted by lengthb + 0.25 * BaseRadius. Because
                // that profile sits at x = -0.25 * BaseRadius, the copy lands at x = lengthb.
                output2_2[1] = Graphics3D.CreateLineString(refPositions);

                var vector3d = new Vector(lengthb + 0.25 * parBaseRadius, 0.0, 0.0);

                var matrix = new Matrix4X4();
                matrix.Translate(vector3d);
                output2_2[1].Transform(matrix);


                refPositions.Clear();

                // Second wireframe profile
                refPositions.Add(new Position(lengthb + 0.5 * (lengtha - lengthb), 0.5 * lengthc, -0.1 * parBaseRadius));
                refPositions.Add(new Position(lengthb + 0.5 * (lengtha - lengthb), lengthc, -0.1 * parBaseRadius));
                refPositions.Add(new Position(lengthb + 0.5 * (lengtha - lengthb), lengthc, 0.1 * parBaseRadius));
                refPositions.Add(new Position(lengthb + 0.5 * (lengtha - lengthb), 0.5 * lengthc, 0.1 * parBaseRadius));
                refPositions.Add(new Position(lengthb + 0.5 * (lengtha - lengthb), 0.5 * lengthc, -0.1 * parBaseRadius));
                output2_2[2] = Graphics3D.CreateLineString(refPositions);

                // A copy of the narrow profile moves by 0.5 * (lengtha - lengthb) to x = lengtha.
                // With LeverLength 0.18 the four profiles stand at -0.25 * BaseRadius, 0.072,
                // 0.126 and 0.18.
                output2_2[3] = Graphics3D.CreateLineString(refPositions);


                vector3d.Set(0.5 * (lengtha - lengthb), 0.0, 0.0);
                matrix.SetIdentity();
                matrix.Translate(vector3d);
                output2_2[3].Transform(matrix);


                for (var i = 0; i < 3; i++)
                {
                    // Ruled surface between each wireframe elements
                    output[i] = Graphics3D.CreateRuledSurface(output2_2[i], output2_2[i + 1], true);
                }

                // Position the surfaces at the offset from valve center
                vector3d.Set(0.0, parOffsetFrmValCen, 0.0);
                matrix.SetIdentity();
                matrix.Translate(vector3d);
                
                // The arm surfaces are stored as Lever_2 to Lever_4 because Lever_1 already holds
                // the base disc.
                for (var i = 0; i < 3; i++)
                {
                    output[i].Transform(matrix);

                    // Set output for arms
                    m_Physical.Outputs["Lever_" + (i + 2)] = output[i];
                }

                refPositions.Clear();

                // Handle profile
                var lengthhc = (parBaseRadius / 2.0 + 0.1 * lengtha) / Math.Sin(lenghtangle);

                // lengthhc, the handle's slope length, is BaseRadius / 2 + 0.1 * lengtha divided
                // by sin(lenghtangle), so its drop along the slope equals that sum. The bar is 0.1
                // * LeverHeight tall at z = -0.25 * BaseRadius, and the 0.5 * BaseRadius
                // projection centres it on z = 0.
                refPositions.Add(new Position(0, 0, -0.25 * parBaseRadius));
                refPositions.Add(new Position(0, 0.1 * lengthc, -0.25 * parBaseRadius));
                refPositions.Add(new Position(lengthhc, 0.1 * lengthc, -0.25 * parBaseRadius));
                refPositions.Add(new Position(lengthhc, 0, -0.25 * parBaseRadius));
                refPositions.Add(new Position(0, 0, -0.25 * parBaseRadius));

                var proj = Graphics3D.CreateLineString(refPositions);

                // Normal (0,0,1)
                var vector = new Vector(0.0, 0.0, 1.0);

                // Project this wireframe by r / 2
                var projOutput = Graphics3D.CreateProjection(proj, vector, 0.5 * parBaseRadius);

                vector.Set(0, 0, -1);
                matrix.SetIdentity();
                matrix.Rotate(lenghtangle, vector);
                projOutput.Transform(matrix);

                // The vertical placement term uses Adeg = atan(0.8 * LeverHeight / LeverLength),
                // an angle separate from lenghtangle. The handle start sits at x = BaseRadius / 2
                // + 0.1 * lengtha.
                var Adeg = Math.Atan(0.8 * parLeverHeight / parLeverLength);

                vector.Set(parBaseRadius / 2 + 0.1 * lengtha, parOffsetFrmValCen + 0.1 * lengthc + (parBaseRadius / 2 + 0.1 * lengtha) * Math.Sin(Adeg), 0);
                matrix.SetIdentity();
                matrix.Translate(vector);
                projOutput.Transform(matrix);

                // Set output for handle
                m_Physical.Outputs["Handle"] = projOutput;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Builds a stepped lever: a connection disc, a box across the stem, a small post, a ruled
        /// ramp rising from the box to 90% of LeverHeight, and a top box out to LeverLength.
        /// </summary>
        private void RunPDB160(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "BaseRadius" });

                // calculation
                var lengthb = 0.25 * (parLeverLength - parBaseRadius);

                // lengthb, a quarter of LeverLength - BaseRadius, is the ramp's horizontal run.
                // With LeverLength 0.2 and BaseRadius 0.02 it is 0.045, so the ramp spans x = 0.02
                // to 0.065. The connection, box and post stack at 0 to 0.15, 0.15 to 0.25 and 0.25
                // to 0.5 of LeverHeight above the offset.
                var startPos = new Position(0, parOffsetFrmValCen, 0);
                var endPos = new Position(0, parOffsetFrmValCen + 0.15 * parLeverHeight, 0);

                var output4_1 = Graphics3D.CreateCylinder(startPos, endPos, 2 * parBaseRadius);

                // Connection of 2 * r diameter along Y, output as "LeverConnection"
                m_Physical.Outputs["LeverConnection"] = output4_1;

                startPos.Set(-parBaseRadius * .9, parOffsetFrmValCen + 0.15 * parLeverHeight, 0.3 * parBaseRadius);
                endPos.Set(parBaseRadius, parOffsetFrmValCen + 0.25 * parLeverHeight, -0.3 * parBaseRadius);

                var output27 = Graphics3D.CreateBox(startPos, endPos);

                // Box lever, output "Lever_1"
                m_Physical.Outputs["Lever_1"] = output27;

                startPos.Set(0.0, parOffsetFrmValCen + 0.25 * parLeverHeight, 0.0);
                endPos.Set(0.0, parOffsetFrmValCen + 0.5 * parLeverHeight, 0.0);

                var output17 = Graphics3D.CreateCylinder(startPos, endPos, 0.25 * parBaseRadius);
                m_Physical.Outputs["LeverPart3"] = output17;

                var refPositions = new Collection<Position>();

                // The ramp's two end faces are rectangles 0.6 * BaseRadius wide in Z. One is at
                // the box's +X face, from 0.15 to 0.25 of LeverHeight; the other is at x =
                // BaseRadius + lengthb, from 0.9 to 1.0 of LeverHeight. The ruled surface between
                // them climbs to the top box's height.
                refPositions.Add(new Position(parBaseRadius, parOffsetFrmValCen + 0.15 * parLeverHeight, 0.3 * parBaseRadius));
                refPositions.Add(new Position(parBaseRadius, parOffsetFrmValCen + 0.15 * parLeverHeight + 0.1 * parLeverHeight, 0.3 * parBaseRadius));
                refPositions.Add(new Position(parBaseRadius, parOffsetFrmValCen + 0.15 * parLeverHeight + 0.1 * parLeverHeight, -0.3 * parBaseRadius));
                refPositions.Add(new Position(parBaseRadius, parOffsetFrmValCen + 0.15 * parLeverHeight, -0.3 * parBaseRadius));
                refPositions.Add(new Position(parBaseRadius, parOffsetFrmValCen + 0.15 * parLeverHeight, 0.3 * parBaseRadius));

                var refObj1 = Graphics3D.CreateLineString(refPositions);

                refPositions.Clear();

                refPositions.Add(new Position(parBaseRadius + lengthb, parOffsetFrmValCen + 0.9 * parLeverHeight, 0.3 * parBaseRadius));
                refPositions.Add(new Position(parBaseRadius + lengthb, parOffsetFrmValCen + parLeverHeight, 0.3 * parBaseRadius));
                refPositions.Add(new Position(parBaseRadius + lengthb, parOffsetFrmValCen + parLeverHeight, -0.3 * parBaseRadius));
                refPositions.Add(new Position(parBaseRadius + lengthb, parOffsetFrmValCen + 0.9 * parLeverHeight, -0.3 * parBaseRadius));
                refPositions.Add(new Position(parBaseRadius + lengthb, parOffsetFrmValCen + 0.9 * parLeverHeight, 0.3 * parBaseRadius));

                var refObj2 = Graphics3D.CreateLineString(refPositions);

                var output40 = Graphics3D.CreateRuledSurface(refObj1, refObj2, true);
                m_Physical.Outputs["LeverPart4"] = output40;

                startPos.Set(parBaseRadius + lengthb, parOffsetFrmValCen + 0.9 * parLeverHeight, 0.3 * parBaseRadius);
                endPos.Set(parLeverLength, parOffsetFrmValCen + parLeverHeight, -0.3 * parBaseRadius);

                // Box up to the lever end
                var output51 = Graphics3D.CreateBox(startPos, endPos);
                m_Physical.Outputs["LeverPart5"] = output51;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a small lever: a connection cylinder, a thin neck, a flat top plate over the
        /// outer 60% of HandleLength at height Height, and a ruled web sloping from the stem up to
        /// the plate.
        /// </summary>
        private void RunPDB188(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "HandleLength" });

                // calculation
                var lengtha = parHeight - parOffsetFrmValCen;
                // lengtha is the total height above the offset. lengthb is 40% of it capped at
                // 0.04, lengthc is twice lengthb capped at 0.04, and lengthd is a fifth of
                // lengthb. Height 0.15 with offset 0.05 gives 0.1, 0.04, 0.04 and 0.008; with
                // offset 0.1 it gives 0.05, 0.02, 0.04 and 0.004.
                var lengthb = 0.4 * lengtha;

                lengthb = Math.Min(lengthb, 0.04);
                var lengthc = 2.0 * lengthb;
                lengthc = Math.Min(lengthc, 0.04);
                var lengthd = 0.2 * lengthb;

                // Connection along Y
                var startPos = new Position(0, parOffsetFrmValCen, 0);
                var endPos = new Position(0, parOffsetFrmValCen + lengthb, 0);

                var output4_1 = Graphics3D.CreateCylinder(startPos, endPos, lengthc);
                m_Physical.Outputs["LeverConnection"] = output4_1;

                startPos.Set(0, parOffsetFrmValCen + lengthb, 0);
                endPos.Set(0, parOffsetFrmValCen + 1.2 * lengthb, 0);

                var output4_2 = Graphics3D.CreateCylinder(startPos, endPos, 0.4 * lengthc);
                m_Physical.Outputs["Lever_1"] = output4_2;

                // The plate spans x = 0.4 to 1.0 of HandleLength, is lengthd thick just under the
                // top, and is half of lengthc wide in Z.
                startPos.Set(0.4 * parHandleLength, parOffsetFrmValCen + lengtha - lengthd, -0.25 * lengthc);
                endPos.Set(parHandleLength, parOffsetFrmValCen + lengtha, 0.25 * lengthc);

                // Handle top plate
                var output54 = Graphics3D.CreateBox(startPos, endPos);
                m_Physical.Outputs["Handle Part1"] = output54;

                // Wire frame definition of handle

                var refPositions = new Collection<Position>();

                // The web runs between two profiles: the plate's inner end face at x = 0.4 *
                // HandleLength, and a face of the same size on the axis at half the connection
                // height, inside the connection cylinder.
                refPositions.Add(new Position(0.4 * parHandleLength, parOffsetFrmValCen + lengtha, -0.25 * lengthc));
                refPositions.Add(new Position(0.4 * parHandleLength, parOffsetFrmValCen + lengtha - lengthd, -0.25 * lengthc));
                refPositions.Add(new Position(0.4 * parHandleLength, parOffsetFrmValCen + lengtha - lengthd, 0.25 * lengthc));
                refPositions.Add(new Position(0.4 * parHandleLength, parOffsetFrmValCen + lengtha, 0.25 * lengthc));
                refPositions.Add(new Position(0.4 * parHandleLength, parOffsetFrmValCen + lengtha, -0.25 * lengthc));

                var proj2 = Graphics3D.CreateLineString(refPositions);

                refPositions.Clear();

                refPositions.Add(new Position(0, parOffsetFrmValCen + 0.5 * lengthb, -0.25 * lengthc));
                refPositions.Add(new Position(0, parOffsetFrmValCen + 0.5 * lengthb - lengthd, -0.25 * lengthc));
                refPositions.Add(new Position(0, parOffsetFrmValCen + 0.5 * lengthb - lengthd, 0.25 * lengthc));
                refPositions.Add(new Position(0, parOffsetFrmValCen + 0.5 * lengthb, 0.25 * lengthc));
                refPositions.Add(new Position(0, parOffsetFrmValCen + 0.5 * lengthb, -0.25 * lengthc));

                var proj1 = Graphics3D.CreateLineString(refPositions);

                // Surface between the top plate profile and the stem profile
                var refObj = Graphics3D.CreateRuledSurface(proj2, proj1, true);

                m_Physical.Outputs["Handle Part2"] = refObj;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a cranked handle by sweeping a round bar along a three-segment path: out from the
        /// axis, up near the axis, then out to HandleLength at the top. It sits on a connection
        /// cylinder half of Height tall.
        /// </summary>
        private void RunPDB305(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "HandleLength" });

                // calculation
                var lengtha = 0.05 * parHandleLength;
                // The bar diameter lengtha is 5% of HandleLength, and lengthc is a ninth of it.
                // The number 0.108 from the HandleLength attribute gives 0.0054 and 0.012, so the
                // vertical segment stands at x = 0.024.
                var lengthc = parHandleLength / 9.0;

                var startPos = new Position(0, parOffsetFrmValCen, 0);
                var endPos = new Position(0, parOffsetFrmValCen + 0.5 * parHeight, 0);

                var output4_1 = Graphics3D.CreateCylinder(startPos, endPos, 2 * lengthc);

                // Connection in the center, along Y. Output as "LeverConnection"
                m_Physical.Outputs["LeverConnection"] = output4_1;

                // Sweep path of the handle
                var refPositions = new Collection<Position>();
                // The path starts at 0.2 * Height inside the connection and tops out half a bar
                // diameter under Height, so the bar's upper surface meets offset + Height.
                refPositions.Add(new Position(0, parOffsetFrmValCen + 0.2 * parHeight, 0));
                refPositions.Add(new Position(2 * lengthc, parOffsetFrmValCen + 0.2 * parHeight, 0));
                refPositions.Add(new Position(2 * lengthc, parOffsetFrmValCen + parHeight - lengtha / 2, 0));
                refPositions.Add(new Position(parHandleLength, parOffsetFrmValCen + parHeight - lengtha / 2, 0));
                // The cross-section circle sits on the first path point with its normal along the
                // X axis, the line of the first segment, because the sweep starts from that point.
                var proj3 = Graphics3D.CreateLineString(refPositions);

                // Cross section of the handle
                var incomp1 = Graphics3D.CreateCircle(refPositions[0], new Vector(-1, 0, 0), lengtha / 2);

                // Sweep the circle along the path with caps and output the pieces as Lever_n
                var leverIndex = 1;
                // Each object returned by the capped sweep is stored as Lever_1, Lever_2 and so
                // on, in return order. The number of keys depends on how many objects the sweep
                // returns.
                foreach (BusinessObject busObj in Graphics3D.CreateBySingleSweepWCaps(proj3, incomp1,
                                                                                      SkinningCornerOptions.ExactTransitions,
                                                                                      SkinningBreakOptions.Miter,
                                                                                      SkinningCrossSectionStart.FirstPoint))
                {
                    m_Physical.Outputs["Lever_" + leverIndex] = busObj;
                    leverIndex++;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds the same cranked bar as RunPDB305. Here the connection reaches 0.4 * Height, and
        /// the path's first segment runs half a bar diameter above it, so the bar rests on top of
        /// the connection instead of starting inside it.
        /// </summary>
        private void RunPDB306(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "HandleLength" });

                // calculation
                var lengtha = 0.05 * parHandleLength;
                var lengthc = parHandleLength / 9.0;

                var startPos = new Position(0, parOffsetFrmValCen, 0);
                var endPos = new Position(0, parOffsetFrmValCen + 0.4 * parHeight, 0);

                var output4_1 = Graphics3D.CreateCylinder(startPos, endPos, 2 * lengthc);
                // Connection in the center, along Y. Output as "LeverConnection"
                m_Physical.Outputs["LeverConnection"] = output4_1;

                // Sweep path of the handle
                var refPositions = new Collection<Position>();
                refPositions.Add(new Position(0, parOffsetFrmValCen + 0.4 * parHeight + lengtha / 2, 0));
                refPositions.Add(new Position(2 * lengthc, parOffsetFrmValCen + 0.4 * parHeight + lengtha / 2, 0));
                refPositions.Add(new Position(2 * lengthc, parOffsetFrmValCen + parHeight - lengtha / 2, 0));
                refPositions.Add(new Position(parHandleLength, parOffsetFrmValCen + parHeight - lengtha / 2, 0));
                var proj3 = Graphics3D.CreateLineString(refPositions);

                // Cross section of the handle
                var incomp1 = Graphics3D.CreateCircle(refPositions[0], new Vector(-1, 0, 0), lengtha / 2);

                // Sweep the circle along the path with caps and output the pieces as Lever_n
                var leverIndex = 1;
                foreach (BusinessObject busObj in Graphics3D.CreateBySingleSweepWCaps(proj3, incomp1, 
                                                                                      SkinningCornerOptions.ExactTransitions,
                                                                                      SkinningBreakOptions.Miter, 
                                                                                      SkinningCrossSectionStart.FirstPoint))
                {
                    m_Physical.Outputs["Lever_" + leverIndex] = busObj;
                    leverIndex++;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a cranked bar from the handle end inward. The path runs from HandleLength at the
        /// top back to 3 * lengthc, slopes down to (lengthc, 0.3 * Height), then ends on the axis.
        /// It sits on a connection half of Height tall topped by a narrow collar.
        /// </summary>
        private void RunPDB307(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "HandleLength" });

                // Parameters
                var lengtha = 0.05 * parHandleLength;
                // lengthc is an eighth of HandleLength here, not a ninth; 0.108 gives 0.0135, so
                // the slope runs from x = 0.0405 down to 0.0135.
                var lengthc = parHandleLength / 8.0;

                var startPos = new Position(0, parOffsetFrmValCen, 0);
                var endPos = new Position(0, parOffsetFrmValCen + 0.5 * parHeight, 0);

                // Connector along Y
                var output = Graphics3D.CreateCylinder(startPos, endPos, 2 * lengthc);     
                m_Physical.Outputs["LeverConnection"] = output;

                // The collar spans 0.5 to 0.55 of Height, has a third of lengthc as its size
                // argument, sits on the connection and is stored as LeverConnection2.
                startPos.Set(0, parOffsetFrmValCen + 0.5 * parHeight, 0);
                endPos.Set(0, parOffsetFrmValCen + 0.55 * parHeight, 0);

                output = Graphics3D.CreateCylinder(startPos, endPos, lengthc / 3);
                m_Physical.Outputs["LeverConnection2"] = output;

                var refPositions = new Collection<Position>();

                // Sweep path of the handle
                refPositions.Add(new Position(parHandleLength, parOffsetFrmValCen + parHeight - lengtha / 2, 0));
                refPositions.Add(new Position(3 * lengthc, parOffsetFrmValCen + parHeight - lengtha / 2, 0));
                refPositions.Add(new Position(lengthc, parOffsetFrmValCen + 0.3 * parHeight, 0));
                refPositions.Add(new Position(0, parOffsetFrmValCen + 0.3 * parHeight, 0));
                var projProfile = Graphics3D.CreateLineString(refPositions);

                // Cross section of the handle
                var opProfile = Graphics3D.CreateCircle(refPositions[0], new Vector(-1, 0, 0), lengtha / 2);

                // Sweep with caps and output the pieces as Lever_n
                var leverIndex = 1;
                // Because the path starts at the handle end, the circle is placed there, with its
                // normal along -X, the direction of the first segment.
                foreach (BusinessObject busObj in Graphics3D.CreateBySingleSweepWCaps(projProfile, opProfile, 
                                                                                      SkinningCornerOptions.ExactTransitions, 
                                                                                      SkinningBreakOptions.Miter, 
                                                                                      SkinningCrossSectionStart.FirstPoint))
                {
                    m_Physical.Outputs["Lever_" + leverIndex] = busObj;
                    leverIndex++;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a lever from two vertical discs joined by a flat arm, plus a hexagonal piece,
        /// sized from A across and B up; no parameters are checked for zero. The span B -
        /// OffsetFrmValCen drives every height, so a B at or below the offset gives zero or
        /// reversed heights.
        /// </summary>
        private void RunPDB308(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                // Round disc 0.15 * A at the offset from valve center
                var IdentCircle = Graphics3D.CreateCircle(new Position(0, parOffsetFrmValCen, 0.0), new Vector(0, 1, 0),
                                                          0.15 * parA);
                var normal = new Vector(0.0, 1.0, 0.0);

                // The stem disc, with 0.15 * A as its size argument, rises from the offset by half
                // the span.
                var output1 = Graphics3D.CreateProjection(IdentCircle, normal, 0.5 * (parB - parOffsetFrmValCen));

                m_Physical.Outputs["Output1"] = output1;

                // Round disc 0.2 * A at (0.8 * A, valve center - 0.5 * (B - valve center))
                IdentCircle = Graphics3D.CreateCircle(new Position(0.8 * parA, parOffsetFrmValCen - 0.5 * (parB - parOffsetFrmValCen), 0), new Vector(0, 1, 0), 0.2 * parA);
                normal.Set(0.0, 1.0, 0.0);
                // The outer disc at x = 0.8 * A starts half a span below the offset and rises 1.5
                // spans, so its top is at B. With offset 0.1 and B 0.3 it covers 0.0 to 0.3.
                output1 = Graphics3D.CreateProjection(IdentCircle, normal, 1.5 * (parB - parOffsetFrmValCen));
                m_Physical.Outputs["Output2"] = output1;

                // Boundary of the lever arm at the stem
                var Start = new Position(0, parOffsetFrmValCen, -0.1 * parA);
                // The arm's end rectangle lies in the plane x = 0. It is 0.2 * A wide in Z and
                // runs from the offset up by half the span, traced as four chained lines, each
                // starting where the previous one ended.
                var endPos = new Position(0, parOffsetFrmValCen, 0.1 * parA);

                var line = Graphics3D.CreateLine(Start, endPos);

                var arrayBoundingLines = new Collection<ICurve>();
                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), 0.1 * parA);

                line = Graphics3D.CreateLine(Start, endPos);

                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);

                line = Graphics3D.CreateLine(Start, endPos);

                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0, parOffsetFrmValCen, -0.1 * parA);

                line = Graphics3D.CreateLine(Start, endPos);

                arrayBoundingLines.Add(line);

                // Start is reset to the first corner because the chaining left it at the last
                // line's start; the complex string begins at that corner.
                Start.Set(0, parOffsetFrmValCen, -0.1 * parA);

                var boundingComplexString = Graphics3D.CreateComplexString(Start, arrayBoundingLines);

                // Boundary of the lever arm at the outer disc
                arrayBoundingLines.Clear();

                // A matching rectangle at x = 0.8 * A, with the same heights and width, makes the
                // ruled surface a straight slab from the stem to the outer disc.
                Start.Set(0.8 * parA, parOffsetFrmValCen, -0.1 * parA);
                endPos.Set(0.8 * parA, parOffsetFrmValCen, 0.1 * parA);

                line = Graphics3D.CreateLine(Start, endPos);

                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0.8 * parA, Start.Y + 0.5 * (parB - parOffsetFrmValCen), 0.1 * parA);

                line = Graphics3D.CreateLine(Start, endPos);

                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0.8 * parA, Start.Y, -0.1 * parA);

                line = Graphics3D.CreateLine(Start, endPos);

                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0.8 * parA, parOffsetFrmValCen, -0.1 * parA);

                line = Graphics3D.CreateLine(Start, endPos);

                arrayBoundingLines.Add(line);

                Start.Set(0.8 * parA, parOffsetFrmValCen, -0.1 * parA);

                var surfaceComplexString = Graphics3D.CreateComplexString(Start, arrayBoundingLines);

                var surface = Graphics3D.CreateRuledSurface(boundingComplexString, surfaceComplexString, true);
                m_Physical.Outputs["Lever Arm"] = surface;

                // Hexagonal stem on top
                var geomHelper = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0),
                                                   new Vector(0.0, 1.0, 0.0));

                // A six-sided prism with size argument 0.1 * A * tan(30 degrees) and a height of
                // half the span. It is moved along X to offset + 0.5 * span, then turned 90
                // degrees about Z, which carries that X offset onto +Y at the stem disc's top.
                // Applying the two transforms in the opposite order would turn it about the origin
                // first and leave it on the X axis.
                var polygon = Graphics3D.CreatePolygon(ref geomHelper, 6, 0.1 * parA * Math.Tan(Math.PI / 6), 0.5 * (parB -
                                                                                                          parOffsetFrmValCen), true);

                var matrix = new Matrix4X4();
                normal.Set(parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), 0.0, 0.0);
                matrix.Translate(normal);
                polygon.Transform(matrix);

                matrix.SetIdentity();
                normal.Set(0.0, 0.0, 1.0);
                matrix.Rotate(Math.PI / 2.0, normal);
                polygon.Transform(matrix);

                m_Physical.Outputs["Output8"] = polygon;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds the disc, arm and hexagon lever of RunPDB308 with a different stack: a stem
        /// cylinder up to mid-span, a disc and the arm just above it, the outer disc rising from
        /// the offset, and the hexagon on top, its top at B.
        /// </summary>
        private void RunPDB309(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                // Stem cylinder from the offset from valve center
                var Start = new Position(0, parOffsetFrmValCen, 0);
                // With offset 0.1 and B 0.3 the span is 0.2. The stem covers 0.1 to 0.2, the disc
                // and the arm 0.2 to 0.25, and the hexagon 0.25 to 0.3. The outer disc covers 0.1
                // to 0.35.
                var endPos = new Position(0, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), 0);

                var projection = Graphics3D.CreateCylinder(Start, endPos, 0.1 * parA);
                m_Physical.Outputs["Output1"] = projection;

                var IdentCircle = Graphics3D.CreateCircle(new Position(0, parOffsetFrmValCen + 0.5 * (parB -
                                                                                                parOffsetFrmValCen), 0), new Vector(0, 1, 0), 0.15 * parA);

                // Projection of the center disc
                var normal = new Vector(0.0, 1.0, 0.0);

                var output1 = Graphics3D.CreateProjection(IdentCircle, normal, 0.25 * (parB - parOffsetFrmValCen));

                m_Physical.Outputs["Output2"] = output1;

                IdentCircle = Graphics3D.CreateCircle(new Position(0.8 * parA, parOffsetFrmValCen, 0), new Vector(0, 1, 0), 0.2 * parA);

                // Projection of the outer disc at (0.8 * A, valve center, 0)
                normal.Set(0.0, 1.0, 0.0);
                output1 = Graphics3D.CreateProjection(IdentCircle, normal, 1.25 * (parB - parOffsetFrmValCen));
                m_Physical.Outputs["Output3"] = output1;

                // Boundary of the lever arm at the stem
                Start.Set(0, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                endPos.Set(0, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), 0.1 * parA);
                var line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));

                var arrayBoundingLines = new Collection<ICurve>();
                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0, Start.Y + 0.25 * (parB - parOffsetFrmValCen), 0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));
                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0, Start.Y, -0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));
                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));
                arrayBoundingLines.Add(line);

                Start.Set(0, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                var boundingComplexString = Graphics3D.CreateComplexString(Start, arrayBoundingLines);
                arrayBoundingLines.Clear();

                // Boundary of the lever arm at the outer disc
                Start.Set(0.8 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                endPos.Set(0.8 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), 0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));
                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0.8 * parA, Start.Y + 0.25 * (parB - parOffsetFrmValCen), 0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));
                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0.8 * parA, Start.Y, -0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));
                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0.8 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));
                arrayBoundingLines.Add(line);

                Start.Set(0.8 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                var surfaceComplexString = Graphics3D.CreateComplexString(Start, arrayBoundingLines);

                var surface = Graphics3D.CreateRuledSurface(boundingComplexString, surfaceComplexString, true);
                m_Physical.Outputs["Lever Arm"] = surface;

                var geomHelper = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0),
                                                   new Vector(0.0, 1.0, 0.0));

                var polygon = Graphics3D.CreatePolygon(ref geomHelper, 6, 0.1 * parA * Math.Tan(Math.PI / 6), 0.25 * (parB -
                                                                                                          parOffsetFrmValCen), true);

                var matrix = new Matrix4X4();
                // Place at (parOffsetFrmValCen + 0.75 * (parB - parOffsetFrmValCen),0,0)
                normal.Set(parOffsetFrmValCen + 0.75 * (parB - parOffsetFrmValCen), 0.0, 0.0);
                matrix.Translate(normal);
                polygon.Transform(matrix);

                // Rotate 90 around Z
                matrix.SetIdentity();
                normal.Set(0.0, 0.0, 1.0);
                matrix.Rotate(Math.PI / 2.0, normal);
                polygon.Transform(matrix);

                m_Physical.Outputs["Output4"] = polygon;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// A variant of RunPDB309. The arm starts 0.2 * A behind the stem axis, at x = -0.2 * A.
        /// The outer disc starts a quarter span below the offset and rises 1.75 spans, ending half
        /// a span above B.
        /// </summary>
        private void RunPDB310(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                // Stem cylinder from the offset from valve center
                var Start = new Position(0, parOffsetFrmValCen, 0);
                var endPos = new Position(0, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), 0);

                var projection = Graphics3D.CreateCylinder(Start, endPos, 0.1 * parA);
                m_Physical.Outputs["Output1"] = projection;

                // Center disc at (0, valve center + 0.5 * (B - valve center), 0)
                var IdentCircle = Graphics3D.CreateCircle(new Position(0, parOffsetFrmValCen + 0.5 * (parB -
                                                                                                parOffsetFrmValCen), 0), new Vector(0, 1, 0), 0.15 * parA);

                var normal = new Vector(0.0, 1.0, 0.0);
                var output1 = Graphics3D.CreateProjection(IdentCircle, normal, 0.25 * (parB - parOffsetFrmValCen));

                m_Physical.Outputs["Output2"] = output1;

                IdentCircle = Graphics3D.CreateCircle(new Position(0.8 * parA, parOffsetFrmValCen - 0.25 * (parB -
                                                                                                       parOffsetFrmValCen), 0), new Vector(0, 1, 0), 0.2 * parA);

                // Projection of the outer disc at (0.8 * A, parOffsetFrmValCen - 0.25 * (B - parOffsetFrmValCen),0)
                normal.Set(0.0, 1.0, 0.0);
                output1 = Graphics3D.CreateProjection(IdentCircle, normal, 1.75 * (parB - parOffsetFrmValCen));
                m_Physical.Outputs["Output3"] = output1;

                // Boundary of the lever arm behind the stem
                Start.Set(-0.2 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                endPos.Set(-0.2 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), 0.1 * parA);
                var line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));

                var arrayBoundingLines = new Collection<ICurve>();
                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(-0.2 * parA, Start.Y + 0.25 * (parB - parOffsetFrmValCen), 0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));

                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(-0.2 * parA, Start.Y, -0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));

                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(-0.2 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));

                arrayBoundingLines.Add(line);

                Start.Set(-0.2 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                var boundingComplexString = Graphics3D.CreateComplexString(Start, arrayBoundingLines);
                arrayBoundingLines.Clear();

                // Boundary of the lever arm at the outer disc
                Start.Set(0.8 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                endPos.Set(0.8 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), 0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));

                arrayBoundingLines.Add(line);


                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0.8 * parA, Start.Y + 0.25 * (parB - parOffsetFrmValCen), 0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));
                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0.8 * parA, Start.Y, -0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));

                arrayBoundingLines.Add(line);

                Start.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(0.8 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                line = Graphics3D.CreateLine(new Position(Start.X, Start.Y, Start.Z), new Position(endPos.X, endPos.Y, endPos.Z));

                arrayBoundingLines.Add(line);

                Start.Set(0.8 * parA, parOffsetFrmValCen + 0.5 * (parB - parOffsetFrmValCen), -0.1 * parA);
                var surfaceComplexString = Graphics3D.CreateComplexString(Start, arrayBoundingLines);

                var surface = Graphics3D.CreateRuledSurface(boundingComplexString, surfaceComplexString, true);
                m_Physical.Outputs["Lever Arm"] = surface;

                var geomHelper = new SymbolGeometryHelper();
                UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0),
                                                   new Vector(0.0, 1.0, 0.0));

                var polygon = Graphics3D.CreatePolygon(ref geomHelper, 6, 0.1 * parA * Math.Tan(Math.PI / 6), 0.25 * (parB -
                                                                                                          parOffsetFrmValCen), true);

                var matrix = new Matrix4X4();
                // Place at (parOffsetFrmValCen + 0.75 * (parB - parOffsetFrmValCen),0,0)
                normal.Set(parOffsetFrmValCen + 0.75 * (parB - parOffsetFrmValCen), 0.0, 0.0);
                matrix.Translate(normal);
                polygon.Transform(matrix);

                // Rotate 90 around Z
                matrix.SetIdentity();
                normal.Set(0.0, 0.0, 1.0);
                matrix.Rotate(Math.PI / 2.0, normal);
                polygon.Transform(matrix);

                m_Physical.Outputs["Output4"] = polygon;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a cranked bar like RunPDB305 whose top segment slopes down by 15 degrees towards
        /// the axis. Its connection is sized from Height rather than HandleLength.
        /// </summary>
        private void RunPDB311(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new[] { "HandleLength" });

                // calculation
                var lengtha = 0.05 * parHandleLength;
                // angle is 15 degrees in radians, and lengthc is Height / 7. lengthd sets how far
                // below Height the bar's upper bend sits: 5 * lengthc * tan(angle) plus lengtha /
                // 2 * cos(angle). With Height 0.05 and HandleLength 0.108, lengthc is about
                // 0.00714, lengtha is 0.0054, and lengthd is 0.00957 + 0.00261, about 0.0122.
                var angle = 15.0 * Math.PI / 180.0;
                var lengthc = parHeight / 7.0;
                var lengthd = 5.0 * lengthc * Math.Tan(angle) + lengtha / 2.0 * Math.Cos(angle);

                // Vertical connection along Y
                var startPos = new Position(0, parOffsetFrmValCen, 0);
                // The connection rises a quarter of Height - lengthd, so the path's foot segment
                // at an eighth of it lies inside the connection.
                var endPos = new Position(0, parOffsetFrmValCen + ((parHeight - lengthd) / 4), 0);

                var output4_1 = Graphics3D.CreateCylinder(startPos, endPos, 2 * lengthc);
                m_Physical.Outputs["LeverConnection"] = output4_1;

                var refPositions = new Collection<Position>();

                // Sweep path of the handle, inclined by 15 degrees at its end
                refPositions.Add(new Position(parHandleLength + lengtha / 2.0 * Math.Sin(angle), parOffsetFrmValCen + parHeight - lengtha / 2.0 * Math.Cos(angle), 0));
                refPositions.Add(new Position(2 * lengthc, parOffsetFrmValCen + parHeight - lengthd, 0));
                refPositions.Add(new Position(2 * lengthc, parOffsetFrmValCen + (parHeight - lengthd) / 8, 0));
                refPositions.Add(new Position(0, parOffsetFrmValCen + (parHeight - lengthd) / 8, 0));
                var proj3 = Graphics3D.CreateLineString(refPositions);

                // Cross section of the handle, normal to the inclined end
                var incomp1 = Graphics3D.CreateCircle(refPositions[0], new Vector(Math.Cos(angle), Math.Sin(angle), 0), lengtha / 2);

                // Sweep with caps and output the pieces as Lever_n
                var leverIndex = 1;
                foreach (BusinessObject busObj in Graphics3D.CreateBySingleSweepWCaps(proj3, incomp1, 
                                                                                      SkinningCornerOptions.ExactTransitions, 
                                                                                      SkinningBreakOptions.Miter, 
                                                                                      SkinningCrossSectionStart.FirstPoint))
                {
                    m_Physical.Outputs["Lever_" + leverIndex] = busObj;
                    leverIndex++;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a lever from three cylinders: a vertical connection, then a horizontal hub and a
        /// thinner horizontal arm out to LeverLength, both at 80% of the height above the offset. A
        /// maintenance cylinder runs from the offset to Height.
        /// </summary>
        private void RunPDB347(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                var lengtha = parHeight - parOffsetFrmValCen;

                // A non-positive Diameter falls back to 60% of Height - OffsetFrmValCen, written
                // into parDiameter; Height 0.15 with offset 0.05 gives 0.06.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parDiameter, 0.0))
                {
                    parDiameter = 0.6 * lengtha;
                }

                // lengthb is the lever reach beyond half the diameter, 0.18 - 0.03 = 0.15 in the
                // example.
                var lengthb = parLeverLength - 0.5 * parDiameter;

                // Vertical cylinder "LeverConnection" from the valve center offset

                var startPos = new Position(0, parOffsetFrmValCen, 0);
                var endPos = new Position(0, startPos.Y + 0.6 * lengtha, 0);

                var output4_1 = Graphics3D.CreateCylinder(startPos, endPos, parDiameter);
                m_Physical.Outputs["LeverConnection"] = output4_1;


                // Lever hub cylinder
                startPos.Set(0.25 * parDiameter, parOffsetFrmValCen + 0.8 * lengtha, 0);
                // The hub runs along X from a quarter diameter, inside the connection, to half the
                // diameter plus 10% of lengthb, at y = offset + 0.8 * lengtha. In the example this
                // is x = 0.015 to 0.045 at y = 0.13, and the arm continues from 0.045 to
                // LeverLength.
                endPos.Set(0.5 * parDiameter + 0.1 * lengthb, startPos.Y, 0);

                var output6 = Graphics3D.CreateCylinder(startPos, endPos, 0.6 * lengtha);
                m_Physical.Outputs["Lever_1"] = output6;

                // Lever arm cylinder up to the lever length
                startPos.Set(endPos.X, endPos.Y, endPos.Z);
                endPos.Set(parLeverLength, startPos.Y, 0);

                var output7 = Graphics3D.CreateCylinder(startPos, endPos, 0.4 * lengtha);
                m_Physical.Outputs["Cylinder3"] = output7;

                // The maintenance cylinder runs from the offset to Height itself, not to Height
                // above the offset, with 2 * LeverLength as its size argument. It is stored as
                // MaintCyl rather than Maintenance.
                startPos.Set(0, parOffsetFrmValCen, 0);
                endPos.Set(0, parHeight, 0);

                // Maintenance cylinder
                var output8 = Graphics3D.CreateCylinder(startPos, endPos, parLeverLength * 2);
                m_Maintenance.Outputs["MaintCyl"] = output8;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        #endregion
    }
}
