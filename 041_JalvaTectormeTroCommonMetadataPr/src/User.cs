/*
 * Holds one user's account, HasLic flag, identity, domain and cost account, plus an optional list
 * of extra data fields. The constructor fills every string with empty text and each number with 0,
 * but leaves DataEx null.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
	public class User
	{
		private int _accountID;
		private bool _hasLic;
		private int _userID;
		private string _logonName;
		private string _fullName;
		private string _email;
		private string _domainName;
		private DomainTypes _domainType;
		private int _costAccountID=0;
		private List<DataExField> _dataEx;

		#region construtors
		public User()
		{
			_accountID = 0;
			_hasLic = false;
			_userID = 0;
			_logonName = string.Empty;
			_fullName = string.Empty;
			_email = string.Empty;
			_domainName = string.Empty;
			_domainType = DomainTypes.Local;
			_costAccountID = 0;
			// DataEx starts null rather than as an empty list, so code reading it must check for
			// null before enumerating.
			_dataEx = null;
		}
		#endregion

		#region public properties

		public int AccountID
		{
			get{ return _accountID;}
			set{ _accountID = value;}
		}

		public bool HasLic
		{
			get{ return _hasLic;}
			set{ _hasLic = value;}
		}

		public int UserID
		{
			get{ return _userID;}
			set{ _userID = value; }
		}

		public string LogonName
		{
			get{ return _logonName;}
			set{ _logonName = value;}
		}

		public string FullName
		{
			get{ return _fullName;}
			set{ _fullName = value; }
		}

		public string Email
		{
			get{ return _email;}
			set{ _email = value;}
		}

		public string DomainName
		{
			get{ return _domainName;}
			set{ _domainName = value;}
		}

		public DomainTypes DomainType
		{
			get{ return _domainType;}
			set{ _domainType = value;}
		}

		public int CostAccountID
		{
			get{ return _costAccountID;}
			set{ _costAccountID = value; }
		}

		/// <summary>
		/// The getter and setter hand over the list reference itself, so adding to the returned
		/// list changes this user's data.
		/// </summary>
		public List<DataExField> DataEx
		{
			get{ return _dataEx;}
			set{ _dataEx = value; }
		}

			#endregion
	}
}
