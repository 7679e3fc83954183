/*
 * Builds the 3D geometry for two ball-valve variants as private helpers of a partial symbol class.
 * Each helper first reads end data for ports 1 and 2 into class-level fields such as pipeDiam and
 * flangeThick2, which the class shares, and derives every other dimension from those values and
 * the par* parameters. Each then builds a through-body cylinder along X, a body revolved about Y,
 * a stem cylinder going up along Y, a nozzle at each face and an optional operator. Insulation
 * shapes come last. Physical shapes go into m_Physical.Outputs and insulation into
 * m_Insulation.Outputs, and both helpers use the same key names.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class BallValve : CustomSymbolDefinition
    {
		#region Helper Methods

           /// <summary>
           /// Builds the variant whose revolved body spans y = -0.7*pipeDiam to +0.7*pipeDiam, so
           /// its height follows the port 1 pipe diameter alone.
           /// </summary>
           private void RunPDB2200(PipeComponent pipeComponent, SP3DConnection connection)
        {
             try
            {
            // Fetch the End Preparation Values
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset, ref depth);
                // Port 2 values go into their own *2 fields, so the two ends can differ; the
                // shapes below use flangeThick2 on the +X side.
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2);

                // A zero offset is treated as unset and replaced by 1.3*pipeDiam (pipeDiam 0.1
                // gives 0.13). The same value sets the stem top, the stem insulation top and the
                // operator property, so these stay in step.
                double offsetFrmValCen = Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) == true ? 1.3 * pipeDiam : parOffsetFrmValCen;
                
                // The through cylinder runs between the inner flange faces; for F 0.4, flangeThick
                // 0.02 and flangeThick2 0.03 it spans x = -0.18 to 0.17.
                Position bottomPos = new Position (-parFacetoFace / 2 + flangeThick, 0, 0);
                Position topPos = new Position (parFacetoFace / 2- flangeThick2, 0, 0);
                Projection3d leftCone = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder (bottomPos, topPos, pipeDiam);
                m_Physical.Outputs["LeftCone"] = leftCone;

                // The body profile lies in the XY plane on the -X side. It is a closed loop: line1
                // along the bottom, arc1 rising outward, line2 along the top, and line3 back down
                // the Y axis to line1's start.
                bottomPos.Set (0, -0.7 * pipeDiam, 0);
                topPos.Set (-0.2 * parWidth, -0.7 * pipeDiam, 0);
                Line3d line1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateLine (bottomPos, topPos);
                Collection<ICurve> profileElements = new Collection<ICurve>();
                profileElements.Add (line1);

                Position startPos = new Position (-0.2 * parWidth, 0.7 * pipeDiam, 0);
                Vector majorAxis = new Vector (0, -1.4 * pipeDiam, 0);
                double majorRadius = 1.4 * pipeDiam;
                // The ratio makes the minor semi-axis 0.3*parWidth. For pipeDiam 0.1 and parWidth
                // 0.2 the centre is (-0.04, 0.07) and the major radius is 0.14, so the arc reaches
                // y = -0.07, where line1 ends. The 0.06 minor radius reaches x = -0.1, where line2
                // starts.
                double axisRatio = (0.3 * parWidth) / majorRadius;
                Vector normal = new Vector (0, 0, -1);
                EllipticalArc3d arc1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateEllipticalArc (startPos, normal, majorAxis, axisRatio, 0, Math.PI /2 );
                profileElements.Add (arc1);

                bottomPos.Set (-0.5 * parWidth, 0.7 * pipeDiam, 0);
                topPos.Set (0, 0.7 * pipeDiam, 0);
                Line3d line2 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateLine (bottomPos, topPos);
                profileElements.Add (line2);

                bottomPos.Set (0, 0.7 * pipeDiam, 0);
                topPos.Set (0, -0.7 * pipeDiam, 0);
                Line3d line3 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateLine (bottomPos, topPos);
                profileElements.Add (line3);

                // Segments are joined in the order they were added, so that order must keep each
                // end meeting the next start.
                ComplexString3d contour = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateComplexString (profileElements);

                Vector axis = new Vector (0, 1, 0);
                startPos.Set (0.0001, 0, 0);
                // A full turn about a Y-direction axis through (0.0001, 0, 0) sweeps the half
                // profile into a solid whose widest radius is 0.5*parWidth.
                Revolution3d revolution = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateRevolution (contour, axis, startPos, 2 * Math.PI, true);
                m_Physical.Outputs["ValveBody"] = revolution;

                bottomPos.Set (0, 0.7 * pipeDiam, 0);
                topPos.Set (0, offsetFrmValCen, 0);
                // The stem is a cylinder of diameter parWidth running from the body top up to
                // offsetFrmValCen. A supplied offset below 0.7*pipeDiam puts its top below its
                // base.
                leftCone = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder (bottomPos, topPos, parWidth);
                m_Physical.Outputs["RightCone"] = leftCone;

                PipeNozzle PNoz1;
                // The port sits at the outer end, -F/2, whatever the flange thicknesses.
                PNoz1 = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle (pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1,0,0), true, true);
                m_Physical.Outputs["PNoz1"] = PNoz1;
                PipeNozzle PNoz2;
                // Port 2 mirrors port 1: it sits at +F/2 and faces +X.
                PNoz2 = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, 0, 0), new Vector(1,0,0), true, true);
                m_Physical.Outputs["PNoz2"] = PNoz2;


                //Create operator
                try
                {
                	// Any exception while creating the operator is swallowed. The valve then has
                	// no ValveOperator output, but the shapes after this block are still produced.
                	ComponentOcc valveOperator;
                	// The operator sits at the valve centre. Its first direction turns in the XZ
                	// plane by parHandwheelAngle: 0 gives +X and PI/2 gives +Z. The second
                	// direction is +Y, along the stem.
                	valveOperator = Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CreateOperator (this, connection, pipeComponent,
                		  new Position (0, 0, 0), new Vector (Math.Cos (parHandwheelAngle), 0, Math.Sin (parHandwheelAngle)), 
                		  new Vector (0, 1, 0));
                	// The offset is passed only to operators exposing this interface, so their
                	// height can match the stem top.
                	if (valveOperator.SupportsInterface ("IJUAOffsetFrmValCen"))
                		valveOperator.SetPropertyValue (offsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                	m_Physical.Outputs["ValveOperator"] = valveOperator;
                }
                catch
                {
                }

                //Insulation
                bottomPos.Set (-parFacetoFace / 2 + flangeThick, 0, 0);
                topPos.Set (parFacetoFace / 2 - flangeThick2, 0, 0);
                // The body insulation covers the same x-range as the through cylinder, with the
                // pipe diameter grown by twice the insulation thickness.
                double insDiam = pipeDiam + 2 * parInsulationThickness;
                Projection3d insBall = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder (bottomPos, topPos, insDiam);
                m_Insulation.Outputs["BallInsulation"] = insBall;

                //Top Insulation Box
                double xLength = Math.Min (0.5 * parWidth + parInsulationThickness, parFacetoFace /2);
                // xLength is clamped to F/2 so the box never passes the end faces. For parWidth
                // 0.3 and thickness 0.05 it is 0.2, but F 0.3 limits it to 0.15. Insulation is
                // added to the bottom and the sides, not the top, where the stem insulation
                // carries on.
                bottomPos.Set (-xLength, -0.7 * pipeDiam -parInsulationThickness, -0.5 * parWidth -parInsulationThickness);
                topPos.Set (xLength, 0.7 * pipeDiam, 0.5 * parWidth + parInsulationThickness);
                Projection3d insTopBox = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox (bottomPos, topPos);
                m_Insulation.Outputs["InsTopBox"] = insTopBox;

                bottomPos.Set (0, 0.7 * pipeDiam, 0);
                topPos.Set (0, offsetFrmValCen, 0);
                // The stem insulation uses the same ends as the stem, with its diameter grown by
                // twice the insulation thickness.
                insDiam = parWidth + 2 * parInsulationThickness;
                insBall = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder (bottomPos, topPos, insDiam);
                m_Insulation.Outputs["InsTopCylinder"] = insBall;

                // Flange insulation is made only when the end has a flange thickness. It runs from
                // the face inward by flangeThick plus the insulation thickness, over the larger of
                // the flange and pipe diameters.
                if (!Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo (flangeThick, 0))
                {
                    bottomPos.Set (-parFacetoFace / 2, 0, 0);
                    topPos.Set (-parFacetoFace / 2 + flangeThick + parInsulationThickness, 0, 0);
                    insDiam = Math.Max (flangeDiam, pipeDiam) + 2 * parInsulationThickness;
                    Projection3d insPort1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder (bottomPos, topPos, insDiam);
                    m_Insulation.Outputs["InsPort1"] = insPort1;
                }


                if (!Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo (flangeThick2, 0))
                {
                    bottomPos.Set (parFacetoFace / 2, 0, 0);
                    topPos.Set (parFacetoFace / 2 - flangeThick2 - parInsulationThickness, 0, 0);
                    // This applies the same rule to port 2: flangeDiam2 is used only when it is
                    // strictly greater than pipeDiam2.
                    insDiam = ( Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan (flangeDiam2, pipeDiam2) ? flangeDiam2 : pipeDiam2) + 2 * parInsulationThickness;
                    Projection3d insPort2 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder (bottomPos, topPos, insDiam);
                    m_Insulation.Outputs["InsPort2"] = insPort2;
                }
            }
          	catch (Exception e)	
          	{
          		throw e;
          	}
        }
		/// <summary>
		/// Builds the variant whose body depth below the centreline is parValCenLineToBot and whose
		/// top and through diameter follow bigDiam. It fills the same output keys as RunPDB2200.
		/// </summary>
		private void RunPDB2232(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Fetch the End Preparation Values
            try
            {
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset, ref depth);
                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2);

                // Here an unset offset defaults to pipeDiam rather than 1.3*pipeDiam.
                double offsetFrmValCen = Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0) == true ? pipeDiam : parOffsetFrmValCen;
                // bigDiam is the port 1 flange diameter, or 1.4*pipeDiam when there is no flange
                // (0.14 for pipeDiam 0.1). It sizes the through cylinder, the body top and the
                // insulation.
                double bigDiam = Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(flangeDiam, 0) == true ? 1.4 * pipeDiam : flangeDiam;

                Position bottomPos = new Position(-parFacetoFace / 2 + flangeThick, 0, 0);
                Position topPos = new Position(parFacetoFace / 2 - flangeThick2, 0, 0);
                Projection3d leftCone = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(bottomPos, topPos, bigDiam);
                m_Physical.Outputs["LeftCone"] = leftCone;

                bottomPos.Set(0, -parValCenLineToBot, 0);
                topPos.Set(-0.3 * parWidth, -parValCenLineToBot, 0);
                Line3d line1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateLine(bottomPos, topPos);
                Collection<ICurve> profileElements = new Collection<ICurve>();
                profileElements.Add(line1);

                Position startPos = new Position(-0.3 * parWidth, 0.6 * bigDiam, 0);
                Vector majorAxis = new Vector(0, -(0.6 * bigDiam + parValCenLineToBot), 0);
                double majorRadius = 0.6 * bigDiam + parValCenLineToBot;
                // The minor semi-axis is 0.2*parWidth and the centre is (-0.3*parWidth,
                // 0.6*bigDiam). The major radius therefore reaches y = -parValCenLineToBot and the
                // minor radius reaches x = -0.5*parWidth. For parWidth 0.2, bigDiam 0.14 and a
                // depth of 0.1: the radius is 0.184 and the ratio is about 0.217.
                double axisRatio = (0.2 * parWidth) / majorRadius;
                double tmpStart = 0;
                double tmpEnd = Math.PI / 2;
                Vector normal = new Vector(0, 0, -1);
                EllipticalArc3d arc1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateEllipticalArc(startPos, normal, majorAxis, axisRatio, tmpStart, tmpEnd);
                profileElements.Add(arc1);

                bottomPos.Set(-0.5 * parWidth, 0.6 * bigDiam, 0);
                topPos.Set(0, 0.6 * bigDiam, 0);
                Line3d line2 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateLine(bottomPos, topPos);
                profileElements.Add(line2);

                bottomPos.Set(0, 0.6 * bigDiam, 0);
                topPos.Set(0, -parValCenLineToBot, 0);
                Line3d line3 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateLine(bottomPos, topPos);
                profileElements.Add(line3);

                bottomPos.Set(0, -parValCenLineToBot, 0);

                // This overload is given the loop's start point (0, -parValCenLineToBot), which is
                // both where line1 begins and where line3 ends.
                ComplexString3d contour = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateComplexString(bottomPos,profileElements);

                Vector axis = new Vector(0, 1, 0);
                // Here the revolution axis passes exactly through the origin.
                startPos.Set(0, 0, 0);
                Revolution3d revolution = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateRevolution(contour, axis, startPos, 2 * Math.PI, true);
                m_Physical.Outputs["ValveBody"] = revolution;

                bottomPos.Set(0, 0.6 * bigDiam, 0);
                topPos.Set(0, offsetFrmValCen, 0);
                // With the default offset, a large flange can put the stem top below its base. For
                // flangeDiam 0.2 and pipeDiam 0.1, 0.6*bigDiam is 0.12 but the offset is 0.1.
                leftCone = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(bottomPos, topPos, parWidth);
                m_Physical.Outputs["RightCone"] = leftCone;


                PipeNozzle PNoz1;
                PNoz1 = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, 0, 0), new Vector (-1,0,0), true, true);
                m_Physical.Outputs["PNoz1"] = PNoz1;

                PipeNozzle PNoz2;
                PNoz2 = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position( parFacetoFace / 2 , 0, 0), new Vector (1,0,0), true, true);
                m_Physical.Outputs["PNoz2"] = PNoz2;

                //Create operator
                try
                {
                	ComponentOcc valveOperator;
                	valveOperator = Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CreateOperator (this, connection, pipeComponent,
                		  new Position (0, 0, 0) , new Vector (Math.Cos(parHandwheelAngle) , 0, Math.Sin(parHandwheelAngle)), new Vector (0 , 1 , 0));
                	if (valveOperator.SupportsInterface ("IJUAOffsetFrmValCen"))
                		valveOperator.SetPropertyValue (offsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                	m_Physical.Outputs["ValveOperator"] = valveOperator;
                }
                catch
                {
                }

                //Insulation
                bottomPos.Set(-parFacetoFace / 2 + flangeThick, 0, 0);
                topPos.Set(parFacetoFace / 2 - flangeThick2, 0, 0);
                // Body insulation here is sized from bigDiam, not from pipeDiam.
                double insDiam = bigDiam + 2 * parInsulationThickness;
                Projection3d insBall = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(bottomPos, topPos, insDiam);
                m_Insulation.Outputs["BallInsulation"] = insBall;

                //Top Insulation Box
                double xLength = Math.Min (0.5 * parWidth + parInsulationThickness, parFacetoFace/2);
                // The box now reaches down to the body bottom minus the insulation thickness, and
                // up to 0.6*bigDiam.
                bottomPos.Set(-xLength, -parValCenLineToBot - parInsulationThickness, -0.5 * parWidth - parInsulationThickness);
                topPos.Set(xLength, 0.6 * bigDiam, 0.5 * parWidth + parInsulationThickness);
                Projection3d insTopBox = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateBox(bottomPos, topPos);
                m_Insulation.Outputs["InsTopBox"] = insTopBox;

                bottomPos.Set(0, 0.6 * bigDiam, 0);
                topPos.Set(0, offsetFrmValCen, 0);
                insDiam = parWidth + 2 * parInsulationThickness;
                insBall = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(bottomPos, topPos, insDiam);
                m_Insulation.Outputs["InsTopCylinder"] = insBall;

                if (!Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    bottomPos.Set(-parFacetoFace / 2, 0, 0);
                    topPos.Set(-parFacetoFace / 2 + flangeThick + parInsulationThickness, 0, 0);
                    insDiam = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
                    Projection3d insPort1 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(bottomPos, topPos, insDiam);
                    m_Insulation.Outputs["InsPort1"] = insPort1;
                }

                Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2);
                if (!Valnovex.SP3D.CommonSymbolFunctions.UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    bottomPos.Set(parFacetoFace / 2, 0, 0);
                    topPos.Set(parFacetoFace / 2 - flangeThick2 - parInsulationThickness, 0, 0);
                    // Port 2 insulation takes the larger of flangeDiam2 and pipeDiam2, matching
                    // the port 1 rule.
                    insDiam = Math.Max(flangeDiam2, pipeDiam2) + 2 * parInsulationThickness;
                    Projection3d insPort2 = Valnovex.SP3D.CommonSymbolFunctions.Graphics3D.CreateCylinder(bottomPos, topPos, insDiam);
                    m_Insulation.Outputs["InsPort2"] = insPort2;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
          
      #endregion
    }
}
