/*
 * Extracts the first run of digits from Model, ignoring spaces, as a nullable integer. For
 * example, "ComColor 7050R" becomes "ComColor7050R", the digit run starts at index 8, and the
 * result is 7050. A Model with no digits gives null, and a null Model throws when Replace is
 * called.
 */
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RisoModels
{
    public class ModelHelper
    {
        public int? Series
        {
            get
            {
                int? retorno = null;

                string m = Model.Replace(" ", string.Empty);

                for (int i = 0; i < m.Length; i++)
                {
                    if (Char.IsDigit(m, i))
                    {
                        int t = 0;
                        while (t + i < m.Length && Char.IsDigit(m, t + i))
                        {
                            t++;
                        }

                        string nomeInterno = m.Substring(i, t);

                        int intModel = 0;
                        // If the digit run does not parse, for example because it has too many
                        // digits to fit an int, the result stays null. The break then stops the
                        // search, so any later digit runs are never tried.
                        if (int.TryParse(nomeInterno, out intModel))
                        {
                            retorno = intModel;
                        }
                        break;
                    }
                }

                return retorno;
            }
        }

        public string Model { get; set; }

        public ModelHelper(string model)
        {
            this.Model = model;
        }
    }
}
