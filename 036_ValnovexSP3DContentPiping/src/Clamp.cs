/*
 * Builds the 3D symbol for a pipe clamp. Dimensional inputs are read from the catalog part into
 * double fields, and the part's PartDataBasis value picks the routine that draws the geometry.
 * ConstructOutputs must copy every input into its par field before it dispatches, because the
 * builders read only those fields and never the inputs. Each builder adds named solids to the
 * Physical aspect and two volumes to the Insulation aspect. RunPDB1_430 and RunPDB431 derive every
 * size from ClampDiameter and InsulationThickness alone.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Content.Support.Symbols;
using Valnovex.SP3D.Content.Support.Middle;
using Valnovex.SP3D.Support.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Content.Support.Symbols.Services;

namespace Valnovex.SP3D.Content.Piping
{
    [SymbolVersion("1.0.0.1")]
    [CacheOption(CacheOptionType.Shared)]
    [VariableOutputs]
    public partial class Clamp : CustomSymbolDefinition
    {
        #region----Constructor----
        /// <summary>
        /// The loader runs once per instance, before the framework can reach ConstructOutputs.
        /// </summary>
        public Clamp()
        {
            //Construction of symbol function and proxy inputs and outputs Occurs here
            CommonSymbolFunctionLoader.Load();
        }
        #endregion

        #region ----Inputs----

        /// <summary>
        /// The catalog part occurrence at input index 1. ConstructOutputs reads its PartDataBasis
        /// property here to choose the geometry routine.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        /// <summary>
        /// Inputs 2 to 19 each default to 0.0. Their ordinal sits right after the catalog part at
        /// index 1.
        /// </summary>
        [InputDouble(2, "ClampDiameter", "Clamp Diameter", 0.0, true)]
        public InputDouble m_ClampDiameter;
        [InputDouble(3, "InsulationThickness", "Body Insulation", 0.0)]
        public InputDouble m_InsulationThickness;
        [InputDouble(4, "ClampLength", "Clamp Length", 0.0, true)]
        public InputDouble m_ClampLength;
        [InputDouble(5, "ClampWidth", "Clamp Width", 0.0, true)]
        public InputDouble m_ClampWidth;
        [InputDouble(6, "ClampHeight", "Clamp Height", 0.0, true)]
        public InputDouble m_ClampHeight;
        [InputDouble(7, "BoltLength", "Bolt Length", 0.0, true)]
        public InputDouble m_BoltLength;
        [InputDouble(8, "BoltDiameter", "Bolt Diameter", 0.0, true)]
        public InputDouble m_BoltDiameter;
        [InputDouble(9, "ClampInsideDiameter", "Clamp Inside Diameter", 0.0, true)]
        public InputDouble m_ClampInsideDiameter;
        [InputDouble(10, "ClampOutsideDiameter", "Clamp Outside Diameter", 0.0, true)]
        public InputDouble m_ClampOutsideDiameter;
        [InputDouble(11, "BoltCenterToCenter", "Bolt Center To Center", 0.0, true)]
        public InputDouble m_BoltCenterToCenter;
        [InputDouble(12, "LugSeparation", "Lug Separation", 0.0, true)]
        public InputDouble m_LugSeparation;
        [InputDouble(13, "BoltPitch", "Bolt Pitch", 0.0, true)]
        public InputDouble m_BoltPitch;
        [InputDouble(14, "BoltLugWidth", "Bolt Lug Width", 0.0, true)]
        public InputDouble m_BoltLugWidth;
        [InputDouble(15, "NumberofBoltEars", "Number of Bolt Ears", 0.0, true)]
        public InputDouble m_NumberofBoltEars;
        [InputDouble(16, "FemaleNutHeight", "Female Nut Height", 0.0, true)]
        public InputDouble m_FemaleNutHeight;
        [InputDouble(17, "OffsetfromMechanicalJoint", "Offset from Mechanical Joint", 0.0, true)]
        public InputDouble m_OffsetfromMechanicalJoint;
        [InputDouble(18, "WidthAcrossFlats", "Width Across Flats", 0.0, true)]
        public InputDouble m_WidthAcrossFlats;
        [InputDouble(19, "Diameter", "Diameter", 0.0, true)]
        public InputDouble m_Diameter;

        //to derived from partdata
        double parClampDiameter;
        /// <summary>
        /// Each par field holds the value of its matching input, copied at the start of
        /// ConstructOutputs. A builder run without that copy would see whatever the fields last
        /// held.
        /// </summary>
        double parInsulationThickness;
        double parClampLength;
        double parClampWidth;
        double parClampHeight;
        double parBoltLength;
        double parBoltDiameter;
        double parClampInsideDiameter;
        double parClampOutsideDiameter;
        double parBoltCenterToCenter;
        double parLugSeparation;
        double parBoltPitch;
        double parBoltLugWidth;
        double parNumberofBoltEars;
        double parFemaleNutHeight;
        double parOffsetfromMechanicalJoint;
        double parWidthAcrossFlats;
        double parDiameter;
        #endregion

        #region ----Outputs----
        /// <summary>
        /// Builders add outputs to this aspect by name, beyond the declared ClampBody: UpperSup,
        /// LowSup, Stem, Handle and, for basis 431, Hinge_1.
        /// </summary>
        [SymbolOutput("ClampBody", "Clamp Body ")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Every shown builder adds both ClampBodyInsulation and ClampSupportInsulation here, even
        /// with zero insulation, by falling back to millimetre-sized placeholder solids.
        /// </summary>
        [SymbolOutput("ClampBodyInsulation", "Clamp Body Insulation")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;
        #endregion

        /// <summary>
        /// Copies all inputs into the par fields, then dispatches on PartDataBasis. Any error
        /// raised by a builder reaches the caller through the catch block.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                //get the required dimension from part
                
                parClampDiameter = m_ClampDiameter.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parClampLength = m_ClampLength.Value;
                parClampWidth = m_ClampWidth.Value;
                parClampHeight = m_ClampHeight.Value;
                parBoltLength = m_BoltLength.Value;
                parBoltDiameter = m_BoltDiameter.Value;
                parClampInsideDiameter = m_ClampInsideDiameter.Value;
                parClampOutsideDiameter = m_ClampOutsideDiameter.Value;
                parBoltCenterToCenter = m_BoltCenterToCenter.Value;
                parLugSeparation = m_LugSeparation.Value;
                parBoltPitch = m_BoltPitch.Value;
                parBoltLugWidth = m_BoltLugWidth.Value;
                parNumberofBoltEars = m_NumberofBoltEars.Value;
                parFemaleNutHeight = m_FemaleNutHeight.Value;
                parOffsetfromMechanicalJoint = m_OffsetfromMechanicalJoint.Value;
                parWidthAcrossFlats = m_WidthAcrossFlats.Value;
                parDiameter = m_Diameter.Value;
               
                //Get the connection
                SP3DConnection connection = this.OccurrenceConnection;

                // PartDataBasis comes from the IJDPipeComponent interface as a codelist. The cast
                // throws InvalidCastException if the property value is of another type.
                int partDataBasis = ((PropertyValueCodelist)partFclt.Value.GetPropertyValue("IJDPipeComponent", "PartDataBasis")).PropValue;

                switch (partDataBasis)
                {
                    // Codes 1 and 430 fall through to the same builder, so both produce identical
                    // geometry.
                    case 1:
                    case 430:
                        RunPDB1_430(connection);
                        break;
                    case 431:
                        RunPDB431(connection);
                        break;
                    case 432:
                        RunPDB432(connection);
                        break;
                    case 433:
                        RunPDB433(connection);
                        break;
                    case 434:
                        RunPDB434(connection);
                        break;
                    case 435:
                        RunPDB435(connection);
                        break;
                    case 436:
                        RunPDB436(connection);
                        break;
                    case 437:
                        RunPDB437(connection);
                        break;
                    case 438:
                        RunPDB438(connection);
                        break;
                    case 439:
                        RunPDB439(connection);
                        break;
                    case 440:
                        RunPDB440(connection);
                        break;
                    case 441:
                        RunPDB441(connection);
                        break;
                    case 2071:
                        RunPDB2071(connection);
                        break;
                    case 2079:
                        RunPDB2079(connection);
                        break;
                    case 2213:
                        RunPDB2213(connection);
                        break;
                    case 2382:
                        RunPDB2382(connection);
                        break;
                    case 2383:
                        RunPDB2383(connection);
                        break;
                    case 2384:
                        RunPDB2384(connection);
                        break;
                    case 2385:
                        RunPDB2385(connection);
                        break;
                    case 2386:
                        RunPDB2386(connection);
                        break;
                    case 3048:
                        RunPDB3048(connection);
                        break;
                    case 3049:
                        RunPDB3049(connection);
                        break;
                    case 50001:
                        RunPDB50001(connection);
                        break;
                    
                    // A basis value with no case is passed to RaisePDBNotImplementedError together
                    // with this symbol, and no outputs are added here.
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

        //Create geometry based on partdatabasis value
        private void RunPDB1_430(SP3DConnection connection)
        {
            // Draws a split ring clamp with two parallel stiffener plates, a stem and a round
            // handle across its top. The ring's open gap faces -Y.
            try
            {
                // Every dimension below is a multiple of ClampDiameter. A zero diameter would
                // collapse boltSize, the radii and the length to zero, so it is checked first.
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");
                //part dimension
                double boltSize = 0.075 * parClampDiameter;
                // Ear width equals boltSize. For ClampDiameter 0.2: boltSize = 0.015, length =
                // 2.02*0.015 + 0.015 + 0.015 = 0.0603.
                double EarDiameter = boltSize ;
                double length = 2.02 * boltSize+ EarDiameter + EarDiameter;
                // The ring runs from 0.45 to 0.55 of ClampDiameter in radius, so it straddles
                // ClampDiameter/2. For 0.2 that gives radius1 0.09 and radius2 0.11.
                double radius1 = 0.9 * parClampDiameter / 2.0;
                double radius2 = 1.1 * parClampDiameter / 2.0;
                // Half the 0.2*ClampDiameter radial band, which is 0.1*ClampDiameter. For 0.2 this
                // is 0.02, and it sets both the stiffener plate thickness and the stem offset.
                double deltaRadius = 1.0 * (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;
                double weldThickness = parClampDiameter * 0.01 * 2.0;
                // The gap is 2 percent of ClampDiameter with a floor of 0.004. ClampDiameter 0.1
                // gives 0.002, which is raised to 0.004; at 0.2 the value is exactly 0.004.
                weldThickness = weldThickness < .004 ? .004 : weldThickness;
                // shiftedRadius and alpha give sin(alpha) = (weldThickness/2)/radius1. A point at
                // angle alpha on the radius1 circle therefore sits exactly weldThickness/2 off the
                // axis plane. For 0.2: shiftedRadius ≈ 0.08998 and alpha ≈ 0.0222 rad.
                double shiftedRadius = Math.Sqrt((radius1 * radius1) - ((weldThickness * 0.5) * (weldThickness * 0.5)));
                double alpha = Math.Atan((weldThickness * 0.5) / shiftedRadius);
                double angle = alpha * 2.0;
                // Stem length: it spans both plates (2*deltaRadius), the gap and a further
                // 4*boltSize above the upper plate. For 0.2: 0.06 + 0.04 + 0.004 = 0.104.
                double width = boltSize * 4.0 + deltaRadius * 2 + weldThickness;
                // How far the plates reach out along -Y, measured from the radius1 plane past the
                // outer ring face plus 4*boltSize. For 0.2: about 0.02 + 0.06 = 0.08.
                double offset = Math.Cos(alpha) * (radius2 - radius1) + boltSize * 4.0;
                // Handle length along X, 4*boltSize (0.06 for ClampDiameter 0.2).
                double height = boltSize * 4.0;
                // Revolving through 2π minus twice alpha leaves an open wedge whose chord at
                // radius1 equals weldThickness. The stiffener plates flank that opening.
                double alpha1 = 2 * Math.PI - angle;
                Collection<Position> clampProfile = new Collection<Position>();

                //define the profile points and revolve it.
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                // Closed section in the plane at angle alpha. It spans radius1 to radius2 only on
                // the two ear strips, each EarDiameter wide at the ends; between them the inner
                // face steps out to ClampDiameter/2. For 0.2 the strips are 0.015 wide and the
                // middle is 0.0303 wide.
                clampProfile.Add(new Position(-length / 2, -radius2 * Math.Cos(alpha), (radius2) * Math.Sin(alpha)));
                clampProfile.Add(new Position(length / 2, -radius2 * Math.Cos(alpha), (radius2) * Math.Sin(alpha)));
                clampProfile.Add(new Position(length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(length / 2 - EarDiameter, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(length / 2 - EarDiameter, -parClampDiameter / 2 * Math.Cos(alpha), (parClampDiameter / 2) * Math.Sin(alpha)));
                clampProfile.Add(new Position(-length / 2 + EarDiameter, -parClampDiameter / 2 * Math.Cos(alpha), (parClampDiameter / 2) * Math.Sin(alpha)));
                clampProfile.Add(new Position(-length / 2 + EarDiameter, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                // Revolving about the -X axis through the origin, starting from the alpha-tilted
                // profile, sweeps the section round to -alpha. This leaves the gap centred on -Y.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(clampProfile), new Vector(-1.0, 0.0, 0.0), new Position(0, 0, 0), alpha1, true));

                //define the profile and projection for the upperstiffner.
                clampProfile.Clear();
                // Upper plate section: a rectangle in the plane Y = -radius1*cos(alpha), running
                // from z = weldThickness/2 up by deltaRadius across the full clamp length.
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2 + deltaRadius));
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2 + deltaRadius));
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                // Extruding the section along -Y by offset turns it into a plate that reaches from
                // the inner ring surface past the outer one.
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(clampProfile), new Vector(0.0, -1.0, 0.0), offset, true));

                //define the profile and projection for the lowerstiffner.
                clampProfile.Clear();
                // Mirror of the upper plate below z = 0. Together the two plates keep the
                // weldThickness opening between them.
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), -weldThickness / 2));
                clampProfile.Add(new Position(length / 2, -radius1 * Math.Cos(alpha), -weldThickness / 2));
                clampProfile.Add(new Position(length / 2, -radius1 * Math.Cos(alpha), -weldThickness / 2 - deltaRadius));
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), -weldThickness / 2 - deltaRadius));
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), -weldThickness / 2));
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(clampProfile), new Vector(0.0, -1.0, 0.0), offset, true));

                //create the stem and handle
                Position Pos1 = new Position(0, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5, -Math.Sin(alpha) * radius1 - deltaRadius);
                // The stem starts at the underside of the lower plate, because sin(alpha)*radius1
                // equals weldThickness/2. Its Y lies halfway along the plate's reach outside
                // deltaRadius. It rises by width, ending 4*boltSize above the upper plate.
                Position pos2 = new Position(Pos1.X, Pos1.Y, Pos1.Z + width);
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(Pos1, pos2, boltSize, true));

                // Pos1 and pos2 are reused. The handle lies along X, centred on the stem axis at
                // the stem's top end, spanning height.
                Pos1.Set(-height / 2, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5, -Math.Sin(alpha) * radius1 - deltaRadius + width);
                pos2.Set(height / 2, Pos1.Y, Pos1.Z);
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateCylinder(Pos1, pos2, boltSize, true));

                //Create the insulation
                double insulationDiameter = 2 * Math.Max(boltSize, (0.06 * parClampDiameter)) + 2.1 * radius2 + 2 * parInsulationThickness;
                // For ClampDiameter 0.2, boltSize 0.015 beats 0.06*0.2 = 0.012, so with insulation
                // 0.025 the diameter is 0.03 + 2.1*0.11 + 0.05 = 0.311. The cylinder runs along X,
                // extended by the insulation thickness at each end.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    Pos1.Set(-length / 2 - parInsulationThickness, 0, 0);
                    pos2.Set(length / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    // With insulation thickness at or below 0.000001, a 2 mm long, 0.001 wide
                    // cylinder at the origin stands in, so the output name is still added.
                    Pos1.Set(-0.001, 0, 0);
                    pos2.Set(0.001, 0, 0);
                    insulationDiameter = 0.001;
                }

                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(Pos1, pos2, insulationDiameter, true));

                //Parameters of clamp support insulation is not defined yet so doing an approx
                double weldThickness1 = parClampDiameter * 0.01 * 2.0;
                // This copy of the gap width has no 0.004 floor, so below ClampDiameter 0.2 it is
                // thinner than weldThickness. offset1 uses 0.1*ClampDiameter, which matches
                // deltaRadius in this routine.
                double width1 = length + 2 * parInsulationThickness;
                double offset1 = boltSize * 4.0 + parInsulationThickness + (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;
                double height1 = deltaRadius * 2 + 2 * parInsulationThickness + weldThickness1;

                // The box spans the clamp length plus insulation along X and runs from the pipe
                // surface at -ClampDiameter/2 outward by offset1. Vertically it covers the plates
                // plus 4.5*boltSize to reach the handle. For 0.2 with insulation 0.025: x
                // ±0.05515, y -0.1 to -0.205, z -0.047 to 0.1145.
                Pos1.Set(-width1 / 2, -parClampDiameter / 2 , -height1 / 2);
                pos2.Set(width1 / 2, -parClampDiameter / 2 - offset1, height1 / 2 + boltSize * 4.5);
                //create a volume for insulation aspect.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    // Zero insulation swaps the box for a 2 mm cube at the origin, so
                    // ClampSupportInsulation is always added.
                    Pos1.Set(-0.001, -0.001, -0.001);
                    pos2.Set(0.001, 0.001, 0.001);
                }
                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(Pos1, pos2));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //Create geometry based on partdatabasis value
        private void RunPDB431(SP3DConnection connection)
        {
            // Same ring and plates as RunPDB1_430, but with a heavier bolt, a thicker ring and
            // plates, a hinge opposite the gap, and a flat handle plate in place of the round
            // handle.
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");
                //part dimension
                double boltSize = 0.085 * parClampDiameter;
                // For ClampDiameter 0.2: boltSize = 0.017, and length = 2.02*0.017 + 0.034 ≈
                // 0.0683.
                double EarDiameter = boltSize ;
                double length = 2.02 * boltSize + EarDiameter + EarDiameter;
                double radius1 = 0.9 * parClampDiameter / 2.0;
                // The outer radius grows to 0.605*ClampDiameter and deltaRadius to
                // 0.11*ClampDiameter. For 0.2 these are 0.121 and 0.022, so offset ≈ 0.031 + 0.068
                // = 0.099.
                double radius2 = 1.21 * parClampDiameter / 2.0;
                double deltaRadius = 1.1 * (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2;
                double weldThickness = parClampDiameter * 0.01 * 2.0;
                weldThickness = weldThickness < .004 ? .004 : weldThickness;
                double shiftedRadius = Math.Sqrt((radius1 * radius1) - ((weldThickness * 0.5) * (weldThickness * 0.5)));
                double alpha = Math.Atan((weldThickness * 0.5) / shiftedRadius);
                double angle = alpha * 2.0;
                double width = boltSize * 4.0 + deltaRadius * 2 + weldThickness;
                double offset = Math.Cos(alpha) * (radius2 - radius1) + boltSize * 4.0;
                double alpha1 = 2 * Math.PI - angle;
                Collection<Position> clampProfile = new Collection<Position>();

                //define the profile points and revolve it.
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(-length / 2, -radius2 * Math.Cos(alpha), (radius2) * Math.Sin(alpha)));
                clampProfile.Add(new Position(length / 2, -radius2 * Math.Cos(alpha), (radius2) * Math.Sin(alpha)));
                clampProfile.Add(new Position(length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(length / 2 - EarDiameter, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(length / 2 - EarDiameter, -(parClampDiameter / 2) * Math.Cos(alpha), (parClampDiameter / 2) * Math.Sin(alpha)));
                clampProfile.Add(new Position(-(length / 2) + EarDiameter, -parClampDiameter / 2 * Math.Cos(alpha), (parClampDiameter / 2) * Math.Sin(alpha)));
                clampProfile.Add(new Position(-(length / 2) + EarDiameter, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                // Same revolution as the other routine; the open wedge at -Y still has a chord of
                // weldThickness at radius1.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(clampProfile), new Vector(-1.0, 0.0, 0.0), new Position(0, 0, 0), alpha1, true));

                //define the profile and projection for the upperstiffner.
                clampProfile.Clear();
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                clampProfile.Add(new Position(length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2 + deltaRadius));
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2 + deltaRadius));
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), weldThickness / 2));
                m_Physical.Outputs.Add("UpperSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(clampProfile), new Vector(0.0, -1.0, 0.0), offset, true));

                //define the profile and projection for the lowerstiffner.
                clampProfile.Clear();
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), -weldThickness / 2));
                clampProfile.Add(new Position(length / 2, -radius1 * Math.Cos(alpha), -weldThickness / 2));
                clampProfile.Add(new Position(length / 2, -radius1 * Math.Cos(alpha), -weldThickness / 2 - deltaRadius));
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), -weldThickness / 2 - deltaRadius));
                clampProfile.Add(new Position(-length / 2, -radius1 * Math.Cos(alpha), -weldThickness / 2));
                m_Physical.Outputs.Add("LowSup", Graphics3D.CreateProjection(Graphics3D.CreateLineString(clampProfile), new Vector(0.0, -1.0, 0.0), offset, true));

                //create the hinge
                Position Pos1 = new Position(-length / 2, radius2, 0);
                // The hinge is a cylinder along X at Y = +radius2, diametrically opposite the gap,
                // sized 2*boltSize and spanning the clamp length.
                Position pos2 = new Position(length / 2, radius2, 0);
                m_Physical.Outputs.Add("Hinge_1", Graphics3D.CreateCylinder(Pos1, pos2, 2 * boltSize, true));

                //create the stem.
                Pos1.Set(0, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5, -Math.Sin(alpha) * radius1 - deltaRadius);
                // Same start and length as the other routine's stem, so the stem top is 4*boltSize
                // above the upper plate, but it is thicker at 1.5*boltSize.
                pos2.Set(Pos1.X, Pos1.Y, Pos1.Z + width);
                m_Physical.Outputs.Add("Stem", Graphics3D.CreateCylinder(Pos1, pos2, 1.5 * boltSize, true));
                
                //create the handle
                Collection<ICurve> handleCurve = new Collection<ICurve>();
                // The eight lines form one closed outline in the plane x = -boltSize, each line
                // starting where the previous one ends. Offsets are in boltSize from the stem axis
                // in Y and from the upper plate's top face in Z, since -sin(alpha)*radius1 equals
                // -weldThickness/2. A neck ±1.5 wide, from -0.1 to 3.6 high, flares to ±3 wide
                // from 5 to 7.5.
                Line3d line1 = Graphics3D.CreateLine(new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 + 1.5*boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness - 0.1 * boltSize),
                    new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 + 1.5 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 3.6 * boltSize));
                handleCurve.Add(line1);
                Line3d line2 = Graphics3D.CreateLine(new Position(- 1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 + 1.5 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 3.6 * boltSize),
                    new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 + 3 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 5 * boltSize));
                handleCurve.Add(line2);
                Line3d line3 = Graphics3D.CreateLine(new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 + 3 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 5 * boltSize),
                    new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 + 3 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 7.5 * boltSize));
                handleCurve.Add(line3);
                Line3d line4 = Graphics3D.CreateLine(new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 + 3 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 7.5 * boltSize),
                    new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 - 3 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 7.5 * boltSize));
                handleCurve.Add(line4);
                Line3d line5 = Graphics3D.CreateLine(new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 - 3 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 7.5 * boltSize),
                    new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 - 3 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 5 * boltSize));
                handleCurve.Add(line5);
                Line3d line6 = Graphics3D.CreateLine(new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 - 3 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 5 * boltSize),
                    new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 - 1.5 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 3.6 * boltSize));
                handleCurve.Add(line6);
                Line3d line7 = Graphics3D.CreateLine(new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 - 1.5 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness + 3.6 * boltSize),
                    new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 - 1.5 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness - 0.1 * boltSize));
                handleCurve.Add(line7);
                Line3d line8 = Graphics3D.CreateLine(new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 - 1.5 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness - 0.1 * boltSize),
                    new Position(-1 * boltSize, -radius2 * Math.Cos(alpha) - (offset - deltaRadius) * 0.5 + 1.5 * boltSize, -Math.Sin(alpha) * radius1 + deltaRadius + weldThickness - 0.1 * boltSize));
                handleCurve.Add(line8);
                // Extruding by 2*boltSize along +X centres the handle plate on x = 0, spanning
                // -boltSize to +boltSize. The neck dips 0.1*boltSize below the plate top,
                // overlapping the stem.
                m_Physical.Outputs.Add("Handle", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(handleCurve), new Vector(1.0, 0.0, 0.0), 2 * boltSize , true));

                //Create the insulation
                double insulationDiameter = 2 * Math.Max(boltSize, (0.06 * parClampDiameter)) + 2.1 * radius2 + 2 * parInsulationThickness;
                // Same body insulation rule as RunPDB1_430, but radius2 is larger here. For 0.2
                // with insulation 0.025: 2*0.017 + 2.1*0.121 + 0.05 ≈ 0.3381.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    Pos1.Set(-length / 2 - parInsulationThickness, 0, 0);
                    pos2.Set(length / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    Pos1.Set(-0.001, 0, 0);
                    pos2.Set(0.001, 0, 0);
                    insulationDiameter = 0.001;
                }

                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(Pos1, pos2, insulationDiameter, true));
                // The support box starts 0.3*ClampDiameter below the axis and reaches out by the
                // plates plus insulation. In Z it spans from radius2 at 20 degrees (converted to
                // radians here) below the axis plane, up to the handle top at 7.5*boltSize, padded
                // by the insulation thickness on every side.
                Pos1.Set(-length / 2 - parInsulationThickness, -0.3 * parClampDiameter, -radius2 * Math.Sin(20.0 / 180 * Math.PI) - parInsulationThickness);
                pos2.Set(length / 2 + parInsulationThickness, -parClampDiameter / 2 - (boltSize * 4.0 + parInsulationThickness + (1.1 * parClampDiameter - 0.9 * parClampDiameter) / 2), -Math.Sin(20.0 / 180 * Math.PI) * radius2 + deltaRadius + weldThickness + 7.5 * boltSize + parInsulationThickness);
                //create a volume for insulation aspect.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.000001))
                {
                    // With no insulation, the 2 mm cube placeholder replaces the box so the output
                    // still exists.
                    Pos1.Set(-0.001, -0.001, -0.001);
                    pos2.Set(0.001, 0.001, 0.001);
                }
                m_Insulation.Outputs.Add("ClampSupportInsulation", Graphics3D.CreateBox(Pos1, pos2));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
