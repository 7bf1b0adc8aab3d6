using System;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Describes an error received from the data source: the record and field involved, the exception, the operation and
	/// the message shown for it.
	/// </summary>
	/// <seealso cref="DataPresenterBase.DataError"/>
	/// <seealso cref="Infragistics.Windows.DataPresenter.Events.DataErrorEventArgs"/>
	public class DataErrorInfo
	{
		#region Member Vars

		private DataRecord _record;
		private Field _field;
		private Exception _exception;
		private DataErrorOperation _operation;
		private string _message;

		#endregion //Member Vars

		#region Constructor

		internal DataErrorInfo(DataRecord record, Field field, Exception exception, DataErrorOperation operation, string message)
		{
			this._record = record;
			this._field = field;
			this._exception = exception;
			this._operation = operation;
			this._message = message;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Returns the exception, or null.
		/// </summary>
		public Exception Exception
		{
			get { return this._exception; }
		}

		/// <summary>
		/// Returns the field involved, or null.
		/// </summary>
		public Field Field
		{
			get { return this._field; }
		}

		/// <summary>
		/// Returns the message: the one given, else the exception's message.
		/// </summary>
		public string Message
		{
			get
			{
				if (string.IsNullOrEmpty(this._message) && null != this._exception)
					return this._exception.Message;

				return this._message;
			}
		}

		/// <summary>
		/// Returns the operation during which the error occurred.
		/// </summary>
		public DataErrorOperation Operation
		{
			get { return this._operation; }
		}

		/// <summary>
		/// Returns the record involved, or null.
		/// </summary>
		public DataRecord Record
		{
			get { return this._record; }
		}

		#endregion //Properties
	}
}
