/*
 * Describes one group of grouped records: its value, an optional description, its child group and
 * data record counts, a free tag and the GroupByRecord that shows it. The derived class fills
 * these from a WPF CollectionViewGroup and keeps them current by listening to the group's property
 * changes. When a group is replaced, it moves the owning record's child synchronizer to the new
 * group's items with a reset. Dispose must be called to stop listening once the info is no longer
 * used.
 */
using System;

using Infragistics.Collections;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Threading;

namespace Infragistics.Windows.DataPresenter
{
    internal class GroupInfo
    {
        public GroupInfo()
        {
        }

        private object _tag;

        private object _value;
        private int _childGroupCount;
        private int _childDataRecordCount;
        private string _description;
		private GroupByRecord _groupByRecord;

        internal int ChildCount
        {
            // Child groups win over data records. A group with 3 subgroups and 40 records reports
            // 3. A bottom-level group has 0 subgroups and reports its 40 records.
            get { return _childGroupCount > 0 ? _childGroupCount : _childDataRecordCount; }
        }

        public override string ToString()
        {
            // The description is used only when it has visible text. Otherwise the value's text is
            // used, and with no value the type name from object.ToString.
            if (string.IsNullOrWhiteSpace(_description) == false)
                return _description;

            if (_value != null)
                return _value.ToString();

            return base.ToString();
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public int ChildGroupCount
        {
            get { return _childGroupCount; }
            set { _childGroupCount = value; }
        }

        public int ChildDataRecordCount
        {
            get { return _childDataRecordCount; }
            set { _childDataRecordCount = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        internal GroupByRecord GroupByRecord 
        {
            get { return _groupByRecord; } 
            set { _groupByRecord = value; } 
        }
    }

    #region CollectionViewGroupInfo Class

    internal class CollectionViewGroupInfo : GroupInfo
    {
        private CollectionViewGroup _cvg;

        /// <summary>
        /// Non-null while a summary refresh is queued. It keeps repeated property changes from
        /// queuing more than one refresh.
        /// </summary>
        private Action _summaryRefreshPending;

        public CollectionViewGroupInfo( CollectionViewGroup cvg )
        {
            _cvg = cvg;
            // Listening starts before Init, so every change the group raises after construction
            // runs Init again.
            this.HookUnhook( true );
            this.Init();
        }

        private void Init()
        {
            this.Value = _cvg.Name;
            this.ChildDataRecordCount = _cvg.ItemCount;
            // Subgroups are counted only above the bottom level. Bottom-level items are data
            // items, so ChildCount falls back to ItemCount for them.
            this.ChildGroupCount = _cvg.IsBottomLevel ? 0 : _cvg.Items.Count;

            // Don't update the aggregates immediately because the CVG can contain stale data.
            if ( this.GroupByRecord != null && _summaryRefreshPending == null )
            {
                // While the record is being built the GroupByRecord is null, so no refresh is
                // queued then. Refreshes start once a record is attached.
                _summaryRefreshPending = delegate()
                {
                    // The flag is cleared first so that a change arriving during the refresh can
                    // queue another one.
                    _summaryRefreshPending = null;

                    if ( this.GroupByRecord != null )
                        this.GroupByRecord.DirtyDescriptionWithSummaries();
                };

                // The refresh is posted to the dispatcher of the calling thread. It runs later,
                // after the current changes to the group have finished.
                Dispatcher.CurrentDispatcher.BeginInvoke( _summaryRefreshPending, DispatcherPriority.Normal );
            }
        }

        internal void ReInitialize( CollectionViewGroup cvg )
        {
            // The old group must be unhooked before _cvg is replaced. HookUnhook always acts on
            // the current _cvg, so the old group would otherwise keep calling Init.
            this.HookUnhook( false );

            _cvg = cvg;
            this.Init();
            this.HookUnhook( true );

            GroupByRecord groupByRecord = this.GroupByRecord;

            if ( null != groupByRecord )
            {
                RecordCollection childRecords = groupByRecord.ChildRecords;
                DataRecordsSynchronizer recordsSynchronizer = childRecords._recordsSynchronizer;

                // Only one synchronizer is updated. The records synchronizer takes precedence, and
                // the groups synchronizer is used only when there is no records synchronizer.
                if ( null != recordsSynchronizer )
                {
                    recordsSynchronizer.ReinitializeSource( _cvg.Items );
                    recordsSynchronizer.OnSource_CollectionChanged( this, GridUtilities.NotifyCollectionChangedEventArgs_Reset );
                }
                else
                {
                    if ( null != childRecords._groupsSynchronizer )
                    {
                        childRecords._groupsSynchronizer.ReinitializeSource( _cvg.Items );
                        childRecords._groupsSynchronizer.OnSource_CollectionChanged( this, GridUtilities.NotifyCollectionChangedEventArgs_Reset );
                    }
                }
            }
        }

        private void OnGroupPropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            this.Init();
        }

        public CollectionViewGroup CollectionViewGroup
        {
            get
            {
                return _cvg;
            }
        }

        internal void Dispose()
        {
            this.HookUnhook( false );
        }

        private void HookUnhook( bool hook )
        {
            // Groups that do not raise property changes are not tracked, so their counts are only
            // read when Init or ReInitialize runs.
            INotifyPropertyChanged inpc = _cvg as INotifyPropertyChanged;

            if ( null != inpc )
            {
	            // Removing with a new delegate works because delegates compare equal when their
	            // target and method match.
	            if ( hook )
		            inpc.PropertyChanged += new PropertyChangedEventHandler( this.OnGroupPropertyChanged );
	            else
		            inpc.PropertyChanged -= new PropertyChangedEventHandler( this.OnGroupPropertyChanged );
            }
        }
    }

    #endregion //CollectionViewGroupInfo Class
}
