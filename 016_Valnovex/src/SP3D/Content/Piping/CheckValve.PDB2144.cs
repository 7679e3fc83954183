/*
 * Builds the PDB2144 check valve symbol. A horizontal body cylinder runs along X between the two
 * port faces, and an operator base and mounting flange rise at 45 degrees in the XY plane. An
 * equalizer tube is swept below the body, an operator is placed, and two pipe nozzles are created,
 * with matching insulation solids for most of these. Physical shapes go to m_Physical and
 * insulation shapes to m_Insulation as named outputs. Port data is read by GetPipingPortData into
 * shared ref locals, so each step uses the values of whichever port was read last. The same
 * Position and Vector objects are reset with Set and reused from step to step.
 */
namespace Valnovex.SP3D.Content.Piping
{
    #region namespaces
    using System;
    using System.Collections.ObjectModel;

    using Valnovex.SP3D.Common;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;
    #endregion //namespaces

    /// <summary>
    /// CheckValve Symbol
    /// </summary>
    public partial class CheckValve : CustomSymbolDefinition
    {
        private void RunPDB2144(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Every local starts at zero and is then filled through the ref arguments of
            // GetPipingPortData.
            double pipeDiam = 0, flangeDiam = 0, flangeThick = 0, dNominalCenterToPos1 = 0,
                dFace1toCenter = 0, cptOffset2 = 0, depth2 = 0;

            try
            {
                // A zero or negative face 2 distance is replaced by face 1, which makes the valve
                // symmetric. For example, Face1 0.2 and Face2 0 become 0.2 and 0.2. This
                // overwrites the field, so every later use of parFace2toCenter sees the
                // substituted value.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace2toCenter, 0.0))
                {
                    parFace2toCenter = parFace1toCenter;
                }

                //Read the part data
                UtilityFunctions.GetPipingPortData(1, pipeComponent,
                    ref pipeDiam, ref flangeThick, ref flangeDiam, ref dFace1toCenter, ref dNominalCenterToPos1, true);

                //Create the valve body 
                Position startPoint = new Position(-parFace1toCenter + (double)flangeThick, 0, 0);
                // Both ends of the body are pulled in by flangeThick. The body runs only between the
                // port ends and does not overlap the nozzle lengths.
                Position endPoint = new Position((parFace2toCenter - (double)flangeThick), 0, 0);

                // The body diameter is the port 1 pipe diameter, read just above.
                Projection3d bodyCylinder = Graphics3D.CreateCylinder(startPoint, endPoint, (double)pipeDiam, true);
                m_Physical.Outputs.Add("Body", bodyCylinder);

                //Create insulated body
                double outerDia = pipeDiam + 2 * parInsulationThickness;
                // The insulated body uses the same axis with the diameter grown by the insulation
                // on both sides. For example, pipeDiam 0.1 and insulation 0.025 give 0.15.
                bodyCylinder = Graphics3D.CreateCylinder(startPoint, endPoint, outerDia, true);
                m_Insulation.Outputs.Add("InsulatedBody", bodyCylinder);

                //Calculations for cone and equalizer
                double angle = Math.PI / 4;

                startPoint.Set(0, 0, 0);
                // With a 45 degree angle, tan is 1, so x equals y. The base runs from the valve
                // center to 95% of the offset along that line. For example, an offset of 0.3 ends
                // the base at (0.285, 0.285, 0).
                endPoint.Set(0.95 * parOffsetFrmValCen / Math.Tan(angle), 0.95 * parOffsetFrmValCen, 0);

                //Create operator base
                Projection3d cone = Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiam, true);
                // The operator base is a cylinder of pipe diameter. Its insulation copy below uses
                // the same axis with a wider diameter.
                m_Physical.Outputs.Add("OperatorBase", cone);
                cone = Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiam + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("OperatorBaseIns", cone);

                //Create mounting flange
                startPoint.Set(0.95 * parOffsetFrmValCen / Math.Tan(angle), 0.95 * parOffsetFrmValCen, 0);
                // The mounting flange fills the last 5% of the inclined line, from 0.95 to 1.0 of
                // the offset (0.285 to 0.3 for an offset of 0.3).
                endPoint.Set(parOffsetFrmValCen / Math.Tan(angle), parOffsetFrmValCen, 0);

                Projection3d cylinder = Graphics3D.CreateCylinder(startPoint, endPoint, parDiameter, true);
                m_Physical.Outputs.Add("MountingFlange", cylinder);

                //Create the equalizer
                Collection<Position> linePoints = new Collection<Position>();
                // The equalizer path starts under the body at 67% of face 2 and drops to 0.1
                // pipeDiam above the clearance depth. It then crosses at that depth to a point
                // under 75% of the operator line, and finally rises back to -0.4 pipeDiam.
                linePoints.Add(new Position(0.67 * parFace2toCenter, 0, -0.4 * pipeDiam));
                linePoints.Add(new Position(0.67 * parFace2toCenter, 0, -parEqualizerClearance + 0.1 * pipeDiam));
                linePoints.Add(new Position(0.75 * parOffsetFrmValCen / Math.Tan(angle), 0.75 * parOffsetFrmValCen,
                    -parEqualizerClearance + 0.1 * pipeDiam));
                linePoints.Add(new Position(0.75 * parOffsetFrmValCen / Math.Tan(angle), 0.75 * parOffsetFrmValCen,
                    -0.4 * pipeDiam));

                LineString3d line = Graphics3D.CreateLineString(linePoints);

                // The profile circle lies in the XY plane at the first path point, with radius 0.1
                // times pipeDiam, and is swept along the path.
                Circle3d circle = Graphics3D.CreateCircle(new Position(0.67 * parFace2toCenter, 0, -0.4 * pipeDiam),
                    new Vector(0, 0, 1), 0.1 * pipeDiam);

                // The sweep can return more than one solid. Each one is added with a 1-based index
                // suffix.
                ReadOnlyCollection<BusinessObject> equalizers = Graphics3D.CreateBySingleSweepWCaps(line, circle,
                    SkinningCornerOptions.ShortestDistance, SkinningBreakOptions.createNaturalFaceted,
                    SkinningCrossSectionStart.ByMacroOfaPoint, false);

                int iIndex = 1;
                foreach (BusinessObject equalizer in equalizers)
                {
                    m_Physical.Outputs.Add("Equalizer_" + iIndex, equalizer);
                    iIndex++;
                }

                //Create the operator
                Matrix4X4 rotMat = new Matrix4X4();
                double angle1 = angle;
                Vector zAxis = new Vector(0, 0, 1);
                // The frame is turned about Z by -(90° - 45°), which is -45°. It is then turned
                // about its own rotated Y axis by the handwheel angle. The resulting Z and Y axes
                // are passed to CreateOperator as the operator orientation.
                rotMat.Rotate(-(Math.PI / 2.0 - angle1), zAxis);

                double angle2 = parHandwheelAngle;
                rotMat.Rotate(angle2, rotMat.YAxis);

                BusinessObject valveOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent,
                    new Position(0, 0, 0), rotMat.ZAxis, rotMat.YAxis);

