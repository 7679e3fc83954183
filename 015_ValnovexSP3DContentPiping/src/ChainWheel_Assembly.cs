/*
 * Builds the physical 3D shape of a chain wheel operator from catalog dimensions: a grooved
 * sprocket rim, three spokes, a chain made of two straight cylinders and two half-torus bends, two
 * guide arms with guide cylinders, a guide base cylinder and a projected connecting plate.
 * ConstructOutputs copies the eight numeric inputs into private fields, reads the part's
 * DimensionalBasis and hands control to one of three RunPDB methods. Each of those methods reads
 * the fields and adds named solids to the Physical aspect. The methods share proportions but
 * differ in which inputs they use, where along Y the assembly sits and whether the chain hangs
 * toward positive or negative Z. RunPDB97 and RunPDB98 may overwrite the rim width field and
 * RunPDB99 always does, so the fields must be reloaded from the inputs before every dispatch, as
 * ConstructOutputs does.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Symbol definition whose geometry is rebuilt from the inputs each time ConstructOutputs runs.
    /// Which outputs are added depends on the dimensional basis chosen at run time.
    /// </summary>
    [SymbolVersion("1.0.0.0")]
    [CacheOption(CacheOptionType.NonCached)]
    [VariableOutputs]
    public class ChainWheelAsm : CustomSymbolDefinition
    {
        /// <summary>
        /// Calls the common symbol function loader once per instance, before any outputs are
        /// constructed.
        /// </summary>
        public ChainWheelAsm()
        {
            CommonSymbolFunctionLoader.Load();
        }

        #region  " CatalogPart Inputs "

        /// <summary>
        /// Input 1 is the catalog part. ConstructOutputs casts it to ValveOperator to read its
        /// DimensionalBasis, so a part of any other type fails at that cast.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// Inputs 2 to 8 each default to 0. The string name given here is also the name passed to
        /// UtilityFunctions.CheckParameterForZeroValues by the RunPDB methods.
        /// </summary>
        [InputDouble(2, "SprocketRimOutsideDia", "Sprocket Rim Outside Diameter", 0, true)]
        public InputDouble m_SprocketRimOutsideDia;

        [InputDouble(3, "SprocketRimWidth", "Sprocket Rim Width", 0, true)]
        public InputDouble m_SprocketRimWidth;

        /// <summary>
        /// Read only by RunPDB97 and RunPDB98, where it sets both the chain length and the height
        /// of the guide cylinders.
        /// </summary>
        [InputDouble(4, "Height", "Height of ChainWheel Assembly", 0, true)]
        public InputDouble m_Height;

        [InputDouble(5, "Width", "Width of Chainwheel Assembly", 0, true)]
        public InputDouble m_Width;

        /// <summary>
        /// Read only by RunPDB99, which combines it with ChainwheelCentoGuideBot to get the length
        /// of the chain.
        /// </summary>
        [InputDouble(6, "SprocketRimOutsideRadius", "Sprocket Rim Outside Radius", 0, true)]
        public InputDouble m_SprocketRimOutsideRadius;

        [InputDouble(7, "ChainwheelCentoGuideBot", "Chainwheel Center to Guide Bottom", 0, true)]
        public InputDouble m_ChainwheelCentoGuideBot;

        /// <summary>
        /// Read only by RunPDB99. There it sets the rim width, and the rim's centre ends up this
        /// far from the origin along negative Y.
        /// </summary>
        [InputDouble(8, "BasetoSprocketCenter", "Base to Sprocket Center", 0, true)]
        public InputDouble m_BasetoSprocketCenter;

        #endregion

        #region  " Symbol constant parameters "

        /// <summary>
        /// Working copies of the inputs, refilled by ConstructOutputs on every call.
        /// parSprocketRimWidth is the only one that the RunPDB methods write back to, so its value
        /// after a call may differ from the input value.
        /// </summary>
        double parSprocketRimOutSideDia;
        double parSprocketRimWidth;
        double parHeight;
        double parWidth;
        double parSprocketRimOutsideRadius;
        double parChainwheelCentoGuideBot;
        double parBasetoSprocketCenter;

        #endregion

        #region  " Symbol Outputs "

        /// <summary>
        /// Outputs declared on the Physical aspect. The RunPDB methods also add outputs under names
        /// not listed here, such as LeftHangingChain, RightHangingChain, "Chain at Bottom", "Left
        /// Guide Arm 1" and "Right Guide Arm 1".
        /// </summary>
        [SymbolOutput("RightGuideArm", "Right side Guide Arm")]
        [SymbolOutput("SpokeCyl2", "Spoke Cylinder 2")]
        [SymbolOutput("SpokeCyl3", "Spoke Cylinder 3")]
        [SymbolOutput("Chain", "Chain")]
        [SymbolOutput("LeftGuideArm", "Left side Guide Arm")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("LeftGuideCyl", "Left Guide Cylinder")]
        [SymbolOutput("RightGuideCyl", "Right Guide Cylinder")]
        [SymbolOutput("GuideBaseCyl", "Guide Base Cylinder")]
        [SymbolOutput("ConnectingShafts", "Part Connecting Base Cylinder to Arms")]
        [SymbolOutput("SmallCyl", "Small Cylinder on Base Cylinder")]
        [SymbolOutput("SprocketRim", "Sprocket Rim")]
        [SymbolOutput("SpokeCyl1", "Spoke Cylinder 1")]
        public AspectDefinition m_Physical; 
        #endregion

        /// <summary>
        /// Entry point for building the geometry. The inputs are copied to fields first, because
        /// the RunPDB methods read only the fields.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Get PDB parameters
                parSprocketRimOutSideDia = m_SprocketRimOutsideDia.Value;
                parSprocketRimWidth = m_SprocketRimWidth.Value;
                parHeight = m_Height.Value;
                parWidth = m_Width.Value;
                parSprocketRimOutsideRadius = m_SprocketRimOutsideRadius.Value;
                parChainwheelCentoGuideBot = m_ChainwheelCentoGuideBot.Value;
                parBasetoSprocketCenter = m_BasetoSprocketCenter.Value;

                // An explicit cast, so a catalog part that is not a ValveOperator raises
                // InvalidCastException here. That exception then reaches the catch block below.
                ValveOperator valveOperator = (ValveOperator)partFclt.Value;
                SP3DConnection connection = this.OccurrenceConnection;

                int pdbValue = valveOperator.DimensionalBasis;

                // Selects one of three layouts by the part's dimensional basis code, and only one
                // branch runs per call.
                switch (pdbValue)
                {
                    case 97:        //a
                        RunPDB97(valveOperator, connection);
                        break;
                    case 98:        //b
                        RunPDB98(valveOperator, connection);
                        break;
                    case 99:        //c
                        RunPDB99(valveOperator, connection);
                        break;
                    // Any other code is passed to UtilityFunctions.RaisePDBNotImplementedError,
                    // and none of the RunPDB methods runs.
                    default:
                        {
                            UtilityFunctions.RaisePDBNotImplementedError(this, pdbValue);
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Layout for basis 99. The assembly lies along negative Y and ends at the origin, and the
        /// chain hangs toward positive Z. It is the only layout that adds SmallCyl and the only one
        /// that derives the rim width instead of reading it.
        /// </summary>
        private void RunPDB99(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                // Only the rim diameter is named for the zero check. Width and rim width are not
                // checked here, because the rim width is computed on the next line.
                UtilityFunctions.CheckParameterForZeroValues(this,
                                                             "SprocketRimOutsideDia");
                // Rim width is twice the gap between Width and BasetoSprocketCenter. For example,
                // Width 0.4 and BasetoSprocketCenter 0.3 give 0.2, and the rim then spans Y from
                // -0.4 to -0.2 with its centre at -0.3, the negative of BasetoSprocketCenter.
                parSprocketRimWidth = 2 * (parWidth - parBasetoSprocketCenter);
                double rimThickness, midRimThickness, midSpokeDia, cDia,xlength,armDia;


                // Derived proportions. With diameter 0.6 and rim width 0.2, rim thickness is 0.06,
                // groove size 0.05, base diameter 0.2 and small cylinder diameter about 0.067.
                rimThickness = parSprocketRimOutSideDia / 10;
                midRimThickness = parSprocketRimWidth / 4;
                cDia = parSprocketRimOutSideDia / 3;
                midSpokeDia = cDia / 3;
                // xlength is a tenth of Width and armDia is the remaining 0.9 of Width. With Width
                // 0.4 these are 0.04 and 0.36. Both are used as Y distances below.
                xlength = parWidth / 10;
                armDia = parWidth - xlength;

                // Half cross-section of the rim in the XY plane. Its outer edge is at radius R
                // (half the diameter) and its inner edge at R minus the rim thickness. A square
                // groove, midRimThickness deep and wide, is cut into the outer face at mid-width.
                Collection<Position> points = new Collection<Position>();
                points.Add(new Position(parSprocketRimOutSideDia / 2 - rimThickness, -parWidth, 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2, -parWidth, 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2, -parWidth + (parSprocketRimWidth / 2 - midRimThickness / 2), 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2 - midRimThickness, -parWidth + (parSprocketRimWidth / 2 - midRimThickness / 2), 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2 - midRimThickness, -parWidth + (parSprocketRimWidth / 2 + midRimThickness / 2), 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2, -parWidth + (parSprocketRimWidth / 2 + midRimThickness / 2), 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2, -parWidth + parSprocketRimWidth, 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2 - rimThickness, -parWidth + parSprocketRimWidth, 0));
                // Repeats the first point so that the outline is closed before it is revolved.
                points.Add(new Position(parSprocketRimOutSideDia / 2 - rimThickness, -parWidth, 0));


                LineString3d lineString = Graphics3D.CreateLineString(points);
                // A full 2π turn about a Y-parallel axis through the rim's mid-width turns the
                // profile into a ring with a groove around its outside.
                m_Physical.Outputs.Add("SprocketRim", Graphics3D.CreateRevolution(lineString, new Vector(0, 1, 0), new Position(0, 
                                                     -parWidth + parSprocketRimWidth / 2, 0), 2 * Math.PI, true));
                // Spokes are half the rim width thick and run from the hub axis to the rim's inner
                // radius, R minus the rim thickness.
                double spokeDiameter = parSprocketRimWidth / 2;
                Position s = new Position(0, -parWidth + parSprocketRimWidth / 2, 0);
                Position e = new Position(0, -parWidth + parSprocketRimWidth / 2,
                    (-1) * (parSprocketRimOutSideDia / 2 - rimThickness));
                m_Physical.Outputs.Add("SpokeCyl1", Graphics3D.CreateCylinder(s, e, spokeDiameter, true));
                s.Set(0, -parWidth + parSprocketRimWidth / 2, 0);
                // Spoke 1 points to negative Z, and spokes 2 and 3 end at ±cos30 in X and +sin30
                // in Z, so the three spokes are 120° apart. For an inner radius of 0.24, spoke 2
                // ends at X about 0.208 and Z 0.12.
                e.Set((parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Cos((30 * Math.PI) / 180), -parWidth + parSprocketRimWidth / 2,
                    (1) * (parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Sin((30 * Math.PI) / 180));
                m_Physical.Outputs.Add("SpokeCyl2", Graphics3D.CreateCylinder(s, e, spokeDiameter, true));

                s.Set(0, -parWidth + parSprocketRimWidth / 2, 0);
                e.Set(-(parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Cos((30 * Math.PI) / 180), -parWidth + parSprocketRimWidth / 2,
                    (parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Sin((30 * Math.PI) / 180));
                m_Physical.Outputs.Add("SpokeCyl3", Graphics3D.CreateCylinder(s, e, spokeDiameter, true)); 

                
              
                // Output of Left Hanging Chain as Cylinder

                double lengthOfHangingChain = 2 * (parSprocketRimOutsideRadius + parChainwheelCentoGuideBot);
                // Z at which the straight chain runs end: twice the sum of the rim radius and
                // ChainwheelCentoGuideBot, less half the diameter. For example, radius 0.3,
                // ChainwheelCentoGuideBot 0.7 and diameter 0.6 give 2.0 − 0.3 = 1.7.
                double circcenToGuideBot = lengthOfHangingChain - parSprocketRimOutSideDia / 2;
                s.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), -parWidth + parSprocketRimWidth / 2, 0);
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), -parWidth + parSprocketRimWidth / 2, circcenToGuideBot);
                // The chain cylinders lie at X = ±(R − midRimThickness/2), the centre of the rim
                // groove. Their diameter equals the groove width, so the chain sits in the groove.
                m_Physical.Outputs.Add("LeftHangingChain", Graphics3D.CreateCylinder(s, e, midRimThickness, true));
               
                // Output of Right Hanging Chain as a Cylinder
                s.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, -parWidth + parSprocketRimWidth / 2, 0);
                e.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, -parWidth + parSprocketRimWidth / 2, circcenToGuideBot);
                m_Physical.Outputs.Add("RightHangingChain", Graphics3D.CreateCylinder(s, e, midRimThickness, true));


                // Output for Chain as a revolution
                Circle3d circle3D = Graphics3D.CreateCircle(new Position(parSprocketRimOutSideDia / 2 - midRimThickness / 2,
                    -parWidth + parSprocketRimWidth / 2, 0), new Vector(0, 0, 1), midRimThickness / 2);
                // A circle of half the groove width, centred on the groove, is swept through π
                // about the rim axis. This gives a half torus for the chain's turn around the
                // wheel.
                m_Physical.Outputs.Add("Chain", Graphics3D.CreateRevolution(circle3D, new Vector(0, 1, 0), new Position(0, -parWidth + parSprocketRimWidth / 2, 0), Math.PI, true));
                // Output for circle at bottom
               
                circle3D = Graphics3D.CreateCircle(new Position(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2),
                    -parWidth + parSprocketRimWidth / 2, circcenToGuideBot), new Vector(0, 0, 1), midRimThickness / 2);
                // The same half-torus sweep is repeated at the lower end of the chain runs, at Z =
                // circcenToGuideBot.
                m_Physical.Outputs.Add("Chain at Bottom", Graphics3D.CreateRevolution(circle3D, new Vector(0, 1, 0), new Position(0, -parWidth + parSprocketRimWidth / 2, circcenToGuideBot), Math.PI, true));

               
                
                // Output for Left side Guide Arm
                double leftArmDia = (parWidth - xlength) / 5;
                // Arm diameter is a fifth of armDia (0.18 of Width), and the guide square is two
                // arm diameters. With Width 0.4 these are 0.072 and 0.144.
                double squareLength = 2 * leftArmDia;
                // Each guide arm runs from above the guide base, at Z = cDia, out to the chain
                // line. There it ends half a square length below ChainwheelCentoGuideBot, which is
                // the mid-height of the guide cylinder added below.
                s.Set(-(1.5 * cDia / 5 - leftArmDia / 2), -parWidth + ((0.6 * armDia) + leftArmDia / 2), cDia / 2 + cDia / 2);
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), -parWidth + (0.6 * armDia + leftArmDia / 2), (parChainwheelCentoGuideBot - squareLength / 2));
                m_Physical.Outputs.Add("LeftGuideArm", Graphics3D.CreateCylinder(s, e, leftArmDia, true));
                // Second arm segment. It runs along Y at the same X and Z, from just past the
                // first segment to the far face of the rim.
                s.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), -parWidth + ((0.6 * armDia) + leftArmDia), (parChainwheelCentoGuideBot - squareLength / 2));
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), -parWidth + parSprocketRimWidth, (parChainwheelCentoGuideBot - squareLength / 2));
                m_Physical.Outputs.Add("Left Guide Arm 1", Graphics3D.CreateCylinder(s, e, leftArmDia, true));


                // output for Right Side Guide Arm
               
                s.Set((1.5 * cDia / 5 - leftArmDia / 2), -parWidth + ((0.6 * armDia) + leftArmDia / 2), cDia / 2 + cDia / 2);
                // Mirror image in X of the left arm, using the same sizes.
                e.Set((parSprocketRimOutSideDia / 2 - midRimThickness / 2), -parWidth + (0.6 * armDia + leftArmDia / 2), (parChainwheelCentoGuideBot - squareLength / 2));
                m_Physical.Outputs.Add("RightGuideArm", Graphics3D.CreateCylinder(s, e, leftArmDia, true));
                s.Set((parSprocketRimOutSideDia / 2 - midRimThickness / 2), -parWidth + ((0.6 * armDia) + leftArmDia), (parChainwheelCentoGuideBot - squareLength / 2));
                e.Set((parSprocketRimOutSideDia / 2 - midRimThickness / 2), -parWidth + parSprocketRimWidth, (parChainwheelCentoGuideBot - squareLength / 2));
                m_Physical.Outputs.Add("Right Guide Arm 1", Graphics3D.CreateCylinder(s, e, leftArmDia, true));
               
                // Output for Left side Guide Cylinder

                double leftGuideDia = parSprocketRimWidth;
                // Guide cylinders lie on the chain line and are as wide as the rim. They run down
                // along Z from ChainwheelCentoGuideBot by one square length.
                s.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), -parWidth + parSprocketRimWidth / 2, parChainwheelCentoGuideBot);
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), -parWidth + parSprocketRimWidth / 2, (parChainwheelCentoGuideBot - squareLength));
                m_Physical.Outputs.Add("LeftGuideCyl", Graphics3D.CreateCylinder(s, e, leftGuideDia, true));

                // Output for Right Side Guide Cylinder
                s.Set( parSprocketRimOutSideDia / 2 - midRimThickness / 2, -parWidth + parSprocketRimWidth / 2, parChainwheelCentoGuideBot);
                e.Set( parSprocketRimOutSideDia / 2 - midRimThickness / 2, -parWidth + parSprocketRimWidth / 2, (parChainwheelCentoGuideBot - squareLength));
                m_Physical.Outputs.Add("RightGuideCyl", Graphics3D.CreateCylinder(s, e, leftGuideDia, true));
                
                // Output as a Cylinder for Guide Base

                m_Physical.Outputs.Add("GuideBaseCyl", Graphics3D.CreateCylinder(new Position(0, -parWidth, 0),
                new Position(0, -xlength, 0), cDia, true));

                // output as a Projection for part connecting Base Cylinder to Arms
                double smallCyldist = 0.8 * cDia / 2;
                // The connecting plate's top edge is 0.4·cDia up and its bottom edge is at
                // 0.9·cDia plus one arm diameter. With cDia 0.2 and arm 0.072, these are 0.08 and
                // 0.252.
                double connectDist = 0.8 * cDia / 2 + cDia / 2 + leftArmDia;
                // The point list is reused for the plate outline, so it must be cleared of the rim
                // profile first.
                points.Clear();
                // Trapezoid in the XZ plane: ±cDia/5 wide at the small distance and ±1.5·cDia/5
                // wide at the connect distance. Several points are listed twice.
                points.Add(new Position(-cDia / 5, -parWidth + 0.6 * armDia, smallCyldist));
                points.Add(new Position(cDia / 5, -parWidth + 0.6 * armDia, smallCyldist));
                points.Add(new Position(cDia / 5, -parWidth + 0.6 * armDia, smallCyldist));
                points.Add(new Position(1.5 * cDia / 5, -parWidth + 0.6 * armDia, connectDist));
                points.Add(new Position(1.5 * cDia / 5, -parWidth + 0.6 * armDia, connectDist));
                points.Add(new Position(-1.5 * cDia / 5, -parWidth + 0.6 * armDia, connectDist));
                points.Add(new Position(-1.5 * cDia / 5, -parWidth + 0.6 * armDia, connectDist));
                points.Add(new Position(-cDia / 5, -parWidth + 0.6 * armDia, smallCyldist));
                points.Add(new Position(-cDia / 5, -parWidth + 0.6 * armDia, smallCyldist));
                lineString = Graphics3D.CreateLineString(points);
                // The outline is extruded along +Y by one arm diameter to make the solid plate.
                m_Physical.Outputs.Add("ConnectingShafts", Graphics3D.CreateProjection(lineString, new Vector(0, 1, 0), leftArmDia, true));

                // output as cylinder for Small Cyliner
                s.Set(0, -parWidth + (parWidth - xlength), 0);
                // Short cylinder from Y = −xlength to the origin. It continues the guide base
                // cylinder, which runs from Y = −Width to −xlength.
                e.Set(0, 0, 0);
                m_Physical.Outputs.Add("SmallCyl", Graphics3D.CreateCylinder(s, e, midSpokeDia, true));
                
             
            }
            catch (System.Exception ex)
            {
                throw ex;
            }


        }



        /// <summary>
        /// Layout for basis 98. The assembly runs along positive Y from the origin, and nearly
        /// every Z coordinate is multiplied by i, so the chain, arms, guides and plate hang toward
        /// negative Z.
        /// </summary>
        private void RunPDB98(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                // Rim width and width are checked for zero values before any geometry is built.
                UtilityFunctions.CheckParameterForZeroValues(this,
                                                             "SprocketRimWidth",
                                                             "Width");

                int i = -1;      // for changing negative to positive
                // When the rim width is equal to 0.000001 according to
                // UtilityFunctions.CompareDoubleEqualTo, it is replaced by a tenth of Width. For
                // example, Width 0.5 gives a rim width of 0.05.
                if (UtilityFunctions.CompareDoubleEqualTo(parSprocketRimWidth, 0.000001))
                    parSprocketRimWidth = parWidth / 10;
                double rimThickness, midRimThickness, cDia;

                // Initializing variables
                rimThickness = parSprocketRimOutSideDia / 10;
                // These proportions are the same as in the other layouts: groove a quarter of the
                // rim width and base diameter a third of the rim diameter.
                midRimThickness = parSprocketRimWidth / 4;
                cDia = parSprocketRimOutSideDia / 3;
                // end of variable initialization


                Collection<Position> points = new Collection<Position>();
                // Same grooved rim profile as RunPDB99, but it starts at Y = 0 and spans up to the
                // rim width.
                points.Add(new Position(0 + parSprocketRimOutSideDia / 2 - rimThickness, 0, 0));
                points.Add(new Position(0 + parSprocketRimOutSideDia / 2, 0, 0));
                points.Add(new Position(0 + parSprocketRimOutSideDia / 2, 0 + (parSprocketRimWidth / 2 - midRimThickness / 2), 0));
                points.Add(new Position(0 + parSprocketRimOutSideDia / 2 - midRimThickness, 0 + (parSprocketRimWidth / 2 - midRimThickness / 2), 0));
                points.Add(new Position(0 + parSprocketRimOutSideDia / 2 - midRimThickness, 0 + (parSprocketRimWidth / 2 + midRimThickness / 2), 0));
                points.Add(new Position(0 + parSprocketRimOutSideDia / 2, 0 + (parSprocketRimWidth / 2 + midRimThickness / 2), 0));
                points.Add(new Position(0 + parSprocketRimOutSideDia / 2, 0 + parSprocketRimWidth, 0));
                points.Add(new Position(0 + parSprocketRimOutSideDia / 2 - rimThickness, 0 + parSprocketRimWidth, 0));
                // Closes the outline with a new point copied from the first one.
                points.Add(new Position(points[0].X, points[0].Y, points[0].Z));

                LineString3d lineString = Graphics3D.CreateLineString(points);
                m_Physical.Outputs.Add("SprocketRim", Graphics3D.CreateRevolution(lineString, new Vector(0, 1, 0),new Position(0,0 + parSprocketRimWidth / 2, 0), 2 * Math.PI, true));
               
                double spokeDiameter = parSprocketRimWidth / 2;
                Position s = new Position(0, parSprocketRimWidth / 2, 0);
                // Spoke 1 uses −i, that is +1, so here it points to positive Z. Spokes 2 and 3 are
                // multiplied by i. The three spokes are therefore a mirror image in Z of the
                // RunPDB97 layout.
                Position e = new Position(0, parSprocketRimWidth / 2,
                   (-i) * (parSprocketRimOutSideDia / 2 - rimThickness));
                m_Physical.Outputs.Add("SpokeCyl1", Graphics3D.CreateCylinder(s, e, spokeDiameter, true));
                s.Set(0, parSprocketRimWidth / 2, 0);
                e.Set((parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Cos((30 * Math.PI) / 180), parSprocketRimWidth / 2,
                   (i) * (parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Sin((30 * Math.PI) / 180));
                m_Physical.Outputs.Add("SpokeCyl2", Graphics3D.CreateCylinder(s, e, spokeDiameter, true));

                s.Set(0, parSprocketRimWidth / 2, 0);
                e.Set(-(parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Cos((30 * Math.PI) / 180), parSprocketRimWidth / 2,
                   (i) * (parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Sin((30 * Math.PI) / 180));
                m_Physical.Outputs.Add("SpokeCyl3", Graphics3D.CreateCylinder(s, e, spokeDiameter, true));
               
                // Output of Left Hanging Chain as a Cylinder
                double lengthOfHangingChain = 2 * parHeight;
                // Chain run length comes from Height: twice Height less half the diameter. Height
                // 1.0 and diameter 0.6 give 1.7, reached at Z = −1.7 because of i.
                double circcenToGuideBot = lengthOfHangingChain - parSprocketRimOutSideDia / 2; 
                s.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth / 2, 0);
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth / 2, i * circcenToGuideBot);
                m_Physical.Outputs.Add("LeftHangingChain", Graphics3D.CreateCylinder(s, e, midRimThickness, true));
               
                // Output of Right Hanging Chain as a Cylinder
                s.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, parSprocketRimWidth / 2, 0);
                e.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, parSprocketRimWidth / 2, i * circcenToGuideBot);
                m_Physical.Outputs.Add("RightHangingChain", Graphics3D.CreateCylinder(s, e, midRimThickness, true));
              
              
                // Output for Chain as a Revolution
                Circle3d circle = Graphics3D.CreateCircle(new Position(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2),
                    parSprocketRimWidth / 2, 0), new Vector(0, 0, -1), midRimThickness / 2);
                // Both chain bends use circles with normal −Z, swept π about +Y. The top bend
                // starts on the −X side and the bottom bend starts on the +X side.
                m_Physical.Outputs.Add("Chain", Graphics3D.CreateRevolution(circle, new Vector(0, 1, 0),
                    new Position(0, parSprocketRimWidth / 2, 0), Math.PI, true));
               
                // Output for Chain at Bottom
               
                circle = Graphics3D.CreateCircle(new Position(parSprocketRimOutSideDia / 2 - midRimThickness / 2,
                   parSprocketRimWidth / 2, i * circcenToGuideBot), new Vector(0, 0, -1),
                    midRimThickness / 2);
                m_Physical.Outputs.Add("Chain at Bottom", Graphics3D.CreateRevolution(circle, new Vector(0, 1, 0),
                    new Position(0, parSprocketRimWidth / 2, i * circcenToGuideBot), Math.PI, true));
               
                // Output for Left side Guide Arm

                double leftArmDia = parWidth / 5;
                // Arm diameter is a fifth of Width, and the guide square is twice that.
                double squareLength = 2 * leftArmDia;
                // The arms sit at 0.7·Width in Y and start at ±(2·cDia/5 − arm/2) in X. In
                // RunPDB97 they sit at 0.6·Width and start at ±(1.5·cDia/5 − arm/2).
                s.Set(-(2 * cDia / 5 - leftArmDia / 2), 0.7 * parWidth + leftArmDia / 2, i * (cDia / 2 + cDia / 2));
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), 0.7 * parWidth + leftArmDia / 2, i * (parHeight - parSprocketRimOutSideDia / 2 - squareLength / 2));
                m_Physical.Outputs.Add("LeftGuideArm", Graphics3D.CreateCylinder(s, e, leftArmDia, true));
                s.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), 0.7 * parWidth + leftArmDia, i * (parHeight - parSprocketRimOutSideDia / 2 - squareLength / 2));
                // Second arm segment, running along Y to the rim width at the arm's end height.
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth, i * (parHeight - parSprocketRimOutSideDia / 2 - squareLength / 2));
                m_Physical.Outputs.Add("Left Guide Arm 1", Graphics3D.CreateCylinder(s, e, leftArmDia, true));

                // output for Right Side Guide Arm
              
                
                s.Set((2 * cDia / 5 - leftArmDia / 2), 0.7 * parWidth + leftArmDia / 2, i * (cDia / 2 + cDia / 2));
                e.Set((parSprocketRimOutSideDia / 2 - midRimThickness / 2), 0.7 * parWidth + leftArmDia / 2, i *( parHeight - parSprocketRimOutSideDia / 2 - squareLength / 2));
                m_Physical.Outputs.Add("RightGuideArm", Graphics3D.CreateCylinder(s, e, leftArmDia, true));
                s.Set((parSprocketRimOutSideDia / 2 - midRimThickness / 2), 0.7 * parWidth + leftArmDia, i*(parHeight - parSprocketRimOutSideDia / 2 - squareLength / 2));
                e.Set((parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth, i*(parHeight - parSprocketRimOutSideDia / 2 - squareLength / 2));
                m_Physical.Outputs.Add("Right Guide Arm 1", Graphics3D.CreateCylinder(s, e, leftArmDia, true));
               
                // Output for left side Guide Cylinder
                double leftGuideDia = parSprocketRimWidth;
                // Guide cylinders run from −(Height − R) a further square length toward negative
                // Z. For Height 1.0 and R 0.3, that is from −0.7 to −0.7 − 2·(Width/5).
                s.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth / 2,i * (parHeight - parSprocketRimOutSideDia / 2));
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth / 2, i*(parHeight - parSprocketRimOutSideDia / 2 - squareLength));
                m_Physical.Outputs.Add("LeftGuideCyl", Graphics3D.CreateCylinder(s, e, leftGuideDia, true));


                // output for right side Guide Cylinder
                s.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, parSprocketRimWidth / 2, i*(parHeight - parSprocketRimOutSideDia / 2));
                e.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, parSprocketRimWidth / 2, i*(parHeight - parSprocketRimOutSideDia / 2 - squareLength));
                m_Physical.Outputs.Add("RightGuideCyl", Graphics3D.CreateCylinder(s, e, leftGuideDia, true));
               
                // Output for Guide Base
                m_Physical.Outputs.Add("GuideBaseCyl", Graphics3D.CreateCylinder(new Position(0, 0, 0),
                new Position(0, parWidth, 0), cDia, true));
                

                // output as a projection for Part Connecting Base Column to Arms

                double smallCyldist = 0.8 * cDia / 2;
                // The guide base cylinder runs along Y from 0 to Width with diameter cDia. The
                // plate outline below uses the same small and connect distances as the other
                // layouts, with Z negated by i.
                double connectDist = 0.8 * cDia / 2 + cDia/2 + leftArmDia;
                points.Clear();
                // The plate outline lies at Y = 0.7·Width, matching the arms, and is ±2·cDia/5
                // wide at its far edge.
                points.Add(new Position(-cDia / 5, 0.7 * parWidth, i * smallCyldist));
                points.Add(new Position(cDia / 5, 0.7 * parWidth, i * smallCyldist));
                points.Add(new Position(cDia / 5, 0.7 * parWidth, i * smallCyldist));
                points.Add(new Position(2 * cDia / 5, 0.7 * parWidth, i * connectDist));
                points.Add(new Position(2 * cDia / 5, 0.7 * parWidth, i * connectDist));
                points.Add(new Position(-2 * cDia / 5, 0.7 * parWidth, i * connectDist));
                points.Add(new Position(-2 * cDia / 5, 0.7 * parWidth, i * connectDist));
                points.Add(new Position(-cDia / 5, 0.7 * parWidth, i * smallCyldist));
                points.Add(new Position(-cDia / 5, 0.7 * parWidth, i * smallCyldist));
                lineString = Graphics3D.CreateLineString(points);
                // Extruded along +Y by one arm diameter.
                m_Physical.Outputs.Add("ConnectingShafts", Graphics3D.CreateProjection(lineString, new Vector(0, 1, 0), leftArmDia, true));
                                
            }
            catch(System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Layout for basis 97. The assembly runs along positive Y from the origin and the chain
        /// hangs toward positive Z. It uses Height for the chain and guide heights, and places the
        /// arms and plate at 0.6·Width.
        /// </summary>
        private void RunPDB97(ValveOperator valveOperatoor, SP3DConnection connection)
        {
            try
            {
                // Same zero check and fallback rim width as RunPDB98, so Width must be nonzero
                // before it is divided by 10.
                UtilityFunctions.CheckParameterForZeroValues(this,
                                                             "SprocketRimWidth",
                                                             "Width");
                if (UtilityFunctions.CompareDoubleEqualTo(parSprocketRimWidth, 0.000001))
                    parSprocketRimWidth = parWidth / 10;
                double rimThickness, midRimThickness, cDia;
                // Rim diameter 0.6 and rim width 0.08 give a rim thickness of 0.06, a groove 0.02
                // deep and wide, and a base diameter of 0.2. The groove centre is at radius 0.29.
                rimThickness = parSprocketRimOutSideDia / 10;
                midRimThickness = parSprocketRimWidth / 4;
                cDia = parSprocketRimOutSideDia / 3;
                Collection<Position> points = new Collection<Position>();
                // Same grooved profile as RunPDB98, running from Y = 0 to the rim width.
                points.Add(new Position(parSprocketRimOutSideDia / 2 - rimThickness, 0, 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2, 0, 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2, 0 + (parSprocketRimWidth / 2 - midRimThickness / 2), 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2 - midRimThickness, 0 + (parSprocketRimWidth / 2 - midRimThickness / 2), 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2 - midRimThickness, 0 + (parSprocketRimWidth / 2 + midRimThickness / 2), 0));  
                points.Add(new Position(parSprocketRimOutSideDia / 2, 0 + (parSprocketRimWidth / 2 + midRimThickness / 2), 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2, 0 + parSprocketRimWidth, 0));
                points.Add(new Position(parSprocketRimOutSideDia / 2 - rimThickness, 0 + parSprocketRimWidth, 0));
                points.Add(new Position(points[0].X, points[0].Y, points[0].Z));

                LineString3d lineString = Graphics3D.CreateLineString(points);
                // Full revolution about a Y-parallel axis at the rim's mid-width.
                m_Physical.Outputs.Add("SprocketRim", Graphics3D.CreateRevolution(lineString, new Vector(0, 1, 0), new Position(0, 0 + parSprocketRimWidth / 2, 0), 2 * Math.PI, true));
               
                double spokeDiameter = parSprocketRimWidth / 2;
                Position s = new Position( 0 , parSprocketRimWidth / 2, 0);
                // Spoke 1 points to negative Z, and spokes 2 and 3 rise at 30° to ±X. This matches
                // RunPDB99 and mirrors RunPDB98.
                Position e = new Position(0 , parSprocketRimWidth / 2 ,
                    0 - (parSprocketRimOutSideDia / 2 - rimThickness));
                m_Physical.Outputs.Add("SpokeCyl1", Graphics3D.CreateCylinder(s, e, spokeDiameter, true));
                s.Set(0 , parSprocketRimWidth / 2, 0);
                e.Set((parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Cos((30 * Math.PI) / 180),parSprocketRimWidth / 2,
                    (parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Sin((30 * Math.PI) / 180));
                m_Physical.Outputs.Add("SpokeCyl2", Graphics3D.CreateCylinder(s, e, spokeDiameter, true));

                s.Set( 0 ,parSprocketRimWidth / 2, 0);
                e.Set( -(parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Cos((30 * Math.PI) / 180),parSprocketRimWidth / 2,
                    (parSprocketRimOutSideDia / 2 - (rimThickness)) * Math.Sin((30 * Math.PI) / 180));
                m_Physical.Outputs.Add("SpokeCyl3", Graphics3D.CreateCylinder(s, e, spokeDiameter, true));
               
                // Output of Left Hanging Chain as a Cylinder
                double lengthOfHangingChain = 2 * parHeight;
                // Chain runs end at 2·Height − R. For example, Height 1.0 and R 0.3 give Z = 1.7.
                double circcenToGuideBot = lengthOfHangingChain-parSprocketRimOutSideDia/2; 
                s.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth / 2, 0);
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth / 2, circcenToGuideBot);
                m_Physical.Outputs.Add("LeftHangingChain", Graphics3D.CreateCylinder(s, e, midRimThickness, true));
                
               // Output of Right Hanging Chain as a Cylinder
                s.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, parSprocketRimWidth / 2, 0);
                e.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, parSprocketRimWidth / 2, circcenToGuideBot);
                m_Physical.Outputs.Add("RightHangingChain", Graphics3D.CreateCylinder(s, e, midRimThickness, true));


                //  Output for Chain as a revolution
                
                Circle3d circle = Graphics3D.CreateCircle(new Position(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2),
                    parSprocketRimWidth / 2, 0), new Vector(0, 0,-1), midRimThickness / 2);
                // Unlike the other two layouts, the bends are swept about −Y, so each half torus
                // turns the other way from the same start circle.
                m_Physical.Outputs.Add("Chain", Graphics3D.CreateRevolution(circle, new Vector(0, -1, 0),
                    new Position(0, parSprocketRimWidth / 2, 0), Math.PI, true));
               
                // Output for Chain at Bottom
                circle = Graphics3D.CreateCircle(new Position(parSprocketRimOutSideDia / 2 - midRimThickness / 2,
                    parSprocketRimWidth / 2, circcenToGuideBot), new Vector(0, 0, -1), midRimThickness / 2);
                m_Physical.Outputs.Add("Chain at Bottom", Graphics3D.CreateRevolution(circle, new Vector(0, -1, 0), 
                    new Position(0, parSprocketRimWidth / 2, circcenToGuideBot), Math.PI, true));
               
                // Output for Left side Guide Arm

                double leftArmDia = parWidth / 5;
                // With Width 0.5, the arms are 0.1 thick and the guide square is 0.2. With Height
                // 1.0 and R 0.3, the guide cylinders then span Z from 0.7 down to 0.5, and the
                // arms end at 0.6.
                double squareLength = 2 * leftArmDia;
                // Arms start at Z = cDia, half a base diameter above the guide base axis. They end
                // on the chain line at the guide cylinder's mid-height.
                s.Set(-(1.5 * cDia / 5 - leftArmDia / 2), 0.6 * parWidth + leftArmDia / 2 ,  cDia / 2 + cDia / 2);
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2),  0.6*parWidth + leftArmDia / 2 , parHeight - parSprocketRimOutSideDia / 2 - squareLength/2);
                m_Physical.Outputs.Add("LeftGuideArm", Graphics3D.CreateCylinder(s, e, leftArmDia, true));
                s.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2),  0.6*parWidth + leftArmDia, parHeight - parSprocketRimOutSideDia / 2  - squareLength / 2);
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth, parHeight - parSprocketRimOutSideDia / 2 - squareLength / 2);
                m_Physical.Outputs.Add("Left Guide Arm 1", Graphics3D.CreateCylinder(s, e, leftArmDia, true));

                // output for Right Side Guide Arm
                
                s.Set(1.5 * cDia / 5 - leftArmDia / 2, 0.6 * parWidth + leftArmDia / 2,  cDia / 2 + cDia / 2);
                e.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2,  0.6 * parWidth + leftArmDia / 2 , parHeight - parSprocketRimOutSideDia / 2  - squareLength / 2);
                m_Physical.Outputs.Add("RightGuideArm", Graphics3D.CreateCylinder(s, e, leftArmDia, true));
                s.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2,  0.6 * parWidth + leftArmDia, parHeight - parSprocketRimOutSideDia / 2 - squareLength / 2);
                e.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, parSprocketRimWidth, parHeight - parSprocketRimOutSideDia / 2  - squareLength / 2);
                m_Physical.Outputs.Add("Right Guide Arm 1", Graphics3D.CreateCylinder(s, e, leftArmDia, true));
               
                // Output for left side Guide Cylinder
                double leftGuideDia = parSprocketRimWidth;
                // Guide cylinders are as wide as the rim and run from Height − R down one square
                // length, on the chain line at mid-rim Y.
                s.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth / 2, parHeight - parSprocketRimOutSideDia / 2);
                e.Set(-(parSprocketRimOutSideDia / 2 - midRimThickness / 2), parSprocketRimWidth / 2, parHeight - parSprocketRimOutSideDia / 2 - squareLength);
                m_Physical.Outputs.Add("LeftGuideCyl", Graphics3D.CreateCylinder(s, e, leftGuideDia, true));


                // output for right side Guide Cylinder
                s.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, parSprocketRimWidth / 2, parHeight - parSprocketRimOutSideDia / 2);
                e.Set(parSprocketRimOutSideDia / 2 - midRimThickness / 2, parSprocketRimWidth / 2, parHeight - parSprocketRimOutSideDia / 2 - squareLength);
                m_Physical.Outputs.Add("RightGuideCyl", Graphics3D.CreateCylinder(s, e, leftGuideDia, true));
                
              
                // Output for Guide Base (Cylinder)
                m_Physical.Outputs.Add("GuideBaseCyl", Graphics3D.CreateCylinder(new Position(0, 0, 0),
                new Position(0, parWidth, 0), cDia, true));
               
                // Output for Part Connecting Base Cylinder to Arms using Projection
                double smallCyldist = 0.8 * cDia / 2;
                // The guide base runs along Y from 0 to Width. The plate uses small distance
                // 0.4·cDia and connect distance 0.9·cDia plus the arm diameter, so cDia 0.2 and
                // arm 0.1 give 0.08 and 0.28.
                double connectDist = 0.8 * cDia / 2 + cDia / 2 +leftArmDia;
                points.Clear();
                // Trapezoid outline at Y = 0.6·Width: ±cDia/5 wide at the small distance and
                // ±2·cDia/5 wide at the connect distance.
                points.Add(new Position(-cDia / 5, 0.6 * parWidth, smallCyldist));
                points.Add(new Position(cDia / 5, 0.6 * parWidth, smallCyldist));
                points.Add(new Position(cDia / 5, 0.6 * parWidth, smallCyldist));
                points.Add(new Position(2 * cDia / 5, 0.6 * parWidth, connectDist));
                points.Add(new Position(2 * cDia / 5, 0.6 * parWidth, connectDist));
                points.Add(new Position(-2 * cDia / 5, 0.6 * parWidth, connectDist));
                points.Add(new Position(-2 * cDia / 5, 0.6 * parWidth, connectDist));
                points.Add(new Position(-cDia / 5, 0.6*parWidth, smallCyldist));
                points.Add(new Position(-cDia / 5, 0.6*parWidth, smallCyldist));
                lineString = Graphics3D.CreateLineString(points);
                // Extruded along +Y by one arm diameter to form the connecting plate.
                m_Physical.Outputs.Add("ConnectingShafts", Graphics3D.CreateProjection(lineString, new Vector(0, 1, 0), leftArmDia, true)); 
            }
            catch(System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
