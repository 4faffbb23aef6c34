/*
 * Holds one printer counter reading, made of total, mono and color counts tagged with a counter
 * type, and stores it through CountersDB, keyed by ID within a group reading. GetProductionCounter
 * folds the readings of one group into a single production figure. Its Total comes from the
 * General counter. Its Color is taken from the first Total or Engine_Cycles counter with a
 * positive color; failing that, from the sum of Print, Copy and FaxReceived; failing that, from
 * the General total. Save chooses insert or update by whether ID is still 0, and Remove deletes by
 * that ID.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Business.Counters
{
    public class Counter
    {
        int _total = 0;
        int _mono = 0;
        int _color = 0;
        CounterType _type;
        /// <summary>
        /// Stamped with local time when the object is built. DateTimeRead has no setter, so within
        /// this class the value never changes after construction.
        /// </summary>
        DateTime _dateTimeRead = DateTime.Now;
        /// <summary>
        /// 0 marks a counter that has not been stored yet, and Save relies on this to choose Insert
        /// over Update.
        /// </summary>
        int _id = 0;
        int _groupReadingID = 0;

        public int GroupReadingID
        {
            get { return _groupReadingID; }
            set { _groupReadingID = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }



        public DateTime DateTimeRead
        {
            get { return _dateTimeRead; }
        }

        public int Total
        {
            get { return _total; }
            set { _total = value; }
        }

        public int Mono
        {
            get { return _mono; }
            set { _mono = value; }
        }

        public int Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// Makes JSON carry Type as the enum member name rather than its numeric value.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CounterType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Construtor padrão para objeto da classe Counter.
        /// </summary>
        public Counter()
        {
            _total = 0;
            _mono = 0;
            _color = 0;
            _dateTimeRead = DateTime.Now;
            _id = 0;
        }

        /// <summary>
        /// Construtor para objeto da classe Counter com o parâmetro informado.
        /// </summary>
        /// <param name="type">Tipo de contador que está sendo lido pela impressora. </param>
        public Counter(CounterType type): this()
        {
            _type = type;
        }

        #region Métodos Estáticos

        /// <summary>
        /// Identifica o contador que é responsável pela produção.
        /// </summary>
        /// <param name="cList"></param>
        /// <returns></returns>
        public static Counter GetProductionCounter(List<Counter> cList)
        {
            // A null or empty list throws rather than returning an all-zero counter, so callers
            // must be ready to catch it.
            if ((cList == null) || (cList.Count == 0))
            {
                throw new Exception("Não foi possível indentificar o contador de produção, lista de contadores vazia.");
            }

            // The result is a fresh, unsaved counter with ID 0 and the default Type. Mono is never
            // set here, so only Total and Color carry meaning.
            Counter cProduction = new Counter();

            //Pega o total do contador GENERAL
            foreach (Counter c in cList)
            {
                // Only the first General counter is used. Its Total stays as the result's Total
                // through every later branch, while its Color is only a starting value.
                if (c.Type == CounterType.General)
                {
                    cProduction.Total = c.Total;
                    cProduction.Color = c.Color;
                    break;
                }
            }

            //Existe algum contador do tipo TOTAL?
            foreach (Counter c in cList)
            {
                // A Total counter, or after it an Engine_Cycles counter, with a positive Color
                // wins outright and returns at once, overriding the General color. Ones with Color
                // 0 are passed over.
                if ((c.Type == CounterType.Total) && (c.Color > 0))
                {
                    cProduction.Color = c.Color;
                    return cProduction;
                }
            }

            //Existe algum contador do tipo Engine Cycles?
            foreach (Counter c in cList)
            {
                if ((c.Type == CounterType.Engine_Cycles) && (c.Color > 0))
                {
                    cProduction.Color = c.Color;
                    return cProduction;
                }
            }

            //Se não contiver nenhum dos contadores do tipo TOTAL, deverão ser totalizados todos os contadores do tipo PRINT, COPY e Fax received. 
            if (cProduction.Color == 0)
            {
                // This sum runs only when the General color was 0 or absent. Example: General
                // Total 500 and Color 0, with Print Color 120 and Copy Color 30, gives Color 150.
                // A General Color of 80 skips the sum and stays 80.
                foreach (Counter c in cList)
                {
                    if (c.Type == CounterType.Print)
                        cProduction.Color += c.Color;
                    if (c.Type == CounterType.Copy)
                        cProduction.Color += c.Color;
                    if (c.Type == CounterType.FaxReceived)
                        cProduction.Color += c.Color;
                }
            }

            // This is the last fallback: if every source gave 0, Color takes the General total,
            // e.g. 500. With no General counter at all, both stay 0.
            if (cProduction.Color == 0)
                cProduction.Color = cProduction.Total;

            return cProduction;
        }

        /// <summary>
        /// Loads every counter stored for one group reading, using a new CountersDB object on each
        /// call.
        /// </summary>
        public static List<Counter> GetCountersList(int countersGroupReadingID)
        {
            DataAccess.CountersDB cdb = new JalvaTec.tormeTro.Host.Business.DataAccess.CountersDB();
            return cdb.GetCountersList(countersGroupReadingID);
        }

        #endregion

        #region Métodos Publicos

        public void Save()
        {
            DataAccess.CountersDB cdb = new JalvaTec.tormeTro.Host.Business.DataAccess.CountersDB();

            // Insert returns the new row's ID, which is kept so that a second Save updates the
            // same row instead of inserting again.
            if (_id == 0)
                _id = cdb.Insert(this);
            else
                cdb.Update(this);
        }

        public void Remove()
        {
            DataAccess.CountersDB cdb = new JalvaTec.tormeTro.Host.Business.DataAccess.CountersDB();

            // Deletes the row with this ID and leaves the object's fields as they are, ID
            // included, so a later Save on this object goes to Update rather than Insert.
            cdb.Delete(_id);
        }

        #endregion

        public override bool Equals(object obj)
        {
            // Two counters are equal when their Type matches, whatever their counts or IDs, so
            // List methods such as Contains and Remove match by type alone.
            return (this.Type == ((Counter)obj).Type);
        }

        public override int GetHashCode()
        {
            // The hash comes from object identity, not from Type.
            return base.GetHashCode();
        }
    }
}
