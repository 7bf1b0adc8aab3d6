using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Xml;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Internal;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Collection of the <see cref="FieldLayout"/>s of a <see cref="DataPresenterBase"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">A field layout added to the collection is bound to the owning presenter; a field layout can belong to
	/// one presenter only. When no field layout is marked as the default one, the first field layout is used.</p>
	/// </remarks>
	/// <seealso cref="DataPresenterBase.FieldLayouts"/>
	public class FieldLayoutCollection : ObservableCollection<FieldLayout>
	{
		#region Private Members

		private DataPresenterBase _presenter;

		// The providers handed out since the last data source change; an item that matches one of them gets the same
		// instance back (see GetPropertyDescriptorProvider).
		private List<PropertyDescriptorProvider> _providers = new List<PropertyDescriptorProvider>();

		private RecordCollectionBase _templateDataRecords;
		private RecordCollectionBase _templateGroupByRecords;

		#endregion //Private Members

		#region Constructor

		internal FieldLayoutCollection(DataPresenterBase presenter)
		{
			_presenter = presenter;
		}

		#endregion //Constructor

		#region Properties

		#region TemplateDataRecords

		/// <summary>
		/// Holds the template data record of each field layout (see FieldLayout.TemplateDataRecord).
		/// </summary>
		internal RecordCollectionBase TemplateDataRecords
		{
			get
			{
				if (null == _templateDataRecords)
					_templateDataRecords = new RecordCollection(null, _presenter.RecordManager);

				return _templateDataRecords;
			}
		}

		#endregion //TemplateDataRecords

		#region TemplateGroupByRecords

		/// <summary>
		/// Holds the template group-by record of each field layout (see FieldLayout.TemplateGroupByRecord).
		/// </summary>
		internal RecordCollectionBase TemplateGroupByRecords
		{
			get
			{
				if (null == _templateGroupByRecords)
					_templateGroupByRecords = new RecordCollection(null, _presenter.RecordManager);

				return _templateGroupByRecords;
			}
		}

		#endregion //TemplateGroupByRecords

		#endregion //Properties

		#region Methods

		#region Base Class Overrides

		/// <summary>
		/// Removes all field layouts.
		/// </summary>
		protected override void ClearItems()
		{
			List<FieldLayout> removed = new List<FieldLayout>(this);

			base.ClearItems();

			foreach (FieldLayout fieldLayout in removed)
				fieldLayout.OnRemovedFromCollection();
		}

		/// <summary>
		/// Inserts a field layout and binds it to the owning presenter.
		/// </summary>
		protected override void InsertItem(int index, FieldLayout item)
		{
			item.InitializeOwner(_presenter);

			base.InsertItem(index, item);

			item.OnAddedToCollection();
		}

		/// <summary>
		/// Removes the field layout at the index.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			FieldLayout removed = this[index];

			base.RemoveItem(index);

			removed.OnRemovedFromCollection();
		}

		/// <summary>
		/// Replaces the field layout at the index.
		/// </summary>
		protected override void SetItem(int index, FieldLayout item)
		{
			FieldLayout removed = this[index];

			item.InitializeOwner(_presenter);

			base.SetItem(index, item);

			removed.OnRemovedFromCollection();
			item.OnAddedToCollection();
		}

		#endregion //Base Class Overrides

		#region BumpLayoutVersions

		/// <summary>
		/// Bumps the version of every field layout, so the styles and templates cached against it are regenerated.
		/// </summary>
		internal void BumpLayoutVersions()
		{
			foreach (FieldLayout fieldLayout in this)
				fieldLayout.InternalVersion++;
		}

		#endregion //BumpLayoutVersions

		#region BumpSortVersions

		internal void BumpSortVersions()
		{
			foreach (FieldLayout fieldLayout in this)
				fieldLayout.BumpSortVersion();
		}

		#endregion //BumpSortVersions

		#region GetDefaultFieldLayout

		/// <summary>
		/// Returns the field layout used when none is marked as the default one: the first one, or null.
		/// </summary>
		internal FieldLayout GetDefaultFieldLayout()
		{
			return this.Count > 0 ? this[0] : null;
		}

		#endregion //GetDefaultFieldLayout

		#region GetPropertyDescriptorProvider

		/// <summary>
		/// Returns the provider of the property descriptors of a data item: an XML element's attributes and child
		/// elements, a DataView's columns, the item properties of a typed list, or else the item's own properties. Returns
		/// null when neither an item nor a typed list is given.
		/// </summary>
		/// <param name="listObject">The data item.</param>
		/// <param name="containingCollection">The list that holds the item.</param>
		internal PropertyDescriptorProvider GetPropertyDescriptorProvider(object listObject, IEnumerable containingCollection)
		{
			PropertyDescriptorProvider provider;
			DataView view = containingCollection as DataView;

			if (null == view && listObject is DataRowView)
				view = ((DataRowView)listObject).DataView;

			if (listObject is XmlNode)
				provider = new XmlNodePropertyDescriptorProvider((XmlNode)listObject);
			else if (null != view)
				provider = new DataViewPropertyDescriptorProvider(view);
			else if (null != listObject || containingCollection is ITypedList)
				provider = new ItemPropertyDescriptorProvider(listObject, containingCollection as ITypedList);
			else
				return null;

			foreach (PropertyDescriptorProvider cached in _providers)
			{
				if (cached.IsCompatibleProvider(provider))
					return cached;
			}

			_providers.Add(provider);

			return provider;
		}

		#endregion //GetPropertyDescriptorProvider

		#region IndexOfKey

		/// <summary>
		/// Returns the index of the first field layout whose <see cref="FieldLayout.Key"/> equals the key, or -1.
		/// </summary>
		internal int IndexOfKey(object key)
		{
			for (int i = 0, count = this.Count; i < count; i++)
			{
				if (object.Equals(this[i].Key, key))
					return i;
			}

			return -1;
		}

		#endregion //IndexOfKey

		#region InvalidateGeneratedStyles

		internal void InvalidateGeneratedStyles(bool bumpVersion, bool regenerateTemplates, bool bumpSpecialRecords, bool? clearAutoFitState)
		{
			foreach (FieldLayout fieldLayout in this)
				fieldLayout.InvalidateGeneratedStyles(bumpVersion, regenerateTemplates, bumpSpecialRecords, clearAutoFitState);
		}

		#endregion //InvalidateGeneratedStyles

		#region OnDataSourceChanged

		/// <summary>
		/// Forgets the providers of the old data source and resets the per-source state of every field layout.
		/// </summary>
		internal void OnDataSourceChanged()
		{
			_providers.Clear();

			foreach (FieldLayout fieldLayout in this)
				fieldLayout.OnDataSourceChanged();
		}

		#endregion //OnDataSourceChanged

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any field layout should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			foreach (FieldLayout fieldLayout in this)
			{
				if (fieldLayout.ShouldSerialize())
					return true;
			}

			return false;
		}

		#endregion //ShouldSerialize

		#endregion //Methods

		#region ItemPropertyDescriptorProvider class

		/// <summary>
		/// The properties of the items of a typed list, or else of the item itself. An item with no property of its own
		/// (a string, a number) gets one <see cref="ValuePropertyDescriptor"/> named "Value".
		/// </summary>
		private sealed class ItemPropertyDescriptorProvider : PropertyDescriptorProvider
		{
			private readonly object _item;
			private readonly ITypedList _typedList;

			internal ItemPropertyDescriptorProvider(object item, ITypedList typedList)
			{
				_item = item;
				_typedList = typedList;
			}

			public override object Source
			{
				get { return _item ?? _typedList; }
			}

			public override PropertyDescriptorCollection GetProperties()
			{
				if (null != _typedList)
					return _typedList.GetItemProperties(null);

				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(_item);

				if (_item is string || _item.GetType().IsPrimitive || properties.Count == 0)
					return new PropertyDescriptorCollection(new PropertyDescriptor[] { new ValuePropertyDescriptor(_item.GetType(), "Value") });

				return properties;
			}
		}

		#endregion //ItemPropertyDescriptorProvider class
	}
}
