/*
 * Represents one reading of a printer's counters: an id, the printer device id, the read time and
 * a list of Counter objects. Every database step goes through a new CountersGroupReadingDB.
 * Counters are fetched with Counter.GetCountersList or saved one by one with Counter.Save. A
 * reading is created with Insert while its Id is 0, and Load, LoadCountersList, Delete and Update
 * then work from the Id it holds. Update reconciles the stored counters with a new reading by list
 * position, so this object's counters must be loaded before it is called.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Business
{
    public class CountersGroupReading
    {
        #region Attributes

        /// <summary>
        /// 0 means not yet stored; Insert refuses any other value.
        /// </summary>
        private int _id;
        private int _printerDeviceID;
        private DateTime _dateTimeRead;
        /// <summary>
        /// Never null after either constructor, though the property setter can replace it with
        /// null.
        /// </summary>
        private List<Counter> _countersList;        
        #endregion

        #region Properties
        public int Id
        {
            get { return this._id; }
            set { _id = value; }
        }

        public int PrinterDeviceID
        {
            get { return _printerDeviceID; }
            set { _printerDeviceID = value; }
        }

        public DateTime DateTimeRead
        {
            get { return _dateTimeRead; }
            set { _dateTimeRead = value; }
        }

        public List<Counter> CountersList
        {
            get { return _countersList; }
            set { _countersList = value; }
        }

        #endregion

        #region Contructors
        /// <summary>
        /// Create a new instance of createGroupReading.
        /// </summary>
        public CountersGroupReading()
        {
            this._id = 0;
            this._printerDeviceID = 0;
            this._dateTimeRead = new DateTime();
            this._countersList = new List<Counter>();
        }


        /// <summary>
        /// Create a new instance of createGroupReading used to manipulate the data.
        /// </summary>
        /// <param name="id">Id for the object to retrieve or save.</param>          
        public CountersGroupReading(int id)
        {
            this._id = id;
            this._printerDeviceID= 0;
            this._dateTimeRead = new DateTime();
            this._countersList = new List<Counter>();
        }
        #endregion

        #region Load
        /// <summary>
        /// Load the Group Reading mapped witch actual id in the database.
        /// </summary>
        public void Load()
        {
            // Loads only the header fields and leaves CountersList as it was.
            this.Load(false);
        }

        /// <summary>
        /// Load the Group Reading mapped witch actual id in the database.
        /// </summary>
        /// <param name="isLoadCounters">True to load the counters</param>
        public void Load(bool isLoadCounters)
        {
            CountersGroupReadingDB countersGroupReadingDB = new CountersGroupReadingDB();
            // Fetches a separate copy by Id and copies just the read time and printer id into this
            // instance; Id must already be set.
            CountersGroupReading countersGroupReading = countersGroupReadingDB.Retrieve(this._id);

            this._dateTimeRead = countersGroupReading.DateTimeRead;
            this._printerDeviceID = countersGroupReading.PrinterDeviceID;

            // Without this flag the counters list keeps whatever it held before, which is empty
            // after construction.
            if (isLoadCounters)
            {
                this._countersList = Counter.GetCountersList(this._id);
            }
        }

        /// <summary>
        /// Loads the counters list form database.
        /// </summary>
        public void LoadCountersList()
        {
            this._countersList = Counter.GetCountersList(this._id);
        }
        #endregion
        #region Insert
        /// <summary>
        /// Insert the reading in to the database and set the correspondents ids.
        /// </summary>
        public void Insert()
        {            
            CountersGroupReadingDB countersGroupReadingDB = new CountersGroupReadingDB();

            // Only a reading not yet stored may be inserted. The database assigns the Id, which is
            // then stamped on each counter before it is saved so that the counters point at the
            // new row.
            if (this._id == 0)
            {
                this._id = countersGroupReadingDB.Insert(this);                
                // A null list inserts the header row alone.
                if (this._countersList != null)
                {
                    foreach (Counter counter in this._countersList)
                    {
                        counter.GroupReadingID = this._id;
                        counter.Save();
                    }
                }
            }
            else
                throw new Exception("Valor já carregado para ID do objeto CountersGroupReading");           
        }

        /// <summary>
        /// Looks up by device rather than by Id; which reading comes back is decided by the data
        /// layer.
        /// </summary>
        public static CountersGroupReading Retrieve(PrinterDevice pd)
        {
            CountersGroupReadingDB countersGroupReadingDB = new CountersGroupReadingDB();

            return countersGroupReadingDB.Retrieve(pd);
        }

        #endregion

        #region Delete

        public static void DeleteAll(PrinterDevice pd)
        {
            CountersGroupReadingDB countersGroupReadingDB = new CountersGroupReadingDB();

            countersGroupReadingDB.DeleteAll(pd);
        }

        public void Delete()
        {
            CountersGroupReadingDB countersGroupReadingDB = new CountersGroupReadingDB();  
           
            countersGroupReadingDB.Delete(this._id);
        }
        #endregion
        #region RetriveAll
        public static List<CountersGroupReading> RetrieveAll(PrinterDevice pd)
        {
            CountersGroupReadingDB countersGroupReadingDB = new CountersGroupReadingDB();
            return countersGroupReadingDB.RetrieveAll(pd);
        }
        #endregion

        #region Updata

        /// <summary>
        /// Compara o group reading com o anterior
        /// </summary>
        public void Update(CountersGroupReading newCountersGroupReading)
        {
            // Replaces this reading's time and counters with those of newCountersGroupReading
            // while keeping this Id. This object's CountersList must be loaded first, since an
            // empty list is taken to mean that nothing is stored.
            CountersGroupReadingDB countersGroupReadingDB = new CountersGroupReadingDB();

            this._dateTimeRead = newCountersGroupReading.DateTimeRead;
            countersGroupReadingDB.Update(this);

            // An empty new list deletes the whole reading row by Id, not only its counters.
            if (newCountersGroupReading.CountersList.Count == 0)
            {
                countersGroupReadingDB.Delete(this._id);
            }
            else
            {
                // With no stored counters, the new reading is handed to the data layer's Save in
                // one call.
                if (this._countersList.Count == 0)
                    countersGroupReadingDB.Save(newCountersGroupReading);
                else
                {
                    // Counters are paired by position, not by any counter property: the new
                    // counter at index i takes the ID of the stored one at i and is saved under
                    // it.
                    if (this._countersList.Count == newCountersGroupReading.CountersList.Count)
                    {
                        for (int i = 0; i < this._countersList.Count; i++)
                        {
                            newCountersGroupReading.CountersList[i].ID = this._countersList[i].ID;
                            newCountersGroupReading.CountersList[i].GroupReadingID = this._id;
                            newCountersGroupReading.CountersList[i].Save();
                        }
                    }
                    else if (newCountersGroupReading.CountersList.Count > this._countersList.Count)
                    {
                        // Example with 3 stored and 5 new counters: indexes 0 to 2 take the stored
                        // IDs, and indexes 3 and 4 are saved with whatever ID they already carry.
                        for (int i = 0; i < this._countersList.Count; i++)
                        {
                            newCountersGroupReading.CountersList[i].ID = this._countersList[i].ID;
                            newCountersGroupReading.CountersList[i].GroupReadingID = this._id;
                            newCountersGroupReading.CountersList[i].Save();
                        }
                        for (int i = this._countersList.Count; i < newCountersGroupReading.CountersList.Count; i++)
                        {
                            newCountersGroupReading.CountersList[i].GroupReadingID = this._id;
                            newCountersGroupReading.CountersList[i].Save();
                        }
                    }
                    else
                    {
                        // Example with 5 stored and 3 new counters: indexes 0 to 2 are overwritten
                        // in place, and the stored counters at indexes 3 and 4 are removed.
                        for (int i = 0; i < newCountersGroupReading.CountersList.Count; i++)
                        {
                            newCountersGroupReading.CountersList[i].ID = this._countersList[i].ID;
                            newCountersGroupReading.CountersList[i].GroupReadingID = this._id;
                            newCountersGroupReading.CountersList[i].Save();
                        }
                        for (int i = newCountersGroupReading.CountersList.Count; i < this._countersList.Count; i++)
                        {
                            this._countersList[i].Remove();                            
                        }
                    }
                }
            }
        }
        #endregion
        
        
        /// <summary>
        /// Clears every reading through the data layer, not only those of one printer.
        /// </summary>
        public static void DeleteAll()
        {
            CountersGroupReadingDB countersGroupReadingDB = new CountersGroupReadingDB();
            countersGroupReadingDB.DeleteAll();
        }
    }
}
