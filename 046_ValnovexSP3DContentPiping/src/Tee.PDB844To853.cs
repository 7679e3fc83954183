/*
 * Builds the ports and geometry of a tee whose branch leaves the run at angle parAngle in the XY
 * plane, for part data bases 844 to 853. The run lies along X, with port 1 on the negative side
 * facing -X and port 2 on the positive side facing +X. Port 3 points along (cos parAngle, sin
 * parAngle, 0). Each method first reads port data through UtilityFunctions.GetPipingPortData, then
 * derives any missing distances, then adds nozzles from PortHelper and shapes to m_Physical and
 * m_Insulation under fixed output names. The class fields pipeDiam, flangeThick, flangeDiam,
 * cptOffset and depth receive port 1 data first, and any later read that targets them overwrites
 * that data.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /// <summary>
    /// This represents the symbol class Tee.
    /// </summary>
    public partial class Tee : CustomSymbolDefinition
    {
		/// <summary>
		/// Run PDB 844
		/// </summary>
		/// <param name="pipeComponent"> PipeComponent object</param>
		/// <param name="connection"> The SP3D connection.</param>
		private void RunPDB844(PipeComponent pipeComponent, SP3DConnection connection)
		{
			// Places only the three ports for basis 844, from seat-to-centre distances, and builds
			// no body or insulation shapes. Each port position adds that port's cptOffset to its
			// seat distance.
			try
			{
				// Port 1 data fills the shared fields. Every port read in this file passes
				// flgDimIncludesFaceProj as true.
				UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, flgDimIncludesFaceProj: true);
				double cptOffset2 = 0, depth2 = 0;
                // Port 2 reuses the shared diameter and flange fields, while its offset and depth
                // go into the locals cptOffset2 and depth2.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref cptOffset2, ref depth2, flgDimIncludesFaceProj: true);
                // The port 1 nozzle length spans the whole run: both seat distances plus both
                // socket depths. Example: seats of 100 and 100 with depths of 20 and 20 give 240.
                double nozLength = this.parSeat1toCenter + this.parSeat2toCenter + depth + depth2;
                // Port 1 sits at -(parSeat1toCenter + cptOffset) on X, facing -X. The seat-based
                // methods pass false as the first flag here, while the face-based methods 845 to
                // 850 and 852/853 pass true.
                var pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parSeat1toCenter - this.cptOffset, 0, 0), new Vector(-1, 0, 0), nozLength, false, true);
                this.m_Physical.Outputs.Add("PNoz1", pipeNozzle);
                // Port 2 is created without a length at +(parSeat2toCenter + cptOffset2) and faces
                // +X.
                pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parSeat2toCenter + cptOffset2, 0, 0), new Vector(1, 0, 0), false, true);
                this.m_Physical.Outputs.Add("PNoz2", pipeNozzle);
				// Port 3 data overwrites cptOffset2 and this.depth, so both now hold branch values;
				// port 1's depth is no longer available after this call.
				UtilityFunctions.GetPipingPortData(3, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref cptOffset2, ref this.depth, flgDimIncludesFaceProj: true);
                // The branch position scales the unit direction by the seat distance plus the
                // branch offset, and parAngle is fed straight to Math.Cos and Math.Sin, so it is
                // in radians. Example: parAngle π/2, seat 80 and offset 5 give about (0, 85, 0).
                // The nozzle length is the seat distance plus the port 3 depth now held in
                // this.depth.
                pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position((parSeat3toCenter + cptOffset2) * System.Math.Cos(this.parAngle), (parSeat3toCenter + cptOffset2) * System.Math.Sin(this.parAngle), 0), new Vector(System.Math.Cos(this.parAngle), System.Math.Sin(this.parAngle), 0), parSeat3toCenter + this.depth, false, true);
                this.m_Physical.Outputs.Add("PNoz3", pipeNozzle);
			}
			catch (Exception ex)
			{
				// Any exception from reading port data or creating a nozzle reaches the caller.
				throw ex;
			}
		}

		/// <summary>
		/// Run PDB 845 846 847 848 849 850
		/// </summary>
		/// <param name="pipeComponent"> PipeComponent object</param>
		/// <param name="connection"> The SP3D connection.</param>
		private void RunPDB845_846_847_848_849_850(PipeComponent pipeComponent, SP3DConnection connection)
		{
			// Bases 845 to 850 differ only in which face distances, tangent lengths and branch
			// radius are given and which are derived. After the switch, all of them share one
			// path: a revolved curve between the run and the branch, three face-placed nozzles,
			// then insulation.
			try
			{
				int partdatabasis = pipeComponent.PartDataBasis;
				// Ports 2 and 3 are read into locals, so port 1's values in the shared fields stay
				// available for the port 1 and run insulation.
				double pipeDiam2 = 0, flangeThick2 = 0, flangeDiam2 = 0, cptOffset2 = 0, depth2 = 0;
				double pipeDiam3 = 0, flangeThick3 = 0, flangeDiam3 = 0, cptOffset3 = 0, depth3 = 0;
				UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, flgDimIncludesFaceProj: true);
				UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, flgDimIncludesFaceProj: true);
				UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, flgDimIncludesFaceProj: true);

				// Each case derives what its basis leaves out from the fields given. A basis not
				// listed keeps the fields as they were. Example for 845: seat1 100 with depth 20
				// gives face1 120; seat1toSeat2 200 with depths 20 and 20 gives face2 200 + 40 -
				// 120 = 120.
				switch (partdatabasis)
				{
					case 845:
						parFace1toCenter = parSeat1toCenter + depth;
                        parFace2toCenter = parSeat1toSeat2 + depth + depth2 - parFace1toCenter;
						parFace3toCenter = parSeat3toCenter + depth3;
						parTangentLength1 = parFace1toCenter - parBranchRadius;
                        break;
					case 846:
						// Example: face-to-face 250 with face1 120 gives face2 130.
						parFace2toCenter = parFacetoFace - parFace1toCenter;
						parTangentLength1 = parFace1toCenter - parBranchRadius;
						break;
					case 848:
						parTangentLength1 = parFace1toCenter - parBranchRadius;
						break;
					case 847:
						// Face 1 is the branch radius plus tangent 1. Example: radius 90 with
						// tangent 30 gives 120.
						parFace1toCenter = parBranchRadius + parTangentLength1;
						parFace2toCenter = parFacetoFace - parFace1toCenter;
						break;
					case 849:
						parFace1toCenter = parBranchRadius + parTangentLength1;
						break;
					case 850:
						parFace1toCenter = parSeat1toCenter + depth;
						parFace2toCenter = parSeat1toSeat2 + depth + depth2 - parFace1toCenter;
						parTangentLength1 = parFace1toCenter - parBranchRadius;
						// Only basis 850 assigns parTangentLength3 here, from the port 3 depth;
						// the other bases use the value already in the field.
						parTangentLength3 = depth3;
						break;
				}

				Circle3d sectionCircle;
				Position origin;
				Vector normal;
				Revolution3d revolution;
				int index;

				double sweepRadius, sectionDist;
				// At branch angles of 90 degrees or more the curve stops short of the branch
				// tangent; below 90 degrees it runs to the full face 3 distance. In both cases the
				// sweep radius and section distance are equal.
				if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parAngle, System.Math.PI / 2)) //branch angle >= 90
				{
					// Example: face3 150 with tangent3 50 gives a sweep radius and section
					// distance of 100.
					sweepRadius = parFace3toCenter - parTangentLength3;
					sectionDist = parFace3toCenter - parTangentLength3;
				}
				else
				{
					sweepRadius = parFace3toCenter;
					sectionDist = parFace3toCenter;
				}
				// The swept circle has the branch pipe's radius and is centred on the header axis
				// at -sectionDist, facing -X.
				sectionCircle = Graphics3D.CreateCircle(new Position(-sectionDist, 0, 0), new Vector(-1, 0, 0), pipeDiam3 / 2);
				// The axis of revolution runs along +Z through (-sweepRadius, sweepRadius, 0). The
				// section circle centred at (-sectionDist, 0, 0) is therefore sweepRadius from it,
				// and it is revolved through parAngle.
				origin = new Position(-sweepRadius, sweepRadius, 0);
				normal = new Vector(0, 0, 1);
				revolution = Graphics3D.CreateRevolution(sectionCircle, normal, origin, parAngle, true);
				index = 0;
				// The pre-increment names the physical curve "CurSur_1".
				this.m_Physical.Outputs.Add("CurSur_" + (++index), revolution);

				// The port 1 length is the run face to face minus the port 1 flange thickness.
				// Example: 120 + 130 - 10 gives 240.
				var pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), parFace1toCenter + parFace2toCenter - this.flangeThick, true, true);
                this.m_Physical.Outputs.Add("PNoz1", pipeNozzle);
                pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", pipeNozzle);
                // Port 3 sits at the face 3 distance along the branch direction, and its length is
                // parTangentLength3.
                pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(parFace3toCenter * System.Math.Cos(parAngle), parFace3toCenter * System.Math.Sin(parAngle), 0), new Vector(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0), parTangentLength3, true, true);
                this.m_Physical.Outputs.Add("PNoz3", pipeNozzle);

                // Example: pipeDiam3 60 with insulation 25 gives an insulated radius of 55.
                double insulatedRadius = pipeDiam3 / 2 + this.parInsulationThickness;
				if (UtilityFunctions.CompareDoubleLessThan(this.parBranchRadius, insulatedRadius))
				{
					// When the bend radius is smaller than the insulated radius, the insulation
					// radius is capped just under sweepRadius, so that the revolved circle does not
					// reach the axis of revolution.
					insulatedRadius = sweepRadius - 0.0001;
				}
				sectionCircle = Graphics3D.CreateCircle(new Position(-sectionDist, 0, 0), new Vector(-1, 0, 0), insulatedRadius);
				// The insulation curve reuses the same axis point, normal and sweep angle as the
				// physical curve, so the two surfaces stay coaxial.
				origin.Set(-sweepRadius, sweepRadius, 0);
				normal.Set(0, 0, 1);
				revolution = Graphics3D.CreateRevolution(sectionCircle, normal, origin, parAngle, true);
                // It is also named "CurSur_1", but it goes to the insulation outputs, not the
                // physical ones.
                index = 1;
				this.m_Insulation.Outputs.Add("CurSur_" + index, revolution);
			
				//add insulation to Port 1
				double ydist = parFace1toCenter + parFace2toCenter;
				Position pos1 = new Position();
				Position pos2 = new Position();

				// The counter restarts at 0 and grows only when a cylinder is added, so the ObjIns
				// names run 1, 2, 3 with no gaps even when a flange is skipped.
				index = 0;
				// Port 1 flange insulation is built only when port 1 has a flange thickness. It
				// runs inward from the port 1 face by flange thickness plus insulation, capped at
				// the run length. Example: flange 10 with insulation 25 and ydist 250 gives 35.
				if (!UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0))
				{
					double flangeLength = ydist;
					if (UtilityFunctions.CompareDoubleGreaterThan(ydist, this.flangeThick + this.parInsulationThickness))
					{
						flangeLength = this.flangeThick + this.parInsulationThickness;
					}
                    pos1.Set(-this.parFace1toCenter, 0, 0);
                    pos2.Set(-this.parFace1toCenter + flangeLength, 0, 0);
					double diameter = this.flangeDiam + 2 * this.parInsulationThickness;
                    Projection3d pr = Graphics3D.CreateCylinder(pos1, pos2, diameter);
                    index++;
                    this.m_Insulation.Outputs.Add("ObjIns_" + (index), pr);
				}
				// The run insulation diameter is the port 1 pipe diameter plus insulation on both
				// sides.
				double insDiameter = this.pipeDiam + 2 * this.parInsulationThickness;
                // The run insulation starts at the back of the port 1 flange and ends at ydist -
                // face1, which is the port 2 face.
                pos1.Set(-this.parFace1toCenter + this.flangeThick, 0, 0);
				pos2.Set(ydist - this.parFace1toCenter, 0, 0);
                Projection3d pR = Graphics3D.CreateCylinder(pos1, pos2, insDiameter);
                index++;
                this.m_Insulation.Outputs.Add("ObjIns_" + (index), pR);
				//add insulation to Port 2
				if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
				{
                    // The port 2 flange cylinder runs from the port 2 face inward by flangeThick2.
                    pos1.Set(ydist - this.parFace1toCenter, 0, 0);
                    pos2.Set(ydist - this.parFace1toCenter - flangeThick2, 0, 0);
					double diameter = flangeDiam2 + this.parInsulationThickness;
                    Projection3d pr = Graphics3D.CreateCylinder(pos1, pos2, diameter);
                    index++;
                    this.m_Insulation.Outputs.Add("ObjIns_" + (index), pr);
				}

				//add insulation to Port 3
				if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0))
				{
					double diameter = flangeDiam3 + 2 * this.parInsulationThickness;
                    // The port 3 flange insulation runs from the branch face back toward the
                    // centre by flange thickness plus insulation, along the branch direction.
                    pos1.Set(this.parFace3toCenter * System.Math.Cos(this.parAngle), this.parFace3toCenter * System.Math.Sin(this.parAngle), 0);
                    pos2.Set((this.parFace3toCenter - flangeThick3 - this.parInsulationThickness) * System.Math.Cos(this.parAngle), (this.parFace3toCenter - flangeThick3 - this.parInsulationThickness) * System.Math.Sin(this.parAngle), 0);
					Projection3d pr = Graphics3D.CreateCylinder(pos1, pos2, diameter);
                    index++;
                    this.m_Insulation.Outputs.Add("ObjIns_" + (index), pr);
				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Run PDB 851
		/// </summary>
		/// <param name="pipeComponent"> PipeComponent object</param>
		/// <param name="connection"> The SP3D connection.</param>
		private void RunPDB851(PipeComponent pipeComponent, SP3DConnection connection)
		{
			// Basis 851 adds a base support under the run: two crossing rib boxes reaching down to
			// -parBasetoCenter and a base plate disc. It then places seat-based ports as in 844
			// and finishes with insulation for the support and the port ends.
			try
			{
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, flgDimIncludesFaceProj: true);
				double pipeDiam2 = 0, flangeThick2 = 0, flangeDiam2 = 0, cptOffset2 = 0, depth2 = 0;
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, flgDimIncludesFaceProj: true);
				double pipeDiam3 = 0, flangeThick3 = 0, flangeDiam3 = 0, cptOffset3 = 0, depth3 = 0;
				UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, flgDimIncludesFaceProj: true);

				#region Create objPipePhysical
				// The first rib spans the pipe diameter in X and the rib thickness in Z, from the
				// run axis down to -parBasetoCenter in Y.
				Position pos = new Position(-this.pipeDiam / 2, 0, -parRibThickness / 2);
				Position pos1 = new Position(this.pipeDiam / 2, -parBasetoCenter, parRibThickness / 2);
				Projection3d pr = Graphics3D.CreateBox(pos, pos1);
				int surfaceCount = 1;
                this.m_Physical.Outputs.Add("Basepart_" + (surfaceCount), pr);
				// The second rib swaps the X and Z extents, so the two ribs cross at right angles.
				pos.Set(-parRibThickness / 2, 0, -pipeDiam / 2);
				pos1.Set(parRibThickness / 2, -parBasetoCenter, pipeDiam / 2);
				pr = Graphics3D.CreateBox(pos, pos1);
                this.m_Physical.Outputs.Add("Basepart_" + (++surfaceCount), pr);
				// The base plate is a cylinder along Y with diameter parBaseWidth and thickness
				// parBaseThickness, whose bottom face is at -parBasetoCenter.
				pos.Set(0, -parBasetoCenter + parBaseThickness, 0);
				pos1.Set(0, -parBasetoCenter, 0);
				pr = Graphics3D.CreateCylinder(pos, pos1, parBaseWidth);
                this.m_Physical.Outputs.Add("Basepart_" + (++surfaceCount), pr);
				#endregion

                // The run length is computed as in 844: both seat distances plus both depths.
                double nozLength = this.parSeat1toCenter + this.parSeat2toCenter + this.depth + depth2;
                // Port 1 sits on the negative X axis at the full seat distance, pulled outward
                // by its offset, whatever the branch angle.
                var pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parSeat1toCenter - this.cptOffset, 0, 0), new Vector(-1, 0, 0), nozLength, false, true);
                this.m_Physical.Outputs.Add("PNoz1", pipeNozzle);
                pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parSeat2toCenter + cptOffset2, 0, 0), new Vector(1, 0, 0), false, true);
                this.m_Physical.Outputs.Add("PNoz2", pipeNozzle);
                // The branch is placed by port 3's offset and its length uses port 3's depth.
                pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position((parSeat3toCenter + cptOffset3) * System.Math.Cos(this.parAngle), (parSeat3toCenter + cptOffset3) * System.Math.Sin(this.parAngle), 0), new Vector(System.Math.Cos(this.parAngle), System.Math.Sin(this.parAngle), 0), parSeat3toCenter + depth3, false, true);
                this.m_Physical.Outputs.Add("PNoz3", pipeNozzle);

				#region Create insulation part
				// Each insulated rib grows by the insulation thickness on every side except the
				// top at y = 0, which stays on the run axis.
				pos.Set(-this.pipeDiam / 2 - this.parInsulationThickness, 0, - this.parRibThickness / 2 - this.parInsulationThickness);
				pos1.Set(this.pipeDiam / 2 + this.parInsulationThickness, -this.parBasetoCenter - this.parInsulationThickness, parRibThickness / 2 + this.parInsulationThickness);
				pr = Graphics3D.CreateBox(pos, pos1);
				surfaceCount = 1; 
                this.m_Insulation.Outputs.Add("Basepart_" + (surfaceCount), pr);
				pos.Set(-this.parRibThickness / 2 - this.parInsulationThickness, 0, - this.pipeDiam / 2 - this.parInsulationThickness);
				pos1.Set(this.parRibThickness / 2 + this.parInsulationThickness, -this.parBasetoCenter - this.parInsulationThickness, pipeDiam / 2 + this.parInsulationThickness);
				pr = Graphics3D.CreateBox(pos, pos1);
                this.m_Insulation.Outputs.Add("Basepart_" + (++surfaceCount), pr);
				// The plate insulation adds the thickness above and below, and its diameter adds
				// twice the thickness.
				pos.Set(0, -this.parBasetoCenter + this.parBaseThickness + this.parInsulationThickness, 0);
				pos1.Set(0, -this.parBasetoCenter - this.parInsulationThickness, 0);
				pr = Graphics3D.CreateCylinder(pos, pos1, this.parBaseWidth + 2 * this.parInsulationThickness);
                this.m_Insulation.Outputs.Add("Basepart_" + (++surfaceCount), pr);
				#endregion

				// This method derives face distances from seat plus depth instead of using the
				// face fields. Example: seat 100 with depth 20 gives 120.
				double depthPort1 = this.parSeat1toCenter + this.depth;
				double depthPort2 = this.parSeat2toCenter + depth2;
				double depthPort3 = this.parSeat3toCenter + depth3;

				// ydist is the run face to face, so ydist - depthPort1 below is the port 2 face.
				double ydist = depthPort1 + depthPort2;
				
				// The counter restarts, so the ObjIns names start at 1 and stay apart from the
				// Basepart names.
				surfaceCount = 0;
				double diameter = 0;
				Position pos2 = new Position();
                Position pos3 = new Position();
				
				if (!UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0))
				{
					double flangeLength = ydist;
					if (UtilityFunctions.CompareDoubleGreaterThan(ydist, this.flangeThick + this.parInsulationThickness))
					{
						flangeLength = this.flangeThick + this.parInsulationThickness;
					}
                    pos2.Set(-depthPort1, 0, 0);
                    pos3.Set(-depthPort1+flangeLength, 0, 0);
					diameter = this.flangeDiam + 2 * this.parInsulationThickness;
                    pr = Graphics3D.CreateCylinder(pos2, pos3, diameter);
                    surfaceCount++;
                    this.m_Insulation.Outputs.Add("ObjIns_" + (surfaceCount), pr);
				}
				diameter = this.pipeDiam + 2 * this.parInsulationThickness;
                pos2.Set(-depthPort1 + this.flangeThick, 0, 0);
				// The run cylinder ends at the port 2 face.
				pos3.Set(ydist - depthPort1, 0, 0);
                pr = Graphics3D.CreateCylinder(pos2, pos3, diameter);
                surfaceCount++;
                this.m_Insulation.Outputs.Add("ObjIns_" + (surfaceCount), pr);
				//Create Insulation for port2

				if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
				{
                    pos2.Set(ydist - depthPort1, 0, 0);
					pos3.Set(ydist- depthPort1 - flangeThick2, 0, 0);
					diameter = flangeDiam2 + this.parInsulationThickness;
					pr = Graphics3D.CreateCylinder(pos2, pos3, diameter);
                    surfaceCount++;
                    this.m_Insulation.Outputs.Add("ObjIns_" + (surfaceCount), pr);
				}

				//Create Insulation for port3
				if (!UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0))
				{
					diameter = flangeDiam3 + 2 * this.parInsulationThickness;
                    // The port 3 flange insulation runs from the port 3 face back along the branch
                    // by flange thickness plus insulation.
                    pos2.Set(depthPort3 * System.Math.Cos(this.parAngle), depthPort3 * System.Math.Sin(this.parAngle), 0);
                    pos3.Set((depthPort3 - flangeThick3 - this.parInsulationThickness) * System.Math.Cos(this.parAngle), (depthPort3 - flangeThick3 - this.parInsulationThickness) * System.Math.Sin(this.parAngle), 0);
					pr = Graphics3D.CreateCylinder(pos2, pos3, diameter);
                    surfaceCount++;
                    this.m_Insulation.Outputs.Add("ObjIns_" + (surfaceCount), pr);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}        
		}

		/// <summary>
		/// Run PDB 852 853
		/// </summary>
		/// <param name="pipeComponent"> PipeComponent object</param>
		/// <param name="connection"> The SP3D connection.</param>
		private void RunPDB852_853(PipeComponent pipeComponent, SP3DConnection connection)
		{
			// Bases 852 and 853 build a tee from face distances with no curve and no support. They
			// create three nozzles, then separate insulation cylinders for the run body, each port
			// end and the branch.
			double pipeDiam2 = 0, flangeThick2 = 0, flangeDiam2 = 0, cptOffset2 = 0, depth2 = 0;
			double pipeDiam3 = 0, flangeThick3 = 0, flangeDiam3 = 0, cptOffset3 = 0, depth3 = 0;
			try
			{
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref this.pipeDiam, ref this.flangeThick, ref this.flangeDiam, ref this.cptOffset, ref this.depth, flgDimIncludesFaceProj: true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, flgDimIncludesFaceProj: true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, flgDimIncludesFaceProj: true);

				double length;

				int partDatabasisValue = pipeComponent.PartDataBasis;
				// Only 853 derives the face distances from seat plus depth; 852 uses the face
				// fields as given.
				if(partDatabasisValue == 853)
				{
					parFace1toCenter = parSeat1toCenter + depth;
					parFacetoFace = parSeat1toSeat2 + depth + depth2;
					parFace3toCenter = parSeat3toCenter + depth3;
				}

				if(UtilityFunctions.CompareDoubleEqualTo(parFace3toCenter, 0))
				{
					// A zero face 3 distance falls back to 0.8 times the port 1 pipe diameter.
					// Example: pipeDiam 100 gives 80. This check runs after the 853 derivation, so
					// it also catches a derived zero.
					parFace3toCenter = 0.8 * this.pipeDiam;
				}

                // The port 1 nozzle spans the whole face-to-face length.
                length = parFacetoFace;

                var pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), length, true, true);
                this.m_Physical.Outputs.Add("PNoz1", pipeNozzle);
                // Port 2 sits at facetoface - face1, which is its face distance on +X.
                pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace - parFace1toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", pipeNozzle);
                // The port 3 length equals face3, so the branch nozzle reaches from its face back
                // to the origin.
                pipeNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(parFace3toCenter * System.Math.Cos(this.parAngle), parFace3toCenter * System.Math.Sin(this.parAngle), 0), new Vector(System.Math.Cos(this.parAngle), System.Math.Sin(this.parAngle), 0), parFace3toCenter, true, true);
                this.m_Physical.Outputs.Add("PNoz3", pipeNozzle);

				// The run insulation starts and ends inset from both faces by the port 1 flange
				// thickness.
				Position pos = new Position(-(parFace1toCenter - this.flangeThick), 0, 0);
				Position pos1 = new Position(parFacetoFace - parFace1toCenter - this.flangeThick, 0, 0);
				double diameter = this.pipeDiam + this.parInsulationThickness * 2;
				Projection3d pr = Graphics3D.CreateCylinder(pos, pos1, diameter);
                this.m_Insulation.Outputs.Add("InsulatedBody", pr);

				// A zero flange thickness becomes 0.0001, so the end cylinder still has a length
				// when the insulation thickness is also zero.
				if (UtilityFunctions.CompareDoubleEqualTo(this.flangeThick, 0))
				{
					this.flangeThick = 0.0001;
				}
				pos.Set(-parFace1toCenter, 0, 0);
				pos1.Set(-(parFace1toCenter - this.flangeThick - this.parInsulationThickness), 0, 0);
				// The end diameter takes the larger of flange and pipe diameter, plus insulation
				// on both sides. Example: flange 150, pipe 100 and insulation 25 give 200.
				if (UtilityFunctions.CompareDoubleGreaterThan(this.flangeDiam, this.pipeDiam))
				{
					diameter = this.flangeDiam + this.parInsulationThickness * 2;
				}
				else
				{
					diameter = this.pipeDiam + this.parInsulationThickness * 2;
				}
				pr = Graphics3D.CreateCylinder(pos, pos1, diameter);
                this.m_Insulation.Outputs.Add("InsulatedPort1", pr);

				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
				{
					flangeThick2 = 0.0001;
				}
				   
				// The port 2 end cylinder runs from the port 2 face inward by flange thickness
				// plus insulation.
				pos.Set(parFacetoFace - parFace1toCenter, 0,0);
				pos1.Set(parFacetoFace - parFace1toCenter - flangeThick2 - this.parInsulationThickness , 0, 0);
				if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, pipeDiam2))
				{
					diameter = flangeDiam2 + this.parInsulationThickness * 2;
				}
				else
				{
					diameter = pipeDiam2 + this.parInsulationThickness * 2;
				}

				pr = Graphics3D.CreateCylinder(pos, pos1, diameter);
                this.m_Insulation.Outputs.Add("InsulatedPort2", pr);
				// The branch insulation uses the branch (port 3) pipe diameter.
				diameter = pipeDiam3 + this.parInsulationThickness * 2;
                Projection3d Branch;
                // pos2 is the back of the port 3 flange on the branch line.
                Position pos2 = new Position((parFace3toCenter- flangeThick3)*System.Math.Cos(this.parAngle),(parFace3toCenter- flangeThick3) * System.Math.Sin(this.parAngle), 0);
                // The branch insulation runs from the origin to the back of the port 3 flange.
                // This reads flangeThick3 before its zero substitution below.
                Branch = Graphics3D.CreateCylinder(new Position(0, 0, 0), pos2, diameter);
                this.m_Insulation.Outputs.Add("InsulatedBranch", Branch);
				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0))
				{
					flangeThick3 = 0.0001;
				}
				// The port 3 end cylinder runs from the branch face back along the branch by
				// flange thickness plus insulation.
				pos.Set(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0);
				pos1.Set((parFace3toCenter - flangeThick3 - this.parInsulationThickness) * Math.Cos(this.parAngle), (parFace3toCenter - flangeThick3 - this.parInsulationThickness) * Math.Sin(this.parAngle), 0);
				if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiam3, pipeDiam3))
				{
					diameter = flangeDiam3 + this.parInsulationThickness * 2;
				}
				else
				{
					diameter = pipeDiam3 + this.parInsulationThickness * 2;
				}
				Projection3d pr3 = Graphics3D.CreateCylinder(pos, pos1, diameter);
                this.m_Insulation.Outputs.Add("InsulatedPort3", pr3);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
    }
}
