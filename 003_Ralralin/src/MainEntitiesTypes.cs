namespace Ralralin
{
namespace DB
{
namespace Forms
{
    /// <summary>
    /// The values are implicit, from 0 to 5.
    /// </summary>
    public enum MainEntitiesTypes
    {
      Operator,
      Patient,
      Test,
      PGP,
      OPL,
      Test_Acquisition
    }
}
}
}
