/*
 * Carries one batch of synchronization changes for any item type, split into items to add, to
 * remove and to update; the three lists are separate and each can be replaced through its setter.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.UsersSync
{
    public class SynchronizationData<T> 
    {
        #region Attributes

        private List<T> _listToAdd;

        private List<T> _listToRemove;

        private List<T> _listToUpdate;


        #endregion

        #region Properties

        public List<T> ListToAdd
        {
            get { return _listToAdd; }
            set { _listToAdd = value; }
        }

        public List<T> ListToRemove
        {
            get { return _listToRemove; }
            set { _listToRemove = value; }
        }

        public List<T> ListToUpdate
        {
            get { return _listToUpdate; }
            set { _listToUpdate = value; }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Creates all three lists empty, so a batch with no changes still exposes readable lists
        /// instead of nulls.
        /// </summary>
        public SynchronizationData()
        {
            this._listToAdd = new List<T>();
            this._listToRemove = new List<T>();
            this._listToUpdate = new List<T>();
           
        }

        #endregion

    }
}
