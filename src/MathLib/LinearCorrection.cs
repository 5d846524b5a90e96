namespace Calvetix.XB.Epma.MathLib
{
    /// <summary>
    /// Beam-current drift correction of a measured scan.
    /// </summary>
    public static class LinearCorrection
    {
        #region Methods
        /// <summary>
        /// Scales every point in place to the set current, assuming the beam current drifted linearly from
        /// <paramref name="startBC"/> (first point) to <paramref name="endBC"/> (last point):
        /// data[i] *= setCurrent / (startBC + (endBC - startBC) * i / (n - 1)).
        /// Points whose interpolated current is not positive are left as they are.
        /// </summary>
        /// <param name="setCurrent">set (nominal) beam current</param>
        /// <param name="startBC">current sampled at the start of the scan (same unit)</param>
        /// <param name="endBC">current sampled at the end of the scan (same unit)</param>
        /// <param name="data">intensities, corrected in place</param>
        public static void Correct(double setCurrent, double startBC, double endBC, double[] data)
        {
            int n = data.Length;
            for (int i = 0; i < n; i++)
            {
                double current = n > 1 ? startBC + (endBC - startBC) * i / (n - 1) : startBC;
                if (current > 0.0)
                {
                    data[i] *= setCurrent / current;
                }
            }
        }
        #endregion
    }
}
