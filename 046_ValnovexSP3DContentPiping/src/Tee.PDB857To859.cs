/*
 * Builds the physical and insulation geometry of a tee whose part data basis is 857, 858 or 859,
 * plus its piping nozzles. RunPDB857_858_859 reads port data for ports 1 to 4, then places a
 * straight run along X, a revolved branch swept through parAngle in the XY plane, and
 * elliptical-to-circular ruled outlets along Z: toward +Z for 857, toward -Z for 858, and both
 * ways for 859. It then repeats the shapes, widened by parInsulationThickness, for the insulation
 * aspect. Port 1 data overwrites the class fields pipeDiam, flangeThick, flangeDiam, cptOffset and
 * depth. The par* dimension fields are read as they stand, so they must already hold the part's
 * values.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using PipeComponent = Valnovex.SP3D.ReferenceData.Middle.PipeComponent;
    //-----------------------------------------------------------------------------------------------------------------------

    /// <summary>
    /// Provides definition and management of graphics, geometry, and data related to instance of the TEE_857_858_859 symbol.
    /// </summary>   
    //-----------------------------------------------------------------------------------------------------------------------

    public partial class Tee : CustomSymbolDefinition
    {
        //-------------------------------------------------------------------------------------------------
        // Function that creates Physical aspect, Insulation Aspect        -
        //-------------------------------------------------------------------------------------------------
        private void RunPDB857_858_859(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // dFace1* through dFace3* hold the data of ports 2, 3 and 4, one number higher than
            // their names. Port 1 data goes into the class fields instead. This offset holds
            // throughout the method.
            double dFace1Diameter = 0; 
            double dFace1FlangeThickness = 0;
            double dFace1FlangeDiameter = 0;
            double dFace1CptOffset = 0;
            double dFace1Depth = 0;

            double dFace2Diameter = 0;
            double dFace2FlangeThickness = 0;
            double dFace2FlangeDiameter = 0;
            double dFace2CptOffset = 0;
            double dFace2Depth = 0;

            double dFace3Diameter = 0;
            double dFace3FlangeThickness = 0;
            double dFace3FlangeDiameter = 0;
            double dFace3CptOffset = 0;
            double dFace3Depth = 0;

            try
            {
                //Get Equipment paramaters 
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, 
                    ref this.flangeDiam, ref this.cptOffset, ref this.depth, true);

                // Port 2 is the far end of the straight run. Its flange thickness and diameter
                // later size the second flange insulation cylinder.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dFace1Diameter, ref dFace1FlangeThickness, 
                    ref dFace1FlangeDiameter, ref dFace1CptOffset, ref dFace1Depth, true);

                // Port 3 is the angled branch. Its diameter sets the radius of the revolved
                // circle, and its depth can shorten the revolve distance.
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref dFace2Diameter, ref dFace2FlangeThickness, 
                    ref dFace2FlangeDiameter, ref dFace2CptOffset, ref dFace2Depth, true);

                // Port 4's diameter scales the outlet ellipse and circle. Its cpt offset and depth
                // set the length of the insulated body.
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref dFace3Diameter, ref dFace3FlangeThickness, 
                    ref dFace3FlangeDiameter, ref dFace3CptOffset, ref dFace3Depth, true);

                //Construct Physical aspect -
                //create Cylinder
                Position ptStartPos1 = new Position(-parFace1toCenter, 0, 0);
                // The run spans parFacetoFace along X, starting at -parFace1toCenter. For example,
                // 0.3 and 0.1 give a run from x = -0.1 to x = 0.2, which is where ports 1 and 2
                // are placed.
                Position ptEndPos1= new Position(parFacetoFace - parFace1toCenter, 0, 0);

                Projection3d objCyl1 = Graphics3D.CreateCylinder(ptStartPos1, ptEndPos1, this.pipeDiam, true);
                // count only builds output names. It is reset before each group, so names such as
                // ObjCyl_1 restart in each aspect.
                int count = 1;
                this.m_Physical.Outputs.Add("ObjCyl_" + count, objCyl1);

                //create revolution Surface
                double dDist1FromCtr, dDist2FromCtr;
                // For branch angles beyond a right angle, the revolve distance is pulled in by
                // port 3's depth. At or below pi/2, the full parFace3toCenter is used. The test
                // uses the tolerant comparison helper rather than a raw double comparison.
                if (UtilityFunctions.CompareDoubleGreaterThan(parAngle, (Math.PI / 2)))
                {
                    dDist1FromCtr = parFace3toCenter - dFace2Depth;
                    dDist2FromCtr = parFace3toCenter - dFace2Depth;
                }
                else
                {
                    dDist1FromCtr = parFace3toCenter;
                    dDist2FromCtr = parFace3toCenter;
                }

                // The profile circle lies in the YZ plane at x = -dDist2FromCtr and has port 3's
                // radius.
                Circle3d ccObjCir1 = Graphics3D.CreateCircle(
                            new Position(-dDist2FromCtr, 0, 0),
                            new Vector(-1, 0, 0),
                            dFace2Diameter / 2);

                // The rotation point sits dDist1FromCtr above the circle's center. The circle
                // therefore sweeps an arc of that radius about a Z axis through this point,
                // through parAngle radians.
                Position ptRotPos1 = new Position(-dDist1FromCtr, dDist1FromCtr, 0);
                Vector RotAxis = new Vector(0, 0, 1);

                Revolution3d objRev1 = Graphics3D.CreateRevolution(ccObjCir1, RotAxis, ptRotPos1, parAngle, true);
                count = 1;
                this.m_Physical.Outputs.Add("CurSur_" + count, objRev1);

                //create Ellipse & Ruled profile
                int iBasis = pipeComponent.PartDataBasis;
                // This is a fixed minor-to-major ratio for the physical outlet ellipse. The
                // insulation pass replaces it with a ratio that depends on the insulation
                // thickness.
                double dRatio = 0.8571428571428572;
                count = 0;

                // Basis 857 builds one outlet toward +Z, 858 one toward -Z, and 859 both. Any
                // other basis adds no ruled surface.
                if (iBasis == 857)
                {
                    // The ellipse is centered 0.2 times port 4's diameter toward -X. Its
                    // major-axis vector is 0.7 times that diameter along X, and its normal points
                    // to -Z.
                    Ellipse3d ceObjEllipse1 = Graphics3D.CreateEllipse(
                                new Position(-0.2 * dFace3Diameter, 0, 0),
                                new Vector(0, 0, -1),
                                new Vector(0.7 * dFace3Diameter, 0, 0),
                                dRatio);

                    // The target circle has port 4's radius and sits at 0.7·parOutFacetoCenter on
                    // +Z. The ruled surface blends the ellipse at z = 0 into this circle.
                    Circle3d ccObj1 = Graphics3D.CreateCircle(
                                new Position(0, 0, 0.7 * parOutFacetoCenter),
                                new Vector(0, 0, 1),
                                dFace3Diameter / 2);

                    // The ruled surface is stored as ObjCur_1. For 859 the second outlet becomes
                    // ObjCur_2.
                    Ruled3d cpObj1 = Graphics3D.CreateRuledSurface(ceObjEllipse1, ccObj1, true);
                    ++count;
                    this.m_Physical.Outputs.Add("ObjCur_" + count, cpObj1);
                }
                else if (iBasis == 858)
                {
                    // This is the 857 ellipse with its normal flipped to +Z. The circle is
                    // mirrored to z = -0.7·parOutFacetoCenter.
                    Ellipse3d ceObjEllipse1 = Graphics3D.CreateEllipse(
                                new Position(-0.2 * dFace3Diameter, 0, 0),
                                new Vector(0, 0, 1),
                                new Vector(0.7 * dFace3Diameter, 0, 0),
                                dRatio);

                    Circle3d ccObj1 = Graphics3D.CreateCircle(
                                new Position(0, 0, -0.7 * parOutFacetoCenter),
                                new Vector(0, 0, -1),
                                dFace3Diameter / 2);

                    Ruled3d cpObj1 = Graphics3D.CreateRuledSurface(ceObjEllipse1, ccObj1, true);
                    ++count;
                    this.m_Physical.Outputs.Add("ObjCur_" + count, cpObj1);
                }
                else if (iBasis == 859)
                {
                    Ellipse3d ceObjEllipse1 = Graphics3D.CreateEllipse(
                                new Position(-0.2 * dFace3Diameter, 0, 0),
                                new Vector(0, 0, -1),
                                new Vector(0.7 * dFace3Diameter, 0, 0),
                                dRatio);

                    Circle3d ccObj1 = Graphics3D.CreateCircle(
                                new Position(0, 0, 0.7 * parOutFacetoCenter),
                                new Vector(0, 0, 1),
                                dFace3Diameter / 2);

                    Ruled3d cpObj1 = Graphics3D.CreateRuledSurface(ceObjEllipse1, ccObj1, true);
                    ++count;
                    this.m_Physical.Outputs.Add("ObjCur_" + count, cpObj1);

                    // The second outlet for 859 repeats the 858 geometry.
                    Ellipse3d ceObjEllipse2 = Graphics3D.CreateEllipse(
                        new Position(-0.2 * dFace3Diameter, 0, 0),
                        new Vector(0, 0, 1),
                        new Vector(0.7 * dFace3Diameter, 0, 0),
                        dRatio);

                    Circle3d ccObj2 = Graphics3D.CreateCircle(
                                new Position(0, 0, -0.7 * parOutFacetoCenter),
                                new Vector(0, 0, -1),
                                dFace3Diameter / 2);

                    Ruled3d cpObj2 = Graphics3D.CreateRuledSurface(ceObjEllipse2, ccObj2, true);
                    ++count;
                    this.m_Physical.Outputs.Add("ObjCur_" + count, cpObj2);
                }


                //create Nozzles
                PipeNozzle oPipNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1,
                        new Position(-parFace1toCenter, 0, 0),
                        new Vector(-1, 0, 0), true, true);
                count = 1;
                this.m_Physical.Outputs.Add("ObjNozz_" + count, oPipNozzle1);

                // The port 2 nozzle sits at the run's far end, facing +X. This nozzle and the next
                // two are stored under fixed names PNoz1 to PNoz3 rather than counted names.
                PipeNozzle oPipNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                        new Position(parFacetoFace - parFace1toCenter, 0, 0),
                        new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz1", oPipNozzle2);

                // Port 3 lies at parFace3toCenter along the branch angle and faces outward. For
                // example, parAngle = pi/2 puts it at (0, parFace3toCenter, 0), facing +Y.
                PipeNozzle oPipeNozzle3 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3,
                        new Position(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0), 
                        new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", oPipeNozzle3);

                PipeNozzle oPipeNozzle4 = oPipeNozzle3;
                if (iBasis == 857)
                {
                    // Port 4 sits at parOutFacetoCenter on +Z. Its nozzle length of
                    // 0.3·parOutFacetoCenter and the ruled surface's reach of
                    // 0.7·parOutFacetoCenter add up to the full distance.
                    oPipeNozzle4 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 4,
                     new Position(0, 0, parOutFacetoCenter),
                    new Vector(0, 0, 1), 0.3 * parOutFacetoCenter, true, true);
                }
                else if (iBasis == 858 || iBasis == 859)
                {
                    // For 858 and 859, port 4 is mirrored to -Z.
                    oPipeNozzle4 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 4,
                     new Position(0, 0, -parOutFacetoCenter),
                     new Vector(0, 0, -1), 0.3 * parOutFacetoCenter, true, true);
                }
                this.m_Physical.Outputs.Add("PNoz3", oPipeNozzle4);

                // Only 859 has a fifth port, at +Z with the same length. count is still 1 from the
                // port 1 nozzle, so this nozzle is added as ObjNozz_2.
                if(iBasis == 859)
                {
                    PipeNozzle oPipeNozzle5 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 5,
                     new Position(0, 0, parOutFacetoCenter),
                    new Vector(0, 0, 1), 0.3 * parOutFacetoCenter, true, true);
                    ++count;
                    this.m_Physical.Outputs.Add("ObjNozz_" + count, oPipeNozzle5);
                }

                //==============================
                //Construct Insulation aspect  -
                //==============================
                double dInsDiam;

                //create Insulation cylinder
                ptStartPos1.Set(-parFace1toCenter, 0, 0);
                // The insulation reuses the physical end positions through Set. The run cylinder
                // keeps its ends and grows in diameter by twice parInsulationThickness.
                ptEndPos1.Set(parFacetoFace - parFace1toCenter, 0, 0);

                Projection3d objInsCyl1 = Graphics3D.CreateCylinder(ptStartPos1, ptEndPos1, 
                    this.pipeDiam + 2 * parInsulationThickness, true);
                count = 1;
                this.m_Insulation.Outputs.Add("ObjCyl_" + count, objInsCyl1);

                //create revolution Surface
                if (UtilityFunctions.CompareDoubleGreaterThan(parAngle, (Math.PI / 2)))
                {
                    // For obtuse angles the insulation revolve subtracts this.depth, which holds
                    // port 1's depth. Otherwise it uses parFace3toCenter.
                    dDist1FromCtr = parFace3toCenter - this.depth;
                    dDist2FromCtr = parFace3toCenter - this.depth;
                }
                else
                {
                    dDist1FromCtr = parFace3toCenter;
                    dDist2FromCtr = parFace3toCenter;
                }

                double dInsRadius = (dFace2Diameter / 2) + parInsulationThickness;
                // dInsRadius is the branch outlet radius plus the insulation thickness.
                if (UtilityFunctions.CompareDoubleLessThan(dDist2FromCtr, dInsRadius))
                {
                    // If the insulated radius would reach the rotation axis, which lies
                    // dDist2FromCtr from the circle's center, the revolve would cross itself, so
                    // the radius is clamped just inside. For example, a distance of 0.1 with port
                    // 3 diameter 0.15 and insulation 0.05 gives 0.125, which is cut to 0.0999.
                    dInsRadius = dDist2FromCtr - 0.0001;
                }
                ccObjCir1 = Graphics3D.CreateCircle(
                           new Position(-dDist2FromCtr, 0, 0),
                           new Vector(-1, 0, 0),
                           dInsRadius);

                ptRotPos1.Set(-dDist1FromCtr, dDist1FromCtr, 0);
                RotAxis.Set(0, 0, 1);

                Revolution3d objInsRev1 = Graphics3D.CreateRevolution(ccObjCir1, RotAxis, ptRotPos1, parAngle, true);
                // count is still 1 from the insulated run cylinder, so this surface is named
                // CurSur_1.
                this.m_Insulation.Outputs.Add("CurSur_" + count, objInsRev1);

                // An insulation thickness of 0.025 gives 0.525 / 0.725 ≈ 0.724. The ratio depends
                // only on the thickness, not on port 4's diameter.
                dRatio = (0.5 + parInsulationThickness) / (0.7 + parInsulationThickness);
                //create Ellipse & Ruled profile
                count = 0;

                if (iBasis == 857)
                {
                    // The insulation outlets copy the physical ones. The ellipse's major axis and
                    // the circle's radius are each widened by parInsulationThickness.
                    Ellipse3d ceObjEllipse1 = Graphics3D.CreateEllipse(
                                new Position(-0.2 * dFace3Diameter, 0, 0),
                                new Vector(0, 0, -1),
                                new Vector(0.7 * dFace3Diameter + parInsulationThickness, 0, 0),
                                dRatio);

                    Circle3d ccObj1 = Graphics3D.CreateCircle(
                                new Position(0, 0, 0.7 * parOutFacetoCenter),
                                new Vector(0, 0, 1),
                                dFace3Diameter / 2 + parInsulationThickness);

                    Ruled3d cpObj1 = Graphics3D.CreateRuledSurface(ceObjEllipse1, ccObj1, true);
                    ++count;
                    this.m_Insulation.Outputs.Add("ObjCur_" + count, cpObj1);
                }
                else if (iBasis == 858)
                {
                    Ellipse3d ceObjEllipse1 = Graphics3D.CreateEllipse(
                                new Position(-0.2 * dFace3Diameter, 0, 0),
                                new Vector(0, 0, 1),
                                new Vector(0.7 * dFace3Diameter + parInsulationThickness, 0, 0),
                                dRatio);

                    Circle3d ccObj1 = Graphics3D.CreateCircle(
                                new Position(0, 0, -0.7 * parOutFacetoCenter),
                                new Vector(0, 0, -1),
                                dFace3Diameter / 2 + parInsulationThickness);

                    Ruled3d cpObj1 = Graphics3D.CreateRuledSurface(ceObjEllipse1, ccObj1, true);
                    ++count;
                    this.m_Insulation.Outputs.Add("ObjCur_" + count, cpObj1);
                }
                else if (iBasis == 859)
                {
                    Ellipse3d ceObjEllipse1 = Graphics3D.CreateEllipse(
                                new Position(-0.2 * dFace3Diameter, 0, 0),
                                new Vector(0, 0, -1),
                                new Vector(0.7 * dFace3Diameter + parInsulationThickness, 0, 0),
                                dRatio);

                    Circle3d ccObj1 = Graphics3D.CreateCircle(
                                new Position(0, 0, 0.7 * parOutFacetoCenter),
                                new Vector(0, 0, 1),
                                dFace3Diameter / 2 + parInsulationThickness);

                    Ruled3d cpObj1 = Graphics3D.CreateRuledSurface(ceObjEllipse1, ccObj1, true);
                    ++count;
                    this.m_Insulation.Outputs.Add("ObjCur_" + count, cpObj1);

                    Ellipse3d ceObjEllipse2 = Graphics3D.CreateEllipse(
                        new Position(-0.2 * dFace3Diameter, 0, 0),
                        new Vector(0, 0, 1),
                        new Vector(0.7 * dFace3Diameter + parInsulationThickness, 0, 0),
                        dRatio);

                    Circle3d ccObj2 = Graphics3D.CreateCircle(
                                new Position(0, 0, -0.7 * parOutFacetoCenter),
                                new Vector(0, 0, -1),
                                dFace3Diameter / 2 + parInsulationThickness);

                    Ruled3d cpObj2 = Graphics3D.CreateRuledSurface(ceObjEllipse2, ccObj2, true);
                    ++count;
                    this.m_Insulation.Outputs.Add("ObjCur_" + count, cpObj2);
                }

                //create nozzle insulation
                double x2;
                // count restarts so flange insulation is numbered ObjIns_1 upward, but only for
                // flanges that exist. If port 1 has no flange, the port 2 flange becomes ObjIns_1.
                count = 0;
                // A zero flange thickness means port 1 has no flange, so no insulation cylinder is
                // made there.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    // The length is the flange thickness plus the insulation, capped at
                    // parFacetoFace so it ends no further than the far end. For example, 0.02 +
                    // 0.025 with a face-to-face of 0.3 gives 0.045.
                    if (UtilityFunctions.CompareDoubleGreaterThan(parFacetoFace, (flangeThick + parInsulationThickness)))
                    {
                        x2 = flangeThick + parInsulationThickness;
                    }
                    else
                    {
                        x2 = parFacetoFace;
                    }
                    ptStartPos1.Set(-parFace1toCenter, 0, 0);
                    ptEndPos1.Set(-parFace1toCenter + x2, 0, 0);
                    dInsDiam = (flangeDiam) + 2 * (parInsulationThickness);

                    Projection3d objInsCyl2 = Graphics3D.CreateCylinder(ptStartPos1, ptEndPos1, dInsDiam, true);
                    ++count;
                    this.m_Insulation.Outputs.Add("ObjIns_" + count, objInsCyl2);

                }

                if (!UtilityFunctions.CompareDoubleEqualTo(dFace1FlangeThickness, 0))
                {

                    // Port 2's flange insulation runs from the far end back toward the center by
                    // the flange thickness alone.
                    ptStartPos1.Set(parFacetoFace - parFace1toCenter, 0, 0);
                    ptEndPos1.Set(parFacetoFace - parFace1toCenter - dFace1FlangeThickness, 0, 0);

                    dInsDiam = dFace1FlangeDiameter + 2 * (parInsulationThickness);

                    Projection3d objInsCyl2 = Graphics3D.CreateCylinder(ptStartPos1, ptEndPos1, dInsDiam, true);
                    ++count;
                    this.m_Insulation.Outputs.Add("ObjIns_" + count, objInsCyl2);
                }

                double dCptDist = parFace3toCenter;
                if (!UtilityFunctions.CompareDoubleEqualTo(dFace2FlangeThickness, 0))
                {
                    dInsDiam = dFace2FlangeDiameter + 2 * parInsulationThickness;
                    // Port 3's flange insulation starts at the port point. It runs back along the
                    // branch by the flange thickness plus the insulation, using the same cos and
                    // sin direction as the nozzle.
                    ptStartPos1.Set((dCptDist * Math.Cos(parAngle)), (dCptDist * Math.Sin(parAngle)), 0);
                    ptEndPos1.Set((dCptDist - dFace2FlangeThickness - parInsulationThickness) * Math.Cos(parAngle),
                                        (dCptDist - dFace2FlangeThickness - parInsulationThickness) * Math.Sin(parAngle), 0);
                    Projection3d objInsCyl2 = Graphics3D.CreateCylinder(ptStartPos1, ptEndPos1, dInsDiam, true);
                    ++count;
                    this.m_Insulation.Outputs.Add("ObjIns_" + count, objInsCyl2);
                }


                //create Insulation body
                if (iBasis == 857)
                {
                    // The insulated body runs along Z from the center to parOutFacetoCenter plus
                    // port 4's cpt offset minus its depth. For example, 0.2 + 0.002 - 0.01 gives
                    // 0.192. Bases 858 and 859 negate this end point.
                    ptStartPos1.Set(0, 0, parOutFacetoCenter + dFace3CptOffset - dFace3Depth);
                    ptEndPos1.Set(0, 0, 0);
                }
                else if (iBasis == 858 || iBasis == 859)
                {
                    ptStartPos1.Set(0, 0, -(parOutFacetoCenter + dFace3CptOffset - dFace3Depth));
                    ptEndPos1.Set(0, 0, 0);
                }
                Projection3d objInsCyl3 = Graphics3D.CreateCylinder(ptStartPos1, ptEndPos1, dFace3Diameter + 2 * parInsulationThickness, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", objInsCyl3);

                count = 0;
                // Basis 859 also insulates the +Z outlet and adds it as InsCyl_1, matching its
                // second ruled surface and fifth port.
                if(iBasis == 859)
                {
                    ptStartPos1.Set(0, 0, parOutFacetoCenter + dFace3CptOffset - dFace3Depth);
                    ptEndPos1.Set(0, 0, 0);

                    Projection3d objInsCyl4 = Graphics3D.CreateCylinder(ptStartPos1, ptEndPos1, dFace3Diameter + 2 * parInsulationThickness, true);
                    ++count;
                    this.m_Insulation.Outputs.Add("InsCyl_" + count, objInsCyl4);
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
