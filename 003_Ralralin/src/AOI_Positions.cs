namespace Ralralin
{
    // Predefined positions
    public enum AOI_Positions
    {
        TopLeft,      // The camera's Image AOI will be moved to the top left corner of the sensor.
        TopRight,     // The camera's Image AOI will be moved to the top right corner of the sensor.
        BottomLeft,   // The camera's Image AOI will be moved to the bottom left corner of the sensor.
        BottomRight,  // The camera's Image AOI will be moved to the bottom right corner of the sensor.
        Center,       // The camera's Image AOI will be moved to the center of the sensor.
        U_LEFT = TopLeft,
        U_RIGHT = TopRight,
        L_LEFT = BottomLeft,
        L_RIGHT = BottomRight,
        CENTER = Center
    }
}
