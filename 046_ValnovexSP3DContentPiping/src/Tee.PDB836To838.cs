/*
 * Builds the physical and insulation geometry for tee-shaped pipe parts with part data bases 836,
 * 837 and 838. Each part has a straight header along the X axis and two branches that leave it in
 * the direction parAngle within the XY plane. Both methods read port dimensions through
 * UtilityFunctions.GetPipingPortData, create cylinders with Graphics3D.CreateCylinder and nozzles
 * with PortHelper, and add each result by name to the m_Physical or m_Insulation outputs. They
 * read and write class-level parameters and port fields such as parFacetoFace, parFace2toCenter,
 * pipeDiam and flangeThick, so a value that one step derives or loads is what later steps see.
 * RunPDB836_837 places the two branches side by side in Z, while RunPDB838 spaces them apart along
 * the header in X.
 */
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
using System;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class Tee : Valnovex.SP3D.Common.Middle.Services.CustomSymbolDefinition
    {
        /// <summary>
        /// The header runs from -parFace1toCenter to +parFace2toCenter on X. Branches 3 and 4 share
        /// parFace3toCenter and parAngle but lie in planes offset in Z: -flangeDiam3/2 below the XY
        /// plane and +flangeDiam4/2 above it.
        /// </summary>
        private void RunPDB836_837(Valnovex.SP3D.ReferenceData.Middle.PipeComponent pipeComponent, SP3DConnection connection)
        {
            int pdb;
            // Port 2 to 4 data goes into these locals, while port 1 fills the class-level
            // pipeDiam, flangeThick, flangeDiam, cptOffset and depth fields, which the header
            // insulation reads later.
            double pipeDiam2 = 0, flangeThick2 = 0, flangeDiam2 = 0, cptOffset2 = 0, depth2 = 0;
            double pipeDiam3 = 0, flangeThick3 = 0, flangeDiam3 = 0, cptOffset3 = 0, depth3 = 0;
            double pipeDiam4 = 0, flangeThick4 = 0, flangeDiam4 = 0, cptOffset4 = 0, depth4 = 0;
            double insLength, insDiam;
            Position pointLCS = new Position();
            Position pointRCS = new Position();
            Projection3d objOutputBody;
            PipeNozzle output;
            int branchCount;

            try
            {
                // For basis 836 the face-to-face length is the input and the port 2 distance is
                // derived from it: parFacetoFace 0.5 and parFace1toCenter 0.2 give
                // parFace2toCenter 0.3. This must come before nozzle 2 is placed at
                // parFace2toCenter.
                if (pipeComponent.PartDataBasis == 836)
                {
                    parFace2toCenter = parFacetoFace - parFace1toCenter;
                }
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam4, ref flangeThick4, ref flangeDiam4, ref cptOffset4, ref depth4, true);

                #region "Physical Aspect"

                // A zero flange diameter (plain end) falls back to the pipe diameter, so the
                // branch still gets a non-zero Z offset from the header plane.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam3, 0))
                {
                    flangeDiam3 = pipeDiam3;
                }

                // The branch cylinder starts at X 0, Y -pipeDiam/2 (using the port 1 pipe
                // diameter) and runs along parAngle to the port 3 face, less its depth and plus
                // its cut-point offset. With parFace3toCenter 0.3, depth3 0.02, cptOffset3 0 and
                // parAngle 0, it ends at X 0.28.
                pointLCS.Set(0, -pipeDiam / 2, -flangeDiam3 / 2);
                pointRCS.Set((parFace3toCenter - depth3 + cptOffset3) * Math.Cos(parAngle),
                            (parFace3toCenter - depth3 + cptOffset3) * Math.Sin(parAngle), -flangeDiam3 / 2);
                objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, pipeDiam3, true);
                // The counter makes the output names ObjCyl_1 and ObjCyl_2 unique within
                // m_Physical.
                pdb = 1;
                m_Physical.Outputs.Add("ObjCyl_" + pdb, objOutputBody);

                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam4, 0))
                {
                    flangeDiam4 = pipeDiam4;
                }

                // This mirrors the port 3 branch on the other side of the XY plane, using port 4's
                // depth, offset and flange diameter.
                pointLCS.Set(0, -pipeDiam / 2, flangeDiam4 / 2);
                pointRCS.Set((parFace3toCenter - depth4 + cptOffset4) * Math.Cos(parAngle),
                            (parFace3toCenter - depth4 + cptOffset4) * Math.Sin(parAngle), flangeDiam4 / 2);
                objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, pipeDiam4, true);
                pdb++;
                m_Physical.Outputs.Add("ObjCyl_" + pdb, objOutputBody);

                // For basis 837 the two face-to-center distances are the inputs and the total is
                // derived, so 0.2 + 0.3 gives 0.5. The port 1 nozzle below takes this value as its
                // length.
                if (pipeComponent.PartDataBasis == 837)
                {
                    parFacetoFace = parFace1toCenter + parFace2toCenter;
                }

                // Port 1 sits at the header's left end facing -X, and parFacetoFace is passed as
                // the nozzle length.
                output = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFace1toCenter, 0, 0),
                                                                        new Valnovex.SP3D.Common.Middle.Vector(-1, 0, 0), parFacetoFace, true, true);
                pdb = 1;
                m_Physical.Outputs.Add("ObjNozz_" + pdb, output);

                //CreatePipeNozzle
                output = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace2toCenter, 0, 0), new Vector(1, 0, 0),
                                                                true, true);
                m_Physical.Outputs.Add("PNoz1", output);

                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam3, 0))
                {
                    flangeDiam3 = pipeDiam3;
                }

                // The branch nozzles sit at the full parFace3toCenter along parAngle, at the same
                // Z offsets as their cylinders, and point outward along the branch direction.
                output = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(parFace3toCenter * Math.Cos(parAngle),
                                                                parFace3toCenter * Math.Sin(parAngle), -flangeDiam3 / 2),
                                                                new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true);
                m_Physical.Outputs.Add("PNoz2", output);

                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam4, 0))
                {
                    flangeDiam4 = pipeDiam4;
                }

                output = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, new Position(parFace3toCenter * Math.Cos(parAngle),
                                                                parFace3toCenter * Math.Sin(parAngle), flangeDiam4 / 2),
                                                                new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true);
                m_Physical.Outputs.Add("PNoz3", output);

                #endregion

                #region "Insulation Aspect"

                // Branch insulation starts where the physical branch starts but runs to the port
                // face itself, with no depth or offset correction. Its diameter grows by twice
                // parInsulationThickness, so a 0.1 pipe with 0.025 insulation gives 0.15.
                pointLCS.Set(0, -pipeDiam / 2, -flangeDiam3 / 2);
                pointRCS.Set(parFace3toCenter * Math.Cos(parAngle),
                            parFace3toCenter * Math.Sin(parAngle), -flangeDiam3 / 2);
                objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, pipeDiam3 + 2 * parInsulationThickness, true);
                pdb = 1;
                m_Insulation.Outputs.Add("ObjCyl_" + pdb, objOutputBody);

                pointLCS.Set(0, -pipeDiam / 2, flangeDiam4 / 2);
                pointRCS.Set(parFace3toCenter * Math.Cos(parAngle),
                            parFace3toCenter * Math.Sin(parAngle), flangeDiam4 / 2);
                objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, pipeDiam4 + 2 * parInsulationThickness, true);
                pdb++;
                m_Insulation.Outputs.Add("ObjCyl_" + pdb, objOutputBody);

                // The counter restarts so the header insulation outputs are numbered from
                // ObjIns_1.
                pdb = 0;

                // This is derived again so that the header insulation below uses the summed length
                // for basis 837.
                if (pipeComponent.PartDataBasis == 837)
                {
                    parFacetoFace = parFace1toCenter + parFace2toCenter;
                }

                // Port 1 flange insulation is drawn only when port 1 has a flange. Its length is
                // flangeThick plus parInsulationThickness, capped at parFacetoFace: thickness 0.03
                // and insulation 0.025 give 0.055 on a 0.5 header, while a 0.04 header uses 0.04.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan(parFacetoFace, flangeThick + parInsulationThickness))
                    {
                        insLength = flangeThick + parInsulationThickness;
                    }
                    else
                    {
                        insLength = parFacetoFace;
                    }

                    pointLCS.Set(-parFace1toCenter, 0, 0);
                    pointRCS.Set(-parFace1toCenter + insLength, 0, 0);
                    insDiam = flangeDiam + 2 * parInsulationThickness;
                    objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, insDiam, true);
                    pdb++;
                    m_Insulation.Outputs.Add("ObjIns_" + pdb, objOutputBody);
                }

                // Header body insulation spans from behind the port 1 flange to parFacetoFace -
                // parFace1toCenter. That end equals parFace2toCenter when the values were derived
                // above.
                insDiam = pipeDiam + 2 * parInsulationThickness;
                pointLCS.Set(-parFace1toCenter + flangeThick, 0, 0);
                pointRCS.Set(parFacetoFace - parFace1toCenter, 0, 0);
                objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, insDiam, true);
                pdb++;
                m_Insulation.Outputs.Add("ObjIns_" + pdb, objOutputBody);

                // Port 2 flange insulation runs back from the port 2 face by flangeThick2 only,
                // without the extra insulation thickness used at port 1.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    pointLCS.Set(parFacetoFace - parFace1toCenter, 0, 0);
                    pointRCS.Set(parFacetoFace - parFace1toCenter - flangeThick2, 0, 0);
                    insDiam = flangeDiam2 + 2 * parInsulationThickness;
                    objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, insDiam, true);
                    m_Insulation.Outputs.Add("ObjIns_", objOutputBody);
                }

                // branchCount records whether the port 3 branch flange was insulated, so the port
                // 4 flange can be given a different output name.
                branchCount = 0;

                // Branch flange insulation starts at the port 3 face and runs back toward the
                // header by flangeThick3 + parInsulationThickness along parAngle, keeping the
                // branch's Z offset.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0))
                {
                    insDiam = flangeDiam3 + 2 * parInsulationThickness;
                    pointLCS.Set(parFace3toCenter * Math.Cos(parAngle),
                                 parFace3toCenter * Math.Sin(parAngle), -flangeDiam3 / 2);
                    pointRCS.Set((parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Cos(parAngle),
                                 (parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Sin(parAngle), -flangeDiam3 / 2);
                    objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, insDiam, true);
                    m_Insulation.Outputs.Add("InsulatedBody", objOutputBody);
                    branchCount++;
                }

                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick4, 0))
                {
                    insDiam = flangeDiam4 + 2 * parInsulationThickness;
                    pointLCS.Set(parFace3toCenter * Math.Cos(parAngle),
                                 parFace3toCenter * Math.Sin(parAngle), flangeDiam4 / 2);
                    pointRCS.Set((parFace3toCenter - flangeThick4 - parInsulationThickness) * Math.Cos(parAngle),
                                 (parFace3toCenter - flangeThick4 - parInsulationThickness) * Math.Sin(parAngle), flangeDiam4 / 2);
                    objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, insDiam, true);

                    // When port 3 is flanged, the port 4 flange is named InsulatedPort1; when port
                    // 3 is plain, it takes InsulatedBody.
                    if (branchCount == 0)
                        m_Insulation.Outputs.Add("InsulatedBody", objOutputBody);
                    else
                        m_Insulation.Outputs.Add("InsulatedPort1", objOutputBody);
                }

                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The header is centered on the origin, from -parFacetoFace/2 to +parFacetoFace/2. The two
        /// branches leave it in the XY plane at X -parOffBranch1toBranch2/2 and
        /// +parOffBranch1toBranch2/2, both at parAngle, and each reaches parFace3toCenter from its
        /// own start point.
        /// </summary>
        private void RunPDB838(Valnovex.SP3D.ReferenceData.Middle.PipeComponent pipeComponent, SP3DConnection connection)
        {
            Position pointLCS = new Position();
            Position pointRCS = new Position();
            Projection3d objOutputBody;
            PipeNozzle output;
            int ObjNo;
            // The class-level pipeDiam, flangeThick, flangeDiam and depth fields are loaded from
            // port 3, then 4, then 3 and 4 again, and finally port 1, so each geometry step uses
            // whichever port was read last.
            double pipeDiam2 = 0, flangeThick2 = 0, flangeDiam2 = 0, cptOffset2 = 0, depth2 = 0;
            double pipeDiam3 = 0, flangeThick3 = 0, flangeDiam3 = 0, cptOffset3 = 0, depth3 = 0;
            double pipeDiam4 = 0, flangeThick4 = 0, flangeDiam4 = 0, depth4 = 0;
            double insLength, insDiam;
            int branchCount;

            try
            {
                // Port 3 data is loaded into the class-level fields first because the first branch
                // cylinder needs its diameter and depth.
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

                #region "Physical Aspect"

                // The first branch ends short of the port 3 face by its depth. With spacing 0.4,
                // parFace3toCenter 0.3, depth 0.02 and parAngle π/2 radians, it runs from (-0.2,
                // 0, 0) to about (-0.2, 0.28, 0).
                pointLCS.Set(-parOffBranch1toBranch2 / 2, 0, 0);
                pointRCS.Set(-parOffBranch1toBranch2 / 2 + (parFace3toCenter - depth) * Math.Cos(parAngle),
                            (parFace3toCenter - depth) * Math.Sin(parAngle), 0);
                objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, pipeDiam, true);
                m_Physical.Outputs.Add("PNoz1", objOutputBody);

                // Reloading overwrites the port 3 values in the shared fields with port 4's
                // values.
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam, 0))
                {
                    flangeDiam = pipeDiam;
                }

                // The second branch starts at +parOffBranch1toBranch2/2 and runs the full
                // parFace3toCenter along parAngle.
                pointLCS.Set(parOffBranch1toBranch2 / 2, 0, 0);
                pointRCS.Set(parOffBranch1toBranch2 / 2 + parFace3toCenter * Math.Cos(parAngle),
                            parFace3toCenter * Math.Sin(parAngle), 0);
                objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, pipeDiam, true);
                m_Physical.Outputs.Add("PNoz2", objOutputBody);

                //CreatePipeNozzle
                output = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFacetoFace / 2, 0, 0),
                                                            new Valnovex.SP3D.Common.Middle.Vector(-1, 0, 0), parFacetoFace, true, true);
                // The port 1 nozzle sits at the left end of the centered header, facing -X, with
                // parFacetoFace as its length. Port 2 mirrors it at +parFacetoFace/2 facing +X.
                m_Physical.Outputs.Add("PNoz3", output);

                output = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0),
                                                                    true, true);
                ObjNo = 1;
                m_Physical.Outputs.Add("ObjNozz_" + ObjNo.ToString(), output);

                // The branch nozzles sit at the outer end of each branch, offset in X by half the
                // branch spacing and pointing along (cos parAngle, sin parAngle, 0).
                output = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(-parOffBranch1toBranch2 / 2 + parFace3toCenter * Math.Cos(parAngle),
                                                                    parFace3toCenter * Math.Sin(parAngle), 0),
                                                                    new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true);
                ObjNo++;
                m_Physical.Outputs.Add("ObjNozz_" + ObjNo.ToString(), output);

                output = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, new Position(parOffBranch1toBranch2 / 2 + parFace3toCenter * Math.Cos(parAngle),
                                                                    parFace3toCenter * Math.Sin(parAngle), 0),
                                                                    new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true);
                ObjNo = 1;
                m_Physical.Outputs.Add("ObjNoz_" + ObjNo.ToString(), output);

                #endregion

                #region "Insulation Aspect"

                // Port 3 is reloaded because the fields still hold port 4 data from the physical
                // aspect.
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

                // Branch insulation follows the branch all the way to its face, not shortened by
                // depth, with diameter pipeDiam + 2 * parInsulationThickness.
                pointLCS.Set(-parOffBranch1toBranch2 / 2, 0, 0);
                pointRCS.Set(-parOffBranch1toBranch2 / 2 + parFace3toCenter * Math.Cos(parAngle),
                            parFace3toCenter * Math.Sin(parAngle), 0);
                objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, pipeDiam + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsulatedBody", objOutputBody);

                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam, 0))
                {
                    flangeDiam = pipeDiam;
                }

                pointLCS.Set(parOffBranch1toBranch2 / 2, 0, 0);
                pointRCS.Set(parOffBranch1toBranch2 / 2 + parFace3toCenter * Math.Cos(parAngle),
                            parFace3toCenter * Math.Sin(parAngle), 0);
                objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, pipeDiam + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsulatedPort1", objOutputBody);
                
                // Port 1 must be read into the class-level fields here, because until now they
                // held port 4 values and the header insulation below uses flangeThick, flangeDiam
                // and pipeDiam as port 1's.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam4, ref flangeThick4, ref flangeDiam4, ref cptOffset, ref depth4, true);

                // Half the face-to-face length locates the header ends, so 0.5 puts them at -0.25
                // and +0.25.
                double Crotchlength = parFacetoFace / 2;
                ObjNo = 0;

                // The same capped length rule as for bases 836 and 837 applies, measured from the
                // left header end at -Crotchlength.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan(parFacetoFace, flangeThick + parInsulationThickness))
                    {
                        insLength = flangeThick + parInsulationThickness;
                    }
                    else
                    {
                        insLength = parFacetoFace;
                    }

                    pointLCS.Set(-Crotchlength, 0, 0);
                    pointRCS.Set(-Crotchlength + insLength, 0, 0);
                    insDiam = flangeDiam + 2 * parInsulationThickness;
                    objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, insDiam, true);
                    ObjNo++;
                    m_Insulation.Outputs.Add("ObjIns_" + ObjNo.ToString(), objOutputBody);
                }

                // Body insulation spans from behind the port 1 flange to +Crotchlength, since
                // parFacetoFace - Crotchlength equals Crotchlength.
                insDiam = pipeDiam + 2 * parInsulationThickness;
                pointLCS.Set(-Crotchlength + flangeThick, 0, 0);
                pointRCS.Set(parFacetoFace - Crotchlength, 0, 0);
                objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, insDiam, true);
                ObjNo++;
                m_Insulation.Outputs.Add("ObjIns_" + ObjNo.ToString(), objOutputBody);

                // Port 2 flange insulation steps back from the right header end by flangeThick2.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    pointLCS.Set(parFacetoFace - Crotchlength, 0, 0);
                    pointRCS.Set(parFacetoFace - Crotchlength - flangeThick2, 0, 0);
                    insDiam = flangeDiam2 + 2 * parInsulationThickness;
                    objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, insDiam, true);
                    ObjNo++;
                    m_Insulation.Outputs.Add("ObjIns_" + ObjNo.ToString(), objOutputBody);
                }

                // branchCount tells the port 4 block whether the port 3 flange has already used
                // the name InsulatedPort2.
                branchCount = 0;

                //Portion out of branch Port 3
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0))
                {
                    insDiam = flangeDiam3 + 2 * parInsulationThickness;
                    // Flange insulation starts at the port 3 face and runs back toward the header
                    // by flangeThick3 + parInsulationThickness along parAngle.
                    pointLCS.Set(-parOffBranch1toBranch2 / 2 + parFace3toCenter * Math.Cos(parAngle),
                                 parFace3toCenter * Math.Sin(parAngle), 0);
                    pointRCS.Set(-parOffBranch1toBranch2 / 2 + (parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Cos(parAngle),
                                 (parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Sin(parAngle), 0);
                    objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, insDiam, true);
                    m_Insulation.Outputs.Add("InsulatedPort2", objOutputBody);
                    branchCount++;
                }
                //Portion out of branch Port 4
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick4, 0))
                {
                    insDiam = flangeDiam4 + 2 * parInsulationThickness;
                    pointLCS.Set(parOffBranch1toBranch2 / 2 + parFace3toCenter * Math.Cos(parAngle),
                                 parFace3toCenter * Math.Sin(parAngle), 0);
                    pointRCS.Set(parOffBranch1toBranch2 / 2 + (parFace3toCenter - flangeThick4 - parInsulationThickness) * Math.Cos(parAngle),
                                 (parFace3toCenter - flangeThick4 - parInsulationThickness) * Math.Sin(parAngle), 0);
                    objOutputBody = Graphics3D.CreateCylinder(pointLCS, pointRCS, insDiam, true);

                    // The port 4 flange is named InsulatedPort2 when port 3 had no flange
                    // insulation, and InsulatedBranch otherwise.
                    if (branchCount == 0)
                        m_Insulation.Outputs.Add("InsulatedPort2", objOutputBody);
                    else if (branchCount == 1)
                        m_Insulation.Outputs.Add("InsulatedBranch", objOutputBody);
                }

                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
