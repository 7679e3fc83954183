namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    public partial class ButterflyValve : CustomSymbolDefinition
    {
        //+++++++++++++++++++++++++++++++
        //Symbol logic
        //+++++++++++++++++++++++++++++++
        private void RunPDB2014(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipediameter = 0.0, flangeThickness1 = 0.0, portOffset1 = 0.0, flangediameter = 0.0, portDepth1 = 0.0;
            double pipeDiameter2 = 0.0, flangeThickness2 = 0.0, portOffset2 = 0.0, flangeDiameter2 = 0.0, portDepth2 = 0.0;
            try
            {
                double halfFaceToFace, facetoface, offsetfrmvalcentoops, actpipedia, actpipedib, dblValveHeight;
                double dblPlateDmtr, dblhandleradius, dblhandwheelThickness, dblInsulCylDia;
                double DimA, padThickness, dblDimCenlinetobot;
                double padDiameter;

                //Validate If 'B' and 'FacetoFace' are greater than zero
                string[] param = { "FacetoFace", "B" };
                // Both values feed divisions and extents below; a zero face-to-face would collapse
                // the body, ports and insulation to a point.
                UtilityFunctions.CheckParameterForZeroValues(this, param);

                //Using Helper Axis and Input Parameter Values (If any)
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipediameter, ref flangeThickness1, ref flangediameter, ref portOffset1, ref portDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2, ref portOffset2, ref portDepth2, true);

                facetoface = parFacetoFace;
                halfFaceToFace = facetoface / 2;
                offsetfrmvalcentoops = facetoface / 2;
                // Face-to-face minus both flange thicknesses. For example, 0.20 - 0.02 - 0.02 =
                // 0.16, which then sets the stem box half-widths (0.08 each) and the trench width.
                actpipedib = facetoface - flangeThickness1 - flangeThickness2;
                actpipedia = pipediameter;
                DimA = parA - parB;
                // This is the mounting pad thickness: half the gap between DimA and
                // the larger of flange or pipe radius. For example, A=0.5 and B=0.1 give DimA=0.4;
                // a larger diameter of 0.3 gives 0.5*(0.4-0.15)=0.125, so the pad starts at 0.275.
                padThickness = 0.5 * (DimA - 0.5 * System.Math.Max(flangediameter, pipediameter));
                dblValveHeight = 0.30 * actpipedia;
                // This is the half-chord of the body circle at z = ±ValveHeight/2, so the stem
                // boxes start on the body surface. For diameter 0.3, the height is 0.09 and the
                // result is 0.5*sqrt(0.09-0.0081)=0.143. The height is 0.3*diameter, so the root
                // is never negative for a non-negative diameter.
                dblhandleradius = 0.5 * System.Math.Sqrt(System.Math.Pow(actpipedia, 2) - System.Math.Pow(dblValveHeight, 2));
                dblhandwheelThickness = (actpipedib / 2);
                dblPlateDmtr = (actpipedib / 2);
                padDiameter = System.Math.Max(actpipedib, dblValveHeight);
                dblDimCenlinetobot = 0.9 * actpipedib;

                //Cylinder1 creation at Point1(-halfFaceToFace, 0, 0) and Point 2(halfFaceToFace, 0, 0)
                Position position1 = new Position(-halfFaceToFace, 0, 0);
                Position position2 = new Position(offsetfrmvalcentoops, 0, 0);
                m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(position1, position2, actpipedia, true));

                //Calculating insulation Cylinder diameter dblInsulCylDia
                dblInsulCylDia = System.Math.Max(System.Math.Max(flangediameter, pipediameter), System.Math.Max(flangeDiameter2, pipeDiameter2)) + (2 * (parInsulationThickness));

                //'Insulation Cylinder creation at Point1(-halfFaceToFace, 0, 0) and Point 2(halfFaceToFace, 0, 0)
                m_Insulation.Outputs.Add("InsulCylinder", Graphics3D.CreateCylinder(position1, position2, dblInsulCylDia, true));

                //Box 1 (Vertical Box) creation at Point1(-dblhandwheelThickness, dblhandleradius, -dblValveHeight/2)
                //and Point 2(dblPlateDmtr, (DimA - padThickness), dblValveHeight/2)
                position1.Set(-dblhandwheelThickness, dblhandleradius, -dblValveHeight / 2);
                position2.Set(dblPlateDmtr, (DimA - padThickness), dblValveHeight / 2);
                m_Physical.Outputs.Add("Box 1", Graphics3D.CreateBox(position1, position2));

                //'Calculating dblsolid_X0 , dblSolid_X1
                double solidX0, solidX1;

                // This clamps the insulated half-width to half the face-to-face, so the insulation
                // box never extends past the port faces.
                solidX0 = (System.Math.Min(dblhandwheelThickness + parInsulationThickness, halfFaceToFace));
                solidX1 = (System.Math.Min(dblPlateDmtr + parInsulationThickness, offsetfrmvalcentoops));

                //Insulation Box 1 (Vertical Box) creation at Point1(-solidX0, dblhandleradius, -dblValveHeight/2 - theInsul_thickness)
                //and Point 2(solidX1, (DimA - padThickness), dblValveHeight/2 + theInsul_thickness)
                position1.Set(-solidX0, dblhandleradius, (-dblValveHeight / 2 - parInsulationThickness));
                position2.Set(solidX1, (DimA - padThickness), (dblValveHeight / 2 + parInsulationThickness));
                m_Insulation.Outputs.Add("InsBox 1", Graphics3D.CreateBox(position1, position2));

                //Mounting Pad creation at Point1( 0, (DimA - padThickness), 0) and Point 2( 0, DimA, 0)
                position1.Set(0, (DimA - padThickness), 0);
                position2.Set(0, DimA, 0);
                // The pad diameter is the larger of the net body width and the valve height.
                m_Physical.Outputs.Add("Mounting Pad", Graphics3D.CreateCylinder(position1, position2, padDiameter, true));

                //Insulation Mounting Pad creation at Point1( 0, (DimA - padThickness), 0) and Point 2( 0, DimA, 0)
                dblInsulCylDia = padDiameter + 2 * (parInsulationThickness);
                position1.Set(0, (DimA - padThickness), 0);
                position2.Set(0, DimA, 0);
                m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateCylinder(position1, position2, dblInsulCylDia, true));

                double actpipe, actheloper;
                //Actual Pipe diameter Variable Created
                actpipe = pipediameter;

                // The top cylinder diameter is fixed at 20% of the pad diameter.
                actheloper = 0.2 * padDiameter;

                //Cylinder 4 using Helper Operater, created at Two position one at DimA and one at parA
                position1.Set(0, DimA, 0);
                position2.Set(0, parA, 0);
                m_Physical.Outputs.Add("TopCylinder", Graphics3D.CreateCylinder(position1, position2, actheloper, true));

                //Variable Totalholeheight created to hold Valve Height
                double dblTrnchHt1, totalholeheight, valvheight, actvalveww;
                // The lower box ends at 80% of the centre-line-to-bottom distance, short of the
                // trench bottom.
                dblTrnchHt1 = 0.8 * (parValCenLineToBot);
                totalholeheight = 0.30 * actpipe;
                valvheight = totalholeheight;
                // Same formula as the handle radius, with the same pipe diameter, so the trench
                // box also starts on the body surface.
                actvalveww = 0.5 * System.Math.Sqrt(System.Math.Pow(actpipe, 2) - System.Math.Pow(valvheight, 2));

                // Box2 (Human-Trench) is created
                position1.Set(-dblDimCenlinetobot / 2, -actvalveww, -valvheight / 2);
                position2.Set(dblDimCenlinetobot / 2, -parValCenLineToBot, valvheight / 2);
                m_Physical.Outputs.Add("Box 2", Graphics3D.CreateBox(position1, position2));

                double dblAct_trn_ht;
                // The insulated trench width is clamped to the face-to-face, just as the stem
                // insulation is.
                dblAct_trn_ht = System.Math.Min(dblDimCenlinetobot + 2 * parInsulationThickness, facetoface);

                //    'Box2 (Insulation Trench) is created
                position1.Set(-dblAct_trn_ht / 2, -actvalveww, -valvheight / 2 - parInsulationThickness);
                position2.Set(dblAct_trn_ht / 2, -(parValCenLineToBot) - parInsulationThickness, valvheight / 2 + parInsulationThickness);
                m_Insulation.Outputs.Add("InsBox 2", Graphics3D.CreateBox(position1, position2));

                //Box 3 (Trench) is created
                position1.Set(-dblhandwheelThickness, -(dblhandleradius), -dblValveHeight / 2);
                position2.Set((dblPlateDmtr), -(dblTrnchHt1), dblValveHeight / 2);
                m_Physical.Outputs.Add("Box 3", Graphics3D.CreateBox(position1, position2));

                //Insulation Box 3 (Trench) is created
                position1.Set(-solidX0, -dblhandleradius, -dblValveHeight / 2 - parInsulationThickness);
                position2.Set(solidX1, -dblTrnchHt1 - parInsulationThickness, dblValveHeight / 2 + parInsulationThickness);
                m_Insulation.Outputs.Add("InsBox 3", Graphics3D.CreateBox(position1, position2));

                //Calling function to creat Port in butterfly Valve at Port 1 and Port 2
                PipeNozzle oPort1 = (PipeNozzle)PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-halfFaceToFace, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", oPort1);
                PipeNozzle oPort2 = (PipeNozzle)PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position((offsetfrmvalcentoops), 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", oPort2);

                //Calling function to place Operator component in Butter fly Valve Part
                ComponentOcc opValveHandle = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0),
                                   new Vector(System.Math.Cos(parHandwheelAngle), 0, System.Math.Sin(parHandwheelAngle)),
                                   new Vector(0, 1, 0));
                // The operator may not be created; its properties and output are then skipped, and
                // the rest of the valve is still produced.
                if (opValveHandle != null)
                {
                    //For VALMiscOperator1
                    //Setting property to custom objects offset from valve center
                    if (opValveHandle.SupportsInterface("IJUAOffsetFrmValCen"))
                        opValveHandle.SetPropertyValue(DimA, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    //Setting property to custom objects valve center to bottom
                    if (opValveHandle.SupportsInterface("IJUAValCenLineToBot"))
                        opValveHandle.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");

                    //For VALMiscOperator2
                    //Setting property to custom objects PlateDiameter
                    if (opValveHandle.SupportsInterface("IJUAPlateDiameter"))
                        opValveHandle.SetPropertyValue(padDiameter, "IJUAPlateDiameter", "PlateDiameter");

                    //Setting property to custom objects TrenchDepth
                    if (opValveHandle.SupportsInterface("IJUATrenchDepth"))
                        opValveHandle.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");

                    //Setting property to custom objects Width
                    if (!(UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001)) && (opValveHandle.SupportsInterface("IJUAWidth")))
                        opValveHandle.SetPropertyValue(parWidth, "IJUAWidth", "Width");

                    // The operator is added to the outputs only after its properties are set.
                    m_Physical.Outputs.Add("ValveOperator", opValveHandle);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
