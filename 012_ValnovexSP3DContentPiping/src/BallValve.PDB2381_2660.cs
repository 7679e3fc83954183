/*
 * Builds the physical and insulation graphics and the two pipe nozzles of a ball valve laid along
 * the X axis about the origin, with port 1 toward negative X and port 2 toward positive X.
 * RunPDB2381_2660 first reads flange and pipe data for both ports, then adds end cylinders, a body
 * box, tapered cones, nozzles, port insulation and an operator to the physical or insulation
 * output collections. Part data basis 2381 spreads the end-to-end length evenly about the centre.
 * Any other basis keeps the right end at the valve face and puts all the extra length on the left.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    public partial class BallValve : CustomSymbolDefinition
    {
        /// <summary>
        /// The names Cone1 and Cone2 appear in both the physical and the insulation collections,
        /// but no name is repeated within one collection.
        /// </summary>
        private void RunPDB2381_2660(PipeComponent pipeComponent, SP3DConnection connection)
        {          
            try
            {
                // Verifies that the values are not zero.
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "ValveFacetoFace" });

                //Get the parts data basis value for changing the catalog behavior of the aggregator part
                int numPartDataBasis = pipeComponent.PartDataBasis;

                //Get all the piping port data required for rendering the part
                double[] inPortPipeDia = new double[2] ;
                double[] inPortFlangeDia = new double[2];
                double[] inPortFlangeThk = new double[2];
                double[] inPortDepth = new double[2];
                double[] inPortCptOffset = new double[2];
                // Index 0 holds port 1 data and drives the left-hand geometry, and index 1 holds
                // port 2 data for the right-hand side.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref inPortPipeDia[0], ref inPortFlangeThk[0], ref inPortFlangeDia[0], ref inPortCptOffset[0], ref inPortDepth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref inPortPipeDia[1], ref inPortFlangeThk[1], ref inPortFlangeDia[1], ref inPortCptOffset[1], ref inPortDepth[1], true);

                //Insert your code here for output 1(LeftCone)
                Position p1 = new Position();
                Position p2 = new Position();

                if (numPartDataBasis == 2381)
                {// flanged both ends
                    p1.Set(-0.5 * parEndtoEnd, 0, 0);
                }
                else
                {// flanged left end
                    // With EndtoEnd 0.6 and FacetoFace 0.4, basis 2381 starts at -0.3, while this
                    // branch starts at -(0.6 - 0.2) = -0.4. In both cases the cylinder ends at the
                    // left valve face, -0.2.
                    p1.Set(-(parEndtoEnd - 0.5 * parValveFacetoFace), 0, 0);
                }
				p2.Set(-0.5 * parValveFacetoFace, 0, 0);
                Projection3d cyl = Graphics3D.CreateCylinder(p1, p2, inPortPipeDia[0], true);
                m_Physical.Outputs.Add("LeftCone", cyl);
                
                // The insulation starts at the physical LeftCone start for each basis.
                if (numPartDataBasis == 2381)
                    p1.Set(-0.5 * parEndtoEnd, 0, 0);
                else
                    p1.Set(-(parEndtoEnd - 0.5 * parValveFacetoFace), 0, 0);
                p2.Set(-0.5 * parValveFacetoFace, 0, 0);

                // Insulation
                cyl = Graphics3D.CreateCylinder(p1, p2, inPortPipeDia[0] + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsLeftCone", cyl);

                //Insert your code here for output 2(ValveBody)
                p1.Set(-0.4 * parValveFacetoFace, -parOffsetFrmValCen, -parOffsetFrmValCen);
                p2.Set(0.4 * parValveFacetoFace, parOffsetFrmValCen, parOffsetFrmValCen);
                Projection3d box = Graphics3D.CreateBox(p1, p2);
                m_Physical.Outputs.Add("ValveBody", box);

                // Insulation
                double boxWidth = 0.4 * parValveFacetoFace + parInsulationThickness;
                p1.Set(-boxWidth, -parOffsetFrmValCen - parInsulationThickness, -parOffsetFrmValCen - parInsulationThickness);
                boxWidth = 0.4 * parValveFacetoFace + parInsulationThickness;
				p2.Set(boxWidth, parOffsetFrmValCen + parInsulationThickness, parOffsetFrmValCen + parInsulationThickness);
                box = Graphics3D.CreateBox(p1, p2);
                m_Insulation.Outputs.Add("BallInsulation", box);

                //Insert your code here for output 3(RightCone)
				if (numPartDataBasis == 2381)
                {// flanged both ends
                    // In other bases there is no right end cylinder, because port 2 sits right at
                    // the valve face.
                    p1.Set(0.5 * parValveFacetoFace, 0, 0);
                    p2.Set(0.5 * parEndtoEnd, 0, 0);
                    Projection3d cyl1 = Graphics3D.CreateCylinder(p1, p2, inPortPipeDia[1], true);
                    m_Physical.Outputs.Add("RightCone", cyl1);

                    cyl1 = Graphics3D.CreateCylinder(p1, p2, inPortPipeDia[1] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsRightCone", cyl1);
                }
                
                // The cones
                p1.Set(-0.4 * parValveFacetoFace, 0, 0);
				p2.Set(-0.5 * parValveFacetoFace, 0, 0);
                // inlet cone
                double inletConeRadius = (parOffsetFrmValCen + inPortPipeDia[0] / 2)/2;
                // outlet cone
                double outletConeRadius = (parOffsetFrmValCen + inPortPipeDia[1] / 2)/2;

                // Output Cone1
                Cone3d cone = Graphics3D.CreateCone(p1, p2, inletConeRadius, inPortPipeDia[0] / 2, true);
                m_Physical.Outputs.Add("Cone1", cone);
				
				 // Output Cone1 insulation
                p1.Set(-0.4 * parValveFacetoFace, 0, 0);
                // The insulation cone runs one insulation thickness past the valve face, and both
                // of its radii are widened by that thickness.
                p2.Set(-0.5 * parValveFacetoFace - parInsulationThickness, 0, 0);
                cone = Graphics3D.CreateCone(p1, p2, inletConeRadius+parInsulationThickness, inPortPipeDia[0] / 2 + parInsulationThickness, true);
                m_Insulation.Outputs.Add("Cone1", cone);

                p1.Set(0.4 * parValveFacetoFace, 0, 0);
                p2.Set(0.5 * parValveFacetoFace, 0, 0);
                // Output Cone2
                cone = Graphics3D.CreateCone(p1, p2, outletConeRadius, inPortPipeDia[1] / 2, true);
                m_Physical.Outputs.Add("Cone2", cone);
				
				 // Output Cone2 insulation
                p1.Set(0.4 * parValveFacetoFace, 0, 0);
                p2.Set(0.5 * parValveFacetoFace + parInsulationThickness, 0, 0);
                cone = Graphics3D.CreateCone(p1, p2, outletConeRadius+parInsulationThickness, inPortPipeDia[1] / 2 + parInsulationThickness, true);
                m_Insulation.Outputs.Add("Cone2", cone);

                //Insert your code here for output 4(Nozzle1)               
                Position center = new Position();
                Vector axis = new Vector();

                if (numPartDataBasis == 2381)
                {// flanged both ends
                    center.Set(-0.5 * parEndtoEnd, 0, 0);
                }
                else
                {// flanged left end
                    // This gives the same point as the left end set at the start, so nozzle 1
                    // lines up with the end of the left cylinder.
                    center.Set(-parEndtoEnd + 0.5 * parValveFacetoFace, 0, 0);
                }

                // The nozzle axes point outward from the valve: -X for port 1 and +X for port 2.
                axis.Set(-1, 0, 0);
                PipeNozzle pPNoz1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, center, axis, true, true);
                m_Physical.Outputs.Add("PNoz1", pPNoz1);

                //Insert your code here for output 5(Nozzle2)
                if (numPartDataBasis == 2381)
                {// flanged both ends
                    center.Set(0.5 * parEndtoEnd, 0, 0);
                }
                else // flanged left end
                {
                    // For bases other than 2381, port 2 sits on the right valve face and not at
                    // half the end-to-end length.
                    center.Set(0.5 * parValveFacetoFace, 0, 0);
                }
                axis.Set(1, 0, 0);
                PipeNozzle pPNoz2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, center, axis, true, true);
                m_Physical.Outputs.Add("PNoz2", pPNoz2);     

                //Insert your code here for output 6(ValveOperator)
				// Insulation for the ports
				if (!UtilityFunctions.CompareDoubleEqualTo(inPortFlangeThk[0], 0))
                {
                    // The start matches the position of nozzle 1 for either basis. The insulation
                    // then runs inward by the flange thickness plus the insulation thickness.
                    double port1Start = (numPartDataBasis == 2381) ? -0.5 * parEndtoEnd : -(parEndtoEnd - 0.5 * parValveFacetoFace);
                    p1.Set(port1Start, 0, 0);
					p2.Set(port1Start + inPortFlangeThk[0]+ parInsulationThickness, 0, 0); 

					// If the flange plus insulation would be longer than the whole end-to-end
					// length, the insulation is cut off at the valve centre.
					if (UtilityFunctions.CompareDoubleGreaterThan((inPortFlangeThk[0]+ parInsulationThickness), parEndtoEnd))
					{
						p2.Set(0, 0, 0);
					}

					// The diameter uses the larger of the flange and pipe diameters, so the
					// insulation covers whichever one is wider.
					double diameter = Math.Max(inPortFlangeDia[0],inPortPipeDia[0]) + 2 * parInsulationThickness;
					Projection3d cyl2 = Graphics3D.CreateCylinder(p1, p2, diameter, true);
					m_Insulation.Outputs.Add("InsPort1", cyl2);
                }

				// Insulation for the ports
				if (!UtilityFunctions.CompareDoubleEqualTo(inPortFlangeThk[1], 0))
                {
					if (numPartDataBasis == 2381)
					{// flanged both ends
						p1.Set(0.5 * parEndtoEnd, 0, 0);
						// On port 2 the insulation runs from the nozzle position back toward the
						// centre, mirroring port 1.
						p2.Set(0.5 * parEndtoEnd - inPortFlangeThk[1] - parInsulationThickness, 0, 0);
					}
					else
					{// flanged left end
						p1.Set(0.5 * parValveFacetoFace, 0, 0);
						p2.Set(0.5 * parValveFacetoFace - inPortFlangeThk[1] - parInsulationThickness, 0, 0);
					}

					if (UtilityFunctions.CompareDoubleGreaterThan((inPortFlangeThk[1]+ parInsulationThickness), parEndtoEnd))
					{
						p2.Set(0, 0, 0);
					}

					double diameter = Math.Max(inPortFlangeDia[1],inPortPipeDia[1]) + 2 * parInsulationThickness;
					Projection3d cyl2 = Graphics3D.CreateCylinder(p1, p2, diameter, true);
					m_Insulation.Outputs.Add("InsPort2", cyl2);
                }
				// Output ValveOperator
                ComponentOcc valveOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0.0, 0.0, 0.0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0.0, 1.0, 0.0));

                // Assign the valve operator offset property
                if (valveOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                    valveOperator.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                m_Physical.Outputs.Add("ValveOperator", valveOperator);

            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
