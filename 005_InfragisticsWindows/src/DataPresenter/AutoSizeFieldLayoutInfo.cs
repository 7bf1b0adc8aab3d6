/*
 * Keeps the fields of a field layout whose extent follows their content (an auto width, or height
 * in a horizontal layout, with auto-size options) up to date. It knows whether such fields measure
 * the records in view or the viewable records, keeps the data presenter's counters of such layouts
 * in step, and on changes of the records, labels or settings queues the layout with the data
 * presenter. The data presenter then processes the queue in three steps: the viewable records of
 * each queued layout are taken, measured, and finally the records in view are measured and each
 * field's content extent is stored as its auto mode size.
 */
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Windows.DataPresenter
{
	#region AutoSizeFieldLayoutInfo

	/// <summary>
	/// Auto-size state of the fields of a <see cref="FieldLayout"/> whose extent follows their content.
	/// </summary>
	internal class AutoSizeFieldLayoutInfo
	{
		#region Member Variables

		private readonly FieldLayout _fieldLayout;
		private bool _hasRecordsInViewFields;
		private bool _hasViewableRecordFields;
		private bool _isPending;

		// taken by WalkAllRecordItems, measured by TransferViewableRecords
		private IEnumerable<Record> _viewableRecords;
		private AutoSizeFieldHelper _helper;

		#endregion //Member Variables

		#region Constructor

		internal AutoSizeFieldLayoutInfo( FieldLayout fieldLayout )
		{
			GridUtilities.ValidateNotNull( fieldLayout, "fieldLayout" );
			_fieldLayout = fieldLayout;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// True when fields measure all the records they can show (the viewable records at every nesting level).
		/// </summary>
		internal bool HasAllRecordFields
		{
			get { return _hasViewableRecordFields; }
		}

		/// <summary>
		/// Whether auto-sized fields measure the records in view; kept in the data presenter's count.
		/// </summary>
		internal bool HasRecordsInViewFields
		{
			get { return _hasRecordsInViewFields; }
			set
			{
				if ( _hasRecordsInViewFields == value )
					return;

				_hasRecordsInViewFields = value;

				DataPresenterBase dp = _fieldLayout.DataPresenter;
				if ( dp != null )
					dp.FieldLayoutAutoSizeRecordsInViewCount += value ? 1 : -1;
			}
		}

		/// <summary>
		/// Whether auto-sized fields measure the viewable records; kept in the data presenter's counts.
		/// </summary>
		internal bool HasViewableRecordFields
		{
			get { return _hasViewableRecordFields; }
			set
			{
				if ( _hasViewableRecordFields == value )
					return;

				_hasViewableRecordFields = value;

				DataPresenterBase dp = _fieldLayout.DataPresenter;
				if ( dp != null )
				{
					dp.FieldLayoutAutoSizeViewableCount += value ? 1 : -1;
					dp.OnAutoSizeAllRecordsChanged( _fieldLayout, value );
				}
			}
		}

		#endregion //Properties

		#region Methods

		#region On... notifications

		/// <summary>
		/// The auto-size options, scope, width or height of a field changed.
		/// </summary>
		internal void OnAutoSizeSettingsChanged()
		{
			this.Verify();
			this.SetPending( _hasRecordsInViewFields || _hasViewableRecordFields );
		}

		/// <summary>
		/// The label of the field changed: an auto-sized field measuring its label is measured again.
		/// </summary>
		internal void OnLabelChanged( FieldItem field )
		{
			this.Verify();
			this.SetPending( IsAutoSized( field ) && ( field.AutoSizeOptionsResolved & FieldAutoSizeOptions.Label ) != 0 );
		}

		/// <summary>
		/// Records of the field layout appeared at a deeper nesting level.
		/// </summary>
		internal void OnMaxDepthChanged()
		{
			this.Verify();
			this.SetPending( _hasViewableRecordFields );
		}

		/// <summary>
		/// A record of the field layout was expanded, which adds viewable records.
		/// </summary>
		internal void OnRecordExpanded( Record record )
		{
			this.Verify();
			this.SetPending( _hasViewableRecordFields );
		}

		/// <summary>
		/// The records in view changed.
		/// </summary>
		internal void OnRecordsInViewChanged()
		{
			this.Verify();
			this.SetPending( _hasRecordsInViewFields );
		}

		/// <summary>
		/// A record of the field layout was shown or hidden.
		/// </summary>
		internal void OnRecordVisibilityChanged( Record record )
		{
			this.Verify();
			this.SetPending( _hasViewableRecordFields || ( _hasRecordsInViewFields && record.AssociatedRecordPresenter != null ) );
		}

		#endregion //On... notifications

		#region WalkAllRecordItems

		/// <summary>
		/// First step: takes the viewable records of the data presenter for each queued layout with fields measuring them.
		/// </summary>
		internal static void WalkAllRecordItems( List<FieldLayout> fieldLayouts )
		{
			foreach ( AutoSizeFieldLayoutInfo info in GetPendingInfos( fieldLayouts ) )
			{
				DataPresenterBase dp = info._fieldLayout.DataPresenter;

				info._viewableRecords = info._hasViewableRecordFields && dp != null ? dp.ViewableRecords : null;
			}
		}

		#endregion //WalkAllRecordItems

		#region TransferViewableRecords

		/// <summary>
		/// Second step: measures the viewable records of each queued layout, down to its nesting depth, into its extents.
		/// </summary>
		internal static void TransferViewableRecords( List<FieldLayout> fieldLayouts )
		{
			foreach ( AutoSizeFieldLayoutInfo info in GetPendingInfos( fieldLayouts ) )
			{
				info._helper = new AutoSizeFieldHelper( info.GetSettings( FieldAutoSizeScope.ViewableRecords ), info._fieldLayout );

				if ( info._viewableRecords != null )
				{
					info._helper.Calculate( info._viewableRecords, AutoSizeFieldHelper.GetNestingDepth( info._fieldLayout ), AutoSizeCalculationFlags.RecalculateRecords, null );
					info._viewableRecords = null;
				}
			}
		}

		#endregion //TransferViewableRecords

		#region ProcessPendingOperations

		/// <summary>
		/// Last step: measures the records in view and stores each auto-sized field's content extent as its auto mode size.
		/// </summary>
		internal static void ProcessPendingOperations( List<FieldLayout> fieldLayouts, RecordsInViewHelper recordsInView )
		{
			foreach ( AutoSizeFieldLayoutInfo info in GetPendingInfos( fieldLayouts ) )
			{
				info._isPending = false;

				bool width = !info._fieldLayout.IsHorizontal;
				AutoSizeFieldHelper viewableHelper = info._helper;
				AutoSizeFieldHelper inViewHelper = new AutoSizeFieldHelper( info.GetSettings( FieldAutoSizeScope.RecordsInView ), info._fieldLayout );

				info._helper = null;
				inViewHelper.Calculate( null, 0, AutoSizeCalculationFlags.RecalculateRecords | AutoSizeCalculationFlags.UseTemplateRecordAsFallback, recordsInView );

				foreach ( Field field in info.GetAutoSizedFields() )
				{
					double extent = inViewHelper.GetExtent( field );
					double viewableExtent = viewableHelper != null ? viewableHelper.GetExtent( field ) : double.NaN;

					if ( double.IsNaN( extent ) || viewableExtent > extent )
						extent = viewableExtent;

					if ( double.IsNaN( extent ) )
						continue;

					FieldSize size = new FieldSize( extent, ItemSizeType.AutoMode );
					Field.FieldResizeInfo resizeInfo = field.ExplicitResizeInfo;

					// an explicit size (set by the user) wins over the content
					if ( resizeInfo.GetSize( false, width ).HasExplicitSize )
						continue;

					resizeInfo.SetSize( false, width, size );

					if ( FieldLayoutItemBase.ShouldSynchronize( width ? LayoutItemSize.PreferredWidth : LayoutItemSize.PreferredHeight, field ) )
						resizeInfo.SetSize( true, width, size );
				}
			}
		}

		#endregion //ProcessPendingOperations

		#region Private Methods

		// the fields of the layout whose extent along the records is an auto length and which have auto-size options
		private IEnumerable<Field> GetAutoSizedFields()
		{
			return _fieldLayout.GetAllFieldItems( false, false, true ).OfType<Field>().Where( IsAutoSized );
		}

		private static IEnumerable<AutoSizeFieldLayoutInfo> GetPendingInfos( List<FieldLayout> fieldLayouts )
		{
			if ( fieldLayouts == null )
				return Enumerable.Empty<AutoSizeFieldLayoutInfo>();

			return fieldLayouts.Select( fl => fl.AutoSizeInfo ).Distinct().Where( info => info._isPending ).ToList();
		}

		private Dictionary<FieldItem, AutoSizeFieldSettings> GetSettings( FieldAutoSizeScope scope )
		{
			Dictionary<FieldItem, AutoSizeFieldSettings> settings = new Dictionary<FieldItem, AutoSizeFieldSettings>();

			foreach ( Field field in this.GetAutoSizedFields() )
			{
				if ( ( field.AutoSizeScopeResolved == FieldAutoSizeScope.ViewableRecords ) == ( scope == FieldAutoSizeScope.ViewableRecords ) )
					settings[field] = new AutoSizeFieldSettings( field.AutoSizeOptionsResolved, scope );
			}

			return settings;
		}

		private static bool IsAutoSized( FieldItem field )
		{
			FieldLayout fl = field.Owner;

			return fl != null
				&& field.AutoSizeOptionsResolved != FieldAutoSizeOptions.None
				&& field.GetWidthOrHeight( !fl.IsHorizontal ).IsAnyAuto;
		}

		private void SetPending( bool pending )
		{
			if ( !pending || _isPending )
				return;

			DataPresenterBase dp = _fieldLayout.DataPresenter;

			if ( dp != null )
			{
				_isPending = true;
				dp.OnAutoSizePending( _fieldLayout );
			}
		}

		// recounts which kinds of records the auto-sized fields measure
		private void Verify()
		{
			bool inView = false, viewable = false;

			foreach ( Field field in this.GetAutoSizedFields() )
			{
				if ( field.AutoSizeScopeResolved == FieldAutoSizeScope.ViewableRecords )
					viewable = true;
				else
					inView = true;
			}

			this.HasRecordsInViewFields = inView;
			this.HasViewableRecordFields = viewable;
		}

		#endregion //Private Methods

		#endregion //Methods
	}

	#endregion //AutoSizeFieldLayoutInfo
}
