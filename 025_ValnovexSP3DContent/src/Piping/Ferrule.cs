using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Outputs are added per part-data basis, so the set of outputs varies between occurrences.
    /// </summary>
    [VariableOutputs, SymbolVersion("1.0.0.0"), CacheOption(CacheOptionType.Cached)]
    public class Ferrule : CustomSymbolDefinition
    {
        #region Input_ParameterDefinition
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        /// <summary>
        /// Inputs are read by index, so these indices must stay in step with the catalog part's
        /// attribute order.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face", 0.0762)]
        public InputDouble m_FacetoFace;
        [InputDouble(3, "A", "Dimension A", 0.0762, true)]
        public InputDouble m_A;
        /// <summary>
        /// Zero means not given; the port data then supplies the thickness.
        /// </summary>
        [InputDouble(4, "FerruleThickness", "Ferrule Thickness", 0.00, true)]
        public InputDouble m_FerruleThickness;
        [InputDouble(5, "FerruleOffset", "Ferrule Offset", 0.00, true)]
        public InputDouble m_FerruleOffset;
        [InputDouble(6, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;
        #endregion

        #region Output_ParameterDefinition
        /// <summary>
        /// Both ports belong to the simple physical aspect. Their names must match the keys used
        /// when the nozzles are added.
        /// </summary>
        [SymbolOutput("PNoz1", "Nozzle 1"), SymbolOutput("PNoz2", "Nozzle 2"), Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        /// <summary>
        /// The insulation body is the only output of this aspect. It is keyed as "InsulatedBody".
        /// </summary>
        [SymbolOutput("InsulatedBody", "Insulated Body"), Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;
        #endregion

        //**************************************************************************
        // Constructor
        //**************************************************************************
        public Ferrule()
        {
            // Custom Resources
            CommonSymbolFunctionLoader.Load();
        }
        
        //**************************************************************************
        // Construct the symbol outputs
        //**************************************************************************
        protected override void ConstructOutputs()
        {
            try
            {
                // The inputs are copied into fields so that the part-data routine can read them,
                // and replace the thickness when it is zero.
                parFacetoFace = m_FacetoFace.Value;
                parA = m_A.Value;
                parFerruleThickness = m_FerruleThickness.Value;
                parFerruleOffset = m_FerruleOffset.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;

                // Get the connection
                SP3DConnection connection = this.OccurrenceConnection;

                // Get the PartDataBasis value for this symbol.
                int iPartData = pipeComponent.PartDataBasis;

                // Only the bases listed below produce geometry. Any other value goes to the
                // not-implemented error and adds no outputs.
                switch (iPartData)
                {
                    case 2072:
                    case 2073:
                    case 2083:
                        RunPDB2072_2073_2083(connection, pipeComponent);
                        break;
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, iPartData);
                        break;
                }
            }
            catch (System.Exception)
            {
                //Interface where the symbol author can exercise their own handling scheme.
                //If the error should propagate back to the caller exactly as is done here, remove the "catch" statement.
                //Otherwise, implement an alternative mitigation for this error condition here before exiting the method.
                
                throw;
            }
        }

        //**************************************************************************
        // Place Nozzles for PD Basis 2072, 2073, 2083
        //**************************************************************************
        private void RunPDB2072_2073_2083(SP3DConnection connection, PipeComponent pipeComponent)
        {
            try
            {
                // Face to face sets the position of port 2 and the outer end of the body, so a
                // zero value is rejected before any port is made.
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "FacetoFace" });

                // Create port 1
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzleWithLength((Part)pipeComponent, connection, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), parFacetoFace, true, true);
                // Port 1 faces -X at the origin and is given the face-to-face length. Port 2 faces
                // +X at that length.
                m_Physical.Outputs.Add("PNoz1", nozzle1);

                // Create port 2
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 2, new Position(parFacetoFace, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", nozzle2);

                double pipeDiam1 = 0.0, flangeThick1 = 0.0, cptOffset1 = 0.0, flangeDiam1 = 0.0, depth1 = 0.0;
                double pipeDiam2 = 0.0, flangeThick2 = 0.0, flangeDiam2 = 0.0, cptOffset2 = 0.0, depth2 = 0.0;

                //*************************************************************************
                // Business rules for first graphics.
                //*************************************************************************
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                // Port 2's outputs go into separate variables so that they do not overwrite port
                // 1's values. Only pipeDiam2 is used later, as the diameter of the far section.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                // With the default thickness of 0 and flangeThick1 = 0.01, the first section of
                // the body runs 0.01 plus the insulation thickness along X.
                if (UtilityFunctions.CompareDoubleEqualTo(parFerruleThickness, 0.0))
                {
                    parFerruleThickness = flangeThick1;
                }

                // This rule applies only to basis 2083. cptOffset1 is not read afterwards in this
                // method.
                if (pipeComponent.PartDataBasis == 2083 && UtilityFunctions.CompareDoubleEqualTo(parFerruleOffset, 0.0))
                    cptOffset1 = parFerruleOffset;

                #region Insulation

                // This is a closed profile in the XY plane, from the origin along the X axis and
                // back. Y is a radius grown by the insulation thickness. It runs from port 1's
                // flangeDiam1 radius to a step, then at port 2's pipeDiam2 radius to face-to-face.
                // For example, with flangeDiam1 = 0.05, pipeDiam2 = 0.04, insulation 0.025,
                // thickness 0.01 and face-to-face 0.0762, the profile steps at x = 0.035 from
                // radius 0.05 to 0.045.
                Collection<Position> revolvePositions = new Collection<Position>();
                revolvePositions.Add(new Position(0, 0, 0));
                revolvePositions.Add(new Position(0, (flangeDiam1 / 2.0) + parInsulationThickness, 0));
                revolvePositions.Add(new Position(parFerruleThickness + parInsulationThickness, (flangeDiam1 / 2.0) + parInsulationThickness, 0));
                revolvePositions.Add(new Position(parFerruleThickness + parInsulationThickness, (pipeDiam2 / 2.0) + parInsulationThickness, 0));
                revolvePositions.Add(new Position(parFacetoFace, (pipeDiam2 / 2.0) + parInsulationThickness, 0));
                revolvePositions.Add(new Position(parFacetoFace, 0, 0));
                // Repeating the first point closes the profile.
                revolvePositions.Add(new Position(0, 0, 0));

                // Set the points
                LineString3d revolveLine = Graphics3D.CreateLineString(revolvePositions);
                // The profile is swept a full turn about an axis parallel to X. The final true
                // flag asks for a capped solid.
                Revolution3d revolve = Graphics3D.CreateRevolution(revolveLine, new Vector(1, 0, 0), new Position(0, -0.0001, 0), System.Math.PI * 2, true);
                m_Insulation.Outputs.Add("InsulatedBody", revolve);

                #endregion Insulation
            }
            catch (System.Exception)
            {
                //Interface where the symbol author can exercise their own handling scheme.
                //If the error should propagate back to the caller exactly as is done here, remove the "catch" statement.
                //Otherwise, implement an alternative mitigation for this error condition here before exiting the method.

                throw;
            }
        }
        
        private double parFacetoFace;
        private double parA;
        private double parFerruleThickness;
        private double parFerruleOffset;
        private double parInsulationThickness;
    }
}
