/*
 * Builds a pipe coupling symbol along the X axis, centred on the origin, with a physical body, two
 * pipe nozzles facing -X and +X, and an insulation aspect. ConstructOutputs copies every input
 * into a field, reads the part data basis from the catalog part and hands off to one of four
 * builders; any other basis goes to the not-implemented error helper. Each builder reads port
 * dimensions with UtilityFunctions.GetPipingPortData into shared ref locals, so whichever port was
 * read last decides the values used next. Outputs are added by name to m_Physical and
 * m_Insulation, and GetInsDiaAndThick sizes the insulation pieces at the port faces.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
	/// <summary>
	/// Coupling Generic
	///</summary>
	[CacheOption(CacheOptionType.NonCacheable),VariableOutputsAttribute,SymbolVersion("1.0.0.2")]
	public class Coupling : CustomSymbolDefinition
	{
		/// <summary>
		/// Copies of the input values, filled in ConstructOutputs before any builder runs.
		/// RunPDB1_5_10_420_2107 overwrites parFacetoCenter and parFace1toCenter for some bases, so
		/// the fields can differ from the inputs afterwards.
		/// </summary>
		private double parFacetoFace;
		private double parInsulationThickness;
		private double parFacetoCenter;
		private double parFace1toCenter;
		private double parSeattoSeat;
		private double parCouplingLength;
		private double parA;
		/// <summary>
		/// Kept as a field so RunPDB1_5_10_420_2107 can branch again on the basis that selected it.
		/// </summary>
		private int partDataBasis;

		/// <summary>
		/// Input 1 is the catalog part; ConstructOutputs casts its Value to PipeComponent.
		/// </summary>
		[InputCatalogPartAttribute(1)]
		public InputCatalogPart partFclt = null;
		/// <summary>
		/// Inputs 2 to 8 give the index, name, description and default value. Which ones a part
		/// actually needs depends on the basis chosen in ConstructOutputs.
		/// </summary>
		[InputDoubleAttribute(2, "FacetoFace", "Face to Face", 0.05715, true)]
		public InputDouble m_FacetoFace;
		[InputDoubleAttribute(3, "InsulationThickness", "Insulation Thickness", 0.025)]
		public InputDouble m_InsulationThickness;
		[InputDoubleAttribute(4, "FacetoCenter", "Face to Center", 0.05715, true)]
		public InputDouble m_FacetoCenter;
		[InputDoubleAttribute(5, "Face1toCenter", "Face1 to Center", 0.0, true)]
		public InputDouble m_Face1toCenter;
		[InputDoubleAttribute(6, "SeattoSeat", "Seat to Seat", 0.0, true)]
		public InputDouble m_SeattoSeat;
		[InputDoubleAttribute(7, "CouplingLength", "Coupling Length", 0.0, true)]
		public InputDouble m_CouplingLength;
		[InputDoubleAttribute(8, "A", "A", 0.0, true)]
		public InputDouble m_A;
		/// <summary>
		/// Declares Body, PNoz1 and PNoz2. Builders also add other names to this aspect, such as
		/// CouplingRing_1 and CouplingRing_2.
		/// </summary>
		[SymbolOutput("Body", "Body"), SymbolOutput("PNoz1", "Nozzle 1"), SymbolOutput("PNoz2", "Nozzle 2"), AspectAttribute("Physical", "Physical", AspectID.Physical)]
		public AspectDefinition m_Physical = null;
		/// <summary>
		/// Only InsulatedBody is declared. Builders also add names such as InsPNoz1, InsPort1 and
		/// CouplingRing_1 to this aspect.
		/// </summary>
		[SymbolOutput("InsulatedBody", "Insulated Body"), AspectAttribute("Insulation", "Insulation", AspectID.Insulation)]
		public AspectDefinition m_Insulation = null;

		public Coupling()
		{
			// Runs once for each new instance, before any builder calls PortHelper or the other
			// common symbol functions.
			CommonSymbolFunctionLoader.Load();
		}

		/// <summary>
		/// All inputs are read before the switch, so every builder sees the same field values. Each
		/// builder then adds its own outputs.
		/// </summary>
		protected override void ConstructOutputs()
		{
			try
			{
				parFacetoFace = m_FacetoFace.Value;
				parInsulationThickness = m_InsulationThickness.Value;
				parFacetoCenter = m_FacetoCenter.Value;
				parFace1toCenter = m_Face1toCenter.Value;
				parSeattoSeat = m_SeattoSeat.Value;
				parCouplingLength = m_CouplingLength.Value;
				parA = m_A.Value;

				// An explicit cast, so a catalog part that is not a PipeComponent throws
				// InvalidCastException here.
				PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
				SP3DConnection connection = OccurrenceConnection;
				partDataBasis = pipeComponent.PartDataBasis;
				// Bases 1, 5, 10, 420 and 2107 share one builder that branches inside. 3556, 3130
				// and 3131 each have their own.
				switch (partDataBasis)
				{
					//The generic case.
					case 1:
					case 5:
					case 10:
					case 420:
					case 2107:
						RunPDB1_5_10_420_2107(pipeComponent, connection);
						break;

					case 3556:
						RunPDB3556(pipeComponent, connection);
						break;

					case 3130:
						RunPDB3130(pipeComponent, connection);
						break;

					case 3131:
						RunPDB3131(pipeComponent, connection);
						break;

					default:
						UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
						break;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Revolves a profile about X. The profile runs at the larger of the flange and pipe radii,
		/// has a small raised bump at each end and a dip in the middle. It then adds the nozzles,
		/// an overall insulation cylinder and optional insulation at each port face.
		/// </summary>
		private void RunPDB3556(PipeComponent pipeComponent, SP3DConnection connection)
		{
			try
			{
				double pipeDiam = 0, flangeThick = 0, cptOffset = 0, flangeDiam = 0, depth = 0;
				UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

				// The middle arc spans FacetoFace minus twice depth. For example, 0.1 - 2*0.01
				// gives 0.08.
				double effectiveFacetoFace = parFacetoFace - (2.0 * depth);

				// The nine points form three arcs joined by two lines. Points 0 to 2 are the left
				// bump, 3 to 5 the middle dip and 6 to 8 the right bump.
				Collection<Position> cutProfilePoints = new Collection<Position>();
				// tempVar is the radial gap between flangeDiam and pipeDiam. Adding it to
				// pipeDiam/2 puts the profile at the flange radius when the flange is larger.
				double tempVar = System.Math.Abs(flangeDiam - pipeDiam) / 2;
				cutProfilePoints.Add(new Position((-1.00) * parFacetoFace / 2, (pipeDiam / 2) + tempVar, 0));
				// 5% of FacetoFace, used as both the bump's width step and its height. With
				// FacetoFace 0.1, the left bump rises 0.005 at x = -0.045 and returns to the base
				// radius at x = -0.04.
				double tempVar2 = 0.05 * parFacetoFace;
				cutProfilePoints.Add(new Position((-1.00) * parFacetoFace / 2 + tempVar2, (pipeDiam / 2) + tempVar + tempVar2, 0));
				cutProfilePoints.Add(new Position((-1.00) * parFacetoFace / 2 + 2 * tempVar2, (pipeDiam / 2) + tempVar, 0));
				cutProfilePoints.Add(new Position((-1.00) * effectiveFacetoFace / 2, (pipeDiam / 2) + tempVar, 0));
				// The dip depth is 0.3 of the effective length. With effective length 0.08, the
				// middle point sits 0.024 below the base radius at x = 0.
				cutProfilePoints.Add(new Position(0, (pipeDiam / 2) + tempVar - (effectiveFacetoFace * 0.3), 0));
				cutProfilePoints.Add(new Position(effectiveFacetoFace / 2, (pipeDiam / 2) + tempVar, 0));
				cutProfilePoints.Add(new Position(parFacetoFace / 2 - (2 * tempVar2), (pipeDiam / 2) + tempVar, 0));
				cutProfilePoints.Add(new Position(parFacetoFace / 2 - tempVar2, (pipeDiam / 2) + tempVar + tempVar2, 0));
				cutProfilePoints.Add(new Position(parFacetoFace / 2, (pipeDiam / 2) + tempVar, 0));

				//Build the graph.
				Arc3d curve1 = Graphics3D.CreateArc(cutProfilePoints[0], cutProfilePoints[1], cutProfilePoints[2]);
				// Each piece starts where the previous one ends, so the complex string built below
				// is one continuous curve from x = -FacetoFace/2 to +FacetoFace/2.
				Line3d curve2 = Graphics3D.CreateLine(cutProfilePoints[2], cutProfilePoints[3]);
				Arc3d curve3 = Graphics3D.CreateArc(cutProfilePoints[3], cutProfilePoints[4], cutProfilePoints[5]);
				Line3d curve4 = Graphics3D.CreateLine(cutProfilePoints[5], cutProfilePoints[6]);
				Arc3d curve5 = Graphics3D.CreateArc(cutProfilePoints[6], cutProfilePoints[7], cutProfilePoints[8]);

				// The order of curves here must follow the profile from left to right.
				Collection<ICurve> curveStringCollection = new Collection<ICurve>();
				curveStringCollection.Add(curve1);
				curveStringCollection.Add(curve2);
				curveStringCollection.Add(curve3);
				curveStringCollection.Add(curve4);
				curveStringCollection.Add(curve5);
				ComplexString3d complexString = Graphics3D.CreateComplexString(curveStringCollection);

				// A full 2π turn about the X axis through the origin.
				Revolution3d revolution = Graphics3D.CreateRevolution(complexString, new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true);
				m_Physical.Outputs.Add("Body", revolution);

				//Create Port1.
				PipeNozzle port = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position((-1.00) * parFacetoFace / 2, 0, 0), new Vector((-1.00), 0, 0), true, true);
				// The ports sit at the outer ends of the profile, ±FacetoFace/2, and face away
				// from the centre.
				m_Physical.Outputs.Add("PNoz1", port);

				//Create the Port 2.
				port = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0), true, true);
				m_Physical.Outputs.Add("PNoz2", port);

				//Create the insulation aspect.
				Position insulationPortPosition1 = new Position((-1.00) * parFacetoFace / 2 - parInsulationThickness, 0, 0);
				// The overall insulation reaches one insulation thickness past each end face.
				Position insulationPortPosition2 = new Position((parFacetoFace / 2) + parInsulationThickness, 0, 0);
				// tempVar is reused as 2.5% of pipeDiam, and tempVar2 still holds 0.05 FacetoFace
				// when this diameter is computed. For example, with flange 0.1, pipe 0.06,
				// thickness 0.025 and FacetoFace 0.1, the result is 0.1 + 0.05 + 2*(0.0015 +
				// 0.005) = 0.163.
				tempVar = 0.025 * pipeDiam;
				tempVar2 = System.Math.Max(flangeDiam, pipeDiam) + (2 * parInsulationThickness) + (2 * (tempVar + tempVar2));
				Projection3d insulation = Graphics3D.CreateCylinder(insulationPortPosition1, insulationPortPosition2, tempVar2, true);
				m_Insulation.Outputs.Add("InsulatedBody", insulation);

				//Insulation for the PNoz1 face.
				if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThick, 0))
				{
					insulationPortPosition1.Set((-1.00) * parFacetoFace / 2, 0, 0);
					insulationPortPosition2.Set((-1 * parFacetoFace / 2) + (flangeThick + parInsulationThickness), 0, 0);

					// If the face insulation would reach the centre or beyond, it stops at the
					// origin. With FacetoFace 0.1, flangeThick 0.02 and thickness 0.04, 0.06 >=
					// 0.05, so it ends at x = 0.
					if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoFace / 2, flangeThick + parInsulationThickness))
					{
						insulationPortPosition2.Set(0, 0, 0);
					}

					// Uses port 1's flangeDiam, which is still in place because port 2 has not
					// been read yet.
					Projection3d insulationPort1 = Graphics3D.CreateCylinder(insulationPortPosition1, insulationPortPosition2, flangeDiam + (2 * parInsulationThickness), true);
					m_Insulation.Outputs.Add("InsPNoz1", insulationPort1);
				}

				//Insulation for the PNoz2 face.
				UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				// This uses an equality test, while port 1 uses less-than-or-equal, so a negative
				// flangeThick still produces port 2 insulation.
				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0) == false)
				{
					insulationPortPosition1.Set(parFacetoFace / 2, 0, 0);
					// Mirrors the port 1 piece, running inward from +FacetoFace/2. The flangeDiam
					// used below is now port 2's.
					insulationPortPosition2.Set((parFacetoFace / 2) - (flangeThick + parInsulationThickness), 0, 0);
					if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoFace / 2, flangeThick + parInsulationThickness))
					{
						insulationPortPosition2.Set(0, 0, 0);
					}
					Projection3d insulationPort2 = Graphics3D.CreateCylinder(insulationPortPosition1, insulationPortPosition2, flangeDiam + (2 * parInsulationThickness), true);
					m_Insulation.Outputs.Add("InsPNoz2", insulationPort2);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}


		/// <summary>
		/// One builder for five bases. It first derives the half lengths from the basis, then
		/// builds the body, the two nozzles and the insulation, each in branches on partDataBasis.
		/// </summary>
		private void RunPDB1_5_10_420_2107(PipeComponent pipeComponent, SP3DConnection connection)
		{
			try
			{
				// Used only by basis 2107, where both half lengths come from SeattoSeat.
				double facetoCenter = 0.0, face1ToCenter = 0.0; 

				// Only basis 1 reaches the <= test from the switch. For bases 1, 5 and 420,
				// FacetoFace 0.1 sets both half lengths to 0.05, and any FacetoCenter input is
				// replaced.
				if (partDataBasis <= 1 || partDataBasis == 5 || partDataBasis == 420)
				{
					UtilityFunctions.CheckAllParametersForZeroValues(this, "FacetoFace");
					parFacetoCenter = parFacetoFace / 2;
					parFace1toCenter = parFacetoFace / 2;
				}
				else if (partDataBasis == 10)
				{
					// Basis 10 takes both half lengths from the inputs. A zero Face1toCenter
					// copies FacetoCenter, which gives a symmetric body.
					if (UtilityFunctions.CompareDoubleEqualTo(parFace1toCenter, 0))
					{
						parFace1toCenter = parFacetoCenter;
					}
				}
				else if (partDataBasis == 2107)
				{
					UtilityFunctions.CheckAllParametersForZeroValues(this, "SeattoSeat");
					// For SeattoSeat 0.1, each port sits 0.05 from the centre.
					facetoCenter = parSeattoSeat / 2;
					face1ToCenter = parSeattoSeat / 2;
				}

				// Reused by the body and insulation branches below, each of which calls Set before
				// use.
				Position point1 = new Position();
				Position point2 = new Position();
				double pipeDiam = 0, flangeThick = 0, cptOffset = 0, flangeDiam = 0, depth = 0;
				// port1Dia uses the port's flange diameter when it is positive and falls back
				// to pipeDiam when it is zero or negative.
				UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				double port1Dia = flangeDiam;
				if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiam, 0))
				{
					port1Dia = pipeDiam;
				}

				// This second call overwrites pipeDiam, flangeThick, flangeDiam and
				// depth with port 2 data. Later code that needs port 1 values must read them
				// again.
				UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				double port2Dia = flangeDiam;
				if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiam, 0))
				{
					port2Dia = pipeDiam;
				}
				// For example, with port 1 flange 0.15 and port 2 flange 0 on pipe 0.06, port2Dia
				// becomes 0.06 and largerDia is 0.15.
				double largerDia = System.Math.Max(port1Dia, port2Dia);

				if (partDataBasis == 420)
				{
					// Port 1 data is read again because the call at 233 left port 2 values in
					// pipeDiam.
					UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
					Collection<Position> cutProfilePoints = new Collection<Position>();
					// The profile starts and ends on the axis, so revolving it gives a closed
					// body. With FacetoFace 0.1 and pipeDiam 0.05, the ends have radius 0.025 and
					// x from -0.03 to 0.03 has radius 0.03.
					cutProfilePoints.Add(new Position((-1.00) * parFacetoFace / 2, 0, 0));
					cutProfilePoints.Add(new Position((-1.00) * parFacetoFace / 2, pipeDiam / 2, 0));
					// The profile steps up from pipeDiam/2 to 0.6 pipeDiam over the middle 60% of
					// FacetoFace and is revolved about X. The end sections keep radius pipeDiam/2
					// over the outer 20% on each side.
					cutProfilePoints.Add(new Position((-0.30) * parFacetoFace, pipeDiam / 2, 0));
					cutProfilePoints.Add(new Position((-0.30) * parFacetoFace, 0.6 * pipeDiam, 0));
					cutProfilePoints.Add(new Position((0.3) * parFacetoFace, 0.6 * pipeDiam, 0));
					cutProfilePoints.Add(new Position((0.3) * parFacetoFace, pipeDiam / 2, 0));
					cutProfilePoints.Add(new Position(parFacetoFace / 2, pipeDiam / 2, 0));
					cutProfilePoints.Add(new Position(parFacetoFace / 2, 0, 0));

					// Joins the eight points in order with straight segments.
					LineString3d profileLineString = Graphics3D.CreateLineString(cutProfilePoints);
					Revolution3d revolution = Graphics3D.CreateRevolution(profileLineString, new Vector(1.00, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true);

					m_Physical.Outputs.Add("Body", revolution);
				}
				else if (partDataBasis == 1 || partDataBasis == 5 || partDataBasis == 10)
				{
					// For bases 1 and 5 both half lengths are FacetoFace/2. For basis 10 they are
					// the FacetoCenter and Face1toCenter inputs.
					point1.Set((-1.00) * parFacetoCenter, 0, 0);
					point2.Set(parFace1toCenter, 0, 0);
					Projection3d cylinder = Graphics3D.CreateCylinder(point1, point2, largerDia, false);
					m_Physical.Outputs.Add("Body", cylinder);
				}
				else if (partDataBasis == 2107)
				{
					// The body runs depth past each port position, so with SeattoSeat 0.1 and
					// depth 0.01 it spans x = -0.06 to 0.06 while the ports sit at ±0.05.
					point1.Set((-1.00) * facetoCenter - depth, 0, 0);
					point2.Set(face1ToCenter + depth, 0, 0);
					// pipeDiam here is port 2's value, because port 2 was the last port read
					// before this branch.
					Projection3d cylinder = Graphics3D.CreateCylinder(point1, point2, pipeDiam, true);
					m_Physical.Outputs.Add("Body", cylinder);
				}

				//Create Port1.
				Position ptOrigin = new Position();

				// Basis 2107 places the ports at the seat positions and passes false for the
				// seventh CreatePipeNozzle argument, where the other bases pass true.
				if (partDataBasis == 2107)
				{
					ptOrigin.Set((-1.00) * facetoCenter, 0, 0);
					PipeNozzle port = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, ptOrigin, new Vector((-1.00), 0, 0), false, true);
					m_Physical.Outputs.Add("PNoz1", port);
				}
				else
				{
					ptOrigin.Set((-1.00) * parFacetoCenter, 0, 0);
					PipeNozzle port = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, ptOrigin, new Vector((-1.00), 0, 0), true, true);
					m_Physical.Outputs.Add("PNoz1", port);
				}

				//Create the Port 2.
				if (partDataBasis == 2107)
				{
					ptOrigin.Set(face1ToCenter, 0, 0);
					PipeNozzle port = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, ptOrigin, new Vector(1, 0, 0), false, true);
					m_Physical.Outputs.Add("PNoz2", port);
				}
				else
				{
					ptOrigin.Set(parFace1toCenter, 0, 0);
					PipeNozzle port = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, ptOrigin, new Vector(1, 0, 0), true, true);
					m_Physical.Outputs.Add("PNoz2", port);
				}
				
				//Create the insulation aspect.
				if (partDataBasis == 1 || partDataBasis == 5 || partDataBasis == 10)
				{
					point1.Set((-1.00) * parFacetoCenter, 0, 0);
					point2.Set(parFace1toCenter, 0, 0);
					// The same as largerDia plus two thicknesses. For example, 0.15 + 2*0.025 =
					// 0.2.
					double largeDiaWithIns = System.Math.Max(port1Dia, port2Dia) + (2 * parInsulationThickness);
					Projection3d insCyl = Graphics3D.CreateCylinder(point1, point2, largeDiaWithIns, true);
					m_Insulation.Outputs.Add("InsulatedBody", insCyl);
				}
				if (partDataBasis == 420)
				{
					UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
					// For basis 420 these half lengths are FacetoFace/2, set at the top of this
					// method.
					point1.Set((-1.00) * parFacetoCenter, 0, 0);
					point2.Set(parFace1toCenter, 0, 0);
					double largeDiaWithIns = System.Math.Max(port1Dia, port2Dia) + (2 * parInsulationThickness);

					// For basis 420 the insulation diameter is raised to at least 1.2 pipeDiam, the
					// same as the body's widest radius of 0.6 pipeDiam. This keeps the insulation
					// from being thinner than the body.
					if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(largeDiaWithIns, 1.2 * pipeDiam))
					{
						// For example, with pipeDiam 0.05, largerDia 0.05 and thickness 0.002,
						// 0.054 <= 0.06, so the diameter becomes 0.06.
						largeDiaWithIns = 1.2 * pipeDiam;
					}
					Projection3d insCyl = Graphics3D.CreateCylinder(point1, point2, largeDiaWithIns, true);
					m_Insulation.Outputs.Add("InsulatedBody", insCyl);
				}
				if (partDataBasis == 2107)
				{
					// Each end distance measures from the origin to where the body ends, one port
					// depth past the port position.
					double port1EndDistance, port2EndDistance;

					UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
					// port1EndDistance is the distance from the center to the port 1 end of the
					// body, using port 1's depth.
					port1EndDistance = facetoCenter + depth;

					UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
					// This uses facetoCenter, not face1ToCenter, with port 2's depth. The two
					// are equal for this basis because both are SeattoSeat / 2.
					port2EndDistance = facetoCenter + depth;

					double insDia, insLengthPort1, insLengthPort2;
					GetInsDiaAndThick(1, pipeComponent, out insDia, out insLengthPort1, parInsulationThickness);
					// The port insulation piece is clipped to the end distance, so it never passes
					// the centre. With end distance 0.06, flangeThick 0.02 and thickness 0.05,
					// 0.07 becomes 0.06.
					insLengthPort1 = System.Math.Min(port1EndDistance, insLengthPort1);

					point1.Set(-port1EndDistance, 0, 0);
					// Runs inward from the port 1 body end toward the origin.
					point2.Set(-port1EndDistance + insLengthPort1, 0, 0);
					Projection3d insCylinder = Graphics3D.CreateCylinder(point1, point2, insDia, true);
					m_Insulation.Outputs.Add("InsPort1", insCylinder);

					GetInsDiaAndThick(2, pipeComponent, out insDia, out insLengthPort2, parInsulationThickness);
					insLengthPort2 = System.Math.Min(port2EndDistance, insLengthPort2);

					point1.Set(port2EndDistance, 0, 0);
					// Mirrors the port 1 piece, running inward from the +X body end.
					point2.Set(port2EndDistance - insLengthPort2, 0, 0);
					insCylinder = Graphics3D.CreateCylinder(point1, point2, insDia, true);
					m_Insulation.Outputs.Add("InsPort2", insCylinder);

					// pipeDiam is port 2's value here, read just above.
					double bodyInsDia = pipeDiam + 2 * parInsulationThickness;
					// The body insulation diameter is limited to 2 pipeDiam. For example, with
					// pipeDiam 0.05 and a thickness 0.04, 0.13 becomes 0.10.
					bodyInsDia = (UtilityFunctions.CompareDoubleGreaterThan(bodyInsDia, 2 * pipeDiam)) ? 2 * pipeDiam : bodyInsDia;

					// flangeThick now holds port 2 data from the call at 334 and is used
					// for both ends. The body insulation is shortened by that amount at each end,
					// which leaves room for the port insulation pieces.
					point1.Set((-1) * facetoCenter - depth + flangeThick, 0, 0);
					// depth is also port 2's value here, so both ends use port 2's depth and
					// flangeThick.
					point2.Set(face1ToCenter + depth - flangeThick, 0, 0);
					insCylinder = Graphics3D.CreateCylinder(point1, point2, bodyInsDia, true);
					m_Insulation.Outputs.Add("InsulatedBody", insCylinder);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Builds a cylindrical body of length CouplingLength and diameter 1.1 pipeDiam, plus two
		/// rings centred at ±A/2, each 5% of CouplingLength long. It then adds insulated copies of
		/// the body and the rings and a short insulation piece at each port face.
		/// </summary>
		private void RunPDB3130(PipeComponent pipeComponent, SP3DConnection connection)
		{
			try
			{
				UtilityFunctions.CheckAllParametersForZeroValues(this, "CouplingLength");

				double pipeDiam = 0, flangeThick = 0, cptOffset = 0, flangeDiam = 0, depth = 0;
				double ringDia;
				// Port 1 data sizes the body and both physical rings.
				UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

				Position port1Position = new Position((-1.00) * parCouplingLength / 2, 0, 0);
				Position port2Position = new Position(parCouplingLength / 2, 0, 0);

				//The body_1 is a cylinder ending with nozzle 1, base port.
				Projection3d cylinder = Graphics3D.CreateCylinder(port1Position, port2Position, 1.1 * pipeDiam, true);
				m_Physical.Outputs.Add("Body", cylinder);

				//Create insulated body.
				cylinder = Graphics3D.CreateCylinder(port1Position, port2Position, (1.1 * pipeDiam) + (2 * parInsulationThickness), true);
				m_Insulation.Outputs.Add("InsulatedBody", cylinder);

				//Both the logic for parameter A is same, checking for flangeDiam and determining the coupling ring diameter.
				if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam, 0))
				{
					// With no flange diameter, the ring is 1.3 times the pipe diameter. Otherwise
					// it is the mean of the flange and pipe diameters, for example (0.15 + 0.05) /
					// 2 = 0.1.
					ringDia = 1.3 * pipeDiam;
				}
				else
				{
					ringDia = (flangeDiam + pipeDiam) / 2;
				}

				port1Position.Set((-1.00) * parA / 2 - 0.025 * parCouplingLength, 0, 0);
				// With CouplingLength 0.2 and A 0.1, the first ring runs from x = -0.055 to
				// -0.045.
				port2Position.Set((-1.00) * parA / 2 + 0.025 * parCouplingLength, 0, 0);

				//The cylinder_1 is made.
				cylinder = Graphics3D.CreateCylinder(port1Position, port2Position, ringDia, true);
				m_Physical.Outputs.Add("CouplingRing_1", cylinder);

				port1Position.Set(parA / 2 - 0.025 * parCouplingLength, 0, 0);
				port2Position.Set(parA / 2 + 0.025 * parCouplingLength, 0, 0);

				cylinder = Graphics3D.CreateCylinder(port1Position, port2Position, ringDia, true);
				m_Physical.Outputs.Add("CouplingRing_2", cylinder);

				//The port1 is created at the left end of the body.
				PipeNozzle port = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position((-1.00) * parCouplingLength / 2, 0, 0), new Vector((-1.00), 0, 0), true, true);
				m_Physical.Outputs.Add("PNoz1", port);

				// After this call, pipeDiam and flangeDiam hold port 2 values, so the insulated
				// rings below are sized from port 2, while the physical rings use port 1.
				UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

				port = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parCouplingLength / 2, 0, 0), new Vector(1, 0, 0), true, true);
				m_Physical.Outputs.Add("PNoz2", port);

				if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam, 0))
				{
					ringDia = 1.3 * pipeDiam + 2 * parInsulationThickness;
				}
				else
				{
					ringDia = (flangeDiam + pipeDiam) / 2 + 2 * parInsulationThickness;
				}

				// Each insulated ring reaches one insulation thickness past both sides of its
				// ring.
				port1Position.Set((-1.00) * parA / 2 - 0.025 * parCouplingLength - parInsulationThickness, 0, 0);
				port2Position.Set((-1.00) * parA / 2 + 0.025 * parCouplingLength + parInsulationThickness, 0, 0);

				//The cylinder_1 is made.
				Projection3d insCylinder1 = Graphics3D.CreateCylinder(port1Position, port2Position, ringDia, true);
				m_Insulation.Outputs.Add("CouplingRing_1", insCylinder1);

				port1Position.Set(parA / 2 - 0.025 * parCouplingLength - parInsulationThickness, 0, 0);
				port2Position.Set(parA / 2 + 0.025 * parCouplingLength + parInsulationThickness, 0, 0);

				Projection3d insCylinder2 = Graphics3D.CreateCylinder(port1Position, port2Position, ringDia, true);
				m_Insulation.Outputs.Add("CouplingRing_2", insCylinder2);

				//insulation aspect.
				double insDia;
				double insPortThick;
				// The port pieces run inward from each end face by insPortThick. Unlike basis
				// 2107, they are not clipped to the body length.
				GetInsDiaAndThick(1, pipeComponent, out insDia, out insPortThick, parInsulationThickness);

				port1Position.Set((-1.00) * parCouplingLength / 2, 0, 0);
				port2Position.Set((-1.00) * parCouplingLength / 2 + insPortThick, 0, 0);
				Projection3d insCylinderPort1 = Graphics3D.CreateCylinder(port1Position, port2Position, insDia, true);
				m_Insulation.Outputs.Add("InsPort1", insCylinderPort1);

				GetInsDiaAndThick(2, pipeComponent, out insDia, out insPortThick, parInsulationThickness);

				port1Position.Set(parCouplingLength / 2, 0, 0);
				port2Position.Set(parCouplingLength / 2 - insPortThick, 0, 0);
				Projection3d insCylinderPort2 = Graphics3D.CreateCylinder(port1Position, port2Position, insDia, true);
				m_Insulation.Outputs.Add("InsPort2", insCylinderPort2);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Matches the 3130 builder, except the rings sit at fixed fractions of CouplingLength and
		/// the A input is not used.
		/// </summary>
		private void RunPDB3131(PipeComponent pipeComponent, SP3DConnection connection)
		{
			try
			{
				double pipeDiam = 0, flangeThick = 0, cptOffset = 0, flangeDiam = 0, depth = 0;
				double ringDia = 0;
				// Port 1 data sizes the body and both physical rings.
				UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

				Position port1Position = new Position((-1.00) * parCouplingLength / 2, 0, 0);
				Position port2Position = new Position(parCouplingLength / 2, 0, 0);

				//The body_1 is a cylinder ending with nozzle 1, base port.
				Projection3d cylinder = Graphics3D.CreateCylinder(port1Position, port2Position, 1.1 * pipeDiam, true);
				m_Physical.Outputs.Add("Body", cylinder);

				//Create insulated body.
				cylinder = Graphics3D.CreateCylinder(port1Position, port2Position, (1.1 * pipeDiam) + (2 * parInsulationThickness), true);
				m_Insulation.Outputs.Add("InsulatedBody", cylinder);

				//Both the logic for parameter A is same, checking for flangeDiam and determining the coupling ring diameter.
				if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam, 0))
				{
					ringDia = 1.3 * pipeDiam;
				}
				else
				{
					ringDia = (flangeDiam + pipeDiam) / 2;
				}

				port1Position.Set((-0.105) * parCouplingLength, 0, 0);
				// With CouplingLength 0.2, the first ring spans x = -0.021 to -0.011 and the
				// second spans 0.011 to 0.021.
				port2Position.Set((-0.055) * parCouplingLength, 0, 0);

				//The cylinder_1 is made.
				cylinder = Graphics3D.CreateCylinder(port1Position, port2Position, ringDia, true);
				m_Physical.Outputs.Add("CouplingRing_1", cylinder);

				port1Position.Set(0.105 * parCouplingLength, 0, 0);
				// The outer end is given first here, but the same segment results as for the first
				// ring.
				port2Position.Set(0.055 * parCouplingLength, 0, 0);

				cylinder = Graphics3D.CreateCylinder(port1Position, port2Position, ringDia, true);
				m_Physical.Outputs.Add("CouplingRing_2", cylinder);

				PipeNozzle port = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position((-1.00) * parCouplingLength / 2, 0, 0), new Vector((-1.00), 0, 0), true, true);
				m_Physical.Outputs.Add("PNoz1", port);

				// Later ring insulation diameters come from port 2's data.
				UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);

				port = Valnovex.SP3D.CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parCouplingLength / 2, 0, 0), new Vector(1, 0, 0), true, true);
				m_Physical.Outputs.Add("PNoz2", port);

				if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam, 0))
				{
					ringDia = 1.3 * pipeDiam + 2 * parInsulationThickness;
				}
				else
				{
					ringDia = (flangeDiam + pipeDiam) / 2 + 2 * parInsulationThickness;
				}

				port1Position.Set((-0.105) * parCouplingLength - parInsulationThickness, 0, 0);
				// Each insulated ring is widened by one thickness on both sides. For the second
				// ring, the points below are given outer end first.
				port2Position.Set((-0.055) * parCouplingLength + parInsulationThickness, 0, 0);

				//The cylinder_1 is made.
				Projection3d insCylinder1 = Graphics3D.CreateCylinder(port1Position, port2Position, ringDia, true);
				m_Insulation.Outputs.Add("CouplingRing_1", insCylinder1);

				port1Position.Set(0.105 * parCouplingLength + parInsulationThickness, 0, 0);
				port2Position.Set(0.055 * parCouplingLength - parInsulationThickness, 0, 0);

				Projection3d insCylinder2 = Graphics3D.CreateCylinder(port1Position, port2Position, ringDia, true);
				m_Insulation.Outputs.Add("CouplingRing_2", insCylinder2);

				//insulation aspect.
				double insDia;
				double insPortThick;
				// The port pieces run inward from each end face by insPortThick and are not
				// clipped to the body.
				GetInsDiaAndThick(1, pipeComponent, out insDia, out insPortThick, parInsulationThickness);

				port1Position.Set((-1.00) * parCouplingLength / 2, 0, 0);
				port2Position.Set((-1.00) * parCouplingLength / 2 + insPortThick, 0, 0);
				Projection3d insCylinderPort1 = Graphics3D.CreateCylinder(port1Position, port2Position, insDia, true);
				m_Insulation.Outputs.Add("InsPort1", insCylinderPort1);

				GetInsDiaAndThick(2, pipeComponent, out insDia, out insPortThick, parInsulationThickness);

				port1Position.Set(parCouplingLength / 2, 0, 0);
				port2Position.Set(parCouplingLength / 2 - insPortThick, 0, 0);
				Projection3d insCylinderPort2 = Graphics3D.CreateCylinder(port1Position, port2Position, insDia, true);
				m_Insulation.Outputs.Add("InsPort2", insCylinderPort2);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Returns the port's insulation diameter, which is the larger of pipeDiam and flangeDiam
		/// plus two thicknesses, and the length of the insulation piece at the port face.
		/// </summary>
		private void GetInsDiaAndThick(int portIndex, PipeComponent pipeComponent, out double insDia, out double insPortThick, double insulationThick)
		{
			try
			{
				double pipeDiam = 0, flangeThick = 0, flangeDiam = 0, cptOffset = 0, depth = 0;
				
				// Reads the port's data into its own locals, so the caller's port variables are
				// not changed.
				UtilityFunctions.GetPipingPortData(portIndex, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth, true);
				// For example, pipe 0.06, flange 0.15 and thickness 0.025 give 0.15 + 0.05 = 0.2.
				insDia = System.Math.Max(pipeDiam, flangeDiam) + (2 * insulationThick);
				// When the flange thickness is zero, a length of 0.0001 is used instead, so the
				// port insulation cylinder always has some length.
				if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
				{
					insPortThick = 0.0001;
				}
				else
				{
					// For example, flangeThick 0.02 and thickness 0.025 give a piece 0.045 long.
					insPortThick = flangeThick + insulationThick;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
