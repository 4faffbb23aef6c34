/*
 * Holds the state of one named action: a name, an action text, a status, short and full message
 * texts, and an index. The constructor sets only the name, the action text and the Waiting status.
 * The messages start as null and the index as 0 until a caller sets them. Every property is a
 * plain get/set with no checks, so callers decide ordering and validity.
 */
#region

using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Concurrent;
#endregion

namespace JalvaTec.Core.Components.UI.ActionControl
{
    public class Action
    {
        //---public constructors
        public Action(string actionName_, string action_)
        {
            _actionName = actionName_;
            _action = action_;
            // The status starts as Waiting, so a new action reads as not yet run until a caller
            // changes it.
            _actionStatus = actionStatusEnum.Waiting;
        }

        //---declaration
        private string _actionName;
        private string _action;
        private string _actionMessage;
        private string _actionFullMessage;

        /// <summary>
        /// Nothing here keeps the index unique; duplicates are accepted.
        /// </summary>
        private int _index;


        private actionStatusEnum _actionStatus;

        //---public accessor and mutator

        public int index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        public string actionName
        {
            get
            {
                return _actionName;
            }
            set
            {
                _actionName = value;
            }
        }

        public string action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }

        public string actionMessage
        {
            get
            {
                return _actionMessage;
            }
            set
            {
                _actionMessage = value;
            }
        }

        public string actionFullMessage
        {
            get
            {
                return _actionFullMessage;
            }
            set
            {
                _actionFullMessage = value;
            }
        }

        public actionStatusEnum actionStatus
        {
            get
            {
                return _actionStatus;
            }
            set
            {
                _actionStatus = value;
            }
        }

        /// <summary>
        /// The explicit numbers fix each status's integer value, so (int)Success gives 0 and
        /// Waiting gives 3. Renumbering changes any stored or compared integers.
        /// </summary>
        public enum actionStatusEnum
        {
            Success = 0,
            Warning = 1,
            Error = 2,
            Waiting = 3,
            Processing = 4,
            Canceled = 5,
        }
    }


}
