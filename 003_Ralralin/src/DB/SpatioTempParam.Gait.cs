using System.Collections.Generic;
using System.Linq;
using Ralralin.DocClasses.Gait;

namespace Ralralin.DB
{
    /// <summary>
    /// Conversion between the stored spatio-temporal parameters and the gait analysis averages.
    /// </summary>
    public partial class SpatioTempParam
    {
        /// <summary>
        /// Enregistre les paramètres à partir des résultats du test de marche
        /// </summary>
        /// <param name="test">le test ayant produit les paramètres. Valable pour un test amputé ou sain</param>
        /// <param name="leftAverageSupport">résultat de la marche à gauche</param>
        /// <param name="rightAverageSupport">résultat de la marche à droite</param>
        public static void RecordSpatioTempParams(Test test, AverageSupport leftAverageSupport, AverageSupport rightAverageSupport)
        {
            // Each side holds up to 20 values per parameter; the same 20 fixes the padding and the
            // Data0..Data19 fields below. The rows and their values are stored with the test, when
            // it is saved.
            var parametersLeft = new SpatioTempParam(Side.Left, 20, test);
            var parametersRight = new SpatioTempParam(Side.Right, 20, test);

            int i = 0;
            // Column numbers follow the order in which reflection returns the properties, counting
            // only those that hold a Parameter, so null or non-Parameter properties use no number.
            foreach(var l in leftAverageSupport.GetType().GetProperties().Where(p => p.PropertyType == typeof(Parameter)))
            {
                var oName = l.GetValue(leftAverageSupport) as Parameter;

                if (oName == null) continue;
 
                // A list with more than 20 values is stored only up to index 19; a shorter list is
                // padded with nulls so that indexes 0..19 can always be read.
                List<decimal?> parameterDatas = new List<decimal?>(oName.data);
                while (parameterDatas.Count < 20)
                    parameterDatas.Add(null);

                parametersLeft.Parameters.Add(new RealData4() { SpatioTempParamId = parametersLeft.SpatioTempParamId, Column = i++, Data0 = parameterDatas[0], Data1 = parameterDatas[1], Data2 = parameterDatas[2], Data3 = parameterDatas[3], Data4 = parameterDatas[4], Data5 = parameterDatas[5], Data6 = parameterDatas[6], Data7 = parameterDatas[7], Data8 = parameterDatas[8], Data9 = parameterDatas[9], Data10 = parameterDatas[10], Data11 = parameterDatas[11], Data12 = parameterDatas[12], Data13 = parameterDatas[13], Data14 = parameterDatas[14], Data15 = parameterDatas[15], Data16 = parameterDatas[16], Data17 = parameterDatas[17], Data18 = parameterDatas[18], Data19 = parameterDatas[19], ParameterName = oName.parameterName });
            }
            
            // The counter restarts so that right-side columns also begin at 0.
            i = 0;
            foreach(var l in rightAverageSupport.GetType().GetProperties().Where(p => p.PropertyType == typeof(Parameter)))
            {
                var oName = l.GetValue(rightAverageSupport) as Parameter;

                if (oName == null) continue;
 
                List<decimal?> parameterDatas = new List<decimal?>(oName.data);
                while (parameterDatas.Count < 20)
                    parameterDatas.Add(null);

                parametersRight.Parameters.Add(new RealData4() { SpatioTempParamId = parametersRight.SpatioTempParamId, Column = i++, Data0 = parameterDatas[0], Data1 = parameterDatas[1], Data2 = parameterDatas[2], Data3 = parameterDatas[3], Data4 = parameterDatas[4], Data5 = parameterDatas[5], Data6 = parameterDatas[6], Data7 = parameterDatas[7], Data8 = parameterDatas[8], Data9 = parameterDatas[9], Data10 = parameterDatas[10], Data11 = parameterDatas[11], Data12 = parameterDatas[12], Data13 = parameterDatas[13], Data14 = parameterDatas[14], Data15 = parameterDatas[15], Data16 = parameterDatas[16], Data17 = parameterDatas[17], Data18 = parameterDatas[18], Data19 = parameterDatas[19], ParameterName = oName.parameterName });
        
            }

            // Then each side's mean of every support parameter found (stance, swing, stride length...), in the
            // columns that follow.
            foreach ((SpatioTempParam parameters, AverageSupport average) in new[] { (parametersLeft, leftAverageSupport), (parametersRight, rightAverageSupport) })
                for (int p = 0; p < (int)SupportParameters.ParamsCount; p++)
                    if (average.Parameters[p] is double mean && !double.IsNaN(mean) && !double.IsInfinity(mean))
                        parameters.Parameters.Add(new RealData4 { Column = parameters.Parameters.Count, ParameterName = ((SupportParameters)p).ToString(), Data0 = (decimal)mean });
        }

