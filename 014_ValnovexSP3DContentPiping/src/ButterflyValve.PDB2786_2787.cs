/*
 * Builds the physical solids, the insulation solids and the connection ports of a valve symbol for
 * part data basis 2786 or 2787, with the body laid along the X axis and centred on the origin.
 * Every basis value other than 2787 takes the two-port path. Basis 2787 adds a third port, and
 * that port's diameter can lengthen the operator base and its insulation box. Dimensions come from
 * the par* fields of the partial class, which must hold values before the method runs, and port
 * sizes come from the pipe component. Each shape is added by name to m_Physical or m_Insulation.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle;
using System.Collections.ObjectModel;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class ButterflyValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Produces every output in a fixed order: body, base, support, operator base, two strips,
        /// operator, nozzles, then insulation. Most shapes are placed relative to the plane x0 =
        /// -FacetoFace/2 + A + 0.2*offset. The operator-base depth rule is repeated three times, in
        /// the physical projection, the right strip and the insulation box. A change to it must be
        /// made in all three places to keep them aligned.
        /// </summary>
        private void RunPDB2786_2787(PipeComponent pipeComponent,SP3DConnection connection)
        {
            // Only FacetoFace and Width are passed to the zero-value check, so A, B, C,
            // Width-related offsets and the insulation thickness go in unchecked.
            try
            {
                //Input Validations
                UtilityFunctions.CheckParameterForZeroValues(this,new string[] { "FacetoFace","Width" });

                // The basis is compared as an int against 2787 only, so 2786 and any other value
                // behave the same way.
                int localPartDataBasis;
                localPartDataBasis = (int)pipeComponent.PartDataBasis;

                // Index 0, 1 and 2 hold ports 1, 2 and 3. Port 3's slots stay zero unless the
                // basis is 2787, and every later read of index 2 sits behind that same basis test.
                double[] port_Diameter = new double[3];
                double[] port_FlangeThickness = new double[3];
                double[] port_FlangeDiameter = new double[3];
                double[] port_CptOffset = new double[3];
                double[] port_Depth = new double[3];


                // Ports 1 and 2 are always read. Port 1's diameter sizes the body, the support,
                // the profile height and the body insulation.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out port_Diameter[0], out port_FlangeThickness[0], out port_FlangeDiameter[0], out port_CptOffset[0], out port_Depth[0]);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out port_Diameter[1], out port_FlangeThickness[1], out port_FlangeDiameter[1], out port_CptOffset[1], out port_Depth[1]);

                // With basis 2787 the third port's data is read into index 2. Without it, any use
                // of port_Diameter[2] would see 0.
                if (localPartDataBasis == 2787)
                    UtilityFunctions.GetPipingPortData(3, pipeComponent, out port_Diameter[2], out port_FlangeThickness[2], out port_FlangeDiameter[2], out port_CptOffset[2], out port_Depth[2]);

                // Physical Aspect
                double localFlangeOffset = parFacetoFace - parA;
                // localFlangeOffset = FacetoFace - A. For example, FacetoFace 0.2 and A 0.05 give
                // 0.15. The body cylinder then runs from x = -0.1 to x = 0.1 with port 1's
                // diameter.
                Position localPosition = new Position(0 - parFacetoFace / 2, 0, 0);
                Position localPosition1 = new Position(parFacetoFace / 2, 0, 0);
                Projection3d localCylinder = Graphics3D.CreateCylinder(localPosition, localPosition1, port_Diameter[0], true);
                m_Physical.Outputs.Add("ValveBody", localCylinder);
                // The base cylinder stands at x = -FacetoFace/2 + A (for example -0.05) and drops
                // to y = -ValCenLineToBot with diameter 0.8*offset (0.12 in that example).
                localPosition.Set(-0.5 * parFacetoFace + parA, 0, 0);
                localPosition1.Set(localPosition.X, -1*parValCenLineToBot, 0);
                localCylinder = Graphics3D.CreateCylinder(localPosition, localPosition1, 0.8 * localFlangeOffset, true);
                m_Physical.Outputs.Add("Base", localCylinder);

                // The support column's x is half of the depth 0.2*offset + 0.55*A back from the
                // plane x0. With FacetoFace 0.2 and A 0.05, x0 = -0.02 and the depth is 0.0575, so
                // x = -0.04875. The column rises to 0.95*OffsetFrmValCen.
                localPosition.Set(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset -0.5*(0.2*localFlangeOffset+0.55*parA), 0, 0);
                localPosition1.Set(localPosition.X, 0.95 * parOffsetFrmValCen, 0);
                localCylinder = Graphics3D.CreateCylinder(localPosition, localPosition1, 0.2 * port_Diameter[0], true);
                m_Physical.Outputs.Add("SupportObject1", localCylinder);

                // Operator Base

                Collection<ICurve> localCurves = new Collection<ICurve>();
                Line3d localLine;
                Arc3d localArc;
                // 0.48 times port 1's diameter is just under the body radius (0.5 times the
                // diameter), so both the operator profile and the strip walls start slightly
                // inside the body surface.
                double localCnstant = 0.48 * port_Diameter[0];

                // Positions 4 to 19 all lie in the plane x0 and trace, in Y and Z, an inverted U
                // of wall thickness 0.05*OffsetFrmValCen. The U rises from 0.48*D1 to
                // OffsetFrmValCen across the full Width, and its inner edges sit
                // 0.9*OffsetFrmValCen up.
                Position position_4 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, localCnstant, 0.5 * parWidth);
                Position position_5 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, 0.95 * parOffsetFrmValCen, 0.5 * parWidth);
                Position position_6 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, 0.95 * parOffsetFrmValCen, 0.5 * parWidth - .05 * parOffsetFrmValCen);
                Position position_7 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, parOffsetFrmValCen, 0.5 * parWidth - .05 * parOffsetFrmValCen);
                Position position_8 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, parOffsetFrmValCen, -0.5 * parWidth + 0.05 * parOffsetFrmValCen);
                Position position_9 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, 0.95 * parOffsetFrmValCen, -0.5 * parWidth + 0.05 * parOffsetFrmValCen);
                Position position_10 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, 0.95 * parOffsetFrmValCen, -0.5 * parWidth);
                Position position_11 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, localCnstant, -0.5 * parWidth);
                Position position_12 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, localCnstant, -0.5 * parWidth + 0.05 * parOffsetFrmValCen);
                Position position_13 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, 0.9 * parOffsetFrmValCen, -0.5 * parWidth + 0.05 * parOffsetFrmValCen);
                Position position_14 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, 0.9 * parOffsetFrmValCen, -0.5 * parWidth + 0.1 * parOffsetFrmValCen);
                Position position_15 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, 0.95 * parOffsetFrmValCen, -0.5 * parWidth + 0.1 * parOffsetFrmValCen);
                Position position_16 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, 0.95 * parOffsetFrmValCen, 0.5 * parWidth - 0.1 * parOffsetFrmValCen);
                Position position_17 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, 0.9 * parOffsetFrmValCen, 0.5 * parWidth - 0.1 * parOffsetFrmValCen);
                Position position_18 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, 0.9 * parOffsetFrmValCen, 0.5 * parWidth - 0.05 * parOffsetFrmValCen);
                Position position_19 = new Position(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset, localCnstant, 0.5 * parWidth - 0.05 * parOffsetFrmValCen);

                // Each curve starts where the previous one ends and the last returns to
                // position_4, so the string is closed. In each arc the first point is
                // 0.05*OffsetFrmValCen from both ends (for example, position_6 to position_5 and
                // position_6 to position_7), which gives quarter-round corners.
                localLine = Graphics3D.CreateLine(position_4, position_5);
                localArc = Graphics3D.CreateArc(position_6, null, position_5, position_7);
                Line3d localLine1 = Graphics3D.CreateLine(position_7, position_8);
                Arc3d localArc1 = Graphics3D.CreateArc(position_9, null, position_8, position_10);
                Line3d localLine2 = Graphics3D.CreateLine(position_10, position_11);
                Line3d localLine3 = Graphics3D.CreateLine(position_11, position_12);
                Line3d localLine4 = Graphics3D.CreateLine(position_12, position_13);
                Arc3d localArc2 = Graphics3D.CreateArc(position_14, null, position_13, position_15);
                Line3d localLine5 = Graphics3D.CreateLine(position_15, position_16);
                Arc3d localArc3 = Graphics3D.CreateArc(position_17, null, position_16, position_18);
                Line3d localLine6 = Graphics3D.CreateLine(position_18, position_19);
                Line3d localLine7 = Graphics3D.CreateLine(position_19, position_4);

                localCurves.Add(localLine);
                localCurves.Add(localArc);
                localCurves.Add(localLine1);
                localCurves.Add(localArc1);
                localCurves.Add(localLine2);
                localCurves.Add(localLine3);
                localCurves.Add(localLine4);
                localCurves.Add(localArc2);
                localCurves.Add(localLine5);
                localCurves.Add(localArc3);
                localCurves.Add(localLine6);
                localCurves.Add(localLine7);


                // The closed profile is extruded toward -X, away from the port 2 end.
                ComplexString3d localComplex = Graphics3D.CreateComplexString(localCurves);
                Vector localVector = new Vector(-1, 0, 0);

                // By default the depth is 0.2*offset + 0.55*A, so the far face lands at
                // -FacetoFace/2 + A - 0.55*A.
                double distance = ((0.2 * localFlangeOffset) + (0.55 * parA));
                // For basis 2787 the depth is widened when it would not reach past port 3's
                // radius. For example, with A 0.05, B 0.04 and D3 0.02, 0.55*A = 0.0275 is less
                // than B + 0.5*D3 = 0.05. The depth then uses B + 0.7*D3 = 0.054, so the base ends
                // 0.7*D3 beyond port 3's x position of -FacetoFace/2 + A - B.
                if (localPartDataBasis == 2787)
                if (UtilityFunctions.CompareDoubleLessThan(distance, (0.2 * localFlangeOffset) + parB + (0.5 * port_Diameter[2])))
                    distance = (0.2 * localFlangeOffset) + parB + (0.7 * port_Diameter[2]);
                    
                Projection3d localProjection = Graphics3D.CreateProjection(localComplex, localVector,distance, true);
                m_Physical.Outputs.Add("OperatorBase", localProjection);

                // Right Strip

                position_4.X = -0.5 * parFacetoFace + parA -0.55 * parA;
                // The right strip's profile plane is the operator base's far face, found with the
                // same default and the same basis-2787 widening used for the projection depth
                // above.
                if (localPartDataBasis == 2787)
                    if (UtilityFunctions.CompareDoubleLessThan(0.55*parA, parB + (0.5 * port_Diameter[2])))
                        position_4.X = -0.5 * parFacetoFace + parA - parB - (0.7 * port_Diameter[2]);

                // The strip profile is a U opening toward +Y. Its outer bottom is at y =
                // -0.05*OffsetFrmValCen, its walls rise to 0.48*D1 at z = ±Width/2, and its wall
                // thickness is 0.05*OffsetFrmValCen.
                position_4.Y = 0;
                position_4.Z = 0.5 * parWidth;

                position_5.Set(position_4.X, localCnstant, 0.5 * parWidth);

                position_6.Set(position_4.X, localCnstant, 0.5 * parWidth - .05 * parOffsetFrmValCen);

                position_7.Set(position_4.X, .05 * parOffsetFrmValCen, 0.5 * parWidth - .05 * parOffsetFrmValCen);

                position_8.Set(position_4.X, .05 * parOffsetFrmValCen, 0.5 * parWidth - .1 * parOffsetFrmValCen);

                position_9.Set(position_4.X, 0, 0.5 * parWidth - .1 * parOffsetFrmValCen);

                position_10.Set(position_4.X, 0, -0.5 * parWidth + 0.1 * parOffsetFrmValCen);

                position_11.Set(position_4.X, 0.05 * parOffsetFrmValCen, -0.5 * parWidth + 0.1 * parOffsetFrmValCen);

                position_12.Set(position_4.X, 0.05 * parOffsetFrmValCen, -0.5 * parWidth + 0.05 * parOffsetFrmValCen);

                position_13.Set(position_4.X, localCnstant, -0.5 * parWidth + 0.05 * parOffsetFrmValCen);

                position_14.Set(position_4.X, localCnstant, -0.5 * parWidth);

                position_15.Set(position_4.X, 0, -0.5 * parWidth);

                position_16.Set(position_4.X, 0, -0.5 * parWidth + .05 * parOffsetFrmValCen);

                position_17.Set(position_4.X, -.05 * parOffsetFrmValCen, -0.5 * parWidth + .05 * parOffsetFrmValCen);

                position_18.Set(position_4.X, -.05 * parOffsetFrmValCen, 0.5 * parWidth - .05 * parOffsetFrmValCen);

                position_19.Set(position_4.X, 0, 0.5 * parWidth - .05 * parOffsetFrmValCen);

                //strip

                localLine = Graphics3D.CreateLine(position_4, position_5);
                // Arcs here follow the same pattern as the operator profile: the first point is
                // the corner 0.05*OffsetFrmValCen from both ends, for example position_8 to
                // position_7 and position_8 to position_9.
                localLine1 = Graphics3D.CreateLine(position_5, position_6);
                localLine2 = Graphics3D.CreateLine(position_6, position_7);
                localArc = Graphics3D.CreateArc(position_8, null, position_7, position_9);
                localLine3 = Graphics3D.CreateLine(position_9, position_10);
                localArc1 = Graphics3D.CreateArc(position_11, null, position_10, position_12);
                localLine4 = Graphics3D.CreateLine(position_12, position_13);

                localLine5 = Graphics3D.CreateLine(position_13, position_14);
                localLine6 = Graphics3D.CreateLine(position_14, position_15);
                localArc2 = Graphics3D.CreateArc(position_16, null, position_15, position_17);
                localLine7 = Graphics3D.CreateLine(position_17, position_18);

                localArc3 = Graphics3D.CreateArc(position_19, null, position_18, position_4);

                // The collection still holds the twelve operator-base curves, so it is emptied
                // before the strip curves are added.
                localCurves.Clear();
                localCurves.Add(localLine);
                localCurves.Add(localLine1);
                localCurves.Add(localLine2);
                localCurves.Add(localArc);
                localCurves.Add(localLine3);
                localCurves.Add(localArc1);
                localCurves.Add(localLine4);

                localCurves.Add(localLine5);
                localCurves.Add(localLine6);
                localCurves.Add(localArc2);
                localCurves.Add(localLine7);

                localCurves.Add(localArc3);


                localComplex = Graphics3D.CreateComplexString(localCurves);
                // The right strip is extruded 0.1*offset toward +X, back from the far face into
                // the operator base's span.
                localVector.Set(1, 0, 0);
                Projection3d localProjection1 = Graphics3D.CreateProjection(localComplex, localVector, 0.1 * localFlangeOffset, true);
                m_Physical.Outputs.Add("RightStrip", localProjection1);


                // Left Strip

                position_4.X = -0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset;
                // The left strip reuses the same profile at the plane x0 and is extruded
                // 0.1*offset toward -X. Because the operator base depth is at least 0.2*offset,
                // this strip also stays within the operator base's span.
                position_4.Y = 0;
                position_4.Z = 0.5 * parWidth;

                position_5.Set(position_4.X, localCnstant, 0.5 * parWidth);

                position_6.Set(position_4.X, localCnstant, 0.5 * parWidth - .05 * parOffsetFrmValCen);

                position_7.Set(position_4.X, .05 * parOffsetFrmValCen, 0.5 * parWidth - .05 * parOffsetFrmValCen);

                position_8.Set(position_4.X, .05 * parOffsetFrmValCen, 0.5 * parWidth - .1 * parOffsetFrmValCen);

                position_9.Set(position_4.X, 0, 0.5 * parWidth - .1 * parOffsetFrmValCen);

                position_10.Set(position_4.X, 0, -0.5 * parWidth + 0.1 * parOffsetFrmValCen);

                position_11.Set(position_4.X, .05 * parOffsetFrmValCen, -0.5 * parWidth + 0.1 * parOffsetFrmValCen);

                position_12.Set(position_4.X, .05 * parOffsetFrmValCen, -0.5 * parWidth + 0.05 * parOffsetFrmValCen);

                position_13.Set(position_4.X, localCnstant, -0.5 * parWidth + 0.05 * parOffsetFrmValCen);

                position_14.Set(position_4.X, localCnstant, -0.5 * parWidth);

                position_15.Set(position_4.X, 0, -0.5 * parWidth);

                position_16.Set(position_4.X, 0, -0.5 * parWidth + .05 * parOffsetFrmValCen);

                position_17.Set(position_4.X, -.05 * parOffsetFrmValCen, -0.5 * parWidth + .05 * parOffsetFrmValCen);

                position_18.Set(position_4.X, -.05 * parOffsetFrmValCen, 0.5 * parWidth - .05 * parOffsetFrmValCen);

                position_19.Set(position_4.X, 0, 0.5 * parWidth - .05 * parOffsetFrmValCen);

                //strip

                localLine = Graphics3D.CreateLine(position_4, position_5);
                localLine1 = Graphics3D.CreateLine(position_5, position_6);
                localLine2 = Graphics3D.CreateLine(position_6, position_7);
                localArc = Graphics3D.CreateArc(position_8, null, position_7, position_9);
                localLine3 = Graphics3D.CreateLine(position_9, position_10);
                localArc1 = Graphics3D.CreateArc(position_11, null, position_10, position_12);
                localLine4 = Graphics3D.CreateLine(position_12, position_13);

                localLine5 = Graphics3D.CreateLine(position_13, position_14);
                localLine6 = Graphics3D.CreateLine(position_14, position_15);
                localArc2 = Graphics3D.CreateArc(position_16, null, position_15, position_17);
                localLine7 = Graphics3D.CreateLine(position_17, position_18);

                localArc3 = Graphics3D.CreateArc(position_19, null, position_18, position_4);

                localCurves.Clear();
                localCurves.Add(localLine);
                localCurves.Add(localLine1);
                localCurves.Add(localLine2);
                localCurves.Add(localArc);
                localCurves.Add(localLine3);
                localCurves.Add(localArc1);
                localCurves.Add(localLine4);

                localCurves.Add(localLine5);
                localCurves.Add(localLine6);
                localCurves.Add(localArc2);
                localCurves.Add(localLine7);

                localCurves.Add(localArc3);

                localComplex = Graphics3D.CreateComplexString(localCurves);
                localVector.Set(-1, 0, 0);
                Projection3d localProjection2 = Graphics3D.CreateProjection(localComplex, localVector, 0.1 * localFlangeOffset, true);
                m_Physical.Outputs.Add("LeftStrip", localProjection2);

                //interface
                ComponentOcc vo = UtilityFunctions.CreateOperator(this, connection,pipeComponent,new Position(0, 0, 0), new Vector(System.Math.Cos(parHandwheelAngle), 0, System.Math.Sin(parHandwheelAngle)), new Vector( 0,1,0));
                // The operator is placed at the origin. Its first direction turns in the XZ plane
                // by HandwheelAngle, which is in radians because Math.Cos and Math.Sin are used: 0
                // gives (1,0,0) and π/2 gives (0,0,1). OffsetFrmValCen is written to the operator
                // only when it exposes that interface, otherwise the property is left alone.
                if (vo.SupportsInterface("IJUAOffsetFrmValCen"))
                    {
                        vo.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen" , "OffsetFrmValCen");
                    }
                m_Physical.Outputs.Add("ValveOperator", vo);

                PipeNozzle localPipeNozzle1;
                PipeNozzle localPipeNozzle2;
                
              // Ports 1 and 2 sit at the two body ends, -FacetoFace/2 and +FacetoFace/2, and face
              // outward along -X and +X.
              localPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(0 - parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0), true);
              m_Physical.Outputs.Add("PNoz1", localPipeNozzle1);
              localPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2,0, 0), new Vector(1, 0, 0), true);
              m_Physical.Outputs.Add("PNoz2", localPipeNozzle2);
              if (localPartDataBasis == 2787)
                    {
                      PipeNozzle localPipeNozzle3;
                      // The z of port 3 is the square root of |r² - C²| with r = D1/2, which
                      // places the point on the body circle at height y = C when C ≤ r. For
                      // example, D1 0.1 and C 0.03 give the square root of 0.0025 - 0.0009 = 0.04.
                      // The absolute value keeps the root real when C exceeds r.
                      double PipeNoz3Pos_y = System.Math.Sqrt((System.Math.Abs(System.Math.Pow(port_Diameter[0] / 2, 2) - System.Math.Pow(parC, 2))));
                      // Port 3 sits at x = -FacetoFace/2 + A - B and faces +Z.
                      localPipeNozzle3 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(-0.5 * parFacetoFace + parA - parB, parC, PipeNoz3Pos_y), new Vector(0, 0, 1), true);
                      m_Physical.Outputs.Add("PNoz3", localPipeNozzle3);
                    }

                // Insulation Aspect
                localPosition.Set(0 - parFacetoFace / 2, 0, 0);
                // The body insulation spans the same length as the body with diameter D1 +
                // 2*InsulationThickness.
                localPosition1.Set(parFacetoFace / 2, 0, 0);
                localCylinder = Graphics3D.CreateCylinder(localPosition, localPosition1, port_Diameter[0] + 2.0 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsulCylinder", localCylinder);

                // Operator Base
                localPosition.Set(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset + parInsulationThickness, -0.05 * parOffsetFrmValCen, 0.5 * parWidth + parInsulationThickness);

                // The box's first corner is the plane x0 pushed out by the thickness, at y =
                // -0.05*OffsetFrmValCen (the strip bottom) and z = Width/2 + thickness. If that x
                // passes +FacetoFace/2, the corner is clamped to the body end and its y becomes 0.
                if (UtilityFunctions.CompareDoubleGreaterThan(-0.5 * parFacetoFace + parA + 0.2 * localFlangeOffset + parInsulationThickness, 0.5 * parFacetoFace))
                    localPosition.Set(0.5 * parFacetoFace, 0, 0.5 * parWidth + parInsulationThickness);

                // This is the same depth rule as the operator base without the 0.2*offset term, so
                // the box's far side follows the operator base's far face.
                double localDistance = (0.55 * parA);

                if (localPartDataBasis == 2787)
                    if (UtilityFunctions.CompareDoubleLessThan(localDistance, parB + (0.5 * port_Diameter[2])))
                        localDistance = parB + (0.7 * port_Diameter[2]);

                localPosition1.Set(-0.5 * parFacetoFace + parA - localDistance - parInsulationThickness, parOffsetFrmValCen, -1.0 * localPosition.Z);

                // The test compares the negated x of the second corner against FacetoFace/2. For
                // example, FacetoFace 0.2, A 0.05, depth 0.0275 and thickness 0.025 give x =
                // -0.1025. Since 0.1025 > 0.1, x is clamped to -0.1.
                if (UtilityFunctions.CompareDoubleGreaterThan(0.5 * parFacetoFace - parA + localDistance + parInsulationThickness, 0.5 * parFacetoFace))
                    localPosition1.Set(-0.5 * parFacetoFace, parOffsetFrmValCen, -1.0 * localPosition.Z);

                // The box is defined by two opposite corners. Its z extent is mirrored, running
                // from +(Width/2 + thickness) to -(Width/2 + thickness).
                Projection3d localBox = Graphics3D.CreateBox(localPosition, localPosition1);
                m_Insulation.Outputs.Add("InsulOpBase", localBox);

                    // Port insulation is added only when the port's flange diameter is nonzero.
                    // That same value then serves as the cylinder diameter.
                    if (!UtilityFunctions.CompareDoubleEqualTo((port_FlangeDiameter[0]), 0))
                    {
                        localPosition.Set(0 - parFacetoFace / 2, 0, 0);
                        localPosition1.Set(-0.5 * parFacetoFace + port_FlangeThickness[0] + parInsulationThickness, 0, 0);
                        // If the flange thickness plus insulation passes mid-body, the port 1
                        // cylinder is cut off at the centre so that it does not overlap port 2's.
                        if (UtilityFunctions.CompareDoubleGreaterThan((port_FlangeThickness[0] + parInsulationThickness), 0.5 * parFacetoFace))
                            localPosition1.Set(0, 0, 0);
                        localCylinder = Graphics3D.CreateCylinder(localPosition, localPosition1, port_FlangeDiameter[0] + 2.0 * parInsulationThickness, true);
                        m_Insulation.Outputs.Add("Port1Ins", localCylinder);
                    }
                    // Port 2 mirrors port 1: it runs from +FacetoFace/2 inward by flange thickness
                    // plus insulation, for example 0.1 - (0.02 + 0.025) = 0.055, and is clamped at
                    // x = 0.
                    if (!UtilityFunctions.CompareDoubleEqualTo((port_FlangeDiameter[1]), 0))
                    {
                        localPosition.Set(parFacetoFace / 2  , 0, 0);
                        localPosition1.Set(0.5 * parFacetoFace - port_FlangeThickness[1] - parInsulationThickness, 0, 0);
                        if (UtilityFunctions.CompareDoubleGreaterThan((port_FlangeThickness[1] + parInsulationThickness), 0.5 * parFacetoFace))
                            localPosition1.Set(0, 0, 0);
                        localCylinder = Graphics3D.CreateCylinder(localPosition, localPosition1, port_FlangeDiameter[1] + 2.0 * parInsulationThickness, true);
                        m_Insulation.Outputs.Add("Port2Ins", localCylinder);
                    }
                  
            }
            catch (Exception ex)
            {
                // Any failure above, including the zero-value check, goes to the caller.
                // Rethrowing with "throw ex" makes the stack trace begin at this line.
                throw ex;
            }
        }
    }
}
