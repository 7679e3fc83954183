/*
 * Builds the extra solids and ports of a 90-degree elbow symbol for several part data basis
 * values. Each method chooses its geometry from the shared partDataBasis field. It adds named
 * cylinders, boxes, revolutions and nozzles to the physical and insulation aspects. The methods
 * read dimension and port fields held by the partial class. Some of them also overwrite shared
 * fields in place (port data, tangent lengths, flange thickness, insulation thickness), so any
 * code that runs afterwards sees the adjusted values.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// 90 Degree Elbow Symbol
    /// </summary>
    public partial class Elbow90Degree : CustomSymbolDefinition
    {
        #region PDB Based Evaluators
        /// <summary>
        /// Adds the geometry beyond the main elbow body: a heel inlet (550-569), a side opening
        /// (570-579, 2375-2380) or a base support (580-583); any other basis adds nothing here.
        /// Port 3 data is fetched into the shared pipeDiameter3, flangeThickness3, flangeDiameter3,
        /// cptOffset3 and depth3 fields. That data serves only the first two families.
        /// </summary>
        private void PDB550To583_2375To2380(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                double heel3Offset = 0;
                double heel3XOffset = 0;
                double heel3YOffset = 0;
                double sideOffset = 0;
                double sideYOffset = 0;
                double sideLength = 0;
                // The heel and side branches size their insulation from this aspect value, but the
                // heel flange insulation length uses parInsulationThickness.
                double insulationThickness = m_InsulationThickness.Value;

                if (partDataBasis >= 550 && partDataBasis <= 569)
                {
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, out pipeDiameter3, out flangeThickness3, out flangeDiameter3, out cptOffset3, out depth3, true);
                    switch (partDataBasis)
                    {
                        // Seat-based variants add the socket depth so the inlet reaches the seat.
                        // For 550 with parHeelInletSeattoCenter = 0.1, depth3 = 0.02 and
                        // face1ToCenter = 0.2, the inlet runs along X from -0.16 to 0.12.
                        case 550:
                        case 552:
                            heel3Offset = parHeelInletSeattoCenter + depth3;
                            heel3YOffset = -0.8 * face1ToCenter;
                            break;
                        case 551:
                        case 553:
                            heel3Offset = parHeelInletFacetoCenter;
                            heel3YOffset = -0.8 * face1ToCenter;
                            break;
                        case 554:
                        case 556:
                        case 558:
                        case 560:
                            heel3Offset = parSeat1toSeatHeelInlet - seat1ToCenter + depth3;
                            heel3YOffset = -0.8 * face1ToCenter;
                            break;
                        case 555:
                        case 557:
                        case 559:
                        case 561:
                            heel3Offset = parFace1toFaceHeelInlet - face1ToCenter;
                            heel3YOffset = -0.8 * face1ToCenter;
                            break;
                        // In these variants the inlet is moved sideways by
                        // parCentertoCenterHeelInlet and starts at the origin instead of behind
                        // it.
                        case 562:
                        case 564:
                        case 566:
                        case 568:
                            heel3Offset = parSeat1toSeatHeelInlet - seat1ToCenter + depth3;
                            heel3XOffset = parCentertoCenterHeelInlet;
                            heel3YOffset = 0;
                            break;
                        case 563:
                        case 565:
                        case 567:
                        case 569:
                            heel3Offset = parFace1toFaceHeelInlet - face1ToCenter;
                            heel3XOffset = parCentertoCenterHeelInlet;
                            heel3YOffset = 0;
                            break;
                    }
                    // The X range runs from heel3YOffset to heel3Offset at Y = heel3XOffset. For
                    // 550-561, heel3XOffset keeps its initial 0, so the inlet lies on the X axis.
                    m_PhysicalAspect.Outputs.Add("HeelInlet", Graphics3D.CreateCylinder(new Position(heel3YOffset, heel3XOffset, 0), new Position(heel3Offset, heel3XOffset, 0), pipeDiameter3, true));
                    m_InsulationAspect.Outputs.Add("InsHeelInlet", Graphics3D.CreateCylinder(new Position(heel3YOffset, heel3XOffset, 0), new Position(heel3Offset, heel3XOffset, 0), pipeDiameter3 + 2 * insulationThickness, true));

                    // Flange insulation is drawn only when port 3 reports a real flange diameter.
                    // A zero flange thickness becomes 0.0001 so that the cylinder's length never
                    // rests on a zero thickness.
                    if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter3, 1e-06))
                    {
                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness3, 0))
                            flangeThickness3 = 0.0001;
                        // Runs from the port face back toward the body, covering the flange
                        // thickness plus the insulation thickness.
                        m_InsulationAspect.Outputs.Add("InsPort3", Graphics3D.CreateCylinder(new Position(heel3Offset, heel3XOffset, 0), new Position(heel3Offset - flangeThickness3 - parInsulationThickness, heel3XOffset, 0), flangeDiameter3 + 2 * insulationThickness, true));
                    }
                    //ports
                    m_PhysicalAspect.Outputs.Add("Nozzle3", PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 3, new Position(heel3Offset, heel3XOffset, 0), new Vector(1, 0, 0), true, true));
                }
                else if ((partDataBasis >= 570 && partDataBasis <= 579) || (partDataBasis >= 2375 && partDataBasis <= 2380))
                {
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, out pipeDiameter3, out flangeThickness3, out flangeDiameter3, out cptOffset3, out depth3, true);
                    switch (partDataBasis)
                    {

                        // For 570-573 the opening's position comes from the seat or face distances
                        // of ports 1 and 2 minus the side inlet offset. Seat variants add the
                        // socket depth to the opening length.
                        case 570:
                        case 572:
                            sideLength = parSeatSideInlettoCenter + depth3;
                            sideOffset = seat1ToCenter - parSideInletCentertoSeat;
                            sideYOffset = seat2ToCenter - parSideInletCentertoSeat;
                            break;
                        case 571:
                        case 573:
                            sideLength = parFaceSideInlettoCenter;
                            sideOffset = face1ToCenter - parSideInletCentertoFace;
                            sideYOffset = face2ToCenter - parSideInletCentertoFace;
                            break;
                        // The opening sits at the 45-degree point of the bend. With elbowRadius =
                        // 0.3, both sideOffset and sideYOffset are (1 - 0.7071) × 0.3 ≈ 0.088.
                        case 574:
                        case 576:
                        case 578:
                            sideLength = parFaceSideOutlettoCenter;
                            sideOffset = (1 - Math.Sin(Math.PI / 4.0)) * elbowRadius;
                            sideYOffset = (1 - Math.Cos(Math.PI / 4.0)) * elbowRadius;
                            break;
                        // Same position as 574-579, but the length is negated, so the opening
                        // points toward -Z instead of +Z.
                        case 2375:
                        case 2377:
                        case 2379:
                            sideLength = -parFaceSideOutlettoCenter;
                            sideOffset = (1 - Math.Sin(Math.PI / 4.0)) * elbowRadius;
                            sideYOffset = (1 - Math.Cos(Math.PI / 4.0)) * elbowRadius;
                            break;
                        case 575:
                        case 577:
                        case 579:
                            sideLength = parSeatSideOutlettoCenter + depth3;
                            sideOffset = (1 - Math.Sin(Math.PI / 4.0)) * elbowRadius;
                            sideYOffset = (1 - Math.Cos(Math.PI / 4.0)) * elbowRadius;
                            break;
                        case 2376:
                        case 2378:
                        case 2380:
                            sideLength = -(parSeatSideOutlettoCenter + depth3);
                            sideOffset = (1 - Math.Sin(Math.PI / 4.0)) * elbowRadius;
                            sideYOffset = (1 - Math.Cos(Math.PI / 4.0)) * elbowRadius;
                            break;
                    }

                    // The opening is a cylinder parallel to Z at (-sideOffset, sideYOffset), from
                    // Z = 0 to Z = sideLength.
                    m_PhysicalAspect.Outputs.Add("SideOpening", Graphics3D.CreateCylinder(new Position(-sideOffset, sideYOffset, 0), new Position(-sideOffset, sideYOffset, sideLength), pipeDiameter3, true));
                    m_InsulationAspect.Outputs.Add("InsSideOpening", Graphics3D.CreateCylinder(new Position(-sideOffset, sideYOffset, 0), new Position(-sideOffset, sideYOffset, sideLength), pipeDiameter3 + 2 * insulationThickness, true));

                    if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter3, 1e-06))
                    {
                        if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness3, 0))
                            flangeThickness3 = 0.0001;
                        // The flange insulation starts at the port face and extends back toward Z
                        // = 0. The sign of that extension follows the direction of the opening: +
                        // for the negative-length 2375-2380 cases and - for the others.
                        Position start = new Position(-sideOffset, sideYOffset, sideLength);
                        Position end = new Position();
                        if (partDataBasis >= 2375 && partDataBasis <= 2380)
                            end.Set(-sideOffset, sideYOffset, sideLength + flangeThickness3 + insulationThickness);
                        else
                            end.Set(-sideOffset, sideYOffset, sideLength - flangeThickness3 - insulationThickness);

                        m_InsulationAspect.Outputs.Add("InsPort3", Graphics3D.CreateCylinder(start, end, flangeDiameter3 + 2 * insulationThickness, true));
                    }
                    // The nozzle direction matches the sign of sideLength: -Z for 2375-2380 and +Z
                    // otherwise.
                    if (partDataBasis >= 2375 && partDataBasis <= 2380)
                    {
                        m_PhysicalAspect.Outputs.Add("Nozzle3", PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 3, new Position(-sideOffset, sideYOffset, sideLength), new Vector(0, 0, -1), true, true));
                    }
                    else
                    {
                        m_PhysicalAspect.Outputs.Add("Nozzle3", PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 3, new Position(-sideOffset, sideYOffset, sideLength), new Vector(0, 0, 1), true, true));
                    }

                }
                else if (partDataBasis >= 580 && partDataBasis <= 583)
                {
                    //aspects
                    m_PhysicalAspect.Outputs.Add("Base", Graphics3D.CreateCylinder
                        (new Position(0, -parCentertoBase, 0), new Position(0, -parCentertoBase + parBaseThickness, 0), parBaseWidth, true));
                    // After a round base plate of diameter parBaseWidth and thickness
                    // parBaseThickness at Y = -parCentertoBase, a rib box of width parRibThickness
                    // in X spans from the base up to Y = 0 and across the full base width in Z.
                    m_PhysicalAspect.Outputs.Add("Support1", Graphics3D.CreateBox
                        (new Position(-parRibThickness / 2.0, -parCentertoBase, parBaseWidth / 2.0), new Position(parRibThickness / 2.0, 0, -parBaseWidth / 2.0)));

                    //support2
                    Collection<ICurve> baseCollection = new Collection<ICurve>();
                    // A closed six-segment outline in the plane Z = parRibThickness/2. It rises at
                    // -parBaseWidth/2 to Y = 0, steps to X = 0, and rises to 0.9 × face2ToCenter.
                    // It then crosses to +parBaseWidth/2, drops back to the base and closes along
                    // the base.
                    baseCollection.Add((ICurve)Graphics3D.CreateLine(new Position(-parBaseWidth / 2.0, -parCentertoBase, parRibThickness / 2.0), new Position(-parBaseWidth / 2.0, 0 , parRibThickness / 2.0)));
                    baseCollection.Add((ICurve)Graphics3D.CreateLine(new Position(-parBaseWidth / 2.0, 0, parRibThickness / 2.0), new Position(0, 0, parRibThickness / 2.0)));
                    baseCollection.Add((ICurve)Graphics3D.CreateLine(new Position(0, 0, parRibThickness / 2.0), new Position(0, 0.9 * face2ToCenter, parRibThickness / 2.0)));
                    baseCollection.Add((ICurve)Graphics3D.CreateLine(new Position(0, 0.9 * face2ToCenter, parRibThickness / 2.0), new Position(parBaseWidth / 2.0, 0.9 * face2ToCenter, parRibThickness / 2.0)));
                    baseCollection.Add((ICurve)Graphics3D.CreateLine(new Position(parBaseWidth / 2.0, 0.9 * face2ToCenter, parRibThickness / 2.0), new Position(parBaseWidth / 2.0, -parCentertoBase, parRibThickness / 2.0)));
                    baseCollection.Add((ICurve)Graphics3D.CreateLine(new Position(parBaseWidth / 2.0, -parCentertoBase, parRibThickness / 2.0), new Position(-parBaseWidth / 2.0 , -parCentertoBase, parRibThickness / 2.0)));
                    // Projecting the outline along -Z by parRibThickness centres the second rib on
                    // Z = 0, so it crosses the first rib at right angles.
                    m_PhysicalAspect.Outputs.Add("Support2", Graphics3D.CreateProjection((ICurve)Graphics3D.CreateComplexString(baseCollection), new Vector(0, 0, -1), parRibThickness, true));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        
        #region Function which Evaluates Symbol PDB 10, 13, 35, 36, 161,162, 163, 164, 176, 177, 179, 181, 538-583, 723-730, 2375-2380
        /// <summary>
        /// Builds the insulation aspect for the listed basis values: the bend insulation,
        /// insulation over the tangent straights, an optional filler box for unequal ends, and
        /// flange insulation at both ports. It does not fetch port data itself. It relies on the
        /// pipe, flange, face-to-center, tangent, angle and insulation fields already being set,
        /// and it overwrites several of them.
        /// </summary>
        private void RunPDB10_13_35_36_161_162_163_164_176_177_179_181_538To583_723To730_2375To2380Insulation(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Tangent lengths are raised to at least the flange thickness of their port. After
                // this, the later tangent cylinders are drawn only where a tangent is strictly
                // longer than its flange.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength1, flangeThickness))
                {
                    tangentLength1 = flangeThickness;
                }

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength2, flangeThickness2))
                {
                    tangentLength2 = flangeThickness2;
                }

                double port1InsulationRadius, port2InsulationRadius, bendInsulationRadius2, bendInsulationRadius1;

                // Insulation radii are half the pipe diameter plus the insulation thickness.
                port1InsulationRadius = (0.5 * pipeDiameter) + parInsulationThickness;
                port2InsulationRadius = (0.5 * pipeDiameter2) + parInsulationThickness;

                bendInsulationRadius2 = (0.5 * pipeDiameter2) + parInsulationThickness;
                // If the arc length left after tangent 1 cannot hold the port 2 radius, the radius
                // is derived from the angle instead, minus 0.0001. Example with parAngle = π/2,
                // face1ToCenter - tangentLength1 = 0.05 and a default radius of 0.075: the result
                // is (0.05 + 0 × ... - 0.0001) / 1 = 0.0499.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter - tangentLength1, bendInsulationRadius2))
                {
                    bendInsulationRadius2 = ((face1ToCenter - tangentLength1) + ((face2ToCenter - tangentLength2) * (Math.Cos(parAngle))) - 0.0001) / (Math.Sin(parAngle));
                }

                bendInsulationRadius1 = (0.5 * pipeDiameter) + parInsulationThickness;
                // The same check for port 1 uses the already settled port 2 radius. With parAngle
                // = π/2 and 0.05 left after tangent 2, the result is 0.05 × 1 + r2 × 0 - 0.0001 =
                // 0.0499.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face2ToCenter - tangentLength2, bendInsulationRadius1))
                {
                    bendInsulationRadius1 = ((face2ToCenter - tangentLength2) * (Math.Sin(parAngle))) + (bendInsulationRadius2 * (Math.Cos(parAngle))) - 0.0001;
                } 

                double port1InsulationDiameter = flangeDiameter + 2 * parInsulationThickness;
                double port2InsulationDiameter = flangeDiameter2 + 2 * parInsulationThickness;

                // With equal end diameters, both adjusted radii are discarded and a single
                // revolved body of the port 1 radius is used.
                if (UtilityFunctions.CompareDoubleEqualTo(pipeDiameter, pipeDiameter2))
                {
                    bendInsulationRadius1 = (0.5 * pipeDiameter) + parInsulationThickness;
                    Geometry3d Ecup1;
                    Ecup1 = CreateElbowWithRevolution(pipeComponent, bendInsulationRadius1);
                    m_InsulationAspect.Outputs.Add("InsulatedBody", Ecup1);
                }
                else
                {
                    // Unequal ends give one or more solids, named InsulatedBody, InsulatedBody1,
                    // InsulatedBody2 and so on in collection order.
                    ReadOnlyCollection<BusinessObject> elbow1Geometries;
                    elbow1Geometries = CreateElbow(pipeComponent, bendInsulationRadius1, bendInsulationRadius2, AspectID.Insulation);
                    int count1 = 0;
                    foreach (BusinessObject geom3 in elbow1Geometries)
                    {
                        if (count1 == 0)
                            m_InsulationAspect.Outputs.Add("InsulatedBody", geom3);
                        else
                            m_InsulationAspect.Outputs.Add("InsulatedBody" + count1.ToString(), geom3);
                        count1 = count1 + 1;
                    }
                }

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength1, flangeThickness) == false)
                {
                    m_InsulationAspect.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(new Position(-face1ToCenter, 0, 0), new Position(-face1ToCenter + tangentLength1, 0, 0), (port1InsulationRadius * 2), true));
                }

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength2, flangeThickness2) == false)
                {
                    // The port 2 axis points along parAngle (radians) from the origin, so for
                    // parAngle = π/2 the face is at (0, face2ToCenter).
                    m_InsulationAspect.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(new Position(face2ToCenter * Math.Cos(parAngle), face2ToCenter * Math.Sin(parAngle), 0), new Position((face2ToCenter - tangentLength2) * Math.Cos(parAngle), (face2ToCenter - tangentLength2) * Math.Sin(parAngle), 0), (port2InsulationRadius * 2), true));
                }

                if (UtilityFunctions.CompareDoubleEqualTo(pipeDiameter, pipeDiameter2) == false)
                {
                    // A filler box is added only for unequal ends when the bend radius is smaller
                    // than the port 1 insulation radius. It spans from the end of tangent 1 to
                    // past the end of tangent 2 in X and Y, with Z from +port1InsulationRadius to
                    // -(pipeDiameter2/2 + insulation).
                    if (UtilityFunctions.CompareDoubleLessThan(elbowRadius, port1InsulationRadius))
                    {
                        m_InsulationAspect.Outputs.Add("InsulatedBox", Graphics3D.CreateBox(new Position(-face1ToCenter + tangentLength1, -port1InsulationRadius, port1InsulationRadius), new Position(((face2ToCenter - tangentLength2) * Math.Cos(parAngle)) + (pipeDiameter2 / 2) * Math.Sin(parAngle) + parInsulationThickness, ((face2ToCenter - tangentLength2) * Math.Sin(parAngle)) + (0.5 * pipeDiameter2) * Math.Cos(parAngle), -pipeDiameter2 / 2 - parInsulationThickness)));
                    }
                }
                    
                // The insulation thickness is cut so the port 1 flange insulation cannot pass the
                // center. This rewrites the shared field, and it also affects the port 2 check and
                // later readers. The insulation diameters were computed earlier, so only the
                // lengths change.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness + parInsulationThickness, face1ToCenter))
                    parInsulationThickness = face1ToCenter - flangeThickness;

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter, 1e-06))
                {
                    // A zero flange thickness becomes 0.0001, so the cylinder's length is never
                    // just the possibly reduced insulation thickness.
                    if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness, 0))
                        flangeThickness = 0.0001;
                    m_InsulationAspect.Outputs.Add("InsPort1", Graphics3D.CreateCylinder(new Position(-face1ToCenter, 0, 0), new Position(-face1ToCenter + flangeThickness + parInsulationThickness, 0, 0), port1InsulationDiameter, true));
                }

                // Same limit for port 2, applied to the value already reduced for port 1.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness2 + parInsulationThickness, face2ToCenter))
                    parInsulationThickness = face2ToCenter - flangeThickness2;

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter2, 1e-06))
                {
                    if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness2, 0))
                        flangeThickness2 = 0.0001;
                    // Runs from the port 2 face back toward the center along the parAngle
                    // direction.
                    m_InsulationAspect.Outputs.Add("InsPort2", Graphics3D.CreateCylinder(new Position(face2ToCenter * Math.Cos(parAngle), face2ToCenter * Math.Sin(parAngle), 0), new Position((face2ToCenter - flangeThickness2 - parInsulationThickness) * Math.Cos(parAngle), (face2ToCenter - flangeThickness2 - parInsulationThickness) * Math.Sin(parAngle), 0), port2InsulationDiameter, true));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region Function which Evaluates Symbol PDB 2148, 2149
        /// <summary>
        /// Draws the elbow body, end stubs, tangents, nozzles and insulation for basis 2148 and
        /// 2149 from parFacetoCenter, parElbowRadius, parBodyOutsideDia and parAngle. For any other
        /// basis, tangentLength, arcStPointToCenter and yPosition keep their existing values.
        /// </summary>
        private void RunPDB2148_2149(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Port 1 data fills the shared pipeDiameter, flangeThickness, flangeDiameter,
                // cptOffset and depth fields. Both ends use this pipeDiameter.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter, out flangeThickness, out flangeDiameter, out cptOffset, out depth, true);

                if (partDataBasis == 2148)
                {
                    // A zero body diameter defaults to 1.2 times the port 1 pipe diameter.
                    if (UtilityFunctions.CompareDoubleEqualTo(parBodyOutsideDia, 0))
                    {
                        parBodyOutsideDia = pipeDiameter * 1.2;
                    }
                    if (UtilityFunctions.CompareDoubleEqualTo(parElbowRadius, 0))
                    {
                        // With the default radius, tangentLength = F - (F - HALFINCH) - HALFINCH =
                        // 0, so the bend starts right after the HALFINCH end stub.
                        parElbowRadius = parFacetoCenter - HALFINCH;
                    }
                    tangentLength = parFacetoCenter - parElbowRadius - HALFINCH;
                    arcStPointToCenter = parElbowRadius;
                    yPosition = parElbowRadius;
                }
                else if (partDataBasis == 2149)
                {
                    if (UtilityFunctions.CompareDoubleEqualTo(parBodyOutsideDia, 0))
                    {
                        parBodyOutsideDia = pipeDiameter * 1.2;
                    }
                    if (UtilityFunctions.CompareDoubleEqualTo(parElbowRadius, 0))
                    {
                        // For 2149 the half body diameter is also subtracted. With the defaults,
                        // tangentLength is again 0 and arcStPointToCenter becomes parFacetoCenter
                        // - HALFINCH, which is where the stub ends.
                        parElbowRadius = parFacetoCenter - HALFINCH - parBodyOutsideDia / 2;
                    }
                    tangentLength = parFacetoCenter - parElbowRadius - HALFINCH - parBodyOutsideDia / 2;
                    arcStPointToCenter = parElbowRadius + parBodyOutsideDia / 2;
                    yPosition = parElbowRadius + parBodyOutsideDia / 2;
                }
                Circle3d revCircle1;
                // The profile is a body-sized circle facing along X at the start of the arc. It is
                // revolved by parAngle about a Z-direction axis placed yPosition above that point.
                revCircle1 = Graphics3D.CreateCircle(new Position(-arcStPointToCenter, 0, 0), new Vector(1, 0, 0), parBodyOutsideDia / 2);
                m_PhysicalAspect.Outputs.Add("Elbow", Graphics3D.CreateRevolution(revCircle1, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true));
                
                // Each face gets a HALFINCH-long stub at pipe diameter. The body-diameter tangents
                // follow the stubs and are lengthened by TOLERANCE so they meet the revolved bend.
                m_PhysicalAspect.Outputs.Add("Cylinder1", Graphics3D.CreateCylinder(new Position(-parFacetoCenter, 0, 0), new Position(-parFacetoCenter + HALFINCH, 0, 0), pipeDiameter, true));
                m_PhysicalAspect.Outputs.Add("Cylinder2", Graphics3D.CreateCylinder(new Position(parFacetoCenter * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle), 0), new Position((parFacetoCenter - HALFINCH) * Math.Cos(parAngle), (parFacetoCenter - HALFINCH) * Math.Sin(parAngle), 0), pipeDiameter, true));
                m_PhysicalAspect.Outputs.Add("Cylinder3", Graphics3D.CreateCylinder(new Position(-parFacetoCenter + HALFINCH, 0, 0), new Position(-parFacetoCenter + HALFINCH + tangentLength + TOLERANCE, 0, 0), parBodyOutsideDia, true));
                m_PhysicalAspect.Outputs.Add("Cylinder4", Graphics3D.CreateCylinder(new Position((parFacetoCenter - HALFINCH) * Math.Cos(parAngle), (parFacetoCenter - HALFINCH) * Math.Sin(parAngle), 0), new Position((parFacetoCenter - HALFINCH - tangentLength - TOLERANCE) * Math.Cos(parAngle), (parFacetoCenter - HALFINCH - tangentLength - TOLERANCE) * Math.Sin(parAngle), 0), parBodyOutsideDia, true));

                // Nozzles sit at the two faces and point outward: -X for port 1 and along parAngle
                // for port 2.
                m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 1, new Position(-parFacetoCenter, 0, 0), new Vector(-1, 0, 0), true, true));
                m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 2, new Position(parFacetoCenter * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true));

                Circle3d revCircle3;
                // The insulated bend uses the same revolution with the profile radius enlarged by
                // the insulation thickness.
                revCircle3 = Graphics3D.CreateCircle(new Position(-arcStPointToCenter, 0, 0), new Vector(1, 0, 0), parBodyOutsideDia / 2 + parInsulationThickness);
                m_InsulationAspect.Outputs.Add("InsulatedBody", Graphics3D.CreateRevolution(revCircle3, new Vector(0, 0, 1), new Position(-arcStPointToCenter, yPosition, 0), parAngle, true));

                // Each insulated end covers both the stub and the tangent, from the face to
                // HALFINCH + tangentLength inward, at the body diameter plus twice the insulation
                // thickness.
                m_InsulationAspect.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(new Position(-parFacetoCenter, 0, 0), new Position(-parFacetoCenter + HALFINCH + tangentLength, 0, 0), parBodyOutsideDia + 2 * parInsulationThickness, true));
                m_InsulationAspect.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(new Position(parFacetoCenter * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle), 0), new Position((parFacetoCenter - HALFINCH - tangentLength) * Math.Cos(parAngle), (parFacetoCenter - HALFINCH - tangentLength) * Math.Sin(parAngle), 0), parBodyOutsideDia + 2 * parInsulationThickness, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}
