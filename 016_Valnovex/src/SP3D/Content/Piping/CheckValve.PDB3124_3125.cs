/*
 * Two layouts of a check valve with four ports are built here, each as a separate method of the
 * same partial class; each builds a physical aspect and an insulation aspect. Each method reads
 * port data for ports 1 to 4, adds solids and four pipe nozzles to m_Physical, then adds larger
 * solids to m_Insulation, each grown by parInsulationThickness. Both read the parameter fields
 * parFacetoFace, parWidth, parHeightFrmValCen, the jacket offsets and parInsulationThickness, and
 * both may overwrite parWidth. The run lies along X with ports 1 and 2 at minus and plus half the
 * face-to-face, the top rises along +Y, port 4 points down -Y, and port 3 points along +Z.
 */
using System;

using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Common.Middle.Services;
namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Custom symbol to create physical aspect for Check Valve with 4 Ports and Jackets.
    /// </summary>
    public partial class CheckValve : CustomSymbolDefinition
    {
        #region PDB_3_124

        /// <summary>
        /// Builds the layout with a stem, two stacked boxes on top, and a jacket inlet placed along
        /// X by parXOffJacketInlet.
        /// </summary>
        private void RunPDB3124(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Only FacetoFace is checked because every X coordinate here, and the default
                // width, derive from it.
                string[] paramsToCheck = { "FacetoFace" };
                UtilityFunctions.CheckParameterForZeroValues(this, paramsToCheck);

                // A zero width is replaced by a fixed share of face-to-face, written back into the
                // field. For example, a FacetoFace of 0.5 gives a width of 0.3.
                if (UtilityFunctions.CompareDoubleEqualTo(parWidth, 0))
                {
                    parWidth = 0.6 * parFacetoFace;
                }

                // The stem diameter follows the width. A width of 0.3 gives a stem 0.225 across.
                double outDiameter2 = 0.75 * parWidth;

                // Index 0 to 3 of each array holds the data of ports 1 to 4, filled by the four
                // calls below.
                double[] pipeDiam = new double[4];
                double[] flangeThick = new double[4];
                double[] flangeDiam = new double[4];
                double[] cptOffset = new double[4];
                double[] depth = new double[4];

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1], true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam[2], ref flangeThick[2], ref flangeDiam[2], ref cptOffset[2], ref depth[2], true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam[3], ref flangeThick[3], ref flangeDiam[3], ref cptOffset[3], ref depth[3], true);

                //Output No - 01
                Position basePos = new Position(-1 * parFacetoFace / 2, 0, 0);
                // The body is a cylinder between the two end port faces, sized by port 1's pipe
                // diameter alone.
                Position offsetPos = new Position(parFacetoFace / 2, 0, 0);

                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(basePos, offsetPos, pipeDiam[0], true) as object);

                //Output No - 02
                basePos.Set(0, 0.75 * parHeightFrmValCen, 0);
                // The stem runs from three quarters of the height down to the bottom of the body
                // at minus half of port 1's pipe diameter, so it crosses the whole body.
                offsetPos.Set(0, -1 * pipeDiam[0] / 2, 0);

                m_Physical.Outputs.Add("Output2", Graphics3D.CreateCylinder(basePos, offsetPos, outDiameter2, true) as object);

                //Output No - 03
                basePos.Set(-parWidth / 2, 0.75 * parHeightFrmValCen, -parWidth / 2);
                // This box is width by width in plan, centred on the Y axis, and spans Y from 0.75
                // to 0.85 of the height.
                offsetPos.Set(parWidth / 2, 0.85 * parHeightFrmValCen, parWidth / 2);

                m_Physical.Outputs.Add("Output3", Graphics3D.CreateBox(basePos, offsetPos) as object);

                //Output No - 04
                basePos.Set(-parWidth / 2, 0.8501 * parHeightFrmValCen, -parWidth / 2);
                offsetPos.Set(parWidth / 2, parHeightFrmValCen, parWidth / 2);

                m_Physical.Outputs.Add("Output4", Graphics3D.CreateBox(basePos, offsetPos) as object);

                //Output No - 05
                double cylinderDiameter = Math.Max(flangeDiam[3], pipeDiam[3]);
                // The outlet jacket stub runs straight down from the origin to the port 4 face.
                // Its diameter is the larger of port 4's flange and pipe diameters, so unflanged
                // ports still get a solid.
                basePos.Set(0, 0, 0);
                offsetPos.Set(0, -1 * parYOffJacketOutlet, 0);

                m_Physical.Outputs.Add("Output5", Graphics3D.CreateCylinder(basePos, offsetPos, cylinderDiameter, true) as object);

                //Output No - 06
                cylinderDiameter = Math.Max(flangeDiam[2], pipeDiam[2]);
                // The inlet jacket stub sits at an X measured from the port 1 face by
                // parXOffJacketInlet and runs along +Z to parZOffJacketInlet.
                basePos.Set(-0.5 * parFacetoFace + parXOffJacketInlet, 0, 0);
                offsetPos.Set(-0.5 * parFacetoFace + parXOffJacketInlet, 0, parZOffJacketInlet);

                m_Physical.Outputs.Add("Output6", Graphics3D.CreateCylinder(basePos, offsetPos, cylinderDiameter, true) as object);

                //creating Nozzles
                Position nozzlePosition = new Position(-1 * parFacetoFace / 2, 0, 0);

                //Creating Nozzle one
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, nozzlePosition,
                    new Vector(-1, 0, 0), true, true));

                // Creating Nozzle Two
                nozzlePosition.Set(parFacetoFace / 2, 0, 0);
                // Each nozzle sits at the end of the matching solid and points outward along that
                // solid's axis.
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, nozzlePosition,
                    new Vector(1, 0, 0), true, true));

                // This position must match the far end of Output6, or the port 3 nozzle will float
                // off its stub.
                nozzlePosition.Set(-0.5 * parFacetoFace + parXOffJacketInlet, 0, parZOffJacketInlet);
                m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, nozzlePosition,
                    new Vector(0, 0, 1), true, true));

                // This position must match the lower end of Output5, which is the port 4 face.
                nozzlePosition.Set(0, -1 * parYOffJacketOutlet, 0);
                m_Physical.Outputs.Add("PNoz4", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, nozzlePosition,
                    new Vector(0, -1, 0), true, true));

                //Insulated Body
                basePos.Set(-parFacetoFace / 2, 0, 0);
                offsetPos.Set(parFacetoFace / 2, 0, 0);

                // Every insulation solid adds twice the insulation thickness to the diameter of
                // its physical solid, one thickness on each side.
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(basePos, offsetPos, pipeDiam[0] + 2 * parInsulationThickness, true) as object);

                //Insulated Body Ins-Out-02
                basePos.Set(0, 0.75 * parHeightFrmValCen, 0);
                // The insulated stem reaches one insulation thickness below the body. If that
                // point falls below the outlet face, it is cut back to the face. For example, with
                // a pipe diameter of 0.1, a thickness of 0.05 and an outlet offset of 0.08, the
                // point 0.1 is greater than 0.08, so the stem ends at -0.08.
                offsetPos.Set(0, -1 * pipeDiam[0] / 2 - parInsulationThickness, 0);

                if (UtilityFunctions.CompareDoubleGreaterThan((pipeDiam[0] / 2 + parInsulationThickness), parYOffJacketOutlet))
                {
                    offsetPos.Set(0, -parYOffJacketOutlet, 0);
                }

                // The insulated stem's diameter is capped at the face-to-face length. For example,
                // a stem of 0.225 with a thickness of 0.05 gives 0.325, which stays under a
                // FacetoFace of 0.5.
                double insDiameter = Math.Min(outDiameter2 + 2 * parInsulationThickness, parFacetoFace);

                m_Insulation.Outputs.Add("InsOutput2", Graphics3D.CreateCylinder(basePos, offsetPos, insDiameter, true) as object);

                //Insulated Body Ins-Out-03
                basePos.Set(-parWidth / 2 - parInsulationThickness, 0.75 * parHeightFrmValCen - parInsulationThickness, -parWidth / 2 - parInsulationThickness);
                // One box covers both physical boxes and the gap between them, grown by the
                // thickness on every side.
                offsetPos.Set(parWidth / 2 + parInsulationThickness, parHeightFrmValCen + parInsulationThickness, parWidth / 2 + parInsulationThickness);

                m_Insulation.Outputs.Add("InsOutput3", Graphics3D.CreateBox(basePos, offsetPos) as object);

                //Insulated Body Ins-Out-04 and Ins-Out-05
                cylinderDiameter = Math.Max(flangeDiam[3], pipeDiam[3]);
                basePos.Set(0, 0, 0);
                // The stub is grown only in diameter, not in length, so its insulation ends flush
                // with the port 4 face.
                offsetPos.Set(0, -1 * parYOffJacketOutlet, 0);

                m_Insulation.Outputs.Add("InsOutput4", Graphics3D.CreateCylinder(basePos, offsetPos, cylinderDiameter + 2 * parInsulationThickness, true) as object);

                cylinderDiameter = Math.Max(flangeDiam[2], pipeDiam[2]);
                basePos.Set(-0.5 * parFacetoFace + parXOffJacketInlet, 0, 0);
                // Like the outlet stub, this insulation ends flush with the port 3 face.
                offsetPos.Set(-0.5 * parFacetoFace + parXOffJacketInlet, 0, parZOffJacketInlet);

                m_Insulation.Outputs.Add("InsOutput5", Graphics3D.CreateCylinder(basePos, offsetPos, cylinderDiameter + 2 * parInsulationThickness, true) as object);

                //Insulated Body Ins-Out-06
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeDiam[0], 0))
                {
                    // Runs only when port 1 has a flange diameter. It covers the flange from the
                    // face inward by the flange thickness plus one insulation thickness.
                    basePos.Set(-parFacetoFace / 2, 0, 0);
                    offsetPos.Set(-parFacetoFace / 2 + flangeThick[0] + parInsulationThickness, 0, 0);

                    m_Insulation.Outputs.Add("InsOutput6", Graphics3D.CreateCylinder(basePos, offsetPos, flangeDiam[0] + 2 * parInsulationThickness, true) as object);
                }

                //Insulated Body Ins-Out-07
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeDiam[1], 0))
                {
                    // Mirrors the port 1 flange insulation at port 2, running from the port 2 face
                    // back in -X.
                    basePos.Set(parFacetoFace / 2, 0, 0);
                    offsetPos.Set(parFacetoFace / 2 - flangeThick[1] - parInsulationThickness, 0, 0);

                    m_Insulation.Outputs.Add("InsOutput7", Graphics3D.CreateCylinder(basePos, offsetPos, flangeDiam[1] + 2 * parInsulationThickness, true) as object);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region PDB_3_125
        /// <summary>
        /// Builds the layout with one wide stem, one box on top, and a jacket inlet placed on the Y
        /// axis by parYOffJacketInlet. parXOffJacketInlet is not used here.
        /// </summary>
        private void RunPDB3125(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                string[] paramsToCheck = { "FacetoFace" };
                UtilityFunctions.CheckParameterForZeroValues(this, paramsToCheck);

                // A zero width becomes 0.65 of face-to-face. For example, a FacetoFace of 0.4
                // gives a width of 0.26.
                if (UtilityFunctions.CompareDoubleEqualTo(parWidth, 0))
                {
                    parWidth = 0.65 * parFacetoFace;
                }

                // Here the stem is wider than the box, at 1.2 of the width. A width of 0.26 gives
                // 0.312.
                double outDiameter2 = 1.2 * parWidth;

                double[] pipeDiam = new double[4];
                double[] flangeThick = new double[4];
                double[] flangeDiam = new double[4];
                double[] cptOffset = new double[4];
                double[] depth = new double[4];

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1], true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam[2], ref flangeThick[2], ref flangeDiam[2], ref cptOffset[2], ref depth[2], true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam[3], ref flangeThick[3], ref flangeDiam[3], ref cptOffset[3], ref depth[3], true);

                //Output No - 01
                Position basePos = new Position(-1 * parFacetoFace / 2, 0, 0);
                Position offsetPos = new Position(parFacetoFace / 2, 0, 0);

                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(basePos, offsetPos, pipeDiam[0], true) as object);

                //Output No - 02
                basePos.Set(0, 0.8 * parHeightFrmValCen, 0);
                // The stem runs from 0.8 of the height down to three quarters of the outlet
                // offset. Output5 then carries the last quarter down to the port 4 face.
                offsetPos.Set(0, -0.75 * parYOffJacketOutlet, 0);

                m_Physical.Outputs.Add("Output2", Graphics3D.CreateCylinder(basePos, offsetPos, outDiameter2, true) as object);

                //Output No - 03
                basePos.Set(-parWidth / 2, 0.8 * parHeightFrmValCen, -parWidth / 2);
                // The single box fills the top from 0.8 of the height to the full height, over the
                // stem's upper end.
                offsetPos.Set(parWidth / 2, parHeightFrmValCen, parWidth / 2);

                m_Physical.Outputs.Add("Output3", Graphics3D.CreateBox(basePos, offsetPos) as object);

                //Output No - 04 - Projosed nozzle 3
                basePos.Set(0, parYOffJacketInlet, 0);
                // The inlet stub leaves the Y axis at parYOffJacketInlet and runs along +Z. Its
                // diameter is the larger of port 3's pipe and flange diameters.
                offsetPos.Set(0, parYOffJacketInlet, parZOffJacketInlet);

                m_Physical.Outputs.Add("Output4", Graphics3D.CreateCylinder(basePos, offsetPos, Math.Max(pipeDiam[2], flangeDiam[2]), true) as object);

                //Output No - 05 - Proposed nozzle 4
                basePos.Set(0, -0.75 * parYOffJacketOutlet, 0);
                // This stub starts where the stem ends, at 0.75 of the outlet offset, so the two
                // solids meet end to end.
                offsetPos.Set(0, -parYOffJacketOutlet, 0);

                m_Physical.Outputs.Add("Output5", Graphics3D.CreateCylinder(basePos, offsetPos, Math.Max(pipeDiam[3], flangeDiam[3]), true) as object);

                //creating Nozzles
                Position nozzlePosition = new Position(-1 * parFacetoFace / 2, 0, 0);

                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, nozzlePosition,
                    new Vector(-1, 0, 0), true, true));

                nozzlePosition.Set(parFacetoFace / 2, 0, 0);
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, nozzlePosition,
                    new Vector(1, 0, 0), true, true));

                // Matches the +Z end of Output4. Moving either one alone separates the nozzle from
                // its stub.
                nozzlePosition.Set(0, parYOffJacketInlet, parZOffJacketInlet);
                m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, nozzlePosition,
                    new Vector(0, 0, 1), true, true));

                // Matches the lower end of Output5 at the port 4 face.
                nozzlePosition.Set(0, -1 * parYOffJacketOutlet, 0);
                m_Physical.Outputs.Add("PNoz4", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, nozzlePosition,
                    new Vector(0, -1, 0), true, true));

                //Insulated Body
                basePos.Set(-parFacetoFace / 2, 0, 0);
                offsetPos.Set(parFacetoFace / 2, 0, 0);

                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(basePos, offsetPos, pipeDiam[0] + 2 * parInsulationThickness, true) as object);

                //Insulated Body Ins-Out-02
                basePos.Set(0, 0.8 * parHeightFrmValCen + parInsulationThickness, 0);
                // Unlike the first layout, the insulated stem is extended by one thickness at both
                // ends with no cut-back. Its diameter is still capped at face-to-face below.
                offsetPos.Set(0, -0.75 * parYOffJacketOutlet - parInsulationThickness, 0);

                double insDiameter = Math.Min(outDiameter2 + 2 * parInsulationThickness, parFacetoFace);

                m_Insulation.Outputs.Add("InsOutput2", Graphics3D.CreateCylinder(basePos, offsetPos, insDiameter, true) as object);

                //Insulated Body Ins-Out-03
                basePos.Set(-parWidth / 2 - parInsulationThickness, 0.8 * parHeightFrmValCen - parInsulationThickness, -parWidth / 2 - parInsulationThickness);
                // The box insulation starts one thickness below 0.8 of the height and ends one
                // thickness above the top.
                offsetPos.Set(parWidth / 2 + parInsulationThickness, parHeightFrmValCen + parInsulationThickness, parWidth / 2 + parInsulationThickness);

                m_Insulation.Outputs.Add("InsOutput3", Graphics3D.CreateBox(basePos, offsetPos) as object);

                //Insulated Body Ins-Out-04 and Ins-Out-05
                double cylinderDiameter = Math.Max(pipeDiam[2], flangeDiam[2]);
                // As in the physical aspect, the inlet stub insulation starts on the Y axis and
                // ends flush with the port 3 face.
                basePos.Set(0, parYOffJacketInlet, 0);
                offsetPos.Set(0, parYOffJacketInlet, parZOffJacketInlet);

                m_Insulation.Outputs.Add("InsOutput4", Graphics3D.CreateCylinder(basePos, offsetPos, cylinderDiameter + 2 * parInsulationThickness, true) as object);

                cylinderDiameter = Math.Max(pipeDiam[3], flangeDiam[3]);
                // The outlet stub insulation covers only the lower quarter of the outlet offset;
                // the upper part is inside the insulated stem.
                basePos.Set(0, -0.75 * parYOffJacketOutlet, 0);
                offsetPos.Set(0, -1 * parYOffJacketOutlet, 0);

                m_Insulation.Outputs.Add("InsOutput5", Graphics3D.CreateCylinder(basePos, offsetPos, cylinderDiameter + 2 * parInsulationThickness, true) as object);

                //Insulated Body Ins-Out-06
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeDiam[0], 0))
                {
                    // Runs only for a flanged port 1. It covers the flange thickness plus one
                    // insulation thickness inward from the face.
                    basePos.Set(-parFacetoFace / 2, 0, 0);
                    offsetPos.Set(-parFacetoFace / 2 + flangeThick[0] + parInsulationThickness, 0, 0);

                    m_Insulation.Outputs.Add("InsOutput6", Graphics3D.CreateCylinder(basePos, offsetPos, flangeDiam[0] + 2 * parInsulationThickness, true) as object);
                }

                //Insulated Body Ins-Out-07
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeDiam[1], 0))
                {
                    // Same as above for a flanged port 2, measured back from the +X face.
                    basePos.Set(parFacetoFace / 2, 0, 0);
                    offsetPos.Set(parFacetoFace / 2 - flangeThick[1] - parInsulationThickness, 0, 0);

                    m_Insulation.Outputs.Add("InsOutput7", Graphics3D.CreateCylinder(basePos, offsetPos, flangeDiam[1] + 2 * parInsulationThickness, true) as object);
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
