/*
 * Supplies a grid-style view, its settings object and nested scroll-tip information. The view
 * answers the base view's capability queries with fixed values, or with values derived from its
 * logical orientation and export state. Fixed-field layout data comes from the data presenter's
 * current panel, and only when that panel is a GridViewPanel. The settings object mirrors one
 * dependency property in a plain field that its change callback keeps current, so every write has
 * to go through the dependency property. RecordScrollTipInfo.Create walks from a record up its
 * parent chain and wraps the result at each qualifying ancestor, so the outermost object is the
 * topmost included ancestor.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using Infragistics.Windows.Automation.Peers.DataPresenter;
using System.ComponentModel;
using Infragistics.Windows.Controls;
using System.Collections.ObjectModel;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter.Internal;
using System.Runtime.CompilerServices;
using ScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility;
using System.Windows.Interop;

namespace Infragistics.Windows.DataPresenter
{
    #region GridViewBase Class

	/// <summary>
	/// A base class for grid-like views.
	/// </summary>
	public abstract class GridViewBase : ViewBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="GridViewBase"/> instance.
		/// </summary>
		protected GridViewBase()
		{
		}
		#endregion //Constructor

		#region Base Class Overrides

			#region AutoFitToRecord

		/// <summary>
		/// Indicates whether records in the view should auto-fit. Applies only to a banded view where this value is set to true by the XamHierarchicalDataPresenter.
		/// </summary>
		/// <seealso cref="RecordPresenter.AutoFitToRecord"/>
		protected internal override bool AutoFitToRecord 
		{ 
			get
			{
				// Always false for this view; a derived view can still override it, because the
				// member is not sealed.
				return false;
			}
		}

			#endregion //AutoFitToRecord

			#region CellPresentation

		/// <summary>
		/// Indicates what type of presentation a grid view uses for cells.
		/// </summary>
		protected internal override CellPresentation CellPresentation
		{
			get { return CellPresentation.GridView; }			
		}

			#endregion //CellPresentation

			#region DefaultAutoArrangeCells

		/// <summary>
		/// Returns the default <see cref="AutoArrangeCells"/> for the view.
		/// </summary>
		protected internal override AutoArrangeCells DefaultAutoArrangeCells
		{
			get
			{
				// Any orientation other than Vertical gives TopToBottom. For example, Horizontal
				// gives TopToBottom, while Vertical gives LeftToRight.
				return this.LogicalOrientation != Orientation.Vertical ? AutoArrangeCells.TopToBottom : AutoArrangeCells.LeftToRight;
			}
		}
			#endregion //DefaultAutoArrangeCells

			#region IsChildRecordsDisplayOrderSupported

		/// <summary>
		/// Indicates whether the view supports the <see cref="DataPresenterBase.EnablePredecessorViewManager"/> and <see cref="DataPresenterBase.IsChildRecordsDisplayOrderFixed"/> properties.
		/// </summary>
		/// <returns>true for a cardview or gridview.</returns>
		protected internal override bool IsChildRecordsDisplayOrderSupported
		{
			// This and the other capability flags below return constant true, so every instance of
			// the view reports these features as available.
			get { return true; }
		}
			#endregion //IsChildRecordsDisplayOrderSupported

			#region HasLogicalOrientation

		/// <summary>
		/// Indicates if the view has a notion of a logical orientation. e.g. a GridView has a notion of orientation because you can specify autofit across data records. CardView does not since
		/// you can only autofit within a record.
		/// </summary>
		/// <seealso cref="LogicalOrientation"/>
		/// <seealso cref="LogicalOrientationChanged"/>
		/// <seealso cref="RecordsAutoFitInOppositeOrientation"/>
		protected internal override bool HasLogicalOrientation
		{
			get { return true; }
		}

			#endregion //HasLogicalOrientation

			#region IsFilterRecordSupported

		/// <summary>
		/// Indicates whether the view supports the <see cref="ViewDefaults.IsFilterRecordVisible"/> and <see cref="RecordFilter.IncludeChildren"/> properties.
		/// </summary>
		/// <returns>true for a cardview or gridview.</returns>
		protected internal override bool IsFilterRecordSupported
		{
			// Prevent filter records from being shown during an export
			get { return this.IsForExport == false; }
		}
			#endregion //IsFilterRecordSupported

			#region IsFixedFieldsSupported

		/// <summary>
		/// Indicates if fields can be fixed for this view (cardView or gridView)
		/// </summary>
		protected internal override bool IsFixedFieldsSupported
		{
			get { return true; }
		}
			#endregion //IsFixedFieldsSupported

			#region IsFixedRecordsSupported

		/// <summary>
		/// Indicates whether the view supports the <see cref="DataRecord.IsFixed"/> property.
		/// </summary>
		/// <returns>true for a cardview or gridview.</returns>
		protected internal override bool IsFixedRecordsSupported
		{
			get { return true; }
		}
			#endregion //IsFixedRecordsSupported

			#region IsPanningModeSupported

		/// <summary>
		/// Indicates whether the view supports panning.
		/// </summary>
		/// <returns>true for a cardview or gridview.</returns>
		protected internal override bool IsPanningModeSupported
		{
			get { return true; }
		}
			#endregion //IsPanningModeSupported

			#region IsUsingFixedFields

		/// <summary>
		/// recordPresenter is dereferenced without a check, so it must not be null; callers must
		/// handle a null result.
		/// </summary>
		internal override FixedFieldInfo GetFixedFieldInfo(RecordPresenter recordPresenter)
		{
			// Use the current grid view panel to compute the value
			DataPresenterBase dp = recordPresenter.DataPresenter;
			// A missing data presenter and a current panel of another panel type both end up here
			// as null.
			GridViewPanel gridViewPanel = dp != null ? dp.CurrentPanel as GridViewPanel : null;

			if (gridViewPanel == null)
				return null;

			// The info is owned by the panel, so every record presenter on the same panel gets the
			// same object.
			return gridViewPanel.FixedFieldInfo;
		}

			#endregion //IsUsingFixedFields

		#endregion //Base Class Overrides
	}

	#endregion //GridViewBase Class

    #region GridViewSettingsBase

    /// <summary>
	/// A class that contains settings for a GridView scenario. 
	/// </summary>
	/// <remarks>
	/// <para class="body">This base class contains the common properties for both a <see cref="GridView"/> and <see cref="BandedGridView"/>.</para>
	/// </remarks>
	/// <seealso cref="GridView.Settings"/>
	public class GridViewSettingsBase : ViewSettingsBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="GridViewSettingsBase"/>
		/// </summary>
		public GridViewSettingsBase() : base()
		{
		}
		#endregion //Constructor	
    
		#region Members

		/// <summary>
		/// Starting from the registered default keeps the cache equal to the property's value
		/// before any set or callback has run.
		/// </summary>
		private bool _cachedAllowLastRecordScrollToTop = (bool)AllowLastRecordScrollToTopProperty.DefaultMetadata.DefaultValue;

		#endregion //Members

		#region Properites

			#region Public

				#region AllowLastRecordScrollToTop

		/// <summary>
		/// Identifies the <see cref="AllowLastRecordScrollToTop"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AllowLastRecordScrollToTopProperty = DependencyProperty.Register("AllowLastRecordScrollToTop",
			typeof(bool), typeof(GridViewSettingsBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox, OnAllowLastRecordScrollToTopChanged));

		private static void OnAllowLastRecordScrollToTopChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			GridViewSettingsBase settings = (GridViewSettingsBase)dependencyObject;
			bool newValue = (bool)e.NewValue;

			// The callback runs whenever the effective value changes, including through
			// ClearValue, styles or bindings, which keeps the field in step with every value
			// source.
			settings._cachedAllowLastRecordScrollToTop = newValue;
		}

		/// <summary>
		/// Indicates if we allow the data presenter to scroll last record to the top.
		/// </summary>
		public bool AllowLastRecordScrollToTop
		{
			get
			{
				// Reads the cached field instead of calling GetValue; this is correct only because
				// the change callback updates the field.
				return this._cachedAllowLastRecordScrollToTop;
			}
			set
			{
				// Writing the field directly would bypass the dependency property system and leave
				// bindings and the stored value out of sync. Setting an unchanged value raises no
				// callback, but the cache already matches in that case.
				this.SetValue(AllowLastRecordScrollToTopProperty, value);
			}
		}

		/// <summary>
		/// Returns true if the AllowLastRecordScrollToTop property should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAllowLastRecordScrollToTop()
		{
			// Only a true value counts as needing serialization, whether it was set explicitly or
			// came from another source; a false value is never serialized.
			return this.AllowLastRecordScrollToTop;
		}

		/// <summary>
		/// Resets the AllowLastRecordScrollToTop to its initial value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAllowLastRecordScrollToTop()
		{
			// After the local value is removed, the effective value falls back to any remaining
			// source or to the default, and the callback refreshes the cache.
			this.ClearValue(AllowLastRecordScrollToTopProperty);
		}

					#endregion //AllowLastRecordScrollToTop

			#endregion //Public

		#endregion //Properites

		#region Methods

			#region Public

		/// <summary>
		/// Resets all the properties of this class to their default values i.e. that were assigned when the instance of the object was created.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Reset()
		{
			// AllowLastRecordScrollToTop is the only property this class declares, so resetting it
			// is the whole of this override's work.
			this.ResetAllowLastRecordScrollToTop();
		}

		/// <summary>
		/// Returns true if any property of this class should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerialize()
		{
			// Mirrors Reset: the answer rests entirely on the single declared property.
			return this.ShouldSerializeAllowLastRecordScrollToTop();
		}

		#endregion //Public

		#endregion //Methods
	}

    #endregion //GridViewSettingsBase

	#region RecordScrollTipInfo
	/// <summary>
	/// Provides information about a record which occupies a position in the scroll when the view is scrolled item by item.
	/// </summary>
	/// <remarks>
	/// <para class="body">In the grid views, e.g. GridView and BandedGridView, they can be scrolled item by item which considers all items in a group by record or all cell elements in a given branch when a datapresenter from the group by record has a BandedGridView as the active view.</para>
	/// <para class="note"><b>Note: </b>For items which are part of a group by record, the item knows the group by record it is a part of and can be obtained from the property defined on the RecordBase class to get the topmost record representing the item's position in the scroll. In addition the item knows how to draw its own scroll tooltip (e.g. RecordUIBase.TryGetTopItemScrollTip). For child records which occupy the position on the scroll bar, that load their own datapresenters, things are much more hard coded.</para>
	/// </remarks>
	/// <seealso cref="DataPresenterBase.GetRecordScrollTipInfo"/>
	public class RecordScrollTipInfo
	{
		#region Member Variables

		/// <summary>
		/// Null for the innermost info. Each wrapping level built by Create holds exactly one
		/// entry.
		/// </summary>
		private System.Collections.ObjectModel.ReadOnlyCollection<RecordScrollTipInfo> _children;
		/// <summary>
		/// A weak reference, so holding tip info does not keep a record alive after the grid drops
		/// it.
		/// </summary>
		private System.WeakReference _record;

		#endregion //Member Variables

		#region Constructor
		private RecordScrollTipInfo(Record record, System.Collections.ObjectModel.ReadOnlyCollection<RecordScrollTipInfo> children)
		{
			// Create passes its argument straight in, so a null topRecord fails here before any
			// ParentRecord access.
			if (record == null)
				throw new ArgumentNullException("record");

			_children = children;
			// Only the record is held weakly; the children collection is a strong reference.
			_record = new WeakReference(record);
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Returns the record which determines the position in the scroll.
		/// </summary>
		public Record Record
		{
			// Can return null once the record has been collected, so callers must check the
			// result.
			get { return CoreUtilities.GetWeakReferenceTargetSafe(_record) as Record; }
		}

		/// <summary>
		/// Returns child record information. (Should only have a single entry in the collection)
		/// </summary>
		public System.Collections.ObjectModel.ReadOnlyCollection<RecordScrollTipInfo> Children
		{
			// The result is null at the innermost level.
			get { return _children; }
		} 
		#endregion //Properties

		#region Methods

		#region Create
		/// <summary>
		/// Constructs a RecordScrollTipInfo
		/// </summary>
		/// <param name="topRecord">The record which determines the position in the scroll.</param>
		public static RecordScrollTipInfo Create(Record topRecord)
		{
			// build in reverse order
			RecordScrollTipInfo recordInfo = new RecordScrollTipInfo(topRecord, null);

			// The starting record is always included, even when it is hidden or does not occupy a
			// scroll position; only ancestors are filtered. Example: record C has a visible,
			// scroll-occupying parent B and a collapsed grandparent A. The walk starts with
			// info(C), wraps it as info(B, [info(C)]) at B, then skips A, so the result is
			// info(B).
			while (topRecord.ParentRecord != null)
			{
				// Skipped ancestors still advance the walk, so qualifying records above them are
				// still reached.
				topRecord = topRecord.ParentRecord;

				// only parent records that are visible and occupy a position in the scroll
				// are used to wrap the info built so far; all others are skipped
				if (topRecord.VisibilityResolved == Visibility.Visible && topRecord.OccupiesScrollPosition)
					recordInfo = new RecordScrollTipInfo(topRecord, new ReadOnlyCollection<RecordScrollTipInfo>(new RecordScrollTipInfo[] { recordInfo }));
			}

			// Returns the outermost wrapper: the topmost qualifying ancestor, or the starting
			// record itself when no ancestor qualifies.
			return recordInfo;
		}
		#endregion //Create

		#endregion //Methods
	} 
	#endregion //RecordScrollTipInfo
}
