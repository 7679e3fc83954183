/*
 * Builds the solid shape of a valve's manual operator from catalog dimensions and stacks it along
 * the Y axis above the valve center. ConstructOutputs copies each input value into a private
 * field, reads the catalog part's dimensional basis and calls one of eight builder methods. Each
 * builder adds named solids to the physical aspect using only those fields, never the inputs
 * directly. After the builder returns, a maintenance volume built from the actuator maintenance
 * values and the offset is added to the maintenance aspect. Bases 1 and 175 share a builder, and
 * any unlisted basis goes to a shared error routine.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData.Middle;
   
    /// <summary>
    /// Wrench Operator symbol implementation
    /// </summary>
    [SymbolVersion("1.0.0.0")]
    [CacheOption(CacheOptionType.Cached)]
    [VariableOutputs]
    public class Wrench : CustomSymbolDefinition
    {
        /// <summary>
        /// Initializes a new instance of the Wrench class.
        /// CustomSymbolDefinition constructor.
        /// </summary>
        public Wrench()
        {
            // Runs when the symbol object is created, so the common function loading happens
            // before ConstructOutputs can be called on this instance.
            Valnovex.SP3D.Content.CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Constructs the symbol outputs based on the dimensional basis of the valve operator.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Get input variables and assign to local variables
                parOffsetFrmValCen = m_OffsetFrmValCen.Value;
                // Each builder reads these fields rather than the inputs, so every copy here must
                // finish before the switch below.
                parHandleLength = m_HandleLength.Value;
                parHeight = m_Height.Value;
                parBaseWidth = m_BaseWidth.Value;
                parBonnetHeight = m_BonnetHeight.Value;
                parHandleHeight = m_HandleHeight.Value;
                parActuatorMaintenanceLength1 = m_ActuatorMaintenanceLength1.Value;
                parActuatorMaintenanceLength2 = m_ActuatorMaintenanceLength2.Value;
                parActuatorMaintenanceHeight = m_ActuatorMaintenanceHeight.Value;
                parActuatorMaintenanceWidth1 = m_ActuatorMaintenanceWidth1.Value;
                parActuatorMaintenanceWidth2 = m_ActuatorMaintenanceWidth2.Value;
                parOperatorHeight = m_OperatorHeight.Value;
                parLeverLength = m_LeverLength.Value;

                //The inputs and outputs vary depending on the pipe component's dimensional basis.
                ValveOperator pipeComponent = (ValveOperator)this.partFclt.Value;
                SP3DConnection connection = this.OccurrenceConnection;
                // The catalog part's dimensional basis picks the geometry. For example, basis 178
                // draws a bonnet sized from BonnetHeight, while basis 374 uses only
                // OperatorHeight, LeverLength and the offset.
                int dimensionalBasis = pipeComponent.DimensionalBasis;
                switch (dimensionalBasis)
                {
                    // Bases 1 and 175 both run RunPDB1_175, so a change to that method alters
                    // both.
                    case 1:
                        {
                            //Standard Lever
                            RunPDB1_175(pipeComponent, connection);
                            break;
                        }
                    case 175:
                        {
                            //MOD BALLP
                            RunPDB1_175(pipeComponent, connection);
                            break;
                        }
                    case 176:
                        {
                            RunPDB176(pipeComponent, connection);
                            break;
                        }
                    case 177:
                        {
                            RunPDB177(pipeComponent, connection);
                            break;
                        }
                    case 178:
                        {
                            RunPDB178(pipeComponent, connection);
                            break;
                        }
                    case 179:
                        {
                            RunPDB179(pipeComponent, connection);
                            break;
                        }
                    case 321:
                        {
                            RunPDB321(pipeComponent, connection);
                            break;
                        }
                    case 324:
                        {
                            RunPDB324(pipeComponent, connection);
                            break;
                        }
                    case 374:
                        {
                            RunDB374(pipeComponent, connection);
                            break;
                        }
                    // Any basis not listed is handed to the shared error routine with its number.
                    // If that routine returns, execution reaches the maintenance volume below with
                    // no physical solids added.
                    default:
                        {
                            //The specified pipe component dimensional basis is not implemented yet, raise an exception.
                            UtilityFunctions.RaisePDBNotImplementedError(this, dimensionalBasis);
                            break;
                        }
                }

                //Maintenance Volume for actuator
                this.m_Maintenance.Outputs.Add("MaintenaceActuatorBody", Graphics3D.CreateMaintenanceVolumeForActuator(parActuatorMaintenanceLength1, parActuatorMaintenanceLength2, parActuatorMaintenanceHeight,
                    parActuatorMaintenanceWidth1, parActuatorMaintenanceWidth2, parOffsetFrmValCen));
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Standard Lever (PDB 1 and 175)
        /// </summary>
        /// <param name="pipeComponent">Pipe component</param>
        /// <param name="connection">SP3D Connection</param>
        private void RunPDB1_175(ValveOperator pipeComponent, SP3DConnection connection)
        {
            // Every builder puts the stem axis on Y at X = Z = 0 and measures heights from
            // parOffsetFrmValCen. Raising that offset moves the whole operator up without changing
            // its shape.
            try
            {
                //Some symbol input variables cannot have zero value. Hence check for zero values for such variables.
                UtilityFunctions.CheckParameterForZeroValues(this, "BaseWidth", "Height");

                // The base box is BaseWidth square in X and Z, centered on the axis, and rises
                // from the offset to 0.15 of Height. With the defaults BaseWidth 0.1, Height 0.18
                // and offset 0, it spans Y 0 to 0.027.
                Position pos1 = new Position(-parBaseWidth / 2, parOffsetFrmValCen, parBaseWidth / 2);
                Position pos2 = new Position(parBaseWidth / 2, parOffsetFrmValCen + 0.15 * parHeight, -parBaseWidth / 2);
                this.m_Physical.Outputs.Add("Output1", Graphics3D.CreateBox(pos1, pos2));

                // The stem cylinder rises from the box top at 0.15 of Height to 0.35 of Height,
                // which is 0.063 with the defaults. Its size argument is 0.3 of BaseWidth.
                pos1.Set(0.0, parOffsetFrmValCen + 0.15 * parHeight, 0.0);
                pos2.Set(0.0, parOffsetFrmValCen + 0.35 * parHeight, 0.0);
                this.m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(pos1, pos2, 0.3 * parBaseWidth, true));

                // The handle outline is a closed string of nine points in the plane Z = 0.15 of
                // BaseWidth, and it ends where it starts. Projected 0.4 of BaseWidth along −Z, it
                // spans Z from 0.15 to −0.25 of BaseWidth, so it is not centered on the axis.
                Collection<Position> stringPoints = new Collection<Position>();
                stringPoints.Add(new Position(-0.45 * parBaseWidth, parOffsetFrmValCen + 0.35 * parHeight, 0.15 * parBaseWidth));
                stringPoints.Add(new Position(0.45 * parBaseWidth, parOffsetFrmValCen + 0.35 * parHeight, 0.15 * parBaseWidth));
                // The lever bends at X = 0.4 × (HandleLength − 0.45 × BaseWidth), which is 0.4 ×
                // (0.2 − 0.045) = 0.062 with the defaults. From there the grip runs flat to X =
                // HandleLength between 0.8 and 1.0 of Height, that is Y 0.144 to 0.18.
                stringPoints.Add(new Position(0.4 * (parHandleLength - 0.45 * parBaseWidth), parOffsetFrmValCen + 0.8 * parHeight, 0.15 * parBaseWidth));
                stringPoints.Add(new Position(parHandleLength, parOffsetFrmValCen + 0.8 * parHeight, 0.15 * parBaseWidth));
                stringPoints.Add(new Position(parHandleLength, parOffsetFrmValCen + parHeight, 0.15 * parBaseWidth));
                stringPoints.Add(new Position(0.4 * (parHandleLength - 0.45 * parBaseWidth), parOffsetFrmValCen + parHeight, 0.15 * parBaseWidth));
                // The return path drops back to 0.55 of Height (0.35 + 0.2) over the stem, giving
                // the handle root a thickness of 0.2 of Height above the stem top.
                stringPoints.Add(new Position(0.45 * parBaseWidth, parOffsetFrmValCen + 0.35 * parHeight + 0.2 * parHeight, 0.15 * parBaseWidth));
                stringPoints.Add(new Position(-0.45 * parBaseWidth, parOffsetFrmValCen + 0.35 * parHeight + 0.2 * parHeight, 0.15 * parBaseWidth));
                stringPoints.Add(new Position(-0.45 * parBaseWidth, parOffsetFrmValCen + 0.35 * parHeight, 0.15 * parBaseWidth));
                Projection3d handleProjection = Graphics3D.CreateProjection(Graphics3D.CreateLineString(stringPoints), new Vector(0, 0, -1), 0.4 * parBaseWidth, true);

                this.m_Physical.Outputs.Add("Handle", handleProjection);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PDB 176 (Standard Long Handle)
        /// </summary>
        /// <param name="pipeComponent">Pipe component</param>
        /// <param name="connection">SP3D Connection</param>
        private void RunPDB176(ValveOperator pipeComponent, SP3DConnection connection)
        {
            // This basis has no projected outline. It stacks cylinders on the same base box as
            // RunPDB1_175 and ends in a crossbar handle.
            try
            {
                //Some symbol input variables cannot have zero value. Hence check for zero values for such variables.
                UtilityFunctions.CheckParameterForZeroValues(this, "BaseWidth", "Height");
                Position cylPos1, cylPos2;

                Position pos1 = new Position(-parBaseWidth / 2, parOffsetFrmValCen, parBaseWidth / 2);
                Position pos2 = new Position(parBaseWidth / 2, parOffsetFrmValCen + 0.15 * parHeight, -parBaseWidth / 2);
                this.m_Physical.Outputs.Add("Output1", Graphics3D.CreateBox(pos1, pos2));

                // The stem runs from the box top at 0.15 of Height up to 0.92 of Height, which is
                // 0.1656 with the default Height of 0.18.
                cylPos1 = new Position(0, parOffsetFrmValCen + 0.15 * parHeight, 0);
                cylPos2 = new Position(0, parOffsetFrmValCen + 0.92 * parHeight, 0);
                this.m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(cylPos1, cylPos2, 0.3 * parBaseWidth, true));

                // A wider collar, size 0.5 of BaseWidth against the stem's 0.3, sits from 0.30 to
                // 0.45 of Height, inside the stem's span.
                cylPos1.Set(0, parOffsetFrmValCen + 0.30 * parHeight, 0);
                cylPos2.Set(0, parOffsetFrmValCen + 0.45 * parHeight, 0);
                this.m_Physical.Outputs.Add("Body3", Graphics3D.CreateCylinder(cylPos1, cylPos2, 0.5 * parBaseWidth, true));

                // The handle is a cylinder along X, HandleLength long and centered on the axis at
                // 0.94 of Height, so with the defaults the bar runs from X −0.1 to 0.1. Its size
                // argument of 0.12 of Height comes from Height rather than BaseWidth, which gives
                // 0.0216 with the defaults.
                cylPos1.Set(-parHandleLength / 2, parOffsetFrmValCen + 0.94 * parHeight, 0);
                cylPos2.Set(parHandleLength / 2, parOffsetFrmValCen + 0.94 * parHeight, 0);
                this.m_Physical.Outputs.Add("Handle", Graphics3D.CreateCylinder(cylPos1, cylPos2, 0.12 * parHeight, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PDB 177 (Standard Offset Lever)
        /// </summary>
        /// <param name="pipeComponent">Pipe component</param>
        /// <param name="connection">SP3D Connection</param>
        private void RunPDB177(ValveOperator pipeComponent, SP3DConnection connection)
        {
            // Like RunPDB1_175, but with a lower base box at 0.1 of Height and a second collar.
            // The lever outline has two arms mirrored about the axis, each reaching
            // HandleLength/2.
            try
            {
                //Some symbol input variables cannot have zero value. Hence check for zero values for such variables.
                UtilityFunctions.CheckParameterForZeroValues(this, "BaseWidth", "Height");

                Position pos1 = new Position(-parBaseWidth / 2, parOffsetFrmValCen, parBaseWidth / 2);
                Position pos2 = new Position(parBaseWidth / 2, parOffsetFrmValCen + 0.1 * parHeight, -parBaseWidth / 2);
                this.m_Physical.Outputs.Add("Output1", Graphics3D.CreateBox(pos1, pos2));

                // The stem runs from 0.1 to 0.2 of Height at 0.3 of BaseWidth, then a collar runs
                // from 0.2 to 0.35 of Height at 0.5. The handle outline starts exactly at 0.35 of
                // Height, on the collar top.
                pos1.Set(0.0, parOffsetFrmValCen + 0.1 * parHeight, 0.0);
                pos2.Set(0.0, parOffsetFrmValCen + 0.2 * parHeight, 0.0);
                this.m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(pos1, pos2, 0.3 * parBaseWidth, true));

                pos1.Set(0.0, parOffsetFrmValCen + 0.2 * parHeight, 0.0);
                pos2.Set(0.0, parOffsetFrmValCen + 0.35 * parHeight, 0.0);
                this.m_Physical.Outputs.Add("Body3", Graphics3D.CreateCylinder(pos1, pos2, 0.5 * parBaseWidth, true));

                Collection<Position> stringPoints = new Collection<Position>();
                // This fixes the outline plane at Z = 0.15 of BaseWidth. The projection depth of
                // 0.3 of BaseWidth below then centers the lever on Z = 0.
                double offset = 0.15 * parBaseWidth;
                stringPoints.Add(new Position(-0.5 * parBaseWidth, parOffsetFrmValCen + 0.35 * parHeight, offset));
                stringPoints.Add(new Position(0.5 * parBaseWidth, parOffsetFrmValCen + 0.35 * parHeight, offset));
                // Each arm bends at X = ±0.4 × (0.5 × HandleLength − 0.5 × BaseWidth), which is
                // ±0.02 with the defaults, then runs out to ±0.1 between 0.9 and 1.0 of Height.
                // The inner return points are pulled 0.15 of BaseWidth toward the axis and drop to
                // 0.45 of Height.
                stringPoints.Add(new Position(0.4 * (0.5 * parHandleLength - 0.5 * parBaseWidth), parOffsetFrmValCen + 0.9 * parHeight, offset));
                stringPoints.Add(new Position(0.5 * parHandleLength, parOffsetFrmValCen + 0.9 * parHeight, offset));
                stringPoints.Add(new Position(0.5 * parHandleLength, parOffsetFrmValCen + parHeight, offset));
                stringPoints.Add(new Position(0.4 * (0.5 * parHandleLength - 0.5 * parBaseWidth) - 0.15 * parBaseWidth, parOffsetFrmValCen + parHeight, offset));
                stringPoints.Add(new Position(0.5 * parBaseWidth - 0.15 * parBaseWidth, parOffsetFrmValCen + 0.35 * parHeight + 0.1 * parHeight, offset));
                stringPoints.Add(new Position(-0.5 * parBaseWidth + 0.15 * parBaseWidth, parOffsetFrmValCen + 0.35 * parHeight + 0.1 * parHeight, offset));
                stringPoints.Add(new Position(-0.4 * (0.5 * parHandleLength - 0.5 * parBaseWidth) + 0.15 * parBaseWidth, parOffsetFrmValCen + parHeight, offset));
                stringPoints.Add(new Position(-0.5 * parHandleLength, parOffsetFrmValCen + parHeight, offset));
                stringPoints.Add(new Position(-0.5 * parHandleLength, parOffsetFrmValCen + 0.9 * parHeight, offset));
                stringPoints.Add(new Position(-0.4 * (0.5 * parHandleLength - 0.5 * parBaseWidth), parOffsetFrmValCen + 0.9 * parHeight, offset));
                // The last point repeats the first, so the string is closed before it is
                // projected.
                stringPoints.Add(new Position(-0.5 * parBaseWidth, parOffsetFrmValCen + 0.35 * parHeight, offset));
                Projection3d handleProjection = Graphics3D.CreateProjection(Graphics3D.CreateLineString(stringPoints), new Vector(0, 0, -1), 0.3 * parBaseWidth, true);

                this.m_Physical.Outputs.Add("Handle", handleProjection);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PDB 178 (High Bonnet)
        /// </summary>
        /// <param name="pipeComponent">Pipe component</param>
        /// <param name="connection">SP3D Connection</param>
        private void RunPDB178(ValveOperator pipeComponent, SP3DConnection connection)
        {
            // Heights up to BonnetHeight belong to the bonnet, and everything above it is placed
            // by fractions of the remainder Height − BonnetHeight. For example, Height 0.18 and
            // BonnetHeight 0.08 leave 0.1, so 0.3 of the remainder lies 0.11 above the offset.
            try
            {
                //Some symbol input variables cannot have zero value. Hence check for zero values for such variables.
                UtilityFunctions.CheckParameterForZeroValues(this, "BaseWidth", "Height");

                // The base box rises only 0.1 of BonnetHeight, so its height follows the bonnet
                // rather than Height.
                Position pos1 = new Position(-parBaseWidth / 2, parOffsetFrmValCen, 0.5 * parBaseWidth);
                Position pos2 = new Position(parBaseWidth / 2, parOffsetFrmValCen + 0.1 * (parBonnetHeight), -0.5 * parBaseWidth);
                this.m_Physical.Outputs.Add("Output1", Graphics3D.CreateBox(pos1, pos2));

                // Two tapered cones follow. The first runs from 0.1 to 0.25 of BonnetHeight with
                // end sizes 0.45 and 0.35 of BaseWidth. The second runs from 0.25 to the full
                // bonnet height, narrowing from 0.35 to 0.2, so the sizes match at their joint.
                pos1.Set(0.0, parOffsetFrmValCen + 0.1 * parBonnetHeight, 0.0);
                pos2.Set(0.0, parOffsetFrmValCen + 0.25 * parBonnetHeight, 0.0);
                this.m_Physical.Outputs.Add("Cone1", Graphics3D.CreateCone(pos1, pos2, 0.45 * parBaseWidth, 0.35 * parBaseWidth, true));

                pos1.Set(0.0, parOffsetFrmValCen + 0.25 * parBonnetHeight, 0.0);
                pos2.Set(0.0, parOffsetFrmValCen + parBonnetHeight, 0.0);
                this.m_Physical.Outputs.Add("Cone2", Graphics3D.CreateCone(pos1, pos2, 0.35 * parBaseWidth, 0.2 * parBaseWidth, true));

                // The stem continues at the second cone's end size of 0.2 of BaseWidth, up to 0.3
                // of the remainder above the bonnet.
                pos1.Set(0.0, parOffsetFrmValCen + parBonnetHeight, 0.0);
                pos2.Set(0.0, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight), 0.0);
                this.m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(pos1, pos2, 0.2 * parBaseWidth, true));

                // The handle outline lies in the plane Z = 0.1 of BaseWidth and is projected 0.2
                // of BaseWidth along −Z, so it is centered on Z = 0. It starts at the stem top and
                // bends at X = BaseWidth/2 + 0.4 × (HandleLength − BaseWidth/2), which is 0.11
                // with the defaults. The grip spans 0.9 to 1.0 of the remainder.
                Collection<Position> stringPoints = new Collection<Position>();
                stringPoints.Add(new Position(-0.1 * parBaseWidth, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight), 0.1 * parBaseWidth));
                stringPoints.Add(new Position(0.15 * parBaseWidth, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight), 0.1 * parBaseWidth));
                stringPoints.Add(new Position(parBaseWidth / 2 + 0.4 * (parHandleLength - parBaseWidth / 2), parOffsetFrmValCen + parBonnetHeight + 0.9 * (parHeight - parBonnetHeight), 0.1 * parBaseWidth));
                stringPoints.Add(new Position(parHandleLength, parOffsetFrmValCen + parBonnetHeight + 0.9 * (parHeight - parBonnetHeight), 0.1 * parBaseWidth));
                stringPoints.Add(new Position(parHandleLength, parOffsetFrmValCen + parHeight, 0.1 * parBaseWidth));
                stringPoints.Add(new Position(parBaseWidth / 2 + 0.4 * (parHandleLength - parBaseWidth / 2), parOffsetFrmValCen + parHeight, 0.1 * parBaseWidth));
                // The inner return sits 0.1 of the remainder above the handle root, 0.4 of the
                // remainder above the bonnet in all.
                stringPoints.Add(new Position(0.15 * parBaseWidth, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight) + 0.1 * (parHeight - parBonnetHeight), 0.1 * parBaseWidth));
                stringPoints.Add(new Position(-0.1 * parBaseWidth, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight) + 0.1 * (parHeight - parBonnetHeight), 0.1 * parBaseWidth));
                stringPoints.Add(new Position(-0.1 * parBaseWidth, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight), 0.1 * parBaseWidth));
                Projection3d handleProjection = Graphics3D.CreateProjection(Graphics3D.CreateLineString(stringPoints), new Vector(0, 0, -1), 0.2 * parBaseWidth, true);
                this.m_Physical.Outputs.Add("Handle", handleProjection);

                // Body3 runs from 0.25 to 0.55 of the remainder at 0.15 of BaseWidth, overlapping
                // both the stem top and the handle root.
                pos1.Set(0.0, parOffsetFrmValCen + parBonnetHeight + 0.25 * (parHeight - parBonnetHeight), 0.0);
                pos2.Set(0.0, parOffsetFrmValCen + parBonnetHeight + 0.55 * (parHeight - parBonnetHeight), 0.0);
                this.m_Physical.Outputs.Add("Body3", Graphics3D.CreateCylinder(pos1, pos2, 0.15 * parBaseWidth, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PDB 179 (Long Bonnet)
        /// </summary>
        /// <param name="pipeComponent">Pipe component</param>
        /// <param name="connection">SP3D Connection</param>
        private void RunPDB179(ValveOperator pipeComponent, SP3DConnection connection)
        {
            // Same layout as RunPDB178, but with a taller base box, one cone instead of two and a
            // thicker handle. All heights above the bonnet are again fractions of Height −
            // BonnetHeight.
            try
            {
                //Some symbol input variables cannot have zero value. Hence check for zero values for such variables.
                UtilityFunctions.CheckParameterForZeroValues(this, "BaseWidth", "Height");

                // The base box here rises to 0.3 of BonnetHeight.
                Position pos1 = new Position(-parBaseWidth / 2, parOffsetFrmValCen, 0.5 * parBaseWidth);
                Position pos2 = new Position(parBaseWidth / 2, parOffsetFrmValCen + 0.3 * (parBonnetHeight), -0.5 * parBaseWidth);
                this.m_Physical.Outputs.Add("Output1", Graphics3D.CreateBox(pos1, pos2));

                // A single cone from 0.3 to 0.9 of BonnetHeight narrows from 0.45 to 0.15 of
                // BaseWidth. The stem then starts at 0.9 of BonnetHeight, at the cone's top, with
                // size 0.3, which is wider than the cone's end.
                pos1.Set(0.0, parOffsetFrmValCen + 0.3 * (parBonnetHeight), 0.0);
                pos2.Set(0.0, parOffsetFrmValCen + 0.9 * (parBonnetHeight), 0.0);
                this.m_Physical.Outputs.Add("Cone", Graphics3D.CreateCone(pos1, pos2, 0.45 * parBaseWidth, 0.15 * parBaseWidth, true));

                pos1.Set(0.0, parOffsetFrmValCen + 0.9 * parBonnetHeight, 0.0);
                pos2.Set(0.0, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight), 0.0);
                this.m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(pos1, pos2, 0.3 * parBaseWidth, true));

                Collection<Position> stringPoints = new Collection<Position>();
                // The outline lies in the plane Z = 0.15 of BaseWidth with depth 0.3, so it is
                // centered on Z = 0. It bends at X = BaseWidth/2 + 0.2 × (HandleLength −
                // BaseWidth/2), which is 0.08 with the defaults. The grip runs from 0.85 of the
                // remainder up to Height, and the inner return sits at 0.45 of the remainder.
                stringPoints.Add(new Position(-0.15 * parBaseWidth, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight), 0.15 * parBaseWidth));
                stringPoints.Add(new Position(0.125 * parBaseWidth, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight), 0.15 * parBaseWidth));
                stringPoints.Add(new Position(parBaseWidth / 2 + 0.2 * (parHandleLength - parBaseWidth / 2), parOffsetFrmValCen + parBonnetHeight + 0.85 * (parHeight - parBonnetHeight), 0.15 * parBaseWidth));
                stringPoints.Add(new Position(parHandleLength, parOffsetFrmValCen + parBonnetHeight + 0.85 * (parHeight - parBonnetHeight), 0.15 * parBaseWidth));
                stringPoints.Add(new Position(parHandleLength, parOffsetFrmValCen + parHeight, 0.15 * parBaseWidth));
                stringPoints.Add(new Position(parBaseWidth / 2 + 0.2 * (parHandleLength - parBaseWidth / 2), parOffsetFrmValCen + parHeight, 0.15 * parBaseWidth));
                stringPoints.Add(new Position(0.125 * parBaseWidth, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight) + 0.15 * (parHeight - parBonnetHeight), 0.15 * parBaseWidth));
                stringPoints.Add(new Position(-0.15 * parBaseWidth, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight) + 0.15 * (parHeight - parBonnetHeight), 0.15 * parBaseWidth));
                stringPoints.Add(new Position(-0.15 * parBaseWidth, parOffsetFrmValCen + parBonnetHeight + 0.3 * (parHeight - parBonnetHeight), 0.15 * parBaseWidth));
                Projection3d handleProjection = Graphics3D.CreateProjection(Graphics3D.CreateLineString(stringPoints), new Vector(0, 0, -1), 0.3 * parBaseWidth, true);
                this.m_Physical.Outputs.Add("Handle", handleProjection);

                // Body3 runs from 0.25 to 0.7 of the remainder at 0.15 of BaseWidth, spanning the
                // stem top and the handle root.
                pos1.Set(0.0, parOffsetFrmValCen + parBonnetHeight + 0.25 * (parHeight - parBonnetHeight), 0.0);
                pos2.Set(0.0, parOffsetFrmValCen + parBonnetHeight + 0.7 * (parHeight - parBonnetHeight), 0.0);
                this.m_Physical.Outputs.Add("Body3", Graphics3D.CreateCylinder(pos1, pos2, 0.15 * parBaseWidth, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PDB 321 (TC Lever)
        /// </summary>
        /// <param name="pipeComponent">Pipe component</param>
        /// <param name="connection">SP3D Connection</param>
        private void RunPDB321(ValveOperator pipeComponent, SP3DConnection connection)
        {
            // Here HandleHeight is measured from the same origin as the offset. The bar is placed
            // at offset + L1, which equals HandleHeight, and the hexagonal body ends at offset +
            // L1 + L2, which equals Height.
            try
            {
                //Some symbol input variables cannot have zero value. Hence check for zero values for such variables.
                UtilityFunctions.CheckParameterForZeroValues(this, "BaseWidth");

                // L1 is the rise from the offset to the handle, and L2 is the part above it.
                // Offset 0.02, HandleHeight 0.12 and Height 0.18 give L1 = 0.10 and L2 = 0.06.
                double L1 = parHandleHeight - parOffsetFrmValCen;
                double L2 = parHeight - parHandleHeight;
                Position pos1 = new Position(0, parOffsetFrmValCen, 0);
                Position pos2 = new Position(0, parOffsetFrmValCen + 0.5 * L1, 0);

                // The round lower body runs half of L1, to 0.07 in that example, with size
                // BaseWidth.
                this.m_Physical.Outputs.Add("Output1", Graphics3D.CreateCylinder(pos1, pos2, parBaseWidth, true));

                SymbolGeometryHelper geometryHelper = new SymbolGeometryHelper();
                // The placement helper gets its origin at the top of that cylinder and its axis
                // along +Y. Its reference direction lies at 240 degrees in the XZ plane, (sin
                // 240°, 0, cos 240°) ≈ (−0.866, 0, −0.5), which sets where the hexagon's corners
                // face.
                UtilityFunctions.SetPosOrien(ref geometryHelper, new Position(0, parOffsetFrmValCen + 0.5 * L1, 0),
                    new Vector(0, 1, 0), new Vector(Math.Sin(240 * System.Math.PI / 180), 0, Math.Cos(240 * System.Math.PI / 180)));

                // A six-sided prism of size BaseWidth/2 and length 0.5 × L1 + L2 continues from
                // there and reaches Height, 0.18 in the example.
                this.m_Physical.Outputs.Add("Output2", Graphics3D.CreatePolygon(ref geometryHelper, 6, parBaseWidth / 2, 0.5 * L1 + L2, true));

                double diameter;
                // The bar size is the smaller of 0.2 of BaseWidth and 0.4 × (L1 + L2). With
                // BaseWidth 0.1 and the example L1 + L2 = 0.16, that is min(0.02, 0.064) = 0.02.
                // When the comparison is false, the second value is taken.
                if (UtilityFunctions.CompareDoubleLessThan((0.2 * parBaseWidth), (0.4 * (L1 + L2))))
                {
                    diameter = 0.2 * parBaseWidth;
                }
                else
                {
                    diameter = 0.4 * (L1 + L2);
                }

                // The bar lies along X, HandleLength long and centered on the axis, at the handle
                // height.
                pos1.Set(-0.5 * parHandleLength, parOffsetFrmValCen + L1, 0);
                pos2.Set(0.5 * parHandleLength, parOffsetFrmValCen + L1, 0);
                this.m_Physical.Outputs.Add("Output3", Graphics3D.CreateCylinder(pos1, pos2, diameter, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PDB 324 (FISBOLT Lever)
        /// </summary>
        /// <param name="pipeComponent">Pipe component</param>
        /// <param name="connection">SP3D Connection</param>
        private void RunPDB324(ValveOperator pipeComponent, SP3DConnection connection)
        {
            // Builds a plate lever, a half-round boss under it and an eight-sided nut. All their
            // sizes come from Height, BaseWidth and HandleLength.
            try
            {
                //Some symbol input variables cannot have zero value. Hence check for zero values for such variables.
                UtilityFunctions.CheckParameterForZeroValues(this, "BaseWidth");

                // These sizes derive from Height. With Height 0.18 the nut is 0.0257 wide and
                // 0.036 tall, the plate strips are 0.036 tall, and the plate is BaseWidth thick.
                double distWidthOfNut = parHeight / 7;
                double distHeightOfNut = parHeight / 5;
                double distWidthOfHandle = parBaseWidth;
                double distHeightOfHandle = parHeight / 5;

                // The outline is a closed string of nine points in the plane Z = BaseWidth/2. With
                // BaseWidth 0.1, HandleLength 0.2 and offset 0, it has a foot from X 0 to 0.0667
                // rising to Y 0.036, a column between X 0.0307 and 0.0667, and an arm out to X 0.2
                // from Y 0.144 to 0.18.
                Collection<Position> stringPoints = new Collection<Position>();
                stringPoints.Add(new Position(0, parOffsetFrmValCen, distWidthOfHandle / 2));
                stringPoints.Add(new Position(0, parOffsetFrmValCen + distHeightOfHandle, distWidthOfHandle / 2));
                stringPoints.Add(new Position(parBaseWidth * 2 / 3 - distHeightOfHandle, parOffsetFrmValCen + distHeightOfHandle, distWidthOfHandle / 2));
                stringPoints.Add(new Position(parBaseWidth * 2 / 3 - distHeightOfHandle, parOffsetFrmValCen + parHeight, distWidthOfHandle / 2));
                stringPoints.Add(new Position(parHandleLength, parOffsetFrmValCen + parHeight, distWidthOfHandle / 2));
                stringPoints.Add(new Position(parHandleLength, parOffsetFrmValCen + parHeight - distHeightOfHandle, distWidthOfHandle / 2));
                stringPoints.Add(new Position(parBaseWidth * 2 / 3, parOffsetFrmValCen + parHeight - distHeightOfHandle, distWidthOfHandle / 2));
                stringPoints.Add(new Position(parBaseWidth * 2 / 3, parOffsetFrmValCen, distWidthOfHandle / 2));
                stringPoints.Add(new Position(0, parOffsetFrmValCen, distWidthOfHandle / 2));

                // Projecting by the full thickness along −Z from Z = BaseWidth/2 centers the plate
                // on Z = 0.
                this.m_Physical.Outputs.Add("Output1", Graphics3D.CreateProjection(Graphics3D.CreateLineString(stringPoints), new Vector(0, 0, -1), distWidthOfHandle, true));

                Collection<ICurve> eccCurve = new Collection<ICurve>();
                // The boss profile lies in the base plane: an elliptical arc swept from angle 0 to
                // π, from Z = +BaseWidth/2 to Z = −BaseWidth/2, closed by the line back. Its ratio
                // argument (2 × BaseWidth/3) / BaseWidth is 2/3 for any BaseWidth. The zero check
                // above keeps this division from dividing by zero.
                eccCurve.Add(Graphics3D.CreateEllipticalArc(new Position(0, parOffsetFrmValCen, 0), new Vector(0, -1, 0), new Vector(0, 0, distWidthOfHandle / 2), (2 * parBaseWidth / 3) / distWidthOfHandle, 0, Math.PI));
                eccCurve.Add(Graphics3D.CreateLine(new Position(0, parOffsetFrmValCen, -distWidthOfHandle / 2), new Position(0, parOffsetFrmValCen, distWidthOfHandle / 2)));

                // The boss is raised along +Y by the strip height, so its top meets the foot top
                // at Height/5.
                this.m_Physical.Outputs.Add("Output2", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(new Position(0, parOffsetFrmValCen, distWidthOfHandle / 2), eccCurve), new Vector(0, 1, 0), distHeightOfHandle, true));

                SymbolGeometryHelper geometryHelper = new SymbolGeometryHelper();
                // The nut is placed at offset + Height/5, the same height as the foot and boss
                // tops, with its axis along +Y.
                UtilityFunctions.SetPosOrien(ref geometryHelper, new Position(0, parOffsetFrmValCen + parHeight / 5, 0), new Vector(0, 1, 0), new Vector(0, 0, 1));
                this.m_Physical.Outputs.Add("Nuts_1", geometryHelper.CreatePolygon(null, 8, distWidthOfNut, distHeightOfNut, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// DB 374
        /// </summary>
        /// <param name="pipeComponent">Pipe component</param>
        /// <param name="connection">SP3D Connection</param>
        private void RunDB374(ValveOperator pipeComponent, SP3DConnection connection)
        {
            // This builder reads only OperatorHeight, LeverLength and the offset, and every solid
            // is positioned relative to startPosition.
            try
            {
                //Body        
                double bodyHeight = 0.25 * parOperatorHeight;
                // For example, OperatorHeight 0.32 and LeverLength 0.2 give bodyHeight 0.08,
                // bodyWidth 0.08 and bodyLength 0.01, so startPosition.Y is offset − 0.07.
                double bodyWidth = 0.4 * parLeverLength;
                double bodyLength = parOperatorHeight / 32;
                // The body box bottom works out to exactly the offset (start + bodyHeight −
                // bodyLength), and its top to offset + 2 × bodyLength. So the box is
                // OperatorHeight/16 tall and bodyWidth square, 0.02 tall in the example.
                Position startPosition = new Position(0, parOffsetFrmValCen - bodyHeight + bodyLength, 0);
                Position pos1 = new Position(startPosition.X - (bodyWidth / 2), startPosition.Y + bodyHeight - bodyLength, startPosition.Z - (bodyWidth / 2));
                Position pos2 = new Position(startPosition.X + (bodyWidth / 2), startPosition.Y + bodyHeight + bodyLength, startPosition.Z + (bodyWidth / 2));
                Projection3d box_1 = Graphics3D.CreateBox(pos1, pos2);
                this.m_Physical.Outputs.Add("Output1", box_1);

                //Handle Stem         
                double handleStemHeight = 3 * (parOperatorHeight) / 4;
                // The stem starts at startPosition, below the body box, and rises 0.75 of
                // OperatorHeight at 0.3 of LeverLength. In the example it reaches offset + 0.17.
                pos1.Set(startPosition.X, startPosition.Y, startPosition.Z);
                pos2.Set(startPosition.X, startPosition.Y + handleStemHeight, startPosition.Z);
                Projection3d cylinder1 = Graphics3D.CreateCylinder(pos1, pos2, 0.3 * parLeverLength, true);
                this.m_Physical.Outputs.Add("OpOutput2", cylinder1);

                //Handle         
                double handleHeight = parOperatorHeight / 16;
                // The handle box spans LeverLength in X and handleHeight in both Y and Z, sitting
                // on the stem top. In the example it runs from Y offset + 0.17 to offset + 0.19.
                pos1.Set(startPosition.X - (parLeverLength / 2), startPosition.Y + handleStemHeight, startPosition.Z + (handleHeight / 2));
                pos2.Set(startPosition.X + (parLeverLength / 2), startPosition.Y + handleStemHeight + handleHeight, startPosition.Z - (handleHeight / 2));
                Projection3d box_2 = Graphics3D.CreateBox(pos1, pos2);
                this.m_Physical.Outputs.Add("OpOutput3", box_2);

                //Handle Knob Stem        
                double knobStemHeight = parOperatorHeight / 8;
                // The knob stem rises OperatorHeight/8 from the handle top, at 0.3 of bodyWidth,
                // which is 0.12 of LeverLength.
                pos1.Set(startPosition.X, startPosition.Y + handleStemHeight + handleHeight, startPosition.Z);
                pos2.Set(startPosition.X, startPosition.Y + handleStemHeight + handleHeight + knobStemHeight, startPosition.Z);
                Projection3d cylinder2 = Graphics3D.CreateCylinder(pos1, pos2, 0.3 * bodyWidth, true);
                this.m_Physical.Outputs.Add("OpOutput4", cylinder2);

                // Handle Knob
                pos1.Set(startPosition.X - (parLeverLength / 2), startPosition.Y + handleStemHeight + handleHeight + knobStemHeight, startPosition.Z + (handleHeight / 2));
                // The knob box ends at startPosition.Y + OperatorHeight. Since 0.75 + 1/16 + 1/8 =
                // 0.9375 of OperatorHeight lies below it, it is OperatorHeight/16 tall, like the
                // handle. In the example it runs from offset + 0.23 to offset + 0.25.
                pos2.Set(startPosition.X + (parLeverLength / 2), startPosition.Y + parOperatorHeight, startPosition.Z - (handleHeight / 2));
                Projection3d box_3 = Graphics3D.CreateBox(pos1, pos2);
                this.m_Physical.Outputs.Add("OpOutput5", box_3);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Holds the value of Offset From Valve Centerline 
        /// </summary>
        private double parOffsetFrmValCen;

        /// <summary>
        /// Holds the value of Handle Length
        /// </summary>
        private double parHandleLength;

        /// <summary>
        /// Holds the value of Height
        /// </summary>
        private double parHeight;

        /// <summary>
        /// Holds the value of Base Width
        /// </summary>
        private double parBaseWidth;

        /// <summary>
        /// Holds the value of Bonnet Height
        /// </summary>
        private double parBonnetHeight;

        /// <summary>
        /// Holds the value of Handle Height
        /// </summary>
        private double parHandleHeight;

        /// <summary>
        /// Holds the value of Actuator Maintenance Length1
        /// </summary>
        private double parActuatorMaintenanceLength1;

        /// <summary>
        /// Holds the value of Actuator Maintenance Length2
        /// </summary>
        private double parActuatorMaintenanceLength2;

        /// <summary>
        /// Holds the value of Actuator Maintenance Height
        /// </summary>
        private double parActuatorMaintenanceHeight;

        /// <summary>
        /// Holds the value of Actuator Maintenance Width1
        /// </summary>
        private double parActuatorMaintenanceWidth1;

        /// <summary>
        /// Holds the value of Actuator Maintenance Width2
        /// </summary>
        private double parActuatorMaintenanceWidth2;

        /// <summary>
        /// Holds the value of Operator Height
        /// </summary>
        private double parOperatorHeight;

        /// <summary>
        /// Holds the value of Lever Length
        /// </summary>
        private double parLeverLength;

        /// <summary>
        /// "Input 1:  Catalog Part."
        /// </summary>
        [InputCatalogPart(1)]
        public Valnovex.SP3D.Common.Middle.InputCatalogPart partFclt;

        /// <summary>
        /// "0:  Offset from Valve Centerline."
        /// </summary>
        [InputDouble(2, "OffsetFrmValCen", "Offset from Valve Centerline", 0.0)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_OffsetFrmValCen;

        /// <summary>
        /// "1:  Handle Length."
        /// </summary>
        [InputDouble(3, "HandleLength", "Handle Length", 0.2)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_HandleLength;

        /// <summary>
        /// "2:  Height."
        /// </summary>
        [InputDouble(4, "Height", "Height", 0.18)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_Height;

        /// <summary>
        /// "3:  Base Width."
        /// </summary>
        [InputDouble(5, "BaseWidth", "Base Width", 0.1)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_BaseWidth;

        /// <summary>
        /// "4:  Bonnet Height."
        /// </summary>
        [InputDouble(6, "BonnetHeight", "Bonnet Height", 0.0, true)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_BonnetHeight;

        /// <summary>
        /// "5:  Handle Height."
        /// </summary>
        [InputDouble(7, "HandleHeight", "Handle Height", 0.0, true)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_HandleHeight;

        /// <summary>
        /// "6:  Actuator Maintenance Length 1."
        /// </summary>
        [InputDouble(8, "ActuatorMaintenanceLength1", "Actuator Maintenance Length 1", 0.0, true)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_ActuatorMaintenanceLength1;

        /// <summary>
        /// "7:  Actuator Maintenance Length 2."
        /// </summary>
        [InputDouble(9, "ActuatorMaintenanceLength2", "Actuator Maintenance Length 2", 0.0, true)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_ActuatorMaintenanceLength2;

        /// <summary>
        /// "8:  Actuator Maintenance Height."
        /// </summary>
        [InputDouble(10, "ActuatorMaintenanceHeight", "Actuator Maintenance Height", 0.0, true)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_ActuatorMaintenanceHeight;

        /// <summary>
        /// "9:  Actuator Maintenance Width 1."
        /// </summary>
        [InputDouble(11, "ActuatorMaintenanceWidth1", "Actuator Maintenance Width 1", 0.0, true)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_ActuatorMaintenanceWidth1;

        /// <summary>
        /// "10:  Actuator Maintenance Width 2."
        /// </summary>
        [InputDouble(12, "ActuatorMaintenanceWidth2", "Actuator Maintenance Width 2", 0.0, true)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_ActuatorMaintenanceWidth2;

        /// <summary>
        /// "11:  Operator Height."
        /// </summary>
        [InputDouble(13, "OperatorHeight", "Operator Height", 0.0, true)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_OperatorHeight;

        /// <summary>
        /// "12:  Lever Length."
        /// </summary>
        [InputDouble(14, "LeverLength", "Lever Length", 0.0, true)]
        public Valnovex.SP3D.Common.Middle.InputDouble m_LeverLength;

        /// <summary>
        /// Output 1.
        /// </summary>
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("Output1", "Output 1")]
        public Valnovex.SP3D.Common.Middle.AspectDefinition m_Physical;


        /// <summary>
        /// Maintenaceactuatorbody.
        /// </summary>
        [Aspect("Maintenance", "Maintenance", AspectID.Maintenance)]
        public Valnovex.SP3D.Common.Middle.AspectDefinition m_Maintenance;
    }
}
