/*
 * Builds the 3D graphics for a valve operator symbol, picking one of several geometry routines by
 * the catalog part's DimensionalBasis. The constructor first loads the common symbol functions
 * assembly. ConstructOutputs then copies each InputDouble into a par field and switches on the
 * basis, and each routine takes its dimensions from those par fields. Each routine checks its
 * required parameters for zero, adds named solids to the Physical aspect, and adds one clearance
 * cylinder to the Maintenance aspect, with OffsetFrmValCen as the base height along Y. The
 * Operation aspect is declared, but no routine adds outputs to it.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Exceptions;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData.Middle;
    using System.Collections.ObjectModel;
    using System;


    [SymbolVersion("1.0.0.0")]

    // CacheOption attribute controls caching of the symbol.
    [CacheOption(CacheOptionType.NonCacheable)]


    // VariableOutputs attribute enables re-ordering of the outputs without changing the OID of the outputs. 
    [VariableOutputs]

    public class Handle : CustomSymbolDefinition    // Base clas is CustomSymbolDefinition
    {
        //Symbol definition uses member input variables to define the inputs and default values
        #region "Definition of Inputs and Outputs with attributes"

        //Inputs
        [InputCatalogPart(1)]           public InputCatalogPart partFclt;
        /// <summary>
        /// Each input is read once through .Value at the start of ConstructOutputs, and the numeric
        /// attribute argument is its default, for example 0.03 for Height.
        /// </summary>
        [InputDouble(2, "Height", "Height", 0.03)]     public InputDouble m_Height;
        [InputDouble(3, "Diameter", "Diameter", 0.02, true)]     public InputDouble m_Diameter;
        [InputDouble(4, "HandleLength", "Handle Length", 0.02)]     public InputDouble m_HandleLength;
        [InputDouble(5, "OffsetFrmValCen", "Offset From Valve Center line", 0.01)]     public InputDouble m_OffsetFrmValCen;
        /// <summary>
        /// HandleHeight and Width default to 0, so the routines that depend on them (DB231 and
        /// DB230) name them in their zero-value checks.
        /// </summary>
        [InputDouble(6, "HandleHeight", "Handle Height", 0, true)]     public InputDouble m_HandleHeight;
        [InputDouble(7, "Width", "Width", 0, true)]     public InputDouble m_Width;

        // The aspect name is "Physical" and aspect ID is ID_PHYSICAL (this is a constant value from symbol service for physical aspect ID)
        [Aspect("Physical", "Physical", AspectID.Physical)] [SymbolOutput("Output1", "Output 1")]
        public AspectDefinition m_Physical;
        [Aspect("Maintenance", "Maintenance", AspectID.Maintenance)]
        public AspectDefinition m_Maintenance;
        [Aspect("Operation", "Operation", AspectID.Operation)]
        public AspectDefinition m_Operation;
        #endregion

        // Symbol developer will initialize the member variables prefix with 'par' in that DLL.
        // The member variables will not hold the parameter value and hold the SetPropertyValue (from property info.) value
        #region "Local Member Variables"
        private double parHeight;
        /// <summary>
        /// These fields snapshot the inputs at the start of ConstructOutputs, before the switch,
        /// and the Run routines read them instead of the InputDouble fields.
        /// </summary>
        private double parDiameter;
        private double parHandleLength;
        private double parOffsetFrmValCen;
        private double parHandleHeight;
        private double parWidth;
        #endregion

        /// <summary>
        /// Every construction triggers the assembly load, which is skipped when no site or plant is
        /// active.
        /// </summary>
        public Handle()
        {
            CommonSymbolFunctionLoader.Load();
        }

        #region "Construct method"        
        // This is the construct method which needs to be fleshed out by the developer - the symbol implementation logic is here.
        protected override void ConstructOutputs()
        {
            // wrap the construct methods with  try/catch to enable symbol exception handling. 
            try
            {
                // These copies must come before the switch, because every Run routine reads the
                // par fields rather than the inputs.
                parHeight = m_Height.Value;    // Example of property value parameter getting
                parDiameter = m_Diameter.Value;    // Example of property value parameter getting
                parHandleLength = m_HandleLength.Value;    // Example of property value parameter getting
                parOffsetFrmValCen = m_OffsetFrmValCen.Value;    // Example of property value parameter getting
                parHandleHeight = m_HandleHeight.Value;    // Example of property value parameter getting
                parWidth = m_Width.Value;    // Example of property value parameter getting

                //Get the Inputs
                ValveOperator valveOperator = (ValveOperator)partFclt.Value;
                SP3DConnection connection = OccurrenceConnection;
                // Bases 1 and 225 share one routine, and any unlisted value goes to
                // RaisePDBNotImplementedError without adding any geometry here.
                switch (valveOperator.DimensionalBasis)
                {
                    // Face to Top of Valve Stem
                    case 1: RunDB1_225(valveOperator, connection);
                        break;
                    case 225: RunDB1_225(valveOperator, connection);
                        break;
                    case 229: RunDB229(valveOperator, connection);
                        break;
                    case 230: RunDB230(valveOperator, connection);
                        break;
                    case 231: RunDB231(valveOperator, connection);
                        break;
                    case 346: RunPDB346(valveOperator, connection);
                        break;
                    default: UtilityFunctions.RaisePDBNotImplementedError(this, valveOperator.DimensionalBasis);
                        break;
                }
                
            }
            catch (Exception e)
            {
                // Exceptions from reading inputs or from any routine are passed on to the caller.
                throw e;
            }
        }

        // Face to Top of Valve Stem
        void RunDB1_225(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                // Only Height is checked here, because a zero Diameter is covered by the fallback
                // below.
                UtilityFunctions.CheckParameterForZeroValues(this, "Height");

                // A zero Diameter falls back to 35% of HandleLength, e.g. length 0.2 gives a
                // diameter of 0.07.
                double bodyDiameter = !UtilityFunctions.CompareDoubleEqualTo(parDiameter, 0) ? parDiameter : 0.35 * parHandleLength;

                // The body cylinder rises from the center line offset through half the Height.
                Position cylPos1 = new Position (0, parOffsetFrmValCen, 0);

                Position cylPos2 = new Position (0, parOffsetFrmValCen + 0.5 * parHeight, 0);

                m_Physical.Outputs.Add("Output1", Graphics3D.CreateCylinder(cylPos1, cylPos2, bodyDiameter, true));

                // The handle is treated as the hypotenuse 1.1*HandleLength of a right triangle
                // with rise 0.7*Height, so this is its horizontal run; Height above about
                // 1.57*HandleLength makes the square root negative and Math.Sqrt returns NaN. With
                // the defaults: 0.022² − 0.021² = 0.000043, which gives about 0.00656.
                double lengthOfHandle = Math.Sqrt(Math.Pow(1.1 * parHandleLength, 2) - Math.Pow(0.7 * parHeight, 2));

                // This is the handle's slope above horizontal, and its sine is 0.7*Height /
                // (1.1*HandleLength); with the defaults that is 0.021/0.022, about 72.7 degrees.
                double alpha1 = Math.Atan(0.7 * parHeight / lengthOfHandle);

                // Handle thickness scales with Height, so the 0.03 default gives 0.0045.
                double handleDiameter = 0.15 * parHeight;

                // The handle starts 0.1*HandleLength back along its own slope from the body
                // surface, at 0.3*Height, so its lower end sits inside the body.
                cylPos1.Set(0.5 * bodyDiameter - 0.1 * parHandleLength * Math.Cos(alpha1), parOffsetFrmValCen + 0.3 * parHeight - 0.1 * parHandleLength * Math.Sin(alpha1), 0);

                // The end point is 1.1*HandleLength up the slope from the body surface, which
                // reaches Offset + Height, then is moved half the handle diameter perpendicular to
                // the slope so the handle's upper edge ends at that height.
                cylPos2.Set(0.5 * bodyDiameter + 1.1 * parHandleLength * Math.Cos(alpha1) + 0.5 * handleDiameter * Math.Sin(alpha1), parOffsetFrmValCen + parHeight - 0.5 * handleDiameter * Math.Cos(alpha1), 0);

                m_Physical.Outputs.Add("Handle", Graphics3D.CreateCylinder(cylPos1, cylPos2, handleDiameter, true));

                // Both points lie on a vertical line through the handle tip's x, so the clearance
                // cylinder's axis is there and not on the valve axis.
                cylPos1.Set(0.5 * bodyDiameter + 1.1 * parHandleLength * Math.Cos(alpha1), parOffsetFrmValCen, 0);

                cylPos2.Set(0.5 * bodyDiameter + 1.1 * parHandleLength * Math.Cos(alpha1), parOffsetFrmValCen + parHeight, 0);

                // Because cos(alpha1) equals lengthOfHandle / (1.1*HandleLength), the second term
                // is just lengthOfHandle, so the radius is the body radius plus the handle's run.
                // With the defaults that is 0.01 + 0.00656, about 0.0166.
                double maintZoneRadius = 0.5 * bodyDiameter + 1.1 * parHandleLength * Math.Cos(alpha1);

                // The radius equals the tip's x, so this cylinder of twice that diameter reaches
                // back to the valve axis and spans the full Height.
                m_Maintenance.Outputs.Add("Output2", Graphics3D.CreateCylinder(cylPos1, cylPos2, 2 * maintZoneRadius, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        // Face to Handle
        void RunDB229(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "Diameter","Height");

                // The base profile in the XY plane runs from the axis out to −Diameter/2, rises
                // 0.15*Height, then turns a quarter arc back onto the axis; revolved, it forms a
                // domed base.
                Position Pos1 = new Position (0, parOffsetFrmValCen, 0);
 
                Position Pos2 = new Position(-0.5 * parDiameter, parOffsetFrmValCen, 0);

                Collection<ICurve> curveList = new Collection<ICurve>();

                curveList.Add(Graphics3D.CreateLine(Pos1, Pos2));

                Pos1.Set(-0.5 * parDiameter, parOffsetFrmValCen, 0);

                Pos2.Set(-0.5 * parDiameter, parOffsetFrmValCen + 0.15 * parHeight, 0);

                curveList.Add(Graphics3D.CreateLine(Pos1, Pos2));

                Pos1.Set(-0.5 * parDiameter, parOffsetFrmValCen + 0.15 * parHeight, 0);

                Pos2.Set(0, parOffsetFrmValCen + 0.15 * parHeight + 0.5 * parDiameter, 0);

                // Pos3 is the arc centre on the axis at the top of the straight wall, so the arc
                // radius is Diameter/2 and the arc ends at 0.15*Height + Diameter/2.
                Position Pos3 = new Position(0, parOffsetFrmValCen + 0.15 * parHeight, 0);

                curveList.Add(Graphics3D.CreateArc(Pos3, null, Pos1, Pos2));

                // The closed profile is revolved a full turn about a vertical axis at the center
                // line offset.
                m_Physical.Outputs.Add("Output1", Graphics3D.CreateRevolution(Graphics3D.CreateComplexString(curveList), new Vector(0, 1, 0), new Position(0.000001, parOffsetFrmValCen, 0), Math.PI * 2, true));

                // Body2 starts 0.1*Height below the dome top so the two solids overlap. For
                // example, Height 0.03 and Diameter 0.02 put the dome top at Offset + 0.0145 and
                // Body2's base at Offset + 0.0115.
                Pos1.Set(0, parOffsetFrmValCen + 0.15 * parHeight + 0.5 * parDiameter - 0.1 * parHeight, 0);

                Pos2.Set(0, parOffsetFrmValCen + 0.65 * parHeight, 0);

                // Bodies 2 to 4 stack upward and narrow from 0.5 to 0.4 to 0.2 of Diameter, ending
                // at 0.95*Height.
                m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(Pos1, Pos2, 0.5 * parDiameter, true));

                Pos1.Set(0, parOffsetFrmValCen + 0.65 * parHeight, 0);

                Pos2.Set(0, parOffsetFrmValCen + 0.85 * parHeight, 0);

                m_Physical.Outputs.Add("Body3", Graphics3D.CreateCylinder(Pos1, Pos2, 0.4 * parDiameter, true));

                Pos1.Set(0, parOffsetFrmValCen + 0.85 * parHeight, 0);

                Pos2.Set(0, parOffsetFrmValCen + 0.95 * parHeight, 0);

                m_Physical.Outputs.Add("Body4", Graphics3D.CreateCylinder(Pos1, Pos2, 0.2 * parDiameter, true));

                // The rod runs horizontally at 0.82*Height, inside Body3's band, from
                // 0.3*HandleLength behind the axis to 0.98*HandleLength in front of it.
                Pos1.Set(-0.3 * parHandleLength, parOffsetFrmValCen + 0.82 * parHeight, 0);

                Pos2.Set(0.98 * parHandleLength, parOffsetFrmValCen + 0.82 * parHeight, 0);

                m_Physical.Outputs.Add("Rod", Graphics3D.CreateCylinder(Pos1, Pos2, 0.06 * parHeight, true));

                // The cone stands on the rod at 0.9*HandleLength, inside the rod's length, and
                // rises to the full Height.
                Pos1.Set(0.9 * parHandleLength, parOffsetFrmValCen + 0.82 * parHeight, 0);

                Pos2.Set(0.9 * parHandleLength, parOffsetFrmValCen + parHeight, 0);

                m_Physical.Outputs.Add("Handle", Graphics3D.CreateCone(Pos1, Pos2, 0.05 * parHandleLength, 0.1 * parHandleLength, true));

                Pos1.Set(0, parOffsetFrmValCen, 0);

                Pos2.Set(0, parOffsetFrmValCen + parHeight, 0);

                // The clearance cylinder is centred on the axis with diameter 2*HandleLength, so
                // it covers the rod tip at 0.98*HandleLength.
                m_Maintenance.Outputs.Add("MaintBody1", Graphics3D.CreateCylinder(Pos1, Pos2, 2 * parHandleLength, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // Face to Motor
        void RunDB230(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                // Width is in this check too, since several bodies and handle parts scale with
                // it.
                UtilityFunctions.CheckParameterForZeroValues(this, "Diameter", "Height", "HandleLength", "Width");

                // A flat base disc of full Diameter takes up the first tenth of Height.
                Position Pos1 = new Position (0, parOffsetFrmValCen, 0);

                Position Pos2 = new Position (0, parOffsetFrmValCen + 0.1 * parHeight, 0);

                m_Physical.Outputs.Add("Output1", Graphics3D.CreateCylinder(Pos1, Pos2, parDiameter, true));

                // The two positions are opposite corners, so Body2 measures 0.44*Diameter by
                // 0.5*Height by 0.4*Diameter and is centred on the axis.
                Pos1.Set(-0.22 * parDiameter, parOffsetFrmValCen + 0.1 * parHeight, -0.2 * parDiameter);

                Pos2.Set(0.22 * parDiameter, parOffsetFrmValCen + 0.6 * parHeight, 0.2 * parDiameter);

                m_Physical.Outputs.Add("Body2", Graphics3D.CreateBox(Pos1, Pos2));

                // Body3 is a horizontal cylinder along X from −0.3*Width to 0.4*Width; its
                // 0.5*Height diameter, centred at 0.75*Height, spans 0.5 to 1.0 of Height.
                Pos1.Set(-0.3 * parWidth, parOffsetFrmValCen + 0.75 * parHeight, 0);

                Pos2.Set(0.4 * parWidth, parOffsetFrmValCen + 0.75 * parHeight, 0);

                m_Physical.Outputs.Add("Body3", Graphics3D.CreateCylinder(Pos1, Pos2, 0.5 * parHeight, true));

                // Body4 caps Body3's +X end; it is 0.1*Width thick and 0.2*HandleLength deep in Z.
                Pos1.Set(0.4 * parWidth, parOffsetFrmValCen + 0.6 * parHeight, 0.1 * parHandleLength);

                Pos2.Set(0.5 * parWidth, parOffsetFrmValCen + 0.9 * parHeight, -0.1 * parHandleLength);

                m_Physical.Outputs.Add("Body4", Graphics3D.CreateBox(Pos1, Pos2));
                
                // Body5 caps the −X end and rises from 0.4*Height to 1.1*Height, above the nominal
                // Height.
                Pos1.Set(-0.3 * parWidth, parOffsetFrmValCen + 0.4 * parHeight, 0.4 * parDiameter);

                Pos2.Set(-0.4 * parWidth, parOffsetFrmValCen + 1.1 * parHeight, -0.4 * parDiameter);

                m_Physical.Outputs.Add("Body5", Graphics3D.CreateBox(Pos1, Pos2));

                // The handle chain starts at Body5's outer face with a stub along −X to
                // −0.5*Width, and each later piece starts where the previous one ends.
                Pos1.Set(-0.4 * parWidth, parOffsetFrmValCen + 0.75 * parHeight, 0);

                Pos2.Set(-0.5 * parWidth, parOffsetFrmValCen + 0.75 * parHeight, 0);

                m_Physical.Outputs.Add("Handle_1", Graphics3D.CreateCylinder(Pos1, Pos2, 0.11 * parHeight, true));

                Pos1.Set(-0.45 * parWidth, parOffsetFrmValCen + 0.75 * parHeight, 0);

                // Handle_2 leaves the stub's midpoint at −0.45*Width and runs along −Z for half
                // the Diameter.
                Pos2.Set(-0.45 * parWidth, parOffsetFrmValCen + 0.75 * parHeight, -0.5 * parDiameter);

                m_Physical.Outputs.Add("Handle_2", Graphics3D.CreateCylinder(Pos1, Pos2, 0.11 * parHeight, true));

                Pos1.Set(-0.45 * parWidth, parOffsetFrmValCen + 0.75 * parHeight, -0.5 * parDiameter);

                // Handle_3 is slightly thinner and continues to Z = −(HandleLength − 0.05*Height);
                // with the defaults that is −(0.02 − 0.0015) = −0.0185.
                Pos2.Set(-0.45 * parWidth, parOffsetFrmValCen + 0.75 * parHeight, -(parHandleLength - 0.05 * parHeight));

                m_Physical.Outputs.Add("Handle_3", Graphics3D.CreateCylinder(Pos1, Pos2, 0.09 * parHeight, true));

                Pos1.Set(-0.45 * parWidth, parOffsetFrmValCen + 0.75 * parHeight, -(parHandleLength - 0.05 * parHeight));

                // A sphere sized by HandleLength closes the free end of Handle_3.
                m_Physical.Outputs.Add("Handle_4", Graphics3D.CreateSphere(Pos1, 0.07 * parHandleLength, true));

                Pos1.Set(0, parOffsetFrmValCen, 0);

                Pos2.Set(0, parOffsetFrmValCen + parHeight, 0);

                // Here the clearance diameter comes from Width instead of HandleLength.
                m_Maintenance.Outputs.Add("MaintBody1", Graphics3D.CreateCylinder(Pos1, Pos2, 1.5 * parWidth, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // This basises is w.r.t Diaphr act.
        void RunDB231(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "Diameter", "HandleHeight", "HandleLength");

                // The profile follows DB229, but the wall rises 0.1*Height and the arc has radius
                // 0.3*Diameter about a centre at −0.2*Diameter, so it ends at x = −0.2*Diameter
                // and not on the axis.
                Collection<ICurve> curveList = new Collection<ICurve>();

                Position Pos1 = new Position (0, parOffsetFrmValCen, 0);

                Position Pos2 = new Position(-0.5 * parDiameter, parOffsetFrmValCen, 0);

                curveList.Add(Graphics3D.CreateLine(Pos1, Pos2));

                Pos1.Set(-0.5 * parDiameter, parOffsetFrmValCen, 0);

                Pos2.Set(-0.5 * parDiameter, parOffsetFrmValCen + 0.1 * parHeight, 0);

                curveList.Add(Graphics3D.CreateLine(Pos1, Pos2));

                Pos1.Set(-0.5 * parDiameter, parOffsetFrmValCen + 0.1 * parHeight, 0);

                Pos2.Set(-0.2 * parDiameter, parOffsetFrmValCen + 0.1 * parHeight + 0.3 * parDiameter, 0);

                Position Pos3 = new Position(-0.2 * parDiameter, parOffsetFrmValCen + 0.1 * parHeight, 0);

                curveList.Add(Graphics3D.CreateArc(Pos3, null, Pos1, Pos2));

                ComplexString3d complexString = Graphics3D.CreateComplexString(curveList);

                m_Physical.Outputs.Add("Output1", Graphics3D.CreateRevolution(complexString, new Vector(0, 1, 0), new Position(0.000001, parOffsetFrmValCen, 0), Math.PI * 2, true));

                // Body2's 0.4*Diameter matches the arc's end radius of 0.2*Diameter, so it carries
                // the revolved base on from the arc top up to Height.
                Pos1.Set(0, parOffsetFrmValCen + 0.1 * parHeight + 0.3 * parDiameter, 0);

                Pos2.Set(0, parOffsetFrmValCen + parHeight, 0);

                m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(Pos1, Pos2, 0.4 * parDiameter, true));

                Pos1.Set(0, parOffsetFrmValCen + parHeight, 0);

                // Body3 and Body4 stack above Height in steps of 0.1*HandleHeight.
                Pos2.Set(0, parOffsetFrmValCen + parHeight + 0.1 * parHandleHeight, 0);

                m_Physical.Outputs.Add("Body3", Graphics3D.CreateCylinder(Pos1, Pos2, 0.55 * parDiameter, true));

                Pos1.Set(0, parOffsetFrmValCen + parHeight + 0.1 * parHandleHeight, 0);

                Pos2.Set(0, parOffsetFrmValCen + parHeight + 0.2 * parHandleHeight, 0);

                m_Physical.Outputs.Add("Body4", Graphics3D.CreateCylinder(Pos1, Pos2, 0.25 * parDiameter, true));

                // One thickness serves the stem, the arm, the riser and both bends; Diameter 0.02
                // gives 0.0026.
                double ballDia = 0.13 * parDiameter;

                // The vertical stem runs from 0.2 to 0.5 of HandleHeight above Height.
                Pos1.Set(0, parOffsetFrmValCen + parHeight + 0.2 * parHandleHeight, 0);

                Pos2.Set(0, parOffsetFrmValCen + parHeight + 0.5 * parHandleHeight, 0);

                m_Physical.Outputs.Add("Handle_1", Graphics3D.CreateCylinder(Pos1, Pos2, ballDia, true));

                // The arm is raised by half ballDia and starts half ballDia out from the axis,
                // where the lower bend ends; it stops half ballDia short of HandleLength, where
                // the upper bend begins.
                Pos1.Set(0.5 * ballDia, parOffsetFrmValCen + parHeight + 0.5 * parHandleHeight + 0.5 * ballDia, 0);

                Pos2.Set(parHandleLength - 0.5 * ballDia, parOffsetFrmValCen + parHeight + 0.5 * parHandleHeight + 0.5 * ballDia, 0);

                m_Physical.Outputs.Add("Handle_2", Graphics3D.CreateCylinder(Pos1, Pos2, ballDia, true));

                // The riser at x = HandleLength starts ballDia above the stem top, where the upper
                // bend ends, and reaches the full HandleHeight.
                Pos1.Set(parHandleLength, parOffsetFrmValCen + parHeight + 0.5 * parHandleHeight + ballDia, 0);

                Pos2.Set(parHandleLength, parOffsetFrmValCen + parHeight + parHandleHeight, 0);

                m_Physical.Outputs.Add("Handle_3", Graphics3D.CreateCylinder(Pos1, Pos2, ballDia, true));

                // Lower bend: a circle of radius ballDia/2, lying flat at the stem top, is swept a
                // quarter turn about a Z-direction axis near (ballDia/2, stem top), which turns
                // the stem into the arm.
                Circle3d circle = Graphics3D.CreateCircle(new Position (0, parOffsetFrmValCen + parHeight + 0.5 * parHandleHeight, 0), new Vector(0, 1, 0), 0.5 * ballDia);

                Pos3.Set(0.5 * ballDia + 0.00001, parOffsetFrmValCen + parHeight + 0.5 * parHandleHeight - 0.00001, 0);

                m_Physical.Outputs.Add("Handle_4", Graphics3D.CreateRevolution(circle, new Vector(0, 0, -1), Pos3, Math.PI / 2, true));

                // Upper bend: a circle facing X at the arm's end is swept a quarter turn about an
                // axis near (HandleLength − ballDia/2, stem top + ballDia), ending where the riser
                // starts.
                circle = Graphics3D.CreateCircle(new Position (parHandleLength - 0.5 * ballDia, parOffsetFrmValCen + parHeight + 0.5 * parHandleHeight + 0.5 * ballDia, 0), new Vector(1, 0, 0), 0.5 * ballDia);

                Pos3.Set(parHandleLength - 0.5 * ballDia - 0.00001, parOffsetFrmValCen + parHeight + 0.5 * parHandleHeight + ballDia + 0.00001, 0);

                m_Physical.Outputs.Add("Handle_5", Graphics3D.CreateRevolution(circle, new Vector(0, 0, 1), Pos3, Math.PI / 2, true));

                Pos1.Set(0, parOffsetFrmValCen, 0);

                Pos2.Set(0, parOffsetFrmValCen + parHeight + parHandleHeight, 0);

                // The clearance cylinder rises to the handle top, and its 2.2*HandleLength
                // diameter reaches past the riser at HandleLength.
                m_Maintenance.Outputs.Add("MaintBody1", Graphics3D.CreateCylinder(Pos1, Pos2, 2.2 * parHandleLength, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // Pneumatic operator i.e DB 346
        void RunPDB346(ValveOperator valveOperator, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "HandleLength", "Height");

                Position Pos1 = new Position (0, parOffsetFrmValCen, 0);

                // The central cylinder reaches 0.9*Height, with diameter 0.3*HandleLength.
                Position Pos2 = new Position(0, parOffsetFrmValCen + 0.9 * parHeight, 0);

                m_Physical.Outputs.Add("Output1", Graphics3D.CreateCylinder(Pos1, Pos2, 0.3 * parHandleLength, true));

                // Output2 and Output3 form one horizontal arm at 0.45*Height: a thick part out to
                // 0.3*HandleLength, then a thinner part to HandleLength, followed by a sphere
                // centred at 1.1*HandleLength.
                Pos1.Set(0, parOffsetFrmValCen + 0.45 * parHeight, 0);

                Pos2.Set(0.3 * parHandleLength, parOffsetFrmValCen + 0.45 * parHeight, 0);

                m_Physical.Outputs.Add("Output2", Graphics3D.CreateCylinder(Pos1, Pos2, 0.45 * parHeight, true));

                Pos1.Set(0.3 * parHandleLength, parOffsetFrmValCen + 0.45 * parHeight, 0);

                Pos2.Set(parHandleLength, parOffsetFrmValCen + 0.45 * parHeight, 0);

                m_Physical.Outputs.Add("Output3", Graphics3D.CreateCylinder(Pos1, Pos2, 0.3 * parHeight, true));

                Pos1.Set(1.1 * parHandleLength, parOffsetFrmValCen + 0.45 * parHeight, 0);

                m_Physical.Outputs.Add("Output4", Graphics3D.CreateSphere(Pos1, 0.1 * parHandleLength, true));

                EllipticalArc3d ellipticalArc = null;

                Collection<ICurve> curveList = new Collection<ICurve>();

                // The cap profile is a short vertical line at x = 0.05*HandleLength from 0.9 to
                // 0.95 of Height, followed by a quarter ellipse that meets the axis.
                curveList.Add(Graphics3D.CreateLine(new Position (0.05 * parHandleLength, parOffsetFrmValCen + 0.9 * parHeight, 0), new Position (0.05 * parHandleLength, parOffsetFrmValCen + 0.95 * parHeight, 0)));

                // Both branches make the same quarter ellipse, with horizontal semi-axis
                // 0.05*HandleLength and vertical semi-axis 0.05*Height. The branch makes the
                // longer one the major axis so the ratio stays at or below 1, and it shifts the
                // angle range by −π/2 when the major axis is vertical. Height 0.03 with
                // HandleLength 0.02 gives 1.5, so the else branch uses a 0.0015 major axis along Y
                // and a ratio of 0.667.
                double ratio = parHeight / parHandleLength;

                if (UtilityFunctions.CompareDoubleLessThan(ratio, 1))
                    ellipticalArc = Graphics3D.CreateEllipticalArc(new Position (0, parOffsetFrmValCen + 0.95 * parHeight, 0), new Vector(0, 0, 1), new Vector(0.05 * parHandleLength, 0, 0), ratio, 0, Math.PI / 2);
                else
                {
                    ratio = parHandleLength / parHeight;
                    ellipticalArc = Graphics3D.CreateEllipticalArc(new Position (0, parOffsetFrmValCen + 0.95 * parHeight, 0), new Vector(0, 0, 1), new Vector(0, 0.05 * parHeight, 0), ratio, -Math.PI / 2, Math.PI / 2);
                }

                curveList.Add(ellipticalArc);

                // The line-and-arc profile is revolved a full turn about the vertical axis through
                // the cap base, giving a rounded top.
                m_Physical.Outputs.Add("Output5", Graphics3D.CreateRevolution(Graphics3D.CreateComplexString(curveList), new Vector(0, 1, 0), new Position(0, parOffsetFrmValCen + 0.9 * parHeight, 0), Math.PI * 2, true));

                Pos1.Set(0, parOffsetFrmValCen, 0);

                Pos2.Set(0, parOffsetFrmValCen + parHeight, 0);

                // The clearance diameter of 2.4*HandleLength reaches 1.2*HandleLength from the
                // axis, past the arm's sphere centred at 1.1*HandleLength.
                m_Maintenance.Outputs.Add("MaintOutput1", Graphics3D.CreateCylinder(Pos1, Pos2, 2.4 * parHandleLength, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion        
    }
}
