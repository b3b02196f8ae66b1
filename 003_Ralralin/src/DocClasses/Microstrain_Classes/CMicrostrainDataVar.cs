/*
 * Exposes the samples of a Microstrain channel through the CVariable interface, with its rate and
 * values read from the channel.
 */
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms.Microstrain;

namespace Ralralin.DocClasses.Microstrain_Classes
{
    /// <summary>The samples of a Microstrain channel as a variable; without a channel it has none.</summary>
    internal class CMicrostrainDataVar : CVariable
    {
        public MicrostrainChannel Channel { get; set; }

        public override CVariable Copy()
        {
            var copy = new CMicrostrainDataVar();
            copy.Copy(this);
            return copy;
        }

        public override void Copy(CVariable aVariable)
        {
            base.Copy(aVariable);
            // aVariable must be a CMicrostrainDataVar, or this cast throws.
            Channel = ((CMicrostrainDataVar)aVariable).Channel;
        }

        /// <summary>
        /// With no channel, the rate is whatever the base class gives.
        /// </summary>
        public override double GetRate() => Channel != null ? Channel.Frequency : base.GetRate();

        public override bool Calvar(int index, out double value)
        {
            value = 0;
            // Valid indexes run from 0 to SamplesCount − 1; with 100 samples, index 100 returns
            // false and a value of 0.
            if (Channel == null || index < 0 || index >= Channel.SamplesCount)
                return false;
            value = Channel.GetValue(index);
            return true;
        }
    }
}
