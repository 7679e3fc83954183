/*
 * Builds the physical and insulation solids and the three piping ports for a family of butt-weld
 * tees, chosen by part data basis 862, 863, 864, 2115, 2116 or 2117. The one method reads port
 * data and derives four values from the class's parameter fields: the face-to-center distance, the
 * flange thickness, the body diameter and the branch bend radius. It then emits cylinders for the
 * run and branch, quarter-turn revolved bends and a projected web where they meet, and nozzles on
 * the -X, +X and +Y axes. Basis 864 differs throughout: its second nozzle sits on the branch, and
 * its run ends in a sphere instead of a third nozzle. Several shared parameter fields are
 * overwritten along the way, so later readers of those fields on the same instance see the
 * adjusted values.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;

    /// <summary>
    ///  Tee.cs
    ///  Implements:  PipingComponent - 862, 863, 864, 2115, 2116, 2117
    ///
    /// Description:
    /// PDB 862     BW Equal Tee
    /// PDB 863     BW Reducing Tee
    /// PDB 864     BW Crossover Tee
    /// PDB 2115    BW Tee with Center Nozzle
    /// PDB 2116    BW Tee with Left and Center Nozzle
    /// PDB 2117    BW Tee
    /// </summary>
    public partial class Tee : CustomSymbolDefinition
    {
        #region "Definition of method RunPDB862_863_864_2115_2116_2117"
        /// <summary>
        /// Adds every output to m_Physical and m_Insulation in a fixed order. Physical bodies and
        /// nozzles come first, then the dimensions are re-derived and the insulation bodies follow.
        /// The run lies on the X axis with the tee center at the origin, and the branch rises along
        /// +Y.
        /// </summary>
        private void RunPDB862_863_864_2115_2116_2117(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // The pa5 locals hold port 2 data and the pa6 locals port 3 data. They start at zero,
            // and the pa6 values are filled only on the non-864 paths.
            double pa5PipeDiam = default(double);
            double pa5FlangeThick = default(double);
            double pa5CptOffset = default(double);
            double pa5Depth = default(double);
            double pa6PipeDiam = default(double);
            double pa6FlangeThick = default(double);
            double pa6CptOffset = default(double);
            double pa6Depth = default(double);

            try
            {
                // Flange diameters play no part in the physical bodies; they only widen the
                // insulation sleeves around the ports.
                double pa5FlangeDiam = 0;
                double pa6FlangeDiam = 0;
                // Selects every basis-specific branch below. A value outside the six handled ones
                // leaves dFaceToCenter at half the face-to-face and FlangeT at zero.
                int iPartDataBasis = pipeComponent.PartDataBasis;

                // Port 1 data goes into class members rather than locals. pipeDiam sizes the
                // fallback body diameter, and flangeThick and flangeDiam size the port 1 end here
                // and again in the insulation.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                // Port 2 data goes into the pa5 locals.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pa5PipeDiam, ref pa5FlangeThick, ref pa5FlangeDiam, ref pa5CptOffset, ref pa5Depth, true);

                // Default for a symmetric run: the center sits halfway between the run faces, so a
                // 0.4 face-to-face gives 0.2 on each side.
                double dFaceToCenter = parFacetoFace / 2;
                Double FlangeT = default(double);
                // dCptOffset only carries the 95% or 97.5% intermediate of the FlangeT fallback
                // below.
                Double dCptOffset = 0;

                switch (iPartDataBasis)
                {
                    case 862:
                        // With no port 1 flange thickness, FlangeT falls back to 2.5% of the
                        // face-to-face. With 0.4, dCptOffset is 0.38 and FlangeT is (0.4 - 0.38) /
                        // 2 = 0.01.
                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                        {
                            dCptOffset = 0.95 * parFacetoFace;
                            FlangeT = (parFacetoFace - dCptOffset) / 2;
                        }
                        else
                        {
                            FlangeT = flangeThick;
                        }

                        break;
                    case 863:
                        // Reducing tee: the -X half is parFace1toCenter, with parFace3toCenter as
                        // the fallback when it is zero. The +X half is whatever remains of
                        // parFacetoFace.
                        dFaceToCenter = parFace1toCenter;
                        if (UtilityFunctions.CompareDoubleEqualTo(dFaceToCenter, 0))
                        {
                            dFaceToCenter = parFace3toCenter;
                        }

                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                        {
                            dCptOffset = 0.95 * parFacetoFace;
                            FlangeT = (parFacetoFace - dCptOffset) / 2;
                        }
                        else
                        {
                            FlangeT = flangeThick;
                        }

                        break;
                    case 864:
                        // Crossover takes its -X half by the same rule as the reducing tee.
                        dFaceToCenter = parFace1toCenter;
                        if (UtilityFunctions.CompareDoubleEqualTo(dFaceToCenter, 0))
                        {
                            dFaceToCenter = parFace3toCenter;
                        }

                        // Here the 2.5% fallback comes from parLength rather than the face-to-face
                        // and is not halved. A 0.5 length gives dCptOffset 0.4875 and FlangeT
                        // 0.0125.
                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                        {
                            dCptOffset = 0.975 * parLength;
                            FlangeT = parLength - dCptOffset;
                        }
                        else
                        {
                            FlangeT = flangeThick;
                        }

                        break;
                    case 2115:
                        dFaceToCenter = parFacetoFace / 2;
                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                        {
                            dCptOffset = 0.95 * parFacetoFace;
                            FlangeT = (parFacetoFace - dCptOffset) / 2;
                        }
                        else
                        {
                            FlangeT = flangeThick;
                        }

                        // These two assignments overwrite shared parameter fields. From here on
                        // the branch length is the branch face-to-center and the body diameter is
                        // the body outside diameter, for both the physical and the insulation
                        // parts.
                        parFace3toCenter = parBranchFacetoCenter;
                        parDiameter = parBodyOutsideDia;
                        break;
                    case 2116:
                        // parFace2toCenter counts as missing when CompareDoubleEqualTo finds it
                        // equal to 0.000001. The tee is then made symmetric by copying
                        // parFace1toCenter.
                        if (UtilityFunctions.CompareDoubleEqualTo(parFace2toCenter, 0.000001))
                        {
                            parFace2toCenter = parFace1toCenter;
                        }

                        // The parFacetoFace field is overwritten with the sum, for example 0.15 +
                        // 0.15 = 0.3. Every later use for this basis sees that sum, including
                        // FlangeT and the +X nozzle position.
                        parFacetoFace = parFace1toCenter + parFace2toCenter;

                        dFaceToCenter = parFace1toCenter;
                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                        {
                            dCptOffset = 0.95 * parFacetoFace;
                            FlangeT = (parFacetoFace - dCptOffset) / 2;
                        }
                        else
                        {
                            FlangeT = flangeThick;
                        }

                        parFace3toCenter = parBranchFacetoCenter;
                        parDiameter = parBodyOutsideDia;
                        break;
                    case 2117:
                        // When parFace1toCenter is zero the -X half falls back to
                        // parBranchFacetoCenter, not to parFace3toCenter as for 863 and 864.
                        dFaceToCenter = parFace1toCenter;
                        if (UtilityFunctions.CompareDoubleEqualTo(dFaceToCenter, 0))
                        {
                            dFaceToCenter = parBranchFacetoCenter;
                        }

                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                        {
                            dCptOffset = 0.95 * parFacetoFace;
                            FlangeT = (parFacetoFace - dCptOffset) / 2;
                        }
                        else
                        {
                            FlangeT = flangeThick;
                        }

                        parFace3toCenter = parBranchFacetoCenter;
                        parDiameter = parBodyOutsideDia;
                        break;
                }

                // Working copies, so the bend radius and body diameter can be filled in without
                // touching the parameter fields. When both are non-zero they are used as given.
                double DimBranchRadius = parBranchRadius;
                double DimDiameter = parDiameter;

                // Diameter given, radius missing: the radius is 90% of the shorter leg, but never
                // less than the body radius. Legs 0.2 and 0.15 with diameter 0.12 give 0.9 * 0.15
                // = 0.135, which stays because 0.06 is smaller.
                if (UtilityFunctions.CompareDoubleEqualTo(DimBranchRadius, 0) && !UtilityFunctions.CompareDoubleEqualTo(DimDiameter, 0))
                {
                    DimBranchRadius = 0.9 * System.Math.Min(dFaceToCenter, parFace3toCenter);
                    if (UtilityFunctions.CompareDoubleGreaterThan((DimDiameter / 2), DimBranchRadius))
                    {
                        DimBranchRadius = DimDiameter / 2;
                    }
                }

                // Radius given, diameter missing: the diameter becomes 10% over the port 1 pipe
                // diameter.
                if (UtilityFunctions.CompareDoubleEqualTo(DimDiameter, 0) && !UtilityFunctions.CompareDoubleEqualTo(DimBranchRadius, 0))
                {
                    DimDiameter = 1.1 * pipeDiam;
                    // For these bases the given radius is treated as an offset beyond the body
                    // surface, so half the diameter is added. Pipe 0.1 gives diameter 0.11, and a
                    // radius of 0.03 becomes 0.085.
                    if (iPartDataBasis == 2115 || iPartDataBasis == 2116 || iPartDataBasis == 2117)
                    {
                        DimBranchRadius = (DimDiameter / 2) + DimBranchRadius;
                    }

                    // The diameter is capped at twice the radius so the revolved bend's tube never
                    // exceeds its bend radius. For 862 with diameter 0.11 and radius 0.03, the
                    // diameter shrinks to 0.06.
                    if (UtilityFunctions.CompareDoubleGreaterThan((DimDiameter / 2), DimBranchRadius))
                    {
                        DimDiameter = 2 * DimBranchRadius;
                    }

                }

                // Both missing: the diameter comes from the pipe and the radius from the legs. The
                // three conditions exclude each other on the starting values, and neither earlier
                // block leaves both at zero, so at most one block changes the pair.
                if (UtilityFunctions.CompareDoubleEqualTo(DimDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(DimBranchRadius, 0))
                {
                    DimDiameter = 1.1 * pipeDiam;
                    DimBranchRadius = 0.9 * System.Math.Min(dFaceToCenter, parFace3toCenter);
                    if (UtilityFunctions.CompareDoubleGreaterThan((DimDiameter / 2), DimBranchRadius))
                    {
                        DimBranchRadius = DimDiameter / 2;
                    }
                }

                //---------------   Prepare Variable Output  ------------------
                {
                    // These four objects are reused for every later revolved surface.
                    // oBasePosition and BaseNormal are reset with Set before each reuse.
                    Circle3d oCircle;
                    Position oBasePosition;
                    Vector BaseNormal;
                    Revolution3d oRevol;

                    // Prepare output for Pipe RE end
                    oCircle = Graphics3D.CreateCircle(new Position(-1 * DimBranchRadius,0,0), new Vector(-1, 0, 0), DimDiameter / 2);
                    // The -X bend revolves the section circle of radius DimDiameter / 2, centered
                    // at (-R, 0, 0), a quarter turn about a Z-parallel axis through (-R, R, 0).
                    // Its tube therefore stays at distance R from that axis.
                    oBasePosition = new Position(-1 * DimBranchRadius, DimBranchRadius, 0);
                    BaseNormal = new Vector(0, 0, 1);
                    oRevol = Graphics3D.CreateRevolution(oCircle, BaseNormal, oBasePosition, System.Math.PI / 2, true);
                    m_Physical.Outputs.Add("CurSur1", oRevol);

                    {
                        // Run cylinder: it starts FlangeT inside the -X face, where the port 1
                        // nozzle of that length sits, and normally ends FlangeT short of the +X
                        // face for the same reason.
                        Position pos1 = new Position(-1 * dFaceToCenter + FlangeT,0,0);
                        Position pos2 = new Position();
                        if (iPartDataBasis == 864)  //   '864 is parallel bend parameter so resign the second position
                        {
                            // For the crossover the run stops at the center of the end sphere,
                            // parLength - dFaceToCenter - DimDiameter / 2, so the sphere added
                            // later closes the run.
                            pos2.Set(parLength - dFaceToCenter - DimDiameter / 2,0,0);
                        }
                        else
                        {
                            pos2.Set(parFacetoFace - dFaceToCenter - FlangeT,0,0);
                        }
                        Projection3d  oCyl1 = Graphics3D.CreateCylinder(pos1, pos2, DimDiameter,true);
                        m_Physical.Outputs.Add("ObjCyl1", oCyl1);
                    }
                    {
                        Position pos1 = new Position(0,0,0);
                        // Branch cylinder from the center up +Y, stopping FlangeT short of the
                        // branch face. FlangeT here is still the port 1 value, not the larger
                        // values the nozzles take later.
                        Position pos2 = new Position(0,parFace3toCenter - FlangeT,0);
                        Projection3d oCyl1 = Graphics3D.CreateCylinder( pos1, pos2, DimDiameter,true);
                        m_Physical.Outputs.Add("ObjCyl2", oCyl1);
                    }

                    //    '---------------   Prepare ports  ------------------
                    //    '   '   Nozzle -1
                    PipeNozzle oNozzle =  PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-1 * dFaceToCenter,0,0), new Vector(-1,0,0), FlangeT, true,true);

                    // Nozzle 1 faces -X at the -X run face. Its length FlangeT matches the gap
                    // left at the start of ObjCyl1.
                    m_Physical.Outputs.Add("PNoz1", oNozzle);

                    // From here FlangeT only grows. Each nozzle takes the larger of the current
                    // value and its own port's flange thickness, so later nozzles and the
                    // insulation below inherit the largest value seen so far.
                    switch (iPartDataBasis)
                    {
                        case 864: //parallel bend
                            //   '   Nozzle -2
                            if (UtilityFunctions.CompareDoubleLessThan(FlangeT, pa5FlangeThick))
                            {
                                FlangeT = pa5FlangeThick;
                            }

                            // On the crossover, port 2 is the branch end on +Y rather than the +X
                            // run end.
                            oNozzle =  PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(0,parFace3toCenter,0), new Vector(0,1,0), FlangeT, true,true);

                            m_Physical.Outputs.Add("PNoz2", oNozzle);

                            // The run end gets a sphere of the body radius instead of a nozzle,
                            // added under the output name PNoz3.
                            oBasePosition.Set(parLength - dFaceToCenter - DimDiameter / 2,0,0);
                            Sphere3d oSph = Graphics3D.CreateSphere(oBasePosition, DimDiameter / 2,true);
                            m_Physical.Outputs.Add("PNoz3", oSph);
                            break;
                        default:
                            // Port 3 data is read here only for the nozzle lengths.
                            UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pa6PipeDiam, ref pa6FlangeThick, ref pa6FlangeDiam, ref pa6CptOffset, ref pa6Depth, true);
                            if (UtilityFunctions.CompareDoubleLessThan(FlangeT, pa5FlangeThick))
                            {
                                FlangeT = pa5FlangeThick;
                            }
                            // Port 2 is the +X run face, at parFacetoFace - dFaceToCenter from the
                            // center. A 0.3 face-to-face with 0.1 on -X puts it at 0.2.
                            oNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(parFacetoFace - dFaceToCenter, 0, 0), new Vector(1, 0, 0), FlangeT, true, true);

                            m_Physical.Outputs.Add("PNoz2", oNozzle);
                            // Port 3 on the +Y branch face gets the largest of the port 1, port 2
                            // and port 3 flange thicknesses as its length.
                            if (UtilityFunctions.CompareDoubleLessThan(FlangeT, pa6FlangeThick))
                            {
                                FlangeT = pa6FlangeThick;
                            }
                            oNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(0, parFace3toCenter, 0), new Vector(0, 1, 0), FlangeT, true, true);
                            m_Physical.Outputs.Add("PNoz3", oNozzle);
                            break;
                    }

                    switch (iPartDataBasis)
                    {
                        // 862, 2115 and 2116 get a second bend on the +X side, mirroring CurSur1
                        // across the Y axis, plus a web filling the crotch between both bends.
                        case 862:
                        case 2115:
                        case 2116:
                            {
                                oCircle = Graphics3D.CreateCircle(new Position(DimBranchRadius,0,0), new Vector(1,0,0), DimDiameter / 2);
                                oBasePosition.Set(DimBranchRadius, DimBranchRadius, 0);
                                BaseNormal = new Vector(0, 0, -1);
                                oRevol = Graphics3D.CreateRevolution(oCircle, BaseNormal, oBasePosition, System.Math.PI / 2, true);
                                m_Physical.Outputs.Add("CurSur2", oRevol);
                                // Three points lie in the plane z = D/2: A (-R, 0), B (0, R) and C
                                // (R, 0). Arc A-B is centered at (-R, R) and arc B-C at (R, R), so
                                // both are quarter circles of radius R. Line C-A closes the loop.
                                double[] arrPts = new double[9];
                                arrPts[0] = -1 * DimBranchRadius;
                                arrPts[1] = 0;
                                arrPts[2] = DimDiameter / 2;
                                arrPts[3] = 0;
                                arrPts[4] = DimBranchRadius;
                                arrPts[5] = arrPts[2];
                                arrPts[6] = -1 * arrPts[0];
                                arrPts[7] = 0;
                                arrPts[8] = arrPts[2];

                                Collection<ICurve> arrCurves = new Collection<ICurve>();
                                Arc3d oArc = Graphics3D.CreateArc(new Position(-1 * DimBranchRadius,DimBranchRadius,DimDiameter / 2), new Vector(0,0,1), new Position(arrPts[0],arrPts[1],arrPts[2]), new Position(arrPts[3],arrPts[4],arrPts[5]));
                                arrCurves.Add(oArc);
                                oArc = Graphics3D.CreateArc(new Position(DimBranchRadius, DimBranchRadius, DimDiameter / 2), new Vector(0, 0, 1), new Position(arrPts[3], arrPts[4], arrPts[5]), new Position(arrPts[6], arrPts[7], arrPts[8]));
                                arrCurves.Add(oArc);
                                Line3d oLine = Graphics3D.CreateLine(new Position(arrPts[6], arrPts[7], arrPts[8]), new Position(arrPts[0], arrPts[1], arrPts[2]));
                                arrCurves.Add(oLine);
                                ComplexString3d  oCS = Graphics3D.CreateComplexString(arrCurves);
                                BaseNormal.Set(0, 0, -1);
                                // The closed outline is projected DimDiameter along -Z, from z =
                                // D/2 down to z = -D/2. The web therefore spans the body's full
                                // depth.
                                Projection3d oProj = Graphics3D.CreateProjection((ICurve)oCS, BaseNormal, DimDiameter,true);
                                m_Physical.Outputs.Add("ObjCur3", oProj);
                                break;
                            }
                        default:
                            {
                                // 863, 864 and 2117 have only the -X bend. Their web is bounded by
                                // that arc, a line down the Y axis from (0, R) to the center, and
                                // a line back to (-R, 0). Any other basis adds no web.
                                if (iPartDataBasis == 863 || iPartDataBasis == 864 || iPartDataBasis == 2117)
                                {
                                    double[] arrPts = new double[9];
                                    arrPts[0] = -1 * DimBranchRadius;
                                    arrPts[1] = 0;
                                    arrPts[2] = DimDiameter / 2;
                                    arrPts[3] = 0;
                                    arrPts[4] = DimBranchRadius;
                                    arrPts[5] = arrPts[2];
                                    arrPts[6] = 0;
                                    arrPts[7] = 0;
                                    arrPts[8] = arrPts[2];

                                    Collection<ICurve> arrCurves = new Collection<ICurve>();
                                    Arc3d oArc = Graphics3D.CreateArc(new Position(-1 * DimBranchRadius,DimBranchRadius,DimDiameter / 2), new Vector(0,0,1), new Position(arrPts[0],arrPts[1],arrPts[2]), new Position(arrPts[3],arrPts[4],arrPts[5]));
                                    arrCurves.Add(oArc);
                                    Line3d oLine =Graphics3D.CreateLine(new Position(arrPts[3], arrPts[4], arrPts[5]), new Position(arrPts[6], arrPts[7], arrPts[8]));
                                    arrCurves.Add(oLine);
                                    oLine =  Graphics3D.CreateLine(new Position(arrPts[6], arrPts[7], arrPts[8]), new Position(arrPts[0], arrPts[1], arrPts[2]));
                                    arrCurves.Add(oLine);
                                    ComplexString3d oCS = Graphics3D.CreateComplexString(arrCurves);
                                    BaseNormal.Set(0, 0, -1);
                                    Projection3d oProj = Graphics3D.CreateProjection((ICurve)oCS, BaseNormal, DimDiameter,true);
                                    m_Physical.Outputs.Add("ObjCur2", oProj);
                                }
                                break;
                            }
                    }

                    // The insulation pass re-derives the pair from the same fields by the same
                    // rules, so it reaches the same values. A change to either derivation must be
                    // mirrored in the other, or the insulation and physical bodies will not line
                    // up.
                    DimBranchRadius = parBranchRadius;
                    DimDiameter = parDiameter;

                    if (UtilityFunctions.CompareDoubleEqualTo(DimBranchRadius, 0) && !UtilityFunctions.CompareDoubleEqualTo(DimDiameter, 0))
                    {
                        DimBranchRadius = 0.9 * System.Math.Min(dFaceToCenter, parFace3toCenter);
                        if (UtilityFunctions.CompareDoubleGreaterThan((DimDiameter / 2), DimBranchRadius))
                        {
                            DimBranchRadius = DimDiameter / 2;
                        }
                    }

                    if (UtilityFunctions.CompareDoubleEqualTo(DimDiameter, 0) && !UtilityFunctions.CompareDoubleEqualTo(DimBranchRadius, 0))
                    {
                        DimDiameter = 1.1 * pipeDiam;
                        if (iPartDataBasis == 2115 || iPartDataBasis == 2116 || iPartDataBasis == 2117)
                        {
                            DimBranchRadius = parBranchRadius + 0.5 * DimDiameter;
                        }

                        if (UtilityFunctions.CompareDoubleGreaterThan((DimDiameter / 2), DimBranchRadius))
                        {
                            DimDiameter = 2 * DimBranchRadius;
                        }

                    }

                    if (UtilityFunctions.CompareDoubleEqualTo(DimDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(DimBranchRadius, 0))
                    {
                        DimDiameter = 1.1 * pipeDiam;
                        DimBranchRadius = 0.9 * System.Math.Min(dFaceToCenter, parFace3toCenter);
                        if (UtilityFunctions.CompareDoubleGreaterThan((DimDiameter / 2), DimBranchRadius))
                        {
                            DimBranchRadius = DimDiameter / 2;
                        }
                    }

                    //---------------   Insulated bodies  ------------------
                    if (UtilityFunctions.CompareDoubleGreaterThan(DimBranchRadius, (DimDiameter / 2 + parInsulationThickness)))
                    {
                        { 
                            // The insulated bend is built only when the bend radius exceeds the
                            // insulated tube radius, D/2 + insulation. R 0.135, D 0.12 and
                            // insulation 0.05 give 0.11 < 0.135, so it is built.
                            oCircle = Graphics3D.CreateCircle(new Position(-1 * DimBranchRadius, 0, 0), new Vector(-1, 0, 0), DimDiameter / 2 + parInsulationThickness);
                            oBasePosition.Set(-1 * DimBranchRadius, DimBranchRadius, 0);
                            BaseNormal.Set(0, 0, 1);
                            oRevol =  Graphics3D.CreateRevolution(oCircle, BaseNormal, oBasePosition, System.Math.PI / 2, true);
                            m_Insulation.Outputs.Add("InsCurSur1", oRevol);
                        }
                    }

                    {
                        // The insulated run uses FlangeT as raised by the nozzle steps, so its
                        // ends can sit further in than those of ObjCyl1.
                        Position pos1 = new Position(-1 * dFaceToCenter + FlangeT,0,0);
                        Position pos2 = new Position();
                        if (iPartDataBasis == 864)  //  '864 is parallel bend parameter so resign the second position
                        {
                            pos2.Set(parLength - dFaceToCenter - DimDiameter / 2,0,0);
                        }
                        else
                        {
                            pos2.Set(parFacetoFace - dFaceToCenter - FlangeT,0,0);
                        }
                        Projection3d oInsBody = Graphics3D.CreateCylinder(pos1, pos2, DimDiameter + 2 * parInsulationThickness,true);
                        m_Insulation.Outputs.Add("InsulatedBody", oInsBody);
                    }

                    {
                        // Despite its output name, this is the insulated branch leg along +Y,
                        // again shortened by the raised FlangeT.
                        Position pos1 = new Position(0,0,0);
                        Position pos2 = new Position(0,parFace3toCenter - FlangeT,0);
                        Projection3d  oInsBody = Graphics3D.CreateCylinder(pos1, pos2, DimDiameter + 2 * parInsulationThickness,true);
                        m_Insulation.Outputs.Add("InsulatedPort1", oInsBody);
                    }
                    {
                        // Sleeve over the port 1 end. With no flange it covers just FlangeT; with
                        // a flange it reaches one insulation thickness past FlangeT. Its diameter
                        // is the larger of flange and pipe, plus insulation on both sides.
                        Position pos1 =  new Position(-1 * dFaceToCenter, 0, 0);
                        Position pos2;
                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                        {
                            pos2 = new Position(-1 * dFaceToCenter + FlangeT, 0, 0);
                        }
                        else
                        {
                            pos2 = new Position(-1 * dFaceToCenter + FlangeT + parInsulationThickness,0,0);
                        }

                        switch (iPartDataBasis)
                        {
                            case 862:
                            case 2115:
                            case 2116:
                            case 863:
                            case 2117:
                                // If flange plus insulation exceeds the whole face-to-face, the
                                // sleeve end is pulled back to the +X face. Basis 864 is not
                                // listed and keeps its unclamped end.
                                if (UtilityFunctions.CompareDoubleGreaterThan((flangeThick + parInsulationThickness), parFacetoFace))
                                {
                                    pos2.Set(parFacetoFace - dFaceToCenter,0,0);
                                }
                                break;
                        }
                        Projection3d oInsP1 = Graphics3D.CreateCylinder( pos1, pos2, System.Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness,true);
                        m_Insulation.Outputs.Add("InsulatedPort2", oInsP1);
                    }

                    switch (iPartDataBasis)
                    {
                        case 864:  //parallel bend
                            {
                                // On the crossover this sleeve covers the +Y branch end at port 2
                                // and is sized from the pa5 port 2 data.
                                Position pos1 =  new Position(0, parFace3toCenter, 0);
                                Position pos2;
                                // pa5FlangeThick = 0 falls back to FlangeT. If the flange plus insulation
                                // exceeds the leg, the sleeve is run back to the tee center.
                                if (UtilityFunctions.CompareDoubleEqualTo(pa5FlangeThick, 0))
                                {
                                    pos2 = new Position(0,parFace3toCenter - FlangeT,0);

                                }
                                else
                                {
                                    pos2 = new Position(0,parFace3toCenter - pa5FlangeThick - parInsulationThickness,0);
                                }
                                if (UtilityFunctions.CompareDoubleGreaterThan(pa5FlangeThick + parInsulationThickness, parFace3toCenter))
                                {
                                    pos2.Set(0,0,0);
                                }
                                Projection3d oInsBranch = Graphics3D.CreateCylinder(pos1, pos2, System.Math.Max(pa5FlangeDiam, pa5PipeDiam) + 2 * parInsulationThickness,true);
                                m_Insulation.Outputs.Add("InsulatedBranch", oInsBranch);
                                // The run-end sphere is insulated by a larger sphere at the same
                                // center, its radius grown by the insulation thickness.
                                pos1.Set(parLength - dFaceToCenter - DimDiameter / 2,0,0);
                                Sphere3d objInsP3 = Graphics3D.CreateSphere(pos1, DimDiameter / 2 + parInsulationThickness,true);
                                m_Insulation.Outputs.Add("InsulatedPort3", objInsP3);
                                break;
                            }
                        default:
                            {
                                // Port 3 data is read again. This refreshes pa6FlangeThick, which sizes
                                // the port 3 sleeve below.
                                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pa6PipeDiam, ref pa6FlangeThick, ref pa6FlangeDiam, ref pa6CptOffset, ref pa6Depth, true);
                                // Sleeve over the +X run end at port 2. A zero pa5FlangeThick
                                // falls back to FlangeT; otherwise the sleeve spans flange plus
                                // insulation.
                                Position pos1 = new Position(parFacetoFace - dFaceToCenter, 0, 0);
                                Position pos2;
                                if (UtilityFunctions.CompareDoubleEqualTo(pa5FlangeThick, 0))
                                {
                                    pos2 = new Position(parFacetoFace - dFaceToCenter - FlangeT, 0, 0);
                                }
                                else
                                {
                                    pos2 = new Position(parFacetoFace - dFaceToCenter - pa5FlangeThick - parInsulationThickness, 0, 0);
                                }
                                // This clamp compares against the whole face-to-face, not the
                                // half-length on the +X side, so a pa5FlangeThick that is only slightly
                                // long can still overrun the center.
                                if (UtilityFunctions.CompareDoubleGreaterThan(pa5FlangeThick + parInsulationThickness, parFacetoFace))
                                {
                                    pos2.Set(parFacetoFace - dFaceToCenter,0,0);
                                }
                                Projection3d oInsBranch = Graphics3D.CreateCylinder(pos1, pos2, System.Math.Max(pa5FlangeDiam, pa5PipeDiam) + 2 * parInsulationThickness,true);
                                m_Insulation.Outputs.Add("InsulatedBranch", oInsBranch);

                                pos1.Set(0, parFace3toCenter, 0);
                                // Same rule for the +Y branch end, using port 3 data. A branch of
                                // 0.15, flange 0.02 and insulation 0.05 put the end at 0.15 - 0.07
                                // = 0.08; a sum above 0.15 would run it to the center.
                                if (UtilityFunctions.CompareDoubleEqualTo(pa6FlangeThick, 0))
                                {
                                    pos2.Set(0, parFace3toCenter - FlangeT, 0);
                                }
                                else
                                {
                                    pos2.Set(0, parFace3toCenter - pa6FlangeThick - parInsulationThickness, 0);
                                }
                                if (UtilityFunctions.CompareDoubleGreaterThan(pa6FlangeThick + parInsulationThickness, parFace3toCenter))
                                {
                                    pos2.Set(0, 0, 0);
                                }
                                Projection3d oInsP3 = Graphics3D.CreateCylinder(pos1, pos2, System.Math.Max(pa6FlangeDiam, pa6PipeDiam) + 2 * parInsulationThickness,true);
                                m_Insulation.Outputs.Add("InsulatedPort3", oInsP3);
                                break;
                            }

                    }

                    // Insulated counterparts of CurSur2 and the webs, with section radii and
                    // projection depth grown by the insulation thickness. Like InsCurSur1, they
                    // are skipped when the bend radius does not exceed the insulated tube radius.
                    switch (iPartDataBasis)
                    {
                        case 862:
                        case 2115:
                        case 2116:
                            if (UtilityFunctions.CompareDoubleGreaterThan(DimBranchRadius, DimDiameter / 2 + parInsulationThickness))
                            {
                                {
                                    oCircle =  Graphics3D.CreateCircle(new Position(DimBranchRadius, 0, 0), new Vector(1, 0, 0), DimDiameter / 2 + parInsulationThickness);
                                    oBasePosition.Set(DimBranchRadius,DimBranchRadius,0);
                                    BaseNormal.Set(0,0,-1);
                                    oRevol = Graphics3D.CreateRevolution(oCircle, BaseNormal, oBasePosition, System.Math.PI / 2, true);
                                    m_Insulation.Outputs.Add("InsCurSur2", oRevol);
                                    // Same outline as ObjCur3, lifted to z = D/2 + insulation,
                                    // then projected over D + 2 * insulation so it spans the
                                    // insulated depth evenly about z = 0.
                                    double[] arrPts = new double[9];
                                    arrPts[0] = -1 * DimBranchRadius;
                                    arrPts[1] = 0;
                                    arrPts[2] = DimDiameter / 2 + parInsulationThickness;
                                    arrPts[3] = 0;
                                    arrPts[4] = DimBranchRadius;
                                    arrPts[5] = arrPts[2];
                                    arrPts[6] = -1 * arrPts[0];
                                    arrPts[7] = 0;
                                    arrPts[8] = arrPts[2];

                                    Collection<ICurve> arrCurves= new Collection<ICurve>();
                                    Arc3d oArc =Graphics3D.CreateArc(new Position(-1 * DimBranchRadius, DimBranchRadius, DimDiameter / 2 + parInsulationThickness), new Vector(0, 0, 1), new Position(arrPts[0], arrPts[1], arrPts[2]), new Position(arrPts[3], arrPts[4], arrPts[5]));
                                    arrCurves.Add(oArc);
                                    oArc =  Graphics3D.CreateArc(new Position(DimBranchRadius, DimBranchRadius, DimDiameter / 2 + parInsulationThickness), new Vector(0, 0, 1), new Position(arrPts[3], arrPts[4], arrPts[5]), new Position(arrPts[6], arrPts[7], arrPts[8]));
                                    arrCurves.Add(oArc);
                                    Line3d oLine = Graphics3D.CreateLine(new Position(arrPts[6], arrPts[7], arrPts[8]), new Position(arrPts[0], arrPts[1], arrPts[2]));
                                    arrCurves.Add(oLine);
                                    ComplexString3d oCS = Graphics3D.CreateComplexString(arrCurves);
                                    BaseNormal.Set(0, 0, -1);
                                    Projection3d oProj =  Graphics3D.CreateProjection((ICurve)oCS, BaseNormal, DimDiameter + 2 * parInsulationThickness,true);
                                    m_Insulation.Outputs.Add("ObjInsCur3", oProj);
                                    // This break leaves the switch at once, so the outer break is
                                    // reached only when the radius check fails.
                                    break;
                                }
                            }
                            break;
                        case 2117:
                        case 863:
                        case 864:
                            if (UtilityFunctions.CompareDoubleGreaterThan(DimBranchRadius, DimDiameter / 2 + parInsulationThickness))
                            {
                                {
                                    // Single-bend outline as for ObjCur2, raised in Z by the
                                    // insulation thickness.
                                    double[] arrPts = new double[9];
                                    arrPts[0] = -1 * DimBranchRadius;
                                    arrPts[1] = 0;
                                    arrPts[2] = DimDiameter / 2 + parInsulationThickness;
                                    arrPts[3] = 0;
                                    arrPts[4] = DimBranchRadius;
                                    arrPts[5] = arrPts[2];
                                    arrPts[6] = 0;
                                    arrPts[7] = 0;
                                    arrPts[8] = arrPts[2];

                                    Collection<ICurve>  arrCurves = new Collection<ICurve>();
                                    Arc3d oArc =  Graphics3D.CreateArc(new Position(-1 * DimBranchRadius, DimBranchRadius, DimDiameter / 2 + parInsulationThickness), new Vector(0, 0, 1), new Position(arrPts[0], arrPts[1], arrPts[2]), new Position(arrPts[3], arrPts[4], arrPts[5]));
                                    arrCurves.Add(oArc);
                                    Line3d oLine = Graphics3D.CreateLine(new Position(arrPts[3], arrPts[4], arrPts[5]), new Position(arrPts[6], arrPts[7], arrPts[8]));
                                    arrCurves.Add(oLine);
                                    oLine = Graphics3D.CreateLine(new Position(arrPts[6], arrPts[7], arrPts[8]), new Position(arrPts[0], arrPts[1], arrPts[2]));
                                    arrCurves.Add(oLine);
                                    ComplexString3d  oCS = Graphics3D.CreateComplexString(arrCurves);
                                    BaseNormal.Set(0, 0, -1);
                                    Projection3d objProj =  Graphics3D.CreateProjection((ICurve)oCS, BaseNormal, DimDiameter + 2 * parInsulationThickness,true);
                                    m_Insulation.Outputs.Add("ObjInsCur2", objProj);
                                    break;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The caught exception is thrown again, so the caller sees the failure and no
                // further outputs are added.
                throw e;
            }
        }
        #endregion "Definition of method RunPDB862_863_864_2115_2116_2117"
    }
}
