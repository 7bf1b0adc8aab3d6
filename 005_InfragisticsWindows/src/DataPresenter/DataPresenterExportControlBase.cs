/*
 * Base of the data presenters made from another one to export or print its records: the control
 * copies the source's field settings, field layout settings and field layouts (each field cloned
 * with its settings, the arrangement the user dragged the fields into, the primary field, the
 * sorted and grouped fields and the record filters) and shows the source's data source. While a
 * field layout is cloned, FieldLayoutBeingCloned holds the source layout, so that the field layout
 * code skips its field synchronization and copies what it would otherwise share. GetClonedField
 * maps a field of the source to its copy. GetRecordsInDisplayOrder has each record take the
 * expanded, visibility and filter state of the source's record it stands for
 * (Record.GetAssociatedRecord), as the export options say, before it returns it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace Infragistics.Windows.DataPresenter
{
	#region DataPresenterExportControlBase Class

	/// <summary>
	/// Abstract base class of the controls that export or print the records of a <see cref="DataPresenterBase"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class DataPresenterExportControlBase : DataPresenterBase
	{
		#region Member Variables

		[ThreadStatic]
		private static FieldLayout s_fieldLayoutBeingCloned;

		private readonly DataPresenterBase _sourceDataPresenter;
		private readonly Dictionary<FieldItem, FieldItem> _clonedFields = new Dictionary<FieldItem, FieldItem>();

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new control showing the data and the field layouts of the source.
		/// </summary>
		/// <param name="sourceDataPresenter">The data presenter whose records are exported.</param>
		protected DataPresenterExportControlBase(DataPresenterBase sourceDataPresenter)
		{
			GridUtilities.ValidateNotNull(sourceDataPresenter, "sourceDataPresenter");

			_sourceDataPresenter = sourceDataPresenter;

			if (sourceDataPresenter.HasFieldSettings)
				this.FieldSettings = CloneHelper(sourceDataPresenter.FieldSettings, true) as FieldSettings;

			if (sourceDataPresenter.HasFieldLayoutSettings)
				this.FieldLayoutSettings = CloneHelper(sourceDataPresenter.FieldLayoutSettings, true) as FieldLayoutSettings;

			foreach (FieldLayout fieldLayout in sourceDataPresenter.FieldLayouts)
				this.FieldLayouts.Add(this.CloneFieldLayout(fieldLayout));

			this.DataSource = sourceDataPresenter.DataSource;
		}

		#endregion //Constructor

		#region Base class overrides

		#region IsExportControl

		internal override bool IsExportControl
		{
			get { return true; }
		}

		#endregion //IsExportControl

		#region IsSynchronousControl

		internal override bool IsSynchronousControl
		{
			get { return true; }
		}

		#endregion //IsSynchronousControl

		#region IsTreeView

		internal override bool IsTreeView
		{
			get { return _sourceDataPresenter.IsTreeView; }
		}

		#endregion //IsTreeView

		#endregion //Base class overrides

		#region Properties

		#region FieldLayoutBeingCloned

		/// <summary>
		/// Returns the field layout of the source being copied (on this thread), or null.
		/// </summary>
		internal static FieldLayout FieldLayoutBeingCloned
		{
			get { return s_fieldLayoutBeingCloned; }
		}

		#endregion //FieldLayoutBeingCloned

		#region SourceDataPresenter

		/// <summary>
		/// Returns the data presenter whose records are exported.
		/// </summary>
		public DataPresenterBase SourceDataPresenter
		{
			get { return _sourceDataPresenter; }
		}

		#endregion //SourceDataPresenter

		#endregion //Properties

		#region Methods

		#region CloneHelper

		/// <summary>
		/// Returns a new object of the source's type with the source's local values (e.g. a settings object). With
		/// copyBindings, a value set through a binding is bound the same way on the copy; else the current value is copied.
		/// </summary>
		internal static DependencyObject CloneHelper(DependencyObject source, bool copyBindings)
		{
			if (null == source)
				return null;

			DependencyObject clone = (DependencyObject)Activator.CreateInstance(source.GetType());
			LocalValueEnumerator values = source.GetLocalValueEnumerator();

			while (values.MoveNext())
			{
				LocalValueEntry entry = values.Current;

				if (entry.Property.ReadOnly)
					continue;

				BindingExpressionBase binding = BindingOperations.GetBindingExpressionBase(source, entry.Property);

				if (null != binding && copyBindings)
					BindingOperations.SetBinding(clone, entry.Property, binding.ParentBindingBase);
				else
					clone.SetValue(entry.Property, source.GetValue(entry.Property));
			}

			return clone;
		}

		#endregion //CloneHelper

		#region GetClonedField

		/// <summary>
		/// Returns this control's copy of the field of the source, or null.
		/// </summary>
		internal FieldItem GetClonedField(FieldItem sourceField)
		{
			FieldItem clone;

			return null != sourceField && _clonedFields.TryGetValue(sourceField, out clone) ? clone : null;
		}

		#endregion //GetClonedField

		#region GetRecordsInDisplayOrder

		/// <summary>
		/// Returns the viewable records, each followed by the records below it while it is expanded. Before a collection's
		/// records are returned, each takes the settings of the source's record it stands for, as the options say.
		/// </summary>
		internal IEnumerable<Record> GetRecordsInDisplayOrder(ViewableRecordCollection records, IExportOptions options)
		{
			foreach (Record record in records.RecordCollection)
			{
				Record associatedRecord = record.GetAssociatedRecord();

				if (null != associatedRecord)
					record.CloneAssociatedRecordSettings(associatedRecord, options);
			}

			foreach (Record record in records)
			{
				yield return record;

				ViewableRecordCollection childRecords = record.IsExpanded ? record.ViewableChildRecords : null;

				if (null != childRecords)
				{
					foreach (Record childRecord in this.GetRecordsInDisplayOrder(childRecords, options))
						yield return childRecord;
				}
			}
		}

		#endregion //GetRecordsInDisplayOrder

		#region GetSourceSiblingRecords

		/// <summary>
		/// Returns the source's records among which the source's record for the record is: the child records of the source's
		/// record for the record's parent, or the source's top records. Null if the record is not one of an export control.
		/// </summary>
		internal static RecordCollectionBase GetSourceSiblingRecords(Record record)
		{
			DataPresenterExportControlBase exportControl = record.DataPresenter as DataPresenterExportControlBase;
			Record parentRecord = record.ParentRecord;

			if (null == exportControl)
				return null;

			if (null == parentRecord)
				return exportControl.SourceDataPresenter.RecordManager.Current;

			Record associatedParentRecord = parentRecord.GetAssociatedRecord();

			return null != associatedParentRecord ? associatedParentRecord.ChildRecordsInternal : null;
		}

		#endregion //GetSourceSiblingRecords

		#region CloneFieldLayout

		// A field layout of the same key with copies of the source's settings and fields.
		private FieldLayout CloneFieldLayout(FieldLayout source)
		{
			FieldLayout oldBeingCloned = s_fieldLayoutBeingCloned;

			s_fieldLayoutBeingCloned = source;

			try
			{
				FieldLayout clone = new FieldLayout();

				clone.Key = source.Key;
				clone.IsDefault = source.IsDefault;

				if (source.HasSettings)
					clone.Settings = CloneHelper(source.Settings, true) as FieldLayoutSettings;

				if (source.HasFieldSettings)
					clone.FieldSettings = CloneHelper(source.FieldSettings, true) as FieldSettings;

				foreach (Field field in source.Fields)
				{
					Field clonedField = field.Clone(true);

					_clonedFields[field] = clonedField;
					clone.Fields.Add(clonedField);
				}

				source.CloneDragFieldLayoutInfo(clone);
				source.SynchronizePrimaryFieldInfoOnClone(clone);
				clone.OnClonedForExport(source);

				if (source.HasSortedFields)
				{
					foreach (FieldSortDescription sortDescription in source.SortedFields)
						clone.SortedFields.Add(new FieldSortDescription(sortDescription.FieldName, sortDescription.Direction, sortDescription.IsGroupBy));
				}

				if (source.HasRecordFilters)
				{
					foreach (RecordFilter filter in source.RecordFilters)
						clone.RecordFilters.Add(filter.Clone());
				}

				// the setter copies the group of a layout being cloned
				clone.CrossFieldRecordFilters = source.CrossFieldRecordFilters;

				return clone;
			}
			finally
			{
				s_fieldLayoutBeingCloned = oldBeingCloned;
			}
		}

		#endregion //CloneFieldLayout

		#endregion //Methods
	}

	#endregion //DataPresenterExportControlBase Class
}
