using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// All the records shown by a flat view (e.g. a tree view) in one list: the record at each scroll position of the record
	/// manager's viewable records, expanded descendants included.
	/// </summary>
	/// <seealso cref="DataPresenterBase.VerifyInternalRecords"/>
	internal class FlatScrollRecordsCollection : IList<Record>, IList, INotifyCollectionChanged
	{
		#region Member Variables

		private readonly RecordManager _recordManager;
		private ViewableRecordCollection _viewableRecords;

		#endregion //Member Variables

		#region Constructor

		internal FlatScrollRecordsCollection(RecordManager recordManager)
		{
			_recordManager = recordManager;

			// weak, so that a collection the presenter replaced is not kept alive by the record manager
			PropertyChangedEventManager.AddHandler(_recordManager, this.OnRecordManagerPropertyChanged, "Current");

			this.HookViewableRecords();
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Raised after the records changed (always as a reset).
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		#endregion //Events

		#region Properties

		/// <summary>
		/// Returns the number of records (the number of scroll positions).
		/// </summary>
		public int Count
		{
			get { return _viewableRecords.ScrollCount; }
		}

		/// <summary>
		/// Returns the record at the scroll position.
		/// </summary>
		public Record this[int index]
		{
			get { return _viewableRecords.GetRecordAtScrollPosition(index); }
		}

		/// <summary>
		/// Returns the record manager whose records are listed.
		/// </summary>
		internal RecordManager RecordManager
		{
			get { return _recordManager; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns an enumerator over the records.
		/// </summary>
		public IEnumerator<Record> GetEnumerator()
		{
			for (int i = 0, count = this.Count; i < count; i++)
				yield return this[i];
		}

		/// <summary>
		/// Returns the scroll position of the record, or -1.
		/// </summary>
		public int IndexOf(Record record)
		{
			int position = null != record && record.RecordManager != null ? record.OverallScrollPosition : -1;

			return position >= 0 && position < this.Count && this[position] == record ? position : -1;
		}

		private void HookViewableRecords()
		{
			if (null != _viewableRecords)
			{
				PropertyChangedEventManager.RemoveHandler(_viewableRecords, this.OnViewableRecordsPropertyChanged, "ScrollCount");
				CollectionChangedEventManager.RemoveHandler(_viewableRecords, this.OnViewableRecordsCollectionChanged);
			}

			_viewableRecords = _recordManager.ViewableRecords;
			PropertyChangedEventManager.AddHandler(_viewableRecords, this.OnViewableRecordsPropertyChanged, "ScrollCount");
			CollectionChangedEventManager.AddHandler(_viewableRecords, this.OnViewableRecordsCollectionChanged);
		}

		private void OnRecordManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.HookViewableRecords();
			this.RaiseReset();
		}

		private void OnViewableRecordsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.RaiseReset();
		}

		private void OnViewableRecordsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// a record below the top level was added, removed, expanded or collapsed
			this.RaiseReset();
		}

		private void RaiseReset()
		{
			NotifyCollectionChangedEventHandler handler = this.CollectionChanged;

			if (null != handler)
				handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		#endregion //Methods

		#region IList<Record> / IList members (read-only)

		bool ICollection<Record>.IsReadOnly { get { return true; } }
		bool IList.IsReadOnly { get { return true; } }
		bool IList.IsFixedSize { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }

		Record IList<Record>.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		bool ICollection<Record>.Contains(Record item) { return this.IndexOf(item) >= 0; }
		bool IList.Contains(object value) { return this.IndexOf(value as Record) >= 0; }
		int IList.IndexOf(object value) { return this.IndexOf(value as Record); }

		void ICollection<Record>.CopyTo(Record[] array, int arrayIndex)
		{
			foreach (Record record in this)
				array[arrayIndex++] = record;
		}

		void ICollection.CopyTo(Array array, int index)
		{
			foreach (Record record in this)
				array.SetValue(record, index++);
		}

		IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

		void ICollection<Record>.Add(Record item) { throw new NotSupportedException(); }
		int IList.Add(object value) { throw new NotSupportedException(); }
		void ICollection<Record>.Clear() { throw new NotSupportedException(); }
		void IList.Clear() { throw new NotSupportedException(); }
		void IList<Record>.Insert(int index, Record item) { throw new NotSupportedException(); }
		void IList.Insert(int index, object value) { throw new NotSupportedException(); }
		bool ICollection<Record>.Remove(Record item) { throw new NotSupportedException(); }
		void IList.Remove(object value) { throw new NotSupportedException(); }
		void IList<Record>.RemoveAt(int index) { throw new NotSupportedException(); }
		void IList.RemoveAt(int index) { throw new NotSupportedException(); }

		#endregion //IList<Record> / IList members (read-only)
	}
}