                // When no operator is returned, nothing is added and the rest of the symbol is
                // still built.
                if (valveOperator != null)
                {
                    //Set the distance from top of cone to valve center
                    if (valveOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        valveOperator.SetPropertyValue((parOffsetFrmValCen / Math.Cos(angle)), "IJUAOffsetFrmValCen",
                            "OffsetFrmValCen");
                    // The offset set just above is offset / cos(45°), the distance along the
                    // inclined line to the flange top. For example, 0.3 gives about 0.424.
                    m_Physical.Outputs.Add("ValveOperator", valveOperator);
                }

                //Create nozzles
                //Nozzle 1
                Position position = new Position(-parFace1toCenter - dFace1toCenter + dNominalCenterToPos1, 0, 0);
                // Nozzle 1 faces -X. It sits at the port 1 face, shifted by the fourth and fifth
                // values read from the port data. Nozzle 2 mirrors this on +X.
                Vector direction = new Vector(-1, 0, 0);
                PipeNozzle nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection,
                    false, 1, position, direction, false, true);

                m_Physical.Outputs.Add("PNoz1", nozzle);

                //Nozzle 2
                //Get the pipe and flange dimensions, offset and depth of port 2 from the part data
                UtilityFunctions.GetPipingPortData(2, pipeComponent,
                    ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset2, ref depth2, true);

                position.Set(((double)parFace2toCenter + cptOffset2 - (double)depth2), 0, 0);
                direction.Set(1, 0, 0);

                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                    2, position, direction, false, true);

                m_Physical.Outputs.Add("PNoz2", nozzle);

                //Create mounting flange (insulation)
                startPoint.Set(0.95 * parOffsetFrmValCen / Math.Tan(angle) - parInsulationThickness * Math.Cos(angle),
                    0.95 * parOffsetFrmValCen - parInsulationThickness * Math.Sin(angle), 0);
                endPoint.Set(parOffsetFrmValCen / Math.Tan(angle), parOffsetFrmValCen, 0);

