/*
 * Generates the physical and insulation geometry of a tee for part data bases 833, 834, 835, 854,
 * 855 and 856. That geometry has a straight run, a curved third branch in the XY plane and one or
 * two outlets along Z. Bases 833/854 have an upward outlet only, 834/855 a downward one only, and
 * 835/856 both. The method reads port dimensions, turns seat dimensions into face dimensions for
 * the 85x bases, then builds the curved branch, the elliptical-to-round outlet transitions, the
 * nozzles and finally the insulation cylinders. Port 1 data is written into class-level fields
 * (pipeDiam, flangeThick, flangeDiam, cptOffset, depth) shared across the partial class, and the
 * par* dimension fields are read as already populated.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class Tee : CustomSymbolDefinition
    {
        private void RunPDB833_834_835_854_855_856(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // partDataBasis selects the variant: it decides which ports are read, whether seat
                // dimensions are converted, and which outlets, nozzles and insulation pieces get
                // built.
                int partDataBasis = pipeComponent.PartDataBasis;
                double flangeDiam5 = 0, flangeThick5 = 0, cptOffset4 = 0;
                double value5, value4;
                double pipeDiam2 = 0, flangeThick2 = 0, flangeDiam2 = 0, cptOffset2 = 0, depth2 = 0;
                double pipeDiam3 = 0, flangeThick3 = 0, flangeDiam3 = 0, cptOffset3 = 0, depth3 = 0;
                double pipeDiam4 = 0, flangeThick4 = 0, flangeDiam4 = 0, depth4 = 0;
                double pipeDiam5 = 0;
                // Port 1 values go into class fields rather than locals, so the rest of this
                // method reads pipeDiam, flangeThick, flangeDiam and depth directly from the
                // instance.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
                UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam4, ref flangeThick4, ref flangeDiam4, ref cptOffset4, ref depth4, true);
                // Only the two-outlet bases read a port 5, so for the others pipeDiam5,
                // flangeThick5 and flangeDiam5 stay zero and the port-5 flange insulation further
                // down is skipped.
                if (partDataBasis == 835 || partDataBasis == 856)
                {
                    UtilityFunctions.GetPipingPortData(5, pipeComponent, ref pipeDiam5, ref flangeThick5, ref flangeDiam5, ref cptOffset, ref depth4, true);
                }
                // For 854–856 each face distance is the seat distance plus the depth of the
                // matching port. For example, seat1-to-center 0.2 with depth 0.03 gives
                // face1-to-center 0.23, and seat1-to-seat2 0.4 with depths 0.03 and 0.03 gives
                // face-to-face 0.46.
                if (partDataBasis == 854 || partDataBasis == 855 || partDataBasis == 856)
                {
                    this.parFace1toCenter = this.parSeat1toCenter + depth;
                    this.parFacetoFace = this.parSeat1toSeat2 + depth + depth2;
                    this.parFace3toCenter = this.parSeat3toCenter + depth3;
                    this.parOutFacetoCenter = this.parOutSeattoCenter + depth4;
                }
                // value4 places the starting circle at (-value4,0,0) and value5 places the
                // revolution centre at (-value5,value5,0), so while they are equal the circle sits
                // exactly value5 from the axis. For example, face3 0.3 and depth3 0.05 give a
                // circle at (-0.25,0,0) swept about a Z axis through (-0.25,0.25,0), a bend radius
                // of 0.25.
                value5 = (this.parFace3toCenter - depth3);
                value4 = (this.parFace3toCenter - depth3);
                Circle3d circleBottomPort3Accessory4 = Graphics3D.CreateCircle(new Position(-value4, 0, 0), new Vector(-1, 0, 0), pipeDiam3 / 2);
                // Insulated diameter is the pipe diameter plus the insulation on both sides; e.g.
                // 0.1 with 0.025 insulation gives 0.15, a radius of 0.075.
                double value3p = pipeDiam3 + 2 * this.parInsulationThickness;
                Circle3d circleInsBottomPort3Accessory4 = Graphics3D.CreateCircle(new Position(-value4, 0, 0), new Vector(-1, 0, 0), value3p / 2);
                Position centerTopPort3Accessory4 = new Position(-value5, value5, 0);
                Vector upPort3Accessory4 = new Vector(0, 0, 1);
                Revolution3d revolutionPort3Accessory4 = Graphics3D.CreateRevolution(circleBottomPort3Accessory4, upPort3Accessory4, centerTopPort3Accessory4, this.parAngle, true);
                Revolution3d insRevolutionPort3Accessory4 = Graphics3D.CreateRevolution(circleInsBottomPort3Accessory4, upPort3Accessory4, centerTopPort3Accessory4, this.parAngle, true);
                // k suffixes output names so each name is unique within its own collection;
                // physical and insulation are separate collections, so both can hold "CurSur_1".
                int k = 1;
                m_Physical.Outputs.Add("CurSur_" + k, revolutionPort3Accessory4);
                m_Insulation.Outputs.Add("CurSur_" + k, insRevolutionPort3Accessory4);
                // ellRatio is 0.5/0.7, about 0.714, and is passed as the ratio for every physical
                // outlet ellipse.
                double ellRatio = 0.5 / 0.7;
                k = 1;
                // Each outlet is a ruled surface from an ellipse in the Z=0 plane, centred 0.2
                // port-4 diameters before the outlet axis along X, to a port-4-sized circle at 70%
                // of the outlet distance; the remaining 30% is covered by the nozzle length and
                // the insulation cylinder further down.
                if (partDataBasis == 833 || partDataBasis == 854)
                {
                    Ellipse3d ellPort2 = Graphics3D.CreateEllipse(new Position(this.parOutOffsetPort1 - parFace1toCenter - 0.2 * pipeDiam4, 0, 0), new Vector(0, 0, -1), new Vector(this.parOutOffsetPort1 - parFace1toCenter + 0.7 * pipeDiam4, 0, 0), ellRatio);
                    Circle3d circleBranch = Graphics3D.CreateCircle(new Position(this.parOutOffsetPort1 - parFace1toCenter, 0, 0.7 * parOutFacetoCenter), new Vector(0, 0, 1), pipeDiam4 / 2);
                    Ruled3d objCurBranch = Graphics3D.CreateRuledSurface(ellPort2, circleBranch, true);
                    m_Physical.Outputs.Add("ObjCur_" + k, objCurBranch);
                }
                else if (partDataBasis == 834 || partDataBasis == 855)
                {
                    // The downward variant mirrors the upward one: the ellipse normal becomes +Z,
                    // its axis vector is negated, and the circle sits at -0.7 of the outlet
                    // distance facing -Z.
                    Ellipse3d ellPort2UpDwn = Graphics3D.CreateEllipse(new Position(this.parOutOffsetPort1 - parFace1toCenter - 0.2 * pipeDiam4, 0, 0), new Vector(0, 0, 1), new Vector(-(this.parOutOffsetPort1 - parFace1toCenter + 0.7 * pipeDiam4), 0, 0), ellRatio);
                    Circle3d circleBranchDwn = Graphics3D.CreateCircle(new Position(this.parOutOffsetPort1 - parFace1toCenter, 0, -0.7 * parOutFacetoCenter), new Vector(0, 0, -1), pipeDiam4 / 2);
                    Ruled3d objCurBranchDwn = Graphics3D.CreateRuledSurface(ellPort2UpDwn, circleBranchDwn, true);
                    m_Physical.Outputs.Add("ObjCur_" + k, objCurBranchDwn);
                }
                else if (partDataBasis == 835 || partDataBasis == 856)
                {
                    Ellipse3d ellPort2Up = Graphics3D.CreateEllipse(new Position(this.parOutOffsetPort1 - parFace1toCenter - 0.2 * pipeDiam4, 0, 0), new Vector(0, 0, -1), new Vector(this.parOutOffsetPort1 - parFace1toCenter + 0.7 * pipeDiam4, 0, 0), ellRatio);
                    Circle3d circleBranchUp = Graphics3D.CreateCircle(new Position(this.parOutOffsetPort1 - parFace1toCenter, 0, 0.7 * parOutFacetoCenter), new Vector(0, 0, 1), pipeDiam4 / 2);
                    Ruled3d objCurBranchUp = Graphics3D.CreateRuledSurface(ellPort2Up, circleBranchUp, true);
                    m_Physical.Outputs.Add("ObjCur_" + k, objCurBranchUp);
                    Ellipse3d ellPort2Down = Graphics3D.CreateEllipse(new Position(this.parOutOffsetPort1 - parFace1toCenter - 0.2 * pipeDiam4, 0, 0), new Vector(0, 0, 1), new Vector(-(this.parOutOffsetPort1 - parFace1toCenter + 0.7 * pipeDiam4), 0, 0), ellRatio);
                    Circle3d circleBranchDown = Graphics3D.CreateCircle(new Position(this.parOutOffsetPort1 - parFace1toCenter, 0, -0.7 * parOutFacetoCenter), new Vector(0, 0, -1), pipeDiam4 / 2);
                    Ruled3d objCurBranchDown = Graphics3D.CreateRuledSurface(ellPort2Down, circleBranchDown, true);
                    // k is raised so the lower outlet is stored as ObjCur_2 and does not collide
                    // with the upper outlet's ObjCur_1.
                    k++;
                    m_Physical.Outputs.Add("ObjCur_" + k, objCurBranchDown);
                }
                k = 1;
                // Nozzle 1 sits on the port-1 face pointing -X and carries the full face-to-face
                // length, while nozzles 2 and 3 are created without a length. Nozzle 3 lies in the
                // XY plane at parFace3toCenter along parAngle in radians, as Math.Cos and Math.Sin
                // expect; e.g. π/4 and 0.3 give about (0.212,0.212,0).
                PipeNozzle nozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-this.parFace1toCenter, 0, 0), new Vector(-1, 0, 0), this.parFacetoFace, true, true);
                m_Physical.Outputs.Add("ObjNozz_" + k, nozzle);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position((this.parFacetoFace - this.parFace1toCenter), 0, 0), new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", nozzle);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position(this.parFace3toCenter * Math.Cos(this.parAngle), this.parFace3toCenter * Math.Sin(this.parAngle), 0), new Vector(Math.Cos(this.parAngle), Math.Sin(this.parAngle), 0), true, true);
                m_Physical.Outputs.Add("PNoz2", nozzle);
                //Determines nozzle 4
                if (partDataBasis == 833 || partDataBasis == 854)
                {
                    // Nozzle 4 is the upper outlet only for 833/854; for the other listed bases it
                    // is the lower one, so in 835/856 the upper outlet is nozzle 5. Its length of
                    // 0.3 × the outlet distance matches the stretch above the ruled transition.
                    nozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 4, new Position(this.parOutOffsetPort1 - this.parFace1toCenter, 0, this.parOutFacetoCenter), new Vector(0, 0, 1), 0.3 * this.parOutFacetoCenter, true, true);
                }
                else if (partDataBasis == 834 || partDataBasis == 835 || partDataBasis == 855 || partDataBasis == 856)
                {
                    nozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 4, new Position(this.parOutOffsetPort1 - this.parFace1toCenter, 0, -this.parOutFacetoCenter), new Vector(0, 0, -1), 0.3 * this.parOutFacetoCenter, true, true);
                }
                m_Physical.Outputs.Add("PNoz3", nozzle);
                // Determine nozzle 5
                k = 1;
                if (partDataBasis == 835 || partDataBasis == 856)
                {
                    nozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 5, new Position(this.parOutOffsetPort1 - this.parFace1toCenter, 0, this.parOutFacetoCenter), new Vector(0, 0, 1), 0.3 * this.parOutFacetoCenter, true, true);
                    m_Physical.Outputs.Add("ObjNoz_" + k, nozzle);
                }
                double insEllRatio = 0.5 + this.parInsulationThickness / 0.7 + this.parInsulationThickness;
                k = 1;
                // The insulation transitions repeat the physical ones, with the ellipse axis
                // lengthened and the circle radius enlarged by the insulation thickness, and use
                // insEllRatio in place of ellRatio.
                if (partDataBasis == 833 || partDataBasis == 854)
                {
                    Ellipse3d ellPort2 = Graphics3D.CreateEllipse(new Position(this.parOutOffsetPort1 - parFace1toCenter - 0.2 * pipeDiam4, 0, 0), new Vector(0, 0, -1), new Vector(this.parOutOffsetPort1 - parFace1toCenter + 0.7 * pipeDiam4 + this.parInsulationThickness, 0, 0), insEllRatio);
                    Circle3d circleBranch = Graphics3D.CreateCircle(new Position(this.parOutOffsetPort1 - parFace1toCenter, 0, 0.7 * parOutFacetoCenter), new Vector(0, 0, 1), pipeDiam4 / 2 + this.parInsulationThickness);
                    Ruled3d insObjCurBranch = Graphics3D.CreateRuledSurface(ellPort2, circleBranch, true);
                    m_Insulation.Outputs.Add("ObjCur_" + k, insObjCurBranch);
                }
                else if (partDataBasis == 834 || partDataBasis == 855)
                {
                    Ellipse3d ellPort2UpDwn = Graphics3D.CreateEllipse(new Position(this.parOutOffsetPort1 - parFace1toCenter - 0.2 * pipeDiam4, 0, 0), new Vector(0, 0, 1), new Vector(-(this.parOutOffsetPort1 - parFace1toCenter + 0.7 * pipeDiam4 + this.parInsulationThickness), 0, 0), insEllRatio);
                    Circle3d circleBranchDwn = Graphics3D.CreateCircle(new Position(this.parOutOffsetPort1 - parFace1toCenter, 0, -0.7 * parOutFacetoCenter), new Vector(0, 0, -1), pipeDiam4 / 2 + this.parInsulationThickness);
                    Ruled3d insObjCurBranchDwn = Graphics3D.CreateRuledSurface(ellPort2UpDwn, circleBranchDwn, true);
                    m_Insulation.Outputs.Add("ObjCur_" + k, insObjCurBranchDwn);
                }
                else if (partDataBasis == 835 || partDataBasis == 856)
                {
                    Ellipse3d ellPort2Up = Graphics3D.CreateEllipse(new Position(this.parOutOffsetPort1 - parFace1toCenter - 0.2 * pipeDiam4, 0, 0), new Vector(0, 0, -1), new Vector(this.parOutOffsetPort1 - parFace1toCenter + 0.7 * pipeDiam4 + this.parInsulationThickness, 0, 0), insEllRatio);
                    Circle3d circleBranchUp = Graphics3D.CreateCircle(new Position(this.parOutOffsetPort1 - parFace1toCenter, 0, 0.7 * parOutFacetoCenter), new Vector(0, 0, 1), pipeDiam4 / 2 + this.parInsulationThickness);
                    Ruled3d insObjCurBranchUp = Graphics3D.CreateRuledSurface(ellPort2Up, circleBranchUp, true);
                    m_Insulation.Outputs.Add("ObjCur_" + k, insObjCurBranchUp);
                    Ellipse3d ellPort2Down = Graphics3D.CreateEllipse(new Position(this.parOutOffsetPort1 - parFace1toCenter - 0.2 * pipeDiam4, 0, 0), new Vector(0, 0, 1), new Vector(-(this.parOutOffsetPort1 - parFace1toCenter + 0.7 * pipeDiam4 + this.parInsulationThickness), 0, 0), insEllRatio);
                    Circle3d circleBranchDown = Graphics3D.CreateCircle(new Position(this.parOutOffsetPort1 - parFace1toCenter, 0, -0.7 * parOutFacetoCenter), new Vector(0, 0, -1), pipeDiam4 / 2 + this.parInsulationThickness);
                    // k is incremented before the second add so the lower insulation transition is
                    // named ObjCur_2.
                    k++;
                    Ruled3d insObjCurBranchDown = Graphics3D.CreateRuledSurface(ellPort2Down, circleBranchDown, true);
                    m_Insulation.Outputs.Add("ObjCur_" + k, insObjCurBranchDown);
                }
                Position pos1 = new Position(), pos2 = new Position();
                // k restarts at 0 and is incremented just before each add, so the ObjIns_ names
                // stay consecutive whichever flanges exist; e.g. with no port-1 flange the run
                // pipe cylinder becomes ObjIns_1.
                k = 0;
                //1. Cylinder for the pipe Port1;
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    double value;
                    // The port-1 flange insulation extends by flangeThick plus the insulation
                    // thickness but is capped at face-to-face so it cannot pass the port-2 face.
                    // For example, 0.02 + 0.025 with face-to-face 0.3 gives 0.045, while
                    // face-to-face 0.04 gives 0.04.
                    if (UtilityFunctions.CompareDoubleGreaterThan(this.parFacetoFace, (flangeThick + this.parInsulationThickness)))
                        value = flangeThick + this.parInsulationThickness;
                    else
                        value = this.parFacetoFace;
                    pos1.Set(-parFace1toCenter, 0, 0);
                    pos2.Set(-parFace1toCenter + value, 0, 0);
                    value3p = flangeDiam + 2 * this.parInsulationThickness;
                    Projection3d objIns = Graphics3D.CreateCylinder(pos1, pos2, value3p, true);
                    k++;
                    m_Insulation.Outputs.Add("ObjIns_" + k, objIns);
                }
                // The run pipe insulation starts just past the port-1 flange and ends at the
                // port-2 face; with flangeThick zero it starts at the port-1 face itself.
                value3p = pipeDiam + 2 * this.parInsulationThickness;
                pos1.Set(-parFace1toCenter + flangeThick, 0, 0);
                pos2.Set(parFacetoFace - parFace1toCenter, 0, 0);
                Projection3d insPort1 = Graphics3D.CreateCylinder(pos1, pos2, value3p, true);
                k++;
                m_Insulation.Outputs.Add("ObjIns_" + k, insPort1);
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    // The port-2 flange cylinder runs from the port-2 face back toward the centre
                    // by flangeThick2.
                    pos1.Set(parFacetoFace - parFace1toCenter, 0, 0);
                    pos2.Set(parFacetoFace - parFace1toCenter - flangeThick2, 0, 0);
                    value3p = flangeDiam2 + 2 * this.parInsulationThickness;
                    Projection3d objIns = Graphics3D.CreateCylinder(pos1, pos2, value3p, true);
                    k++;
                    m_Insulation.Outputs.Add("ObjIns_" + k, objIns);
                }
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0))
                {
                    value3p = flangeDiam3 + 2 * this.parInsulationThickness;
                    // The port-3 flange cylinder runs along the parAngle direction from the port-3
                    // face inward by flangeThick3 plus the insulation thickness.
                    pos1.Set(this.parFace3toCenter * Math.Cos(this.parAngle), this.parFace3toCenter * Math.Sin(this.parAngle), 0);
                    pos2.Set((this.parFace3toCenter - flangeThick3 - this.parInsulationThickness) * Math.Cos(this.parAngle), (this.parFace3toCenter - flangeThick3 - this.parInsulationThickness) * Math.Sin(this.parAngle), 0);
                    Projection3d objIns = Graphics3D.CreateCylinder(pos1, pos2, value3p, true);
                    k++;
                    m_Insulation.Outputs.Add("ObjIns_" + k, objIns);
                }
                // nPorts counts the outlet insulation pieces already added so the next one takes
                // the next free name: InsulatedBody, then InsulatedPort1, then InsulatedPort2. For
                // example, no port-4 flange but a port-5 flange puts the port-5 flange under
                // InsulatedBody and the outlet pipe under InsulatedPort1.
                int nPorts = 0;
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick4, 0))
                {
                    value3p = flangeDiam4 + 2 * this.parInsulationThickness;
                    pos1.Set(this.parOutOffsetPort1 - parFace1toCenter, 0, (this.parOutFacetoCenter + flangeThick4));
                    pos2.Set(this.parOutOffsetPort1 - parFace1toCenter, 0, this.parOutFacetoCenter);
                    Projection3d objCurBranch2 = Graphics3D.CreateCylinder(pos1, pos2, value3p, true);
                    m_Insulation.Outputs.Add("InsulatedBody", objCurBranch2);
                    nPorts += 1;
                }
                // flangeThick5 can only be nonzero when port 5 was read, that is for 835 and 856.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick5, 0))
                {
                    value3p = flangeDiam5 + 2 * this.parInsulationThickness;
                    pos1.Set(this.parOutOffsetPort1 - parFace1toCenter, 0, -(this.parOutFacetoCenter + flangeThick4));
                    pos2.Set(this.parOutOffsetPort1 - parFace1toCenter, 0, -this.parOutFacetoCenter);
                    Projection3d objCur = Graphics3D.CreateCylinder(pos1, pos2, value3p, true);
                    if (nPorts == 0) m_Insulation.Outputs.Add("InsulatedBody", objCur); else m_Insulation.Outputs.Add("InsulatedPort1", objCur);
                    nPorts += 1;
                }
                // The outlet pipe insulation spans from behind the outlet flange to 70% of the
                // outlet distance, where the ruled transition ends. It lies on +Z for 833/854 and
                // on -Z for the others, matching nozzle 4.
                if (partDataBasis == 833 || partDataBasis == 854)
                {
                    pos1.Set(this.parOutOffsetPort1 - parFace1toCenter, 0, this.parOutFacetoCenter + flangeThick4);
                    pos2.Set(this.parOutOffsetPort1 - parFace1toCenter, 0, 0.7 * this.parOutFacetoCenter);
                }
                else if (partDataBasis == 834 || partDataBasis == 835 || partDataBasis == 855 || partDataBasis == 856)
                {
                    pos1.Set(this.parOutOffsetPort1 - parFace1toCenter, 0, -(this.parOutFacetoCenter + flangeThick4));
                    pos2.Set(this.parOutOffsetPort1 - parFace1toCenter, 0, -0.7 * this.parOutFacetoCenter);
                }
                // value3p keeps this insulated port-4 diameter for the upper pipe insulation of
                // 835/856 below, so it must not be reassigned between the two uses.
                value3p = pipeDiam4 + 2 * this.parInsulationThickness;
                Projection3d objCurPort2 = Graphics3D.CreateCylinder(pos1, pos2, value3p, true);
                if (nPorts == 0) m_Insulation.Outputs.Add("InsulatedBody", objCurPort2); else if (nPorts == 1) m_Insulation.Outputs.Add("InsulatedPort1", objCurPort2); else m_Insulation.Outputs.Add("InsulatedPort2", objCurPort2);
                //6. Pipe for the Port5;
                k = 1;
                // Only the two-outlet bases need this upper pipe insulation, since there the
                // outlet pipe above was built on the -Z side.
                if (partDataBasis == 835 || partDataBasis == 856)
                {
                    pos1.Set(this.parOutOffsetPort1 - parFace1toCenter, 0, this.parOutFacetoCenter + flangeThick4);
                    pos2.Set(this.parOutOffsetPort1 - parFace1toCenter, 0, 0.7 * this.parOutFacetoCenter);
                    Projection3d insObjBranchUp = Graphics3D.CreateCylinder(pos1, pos2, value3p, true);
                    m_Insulation.Outputs.Add("ObjInsBody_" + k, insObjBranchUp);
                }
            }
            catch (Exception ex)
            {
                // Any exception from reading ports or creating geometry is passed on to the
                // caller; nothing is handled here.
                throw ex;
            }
        }
    }
}
