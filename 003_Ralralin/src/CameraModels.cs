/*
 * Camera model identifiers in numbered blocks: implicit values from 0, then explicit ranges
 * starting at 1001 and at 2000.
 */
namespace Ralralin
{
    public enum CameraModels
    {
        unknown = 0,

        /// <summary>
        /// Implicit values run from 1 (scA640_120gc) to 13 (Acq90_75gc); inserting an entry here
        /// renumbers every later implicit member.
        /// </summary>
        scA640_120gc,
        piA640_210gc,
        acA640_100gc,
        acA645_100gc,
        acA2000_50gc,
        acA640_120gc,

        av,
        Acq450_26gm,
        Acq450_26gc,
        Acq180_45gm,
        Acq180_45gc,
        Acq90_75gm,
        Acq90_75gc,
        
        /// <summary>
        /// Explicit values from 1001 keep this block fixed whatever changes above.
        /// </summary>
        ui122xle_c = 1001,
        ui124xle_c = 1002,
        ui522x_c = 1003,
        ui524x_c = 1004,
        ui525x_c = 1005,
        ui324x_c = 1006,
        ui325x_c = 1007,
        ui336x_c = 1008,
        ui337x_c = 1009,
        ui306x_c = 1010,
        ui314x_c = 1011,
        ui326x_c = 1012,
        ui3013xc = 1013,
        ui1050xs = 1014,
        ui359x_c = 1015,
        ui316x_c = 1016,
        ui3860x_c = 1017,

        /// <summary>
        /// 2000 opens the next block, and the models after it count up from 2001.
        /// </summary>
        baslerPylon6 = 2000,

        acA1440_73gc = 2001,
        acA1440_220uc = 2002,
        acA1920_48gc = 2003,
        acA1920_150uc = 2004,
        acA1920_50gc = 2005,
        acA1920_155uc = 2006,

        a2A1920_51gcBAS = 2007,
        a2A1920_160ucBAS = 2008,
    }
}
