/*
 * Builds the physical and insulation graphics for tee piping parts in two routines.
 * RunPDB825_826_827 models a straight run along X with a branch in the XY plane at parAngle, plus
 * one or two extra outlets tilted 45 degrees out of that plane at the same X position. RunPDB828
 * models a variant whose branch is a solid swept around a Z axis. Both routines read port
 * dimensions through UtilityFunctions.GetPipingPortData, which writes into class members passed by
 * ref (pipeDiam, flangeThick, flangeDiam, cptOffset, depth), so each solid or nozzle uses
 * whichever port was read last and the order of reads matters. Solids go to m_Physical.Outputs or
 * m_Insulation.Outputs, with insulation made by adding twice parInsulationThickness to a pipe or
 * flange diameter.
 */
using System;
using Valnovex;
using Valnovex.SP3D;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;



namespace Valnovex.SP3D.Content.Piping
{
	#region Symbol Definition
	public partial class Tee : CustomSymbolDefinition
	{
		#region "Physical Aspect"
		/// <summary>
		/// Builds ports 1 to 3 for every basis, plus a tilted branch cylinder and port 4 for 825
		/// and 826, and two such branches with ports 4 and 5 for 827. The tilted outlets start on
		/// the run axis at x = parOutOffsetPort1 - parFace1toCenter and reach parOutFacetoCenter
		/// from it at 45 degrees: toward +Y and +Z for 825, toward +Y and -Z for 826, and both for
		/// 827. Other bases get only the run, the branch and their insulation.
		/// </summary>
		private void RunPDB825_826_827(Valnovex.SP3D.ReferenceData.Middle.PipeComponent pipeComponent, SP3DConnection connection)
		{
			try
			{
				// Kept in a class member; every later choice between 825, 826 and 827 reads it.
				partDataBasis = pipeComponent.PartDataBasis;
				
				Position StartPt = new Position();
				Position EndPt = new Position();

				// Loads port 4 first so the tilted cylinders below take port 4's pipe diameter.
				UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				int outputNumber = 1;

				if (partDataBasis == 825)
				{
					// The tilted cylinder runs from the run axis to the port 4 face. With
					// parOutFacetoCenter = 0.1, cos and sin of 45 degrees are both about 0.7071,
					// so the end sits 0.0707 along Y and 0.0707 along +Z.
					StartPt.Set(parOutOffsetPort1 - parFace1toCenter, 0, 0);
					EndPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));

					Valnovex.SP3D.Common.Middle.Projection3d IncCyl = Graphics3D.CreateCylinder(StartPt, EndPt, pipeDiam, true);
					m_Physical.Outputs.Add("IncCyl_" + outputNumber, IncCyl);
				}
				else if (partDataBasis == 826)
				{
					// Same as the 825 cylinder, mirrored to -Z.
					StartPt.Set(parOutOffsetPort1 - parFace1toCenter, 0, 0);
					EndPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), -parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));

					Valnovex.SP3D.Common.Middle.Projection3d IncCyl = Graphics3D.CreateCylinder(StartPt, EndPt, pipeDiam, true);
					m_Physical.Outputs.Add("IncCyl2", IncCyl);
				}
				else if (partDataBasis == 827)
				{
					StartPt.Set(parOutOffsetPort1 - parFace1toCenter, 0, 0);
					EndPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));

					Valnovex.SP3D.Common.Middle.Projection3d IncCyl = Graphics3D.CreateCylinder(StartPt, EndPt, pipeDiam, true);
					m_Physical.Outputs.Add("IncCyl_" + outputNumber, IncCyl);
					// Port 5 is read before the second cylinder so it gets port 5's pipe diameter;
					// the start point is the same run-axis point as before.
					UtilityFunctions.GetPipingPortData(5, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

					StartPt.Set(parOutOffsetPort1 - parFace1toCenter, 0, 0);
					EndPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), -parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));

					Valnovex.SP3D.Common.Middle.Projection3d IncCyl2 = Graphics3D.CreateCylinder(StartPt, EndPt, pipeDiam, true);
					m_Physical.Outputs.Add("IncCyl2", IncCyl2);
				}
				// Checking for zero value of parameter
				UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
				// Construction of branch 1
				
				// Constructing Output for Port1
				outputNumber = 1;
				// Reloads port 1, since the shared members still hold port 4 or 5 values from
				// above.
				UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				double portL = parFace1toCenter;
				// The port 1 nozzle is at least as long as its flange: parFace1toCenter 0.05 with
				// flangeThick 0.08 gives a length of 0.08.
				if (UtilityFunctions.CompareDoubleLessThan(parFace1toCenter, flangeThick))
					portL = flangeThick;
				m_Physical.Outputs.Add("Nozz_" + outputNumber, PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), portL, true, true));

				// Constructing Output for Port2
				portL = parFacetoFace - parFace1toCenter;
				// Port 2 sits at the opposite run end facing +X, its length reaching back to the
				// centre: parFacetoFace 0.3 and parFace1toCenter 0.1 put it at x = 0.2 with length
				// 0.2.
				m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(parFacetoFace - parFace1toCenter, 0, 0), new Vector(1, 0, 0), portL, true, true));

				// Construction of branch 2
				
				// Constructing Output for Port3
				UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
			
				portL = Math.Max(parFace3toCenter, flangeThick);
				// Port 3 lies in the XY plane at parFace3toCenter from the origin along parAngle,
				// which Math.Cos and Math.Sin take as radians; a parAngle of pi/2 puts it on +Y.
				m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, new Position(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), parFace3toCenter, true, true));
					
				if (partDataBasis == 825)
				{
					// Constructing Output for Port4
					portL = parFace3toCenter;
					if (UtilityFunctions.CompareDoubleLessThan(portL, flangeThick))
					{
						portL = flangeThick;
					}

					UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

					// Port 4 sits at the end of the 825 tilted cylinder and points along (0,
					// 0.7071, 0.7071), the direction of that cylinder.
					m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, new Position(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180))), new Vector(0, Math.Cos(45 * (Math.PI / 180)), Math.Sin(45 * (Math.PI / 180))), true,true));
				}
				else if (partDataBasis == 826)
				{
					// Constructing Output for Port4
					portL = parFace3toCenter;
					if (UtilityFunctions.CompareDoubleLessThan(portL, flangeThick))
					{
						portL = flangeThick;
					}

					UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

					// Mirror of the 825 port 4 in Z, matching the 826 cylinder.
					m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, new Position(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), -parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180))), new Vector(0, Math.Cos(45 * (Math.PI / 180)), -Math.Sin(45 * (Math.PI / 180))), true, true));
				}
				else if (partDataBasis == 827)
				{
					// Constructing Output for Port4
					portL = parFace3toCenter;
					UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
					
					if (UtilityFunctions.CompareDoubleLessThan(portL, flangeThick))
					{
						portL = flangeThick;
					}

					// For 827, port 4 takes the +Z outlet and port 5 below takes the -Z outlet,
					// matching the two cylinders built earlier.
					m_Physical.Outputs.Add("PNoz3", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, new Position(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180))), new Vector(0, Math.Cos(45 * (Math.PI / 180)), Math.Sin(45 * (Math.PI / 180))), true, true));

					// Constructing Output for Port5
					UtilityFunctions.GetPipingPortData(5, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
					if (UtilityFunctions.CompareDoubleLessThan(portL, flangeThick))
					{
						portL = flangeThick;
					}
					m_Physical.Outputs.Add("ObjNoz_", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 5, new Position(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), -parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180))), new Vector(0, Math.Cos(45 * (Math.PI / 180)), -Math.Sin(45 * (Math.PI / 180))), true, true));

				}
				
				#region "Insulation"
				// Reloads port 4 because the nozzle section left port 3, 4 or 5 data in the shared
				// members. The insulation cylinders repeat the physical ones with the diameter
				// grown by twice parInsulationThickness.
				UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				outputNumber = 1;
				
				if (partDataBasis == 825)
				{
					StartPt.Set(parOutOffsetPort1 - parFace1toCenter, 0, 0);
					EndPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));
					Valnovex.SP3D.Common.Middle.Projection3d IncCyl = Graphics3D.CreateCylinder(StartPt, EndPt, pipeDiam + 2 * parInsulationThickness, true);
					m_Insulation.Outputs.Add("IncCyl_" + outputNumber, IncCyl);
				}
				else if (partDataBasis == 826)
				{
					StartPt.Set(parOutOffsetPort1 - parFace1toCenter, 0, 0);
					EndPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), -parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));
					Valnovex.SP3D.Common.Middle.Projection3d IncCyl = Graphics3D.CreateCylinder(StartPt, EndPt, pipeDiam + 2 * parInsulationThickness, true);
					m_Insulation.Outputs.Add("IncCyl2", IncCyl);
				}
				else if (partDataBasis == 827)
				{
					StartPt.Set(parOutOffsetPort1 - parFace1toCenter, 0, 0);
					EndPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));

					Valnovex.SP3D.Common.Middle.Projection3d IncCyl = Graphics3D.CreateCylinder(StartPt, EndPt, pipeDiam + 2 * parInsulationThickness, true);
					m_Insulation.Outputs.Add("IncCyl_" + outputNumber, IncCyl);
					// Port 5 is read so the -Z insulation uses port 5's pipe diameter.
					UtilityFunctions.GetPipingPortData(5, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

					StartPt.Set(parOutOffsetPort1 - parFace1toCenter, 0, 0);
					EndPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), -parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));

					Valnovex.SP3D.Common.Middle.Projection3d IncCyl2 = Graphics3D.CreateCylinder(StartPt, EndPt, pipeDiam + 2 * parInsulationThickness, true);
					m_Insulation.Outputs.Add("IncCyl2", IncCyl2);
				}
				// Port 1 data drives the flange insulation at the -X end and the run insulation
				// below.
				UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

				double insulatedDiameter;
				// Counter for the ObjIns_ suffixes; it is bumped inside the flange blocks, so the
				// suffixes depend on which ports have a flange.
				outputNumber = 0;
				// Port 1 flange insulation is added only for a non-zero flange thickness; its
				// length is flangeThick plus the insulation thickness, capped at parFacetoFace:
				// 0.02 + 0.05 = 0.07 against 0.3 gives 0.07.
				if (flangeThick != 0)
				{
					double insLength = Math.Min(parFacetoFace, flangeThick + parInsulationThickness);
					
					insulatedDiameter = flangeDiam + 2 * parInsulationThickness;
					StartPt.Set(-parFace1toCenter, 0, 0);
					EndPt.Set(-parFace1toCenter + insLength, 0, 0);
					Projection3d ObjInsulatedPort1 = Graphics3D.CreateCylinder(StartPt, EndPt, insulatedDiameter, true);
					
					outputNumber = outputNumber + 1;
					m_Insulation.Outputs.Add("ObjIns_" + outputNumber, ObjInsulatedPort1);
				}
				// Run insulation spans from the back of port 1's flange to the port 2 face at port
				// 1's pipe diameter; with no flange it starts at the port 1 face.
				double diameter = pipeDiam + 2 * parInsulationThickness;
				StartPt.Set(-parFace1toCenter + flangeThick, 0, 0);
					EndPt.Set(parFacetoFace - parFace1toCenter, 0, 0);
					outputNumber = outputNumber + 1;
					Projection3d ObjInsulatedRun = Graphics3D.CreateCylinder(StartPt, EndPt, diameter, true);
					m_Insulation.Outputs.Add("ObjIns_" + outputNumber, ObjInsulatedRun);
				

				UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

				// Port 2's flange insulation is drawn from its face inward along -X by its flange
				// thickness.
				if (flangeThick != 0)
				{
					outputNumber = outputNumber + 1;
					
					insulatedDiameter = flangeDiam + 2 * parInsulationThickness;
					StartPt.Set(parFacetoFace - parFace1toCenter, 0, 0);
					EndPt.Set(parFacetoFace - parFace1toCenter - flangeThick, 0, 0);
					Projection3d ObjInsulatedPort2 = Graphics3D.CreateCylinder(StartPt, EndPt, insulatedDiameter, true);
				
					outputNumber = outputNumber + 1;
					m_Insulation.Outputs.Add("ObjIns_" + outputNumber, ObjInsulatedPort2);
				}

				UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				
				// Port 3's flange insulation runs from its face back toward the centre by
				// flangeThick plus parInsulationThickness, along the parAngle direction.
				if (flangeThick != 0)
				{
					
					insulatedDiameter = flangeDiam + 2 * parInsulationThickness;
					StartPt.Set(parFace3toCenter * Math.Cos(parAngle), parFace3toCenter * Math.Sin(parAngle), 0);
					EndPt.Set((parFace3toCenter - flangeThick - parInsulationThickness) * Math.Cos(parAngle), (parFace3toCenter - flangeThick - parInsulationThickness) * Math.Sin(parAngle), 0);
					Projection3d ObjInsulatedPort3 = Graphics3D.CreateCylinder(StartPt, EndPt, insulatedDiameter, true);
				
					outputNumber = outputNumber + 1;
					m_Insulation.Outputs.Add("ObjIns_" + outputNumber, ObjInsulatedPort3);
				}

					// Still port 3's data: the branch insulation runs from parFace3toCenter +
					// cptOffset - depth along parAngle to the origin at port 3's pipe diameter
					// plus insulation, and is drawn whether or not port 3 has a flange.
					StartPt.Set((parFace3toCenter + cptOffset - depth) * Math.Cos(parAngle), (parFace3toCenter + cptOffset - depth) * Math.Sin(parAngle), 0);
					EndPt.Set(0, 0, 0);
					insulatedDiameter = pipeDiam + 2 * parInsulationThickness;
					Projection3d ObjInsulatedBody = Graphics3D.CreateCylinder(StartPt, EndPt, insulatedDiameter, true);
					m_Insulation.Outputs.Add("InsulatedBody", ObjInsulatedBody);
				

				// Port 4's flange diameter sets the insulated diameter for its flange cylinder,
				// which is built only when that flange is non-zero.
				UtilityFunctions.GetPipingPortData(4, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				insulatedDiameter = flangeDiam + 2 * parInsulationThickness;
				
				if (partDataBasis == 825)
				{
					if (flangeThick != 0)
					{
						StartPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));
						// The end point steps back from the port 4 face toward the run along the
						// same 45 degree line, by flangeThick.
						EndPt.Set(parOutOffsetPort1 - parFace1toCenter, (parOutFacetoCenter - flangeThick) * Math.Cos(45 * (Math.PI / 180)), (parOutFacetoCenter - flangeThick) * Math.Sin(45 * (Math.PI / 180)));
						
						outputNumber = outputNumber + 1;
						Projection3d ObjInsulatedPort4 = Graphics3D.CreateCylinder(StartPt, EndPt, insulatedDiameter, true);
						m_Insulation.Outputs.Add("ObjIns_" + outputNumber, ObjInsulatedPort4);
					}
				}

				else if (partDataBasis == 826)
				{
					if (flangeThick != 0)
					{
						StartPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), -parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));
						EndPt.Set(parOutOffsetPort1 - parFace1toCenter, (parOutFacetoCenter - flangeThick) * Math.Cos(45 * (Math.PI / 180)), -(parOutFacetoCenter - flangeThick) * Math.Sin(45 * (Math.PI / 180)));
					
						outputNumber = outputNumber + 1;
						Projection3d ObjInsulatedPort4 = Graphics3D.CreateCylinder(StartPt, EndPt, insulatedDiameter, true);
						m_Insulation.Outputs.Add("ObjIns_" + outputNumber, ObjInsulatedPort4);
					}
				}
				else if (partDataBasis == 827)
				{
					if (flangeThick != 0)
					{
						StartPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));
						EndPt.Set(parOutOffsetPort1 - parFace1toCenter, (parOutFacetoCenter - flangeThick) * Math.Cos(45 * (Math.PI / 180)), (parOutFacetoCenter - flangeThick) * Math.Sin(45 * (Math.PI / 180)));
						
						outputNumber = outputNumber + 1;
						Projection3d ObjInsulatedPort4 = Graphics3D.CreateCylinder(StartPt, EndPt, insulatedDiameter, true);
						m_Insulation.Outputs.Add("ObjIns_" + outputNumber, ObjInsulatedPort4);
					}
					
					// Constructing Output for Port5
					UtilityFunctions.GetPipingPortData(5, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
					if (flangeThick != 0)
					{
						StartPt.Set(parOutOffsetPort1 - parFace1toCenter, parOutFacetoCenter * Math.Cos(45 * (Math.PI / 180)), -parOutFacetoCenter * Math.Sin(45 * (Math.PI / 180)));
						EndPt.Set(parOutOffsetPort1 - parFace1toCenter, (parOutFacetoCenter - flangeThick) * Math.Cos(45 * (Math.PI / 180)), -(parOutFacetoCenter - flangeThick) * Math.Sin(45 * (Math.PI / 180)));
						outputNumber = outputNumber + 1;
						// Recomputed from port 5's flange diameter, which the read above put in
						// flangeDiam.
						insulatedDiameter = flangeDiam + 2 * parInsulationThickness;
						Projection3d ObjInsulatedPort5 = Graphics3D.CreateCylinder(StartPt, EndPt, insulatedDiameter, true);
						m_Insulation.Outputs.Add("ObjIns_" + outputNumber, ObjInsulatedPort5);
					}
				}
				#endregion
			}
			catch (Exception Ex)
			{
				throw Ex;
			}
		}
		#endregion
		
		/// <summary>
		/// Builds a variant whose branch is a solid of revolution swept through parAngle around an
		/// axis parallel to Z, with ports placed from seat distances plus each port's cptOffset and
		/// depth. Port 3 data is held in separate locals so the port 1 values in the shared members
		/// stay available for port 1.
		/// </summary>
		private void RunPDB828(Valnovex.SP3D.ReferenceData.Middle.PipeComponent pipeComponent, SP3DConnection connection)
		{
			try
			{
				UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				//Checks for Port3 largest point
				double port3Diam = 0, cptOffset3 = 0, depth3 = 0;
				// Reads port 3's pipe diameter into port3Diam and its offsets into cptOffset3
				// and depth3. This call also overwrites flangeThick and flangeDiam, which were
				// loaded for port 1.
				UtilityFunctions.GetPipingPortData(3, pipeComponent, ref port3Diam, ref flangeThick, ref flangeDiam, ref cptOffset3, ref depth3, true);

				// The swept circle is never wider than port 1's pipe: a port 3 diameter of 0.2
				// against port 1's 0.15 is cut to 0.15.
				if (UtilityFunctions.CompareDoubleGreaterThan(port3Diam, pipeDiam))
					port3Diam = pipeDiam;

				// L and Dist start equal, at the port 3 seat distance plus its offset; Dist places
				// the circle and L places the revolution axis.
				double L = parSeat3toCenter + cptOffset3;
				double Dist = parSeat3toCenter + cptOffset3;
				
				//Creation of revolution solid
				Circle3d basecurve = Graphics3D.CreateCircle(new Position(-Dist, 0, 0), new Vector(-1, 0, 0), port3Diam / 2);

				// L is raised to the circle radius when the seat distance is smaller: 0.102
				// against a radius of 0.15 gives L = 0.15, while the circle stays at x = -0.102.
				if (UtilityFunctions.CompareDoubleLessThan(parSeat3toCenter + cptOffset3, port3Diam / 2))
					L = port3Diam / 2;

				Vector rev_axis = new Vector(0, 0, 1);
				// The axis passes through (-L, L, 0); when L equals Dist the circle centre is L
				// from it, so the sweep is a bend of centreline radius L starting from a circle
				// whose normal points along -X.
				Position rev_orig = new Position(-L, L, 0);
				Revolution3d revsurface = Graphics3D.CreateRevolution(basecurve, rev_axis, rev_orig, parAngle, true);
				
				int outputNumber = 1;
				m_Physical.Outputs.Add("CurSur_" + outputNumber, revsurface);
				//construction of nozzles
				PipeNozzle oPort;
				// Port 2 is read into its own locals only to get depth2 without disturbing port
				// 1's values still held in the shared members.
				double pipeDiam2 = 0, flangeThick2 = 0, flangeDiam2 = 0, cptOffset2 = 0, depth2 = 0;
				UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
				// Port 1 sits at its seat distance plus cptOffset on -X, and its length spans seat
				// to seat plus both depths: parSeat1toSeat2 0.3, depth 0.01 and depth2 0.012 give
				// 0.322.
				oPort = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-parSeat1toCenter - cptOffset, 0, 0), new Vector(-1, 0, 0), parSeat1toSeat2 + depth + depth2, false, true);
				m_Physical.Outputs.Add("PNoz1", oPort);

				// Port 2 sits at seat 1 to seat 2 distance minus seat 1 to centre, plus its own
				// cptOffset, facing +X.
				UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				oPort = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parSeat1toSeat2 - parSeat1toCenter + cptOffset, 0, 0), new Vector(+1, 0, 0), false, true);
				m_Physical.Outputs.Add("PNoz2", oPort);
				// Port 3 uses the locals read at the start: it lies at parSeat3toCenter +
				// cptOffset3 along parAngle in the XY plane and faces outward along that line.
				oPort = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, new Position((parSeat3toCenter + cptOffset3) * Math.Cos(parAngle), (parSeat3toCenter + cptOffset3) * Math.Sin(parAngle), 0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), false, true);
				m_Physical.Outputs.Add("PNoz3", oPort);
				
				
				//insulation creation
				if (UtilityFunctions.CompareDoubleGreaterThan(pipeDiam, port3Diam))
					pipeDiam = port3Diam;

				// The insulated radius is the swept circle's radius plus parInsulationThickness,
				// held 0.0001 below L when larger: L 0.102 with 0.075 + 0.05 = 0.125 becomes
				// 0.1019.
				double insulatedRadius = port3Diam / 2 + parInsulationThickness;
				
				if (UtilityFunctions.CompareDoubleLessThan(L, insulatedRadius))
					insulatedRadius = L - 0.0001;

				// The insulation sweep reuses the physical sweep's circle centre, axis and angle,
				// only with the larger radius.
				basecurve = Graphics3D.CreateCircle(new Position(-Dist, 0, 0), new Vector(-1, 0, 0), insulatedRadius);
				
				rev_orig.Set(-L, L, 0);
				rev_axis.Set(0, 0, 1);
				
				revsurface = Graphics3D.CreateRevolution(basecurve, rev_axis, rev_orig, parAngle, true);
				outputNumber = 1;
				m_Insulation.Outputs.Add("CurSur_" + outputNumber, revsurface);
				
				// Re-reads port 1 data, because the port 2 and 3 reads above overwrote flangeThick and
				// flangeDiam.
				UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				double flangeThick1 = 0, flangeDiam1 = 0, cptOffset1 = 0, depth1 = 0;
				// Port 2's flange values go to their own locals, but pipeDiam is passed as well,
				// so the run insulation below takes port 2's pipe diameter.
				UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
				
				// H is the face-to-face length and L1 the distance from the centre to the port 1
				// face: seat to seat 0.3 with depths 0.01 and 0.012 gives H = 0.322, and
				// parSeat1toCenter 0.15 gives L1 = 0.16, so port 2's face is at x = H - L1 =
				// 0.162.
				double H = parSeat1toSeat2 + depth + depth1;
				double L1 = parSeat1toCenter + depth;
			
				Position StartPt = new Position();
				Position EndPt = new Position();
				int outputNo = 0;
				
				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0) == false)
				{
					double insLength;
					// Port 1 flange insulation is flangeThick plus the insulation thickness long,
					// capped at H.
					if (UtilityFunctions.CompareDoubleGreaterThan(H, (flangeThick + parInsulationThickness)))
					{
						insLength = (flangeThick + parInsulationThickness);
					}
					else
					{
						insLength = H;
					}

					StartPt.Set(-L1, 0, 0);
					EndPt.Set(-L1 + insLength, 0, 0);
					Projection3d insPort1 = Graphics3D.CreateCylinder(StartPt, EndPt, flangeDiam + 2 * parInsulationThickness, true);
					
					outputNo++;
					m_Insulation.Outputs.Add("ObjIns_" + outputNo, insPort1);
				}
				
				
				{
					double diameter = pipeDiam + 2 * parInsulationThickness;

					// Run insulation goes from the back of port 1's flange to port 2's face.
					StartPt.Set(-L1 + flangeThick, 0, 0);
					EndPt.Set(H - L1, 0, 0);
					Projection3d insPort = Graphics3D.CreateCylinder(StartPt, EndPt, diameter, true);
					
					outputNo++;
					m_Insulation.Outputs.Add("ObjIns_" + outputNo, insPort);
				}

				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0) == false)
				{
					// Port 2's flange insulation is drawn inward from its face by flangeThick1.
					StartPt.Set(H - L1, 0, 0);
					EndPt.Set(H - L1 - flangeThick1, 0, 0);
					var diam = flangeDiam1 + 2 * parInsulationThickness;
					Projection3d insPort2 = Graphics3D.CreateCylinder(StartPt, EndPt, diam, true);
					
					outputNo++;
					m_Insulation.Outputs.Add("ObjIns_" + outputNo, insPort2);
				}
				double flangeThick3 = 0;
				// Port 3's flange diameter lands in port3Diam here and its pipe diameter in
				// pipeDiam, so diam below is built from the flange diameter.
				UtilityFunctions.GetPipingPortData(3, pipeComponent, ref pipeDiam, ref flangeThick3, ref port3Diam, ref cptOffset3, ref depth3, true);
				double loc = parSeat3toCenter + cptOffset3;
				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0) == false)
				{
					var diam = port3Diam + 2 * parInsulationThickness;
					StartPt.Set(loc * Math.Cos(parAngle), loc * Math.Sin(parAngle), 0);
					// The cylinder runs from the port 3 face back toward the centre by
					// flangeThick3 plus the insulation thickness, along parAngle.
					EndPt.Set((loc - flangeThick3 - parInsulationThickness) * Math.Cos(parAngle), (loc - flangeThick3 - parInsulationThickness) * Math.Sin(parAngle), 0);
					Projection3d insLpen = Graphics3D.CreateCylinder(StartPt, EndPt, diam, true);
					
					outputNo++;
					m_Insulation.Outputs.Add("ObjIns_" + outputNo, insLpen);
				}
				
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
	#endregion
}