        /// <summary>
        /// Convertit les paramètres spatio-temporels en résultats standard de marche
        /// </summary>
        /// <param name="a">le résultat de marche à remplir</param>
        private void FillSpatioTempParams(AverageSupport a)
        {
            int i;

            foreach(var p in Parameters)
            {
                // A row is skipped when GetNf has no value.
                var nf = p.GetNf();
                if (!nf.HasValue) continue;
                List<decimal?> data = new List<decimal?>();
                for (i = 0; i < nf; i ++)
                {
                    data.Add(p.GetDataValue(i));
                }

                // Row names must match these strings exactly; a name not listed is ignored. The
                // last number passed to Parameter runs from 1 to 18 in this fixed order.
                switch (p.ParameterName)
                {
                    case "ShortMinAccX":
                        a.ShortMinAccX = new Parameter(data, p.Side, p.ParameterName, 1);
                        break;
                    case "PreImpactPeakAccZ":
                        a.PreImpactPeakAccZ = new Parameter(data, p.Side, p.ParameterName, 2);
                        break;
                    case "ImpactPeakAccZ":
                        a.ImpactPeakAccZ = new Parameter(data, p.Side, p.ParameterName, 3);
                        break;
                    case "MaxAccX":
                        a.MaxAccX = new Parameter(data, p.Side, p.ParameterName, 4);
                        break;
                    case "GaitCycle":
                        a.GaitCycle = new Parameter(data, p.Side, p.ParameterName, 5);
                        break;
                    case "MidSwingTime":
                        a.MidSwingTime = new Parameter(data, p.Side, p.ParameterName, 6);
                        break;
                    case "TangTime":
                        a.TangTime = new Parameter(data, p.Side, p.ParameterName, 7);
                        break;
                    case "HeelOffTime":
                        a.HeelOffTime = new Parameter(data, p.Side, p.ParameterName, 8);
                        break;
                    case "FootFlatTime":
                        a.FootFlatTime = new Parameter(data, p.Side, p.ParameterName, 9);
                        break;
                    case "Impact":
                        a.Impact = new Parameter(data, p.Side, p.ParameterName, 10);
                        break;
                    case "Landing":
                        a.Landing = new Parameter(data, p.Side, p.ParameterName, 11);
                        break;
                    case "CarryOver":
                        a.CarryOver = new Parameter(data, p.Side, p.ParameterName, 12);
                        break;
                    case "Braking":
                        a.Braking = new Parameter(data, p.Side, p.ParameterName, 13);
                        break;
                    case "Slapping":
                        a.Slapping = new Parameter(data, p.Side, p.ParameterName, 14);
                        break;
                    case "Supination":
                        a.Supination = new Parameter(data, p.Side, p.ParameterName, 15);
                        break;
                    case "Daction":
                        a.Daction = new Parameter(data, p.Side, p.ParameterName, 16);
                        break;
                    case "Push":
                        a.Push = new Parameter(data, p.Side, p.ParameterName, 17);
                        break;
                    case "NegativePeakPower":
                        a.NegativePeakPower = new Parameter(data, p.Side, p.ParameterName, 18);
                        break;
                }

            }
        }


        /// <summary>
        ///  Recherche les résultats des paramètres spatio-temporels dans la base
        /// </summary>
        /// <returns>les résultats regroupés contenus dans un AverageSupport</returns>
        public AverageSupport GetAverageSupport()
        {
            // The result is created for this row's own Side, so left and right rows each give a
            // separate AverageSupport.
            AverageSupport a = AverageSupport.Create(Side);
            FillSpatioTempParams(a);
            return a;
        }
    }
}
