using System;
using System.Linq;

using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.ReferenceData.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
   [SymbolVersion("1.0.0.0")]
   [CacheOption(CacheOptionType.NonCached)]
    public class SlipOnFlange:CustomSymbolDefinition
    {
        //----------------------------------------------------------------------------
        //Custom Symbol writer should describe the definition of each input, output, representation,
        //parameters/aspect/custom interfaces here: 

        //***InputCatalogParts describes the part (Found in Piping Commodity - Bulk Material catalog) used in determining Equipment/Piping component property values
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        //***InputDouble describes a parameter used in the symbol (an input by end user)
        [InputDouble(2, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        //***Physical aspect description and creation of associated output/graphics
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("CylinderPort1", "Cylinder of Port1")]
        [SymbolOutput("CylinderPort2", "Cylinder of Port2")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        public AspectDefinition m_Physical;

        //***Insulation aspect description and creation of associated outputs/graphics 
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("CylinderPort1", "Cylinder of Port1")]
        [SymbolOutput("CylinderPort2", "Cylinder of Port2")]
        public AspectDefinition m_Insulation;

        //----------------------------------------------------------------------------
        double parInsulationThickness;
        int partDataBasis;

        public SlipOnFlange()
        {
            // The shared function library must be loaded before any UtilityFunctions or PortHelper
            // call in ConstructOutputs.
            CommonSymbolFunctionLoader.Load();
        }

        //----------------------------------------------------------------------------
        protected override void ConstructOutputs()
        {
            try
            {
                //Load all inputs
                //While accessing an input, symbol writer should refrain from using m_<<input name>> object rather should use its corresponding attribute,
                //as m_<<input name>> object may not always contain the latest data entered by the end user.
                //Example: Instead of writing, End User Input = m_UserInput.Value;
                // It should be:
                // If m_UserInput.IsValueOverridden Then
                //       End User Input = m_UserInput.Value
                // Else
                //       End User Input = m_UserInput.DefaultValue
                // End If
                // The above code snippet belongs to Visual Basic.Net and should be ported accordingly to respective language used in the symbol.

                parInsulationThickness = m_InsulationThickness.Value;

                ReferenceData.Middle.PipeComponent pipeComponent = (ReferenceData.Middle.PipeComponent)partFclt.Value;
                SP3DConnection pConnection = this.OccurrenceConnection;

                partDataBasis = pipeComponent.PartDataBasis;

                // Only part data bases 1, 15 and 20 are drawn; any other value raises a
                // not-implemented error.
                switch (partDataBasis)
                {
                    case 1:
                    case 15:
                    case 20:
                        Run(pipeComponent, pConnection);
                        break;
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError((CustomSymbolDefinition)this, partDataBasis);
                        break;
                }

            }
            catch (Exception e)
            {
                //------------------------------------------------------------
                // Please do not consume/handle exception here. Let it be handled by default exception handler.
                // The exception is being rethrown to preserve the current state.
                //------------------------------------------------------------
                throw e;
            }
        }

        void Run(ReferenceData.Middle.PipeComponent pipeComponent, SP3DConnection connection)
        {
            bool Preconnected;
            double fallbackDiameter, SocketOffset = 0, dPipeDia = 0, port2Length, port2CylinderDiameter;
            double FlangeDia = 0, defDist, CompanyPracticeGap;
            double port1SocketOffset, dPort2FlangeThick = 0;
            double dFlangeThick = 0, dDepth = 0;

            Preconnected = true;

            // Part data basis 15 reads port data as not preconnected; 1 and 20 read it as
            // preconnected.
            if (partDataBasis == 15)
            {
                Preconnected = false;
            }

            PipeNozzle pNozzle;

            // Port 1 sits at the origin facing -X, so port 2 is placed along +X at the setback
            // distance chosen below.
            pNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), true, true);
            m_Physical.Outputs["PNoz1"] = pNozzle;

            // Reads port 2 data first so SocketOffset is available as the fallback setback when no
            // catalogued gap applies.
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDia, ref dFlangeThick, ref FlangeDia, ref SocketOffset, ref dDepth, Preconnected);

            defDist = 0;
            CompanyPracticeGap = 0;
            // The catalogued setback is looked up from port 1's NPD and end standard; either
            // missing-data exception leaves port 2 at port 2's socket offset.
            try
            {
                //Get Component index for which the catalog port is needed
                int PortIndex = 1;
                //Get pipe port object to get SBE, SBL, endStandard and NPD
                PipePortDef pPort = pipeComponent.PortDefinitions[PortIndex - 1] as PipePortDef;
                CatalogOutfittingHelper outfitting = new CatalogOutfittingHelper();
                CompanyPracticeGap = outfitting.GetSlipOnFlangeSetbackDistance(pPort.NPD, pPort.EndStandard).CompanyPracticeGap;
                defDist = CompanyPracticeGap;


            }
            catch (ReferenceData.Exceptions.SlipOnFlangeSetBackDistanceDataNotDefinedException)
            {
                defDist = SocketOffset;
            }
            catch (ReferenceData.Exceptions.SlipOnFlangeSetBackDistanceDataNotFoundException)
            {
                defDist = SocketOffset;
            }
            // A catalogued gap of zero is treated like a missing entry, so port 2 never collapses
            // onto port 1 when a socket offset exists.
            if ((CompanyPracticeGap == 0))
            {
                defDist = SocketOffset;
            }
            pNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, new Position(defDist, 0, 0), new Vector(1, 0, 0), false, true);
            m_Physical.Outputs["PNoz2"] = pNozzle;

            // Switches to port 1 data; port1SocketOffset keeps that port's socket offset for the length of the second
            // cylinder.
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDia, ref dFlangeThick, ref FlangeDia, ref SocketOffset, ref dDepth, Preconnected);

            port1SocketOffset = SocketOffset;


            // Diameter fallback used when port 2 has no flange diameter; for pipe 0.1 and flange 0.2
            // this gives 0.1 + 0.3 * 0.1 = 0.13.
            fallbackDiameter = dPipeDia + (0.3 * (FlangeDia - dPipeDia));


            // A zero length would give a degenerate cylinder, so a minimal 0.0001 length is used
            // instead.
            if ((dFlangeThick == 0))
            {
                dFlangeThick = 0.0001;
            }
            if ((FlangeDia == 0))
            {
                FlangeDia = dPipeDia;
            }

            Position BottomPoint, TopPoint;
            Projection3d catCyl_Port1;
            BottomPoint = new Position(0, 0, 0);
            TopPoint = new Position(dFlangeThick, 0, 0);
            catCyl_Port1 = Graphics3D.CreateCylinder(BottomPoint, TopPoint, FlangeDia, true);
            m_Physical.Outputs["CylinderPort1"] = catCyl_Port1;

            // Reloads port 2 values; every output after this depends on the order of these port
            // reads.
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDia, ref dFlangeThick, ref FlangeDia, ref SocketOffset, ref dDepth, Preconnected);

            // Length falls back from port 2's flange thickness to its depth and then to
            // 0.0001 when either is below that threshold.
            port2Length = dFlangeThick;
            if (dFlangeThick < 0.0001)
            {
                port2Length = dDepth;
                if (dDepth < 0.0001)
                {
                    port2Length = 0.0001;
                }
            }
            BottomPoint.Set(0, 0, 0);
            TopPoint.Set(port2Length + port1SocketOffset, 0, 0);

            if ((FlangeDia == 0))
            {
                port2CylinderDiameter = fallbackDiameter;
            }
            else
            {
                port2CylinderDiameter = FlangeDia;
            }
            if ((TopPoint.X == 0))
            {
                TopPoint.X = 0.0001;
            }
            // Last fallback keeps the cylinder diameter nonzero when both OD and the computed
            // value are zero.
            if ((port2CylinderDiameter == 0))
            {
                port2CylinderDiameter = dPipeDia;
            }

            Projection3d catCyl_Port2 = null;
            catCyl_Port2 = Graphics3D.CreateCylinder(BottomPoint, TopPoint, port2CylinderDiameter, true);
            m_Physical.Outputs["CylinderPort2"] = catCyl_Port2;
            //Create Insulation object
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDia, ref dFlangeThick, ref FlangeDia, ref SocketOffset, ref dDepth, true);
            double InsulatedBodyDiameter;
            // Insulation adds the thickness on both sides; OD 0.2 with thickness 0.025 gives 0.25.
            InsulatedBodyDiameter = FlangeDia + (parInsulationThickness * 2);
            if ((FlangeDia == 0))
            {
                InsulatedBodyDiameter = dPipeDia + (parInsulationThickness * 2);
            }

            //Create Insulation body length
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDia, ref dPort2FlangeThick, ref FlangeDia, ref SocketOffset, ref dDepth, true);
            double dInsulatedBodyLength_Updated;

            // Insulation spans the longer of port 2's length and port 1's length plus one
            // insulation thickness.
            if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(dPort2FlangeThick, dFlangeThick + parInsulationThickness))
            {
                dInsulatedBodyLength_Updated = dPort2FlangeThick;
            }
            else
            {
                dInsulatedBodyLength_Updated = dFlangeThick + parInsulationThickness;
            }

            Position oPoint1 = new Position(dInsulatedBodyLength_Updated, 0, 0);
            // Axis runs from the origin to the end point; its length is taken before normalizing
            // so the projection keeps the full extent.
            Vector oInsulationAxis = new Vector(oPoint1.X, oPoint1.Y, oPoint1.Z);
            double insulationLength = oInsulationAxis.Length;
            oInsulationAxis.Length = 1;
            Valnovex.SP3D.Common.Middle.Circle3d CenterSK = Graphics3D.CreateCircle(new Position(0, 0, 0), oInsulationAxis, (InsulatedBodyDiameter / 2));
            Projection3d oInsulated_Port3 = Graphics3D.CreateProjection(CenterSK, oInsulationAxis, insulationLength, true);

            m_Insulation.Outputs["InsulatedBody"] = oInsulated_Port3;
        }
    }
}
