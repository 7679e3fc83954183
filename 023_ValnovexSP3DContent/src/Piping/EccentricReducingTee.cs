/*
 * Builds the physical nozzles and insulation cylinders of an eccentric reducing tee from catalog
 * inputs. ConstructOutputs copies the input values into fields, reads the part's data basis and
 * hands bases 1 and 25 to RunPDB1_25. RunPDB1_25 takes the face-to-center lengths either straight
 * from the face inputs or from the seat inputs plus port depth less port offset. The run lies
 * along X, centered on the origin, and the branch points along +Y. The branch axis is raised in Z
 * so the smaller branch sits eccentrically against the run. Nozzles go to the Physical aspect and
 * insulation cylinders to the Insulation aspect, under the names their attributes declare.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;

using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// RunPDB1_25 adds its outputs under the names declared on the two aspect fields below: three
    /// nozzles and five insulation cylinders.
    /// </summary>
    [VariableOutputs]
    [SymbolVersion("1.0.0.0")]
    [CacheOption(CacheOptionType.Cached)]
    public class EccentricReducingTee : CustomSymbolDefinition
    {
        //Custom Variables 
        private double parFace1toCenter;
        /// <summary>
        /// These hold copies of the input values, taken at the start of ConstructOutputs and read
        /// by RunPDB1_25.
        /// </summary>
        private double parFace2toCenter;
        private double parInsulationThickness;
        private double parSeat1toCenter;
        private double parSeat2toCenter;
        /// <summary>
        /// Set from the part in ConstructOutputs and read again in RunPDB1_25 to choose between
        /// face and seat dimensions.
        /// </summary>
        private int partDataBasis;
        //Inputs
        //Part Input
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        /// <summary>
        /// Face dimensions are used for data basis 1 and seat dimensions for 25; Face2toCenter is
        /// the only length input with a nonzero default, 0.025.
        /// </summary>
        [InputDouble(2, "Face1toCenter", "Face 1 to Center", 0, true)]
        public InputDouble m_Face1toCenter;
        [InputDouble(3, "Face2toCenter", "Face 2 to Center", 0.025, true)]
        public InputDouble m_Face2toCenter;
        /// <summary>
        /// Added twice to each diameter in the Insulation aspect, and once to each port cylinder's
        /// length.
        /// </summary>
        [InputDouble(4, "InsulationThickness", "Insulation Thickness", 0)]
        public InputDouble m_InsulationThickness;
        [InputDouble(5, "Seat1toCenter", "Seat 1 to Center", 0, true)]
        public InputDouble m_Seat1toCenter;
        [InputDouble(6, "Seat2toCenter", "Seat 2 to Center", 0, true)]
        public InputDouble m_Seat2toCenter;


        //Physical Aspect
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("PNoz3", "Nozzle 3")]
        public AspectDefinition m_Physical;
        //Insulation Aspect
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [SymbolOutput("InsulatedPort1", "Insulated Port 1")]
        [SymbolOutput("InsulatedPort2", "Insulated Port 2")]
        [SymbolOutput("InsulatedPort3", "Insulated Port 3")]
        [SymbolOutput("InsulatedBranch", "Insulated Branch")]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// Loads the symbol functions assembly each time an instance is constructed, before any
        /// outputs are built.
        /// </summary>
        public EccentricReducingTee()
        {
            CommonSymbolFunctionLoader.Load();
        }

        protected override void ConstructOutputs()
        {
            try
            {
                this.parFace1toCenter = this.m_Face1toCenter.Value;
                this.parFace2toCenter = this.m_Face2toCenter.Value;
                this.parInsulationThickness = this.m_InsulationThickness.Value;
                this.parSeat1toCenter = this.m_Seat1toCenter.Value;
                this.parSeat2toCenter = this.m_Seat2toCenter.Value;

                //Get Part
                var pipeComponent = (PipeComponent)this.partFclt.Value;

                SP3DConnection connection = this.OccurrenceConnection;

                //PartDataBasis           
                this.partDataBasis = pipeComponent.PartDataBasis;

                // Bases 1 and 25 share one method that branches again on the stored partDataBasis;
                // any other value goes to the not-implemented error helper and adds no outputs
                // here.
                switch (this.partDataBasis)
                {
                    case 1:
                    case 25:
                        this.RunPDB1_25(pipeComponent, connection);
                        break;

                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, this.partDataBasis);
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void RunPDB1_25(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Port data start at zero and are filled through ref by GetPipingPortData, in the
            // order diameter, flange thickness, flange diameter, offset, depth.
            double pipeDiamPort1 = 0, pipeDiamPort2 = 0, pipeDiamPort3 = 0;
            double flangeThickPort1 = 0, flangeThickPort2 = 0, flangeThickPort3 = 0;
            double flangeDiamPort1 = 0, flangeDiamPort2 = 0, flangeDiamPort3 = 0;
            double offsetPort1 = 0, offsetPort2 = 0, offsetPort3 = 0;
            double depthPort1 = 0, depthPort2 = 0, depthPort3 = 0;

            try
            {
                // The first value is the distance from the center to the port 1 and port 2 faces
                // on the run; the second is the distance from the center to the port 3 face on the
                // branch.
                double slngFace1toCenter = 0;
                double slngFace2toCenter = 0;

                //Return appropriate values from Get Part
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiamPort1, ref flangeThickPort1, ref flangeDiamPort1, ref offsetPort1, ref depthPort1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiamPort2, ref flangeThickPort2, ref flangeDiamPort2, ref offsetPort2, ref depthPort2, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiamPort3, ref flangeThickPort3, ref flangeDiamPort3, ref offsetPort3, ref depthPort3, true);

                // Only 1 or 25 reach here, so this branch is basis 1 and takes the face-to-center
                // inputs directly.
                if (this.partDataBasis <= 1)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter");

                    slngFace1toCenter = this.parFace1toCenter;
                    slngFace2toCenter = this.parFace2toCenter;
                }
                else if (this.partDataBasis == 25)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "Seat1toCenter", "Seat2toCenter");

                    // Seat distances become face distances by adding port depth and subtracting
                    // port offset: seat 0.1, depth 0.02 and offset 0.005 give 0.115. Both run ends
                    // use port 1 data and the branch uses port 3 data.
                    slngFace1toCenter = this.parSeat1toCenter + depthPort1 - offsetPort1;
                    slngFace2toCenter = this.parSeat2toCenter + depthPort3 - offsetPort3;
                }

                // Nozzle 1 sits at the port 1 face with a length of twice the run half-length less
                // the port 2 flange thickness, e.g. 2 × 0.2 − 0.02 = 0.38.
                PipeNozzle nozzle;

                // Create Physical Aspect
                nozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-slngFace1toCenter, 0, 0),
                                                              new Vector(-1, 0, 0), (slngFace1toCenter * 2) - flangeThickPort2,
                                                              true, true);
                this.m_Physical.Outputs.Add("PNoz1", nozzle);

                // Port 2 mirrors port 1 across the origin, faces +X and is given no length of its
                // own.
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(slngFace1toCenter, 0, 0),
                                                       new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", nozzle);

                // The branch axis is raised by half the diameter difference: a 0.2 run and a 0.1
                // branch give z = 0.05, so the branch top at 0.05 + 0.05 lines up with the run top
                // at 0.1.
                nozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(0, slngFace2toCenter, (pipeDiamPort1 - pipeDiamPort3) / 2),
                                                              new Vector(0, 1, 0), slngFace2toCenter, true, true);
                this.m_Physical.Outputs.Add("PNoz3", nozzle);

                // Create Insulation Aspect
                // By Port
                flangeThickPort1 = flangeThickPort1 == 0 ? 0.0001 : flangeThickPort1;
                // The body cylinder spans between the inner faces of the two run flanges, both
                // measured with the port 1 flange thickness, which was set to 0.0001 just above if
                // it was zero.
                Position p1 = new Position(-(slngFace1toCenter - flangeThickPort1), 0, 0);
                Position p2 = new Position(slngFace1toCenter - flangeThickPort1, 0, 0);
                // A 0.2 pipe with 0.05 insulation gives 0.2 + 2 × 0.05 = 0.3.
                double diameter = pipeDiamPort1 + (this.parInsulationThickness * 2);
                var insBody = Graphics3D.CreateCylinder(p1, p2, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", insBody);

                // The port 1 cylinder runs inward from the face by flange thickness plus
                // insulation thickness, and takes the larger of flange and pipe diameter, so a
                // zero flange diameter still yields a pipe-sized cover.
                p1.Set(-slngFace1toCenter, 0, 0);
                p2.Set(-(slngFace1toCenter - flangeThickPort1 - this.parInsulationThickness), 0, 0);
                diameter = Math.Max(flangeDiamPort1, pipeDiamPort1) + (this.parInsulationThickness * 2);
                var insPort1 = Graphics3D.CreateCylinder(p1, p2, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort1", insPort1);

                // As for port 1, a zero flange thickness becomes 0.0001, so the cylinder length
                // stays above zero even when the insulation thickness is zero.
                flangeThickPort2 = flangeThickPort2 == 0 ? 0.0001 : flangeThickPort2;
                p1.Set(slngFace1toCenter, 0, 0);
                p2.Set(slngFace1toCenter - flangeThickPort2 - this.parInsulationThickness, 0, 0);
                diameter = Math.Max(pipeDiamPort2, flangeDiamPort2) + (this.parInsulationThickness * 2);
                var insPort2 = Graphics3D.CreateCylinder(p1, p2, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort2", insPort2);

                flangeThickPort3 = flangeThickPort3 == 0 ? 0.0001 : flangeThickPort3;
                // The branch cylinder runs from y = 0 on the run axis to the port 3 face, at the
                // same raised Z as nozzle 3.
                p1.Set(0, 0, (pipeDiamPort1 - pipeDiamPort3) / 2);
                p2.Set(0, slngFace2toCenter, (pipeDiamPort1 - pipeDiamPort3) / 2);
                diameter = pipeDiamPort3 + (this.parInsulationThickness * 2);
                var insBranch = Graphics3D.CreateCylinder(p1, p2, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedBranch", insBranch);

                // Port 3 insulation is measured back along -Y from the branch face, in the same
                // way as for port 1.
                p1.Set(0, slngFace2toCenter, (pipeDiamPort1 - pipeDiamPort3) / 2);
                p2.Set(0, slngFace2toCenter - flangeThickPort3 - this.parInsulationThickness, (pipeDiamPort1 - pipeDiamPort3) / 2);
                diameter = Math.Max(pipeDiamPort3, flangeDiamPort3) + (this.parInsulationThickness * 2);
                var insPort3 = Graphics3D.CreateCylinder(p1, p2, diameter, true);
                this.m_Insulation.Outputs.Add("InsulatedPort3", insPort3);

            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
