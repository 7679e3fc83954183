/*
 * Builds the 3D shapes of a pipe end plug symbol from catalog part data and input dimensions.
 * ConstructOutputs copies the seven input values into fields, reads the part data basis from the
 * catalog part, and hands control to one RunPDB method for each supported basis or group of bases.
 * Each Run method reads Port1 data, lays the physical shapes along +X starting at the origin, adds
 * matching insulation shapes, and places a Port1 nozzle at the origin facing -X. The fields are
 * shared state: they must be filled before any Run method reads them, and several Run methods
 * overwrite parWidth in place.
 */
using System;
using System.Collections.ObjectModel;

using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;

using CommonExceptions = Valnovex.SP3D.Common.Exceptions;
using Nozzle = Valnovex.SP3D.Equipment.Middle.PipeNozzle;
using Port = Valnovex.SP3D.ReferenceData.Middle.PipingPortOrder;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    //---------------------------------------------------------------------------------------------------
    /// <summary>Plug is an In-line symbol.</summary>
    //---------------------------------------------------------------------------------------------------
    [SymbolVersion("1.0.0.2")]
    [VariableOutputs]
    public class Plug : CustomSymbolDefinition
    {
        #region private Variables		
        /// <summary>
        /// Overall length for bases 1, 1031, 1084, 1085 and 1086; the last three split it into a
        /// 0.8 body part and a 0.2 end part.
        /// </summary>
        private double parFacetoEnd;
        /// <summary>
        /// Added twice to each insulation diameter and once to the far end of each insulation
        /// length.
        /// </summary>
        private double parInsulationThickness;
        /// <summary>
        /// Body cylinder length for bases 1028-1030 and 1032; for 2125 it is the x position where
        /// the whole plug ends.
        /// </summary>
        private double parLength1;
        /// <summary>
        /// Filled from m_Width on each ConstructOutputs call, so a zero replaced by 0.6 * pipeDiam
        /// in a Run method does not carry over to the next call.
        /// </summary>
        private double parWidth;
        /// <summary>
        /// Length of the end shape for 1028-1030 and 1032; for 2125 it is the length of the
        /// narrower end cylinder, measured back from Length1.
        /// </summary>
        private double parLength2;
        /// <summary>
        /// Cylinder length for 2092/2093 and overall length, dome included, for 2094.
        /// </summary>
        private double parLength;
        /// <summary>
        /// Read only by RunPDB2094.
        /// </summary>
        private double parBodyOutsideDia;

        /// <summary>
        /// Instance variables that contains part data basis value for which this symbol is designed to run.
        /// </summary>
        private int partDataBasis;
        #endregion

        #region Input definitions

        /// <summary>
        /// Input indexes run from 2 to 8 because index 1 is taken by the catalog part input.
        /// </summary>
        [InputDouble(2, "FacetoEnd", "Face to End", 0, true)]
        public InputDouble m_FacetoEnd;

        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        [InputDouble(4, "Length1", "Length1", 0, true)]
        public InputDouble m_Length1;

        [InputDouble(5, "Length2", "Length2", 0, true)]
        public InputDouble m_Length2;

        [InputDouble(6, "Width", "Width", 0, true)]
        public InputDouble m_Width;

        [InputDouble(7, "Length", "Length", 0, true)]
        public InputDouble m_Length;

        [InputDouble(8, "BodyOutsideDia", "Body Outside Diameter", 0, true)]
        public InputDouble m_BodyOutsideDia;
            
        #endregion

        #region Output definitions

        /// <summary>
        /// Run methods add more outputs to this aspect than the two declared here, such as Body2,
        /// Body2_n, Dome and PNoz2.
        /// </summary>
        [SymbolOutput("Body", "Body")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;
            
        /// <summary>
        /// Run methods also add InsulatedBody2, InsulatedDome and Flange to this aspect.
        /// </summary>
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;

        #endregion

        #region Catalog Part information
        /// <summary>
        /// Its Value is cast to PipeComponent in ConstructOutputs, which supplies both the part
        /// data basis and the Port1 data.
        /// </summary>
        [InputCatalogPart(1)]
        public Valnovex.SP3D.Common.Middle.InputCatalogPart partFclt = new Valnovex.SP3D.Common.Middle.InputCatalogPart(1);
        #endregion

        #region Constructor
        public Plug()
        {
            // Runs when the symbol object is created, so it has finished before ConstructOutputs
            // calls UtilityFunctions or PortHelper.
            CommonSymbolFunctionLoader.Load();
        }
        #endregion

        #region ConstructOutputs
        /// <summary>
        /// Entry point: reads inputs, selects the geometry builder by part data basis, and lets any
        /// exception from the builders propagate.
        /// </summary>
        protected override void ConstructOutputs()
        {
            Collection<CommonExceptions.SymbolWarningException> warnings = new Collection<CommonExceptions.SymbolWarningException>();

            // Every input is copied into its field before dispatch, because the Run methods read
            // only the fields and not the InputDouble members.
            parFacetoEnd = m_FacetoEnd.Value;
            parInsulationThickness = m_InsulationThickness.Value;
            parLength1 = m_Length1.Value;
            parWidth = m_Width.Value;
            parLength2 = m_Length2.Value;
            parLength = m_Length.Value;
            parBodyOutsideDia = m_BodyOutsideDia.Value;

            try
            {
                // If the catalog part is not a PipeComponent the cast throws, and the catch below
                // rethrows it to the caller.
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                SP3DConnection connection = OccurrenceConnection;

                // Kept in a field so RunPDB2092_2093 can tell 2092 from 2093 without taking the
                // value from pipeComponent again.
                partDataBasis = pipeComponent.PartDataBasis;

                // Bases that share geometry go to one method, which then branches on the exact
                // basis value where the shapes differ.
                switch (partDataBasis)
                {
                    //PDB=1, 1031
                    case 1:
                    case 1031:
                        RunPDB1_1031(pipeComponent, connection);    
                        break;
                    //PDB=1028, 1029, 1030            
                    case 1028:
                    case 1029:
                    case 1030:
                        RunPDB1028_1029_1030(pipeComponent, connection);
                        break;
                    //PDB=1032
                    case 1032:
                        RunPDB1032(pipeComponent, connection);
                        break;
                    //PDB=1086
                    case 1086:
                        RunPDB1086(pipeComponent, connection);
                        break;
                    //PDB=1084
                    case 1084:
                        RunPDB1084(pipeComponent, connection);
                        break;
                    //PDB=1085
                    case 1085:
                        RunPDB1085(pipeComponent, connection);
                        break;
                    //PDB=2092, 2093
                    case 2092:
                    case 2093:
                        RunPDB2092_2093(pipeComponent, connection);
                        break;
                    //PDB=2094
                    case 2094:
                        RunPDB2094(pipeComponent, connection);
                        break;
                    //PDB=2125
                    case 2125:
                        RunPDB2125(pipeComponent, connection);
                        break;
                    // Any basis not listed above is passed to RaisePDBNotImplementedError, and no
                    // outputs are added here.
                    default: UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception err)
            {
                // Rethrows, so an error in any Run method or in the cast reaches the caller of
                // ConstructOutputs.
                throw err; 
            }
        }

        /// <summary>
        /// Builds a round body of pipe diameter from x = 0 to Length1, then a regular prism of 6, 8
        /// or 10 sides from Length1 to Length1 + Length2.
        /// </summary>
        private void RunPDB1028_1029_1030(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check if Length1 or Length2 is zero.
                UtilityFunctions.CheckParameterForZeroValues(this, "Length1", "Length2");

                // Initialized variavble
                double pipeDiam = 0, flangeThick = 0, flangeDiam = 0, cptOffset = 0, depth = 0;
                // Number of polygon sides for the prism; assigned on every branch below.
                int endNumbers;

                UtilityFunctions.GetPipingPortData(Port.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);

                // 1028 gives 6 sides and 1029 gives 8; any other value, which from the dispatch
                // can only be 1030, gives 10.
                if(pipeComponent.PartDataBasis == 1028)
                    endNumbers = 6;
                else if(pipeComponent.PartDataBasis == 1029)
                    endNumbers = 8;
                else
                    endNumbers = 10;

                // Central angle of one side in radians; for 6 sides it is 60 degrees, or about
                // 1.047.
                double angle = ((360.0 / endNumbers) * Math.PI) / 180;

                double sideLength = 0, insSideLength = 0;
                Position pos1 = new Position(0, 0, 0);
                Position pos2 = new Position(parLength1, 0, 0);
                // A zero Width makes the size fall back to a multiple of pipeDiam, so the
                // polygon never has zero size.
                if(UtilityFunctions.CompareDoubleEqualTo(parWidth, 0))
                {
                    // With pipeDiam 0.1 the side is 0.08, and the insulated side is 0.12 plus the
                    // insulation thickness.
                    sideLength = 0.8 * pipeDiam;
                    insSideLength = 1.2 * pipeDiam + parInsulationThickness;
                }
                else
                {
                    // Width * sin(angle / 2) is the side of a regular polygon whose circumscribed
                    // circle has diameter Width; for 6 sides and Width 0.1, sin(30°) = 0.5 gives a
                    // side of 0.05.
                    sideLength = parWidth * Math.Sin(angle / 2);
                    // Insulation thickness is added once to the side length, not twice as it is
                    // for cylinder diameters.
                    insSideLength = parWidth * Math.Sin(angle / 2) + parInsulationThickness;
                }

                #region Output calculation
                // Output for Body
                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(pos1, pos2, pipeDiam));

                // Insulation for Body
                pos2.Set(parLength1 + parInsulationThickness, 0, 0);
                // Example: pipeDiam 0.1 and thickness 0.025 give an insulation diameter of 0.15,
                // running to Length1 + 0.025.
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(pos1, pos2, (pipeDiam + 2 * parInsulationThickness)));

                // Output of Body2
                SymbolGeometryHelper geometryHelper = new SymbolGeometryHelper();
                // Places the prism start at x = Length1 with its axis along +X, so it continues
                // from the end of the round body.
                UtilityFunctions.SetPosOrien(ref geometryHelper, new Position(parLength1, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                m_Physical.Outputs.Add("Body2", Graphics3D.CreatePolygon(ref geometryHelper, endNumbers, sideLength, parLength2));

                // Insulation for Body2
                UtilityFunctions.SetPosOrien(ref geometryHelper, new Position(parLength1, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                // The helper is set again, with the same position and axes, just before this
                // prism, whose length is Length2 plus the insulation thickness.
                m_Insulation.Outputs.Add("InsulatedBody2", Graphics3D.CreatePolygon(ref geometryHelper, endNumbers, insSideLength, (parLength2 + parInsulationThickness)));

                // Output for Nozzle 1.
                Nozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, Port.Port1, new Position(0, 0, 0), new Vector(-1, 0, 0), false);
                // The nozzle sits at the origin facing -X, so the body extends away from the pipe
                // that connects to this end.
                m_Physical.Outputs.Add("PNoz1", nozzle1);
                #endregion
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Builds a single plain cylinder of pipe diameter, FacetoEnd long, with its insulation and
        /// one nozzle.
        /// </summary>
        private void RunPDB1_1031(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check if FacetoEnd is zero.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoEnd");

                Position pos1 = new Position(0, 0, 0);
                double pipeDiam = 0, flangeThick = 0, flangeDiam = 0, cptOffset = 0, depth = 0;
                // Of the port data returned, pipeDiam sets the body diameter.
                UtilityFunctions.GetPipingPortData(Port.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                Position pos2 = new Position(parFacetoEnd, 0, 0);

                #region Output calculation
                // Output for Body
                Projection3d body = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam);
                m_Physical.Outputs.Add("Body", body);

                // Output for Nozzle 1.
                Nozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, Port.Port1, new Position(0, 0, 0), new Vector(-1, 0, 0), false);
                m_Physical.Outputs.Add("PNoz1", nozzle1);

                // Output of Insulated Body
                pos2.Set(parFacetoEnd + parInsulationThickness, 0, 0);
                // Example: pipeDiam 0.1 and thickness 0.025 give 0.15; the insulation also runs
                // 0.025 past the body end.
                double insDiameter = pipeDiam + 2 * parInsulationThickness;
                Projection3d insulatedBody = Graphics3D.CreateCylinder(pos1, pos2, insDiameter);
                m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);
                #endregion
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Builds a cylinder from x = 0 to Length1, then a square box of side Width from Length1 to
        /// Length1 + Length2, each with insulation.
        /// </summary>
        private void RunPDB1032(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check if Length1, Length2 or Width is zero.
                UtilityFunctions.CheckParameterForZeroValues(this, "Length1", "Length2", "Width");

                Position pos1 = new Position(0, 0, 0);
                double pipeDiam = 0, flangeThick = 0, flangeDiam = 0, cptOffset = 0, depth = 0;
                UtilityFunctions.GetPipingPortData(Port.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                Position pos2 = new Position(parLength1, 0, 0);

                #region Output calculations
                // Output for Body
                Projection3d outerCylinder = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam);
                m_Physical.Outputs.Add("Body", outerCylinder);

                // A zero Width is replaced by 0.6 times pipeDiam. Because the field itself is
                // changed, the insulation box below uses the same value.
                if (parWidth == 0)
                    parWidth = 0.6 * pipeDiam;

                // The box is centred on the X axis; with Length1 0.1, Length2 0.05 and Width 0.06
                // its corners are (0.1, -0.03, -0.03) and (0.15, 0.03, 0.03).
                pos1.Set(parLength1, ((-parWidth) / 2), ((-parWidth) / 2));
                pos2.Set(parLength1 + parLength2, parWidth / 2, parWidth / 2);
                Projection3d endBox= Graphics3D.CreateBox(pos1, pos2);
                m_Physical.Outputs.Add("Body2", endBox);

                // Output for Nozzle 1.
                Nozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, Port.Port1, new Position(0, 0, 0), new Vector(-1, 0, 0), false);
                m_Physical.Outputs.Add("PNoz1", nozzle1);


                // Output of Insulated Body
                pos1.Set(0, 0, 0);
                pos2.Set(parLength1 + parInsulationThickness, 0, 0);
                double insDiameter = pipeDiam + 2 * parInsulationThickness;
                Projection3d insulatedBody = Graphics3D.CreateCylinder(pos1, pos2, insDiameter);
                m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);

                // The insulation box grows by the thickness on both sides in Y and Z but only at
                // the far end in X, starting at Length1 where the cylinder insulation ends at
                // Length1 + thickness.
                pos1.Set(parLength1, ((-parWidth) / 2) - parInsulationThickness, ((-parWidth) / 2) - parInsulationThickness);
                pos2.Set(parLength1 + parLength2 + parInsulationThickness, (parWidth / 2) + parInsulationThickness, (parWidth / 2) + parInsulationThickness);
                Projection3d insulatedBody2 = Graphics3D.CreateBox(pos1, pos2);
                m_Insulation.Outputs.Add("InsulatedBody2", insulatedBody2);
                #endregion
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Splits FacetoEnd into a cylinder over the first 80% and a square box of side Width over
        /// the last 20%.
        /// </summary>
        private void RunPDB1084(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check if FacetoEnd is zero.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoEnd");

                double pipeDiam = 0, flangeThick = 0, flangeDiam = 0, cptOffset = 0, depth = 0;

                UtilityFunctions.GetPipingPortData(Port.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);

                //Output for Body
                Position pos1 = new Position(0, 0, 0);
                // Example: FacetoEnd 0.2 puts the cylinder from 0 to 0.16 and the box from 0.16 to
                // 0.2.
                Position pos2 = new Position(0.8 * parFacetoEnd, 0, 0);
                Projection3d body = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam);
                m_Physical.Outputs.Add("Body", body);

                //Output for for Insulation
                pos2.Set(0.8 * parFacetoEnd + parInsulationThickness, 0, 0);
                double insDiameter = pipeDiam + 2 * parInsulationThickness;
                Projection3d insulatedBody = Graphics3D.CreateCylinder(pos1, pos2, insDiameter);
                m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);

                // Uses CompareDoubleEqualTo, unlike RunPDB1032, which tests parWidth == 0
                // directly; the replacement value 0.6 * pipeDiam is the same.
                if (UtilityFunctions.CompareDoubleEqualTo(parWidth, 0))
                {
                    parWidth = 0.6 * pipeDiam;
                }
                // Box corners are centred on the X axis, from 0.8 * FacetoEnd to FacetoEnd.
                pos1.Set(0.8 * parFacetoEnd, ((-parWidth) / 2), ((-parWidth) / 2));
                pos2.Set(parFacetoEnd, (parWidth / 2), (parWidth / 2));
                Projection3d endBox = Graphics3D.CreateBox(pos1, pos2);
                m_Physical.Outputs.Add("Body2", endBox);

                //Output2 for Insulation
                pos1.Set(0.8 * parFacetoEnd, ((-parWidth) / 2) - parInsulationThickness, ((-parWidth) / 2) - parInsulationThickness);
                // Box insulation grows by the thickness in Y and Z and past FacetoEnd in X, but
                // starts at 0.8 * FacetoEnd.
                pos2.Set(parFacetoEnd + parInsulationThickness, (parWidth / 2) + parInsulationThickness, (parWidth / 2) + parInsulationThickness);
                Projection3d insulatedBody2 = Graphics3D.CreateBox(pos1, pos2);
                m_Insulation.Outputs.Add("InsulatedBody2", insulatedBody2);

                // Output2 for Nozzle 1.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, Port.Port1, new Position(0, 0, 0), new Vector(-1, 0, 0), false));
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Same split as RunPDB1084, but the end part is a second cylinder whose diameter is Width
        /// instead of a box.
        /// </summary>
        private void RunPDB1085(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check if FacetoEnd is zero.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoEnd");

                double pipeDiam = 0, flangeThick = 0, flangeDiam = 0, cptOffset = 0, depth = 0;

                UtilityFunctions.GetPipingPortData(Port.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);

                //Output for Body
                Position pos1 = new Position(0, 0, 0);
                Position pos2 = new Position(0.8 * parFacetoEnd, 0, 0);
                Projection3d body = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam);
                m_Physical.Outputs.Add("Body", body);

                //Output for Insulation
                pos2.Set(0.8 * parFacetoEnd + parInsulationThickness, 0, 0);
                double insDiameter = pipeDiam + 2 * parInsulationThickness;
                Projection3d insulatedBody = Graphics3D.CreateCylinder(pos1, pos2, insDiameter);
                m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);

                if (UtilityFunctions.CompareDoubleEqualTo(parWidth, 0))
                {
                    parWidth = 0.6 * pipeDiam;
                } 
                pos1.Set(0.8 * parFacetoEnd, 0, 0);
                pos2.Set(parFacetoEnd, 0, 0);
                // Width is the diameter here; with pipeDiam 0.1 and Width zero the end cylinder is
                // 0.06 across.
                Projection3d innerCylinder = Graphics3D.CreateCylinder(pos1, pos2, parWidth);
                m_Physical.Outputs.Add("Body2", innerCylinder);

                //Output2 for Insulation
                pos1.Set(0.8 * parFacetoEnd, 0, 0);
                pos2.Set(parFacetoEnd + parInsulationThickness, 0, 0);
                // Insulation diameter is Width + 2 * thickness, so 0.06 and 0.025 give 0.11.
                Projection3d insulatedBody2 = Graphics3D.CreateCylinder(pos1, pos2, parWidth + (2 * parInsulationThickness));
                m_Insulation.Outputs.Add("InsulatedBody2", insulatedBody2);

                // Output2 for Nozzle 1.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, Port.Port1, new Position(0, 0, 0), new Vector(-1, 0, 0), false));
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Builds a cylinder over the first 80% of FacetoEnd, then an end ring made by projecting a
        /// circle with a square hole back along -X.
        /// </summary>
        private void RunPDB1086(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check if FacetoEnd is zero.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoEnd");

                double pipeDiam = 0, flangeThick = 0, flangeDiam = 0, cptOffset = 0, depth = 0;

                UtilityFunctions.GetPipingPortData(Port.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
                //Output for Body
                Position pos1 = new Position(0, 0, 0);
                Position pos2 = new Position(0.8 * parFacetoEnd, 0, 0);
                Projection3d body = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam);
                m_Physical.Outputs.Add("Body", body);

                //Output for Insulation
                pos2.Set(parFacetoEnd + parInsulationThickness, 0, 0);
                // This insulation runs from the origin to FacetoEnd + thickness, so it covers both
                // the cylinder and the end ring.
                double insDiameter = pipeDiam + 2 * parInsulationThickness;
                Projection3d insulatedBody = Graphics3D.CreateCylinder(pos1, pos2, insDiameter);
                m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);
         
                if (UtilityFunctions.CompareDoubleEqualTo(parWidth, 0))
                {
                    parWidth = 0.6 * pipeDiam;
                }
                Collection<ICurve> curves = new Collection<ICurve>();
                // The sketch plane lies at x = FacetoEnd with its normal along +X.
                Plane3d plane = Graphics3D.CreatePlane(new Position(parFacetoEnd, 0, 0), new Vector(1, 0, 0));

                // The outer boundary is a circle centred on the axis, sized from parWidth.
                Circle3d outerCircle = Graphics3D.CreateCircle(new Position(parFacetoEnd, 0, 0), new Vector(1, 0, 0), parWidth);
                plane.AddBoundary(Graphics3D.CreateComplexString(new Collection<ICurve>() {outerCircle} ));
           
                // The four lines trace a closed square of side Width in the plane x = FacetoEnd,
                // going (+,+) to (-,+) to (-,-) to (+,-) and back, which is then used as the hole.
                curves.Add(Graphics3D.CreateLine(new Position(parFacetoEnd, parWidth / 2, parWidth / 2), new Position(parFacetoEnd, -parWidth / 2, parWidth / 2)));
                curves.Add(Graphics3D.CreateLine(new Position(parFacetoEnd,-parWidth/2,parWidth/2), new Position(parFacetoEnd,-parWidth/2,-parWidth/2)));
                curves.Add(Graphics3D.CreateLine(new Position(parFacetoEnd, -parWidth / 2, -parWidth / 2), new Position(parFacetoEnd, parWidth / 2, -parWidth / 2)));
                curves.Add(Graphics3D.CreateLine(new Position(parFacetoEnd, parWidth / 2, -parWidth / 2), new Position(parFacetoEnd, parWidth / 2, parWidth / 2)));

                // Create CurveString as a whole with all four lines
                ComplexString3d innerRectangle = Graphics3D.CreateComplexString(curves);
                // Add the created CurveString to plane
                plane.AddHole(innerRectangle);
                // Projection which holds solids after projecting the plane
                ReadOnlyCollection<BusinessObject> projection = Graphics3D.CreateByProjection(plane, new Vector(-1, 0, 0), 0.2 * parFacetoEnd, true);

                // Looping cross-sections to get the have a complete Plug symbol
                for (int i = 0; i < projection.Count; i++)
                {
                    // Projecting 0.2 * FacetoEnd along -X fills 0.8 * FacetoEnd to FacetoEnd; the
                    // first solid is named Body2 and the rest Body2_1, Body2_2 and so on, so each
                    // name is unique.
                    if (i==0)
                        m_Physical.Outputs.Add("Body2", projection[i]);
                    else
                        m_Physical.Outputs.Add("Body2_" + i, projection[i]);
                }


                // Output for Nozzle 1.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, Port.Port1, new Position(0, 0, 0), new Vector(-1, 0, 0), false));
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Builds a cylinder of pipe diameter, Length long, with its insulation; for 2093 it adds a
        /// second nozzle at the far end.
        /// </summary>
        private void RunPDB2092_2093(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check if Length is zero.
                UtilityFunctions.CheckParameterForZeroValues(this, "Length");

                #region Declaration of local variables
                double pipeDiam, flangeThick, flangeDiam, cptOffset, depth;
                Position pos1, pos2;
                #endregion

                // The locals need values before being passed by ref, which C# requires for ref
                // arguments.
                pipeDiam = flangeThick = flangeDiam = cptOffset = depth = 0.0;

                UtilityFunctions.GetPipingPortData(Port.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);

                #region Output calculation
                // Output for Cylinder
                pos1 = new Position(0, 0, 0);
                pos2 = new Position(parLength, 0, 0);
                Projection3d outerCylinder = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam);
                m_Physical.Outputs.Add("Body", outerCylinder);

                // Output of Insulated Body
                pos2.Set(parLength + parInsulationThickness, 0, 0);
                double insDiameter = pipeDiam + 2 * parInsulationThickness;
                Projection3d insulatedBody = Graphics3D.CreateCylinder(pos1, pos2, insDiameter);
                m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);

                // Output for Nozzle 1.
                Nozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, Port.Port1, new Position(0, 0, 0), new Vector(-1, 0, 0), false);
                m_Physical.Outputs.Add("PNoz1", nozzle1);

                // Reads the field that ConstructOutputs set, so 2092 gives one nozzle and 2093
                // gives two.
                if (this.partDataBasis == 2093)
                {
                    // Output for Nozzle 2.
                    Nozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, Port.Port2, new Position(parLength, 0, 0), new Vector(1, 0, 0), false);
                    // Port2 sits at x = Length facing +X, opposite Port1; the third argument is
                    // true here where Port1 passes false.
                    m_Physical.Outputs.Add("PNoz2", nozzle2);
                }                
                #endregion
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Builds a short nozzle, a body cylinder and a rounded end dome revolved around the X
        /// axis; no input is checked for zero here.
        /// </summary>
        private void RunPDB2094(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                double pipeDiam, flangeThick, flangeDiam, cptOffset, depth;
                pipeDiam = flangeThick = flangeDiam = cptOffset = depth = 0.0;
                UtilityFunctions.GetPipingPortData(Port.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);

                // A zero BodyOutsideDia falls back to 1.2 times pipeDiam, so the dome always
                // has a non-zero diameter.
                double outerDia = UtilityFunctions.CompareDoubleEqualTo(parBodyOutsideDia, 0) ? 1.2 * pipeDiam : parBodyOutsideDia;
                // The nozzle takes 5% of Length; Length 0.4 gives 0.02.
                double nozzleLength = parLength * 0.05;

                Position bodyPosition1 = new Position(nozzleLength, 0, 0);
                // The body stops half the outer diameter before Length, leaving room for the dome;
                // Length 0.4 and outerDia 0.12 put the end at 0.34.
                Position bodyPosition2 = new Position(parLength - (outerDia / 2), 0, 0);

                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(bodyPosition1, bodyPosition2, outerDia));
                double insOD = outerDia + (2 * parInsulationThickness);
                bodyPosition1.Set(0, 0, 0);
                // bodyPosition1 was reset to the origin just above, so the insulation also covers
                // the nozzle length and ends where the body ends.
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(bodyPosition1, bodyPosition2, insOD));

                // A quarter arc from 0 to PI/2, centred at the body end with its major axis along
                // +Y of length outerDia / 2; a full 2*PI revolution about X turns it into the
                // dome, which reaches x = Length.
                EllipticalArc3d ellipse = Graphics3D.CreateEllipticalArc(new Position(parLength - (outerDia / 2), 0, 0), new Vector(0,0,-1),
                                         new Vector(0, (outerDia / 2), 0), 1, 0, Math.PI / 2);
                m_Physical.Outputs.Add("Dome", Graphics3D.CreateRevolution(ellipse, new Vector(1, 0, 0), new Position(parLength - (outerDia / 2), 0, 0), 2 * Math.PI, true));
                // The insulated dome uses the same centre with half of insOD, so it reaches Length
                // + thickness; with Length 0.4, outerDia 0.12 and thickness 0.025 that is 0.34 +
                // 0.085 = 0.425.
                ellipse = Graphics3D.CreateEllipticalArc(new Position(parLength - (outerDia / 2), 0, 0), new Vector(0, 0, -1),
                                         new Vector(0, insOD / 2, 0), 1, 0, Math.PI / 2);
                m_Insulation.Outputs.Add("InsulatedDome", Graphics3D.CreateRevolution(ellipse, new Vector(1, 0, 0), new Position(parLength - (outerDia / 2), 0, 0), 2 * Math.PI, true));

                // The nozzle is given an explicit length equal to nozzleLength, filling the gap
                // from the origin to where the body starts.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, Port.Port1, new Position(0, 0, 0), new Vector(-1, 0, 0), nozzleLength, false));

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Builds a wider cylinder of 1.2 * pipeDiam followed by a pipe-diameter cylinder ending at
        /// Length1, plus flange and body insulation.
        /// </summary>
        private void RunPDB2125(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Check if Length1 or Length2 is zero.
                UtilityFunctions.CheckParameterForZeroValues(this, "Length1", "Length2");

                #region Declaration of local variables
                double pipeDiam, flangeThick, flangeDiam, cptOffset, depth;
                Position pos1, pos2;
                pipeDiam = flangeThick = flangeDiam = cptOffset = depth = 0.0;
                #endregion

                pos1 = new Position(0, 0, 0);
                // The wide part ends at Length1 - Length2; with Length1 0.15 and Length2 0.05 it
                // runs 0 to 0.1, and the narrow part runs 0.1 to 0.15.
                pos2 = new Position(parLength1 - parLength2, 0, 0);
                UtilityFunctions.GetPipingPortData(Port.Port1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);

                #region Output calculation
                // Output for Body
                Projection3d bodyCylinder1 = Graphics3D.CreateCylinder(pos1, pos2, 1.2 * pipeDiam);
                m_Physical.Outputs.Add("Body", bodyCylinder1);

                pos1.Set(parLength1 - parLength2, 0, 0);
                pos2.Set(parLength1, 0, 0);
                Projection3d bodyCylinder2 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam);
                m_Physical.Outputs.Add("Body2", bodyCylinder2);

                // Output for Nozzle 1.
                Nozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, Port.Port1, new Position(0, 0, 0), new Vector(-1, 0, 0), true);
                // Unlike the other bases, the last argument to CreatePipeNozzle is true here.
                m_Physical.Outputs.Add("PNoz1", nozzle1);

                //Insulation
                double flangeInsLength = UtilityFunctions.CompareDoubleGreaterThan(flangeDiam, pipeDiam) ? flangeThick + parInsulationThickness : 1E-06;

                //Insulation
                pos1.Set(0, 0, 0);
                pos2.Set(flangeInsLength, 0, 0);
                // The insulation diameter uses the larger of flangeDiam and pipeDiam, so it
                // always wraps whichever of the two values is bigger.
                double flangeInsOD = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
                Projection3d flangeInsulation = Graphics3D.CreateCylinder(pos1, pos2, flangeInsOD);
                m_Insulation.Outputs.Add("Flange", flangeInsulation);

                // Output for body insulation
                pos1.Set(0, 0, 0);
                // Covers the wide body part, ending one insulation thickness past Length1 -
                // Length2, with a diameter based on 1.2 * pipeDiam.
                pos2.Set(parLength1 - parLength2 + parInsulationThickness, 0, 0);
                double insOD = 1.2 * pipeDiam + 2 * parInsulationThickness;
                Projection3d bodyInsulation1 = Graphics3D.CreateCylinder(pos1, pos2, insOD);
                m_Insulation.Outputs.Add("InsulatedBody", bodyInsulation1);

                // Starts where the first insulation cylinder ends and runs to Length1 + thickness,
                // with a diameter based on pipeDiam.
                pos1.Set(parLength1 - parLength2 + parInsulationThickness, 0, 0);
                pos2.Set(parLength1 + parInsulationThickness, 0, 0);
                insOD = pipeDiam + 2 * parInsulationThickness;
                Projection3d bodyInsulation2 = Graphics3D.CreateCylinder(pos1, pos2, insOD);
                m_Insulation.Outputs.Add("InsulatedBody2", bodyInsulation2);
                #endregion
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion
    }
}
