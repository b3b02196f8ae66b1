namespace Ralralin.WirelessSensor.Yost
{
    public partial class ResponseHeaderIndexes
    {
        /// <summary>
        /// Bit numbers of the first and the last header slot the options switch on (First > Last when none is).
        /// </summary>
        public (int First, int Last) HeaderList
        {
            get
            {
                int first = 32, last = -1;
                for (int bit = 0; bit < 32; ++bit)
                {
                    if (((uint)mask & (1u << bit)) == 0)
                        continue;
                    if (first == 32)
                        first = bit;
                    last = bit;
                }
                return (first, last);
            }
        }

        /// <summary>Index the first slot would take: the indexes count from the start of the frame.</summary>
        public int HeaderStart => WirelessHeader ? 7 : 5;

        /// <summary>Bytes a header slot takes, 0 when the options leave it out.</summary>
        public int SlotLength(int bit)
        {
            var option = (ResponseHeaderOptions)(1u << bit);
            if ((mask & option) == 0)
                return 0;
            switch (option)
            {
                case ResponseHeaderOptions.Timestamp:
                case ResponseHeaderOptions.LogicalID:
                case ResponseHeaderOptions.SN:
                    return 4;
                default:
                    return 1;
            }
        }
    }
}
