/*
 * Builds the graphics for one check valve variant: a solid body made by revolving a flat profile
 * about the X axis, two pipe nozzles at the faces, and an insulation envelope. The valve lies
 * along X, centred on the origin, with its faces at plus and minus half of parFacetoFace. Port 1
 * data sizes the body and the whole insulation profile. Port 2 data is read only at the end, into
 * the same locals, and sizes just the second port's insulation cylinder.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class CheckValve :CustomSymbolDefinition
    {
        private void RunPDB2271(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipeDiameter = 0.0;
            double flangeThickness = 0.0;
            double cptOffset = 0.0;
            double flangeDiameter = 0.0;
            double depth = 0.0;
            try
            {
                CheckValve refObject = this;           
				UtilityFunctions.CheckParameterForZeroValues(refObject, new string[] { "FacetoFace", "Width" });
                // Port 1 dimensions drive the body profile at both ends, not only at port 1.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter, ref cptOffset, ref depth, true);
                Collection<ICurve> curves = new Collection<ICurve>();
                Line3d line;
                // Straight segment at pipe radius, from the inner face of the port 1 flange to
                // where the bulge starts at -0.35 times face-to-face.
                line = Graphics3D.CreateLine((new Position(-0.5 * parFacetoFace + flangeThickness, pipeDiameter / 2, 0)), (new Position(-0.35 * parFacetoFace, pipeDiameter / 2, 0)));				
                curves.Add(line);
                // Minor-to-major semi-axis ratio chosen so the arc peaks at half of parWidth:
                // F=0.4, W=0.3, D=0.1 gives major 0.14, minor 0.1, peak radius 0.05+0.1=0.15.
                var axisRatio = (0.5 * parWidth - 0.5 * pipeDiameter) / (0.35 * parFacetoFace);
                var arc = Graphics3D.CreateEllipticalArc(new Position(0, pipeDiameter / 2, 0), new Vector(0, 0, -1), new Vector(0.35 * parFacetoFace, 0, 0), axisRatio, Math.PI, Math.PI);
                curves.Add(arc);
                line = Graphics3D.CreateLine((new Position(0.35 * parFacetoFace, pipeDiameter / 2, 0)), (new Position(0.5 * parFacetoFace - flangeThickness, pipeDiameter / 2, 0)));
                curves.Add(line);
                // A full turn about X closes the open profile into the solid body.
                var body = Graphics3D.CreateRevolution(Graphics3D.CreateComplexString(curves), new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true);
                m_Physical.Outputs.Add("Body", body);
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-0.5 * parFacetoFace, 0, 0), new Vector(-1, 0, 0), true, true));
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(0.5 * parFacetoFace, 0, 0), new Vector(1, 0, 0), true, true));                
                // The collection is reused for the insulation profile, since the body is already
                // built from the old curves.
                curves.Clear();            
                // The straight insulation segment is kept only while the arc end at -0.35F minus
                // the thickness still lies inside the flange face; F=0.4 and flange 0.02 allow
                // thickness up to 0.04.
                if(UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.15*parFacetoFace - flangeThickness))
                {
                    line = Graphics3D.CreateLine((new Position(-0.5 * parFacetoFace + flangeThickness, pipeDiameter / 2 + parInsulationThickness, 0)), (new Position(-0.35 * parFacetoFace - parInsulationThickness, pipeDiameter / 2 + parInsulationThickness, 0)));
                    curves.Add(line);
                }                
                // The arc half-length grows by the thickness but is clamped to the flange's inner
                // face.
                var insulationLength = 0.35 * parFacetoFace + parInsulationThickness;
                if(!UtilityFunctions.CompareDoubleLessThan(insulationLength, 0.5*parFacetoFace - flangeThickness))
                {
                    insulationLength = 0.5 * parFacetoFace - flangeThickness;
                }                
                // The minor semi-axis is the body bulge plus the thickness, so the envelope peaks
                // at half of parWidth plus the thickness.
                axisRatio = (0.5 * parWidth - 0.5 * pipeDiameter + parInsulationThickness) / insulationLength;
                arc = Graphics3D.CreateEllipticalArc(new Position(0, pipeDiameter / 2, 0), new Vector(0, 0, -1), new Vector(insulationLength, 0, 0), axisRatio, Math.PI, Math.PI);
                curves.Add(arc);
                if(UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.15*parFacetoFace - flangeThickness))
                {
                    line = Graphics3D.CreateLine((new Position(0.35 * parFacetoFace + parInsulationThickness, pipeDiameter / 2 + parInsulationThickness, 0)), (new Position(0.5 * parFacetoFace - flangeThickness, pipeDiameter / 2 + parInsulationThickness, 0)));
                    curves.Add(line);
                }
                // The start point is given explicitly because the first line may have been left
                // out.
                var insulationCurve = Graphics3D.CreateComplexString(new Position(-0.5 * parFacetoFace + flangeThickness, pipeDiameter / 2 + parInsulationThickness, 0), curves);
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateRevolution(insulationCurve, new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true));                
                Position oPosition = new Position();
                Position oPosition1 = new Position();
                // Cylinders are added only where a flange exists, with near-zero thickness counted
                // as none. Each covers the larger of the flange and pipe diameters plus the
                // thickness all round, and runs from the port face inward over the flange plus the
                // thickness.
                if(UtilityFunctions.CompareDoubleGreaterThan(flangeThickness, 0.000001))
                {                    
                    oPosition.Set(-0.5 * parFacetoFace, 0, 0);
                    oPosition1.Set(-0.5 * parFacetoFace + flangeThickness + parInsulationThickness, 0, 0);
                    m_Insulation.Outputs.Add("Port1Ins", Graphics3D.CreateCylinder(oPosition, oPosition1, Math.Max(flangeDiameter, pipeDiameter) + 2 * parInsulationThickness, true));
                }
                // Overwrites the port 1 values, so only port 2's cylinder uses them.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter, ref cptOffset, ref depth, true);
                if(UtilityFunctions.CompareDoubleGreaterThan(flangeThickness, 0.000001))
                {                    
                    oPosition.Set(0.5 * parFacetoFace, 0, 0);
                    oPosition1.Set(0.5 * parFacetoFace - flangeThickness - parInsulationThickness, 0, 0);	
                    m_Insulation.Outputs.Add("Port2Ins", Graphics3D.CreateCylinder(oPosition, oPosition1, Math.Max(flangeDiameter, pipeDiameter) + 2 * parInsulationThickness, true));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