                cylinder = Graphics3D.CreateCylinder(startPoint, endPoint, parDiameter + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("MountingFlangeIns", cylinder);

                //Create the equalizer (insulation)
                linePoints.Clear();
                linePoints.Add(new Position(0.67 * parFace2toCenter, 0, -0.4 * pipeDiam));
                linePoints.Add(new Position(0.67 * parFace2toCenter, 0, -parEqualizerClearance + 0.1 * pipeDiam));
                linePoints.Add(new Position(0.75 * parOffsetFrmValCen / Math.Tan(angle), 0.75 * parOffsetFrmValCen,
                    -parEqualizerClearance + 0.1 * pipeDiam));
                linePoints.Add(new Position(0.75 * parOffsetFrmValCen / Math.Tan(angle), 0.75 * parOffsetFrmValCen,
                    -0.4 * pipeDiam));

                line = Graphics3D.CreateLineString(linePoints);

                // The insulated tube radius is the bare radius plus the insulation.
                double insEqualizerRadius = 0.1 * pipeDiam + parInsulationThickness;
                // horizontalRun is the XY distance between the path's first and third points,
                // which is the length of the crossing leg seen from above.
                double horizontalRun = Math.Sqrt(Math.Pow((0.67 * parFace2toCenter - 0.75 * parOffsetFrmValCen / Math.Tan(angle)), 2) + Math.Pow((0 - 0.75 * parOffsetFrmValCen), 2));

                // The radius is reduced when it exceeds either the run or the clearance. If the
                // run is the larger of the two, it becomes 99% of the clearance; otherwise it
                // becomes 49% of the run. For example, a radius of 0.06 with run 0.2 and clearance
                // 0.05 becomes 0.0495.
                if (UtilityFunctions.CompareDoubleGreaterThan(insEqualizerRadius, horizontalRun) || UtilityFunctions.CompareDoubleGreaterThan(insEqualizerRadius, parEqualizerClearance))
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan(horizontalRun, parEqualizerClearance))
                    {
                        insEqualizerRadius = 0.99 * parEqualizerClearance;
                    }
                    else
                    {
                        insEqualizerRadius = 0.49 * horizontalRun;
                    }
                }

                circle = Graphics3D.CreateCircle(new Position(0.67 * parFace2toCenter, 0, -0.4 * pipeDiam),
                    new Vector(0, 0, 1), insEqualizerRadius);

                equalizers = Graphics3D.CreateBySingleSweepWCaps(line, circle,
                    SkinningCornerOptions.ShortestDistance, SkinningBreakOptions.createNaturalFaceted,
                    SkinningCrossSectionStart.ByMacroOfaPoint, false);

                iIndex = 1;
                foreach (BusinessObject equalizer in equalizers)
                {
                    // These names repeat the physical equalizer names but belong to the insulation
                    // aspect.
                    m_Insulation.Outputs.Add("Equalizer_" + iIndex, equalizer);
                    iIndex++;
                }

                //Create Port 1 Insulation
                Projection3d nozIns = null;
                //Get the pipe and flange dimensions, offset and depth of port 1 from the part data
                UtilityFunctions.GetPipingPortData(1, pipeComponent,
                    ref pipeDiam, ref flangeThick, ref flangeDiam, ref dNominalCenterToPos1, ref dFace1toCenter, true);

                // Ports with no flange thickness, up to 1E-06, get no insulation cylinder.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick, 1E-06))
                {
                    // Port 1 data is read again just above because the shared locals held port 2
                    // values. The insulation runs from the face inward by the flange thickness
                    // plus the insulation thickness.
                    startPoint.Set(-parFace1toCenter, 0, 0);
                    // When the face is no farther from the center than the flange thickness plus
                    // the insulation, the insulation runs all the way to the valve center.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace1toCenter, (flangeThick + parInsulationThickness)))
                    {
                        endPoint.Set(0, 0, 0);
                    }
                    else
                    {
                        // For example, Face1 0.2, flangeThick 0.02 and insulation 0.025 put the
                        // end at -0.155.
                        endPoint.Set(-(parFace1toCenter) + (flangeThick) + (parInsulationThickness), 0, 0);
                    }
                    // The diameter covers whichever is larger, flange or pipe, plus insulation on
                    // both sides.
                    double dInsDiameter = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
                    nozIns = Graphics3D.CreateCylinder(startPoint, endPoint, dInsDiameter, true);
                    m_Insulation.Outputs.Add("Port1Ins", nozIns);
                }

                //Create Port 2 Insulation
                UtilityFunctions.GetPipingPortData(2, pipeComponent,
                    ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset2, ref depth2, true);

                // Port 2 follows the same rules as port 1, mirrored on the +X side.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick, 1E-06))
                {
                    startPoint.Set(parFace2toCenter, 0, 0);
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFace2toCenter, (flangeThick + parInsulationThickness)))
                    {
                        endPoint.Set(0, 0, 0);
                    }
                    else
                    {
                        endPoint.Set((parFace2toCenter) - (flangeThick) - (parInsulationThickness), 0, 0);
                    }
                    double dInsDiameter = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
                    nozIns = Graphics3D.CreateCylinder(startPoint, endPoint, dInsDiameter, true);
                    m_Insulation.Outputs.Add("Port2Ins", nozIns);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the geometry, port or operator calls is passed on to the
                // caller.
                throw ex;
            }
        }
    }
}
