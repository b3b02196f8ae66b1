using System;

namespace Ralralin.Documents.Gait
{
    /// <summary>Thrown when the foot sensors are asked for before the side of the gait is assigned.</summary>
    public class UnassignedSupportException : Exception
    {
        public UnassignedSupportException(string message) : base(message) { }
    }

    /// <summary>Thrown when the pelvis or foot sensor variables of a gait document cannot be found.</summary>
    public class PelvisIdentificationException : Exception
    {
        public PelvisIdentificationException(string message) : base(message) { }
    }
}
