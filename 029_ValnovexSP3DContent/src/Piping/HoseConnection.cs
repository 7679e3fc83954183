using System;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    [SymbolVersion("1.0.0.0")]
    [CacheOption(CacheOptionType.Cached)]
    public class HoseConnection : CustomSymbolDefinition
    {
        //Defining Parameters:
        private double parFacetoFace;
        private double parInsulationThickness;

        //Defining Inputs:
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        [InputDouble(2, "FacetoFace", "Face to Face", 0.4)]
        public InputDouble m_FacetoFace;
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        //Defining Outputs:
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        public AspectDefinition m_Physical;

        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedPort1", "Insulated Port1")]
        [SymbolOutput("InsulatedPort2", "Insulated Port2")]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// The shared function assembly is loaded before any output is built, since RunPDB1 calls
        /// into it.
        /// </summary>
        public HoseConnection()
        {
            CommonSymbolFunctionLoader.Load();
        }

        protected override void ConstructOutputs()
        {
            try
            {
                //Initializing the parameters:
                parFacetoFace = m_FacetoFace.Value;
                parInsulationThickness = m_InsulationThickness.Value;

                //Get the PipeComponent:
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;

                //Acquire the connection:
                SP3DConnection connection = OccurrenceConnection;

                //Get the PDB:
                int pdb = pipeComponent.PartDataBasis;

                // Only part data basis 1 builds geometry; any other value raises the
                // not-implemented error and adds no outputs.
                switch (pdb)
                {
                    case 1:
                        RunPDB1(pipeComponent, connection);
                        break;

                    default:
                        //Raise error:
                        UtilityFunctions.RaisePDBNotImplementedError(this, pdb);
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void RunPDB1(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // These receive the part data for both ports; CptOffset and Depth are overwritten by
            // port 2 and not used afterwards.
            double PipeDia1 = default(double), FlangeThick1 = default(double), FlangeDia1 = default(double), FlangeDia2 = default(double), CptOffset = default(double), Depth = default(double), PipeDia2 = default(double), FlangeThick2 = default(double);
            try
            {
                //Get the physical connection part data for both ports:
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref PipeDia1, ref FlangeThick1, ref FlangeDia1, ref CptOffset, ref Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref PipeDia2, ref FlangeThick2, ref FlangeDia2, ref CptOffset, ref Depth, true);

                //Set length of physical port:
                double LongestPort = Math.Max(parFacetoFace - FlangeThick2, FlangeThick1);

                //Create physical ports:
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFacetoFace / 2.0, 0.0, 0.0), new Vector(-1, 0, 0), LongestPort, true, true));
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2.0, 0.0, 0.0), new Vector(1, 0, 0), true, true));

                //Creat the insulations:
                ////Create the insulation positions:
                Position insStart = new Position();
                Position insEnd = new Position();
                double insDia;

                ////Protect zero valued vertices:
                if (FlangeThick1 == 0)
                    FlangeThick1 = 0.0001;

                if (FlangeThick2 == 0)
                    FlangeThick2 = 0.0001;

                ////Insulated body cylinder:
                insStart.Set(-parFacetoFace / 2.0 + FlangeThick1, 0.0, 0.0);
                // The body spans from FlangeThick1 inside end 1 to FlangeThick2 inside end 2; with
                // FacetoFace 0.4, FlangeThick1 0.05 and FlangeThick2 0.05 it runs from -0.15 to 0.15.
                insEnd.Set(parFacetoFace / 2.0 - FlangeThick2, 0.0, 0.0);
                // The body diameter takes the largest of both pipe diameters and flange thicknesses,
                // plus insulation on both sides; e.g. max 0.1 with thickness 0.025 gives 0.15.
                insDia = (new[] { PipeDia1, FlangeThick1, PipeDia2, FlangeThick2 }).Max() + (parInsulationThickness * 2);
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(insStart, insEnd, insDia, true));

                //Insulated Port 1:
                insStart.Set(-parFacetoFace / 2.0, 0.0, 0.0);
                // Port 1 insulation runs inward from face 1 across its flange thickness plus one
                // insulation thickness.
                insEnd.Set(insStart.X + FlangeThick1 + parInsulationThickness, 0.0, 0.0);
                insDia = Math.Max(FlangeDia1, PipeDia1) + (parInsulationThickness * 2);
                m_Insulation.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(insStart, insEnd, insDia, true));

                //Insulated Port 2:
                insStart.Set(parFacetoFace / 2.0, 0.0, 0.0);
                // Port 2 runs the other way, from face 2 toward the centre.
                insEnd.Set(insStart.X - FlangeThick2 - parInsulationThickness, 0.0, 0.0);
                insDia = Math.Max(FlangeDia2, PipeDia2) + (parInsulationThickness * 2);
                m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(insStart, insEnd, insDia, true));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
