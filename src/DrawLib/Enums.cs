namespace Calvetix.XB.Epma.DrawLib
{
    /// <summary>
    /// Position of a label block in its area
    /// </summary>
    public enum Alignment
    {
        UpperLeft, NorthWest = UpperLeft,
        UpperRight, TOPRIGHT = UpperRight, NorthEast = UpperRight,
        MiddleLeft,
        MiddleRight,
        BOTTOMLEFT,
        SouthEast,
    }

    /// <summary>
    /// Direction of a text
    /// </summary>
    public enum Direction
    {
        Horizontal, HORZ = Horizontal, HORIZONTAL = Horizontal,
        Vertical, VERT = Vertical,
    }

    /// <summary>
    /// Direction of the X axis: NORMAL puts the maximum on the left (wavelength decreasing to the right),
    /// Left2Right the minimum (energy increasing to the right)
    /// </summary>
    public enum DrawDirection
    {
        NORMAL, Right = NORMAL,
        Left2Right,
    }

    /// <summary>
    /// Intensity scale
    /// </summary>
    public enum IntensityScaleTypes
    {
        Linear,
        LOG, Log = LOG,
    }

    /// <summary>
    /// Whether a vertical scale prints only its minimum and maximum
    /// </summary>
    public enum MinMaxScaleOnly
    {
        No,
        Yes,
    }

    /// <summary>
    /// Two-state drawing option
    /// </summary>
    public enum Required
    {
        YES, TRUE = YES, Required = YES, Necessary = YES, Support = YES, On = YES,
        NO, FALSE = NO, NoRequired = NO, Unnecessary = NO, NotSupport = NO, Off = NO,
    }
}
