/*
 * Builds the solids and nozzles of a piping flange symbol from its catalog part. ConstructOutputs
 * copies the eleven numeric inputs into private fields, reads the part's PartDataBasis and hands
 * control to one RunPDB method chosen by that value; any other value raises a not-implemented
 * error. Each RunPDB method reads port 1 and port 2 data through GetPipingPortData, places the
 * part's nozzles, and adds body and insulation solids to the Physical and Insulation aspects by
 * output name. The fields are shared state: partDataBasis must be set before RunPDB1_313_312_15_20
 * reads it, and some methods overwrite the hub diameter or flange width fields until the next
 * ConstructOutputs copies the inputs again. Insulation solids are the body shapes grown by the
 * insulation thickness, and several methods clamp port-end insulation to the part's overall
 * length.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Content.Piping;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.ReferenceData.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    ///This symbol will create nozzles(Physical aspect) at both ends and the flange body and its insulation (Insulation aspect).
    /// </summary>
    [VariableOutputs]
    [CacheOption(CacheOptionType.Cacheable)]
    [SymbolVersion("1.0.0.2")]
    public class Flange : CustomSymbolDefinition
    {
        #region "Private Variables"

        /// <summary>
        /// Working copies of the symbol inputs, filled at the start of each ConstructOutputs run so
        /// the RunPDB methods read plain doubles. RunPDB1_313_312_15_20 may replace parHubDiameter
        /// and RunPDB990 may replace parFlangeWidth with computed defaults, and those replacements
        /// last until the next run copies the inputs again.
        /// </summary>
        private double parFacetoFace;
        private double parInsulationThickness;
        private double parHubDiameter;
        private double parFlangeWidth;
        private double parHubLength;
        private double parLength1;
        private double parLength;
        private double parDiameter;
        private double parOffset;
        private double parLengthThroughHub;
        private double parPort1Rotation;
        /// <summary>
        /// Part data basis of the current part, stored by ConstructOutputs before dispatch;
        /// RunPDB1_313_312_15_20 reads this field rather than the part to decide whether port
        /// offsets are calculated, so it must be set first.
        /// </summary>
        private int partDataBasis = 0;
        /// <summary>
        /// Input 1 is the catalog part; ConstructOutputs casts its value to PipeComponent, so a
        /// part of another type fails at that cast.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        /// <summary>
        /// Numbered inputs 2 to 12 follow in order; every one but InsulationThickness defaults to
        /// 0.0, and InsulationThickness defaults to 0.025, the thickness used in the worked
        /// examples below.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face", 0.0, true)]
        public InputDouble m_FacetoFace;
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;
        [InputDouble(4, "HubDiameter", "Hub Diameter", 0.0, true)]
        public InputDouble m_HubDiameter;
        [InputDouble(5, "FlangeWidth", "Flange Width", 0.0, true)]
        public InputDouble m_FlangeWidth;
        [InputDouble(6, "HubLength", "Hub Length", 0.0, true)]
        public InputDouble m_HubLength;
        [InputDouble(7, "Length1", "Length 1", 0.0, true)]
        public InputDouble m_Length1;
        [InputDouble(8, "Length", "Length", 0.0, true)]
        public InputDouble m_Length;
        [InputDouble(9, "Diameter", "Diameter", 0.0, true)]
        public InputDouble m_Diameter;
        [InputDouble(10, "Offset", "Offset", 0.0, true)]
        public InputDouble m_Offset;
        [InputDouble(11, "LengthThroughHub", "Length Through Hub", 0.0, true)]
        public InputDouble m_LengthThroughHub;
        [InputDouble(12, "Port1Rotation", "Port1 Rotation", 0.0, true)]
        public InputDouble m_Port1Rotation;
        /// <summary>
        /// Only PNoz1, PNoz2 and InsulatedBody are declared here; the RunPDB methods also add
        /// outputs such as ConicalHub, FlangeBody, InsPort1 and InsPort2 by name, and which of them
        /// appear depends on the part data basis and the port data.
        /// </summary>
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [Aspect("Physical", "Physical", AspectID.Physical)]
        public AspectDefinition m_Physical;
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        public AspectDefinition m_Insulation;
        #endregion

        #region "Constructor"

        /// <summary>
        /// Constructor block for any initializations.
        /// </summary>
        public Flange()
        {
            // Called in the constructor, so the load has happened before ConstructOutputs can run
            // on this instance.
            CommonSymbolFunctionLoader.Load();
        }

        #endregion

        #region "Construct Outputs"

        /// <summary>
        /// Construct Outputs defines all the aspects and their associated graphical outputs.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // The inputs are copied before dispatch because the RunPDB methods read the
                // fields, not the InputDouble objects; copying them later would leave the methods
                // with the values of a previous run.
                parFacetoFace = m_FacetoFace.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parHubDiameter = m_HubDiameter.Value;
                parFlangeWidth = m_FlangeWidth.Value;
                parHubLength = m_HubLength.Value;
                parLength1 = m_Length1.Value;
                parLength = m_Length.Value;
                parDiameter = m_Diameter.Value;
                parOffset = m_Offset.Value;
                parLengthThroughHub = m_LengthThroughHub.Value;
                parPort1Rotation = m_Port1Rotation.Value;

                // The catalog part is read as PipeComponent for its PartDataBasis and port
                // definitions; the RunPDB methods cast the same object to Part for port data and
                // nozzle creation.
                PipeComponent pipingPart = (PipeComponent)partFclt.Value;
                // The occurrence connection is read once and passed to every nozzle creation call
                // of the chosen method.
                SP3DConnection connection = this.OccurrenceConnection;
                partDataBasis = pipingPart.PartDataBasis;

                // Bases that share geometry share one method: 1, 313, 312, 15 and 20 go to one
                // method, and 3122 and 3123 to another, which then tell the values apart
                // themselves. For example, a part with basis 312 runs RunPDB1_313_312_15_20 with
                // port offsets calculated.
                switch (partDataBasis)
                {
                    case 1:
                    case 313:
                    case 312:
                    case 15:
                    case 20:
                        this.RunPDB1_313_312_15_20(connection, pipingPart);
                        break;
                    case 990:
                        this.RunPDB990(connection, pipingPart);
                        break;
                    case 991:
                        this.RunPDB991(connection, pipingPart);
                        break;
                    case 2169:
                        this.RunPDB2169(connection, pipingPart);
                        break;
                    case 2220:
                        this.RunPDB2220(connection, pipingPart);
                        break;
                    case 2221:
                        this.RunPDB2221(connection, pipingPart);
                        break;
                    case 2992:
                        this.RunPDB2992(connection, pipingPart);
                        break;
                    case 2993:
                        this.RunPDB2993(connection, pipingPart);
                        break;
                    case 3122:
                    case 3123:
                        this.RunPDB3122_3123(connection, pipingPart);
                        break;
                    case 3207:
                        this.RunPDB3207(connection, pipingPart);
                        break;
                    case 3208:
                        this.RunPDB3208(connection, pipingPart);
                        break;
                    case 3209:
                        this.RunPDB3209(connection, pipingPart);
                        break;
                    case 3417:
                        this.RunPDB3417(connection, pipingPart);
                        break;
                    default:
                        // Any basis value not listed, including 0, is reported through
                        // RaisePDBNotImplementedError and no geometry is built by this method.
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from reading the inputs, the cast or the chosen method are thrown on
                // to the caller, so a failure stops output construction; every RunPDB method ends
                // the same way.
                throw ex;
            }
        }
        // Code for PDB 1, 313, 312, 15, 20
        private void RunPDB1_313_312_15_20(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                // The flag goes both to GetPipingPortData and to both nozzle creation calls, so
                // the port data used for the solids and the nozzle placement agree. Starting from
                // false, the two checks set it true only for 312 and 20; 1, 313 and 15 keep false.
                bool willCalculateOffsets = false;
                if (partDataBasis == 1 || partDataBasis == 313 || partDataBasis == 15)
                {
                    willCalculateOffsets = false;
                }
                if (partDataBasis == 312 || partDataBasis == 20)
                {
                    willCalculateOffsets = true;
                }

                // All port values start at zero and are filled by GetPipingPortData; hubRadius is
                // assigned in every branch below before the cone uses it.
                double pipeDiam1 = 0, flangeThick1 = 0, flangeDiam1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0, hubDia = 0, hubRadius = 0;
                //Need to get flange port data with offset in the case of latest reference data where port2 outside diameter is not accurate. 
                //Check CR-207732
                Part part = (Part)pipingPart;
                // The ref slots are positional: pipe diameter, flange thickness, flange diameter,
                // connect-point offset and depth. Every PDB method names them the same way, by
                // what they hold and by port.
                UtilityFunctions.GetPipingPortData(1, part, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, willCalculateOffsets);
                // For port 2 the third slot lands in hubDia, so hubDia holds port 2's flange
                // diameter; it drives the small-end radius of the cone and decides whether port 2
                // gets its own insulation below.
                UtilityFunctions.GetPipingPortData(2, part, ref pipeDiam2, ref flangeThick2, ref hubDia, ref cptOffset2, ref depth2, willCalculateOffsets);

                // In all three branches for bases 15 and 20, parHubDiameter/2 equals hubRadius, so
                // the conical hub has equal end radii; the HubDiameter input is ignored for these
                // bases. Port definitions are indexed from zero, so index 1 is port 2.
                if (partDataBasis == 15 || partDataBasis == 20)
                {
                    ReadOnlyCollection<BusinessObject> portDefinitions = pipingPart.PortDefinitions;
                    PipePortDef pipePort2 = (PipePortDef)portDefinitions[1];
                    if (pipePort2.TerminationClass == 15)
                    {
                        if (UtilityFunctions.CompareDoubleEqualTo(hubDia, 0))
                        {
                            // A zero hub diameter falls back to 1.2 times the port 2 value.
                            // Example: pipeDiam2 = 0.1 gives 0.12 and a radius of 0.06.
                            parHubDiameter = 1.2 * pipeDiam2;
                            hubRadius = 0.6 * pipeDiam2;
                        }
                        else
                        {
                            // With a non-zero hubDia both ends come from it: hubDia = 0.15 gives
                            // 0.075 for the large-end radius and for hubRadius.
                            parHubDiameter = hubDia;
                            hubRadius = hubDia / 2;
                        }
                    }
                    else
                    {
                        // Any termination class other than 15 sets both cone ends from pipeDiam2,
                        // for example 0.1 giving 0.05 at both ends.
                        parHubDiameter = pipeDiam2;
                        hubRadius = pipeDiam2 / 2;
                    }
                }
                else
                {
                    // Outside 15/20 the hub diameter comes from the input. It is defaulted when
                    // zero and then clamped so it is never wider than flangeDiam1.
                    if (UtilityFunctions.CompareDoubleEqualTo(parHubDiameter, 0))
                    {
                        // parHubDiameter is reassigned here, so the clamp that follows tests this
                        // default too: pipeDiam2 = 0.1 gives 0.12, and with flangeDiam1 = 0.11 it
                        // is then reduced to 0.105.
                        parHubDiameter = 1.2 * pipeDiam2;
                    }
                    if (UtilityFunctions.CompareDoubleGreaterThan(parHubDiameter, flangeDiam1))
                    {
                        // Example: flangeDiam1 = 0.11, pipeDiam2 = 0.1 and an input of 0.12 gives
                        // (0.11 + 0.1) / 2 = 0.105.
                        parHubDiameter = (flangeDiam1 + pipeDiam2) / 2;
                    }
                    // The small-end radius uses the port 2 data, not the clamped input, taking the
                    // larger of hubDia and pipeDiam2.
                    hubRadius = System.Math.Max(hubDia / 2, pipeDiam2 / 2);
                }

                // The cone runs from the end of port 1 (flangeThick1) to the port 2 face. It has
                // the hub radius at the flangeThick1 end and hubRadius at the far end.
                Cone3d cone = Graphics3D.CreateCone(new Position(flangeThick1, 0, 0), new Position(parFacetoFace, 0, 0), parHubDiameter / 2, hubRadius, true);
                m_Physical.Outputs["ConicalHub"] = cone;

                //
                // Place Nozzle 1
                //
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle(part, connection, false, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), true, willCalculateOffsets);
                // Nozzle 1 sits at the origin facing -X and nozzle 2 at FacetoFace facing +X, so
                // the cone and both nozzles share one X axis; the trailing argument repeats
                // willCalculateOffsets.
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //
                // Place Nozzle 2
                //
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(part, connection, false, 2, new Position(parFacetoFace, 0, 0), new Vector(1, 0, 0), true, willCalculateOffsets);
                m_Physical.Outputs["PNoz2"] = nozzle2;

                //
                // Insulation Cone
                //
                Cone3d insulatedCone = Graphics3D.CreateCone(new Position(flangeThick1, 0, 0), new Position(parFacetoFace, 0, 0), parHubDiameter / 2 + parInsulationThickness, hubRadius + parInsulationThickness, true);
                // Each cone radius grows by the insulation thickness: a hub diameter of 0.12 with
                // hubRadius 0.06 and 0.025 insulation gives 0.085 at both ends.
                m_Insulation.Outputs["ConicalHubIns"] = insulatedCone;

                //
                // Insulation of the body
                //
                PipePortDef pipePort1 = (PipePortDef)pipingPart.PortDefinitions[0];
                // Port 1 with termination class 5 gets a body insulation shaped by its drilling
                // template; any other class gets a plain cylinder in the else branch. Only the
                // pattern types tested below set InsulatedBody on this path, and any other pattern
                // leaves that output unset.
                if (pipePort1.TerminationClass == 5)
                {
                    // The drilling template of port 1 supplies the pattern type and its length,
                    // width and offset, which size the non-round profiles below; TypeVII divides
                    // by length and TypeIX by r, both built from these values.
                    CatalogOutfittingHelper drillingTemplateHelper = new CatalogOutfittingHelper();
                    DrillingTemplatePatternData drillingTemplatePatternData = drillingTemplateHelper.GetDrillingTemplatePatternData(pipePort1);
                    DrillingTemplatePatternType drillingTemplatePattern = drillingTemplatePatternData.DrillingTemplatePattern;
                    double length = drillingTemplatePatternData.Length;
                    double width = drillingTemplatePatternData.Width;
                    double offset = drillingTemplatePatternData.Offset;

                    // The body starts behind port 1 by cptOffset1, so it begins at X = -cptOffset1
                    // instead of at the face.
                    double insulatedXPos = -cptOffset1;

                    // The helper is given +X as normal and +Y as direction before any solid is
                    // made; each branch then moves ActivePosition to insulatedXPos on X before
                    // calling CreateCylinder or CreateBox.
                    SymbolGeometryHelper helper = new SymbolGeometryHelper();
                    Vector normal = new Vector(1, 0, 0);
                    Vector direction = new Vector(0, 1, 0);
                    helper.ActivePosition = new Position(0, 0, 0);
                    helper.SetOrientation(normal, direction);

                    // The insulation diameter is the port 1 flange diameter plus the thickness on
                    // both sides: flangeDiam1 = 0.3 and 0.025 give 0.35.
                    double insulatedDia = flangeDiam1 + (2 * parInsulationThickness);
                    // Example: flangeThick1 = 0.02, insulation 0.025, cptOffset1 = 0.003 gives
                    // 0.048. The next step caps it at the face-to-face length so it cannot run past
                    // port 2.
                    double insulatedLength = flangeThick1 + parInsulationThickness + cptOffset1;
                    if (UtilityFunctions.CompareDoubleGreaterThan(insulatedLength, parFacetoFace))
                    {
                        insulatedLength = parFacetoFace;
                    }

                    if (drillingTemplatePattern == DrillingTemplatePatternType.TypeII || drillingTemplatePattern == DrillingTemplatePatternType.TypeIII ||
                        drillingTemplatePattern == DrillingTemplatePatternType.TypeIV)
                    {
                        // Types II, III and IV share a round body: CreateCylinder gets half of
                        // insulatedDia and the clamped length, 0.175 and 0.048 with the numbers
                        // above.
                        helper.ActivePosition = new Position(insulatedXPos, 0, 0);
                        BusinessObject boInsulatedBody = helper.CreateCylinder(null, 0.5 * insulatedDia, insulatedLength);
                        m_Insulation.Outputs["InsulatedBody"] = boInsulatedBody;
                    }
                    else if (drillingTemplatePattern == DrillingTemplatePatternType.TypeV)
                    {
                        // TypeV uses a box whose two cross-section sides both equal insulatedDia,
                        // 0.35 for flangeDiam1 = 0.3, with insulatedLength along X.
                        helper.ActivePosition = new Position(insulatedXPos, 0, 0);
                        BusinessObject boInsulatedBody = helper.CreateBox(null, insulatedLength, insulatedDia, insulatedDia);
                        m_Insulation.Outputs["InsulatedBody"] = boInsulatedBody;
                    }
                    else if (drillingTemplatePattern == DrillingTemplatePatternType.TypeVI)
                    {
                        // Y is the midpoint of -flangeDiam1/2 and length/2 + offset, and the box
                        // height is their distance plus insulation on both sides. Example:
                        // flangeDiam1 = 0.3, length = 0.2, offset = 0.05 gives a span of -0.15 to
                        // 0.15 and a midpoint of 0.
                        helper.ActivePosition = new Position(insulatedXPos, (-flangeDiam1 / 2 + (length / 2 + offset)) / 2, 0);
                        // With the numbers above the height is 0.15 + 0.15 + 0.05 = 0.35 and the
                        // depth along Z is insulatedDia.
                        BusinessObject boInsulatedBody = helper.CreateBox(null, insulatedLength, flangeDiam1 / 2 + (length / 2 + offset) + (2 * parInsulationThickness), insulatedDia);
                        m_Insulation.Outputs["InsulatedBody"] = boInsulatedBody;
                    }
                    else if (drillingTemplatePattern == DrillingTemplatePatternType.TypeVII)//Oval
                    {
                        helper.ActivePosition = new Position(insulatedXPos, 0, 0);
                        // The depth grows with the width/length ratio of the template, so length
                        // must be non-zero. Example: flangeDiam1 = 0.3, width = 0.1, length = 0.2
                        // gives 0.225 plus twice the insulation.
                        BusinessObject boInsulatedBody = helper.CreateBox(null, insulatedLength, insulatedDia, 1.5 * flangeDiam1 * (width / length) + 2 * parInsulationThickness);
                        m_Insulation.Outputs["InsulatedBody"] = boInsulatedBody;
                    }
                    else if (drillingTemplatePattern == DrillingTemplatePatternType.TypeVIII)//Oval
                    {
                        // The Y centre and height place the box between -0.65*width - 0.15*offset
                        // and width/2 + offset, widened by the insulation on each side. Example:
                        // width = 0.1 and offset = 0.05 give -0.0725 to 0.1, a centre of 0.01375
                        // and a height of 0.1725 + 0.05 = 0.2225.
                        helper.ActivePosition = new Position(insulatedXPos, (0.85 * offset - 0.15 * width) / 2, 0);
                        BusinessObject boInsulatedBody = helper.CreateBox(null, insulatedLength, 1.15 * (width + offset) + 2 * parInsulationThickness, insulatedDia);
                        m_Insulation.Outputs["InsulatedBody"] = boInsulatedBody;
                    }
                    else if (drillingTemplatePattern == DrillingTemplatePatternType.TypeIX)//Square
                    {
                        // r is half the width plus the margin between flangeDiam1 and length. With
                        // flangeDiam1 = 0.3, length = 0.2 and width = 0.1, r = 0.05 + 0.05 = 0.1.
                        // The scale at the end divides by r, so r must not be zero.
                        double r = 0.5 * width + 0.5 * (flangeDiam1 - length);
                        double t1 = 0.5 * length;
                        double t2 = 1.5 * flangeDiam1 * (width / length);
                        double t = 0.5 * (flangeDiam1 - length);
                        // The square root needs t squared to be at least (0.4*flangeDiam1 -
                        // 0.5*length) squared, or the result is NaN. Example: flangeDiam1 = 0.3,
                        // length = 0.2, width = 0.1 gives t = 0.05 and a term of 0.02, so
                        // sqrt(0.0021) ≈ 0.0458 and flatHalfLength ≈ 0.0042.
                        double flatHalfLength = 0.5 * width - System.Math.Sqrt(System.Math.Pow(t, 2) - System.Math.Pow((0.4 * flangeDiam1 - 0.5 * length), 2));

                        // The profile lies in the X = 0 plane: the two flats sit at Y =
                        // ±0.4*flangeDiam1 and run between Z = ±flatHalfLength, that is Y = ±0.12
                        // and Z of about ±0.0042 for flangeDiam1 = 0.3.
                        Position pos1 = new Position(0, 0.4 * flangeDiam1, flatHalfLength);
                        Position pos2 = new Position(0, 0.4 * flangeDiam1, -1 * flatHalfLength);

                        // Pieces are added in order around the loop, each starting where the
                        // previous one ended: top flat, corner arc, end at Z = -r, corner arc,
                        // bottom flat, corner arc, end at Z = +r, and a corner arc back to the
                        // start. The corner arcs meet the ends at Y = ±length/2.
                        Collection<ICurve> completeCurve = new Collection<ICurve>();

                        Line3d lineL = new Line3d(pos1, pos2);
                        completeCurve.Add(lineL);

                        Position origin1 = new Position(0, 0.5 * length, -0.5 * width);
                        pos1.Set(0, 0.4 * flangeDiam1, -1 * flatHalfLength);
                        pos2.Set(0, 0.5 * length, -1 * r);

                        Arc3d arc1 = new Arc3d(origin1, null, pos1, pos2);
                        completeCurve.Add(arc1);

                        Position origin = new Position(0, 0, -1 * r);
                        double rx = t1;
                        double ry = t2 / 2 - r;

                        Vector rMajor = new Vector(-1, 0, 0);
                        Vector minorAxis = new Vector(0, t1, 0);

                        // The ellipse ratio is ry / rx, with rx = length / 2 and ry = t2 / 2 - r.
                        // Example: length = 0.2, flangeDiam1 = 0.3, width = 0.1 gives t2 = 0.225,
                        // ry = 0.0125 and a ratio of 0.125.
                        EllipticalArc3d arc = new EllipticalArc3d(origin, rMajor, minorAxis, ry / rx, 0, System.Math.PI);
                        completeCurve.Add(arc);

                        origin1.Set(0, -0.5 * length, -0.5 * width);
                        pos1.Set(0, -0.5 * length, -1 * r);
                        pos2.Set(0, -0.4 * flangeDiam1, -1 * flatHalfLength);

                        arc1 = new Arc3d(origin1, null, pos1, pos2);
                        completeCurve.Add(arc1);

                        pos1.Set(0, -0.4 * flangeDiam1, -1 * flatHalfLength);
                        pos2.Set(0, -0.4 * flangeDiam1, flatHalfLength);

                        lineL = new Line3d(pos1, pos2);
                        completeCurve.Add(lineL);

                        origin1.Set(0, -0.5 * length, 0.5 * width);
                        pos1.Set(0, -0.4 * flangeDiam1, flatHalfLength);
                        pos2.Set(0, -0.5 * length, 1 * r);

                        arc1 = new Arc3d(origin1, null, pos1, pos2);
                        completeCurve.Add(arc1);

                        // The second elliptical end mirrors the first: the minor axis flips to -t1
                        // and the centre moves to Z = +r, while ry and rx, and so the ratio, stay
                        // the same.
                        rMajor.Set(-1, 0, 0);
                        minorAxis.Set(0, -t1, 0);

                        origin.Set(0, 0, 1 * r);
                        ry = t2 / 2 - r;
                        arc = new EllipticalArc3d(origin, rMajor, minorAxis, ry / rx, 0, System.Math.PI);
                        completeCurve.Add(arc);

                        origin1.Set(0, 0.5 * length, 0.5 * width);
                        pos1.Set(0, 0.5 * length, r);
                        pos2.Set(0, 0.4 * flangeDiam1, flatHalfLength);

                        arc1 = new Arc3d(origin1, null, pos1, pos2);
                        completeCurve.Add(arc1);

                        ComplexString3d curve = new ComplexString3d(completeCurve);
                        // Scaling is done while the loop is still at X = 0, so only its Y and Z
                        // grow by (r + insulation) / r, 1.25 for r = 0.1 and 0.025. The translate
                        // after it moves the loop to insulatedXPos before it is projected along +X
                        // by insulatedLength.
                        Matrix4X4 matrix = new Matrix4X4();
                        matrix.SetIdentity();
                        matrix.Scale((r + parInsulationThickness) / r);
                        curve.Transform(matrix);

                        matrix.SetIdentity();
                        matrix.Translate(new Vector(insulatedXPos, 0, 0));
                        curve.Transform(matrix);
                        Projection3d insBody = new Projection3d(curve, new Vector(1, 0, 0), insulatedLength, true);
                        m_Insulation.Outputs["InsulatedBody"] = insBody;

                    }
                    else if (drillingTemplatePattern == DrillingTemplatePatternType.TypeX)//Hexagonal
                    {
                        // Three corners are listed and the first is repeated last, so the line
                        // string closes. Their Y values are -k/3, -k/3 and 2k/3, with k being
                        // insulatedDia times the cosine term, so they average to Y = 0, and Z
                        // reaches ±insulatedDia/2. The points already sit at insulatedXPos, so no
                        // transform is applied before projection.
                        Collection<Position> curves = new Collection<Position>();
                        curves.Add(new Position(insulatedXPos, -insulatedDia * System.Math.Cos(0.52359877559829882) / 3, 0.5 * -insulatedDia));
                        curves.Add(new Position(insulatedXPos, -insulatedDia * System.Math.Cos(0.52359877559829882) / 3, -0.5 * -insulatedDia));
                        curves.Add(new Position(insulatedXPos, insulatedDia * System.Math.Cos(0.52359877559829882) * 2 / 3, 0));
                        curves.Add(new Position(insulatedXPos, -insulatedDia * System.Math.Cos(0.52359877559829882) / 3, 0.5 * -insulatedDia));
                        LineString3d curved = new LineString3d(curves);
                        Vector vect = new Vector(1, 0, 0);
                        Projection3d insBody = new Projection3d(curved, vect, insulatedLength, true);
                        m_Insulation.Outputs["InsulatedBody"] = insBody;
                    }
                    else if (drillingTemplatePattern == DrillingTemplatePatternType.TypeXII)//Hofang
                    {
                        // All six corners lie in the X = 0 plane. Example: flangeDiam1 = 0.3 and
                        // length = 0.2 give minow = 0.12, corners at Z = ±0.06 on Y = 0 and at Y =
                        // ±0.1, Z = ±0.05; the loop runs from pos1 through pos6 and back to pos1,
                        // with arcs on the Y = ±0.1 sides.
                        double minow = 0.4 * flangeDiam1;
                        Position pos1 = new Position(0, 0, -0.5 * minow);
                        Position pos2 = new Position(0, 0.5 * length, -0.5 * (flangeDiam1 - length));
                        Position pos3 = new Position(0, 0.5 * length, 0.5 * (flangeDiam1 - length));
                        Position pos4 = new Position(0, 0, 0.5 * minow);
                        Position pos5 = new Position(0, -0.5 * length, 0.5 * (flangeDiam1 - length));
                        Position pos6 = new Position(0, -0.5 * length, -0.5 * (flangeDiam1 - length));

                        Line3d lineL = new Line3d(pos1, pos2);
                        Collection<ICurve> completeCurve = new Collection<ICurve>();
                        completeCurve.Add(lineL);

                        // The arc centre sits at length/2 + (flangeDiam1 - length)/2, which equals
                        // flangeDiam1/2 on Y. Example: flangeDiam1 = 0.3 gives 0.15.
                        Position origin1 = new Position(0, (length / 2) + (0.5 * (flangeDiam1 - length)), 0);
                        Arc3d arc1 = new Arc3d(pos2, origin1, pos3);
                        completeCurve.Add(arc1);

                        lineL = new Line3d(pos3, pos4);
                        completeCurve.Add(lineL);

                        lineL = new Line3d(pos4, pos5);
                        completeCurve.Add(lineL);

                        origin1.Set(0, -((length / 2) + (0.5 * (flangeDiam1 - length))), 0);
                        arc1 = new Arc3d(pos5, origin1, pos6);
                        completeCurve.Add(arc1);//Completing the shape

                        lineL = new Line3d(pos6, pos1);
                        completeCurve.Add(lineL);

                        ComplexString3d curve = Graphics3D.CreateComplexString(completeCurve);
                        // CRLength equals minow, so the scale divisor is half of 0.4*flangeDiam1
                        // and flangeDiam1 must be non-zero.
                        double CRLength = 0.4 * flangeDiam1;
                        
                        Matrix4X4 matrix = new Matrix4X4();
                        matrix.SetIdentity();
                        // The profile is scaled about its centre by (half of 0.4*flangeDiam1 +
                        // insulation) / (half of 0.4*flangeDiam1). For flangeDiam1 = 0.3 that is
                        // (0.06 + 0.025) / 0.06 ≈ 1.42. Translating afterwards keeps the X shift
                        // unscaled.
                        matrix.Scale((0.5 * CRLength + parInsulationThickness) / (0.5 * CRLength));
                        curve.Transform(matrix);

                        matrix.SetIdentity();
                        matrix.Translate(new Vector(insulatedXPos, 0, 0));
                        curve.Transform(matrix);

                        Vector vect = new Vector(1, 0, 0);                        
                        Projection3d insBody = new Projection3d(curve, vect, insulatedLength, true);
                        m_Insulation.Outputs["InsulatedBody"] = insBody;
                    }
                }
                else
                {
                    // The insulation diameter uses the larger of the port 1 pipe and flange
                    // diameters, so the wider one always governs.
                    double insulatedDia = System.Math.Max(pipeDiam1, flangeDiam1) + (2 * parInsulationThickness);
                    // A flangeThick1 that compares equal to 1.0e-006 is raised to 0.0001 before it
                    // sets the end of the cylinder, which runs from the port 1 face at X = 0 to
                    // flangeThick1 plus the insulation thickness.
                    if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 1.0e-006))
                    {
                        flangeThick1 = 0.0001;
                    }
                    Position insStart = new Position(0, 0, 0);
                    Position insEnd = new Position(flangeThick1 + parInsulationThickness, 0, 0);
                    m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(insStart, insEnd, insulatedDia, true);
                }

                // Insulation of Port 2 End (FlangeFace)
                if (UtilityFunctions.CompareDoubleGreaterThan(hubDia, 1.0e-006))
                {
                    // Port 2 end insulation needs its flange diameter, held in hubDia, above
                    // 1.0e-006; a flangeThick2 comparing equal to 1.0e-006 becomes 0.0001 first.
                    if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 1.0e-006))
                    {
                        flangeThick2 = 0.0001;
                    }
                    Position point1Ins = new Position(parFacetoFace, 0, 0);
                    // This is the X where the port 2 insulation ends. It is clamped at 0 so it
                    // never crosses behind port 1. Example: FacetoFace = 0.05, flangeThick2 = 0.02,
                    // insulation 0.025 gives 0.005.
                    double ins2Length = parFacetoFace - flangeThick2 - parInsulationThickness;
                    if (UtilityFunctions.CompareDoubleLessThan(ins2Length, 0))
                    {
                        ins2Length = 0;
                    }
                    Position point2Ins = new Position(ins2Length, 0, 0);
                    // The cylinder runs back from the port 2 face, so it is flangeThick2 plus the
                    // insulation long unless the clamp shortens it: 0.05 - 0.005 = 0.045 = 0.02 +
                    // 0.025 in the example above. Its diameter is hubDia plus the insulation on
                    // both sides.
                    Projection3d ins2Cyl = Graphics3D.CreateCylinder(point1Ins, point2Ins, hubDia + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs["InsPort2"] = ins2Cyl;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // Code for PDB 990
        private void RunPDB990(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                // Port data is read with offsets calculated, and both nozzles here are created
                // with the same true flag.
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                // Port 1's second slot (flangeThick1) is used as the body length, and nozzle 2 sits
                // at X = flangeThick1.
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                //
                // Place Nozzle 1
                //
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //
                // Place Nozzle 2
                //
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(flangeThick1, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = nozzle2;

                //
                // Insulation of the body
                //
                PipePortDef pipePort1 = (PipePortDef)pipingPart.PortDefinitions[0];

                // The drilling template is read for every part with this basis, whatever port 1's
                // termination class.
                CatalogOutfittingHelper drillingTemplateHelper = new CatalogOutfittingHelper();
                DrillingTemplatePatternData drillingTemplatePatternData = drillingTemplateHelper.GetDrillingTemplatePatternData(pipePort1);
                DrillingTemplatePatternType drillingTemplatePattern = drillingTemplatePatternData.DrillingTemplatePattern;
                double length = drillingTemplatePatternData.Length;
                double width = drillingTemplatePatternData.Width;
                double offset = drillingTemplatePatternData.Offset;

                Position pos1 = new Position();
                Position pos2 = new Position();


                // The template boxes below use the port 1 flange diameter flangeDiam1 plus
                // insulation on both sides.
                double insulatedDia = flangeDiam1 + (2 * parInsulationThickness);
                double insulatedLength = flangeThick1 + parInsulationThickness + cptOffset1;

                if (UtilityFunctions.CompareDoubleGreaterThan(insulatedLength, parFacetoFace))
                {
                    insulatedLength = parFacetoFace;
                }

                // The four pattern checks are separate if statements; a part has one pattern, so
                // at most one runs, and a pattern other than V to VIII leaves InsulatedBody unset.
                if (drillingTemplatePattern == DrillingTemplatePatternType.TypeV)
                {
                    // The TypeV box spans X from 0 to flangeThick1 and Y and Z from
                    // -insulatedDia/2 to insulatedDia/2; flangeDiam1 = 0.3 gives a 0.35 square
                    // section.
                    Position origin = new Position(0, -insulatedDia / 2, -insulatedDia / 2);
                    pos1.Set(flangeThick1, insulatedDia / 2, insulatedDia / 2);
                    Projection3d rectOutline = Graphics3D.CreateBox(origin, pos1);
                    m_Insulation.Outputs["InsulatedBody"] = rectOutline;
                }

                if (drillingTemplatePattern == DrillingTemplatePatternType.TypeVI)
                {
                    // A zero FlangeWidth input is replaced in the field by 1.5 times the template
                    // length, 0.3 for length = 0.2; the replacement stays in parFlangeWidth until
                    // the next ConstructOutputs copies the input again.
                    if (UtilityFunctions.CompareDoubleEqualTo(parFlangeWidth, 0))
                    {
                        parFlangeWidth = 1.5 * length;
                    }
                    // w is the Z size of the box, centred on Z = 0: a width of 0.3 and 0.025
                    // insulation give 0.35.
                    double w = parFlangeWidth + 2 * parInsulationThickness;
                    // Example: length = 0.2, flangeDiam1 = 0.3, offset = 0.05 gives 0.1 + 0.05 =
                    // 0.15. The box then spans Y from -0.15 to 0.15 before insulation.
                    double lowerExtent = (length / 2) + (flangeDiam1 - (offset + length));
                    // With the earlier example the box spans Y from -0.175 to 0.175 once the
                    // insulation is added on each side.
                    Position point1Ins = new Position(0, -lowerExtent - parInsulationThickness, -1 * (w / 2));
                    Position point2Ins = new Position(flangeThick1, (length / 2) + offset + parInsulationThickness, (w / 2));
                    Projection3d rect = Graphics3D.CreateBox(point1Ins, point2Ins);
                    m_Insulation.Outputs["InsulatedBody"] = rect;
                }
                if (drillingTemplatePattern == DrillingTemplatePatternType.TypeVII)
                {
                    // A zero FlangeWidth becomes 1.7 times the template width, 0.17 for width =
                    // 0.1, giving w = 0.22; the box is insulatedDia tall in Y and w deep in Z.
                    if (UtilityFunctions.CompareDoubleEqualTo(parFlangeWidth, 0))
                    {
                        parFlangeWidth = 1.7 * width;
                    }
                    double w = parFlangeWidth + 2 * parInsulationThickness;
                    Position point1Ins = new Position(0, -insulatedDia / 2, -1 * (w / 2));
                    Position point2Ins = new Position(flangeThick1, insulatedDia / 2, (w / 2));
                    Projection3d rect = Graphics3D.CreateBox(point1Ins, point2Ins);
                    m_Insulation.Outputs["InsulatedBody"] = rect;
                }

                if (drillingTemplatePattern == DrillingTemplatePatternType.TypeVIII)
                {
                    // TypeVIII takes its Y extents from the TypeVI formulas but defaults the width
                    // from the template width, as TypeVII does.
                    if (UtilityFunctions.CompareDoubleEqualTo(parFlangeWidth, 0))
                    {
                        parFlangeWidth = 1.7 * width;
                    }
                    double w = parFlangeWidth + 2 * parInsulationThickness;
                    double lowerExtent = (length / 2) + (flangeDiam1 - (offset + length));
                    Position point1Ins = new Position(0, -lowerExtent - parInsulationThickness, -1 * (w / 2));
                    Position point2Ins = new Position(flangeThick1, (length / 2) + offset + parInsulationThickness, (w / 2));
                    Projection3d rect = Graphics3D.CreateBox(point1Ins, point2Ins);
                    m_Insulation.Outputs["InsulatedBody"] = rect;
                }

                // Insulation of Port 2 End (FlangeFace)
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, 1.0e-006))
                {
                    // The cylinder starts at X = flangeThick2 and runs back towards the origin by
                    // 0.0001 plus the insulation thickness, clamped at 0. Example: flangeThick2 =
                    // 0.03 and 0.025 give an end at 0.0049; a zero flangeThick2 becomes 0.0001, so
                    // the end clamps to 0.
                    if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                    {
                        flangeThick2 = 0.0001;
                    }
                    pos1.Set(flangeThick2, 0, 0);
                    double ins2Length = flangeThick2 - 0.0001 - parInsulationThickness;
                    if (UtilityFunctions.CompareDoubleLessThan(ins2Length, 0))
                    {
                        ins2Length = 0;
                    }
                    pos2.Set(ins2Length, 0, 0);
                    Projection3d ins2Cyl = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam2 + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs["InsPort2"] = ins2Cyl;
                }
            }

            catch (Exception e)
            {
                throw e;
            }
        }

        // Code for PDB 991
        private void RunPDB991(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                // The template is read before the nozzles because nozzle 2's position uses its
                // length and offset.
                PipePortDef pipePort1 = (PipePortDef)pipingPart.PortDefinitions[0];

                CatalogOutfittingHelper drillingTemplateHelper = new CatalogOutfittingHelper();
                DrillingTemplatePatternData drillingTemplatePatternData = drillingTemplateHelper.GetDrillingTemplatePatternData(pipePort1);
                DrillingTemplatePatternType drillingTemplatePattern = drillingTemplatePatternData.DrillingTemplatePattern;
                double length = drillingTemplatePatternData.Length;
                double width = drillingTemplatePatternData.Width;
                double offset = drillingTemplatePatternData.Offset;

                //
                // Place Nozzle 1
                //
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(-flangeThick1 / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                // Nozzle 1 sits half of flangeThick1 behind the origin facing -X; nozzle 2 faces
                // +Y at Y = length/2 + offset, 0.15 for length = 0.2 and offset = 0.05, so the two
                // ports are at right angles.
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //
                // Place Nozzle 2
                //
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(0, (length / 2) + offset, 0), new Vector(0, 1, 0), true, true);
                m_Physical.Outputs["PNoz2"] = nozzle2;

                //
                // Insulation of the body
                //     
                double insulatedDia = flangeDiam1 + (2 * parInsulationThickness);
                // The boxes below start at X = -insulatedLength/2: flangeThick1 = 0.02, insulation
                // 0.025 and cptOffset1 = 0.003 give a length of 0.048 starting at -0.024.
                double insulatedLength = flangeThick1 + parInsulationThickness + cptOffset1;
                BusinessObject boInsulatedBody;

                SymbolGeometryHelper helper = new SymbolGeometryHelper();
                Vector normal = new Vector(1, 0, 0);
                Vector direction = new Vector(0, 1, 0);
                helper.ActivePosition = new Position(0, 0, 0);
                helper.SetOrientation(normal, direction);

                // Only TypeVI and TypeVIII set InsulatedBody for this basis, with the same Y
                // centre and height formulas as the first method; any other pattern leaves that
                // output unset.
                if (drillingTemplatePattern == DrillingTemplatePatternType.TypeVI)
                {
                    helper.ActivePosition = new Position(-insulatedLength / 2, (-flangeDiam1 / 2 + (length / 2 + offset)) / 2, 0);
                    boInsulatedBody = helper.CreateBox(null, insulatedLength, flangeDiam1 / 2 + (length / 2 + offset) + (2 * parInsulationThickness), insulatedDia);
                    m_Insulation.Outputs["InsulatedBody"] = boInsulatedBody;
                }
                else if (drillingTemplatePattern == DrillingTemplatePatternType.TypeVIII)
                {
                    helper.ActivePosition = new Position(-insulatedLength / 2, (0.85 * offset - 0.15 * width) / 2, 0);
                    boInsulatedBody = helper.CreateBox(null, insulatedLength, 1.15 * (width + offset) + 2 * parInsulationThickness, insulatedDia);
                    m_Insulation.Outputs["InsulatedBody"] = boInsulatedBody;
                }
            }

            catch (Exception e)
            {
                throw e;
            }
        }

        //Code for PDB 2169 - Flange Atlanta/Compact, PN16, check CR-248578
        private void RunPDB2169(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                //Calculating flange body length
                double length1 = flangeThick1 + parLength1 + parHubLength;
                // length1 is the overall body length and the X of nozzle 2: flangeThick1 = 0.02,
                // Length1 = 0.05 and HubLength = 0.03 give 0.1. hubDia starts from the input and
                // is adjusted by the two checks below.
                double hubDia = 0;
                
                hubDia = parHubDiameter;

                // A zero input defaults to 1.2 times pipeDiam2.
                if (UtilityFunctions.CompareDoubleEqualTo(parHubDiameter, 0))
                {
                    //If Hub Diameter is zero, hub diameter calculated based on logic below:
                    hubDia = 1.2 * pipeDiam2;
                }

                // This test reads the input, not hubDia, so the 1.2*pipeDiam2 default is never
                // clamped by it.
                if (UtilityFunctions.CompareDoubleGreaterThan(parHubDiameter, flangeDiam1))
                {
                    //If Hub Diameter is greater than the face diameter, hubDia calculated based on average of cylinder diameter and face diameter:
                    hubDia = (flangeDiam1 + pipeDiam2) / 2;
                }

                //Flange Body
                Position originFlangeCyl = new Position(length1, 0, 0);
                // The body is built back from nozzle 2: a pipeDiam2 cylinder from length1 to
                // length1 - Length1, then a cone back by HubLength. With the numbers above the
                // tail covers 0.1 to 0.05 and the cone 0.05 to 0.02, ending at flangeThick1.
                Position endFlangeCyl = new Position(length1 - parLength1, 0, 0);
                Projection3d flangeCyl = Graphics3D.CreateCylinder(originFlangeCyl, endFlangeCyl, pipeDiam2, true);
                m_Physical.Outputs["CylindricalTail"] = flangeCyl;

                originFlangeCyl.Set(length1 - parLength1, 0, 0);
                // The cone's end is taken from originFlangeCyl.X, so originFlangeCyl must be reset
                // before this line; the radius runs from pipeDiam2/2 at the tail to hubDia/2 at
                // the flange end.
                endFlangeCyl.Set((originFlangeCyl.X - parHubLength), 0, 0);
                Cone3d flangeCone = Graphics3D.CreateCone(originFlangeCyl, endFlangeCyl, pipeDiam2 / 2, hubDia / 2, true);
                m_Physical.Outputs["FlangeBody"] = flangeCone;

                //
                // Place Nozzle 1
                //
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //
                // Place Nozzle 2
                //
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(length1, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = nozzle2;

                //Insulation generation:
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    // Insulation on Port2
                    originFlangeCyl.Set(length1, 0, 0);
                    // Port 2 insulation runs back from nozzle 2 by flangeThick2, with flangeDiam2
                    // plus the insulation on both sides as its size.
                    endFlangeCyl.Set(length1 - flangeThick2, 0, 0);
                    Projection3d insulatedPortCyl = Graphics3D.CreateCylinder(originFlangeCyl, endFlangeCyl, flangeDiam2 + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs["InsPort2"] = insulatedPortCyl;
                }

                //Insulating Body:
                originFlangeCyl.Set(length1, 0, 0);
                // The tail and cone insulation repeat the physical X ranges, each diameter or
                // radius grown by the insulation thickness.
                endFlangeCyl.Set(length1 - parLength1, 0, 0);

                Projection3d insulatedCyl = Graphics3D.CreateCylinder(originFlangeCyl, endFlangeCyl, pipeDiam2 + (2 * parInsulationThickness), true);
                m_Insulation.Outputs["InsCylindricalTail"] = insulatedCyl;

                originFlangeCyl.Set(length1 - parLength1, 0, 0);
                endFlangeCyl.Set((originFlangeCyl.X - parHubLength), 0, 0);
                Cone3d insulatedCone = Graphics3D.CreateCone(originFlangeCyl, endFlangeCyl, (pipeDiam2 / 2) + parInsulationThickness, (hubDia / 2) + parInsulationThickness, true);
                m_Insulation.Outputs["InsulatedBody"] = insulatedCone;

                // Insulation of Flange Face                
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0))
                {
                    originFlangeCyl.Set(0, 0, 0);
                    // The face insulation starts at the port 1 face, X = 0, and stops at the
                    // smaller of flangeThick1 plus the insulation and length1: 0.02 + 0.025 =
                    // 0.045 is under 0.1 in the example, so it ends at 0.045.
                    if (UtilityFunctions.CompareDoubleGreaterThan((flangeThick1 + parInsulationThickness), length1))
                    {
                        endFlangeCyl.Set(length1, 0, 0);
                    }
                    else
                    {
                        endFlangeCyl.Set(flangeThick1 + parInsulationThickness, 0, 0);
                    }
                    Projection3d insulatedCylFace = Graphics3D.CreateCylinder(originFlangeCyl, endFlangeCyl, flangeDiam1 + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs["InsFlangeFace"] = insulatedCylFace;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //Code for PDB 2220 - Corrugated Flange with Ring, PN6
        private void RunPDB2220(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                //Calculating flange body length based on the port offset

                double lengthAdjusted = flangeThick1 - depth1;

                //Create Nozzles:

                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzleWithLength((Part)pipingPart, connection, 1, new Position(-1 * flangeThick1 / 2, 0, 0), new Vector(-1, 0, 0), lengthAdjusted, true, true);
                // lengthAdjusted is flangeThick1 less depth1, for example 0.03 - 0.01 = 0.02, and
                // goes to CreatePipeNozzleWithLength for port 1, which sits at -flangeThick1/2
                // facing -X. The port 1 nozzle is stored under FlangeBody, port 2 under PNoz1 and
                // port 3 under PNoz2, so the output keys do not follow the port numbers.
                m_Physical.Outputs["FlangeBody"] = nozzle1;

                // Port 2 sits at +flangeThick1/2 facing +X, so ports 1 and 2 are flangeThick1
                // apart and centred on the origin.
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(flangeThick1 / 2, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["PNoz1"] = nozzle2;

                // Port 3 points along +Y from the top of the flangeDiam1 diameter.
                PipeNozzle nozzle3Actual = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 3, new Position(0, flangeDiam1 / 2, 0), new Vector(0, 1, 0), true, true);
                m_Physical.Outputs["PNoz2"] = nozzle3Actual;

                //Insulated Body inputs:
                Position insulatedCylinderInput1 = new Position(-flangeThick1 / 2, 0, 0);
                Position insulatedCylinderInput2 = new Position(flangeThick1 / 2, 0, 0);

                // One insulated cylinder covers the full flangeThick1 length, centred on the
                // origin.
                Projection3d insulatedBody = Graphics3D.CreateCylinder(insulatedCylinderInput1, insulatedCylinderInput2, flangeDiam1 + (2 * parInsulationThickness), true);
                m_Insulation.Outputs["InsulatedBody"] = insulatedBody;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //Code for Flange Pdb 2221: Orifice Flange with large ringjoint, PN6
        private void RunPDB2221(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                // A zero flangeDiam1 falls back to twice pipeDiam1.
                double hubDia = (UtilityFunctions.CompareDoubleEqualTo(flangeDiam1, 0)) ? 2 * pipeDiam1 : flangeDiam1;


                //Create Flange Body input:
                Position flangeCyl0Input1 = new Position(-parLength / 2, 0, 0);
                Position flangeCyl0Input2 = new Position(0, 0, 0);

                //Create Body1 input
                Projection3d flangeBody = Graphics3D.CreateCylinder(flangeCyl0Input1, flangeCyl0Input2, 0.5 * hubDia, true);
                // The body has two halves about the origin: from -Length/2 to 0 the cylinder is
                // given 0.5*hubDia, and from 0 to Length/2 the Diameter input.
                m_Physical.Outputs["FlangeBody"] = flangeBody;

                flangeCyl0Input1.Set(0, 0, 0);
                flangeCyl0Input2.Set(parLength / 2, 0, 0);

                // x builds numbered output keys: it gives FlangeBody_1 and ObjNozz_1 here,
                // ObjNozz_2 after the increment, and is reset to 1 for the insulation keys.
                int x = 1;
                Projection3d flangeBody1 = Graphics3D.CreateCylinder(flangeCyl0Input1, flangeCyl0Input2, parDiameter, true);
                m_Physical.Outputs["FlangeBody_" + x.ToString()] = flangeBody1;

                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(-parLength / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //PLACING NOZZLES

                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(parLength / 2, parDiameter / 2 - parOffset, 0), new Vector(1, 0, 0), true, true);
                // Ports 2 and 3 both face +X at X = Length/2, mirrored about Y = 0 at ±(Diameter/2
                // - Offset); port 4 faces -Y at X = Length/4 on the lower edge of the Diameter
                // body. Example: Length = 0.2, Diameter = 0.1 and Offset = 0.02 give Y = ±0.03 for
                // ports 2 and 3 and port 4 at (0.05, -0.05).
                m_Physical.Outputs["PNoz2"] = nozzle2;

                PipeNozzle nozzle3 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 3, new Position(parLength / 2, -parDiameter / 2 + parOffset, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["ObjNozz_" + x.ToString()] = nozzle3;

                x += 1;
                PipeNozzle nozzle4 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 4, new Position(parLength / 4, -parDiameter / 2, 0), new Vector(0, -1, 0), true, true);
                m_Physical.Outputs["ObjNozz_" + x.ToString()] = nozzle4;

                //INSULATION:
                //Use hubDia for insulation as well
                flangeCyl0Input1.Set(-parLength / 2, 0, 0);
                flangeCyl0Input2.Set(0, 0, 0);

                // The insulation covers the same two halves as the physical body, each with its
                // size argument grown by twice the insulation thickness.
                Projection3d insulatedCylinder = Graphics3D.CreateCylinder(flangeCyl0Input1, flangeCyl0Input2, (0.5 * hubDia) + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["InsulatedBody"] = insulatedCylinder;

                flangeCyl0Input1.Set(0, 0, 0);
                flangeCyl0Input2.Set(parLength / 2, 0, 0);

                Projection3d insulatedBody = Graphics3D.CreateCylinder(flangeCyl0Input1, flangeCyl0Input2, parDiameter + (2 * parInsulationThickness), true);
                // x restarts at 1 so the second-half insulation is InsFlangeBody_1; the increment
                // after it makes the port 1 face insulation InsFlangeBody_2.
                x = 1;
                m_Insulation.Outputs["InsFlangeBody_" + x.ToString()] = insulatedBody;
                x += 1;

                //InsPort2:
                if (!(UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0)) && (!UtilityFunctions.CompareDoubleEqualTo(flangeDiam1, 0)))
                {
                    // The port 1 face insulation is added only when flangeThick1 and flangeDiam1
                    // are both non-zero; it starts at nozzle 1, X = -Length/2, and runs
                    // flangeThick1 plus the insulation, -0.1 to -0.055 for Length = 0.2 and
                    // flangeThick1 = 0.02.
                    Position originPoint = new Position(-parLength / 2, 0, 0);
                    Position endPoint = new Position(-parLength / 2 + parInsulationThickness + flangeThick1, 0, 0);
                    Projection3d insPort1Cyl = Graphics3D.CreateCylinder(originPoint, endPoint, flangeDiam1 + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsFlangeBody_" + x.ToString()] = insPort1Cyl;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // Code for PDB 2992
        private void RunPDB2992(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                //Determine corrugated hub diameter
                double hubDia = (UtilityFunctions.CompareDoubleEqualTo(flangeDiam1, 0)) ? 2 * pipeDiam1 : flangeDiam1;

                // The body is one pipeDiam2 cylinder from nozzle 1 at -Length/2 to nozzle 2 at
                // +Length/2, stored with count 1 as FlangeBody_1.
                Position flangeCyl0Input1 = new Position(-parLength / 2, 0, 0);
                Position flangeCyl0Input2 = new Position(parLength / 2, 0, 0);

                Projection3d flangeBody = Graphics3D.CreateCylinder(flangeCyl0Input1, flangeCyl0Input2, pipeDiam2, true);
                int count = 1;
                m_Physical.Outputs["FlangeBody_" + count.ToString()] = flangeBody;

                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(-parLength / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //PLACING NOZZLES

                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(parLength / 2, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = nozzle2;

                // The hub insulation starts at the port 1 end and runs flangeThick1 plus the
                // insulation thickness.
                flangeCyl0Input1.Set(-parLength / 2, 0, 0);
                flangeCyl0Input2.Set(-parLength / 2 + flangeThick1 + parInsulationThickness, 0, 0);

                // Example: Length = 0.2, flangeThick1 = 0.02 and 0.025 insulation give a hub
                // insulation from -0.1 to -0.055, with hubDia plus twice the insulation as its
                // diameter; hubDia is used by no other solid here.
                Projection3d insulatedBody = Graphics3D.CreateCylinder(flangeCyl0Input1, flangeCyl0Input2, hubDia + (2 * parInsulationThickness), true);
                m_Insulation.Outputs["InsulatedBody"] = insulatedBody;

                flangeCyl0Input1.Set(-parLength / 2, 0, 0);
                flangeCyl0Input2.Set(parLength / 2, 0, 0);

                // The body insulation repeats the full body length with pipeDiam2 grown by twice
                // the insulation.
                Projection3d insulatedFlangeBody = Graphics3D.CreateCylinder(flangeCyl0Input1, flangeCyl0Input2, pipeDiam2 + (2 * parInsulationThickness), true);
                m_Insulation.Outputs["InsFlangeBody_" + count.ToString()] = insulatedFlangeBody;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // Code for PDB 2993
        private void RunPDB2993(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                //Determine corrugated hub diameter
                double hubDia = (UtilityFunctions.CompareDoubleEqualTo(flangeDiam1, 0)) ? 2 * pipeDiam1 : flangeDiam1;

                // d1 and d2 are the inside diameters of ports 1 and 2, indexed from zero, and half
                // their difference shifts the body and nozzle 2 down in Y while nozzle 1 stays on
                // the axis. Example: d1 = 0.1 and d2 = 0.08 give 0.01, so port 2's centre is at Y
                // = -0.01 and the lowest inside point of both ports is at Y = -0.05.
                double d1 = ((PipePortDef)pipingPart.PortDefinitions[0]).PipingInsideDiameter;
                double d2 = ((PipePortDef)pipingPart.PortDefinitions[1]).PipingInsideDiameter;
                double transOffset = (d1 - d2) / 2;

                Position flangeCyl0Input1 = new Position(-parLength / 2, -transOffset, 0);
                Position flangeCyl0Input2 = new Position(parLength / 2, -transOffset, 0);

                Projection3d flangeBody = Graphics3D.CreateCylinder(flangeCyl0Input1, flangeCyl0Input2, pipeDiam2, true);
                int count = 1;
                // The physical body key is FlangeBody1_1, while its insulation below is stored as
                // InsFlangeBody_1.
                m_Physical.Outputs["FlangeBody1_" + count.ToString()] = flangeBody;

                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(-parLength / 2, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //PLACING NOZZLES

                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(parLength / 2, -transOffset, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = nozzle2;

                // The hub insulation stays on the unshifted axis at nozzle 1, running from
                // -Length/2 for flangeThick1 plus the insulation thickness.
                flangeCyl0Input1.Set(-parLength / 2, 0, 0);
                flangeCyl0Input2.Set(-parLength / 2 + flangeThick1 + parInsulationThickness, 0, 0);

                Projection3d insulatedBody = Graphics3D.CreateCylinder(flangeCyl0Input1, flangeCyl0Input2, hubDia + (2 * parInsulationThickness), true);
                m_Insulation.Outputs["InsulatedBody"] = insulatedBody;

                // The body insulation takes the same -transOffset shift as the physical body.
                flangeCyl0Input1.Set(-parLength / 2, -transOffset, 0);
                flangeCyl0Input2.Set(parLength / 2, -transOffset, 0);

                Projection3d insulatedFlangeBody = Graphics3D.CreateCylinder(flangeCyl0Input1, flangeCyl0Input2, pipeDiam2 + (2 * parInsulationThickness), true);
                m_Insulation.Outputs["InsFlangeBody_" + count.ToString()] = insulatedFlangeBody;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //Code for Flange Weld PDB 3122 and 3123
        private void RunPDB3122_3123(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                // joint_type repeats the part data basis, which is 3122 or 3123 here since the
                // dispatcher sends no other value to this method.
                int joint_type = pipingPart.PartDataBasis;
                // The physical hub uses flangeDiam2 for the tip and pipeDiam2/2 as the far radius.
                double hubTip = flangeDiam2;
                double hubRadius = pipeDiam2 / 2;

                // pos1 and pos2 keep these values through the physical hub and the insulated hub,
                // and are moved only after both are built.
                Position pos1 = new Position(flangeThick1, 0, 0);
                Position pos2 = new Position(parLengthThroughHub, 0, 0);

                // 3122 draws a cone and 3123 a plain cylinder of diameter flangeDiam2.
                if (joint_type == 3122)
                {
                    // Example: flangeDiam2 = 0.15 and pipeDiam2 = 0.1 give radii of 0.075 at
                    // flangeThick1 and 0.05 at LengthThroughHub.
                    Cone3d hub = Graphics3D.CreateCone(pos1, pos2, hubTip / 2, hubRadius, true);
                    m_Physical.Outputs["ConicalHub"] = hub;
                }
                else
                {
                    // The 3123 cylinder has diameter flangeDiam2 and is stored under the key
                    // Cylindrical Hub, which contains a space.
                    Projection3d cylHub = Graphics3D.CreateCylinder(pos1, pos2, hubTip, true);
                    m_Physical.Outputs["Cylindrical Hub"] = cylHub;
                }

                // The flag is false for 3122 and true for 3123 and goes as the last argument of
                // both nozzle calls, the slot that carries willCalculateOffsets in the first
                // method.
                bool includeRotationOffset = (joint_type == 3122) ? false : true;

                //
                // Place Nozzle 1
                //
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), true, includeRotationOffset);
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //
                // Place Nozzle 2
                //
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(parLengthThroughHub, 0, 0), new Vector(1, 0, 0), true, includeRotationOffset);
                m_Physical.Outputs["PNoz2"] = nozzle2;

                //
                // Insulation of the body
                //
                double insDia = flangeDiam1 + (2 * parInsulationThickness);
                // Port 1 insulation covers flangeThick1 plus the insulation but is capped at
                // LengthThroughHub: 0.02 + 0.025 = 0.045 against a length of 0.1 stays 0.045.
                double insPort1Length = flangeThick1 + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(insPort1Length, parLengthThroughHub))
                {
                    insPort1Length = parLengthThroughHub;
                }
                // Reset for insulation: the far radius becomes flangeDiam2/2, not the pipeDiam2/2
                // used by the physical cone.
                hubTip = flangeDiam2;
                hubRadius = flangeDiam2 / 2;

                BusinessObject boInsulatedHubCone = null;
                // For 3122 both cone radii become flangeDiam2/2 plus the insulation, 0.1 for
                // flangeDiam2 = 0.15, and the 3123 cylinder gets diameter 0.2; both are stored
                // under ConicalHubIns.
                if (joint_type == 3122)
                {
                    boInsulatedHubCone = Graphics3D.CreateCone(pos1, pos2, hubTip / 2 + parInsulationThickness, hubRadius + parInsulationThickness, true);
                }
                else if (joint_type == 3123)
                {
                    boInsulatedHubCone = Graphics3D.CreateCylinder(pos1, pos2, hubTip + 2 * parInsulationThickness, true);
                }

                m_Insulation.Outputs["ConicalHubIns"] = boInsulatedHubCone;

                // The port 1 insulation body uses insDia, flangeDiam1 plus twice the insulation,
                // from X = 0 to insPort1Length.
                pos1.Set(0, 0, 0);
                pos2.Set(insPort1Length, 0, 0);
                Projection3d insulatedBody = Graphics3D.CreateCylinder(pos1, pos2, insDia, true);
                m_Insulation.Outputs["InsulatedBody"] = insulatedBody;

                //Insulation of Port 2 End(FlangeFace)
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, 1.0e-006))
                {
                    if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                    {
                        flangeThick2 = 0.0001;
                    }

                    // Port 2 insulation starts at nozzle 2 and runs back towards port 1; it needs
                    // flangeDiam2 above 1.0e-006, and a zero flangeThick2 is first raised to
                    // 0.0001.
                    pos1.Set(parLengthThroughHub, 0, 0);

                    // Example: LengthThroughHub = 0.1, flangeThick2 = 0.02, insulation 0.025 gives
                    // 0.055. A negative result clamps to 0.
                    double ins2Length = parLengthThroughHub - flangeThick2 - parInsulationThickness;

                    if (UtilityFunctions.CompareDoubleLessThan(ins2Length, 0))
                    {
                        ins2Length = 0;
                    }

                    pos2.Set(ins2Length, 0, 0);
                    Projection3d ins2Cyl = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam2 + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs["InsPort2"] = ins2Cyl;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //Code for Flange Weld PDB 3207
        private void RunPDB3207(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                // The cone takes 80% of the length past port 1 and a cylinder fills the rest.
                // Example: LengthThroughHub = 0.1, flangeThick1 = 0.02 gives a cone from 0.02 to
                // 0.084 and a cylinder from 0.084 to 0.1.
                double blendLength = 0.8 * (parLengthThroughHub - flangeThick1);
                // hubTip is the HubDiameter input as given: 0.12 gives a cone radius of 0.06 at
                // flangeThick1, changing to pipeDiam2/2 at the blend end, and a zero input gives a
                // zero radius there.
                double hubTip = parHubDiameter;
                double hubRadius = pipeDiam2 / 2;

                Position pos1 = new Position(flangeThick1, 0, 0);
                Position pos2 = new Position(flangeThick1 + blendLength, 0, 0);
                Cone3d hub = Graphics3D.CreateCone(pos1, pos2, hubTip / 2, hubRadius, true);
                m_Physical.Outputs["FlangeBody"] = hub;

                // The pipeDiam2 cylinder carries on from the cone's end to nozzle 2 at
                // LengthThroughHub, so the two pieces meet at flangeThick1 + blendLength.
                pos1.Set(flangeThick1 + blendLength, 0, 0);
                pos2.Set(parLengthThroughHub, 0, 0);
                Projection3d cyl = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam2, true);
                m_Physical.Outputs["FlangeBody2"] = cyl;

                //
                // Place Nozzle 1
                //
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //
                // Place Nozzle 2
                //
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(parLengthThroughHub, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = nozzle2;

                //
                // Insulation of the body
                //
                pos1.Set(flangeThick1, 0, 0);
                pos2.Set(flangeThick1 + blendLength, 0, 0);
                Cone3d insHub = Graphics3D.CreateCone(pos1, pos2, hubTip / 2 + parInsulationThickness, hubRadius + parInsulationThickness, true);
                m_Insulation.Outputs["InsulatedBody"] = insHub;

                pos1.Set(flangeThick1 + blendLength, 0, 0);
                pos2.Set(parLengthThroughHub, 0, 0);
                Projection3d insCyl = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam2 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["InsFlangeBody2"] = insCyl;

                pos1.Set(0, 0, 0);
                pos2.Set(flangeThick1, 0, 0);
                Projection3d insCylinder1 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam1 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["InsPort1"] = insCylinder1;

                //insulation on port2
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, 0.000001) && UtilityFunctions.CompareDoubleGreaterThan(flangeThick2, 0.000001))
                {
                    // Port 2 insulation needs flangeDiam2 and flangeThick2 above 1.0e-006. Its
                    // length is the smaller of flangeThick2 plus the insulation and
                    // LengthThroughHub, measured back from nozzle 2: 0.02 + 0.025 = 0.045 with a
                    // length of 0.1 covers 0.055 to 0.1.
                    double insPort2Length;
                    if (UtilityFunctions.CompareDoubleGreaterThan((flangeThick2 + parInsulationThickness), parLengthThroughHub))
                    {
                        insPort2Length = parLengthThroughHub;
                    }
                    else
                    {
                        insPort2Length = flangeThick2 + parInsulationThickness;
                    }

                    pos1.Set(parLengthThroughHub - insPort2Length, 0, 0);
                    pos2.Set(parLengthThroughHub, 0, 0);

                    Projection3d ins2Cylinder = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam2 + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsPort2"] = ins2Cylinder;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //Code for Flange Weld PDB 3208
        private void RunPDB3208(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                // Split of the hub length past flangeThick1: 25% cylinder, then a cone up to 50%,
                // then a cylinder. Example: flangeThick1 = 0.02, LengthThroughHub = 0.1 gives
                // breaks at 0.04 and 0.06.
                Position pos1 = new Position(flangeThick1, 0, 0);
                Position pos2 = new Position(flangeThick1 + 0.25 * (parLengthThroughHub - flangeThick1), 0, 0);
                // pipeDiam1 is used as the diameter of the first cylinder and as the cone's
                // start diameter.
                Projection3d hub = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam1, true);
                // The cone continues from the same pipeDiam1 as this cylinder, through hubOd2, to
                // pipeDiam2/2, and the last cylinder is pipeDiam2, so the profile has no step at
                // either join.
                m_Physical.Outputs["FlangeBody2"] = hub;

                double blendLength2 = 0.5 * (parLengthThroughHub - flangeThick1);
                double hubOd2 = pipeDiam1;
                pos1.Set(flangeThick1 + 0.25 * (parLengthThroughHub - flangeThick1), 0, 0);
                pos2.Set(flangeThick1 + blendLength2, 0, 0);

                Cone3d cone1 = Graphics3D.CreateCone(pos1, pos2, hubOd2 / 2, pipeDiam2 / 2, true);
                m_Physical.Outputs["FlangeBody3"] = cone1;

                pos1.Set(flangeThick1 + blendLength2, 0, 0);
                pos2.Set(parLengthThroughHub, 0, 0);
                Projection3d cyl1 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam2, true);
                m_Physical.Outputs["FlangeBody4"] = cyl1;

                //
                // Place Nozzle 1
                //
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //
                // Place Nozzle 2
                //
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(parLengthThroughHub, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = nozzle2;

                //
                // Insulation of the body
                //
                pos1.Set(flangeThick1, 0, 0);
                pos2.Set(flangeThick1 + 0.25 * (parLengthThroughHub - flangeThick1), 0, 0);
                Projection3d insHub = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam1 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["InsulatedBody"] = insHub;

                pos1.Set(flangeThick1 + 0.25 * (parLengthThroughHub - flangeThick1), 0, 0);
                pos2.Set(flangeThick1 + blendLength2, 0, 0);
                Cone3d insCone2 = Graphics3D.CreateCone(pos1, pos2, hubOd2 / 2 + parInsulationThickness, pipeDiam2 / 2 + parInsulationThickness, true);
                m_Insulation.Outputs["InsFlangeBody2"] = insCone2;

                pos1.Set(flangeThick1 + blendLength2, 0, 0);
                pos2.Set(parLengthThroughHub, 0, 0);
                Projection3d insCylinder1 = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam2 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["InsFlangeBody3"] = insCylinder1;

                //Insulation on port1
                double insPortLength;
                if (UtilityFunctions.CompareDoubleGreaterThan((flangeThick1 + parInsulationThickness), parLengthThroughHub))
                {
                    insPortLength = parLengthThroughHub;
                }
                else
                {
                    insPortLength = flangeThick1 + parInsulationThickness;
                }

                pos1.Set(0, 0, 0);
                pos2.Set(insPortLength, 0, 0);
                Projection3d insCylinder2 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam1 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["InsPort1"] = insCylinder2;

                //insulation on port2
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, 0.000001) && UtilityFunctions.CompareDoubleGreaterThan(flangeThick2, 0.000001))
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan((flangeThick2 + parInsulationThickness), parLengthThroughHub))
                    {
                        insPortLength = parLengthThroughHub;
                    }
                    else
                    {
                        insPortLength = flangeThick2 + parInsulationThickness;
                    }

                    // The port 2 cylinder ends at nozzle 2 and starts insPortLength before it.
                    pos1.Set(parLengthThroughHub - insPortLength, 0, 0);
                    pos2.Set(parLengthThroughHub, 0, 0);
                    Projection3d insCylinder3 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam2 + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsPort2"] = insCylinder3;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //Code for Flange Weld PDB 3209
        private void RunPDB3209(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                // Split: 10% cylinder, 80% cone, then a cylinder from 90%. Example: flangeThick1 =
                // 0.02, LengthThroughHub = 0.1 gives breaks at 0.028 and 0.092.
                Position pos1 = new Position(flangeThick1, 0, 0);
                Position pos2 = new Position(flangeThick1 + 0.1 * (parLengthThroughHub - flangeThick1), 0, 0);
                // The pieces step from pipeDiam1 to pipeDiam2: the first cylinder is pipeDiam1,
                // the cone goes from pipeDiam1/2 to pipeDiam2/2, and the last cylinder is
                // pipeDiam2.
                Projection3d hub = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam1, true);
                m_Physical.Outputs["FlangeBody2"] = hub;

                double blendLength2 = 0.8 * (parLengthThroughHub - flangeThick1);
                pos1.Set(flangeThick1 + 0.1 * (parLengthThroughHub - flangeThick1), 0, 0);
                // The cone starts at 10% and runs for 80%, ending at 90% of the length past
                // flangeThick1, which is where the last cylinder starts; with the earlier numbers,
                // 0.028 + 0.064 = 0.092.
                pos2.Set(pos1.X + blendLength2, 0, 0);
                Cone3d cone = Graphics3D.CreateCone(pos1, pos2, pipeDiam1 / 2, pipeDiam2 / 2, true);
                m_Physical.Outputs["FlangeBody3"] = cone;

                pos1.Set(flangeThick1 + 0.9 * (parLengthThroughHub - flangeThick1), 0, 0);
                pos2.Set(parLengthThroughHub, 0, 0);
                hub = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam2, true);
                m_Physical.Outputs["FlangeBody4"] = hub;

                //
                // Place Nozzle 1
                //
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz1"] = nozzle1;

                //
                // Place Nozzle 2
                //
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(parLengthThroughHub, 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = nozzle2;

                //
                // Insulation of the body
                //
                pos1.Set(flangeThick1, 0, 0);
                pos2.Set(flangeThick1 + 0.1 * (parLengthThroughHub - flangeThick1), 0, 0);
                Projection3d insHub = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam1 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["InsulatedBody"] = insHub;

                // Each insulation piece starts from the previous pos2, copied into pos1 before
                // pos2 moves; swapping those two Set calls would make a piece start at its own
                // end.
                pos1.Set(pos2.X, pos2.Y, pos2.Z);
                pos2.Set(pos1.X + blendLength2, pos1.Y, pos1.Z);
                Cone3d insCone2 = Graphics3D.CreateCone(pos1, pos2, pipeDiam1 / 2 + parInsulationThickness, pipeDiam2 / 2 + parInsulationThickness, true);
                m_Insulation.Outputs["InsFlangeBody2"] = insCone2;

                pos1.Set(pos2.X, pos2.Y, pos2.Z);
                pos2.Set(parLengthThroughHub, 0, 0);
                insHub = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam2 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["InsFlangeBody3"] = insHub;

                // Port 1 insulation length is flangeThick1 plus the insulation, capped at
                // LengthThroughHub; the same variable is then reused for port 2.
                double insPortLength;
                if (UtilityFunctions.CompareDoubleGreaterThan((flangeThick1 + parInsulationThickness), parLengthThroughHub))
                {
                    insPortLength = parLengthThroughHub;
                }
                else
                {
                    insPortLength = flangeThick1 + parInsulationThickness;
                }

                //Insulation on port1
                pos1.Set(0, 0, 0);
                pos2.Set(insPortLength, 0, 0);
                Projection3d insCylinder1 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam1 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs["InsPort1"] = insCylinder1;


                //Insulation on port2
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, 0.000001) && UtilityFunctions.CompareDoubleGreaterThan(flangeThick2, 0.000001))
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan((flangeThick2 + parInsulationThickness), parLengthThroughHub))
                    {
                        insPortLength = parLengthThroughHub;
                    }
                    else
                    {
                        insPortLength = flangeThick2 + parInsulationThickness;
                    }

                    pos1.Set(parLengthThroughHub - insPortLength, 0, 0);
                    pos2.Set(parLengthThroughHub, 0, 0);
                    Projection3d insCylinder2 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam2 + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs["InsPort2"] = insCylinder2;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //Code for Flange Weld PDB 3417
        private void RunPDB3417(SP3DConnection connection, PipeComponent pipingPart)
        {
            try
            {
                double pipeDiam1 = 0, flangeDiam1 = 0, flangeThick1 = 0, cptOffset1 = 0, depth1 = 0, pipeDiam2 = 0, flangeDiam2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0;

                // FacetoFace is passed to CheckParameterForZeroValues before any geometry is
                // built, because the body length and nozzle 2's X both come from it.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                UtilityFunctions.GetPipingPortData(1, (Part)pipingPart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, (Part)pipingPart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                //Create the Flat Flange With No Taper Hub                
               Position pos1 = new Position(0, 0, 0);
               Position pos2 = new Position(parFacetoFace, 0, 0);
               // One cylinder with diameter pipeDiam1 covers the whole face-to-face length.
               // The same positions are reused for its insulation.
               Projection3d bodyCyl = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam1, true);
               m_Physical.Outputs["FlangeBody"] = bodyCyl;

               //Insulation of the body          
               bodyCyl = Graphics3D.CreateCylinder(pos1, pos2, pipeDiam1 + (2 * parInsulationThickness), true);
               m_Insulation.Outputs["InsulatedBody"] = bodyCyl;

               //
               // Place Nozzle 1
               //
               PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), true, true);
               m_Physical.Outputs["PNoz1"] = nozzle1;

               //
               // Place Nozzle 2
               //
               PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle((Part)pipingPart, connection, false, 2, new Position(parFacetoFace, 0, 0), new Vector(1, 0, 0), true, true);
               m_Physical.Outputs["PNoz2"] = nozzle2;

               // Insulation on Port1

               if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick1, 0.000001) && UtilityFunctions.CompareDoubleGreaterThan(flangeDiam1, 0.000001))
               {
                   // Drawn only when flangeThick1 and flangeDiam1 both exceed 1.0e-006. Example:
                   // flangeThick1 = 0.02 and 0.025 give 0.045, which Min keeps below FacetoFace =
                   // 0.05, so the tube covers 0 to 0.045 at flangeDiam1 plus twice the insulation.
                   double insTubeLength = flangeThick1 + parInsulationThickness;
                   insTubeLength = System.Math.Min(insTubeLength, parFacetoFace);

                   pos1.Set(0, 0, 0);
                   pos2.Set(insTubeLength, 0, 0);

                   Projection3d insTube1 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam1 + 2 * parInsulationThickness, true);
                   m_Insulation.Outputs["InsPort1"] = insTube1;
               }

               //insulation of port 2
               if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick2, 0.000001) && UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, 0.000001))
               {
                   // Mirrors port 1 from the port 2 face. Example: FacetoFace = 0.05, flangeThick2
                   // = 0.03, insulation 0.025 caps at 0.05, so the tube reaches X = 0.
                   double insTubeLength = flangeThick2 + parInsulationThickness;
                   insTubeLength = System.Math.Min(insTubeLength, parFacetoFace);

                   pos1.Set(parFacetoFace, 0, 0);
                   pos2.Set(parFacetoFace - insTubeLength, 0, 0);

                   Projection3d insTube2 = Graphics3D.CreateCylinder(pos1, pos2, flangeDiam2 + 2 * parInsulationThickness, true);
                   m_Insulation.Outputs["InsPort2"] = insTube2;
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
