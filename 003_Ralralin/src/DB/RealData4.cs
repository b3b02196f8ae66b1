using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralralin.DB
{
    /// <summary>
    /// One spatio-temporal parameter of a side: its name, its column (order) and up to 20 values.
    /// The values run from Data0 and stop at the first empty one.
    /// </summary>
    public class RealData4
    {
        public const int MaxDataCount = 20;

        [Required]
        [Key]
        public int RealData4Id { get; set; }

        public int? SpatioTempParamId { get; set; }

        public int? SpatioTempParamRefId { get; set; }

        [Required]
        public int Column { get; set; }

        public string ParameterName { get; set; }

        public Side Side { get; set; }

        public decimal? Data0 { get; set; }
        public decimal? Data1 { get; set; }
        public decimal? Data2 { get; set; }
        public decimal? Data3 { get; set; }
        public decimal? Data4 { get; set; }
        public decimal? Data5 { get; set; }
        public decimal? Data6 { get; set; }
        public decimal? Data7 { get; set; }
        public decimal? Data8 { get; set; }
        public decimal? Data9 { get; set; }
        public decimal? Data10 { get; set; }
        public decimal? Data11 { get; set; }
        public decimal? Data12 { get; set; }
        public decimal? Data13 { get; set; }
        public decimal? Data14 { get; set; }
        public decimal? Data15 { get; set; }
        public decimal? Data16 { get; set; }
        public decimal? Data17 { get; set; }
        public decimal? Data18 { get; set; }
        public decimal? Data19 { get; set; }

        /// <summary>
        /// The value at index (0 to 19).
        /// </summary>
        public decimal? GetDataValue(int index)
        {
            return (decimal?)typeof(RealData4).GetProperty("Data" + index).GetValue(this);
        }

        public void SetDataValue(int index, decimal? value)
        {
            typeof(RealData4).GetProperty("Data" + index).SetValue(this, value);
        }

        /// <summary>
        /// How many values are stored, or null when there are none.
        /// </summary>
        public int? GetNf()
        {
            int n = 0;
            while (n < MaxDataCount && GetDataValue(n).HasValue)
                n++;
            return n == 0 ? (int?)null : n;
        }
    }
}
