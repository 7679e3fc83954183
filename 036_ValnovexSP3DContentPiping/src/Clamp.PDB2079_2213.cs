/*
 * Builds clamp solids for two variants, each centred on the origin and lying along the X axis.
 * Both methods read the shared parameter fields and add a "ClampBody" solid to m_Physical and a
 * "ClampBodyInsulation" cylinder to m_Insulation. When insulation thickness is not above 1e-06,
 * the insulation is a 0.002-long, 0.001-diameter placeholder cylinder instead of a real envelope.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// Builds a hexagonal prism whose flats are parClampWidth apart, running from x =
        /// -parClampLength/2 to +parClampLength/2.
        /// </summary>
        void RunPDB2079(SP3DConnection connection)
        {
            try
            {

                // 60 degrees, the angle between adjacent hexagon corners.
                double PAR_CLAMP_ANGLE = System.Math.PI / 3.0;

                Position rootPosition = new Position(-parClampLength / 2, 0, 0);
                Position stretchCenterPosition = new Position();
                Collection<Position> polyLinePositions = new Collection<Position>();

                // Corner angles are 30 + 60*count degrees: count 1 gives 90, and count 7 gives
                // 450, the same corner again. The seven points therefore close the six-sided
                // outline.
                for (int count = 1; count <= 7; ++count)
                {
                    // The corner radius is (width/2)/cos(30°), so the flats fall at width/2. For a
                    // width of 0.1 this gives a radius of about 0.0577.
                    polyLinePositions.Add(new Position(rootPosition.X, rootPosition.Y + parClampWidth / 2 / System.Math.Cos(PAR_CLAMP_ANGLE / 2) * System.Math.Sin(PAR_CLAMP_ANGLE / 2 + count * PAR_CLAMP_ANGLE),
                                                       rootPosition.Z + parClampWidth / 2 / System.Math.Cos(PAR_CLAMP_ANGLE / 2) * System.Math.Cos(PAR_CLAMP_ANGLE / 2 + count * PAR_CLAMP_ANGLE)));

                }

                // Sweeps the outline drawn at x = -length/2 along +X by the full length.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateProjection(Graphics3D.CreateLineString(polyLinePositions),
                                                        new Vector(1, 0, 0), parClampLength, true));

                double insulationLength = parClampLength;
                // Uses the hexagon's corner-to-corner diameter so the cylinder encloses the
                // corners. For a width of 0.1 and a thickness of 0.01, this is about 0.1155 +
                // 0.02.
                double insulationDiameter = parClampWidth / System.Math.Cos(PAR_CLAMP_ANGLE / 2) + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1e-06))
                {
                    // The cylinder extends one thickness past each end face.
                    rootPosition.Set(-insulationLength / 2 - parInsulationThickness, 0, 0);
                    stretchCenterPosition.Set(insulationLength / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    rootPosition.Set(-0.001, 0, 0);
                    stretchCenterPosition.Set(0.001, 0, 0);
                    insulationDiameter = 0.001;	//In case of zero insulation thickness, set insulation handle to negligible width
                }

                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(rootPosition, stretchCenterPosition, insulationDiameter, true));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a flat ring that is parClampWidth thick along X, with outer diameter
        /// parClampDiameter and inner diameter parClampDiameter/5.
        /// </summary>
        void RunPDB2213(SP3DConnection connection)
        {
            try
            {

                // The ring is sized entirely from ClampDiameter, so a zero value is checked first.
                UtilityFunctions.CheckParameterForZeroValues(this, "ClampDiameter");

                Collection<Position> curvePositions = new Collection<Position>();
                // Closed rectangle in the XY plane spanning y = D/10 to D/2. The fifth point
                // repeats the first.
                curvePositions.Add(new Position(parClampWidth / 2, parClampDiameter / 2, 0));
                curvePositions.Add(new Position(-parClampWidth / 2, parClampDiameter / 2, 0));
                curvePositions.Add(new Position(-parClampWidth / 2, parClampDiameter / 10, 0));
                curvePositions.Add(new Position(parClampWidth / 2, parClampDiameter / 10, 0));
                curvePositions.Add(new Position(parClampWidth / 2, parClampDiameter / 2, 0));

                // Revolving the rectangle a full turn about the X axis through the origin produces
                // the annulus.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(curvePositions),
                                                                                new Vector(1, 0, 0), new Position(0, 0, 0), 2 * System.Math.PI, true));

                Position rootPosition = new Position();
                Position stretchCenterPosition = new Position();
                // The outer diameter plus insulation on both sides.
                double insulationDiameter = parClampDiameter + 2 * parInsulationThickness;
                        
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 1e-06))
                {
                    rootPosition.Set(-parClampWidth / 2 - parInsulationThickness, 0, 0);
                    stretchCenterPosition.Set(parClampWidth / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    rootPosition.Set(-0.001, 0, 0);
                    stretchCenterPosition.Set(0.001, 0, 0);
                    insulationDiameter = 0.001;	//In case of zero insulation thickness, set insulation handle to negligible width
                }

                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateCylinder(rootPosition, stretchCenterPosition, insulationDiameter, true));
            }
            catch (Exception)
            {
                throw;
            }   
        }
    }
}
