using System;
using Valnovex.SP3D.Common.Middle.Services.Hidden;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using SP3DPIA.Geom3d;

namespace Valnovex.SP3D.CommonSymbolFunctions
{
    #region Custom structure used for normals of Instruments

    /// <summary>
    /// The structure Normal is a 6 doubled array containing both a position and a normalized vector direction.
    /// </summary>
    public struct Normal
    {

        private double m_PositionX;
        private double m_PositionY;
        private double m_PositionZ;
        private double m_VecX;
        private double m_VecY;
        private double m_VecZ;

        /// <summary>
        /// Creates a new instance of a normal
        /// </summary>
        public Normal(double positionX, double positionY, double positionZ, double vecX, double vecY, double vecZ)
		{
            m_PositionX = positionX;
            m_PositionY = positionY;
            m_PositionZ = positionZ;
            m_VecX = vecX;
            m_VecY = vecY;
            m_VecZ = vecZ;
		}

        /// <summary>
        /// Creates a new instance of a normal using a position and a vector
        /// </summary>
        public Normal(Position position, Vector vector)
        {
            // The vector components are copied unchanged; nothing here normalizes them.
            m_PositionX = position.X;
            m_PositionY = position.Y;
            m_PositionZ = position.Z;
            m_VecX = vector.X;
            m_VecY = vector.Y;
            m_VecZ = vector.Z;

        }


        /// <summary>
        /// Converts a normal to an array
        /// </summary>
        public Array ToArray()
        {
            double[] tempArray;
            // The order is position X, Y, Z followed by vector X, Y, Z.
            tempArray = new double[6] { m_PositionX, m_PositionY, m_PositionZ, m_VecX, m_VecY, m_VecZ };
            return tempArray;
        }

        /// <summary>
        /// Load a OOS array into a normal variable
        /// </summary>
        public void LoadFromArray(Array array)
        {
            // An array that does not have exactly six elements is ignored and leaves the current
            // values unchanged. Each element must be a boxed double, or the cast throws.
            if (array.Length == 6)
            {
                m_PositionX = (double)array.GetValue(0);
                m_PositionY = (double)array.GetValue(1);
                m_PositionZ = (double)array.GetValue(2);

                m_VecX = (double)array.GetValue(3);
                m_VecY = (double)array.GetValue(4);
                m_VecZ = (double)array.GetValue(5);
                
            }

        }
    }
    #endregion
}
