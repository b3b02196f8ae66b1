/*
 * Carries a database change to the DataBaseSetupClosed subscribers: the engine now in use, the
 * reason for the change, an integer and whether the name order changed.
 */
using Ralralin.DB;
using System;

namespace Ralralin.DB
{
	public class DataBaseSetupEventArgs : EventArgs
	{
		private SQLengine sqlEngine;

		private DataBaseChangeReason reason;

		/// <summary>
		/// DBSetupForm passes DBSettings.SelectednDbId here.
		/// </summary>
		private int status;

		/// <summary>
		/// Not a constructor parameter. Only OnClosing sets it, through an object initializer, so
		/// the events raised by the folder changes leave it false.
		/// </summary>
		private bool nameFirstNameOrderChanged;

		public SQLengine SqlEngine
		{
			get
			{
				return sqlEngine;
			}
			set
			{
				sqlEngine = value;
			}
		}

		public DataBaseChangeReason Reason
		{
			get
			{
				return reason;
			}
			set
			{
				reason = value;
			}
		}

		public int Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		public bool NameFirstNameOrderChanged
		{
			get
			{
				return nameFirstNameOrderChanged;
			}
			set
			{
				nameFirstNameOrderChanged = value;
			}
		}

		public DataBaseSetupEventArgs(SQLengine sqlEngine, DataBaseChangeReason reason, int status)
		{
			SqlEngine = sqlEngine;
			Reason = reason;
			Status = status;
		}
	}
}
