/*
 * Builds the 3D symbol for two butterfly valve variants, each in its own method that the class
 * picks by name. Both methods first read pipe and flange data for ports 1 and 2, because the
 * port-1 pipe diameter sizes the body and the flange diameters size the insulation. They then
 * build the body along the x axis, with the valve centre at the origin and the stem and operator
 * along +y. Each physical solid gets a matching solid grown by the insulation thickness in the
 * insulation aspect. Both then place a nozzle at each end and attach an operator, copying the
 * computed dimensions onto it.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.ReferenceData.Middle;

using SP3DConnection = Valnovex.SP3D.Common.Middle.Services.SP3DConnection;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.Common.Middle.Services.Hidden;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle.Extensions;
using System.Collections.ObjectModel;
namespace Valnovex.SP3D.Content.Piping
{
    public partial class ButterflyValve : CustomSymbolDefinition
    {
        #region RunPDB1104
        /// <summary>
        /// Builds the single-face-to-face variant: a centred body cylinder, an upper plate capped
        /// by a round mounting pad, a lower plate, two shaped lugs mirrored about z beside the
        /// upper plate, and a chamfered bottom plate. Every solid reads the symbol's par-prefixed
        /// inputs and is added under its own output name.
        /// </summary>
        private void RunPDB1104(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                //---------Implementation for PDB 1016447 (PDS Piping_Diag No "GA_WZ_122_121S2")-----------
                double port1PipeDia = 0, port1FlangeThick = 0, port1FlangeDia = 0, port1CptOffset = 0, port1Depth = 0;
                double port2PipeDia = 0, port2FlangeThick = 0, port2FlangeDia = 0, port2CptOffset = 0, port2Depth = 0;

                // FacetoFace is the only property listed for the zero check, though the body
                // length and most plate widths below scale from it.
                string[] propname = { "FacetoFace" };
                UtilityFunctions.CheckParameterForZeroValues(this, propname);
                // The final argument is true for both ports; port1PipeDia becomes the body
                // diameter, and the flange diameters of both ports are used only for the
                // insulation cylinder.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1PipeDia, ref port1FlangeThick, ref port1FlangeDia, ref port1CptOffset, ref port1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2PipeDia, ref port2FlangeThick, ref port2FlangeDia, ref port2CptOffset, ref port2Depth, true);

                #region GEOMETRY CREATION

                // a and b are equal, so the body is centred on the stem axis; FacetoFace 0.3 puts
                // the ports at x = -0.15 and x = 0.15.
                double a = parFacetoFace / 2.0;
                double b = parFacetoFace / 2.0;
                double fullCenterLen = parOffsetFrmValCen;
                // ldim1 is 90% of the face-to-face, and extBody is 20% of that; FacetoFace 0.3
                // gives ldim1 0.27 and extBody 0.054.
                double ldim1 = 0.9 * parFacetoFace; // face to face
                double extBody = 0.2 * ldim1;//distance to the valve operator
                double pipeDiam1 = port1PipeDia;
                // pipeDiam2 is the depth in -z that the bottom plate reaches; Width 0.3 with a 0.2
                // pipe diameter gives 0.3 - 0.1 = 0.2.
                double pipeDiam2 = parWidth - pipeDiam1 / 2.0;

                Position pos1, pos2;

                //---------------------------------------------------------------------------------------------------------------------
                //create valve body ---- looks like a cylinder from the centre with the diameter in face to face

                //bounded by the flange-port centers
                pos1 = new Position(-a, 0, 0);
                pos2 = new Position(b, 0, 0);
                // The body cylinder runs between the two port positions along x, with the port-1
                // pipe diameter.
                m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(pos1, pos2, pipeDiam1, true));
                //-----------------------------------------------------------------
                //Create Insulation Cylinder
                //-----------------------------------------------------------------
                double insulationDiameter = Math.Max(Math.Max(port1FlangeDia, port1PipeDia), Math.Max(port2FlangeDia, port2PipeDia)) + (2 * parInsulationThickness);

                m_Insulation.Outputs.Add("InsulCylinder", Graphics3D.CreateCylinder(pos1, pos2, insulationDiameter, true));

                //--------------------------------------------------------------------
                //create plate 1 - in the upper side
                //--------------------------------------------------------------------

                //pipedia of valve body is DIAMETER 1  .0 -to calculate the width of the plate 1

                double platedia1 = 0.4 * pipeDiam1;
                // 0.5 * sqrt(D² - w²) equals sqrt((D/2)² - (w/2)²), the height at which a strip of
                // width w meets the body surface; with w = 0.4D it is about 0.458D, so Box 1
                // starts on the cylinder wall rather than at the axis.
                double half_widthatVBody1 = 0.5 * Math.Sqrt(Math.Pow(pipeDiam1, 2) - Math.Pow(platedia1, 2));
                //thickness of plate 1

                double pos3 = 0.2 * (fullCenterLen - 0.5 * pipeDiam1);

                //create box 1 for plate 1
                pos1.Set(-ldim1 / 2.0, half_widthatVBody1, -platedia1 / 2.0);
                // pos3, 20% of the gap between the body top and fullCenterLen, is the mounting pad
                // thickness, so the box stops where the pad begins; OffsetFrmValCen 0.3 and D 0.2
                // give pos3 0.04 and a box top at 0.26.
                pos2.Set(ldim1 / 2.0, fullCenterLen - pos3, platedia1 / 2.0);
                m_Physical.Outputs.Add("Box 1", Graphics3D.CreateBox(pos1, pos2));
                // Clamping to FacetoFace keeps the insulation within the valve faces; ldim1 0.27
                // with thickness 0.05 gives 0.37, which is cut to 0.3.
                double trimLen = Math.Min(ldim1 + (2 * parInsulationThickness), parFacetoFace);  //Taken minimum value for symmetry
                // The insulation box grows in x and z only; its y range matches Box 1, so it meets
                // the insulated pad instead of overlapping it.
                pos1.Set(-trimLen / 2.0, half_widthatVBody1, -platedia1 / 2.0 - parInsulationThickness);
                pos2.Set(trimLen / 2.0, fullCenterLen - pos3, platedia1 / 2.0 + parInsulationThickness);
                m_Insulation.Outputs.Add("InsBox 1", Graphics3D.CreateBox(pos1, pos2));

                //-----------------------------------------------------------------------
                //create plate 2 - in the lower side
                //-----------------------------------------------------------------------

                double platedia2 = 0.3 * pipeDiam1;
                // With a strip width of 0.3D, the lower plate meets the body at about 0.477D below
                // the axis.
                double half_widthatVBody2 = 0.5 * Math.Sqrt(Math.Pow(pipeDiam1, 2) - Math.Pow(platedia2, 2));
                // Because a is half of FacetoFace, the Min returns a for any positive FacetoFace,
                // so pos1_1 is 0.7 × FacetoFace; 0.3 gives 0.21.
                double pos1_1 = 1.4 * Math.Min(a, parFacetoFace);


                //create box 2 for plate 2

                pos1.Set(-pos1_1 / 2.0, -half_widthatVBody2, -platedia2 / 2.0);
                // Box 2 hangs from the body wall down to -ValCenLineToBot along -y.
                pos2.Set(pos1_1 / 2.0, -parValCenLineToBot, platedia2 / 2.0);
                m_Physical.Outputs.Add("Box 2", Graphics3D.CreateBox(pos1, pos2));
                // Same symmetric clamp as the upper insulation box; only the bottom face below is
                // pushed further down by the thickness.
                double ptrimLen = Math.Min(pos1_1 + (2 * parInsulationThickness), parFacetoFace);//Taken minimum value for symmetry
                pos1.Set(-ptrimLen / 2.0, -half_widthatVBody2, -platedia2 / 2.0 - parInsulationThickness);
                pos2.Set(ptrimLen / 2.0, -parValCenLineToBot - parInsulationThickness, platedia2 / 2.0 + parInsulationThickness);
                m_Insulation.Outputs.Add("InsBox 2", Graphics3D.CreateBox(pos1, pos2));

                //-----------------------------------------------------------------------
                //create mounting plate (port)
                //-----------------------------------------------------------------------
                double platedia3 = 0;

                //EVALUATING THE WIDTH OF THE MOUNTING PAD
                //if the mounting pad width is given as 0, a width derived from the body dimensions is used
                if (UtilityFunctions.CompareDoubleEqualTo(parMountingPadWidth, 0))
                {
                    // This default applies only when MountingPadWidth is zero; FacetoFace 0.3 and
                    // D 0.2 give 1.1 × max(0.27, 0.08) = 0.297.
                    platedia3 = 1.1 * Math.Max(ldim1, platedia1);
                }
                else
                {
                    platedia3 = parMountingPadWidth;
                }

                //The diameetzer of the Mounting Plate is represented by the user input parPlateDiameter 
                //The user can give input of the diameter or he can wish to give a default value automatically calculated 
                //thats where this check comes - if UDP value is 0 then the diameter of the Mounting Plate is the diameter evaluated in the symbol
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parPlateDiameter, 0))
                {
                    // A positive PlateDiameter overrides both the given and the derived width, so
                    // the precedence is PlateDiameter, then MountingPadWidth, then the derived
                    // value.
                    platedia3 = parPlateDiameter;
                }

                //create Maounting Plate
                pos1.Set(0, fullCenterLen - pos3, 0);
                pos2.Set(0, fullCenterLen, 0);
                // The pad is a disc along y of thickness pos3 whose top face lies exactly at
                // fullCenterLen, the offset also handed to the operator below.
                m_Physical.Outputs.Add("Mounting Pad", Graphics3D.CreateCylinder(pos1, pos2, platedia3, true));
                // The insulated pad keeps the same height and is only wider by twice the
                // thickness.
                m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateCylinder(pos1, pos2, platedia3 + 2 * parInsulationThickness, true));

                //-----------------------------------------------------------------------
                //create extended body
                //-----------------------------------------------------------------------
                Collection<Position> collectionExt = new Collection<Position>();

                double pt1 = 0.4 * pipeDiam1;
                double pt2 = 1.2 * half_widthatVBody1;
                double pt3 = Math.Sqrt(Math.Pow(pipeDiam1 / 2.0, 2) - Math.Pow(pt1, 2));
                // With body diameter D, pt1 = 0.4D, pt2 ≈ 0.55D, pt3 = sqrt(0.25D² - 0.16D²) =
                // 0.3D and pt4 = 0.2 × min(0.2D, 0.25D) = 0.04D; D 0.2 gives 0.08, 0.11, 0.06 and
                // 0.008.
                double pt4 = 0.2 * Math.Min(pt1 - 0.5 * platedia1, pt2 - pt3);

                // The lug profile lies in the plane x = extBody/2, given as (y, z) pairs, and
                // spans z from the face of Box 1 (platedia1/2) out to pt1.
                collectionExt.Add(new Position(extBody / 2.0, pt3, platedia1 / 2.0));
                collectionExt.Add(new Position(extBody / 2.0, pt2, platedia1 / 2.0));
                collectionExt.Add(new Position(extBody / 2, pt2, pt1 - pt4));
                collectionExt.Add(new Position(extBody / 2, pt2 - pt4, pt1));
                collectionExt.Add(new Position(extBody / 2, pt3, pt1));

                // The extra position sits pt4 away from both the third and the fourth profile
                // point, at the corner those two points cut off.
                ICurve curve = GetOutline(collectionExt, new Position(extBody / 2, pt2 - pt4, pt1 - pt4));
                // Projecting by extBody along -x from x = extBody/2 makes the lug span ±extBody/2,
                // centred on the stem.
                m_Physical.Outputs.Add("Curve Body 1", Graphics3D.CreateProjection(curve, new Vector(-1.0, 0.0, 0.0), extBody, true));
                // A second, identical projection is made so that it can be mirrored without
                // altering the one already added.
                Projection3d curve1 = Graphics3D.CreateProjection(curve, new Vector(-1.0, 0.0, 0.0), extBody, true);

                Matrix4X4 matrix = new Matrix4X4();
                matrix.SetIdentity();
                // Index 10 of a 4x4 matrix is the third diagonal entry in either row- or
                // column-major order, so -1 flips z and moves the copy to the -z side of Box 1.
                matrix.SetIndexValue(10, -1.0);
                curve1.Transform(matrix);
                m_Physical.Outputs.Add("Curve Body 2", curve1);

                // Same symmetric clamp as the other insulation lengths, applied to the lug length
                // extBody.
                double trimLen1 = Math.Min(extBody + 2 * parInsulationThickness, parFacetoFace);  //Taken minimum value for symmetry

                collectionExt.Clear();
                collectionExt.Add(new Position(trimLen1 / 2.0, pt3, platedia1 / 2.0));
                // Only the outer edges at pt2 and pt1 move out by the thickness; the inner edges
                // at pt3 and platedia1/2 stay on the body and plate.
                collectionExt.Add(new Position(trimLen1 / 2.0, pt2 + parInsulationThickness, platedia1 / 2.0));
                collectionExt.Add(new Position(trimLen1 / 2.0, pt2 + parInsulationThickness, pt1 - pt4));
                collectionExt.Add(new Position(trimLen1 / 2.0, pt2 - pt4, pt1 + parInsulationThickness));
                collectionExt.Add(new Position(trimLen1 / 2.0, pt3, pt1 + parInsulationThickness));

                ICurve curveIns = GetOutline(collectionExt, new Position(trimLen1 / 2.0, pt2 - pt4, pt1 - pt4));
                m_Insulation.Outputs.Add("InsCurve Body 1", Graphics3D.CreateProjection(curveIns, new Vector(-1.0, 0.0, 0.0), trimLen1, true));
                Projection3d curven = Graphics3D.CreateProjection(curveIns, new Vector(-1.0, 0.0, 0.0), trimLen1, true);

                // The matrix is reset before index 10 is set again, so the insulation copy gets
                // the same pure z mirror as the physical one.
                matrix.SetIdentity();
                matrix.SetIndexValue(10, -1.0);
                curven.Transform(matrix);

                m_Insulation.Outputs.Add("InsCurve Body 2", curven);


                //-----------------------------------------------
                //Create Valve body bottom plate
                //-----------------------------------------------
                double pt5 = 0.3 * pipeDiam1;
                // pt6 is the body-wall depth for a strip of width pt5 = 0.3D, about 0.477D.
                double pt6 = 0.5 * Math.Sqrt(Math.Pow(pipeDiam1, 2) - Math.Pow((pt5), 2));
                // pt7 is the corner chamfer size; D 0.2 and Width 0.3 give 0.2 × min(0.2 - 0.0954,
                // 0.03) = 0.006.
                double pt7 = 0.2 * Math.Min((pipeDiam2 - pt6), (pt5 / 2.0));
                double pt8 = extBody;

                collectionExt.Clear();
                // The six (y, z) points outline a strip ±pt5/2 wide that runs from the body wall
                // at z = -pt6 down to z = -pipeDiam2, with both lower corners cut by pt7.
                collectionExt.Add(new Position(pt8 / 2.0, -pt5 / 2.0, -pt6));
                collectionExt.Add(new Position(pt8 / 2.0, -pt5 / 2.0, -(pipeDiam2 - pt7)));
                collectionExt.Add(new Position(pt8 / 2.0, -(pt5 / 2.0 - pt7), -pipeDiam2));
                collectionExt.Add(new Position(pt8 / 2.0, pt5 / 2.0 - pt7, -pipeDiam2));
                collectionExt.Add(new Position(pt8 / 2.0, pt5 / 2.0, -(pipeDiam2 - pt7)));
                collectionExt.Add(new Position(pt8 / 2.0, pt5 / 2.0, -pt6));

                ICurve curveBottom = GetOutline(collectionExt);
                // Like the lugs, the bottom plate is projected back along -x, so it spans ±pt8/2
                // around x = 0.
                m_Physical.Outputs.Add("Curve Body 5", Graphics3D.CreateProjection(curveBottom, new Vector(-1.0, 0.0, 0.0), pt8, true));

                // The insulated bottom plate is longer by twice the thickness, clamped to
                // FacetoFace.
                double insulLength2 = Math.Min(pt8 + (2 * parInsulationThickness), parFacetoFace);//Taken minimum value for symmetry
                collectionExt.Clear();
                // The insulation outline is wider by the thickness on each y side and deeper by it
                // at the bottom, while its top edge stays at -pt6 on the body.
                collectionExt.Add(new Position(insulLength2 / 2.0, -pt5 / 2.0 - parInsulationThickness, -pt6));
                collectionExt.Add(new Position(insulLength2 / 2.0, -pt5 / 2.0 - parInsulationThickness, -(pipeDiam2 - pt7)));
                collectionExt.Add(new Position(insulLength2 / 2.0, -(pt5 / 2.0 - pt7), -pipeDiam2 - parInsulationThickness));
                collectionExt.Add(new Position(insulLength2 / 2.0, pt5 / 2.0 - pt7, -pipeDiam2 - parInsulationThickness));
                collectionExt.Add(new Position(insulLength2 / 2.0, pt5 / 2.0 + parInsulationThickness, -(pipeDiam2 - pt7)));
                collectionExt.Add(new Position(insulLength2 / 2.0, pt5 / 2.0 + parInsulationThickness, -pt6));

                ICurve curveBottomIns = GetOutline(collectionExt);
                m_Insulation.Outputs.Add("InsCurve Body 5", Graphics3D.CreateProjection(curveBottomIns, new Vector(-1.0, 0.0, 0.0), insulLength2, true));

                #endregion

                #region PORTS CREATION
                //----------------------------Port Creation---------------------------------------
                //--------------------------------------------------------------------------------
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-a, 0, 0), new Vector(-1, 0, 0), true, true);
                // Port 1 sits at the -x face pointing outward along -x; its number matches the
                // port data read at the start.
                m_Physical.Outputs.Add("PNoz1", nozzle1);
                // Port 2 mirrors port 1 at +b, pointing along +x.
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(b, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", nozzle2);
                #endregion PORTS

                ComponentOcc valveOperator1 = null;
                // The first direction turns in the xz plane by parHandwheelAngle, as passed to
                // Math.Cos and Math.Sin: 0 gives +x and π/2 gives +z. The second direction is +y,
                // the stem axis on which the pad sits.
                valveOperator1 = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));

                // When no operator is created, no properties are set and no ValveOperator output
                // is added.
                if (valveOperator1 != null)
                {
                    // Each value is pushed only if the operator exposes the matching interface, so
                    // operators without it keep their own value.
                    if (valveOperator1.SupportsInterface("IJUAOffsetFrmValCen"))
                        valveOperator1.SetPropertyValue(fullCenterLen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    if (valveOperator1.SupportsInterface("IJUAValCenLineToBot"))
                        valveOperator1.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");
                    // platedia3 is the resolved pad diameter, after the MountingPadWidth and
                    // PlateDiameter checks above.
                    if(valveOperator1.SupportsInterface("IJUAPlateDiameter"))
                        valveOperator1.SetPropertyValue(platedia3, "IJUAPlateDiameter", "PlateDiameter");
                    if (valveOperator1.SupportsInterface("IJUATrenchDepth"))
                        valveOperator1.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");
                    // Width is passed only when it exceeds 0.0001, and only if the operator
                    // supports the interface.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001) && valveOperator1.SupportsInterface("IJUAWidth"))
                        valveOperator1.SetPropertyValue(parWidth, "IJUAWidth", "Width");
                    m_Physical.Outputs.Add("ValveOperator", valveOperator1);
                }
                //---------Implementation for PDB 1016447 (PDS Piping_Diag No "GA_WZ_122_121S2")-----------
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region RunPDB1105
        /// <summary>
        /// Builds the offset-body variant: the ports sit at unequal distances from the stem axis,
        /// with a thin upper plate, a bottom cylinder, a rectangular mounting pad, a shaft up to
        /// parB, and two narrow boxes flanking the plate.
        /// </summary>
        private void RunPDB1105(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                //---------Implementation for PDB 1016447 (PDS Piping_Diag No "GA_WZ_122_122")-----------
                double port1PipeDia = 0, port1FlangeThick = 0, port1FlangeDia = 0, port1CptOffset = 0, port1Depth = 0;
                double port2PipeDia = 0, port2FlangeThick = 0, port2FlangeDia = 0, port2CptOffset = 0, port2Depth = 0;

                // Three properties are checked here; a, b1, fullCenterLen and the bottom depth all
                // depend on them.
                string[] propname = { "FacetoFace", "Face2toCenter", "C" };
                UtilityFunctions.CheckParameterForZeroValues(this, propname);
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1PipeDia, ref port1FlangeThick, ref port1FlangeDia, ref port1CptOffset, ref port1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2PipeDia, ref port2FlangeThick, ref port2FlangeDia, ref port2CptOffset, ref port2Depth, true);

                #region GEOMETRY CREATION

                //----------------------------------------------------------------------------------------------------------------------
                double a1_2 = parA - parB;
                // Port 2 is Face2toCenter from the axis and port 1 takes the rest; FacetoFace 0.3
                // and Face2toCenter 0.12 give a = 0.18 and b1 = 0.12.
                double a = parFacetoFace - parFace2toCenter;
                double b1 = parFace2toCenter;
                // The shorter side governs; with a = 0.18 and b1 = 0.12, height = 1.6 × 0.12 =
                // 0.192.
                double height = 1.6 * Math.Min(a, b1); // distence upto the point from where the valve has the mounting pad
                // fullCenterLen is the pad top height; B 0.4 and C 0.1 give 0.3.
                double fullCenterLen = parB - parC;
                double pipeDiam = port1PipeDia;  //the diameter of the connecting pipe
                Position pos1, pos2;

                //----------------------------------------------------------------------------------------------------------------------
                //create valve body ---- looks like a cylinder from the centre with the diameter in face to face

                pos1 = new Position(-a, 0, 0);  //bounded by the flange-port centers
                pos2 = new Position(b1, 0, 0);
                // The body cylinder spans from -a to b1, so it is off-centre whenever
                // Face2toCenter differs from half of FacetoFace.
                m_Physical.Outputs.Add("ValveBody", Graphics3D.CreateCylinder(pos1, pos2, pipeDiam, true));
                //-----------------------------------------------------------------
                //Create Insulation Cylinder
                //-----------------------------------------------------------------
                double insulationDiameter = Math.Max(Math.Max(port1FlangeDia, port1PipeDia), Math.Max(port2FlangeDia, port2PipeDia)) + (2 * parInsulationThickness);

                // Same port-driven insulation diameter as the other variant.
                m_Insulation.Outputs.Add("InsulCylinder", Graphics3D.CreateCylinder(pos1, pos2, insulationDiameter, true));
                //---------------------------------------------------------------------------
                //create plate 1 - in the upper side
                //---------------------------------------------------------------------------
                double rad = 0.1 * pipeDiam;  //pipedia of valve body is DIAMETER 1  .0 -to calculate the width of the plate 1
                // rad (0.1D) is the plate thickness in z, and pos2_1 ≈ 0.497D is where that strip
                // meets the body wall.
                double pos2_1 = 0.5 * Math.Sqrt(Math.Pow(pipeDiam, 2) - Math.Pow(rad, 2));  //height of plate 1
                // pos3, 20% of the gap between the body top and fullCenterLen, is the pad
                // thickness.
                double pos3 = 0.2 * (fullCenterLen - 0.5 * pipeDiam); //thickness of plate 1

                //create box 1 for plate 1
                pos1.Set(-height / 2, pos2_1, -rad / 2);
                // Box 1 runs ±height/2 in x and stops at the underside of the pad.
                pos2.Set(height / 2, fullCenterLen - pos3, rad / 2);
                m_Physical.Outputs.Add("Box 1", Graphics3D.CreateBox(pos1, pos2));
                // The insulation length is clamped to FacetoFace; the box grows in z by the
                // thickness but keeps the y range of Box 1.
                double trimLen = Math.Min(height + (2 * parInsulationThickness), parFacetoFace);  //Taken minimum value for symmetry
                pos1.Set(-trimLen / 2, pos2_1, -rad / 2 - parInsulationThickness);
                pos2.Set(trimLen / 2, fullCenterLen - pos3, rad / 2 + parInsulationThickness);
                m_Insulation.Outputs.Add("InsBox 1", Graphics3D.CreateBox(pos1, pos2));
                //----------------------------------------------------------------------------------------
                //create bottom cylinder
                //----------------------------------------------------------------------------------------

                double pos4 = 0.8 * Math.Min(height, 0.3 * pipeDiam);  //diameter of bottom cylinder
                // pos4 is the bottom-cylinder diameter and pos5 the depth where it meets the body
                // wall, by the same strip formula; D 0.2 and height 0.192 give pos4 0.048.
                double pos5 = 0.5 * Math.Sqrt(Math.Pow(port1PipeDia, 2) - Math.Pow(pos4, 2));  //distence from pipe dia to the origin of the bottom cylinder
                pos1.Set(0, -pos5, 0);
                // The cylinder ends at y = -(A - B); A 0.6 and B 0.4 put the bottom at -0.2.
                pos2.Set(0, -a1_2, 0);
                m_Physical.Outputs.Add("Bottom Cylinder", Graphics3D.CreateCylinder(pos1, pos2, pos4, true));

                pos1.Set(0, -pos5, 0);
                // The insulated bottom cylinder extends a further thickness below the physical
                // one.
                pos2.Set(0, -a1_2 - parInsulationThickness, 0);
                // insulationDiameter is reused here, after the body insulation cylinder has
                // already been created with its earlier value.
                insulationDiameter = Math.Min(pos4 + (2 * parInsulationThickness), parFacetoFace);  //Taken minimum value for symmetry
                m_Insulation.Outputs.Add("InsBottom Cylinder", Graphics3D.CreateCylinder(pos1, pos2, insulationDiameter, true));

                //-----------------------------------------------------------------------
                //create mounting 
                //-----------------------------------------------------------------------
                double rad1 = 1.5 * rad;
                double height1 = 1.2 * height;

                //create Mounting Plate
                pos1.Set(-height1 / 2, fullCenterLen - pos3, -rad1 / 2);
                // The rectangular pad is 1.2 × height by 1.5 × rad, and its top face sits at
                // fullCenterLen.
                pos2.Set(height1 / 2, fullCenterLen, rad1 / 2);
                m_Physical.Outputs.Add("Mounting Pad", Graphics3D.CreateBox(pos1, pos2));

                // The insulated pad grows in x and z only, so its top stays at fullCenterLen.
                pos1.Set(-height1 / 2 - parInsulationThickness, fullCenterLen - pos3, -rad1 / 2 - parInsulationThickness);
                pos2.Set(height1 / 2 + parInsulationThickness, fullCenterLen, rad1 / 2 + parInsulationThickness);
                m_Insulation.Outputs.Add("InsMounting Pad", Graphics3D.CreateBox(pos1, pos2));
                //---------------------------------------------------------------------------
                //create operator (the shaft)
                //---------------------------------------------------------------------------
                double pos6_1 = 0.2 * Math.Min(height1, rad1);

                //create cylinder 1
                pos1.Set(0, fullCenterLen, 0);
                // The shaft runs from the pad top to y = parB, with diameter 0.2 × min(height1,
                // rad1), usually 0.03D. No insulation is made for it.
                pos2.Set(0, parB, 0);
                m_Physical.Outputs.Add("TopCylinder", Graphics3D.CreateCylinder(pos1, pos2, pos6_1, true));

                //----------------------------------------------------------------------------------
                //create box 3 and 4 (upper and lower)
                //----------------------------------------------------------------------------------
                double pos7 = 0.5 * Math.Sqrt(Math.Pow(pipeDiam, 2) - Math.Pow(rad1, 2));  //DIAMETER 1  pipe radius  
                double width3 = 0.2 * height;

                //create box 3
                pos1.Set(-width3 / 2, pos7, rad / 2);
                // Box 3 fills the z band from rad/2 to rad1/2 (0.05D to 0.075D), flanking Box 1 on
                // +z up to the pad.
                pos2.Set(width3 / 2, fullCenterLen - pos3, rad1 / 2);
                m_Physical.Outputs.Add("Box 3", Graphics3D.CreateBox(pos1, pos2));

                double widthub3 = Math.Min(width3 + (2 * parInsulationThickness), parFacetoFace);  //Taken minimum value for symmetry
                pos1.Set(-widthub3 / 2, pos7, rad / 2);
                // Only the outer z face of the insulation moves out; the inner face stays against
                // Box 1.
                pos2.Set(widthub3 / 2, fullCenterLen - pos3, rad1 / 2 + parInsulationThickness);
                m_Insulation.Outputs.Add("InsBox 3", Graphics3D.CreateBox(pos1, pos2));

                //create box 4
                pos1.Set(-width3 / 2, pos7, -rad / 2);
                // Box 4 mirrors Box 3 on the -z side.
                pos2.Set(width3 / 2, fullCenterLen - pos3, -rad1 / 2);
                m_Physical.Outputs.Add("Box 4", Graphics3D.CreateBox(pos1, pos2));

                // Recomputes the same clamped width used for the +z insulation box.
                widthub3 = Math.Min(width3 + (2 * parInsulationThickness), parFacetoFace);  //Taken minimum value for symmetry
                pos1.Set(-widthub3 / 2, pos7, -rad / 2);
                pos2.Set(widthub3 / 2, fullCenterLen - pos3, -rad1 / 2 - parInsulationThickness);
                m_Insulation.Outputs.Add("InsBox 4", Graphics3D.CreateBox(pos1, pos2));

                #endregion

                #region PORT CREATION

                //--------------------------------------------------------------------------------
                //Port Creation
                //-------------------------------------------------------------------------------
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-a, 0, 0), new Vector(-1, 0, 0), true, true);
                // Port 1 sits at -a, the longer side when Face2toCenter is less than half of
                // FacetoFace.
                m_Physical.Outputs.Add("PNoz1", nozzle1);

                // Port 2 sits at b1 = Face2toCenter.
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(b1, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", nozzle2);

                #endregion PORTS

                ComponentOcc valveOperator1 = null;
                // sizee stays 0, so this variant passes a plate diameter of 0 to the operator.
                double sizee = 0;
                // Same operator placement and handwheel rotation as the other variant.
                valveOperator1 = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                if (valveOperator1 != null)
                {
                    if (valveOperator1.SupportsInterface("IJUAOffsetFrmValCen"))
                        valveOperator1.SetPropertyValue(fullCenterLen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    if (valveOperator1.SupportsInterface("IJUAValCenLineToBot"))
                        valveOperator1.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");
                    if (valveOperator1.SupportsInterface("IJUAPlateDiameter"))
                        valveOperator1.SetPropertyValue(sizee, "IJUAPlateDiameter", "PlateDiameter");
                    if (valveOperator1.SupportsInterface("IJUATrenchDepth"))
                        valveOperator1.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");
                    // Width is passed only when above 0.0001, as in the other variant.
                    if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, 0.0001) && valveOperator1.SupportsInterface("IJUAWidth"))
                        valveOperator1.SetPropertyValue(parWidth, "IJUAWidth", "Width");
                    m_Physical.Outputs.Add("ValveOperator", valveOperator1);
                }
                //---------Implementation for PDB 1016447 (PDS Piping_Diag No "GA_WZ_122_122")-----------
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
