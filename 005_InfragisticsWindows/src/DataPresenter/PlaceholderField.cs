using System;
using System.Windows;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Marker class used to specify that we are to add space for a field placeholder in the layout
	/// </summary>
	internal class PlaceholderField : Field
	{
		#region Private Members

		private int _placeholderIndex;

		#endregion // Private Members

		#region Static constructor

		static PlaceholderField()
		{
			BindingTypeProperty.OverrideMetadata(
				typeof(PlaceholderField), new FrameworkPropertyMetadata(BindingType.Unbound, OnBindingTypeChanged));
		}

		#endregion // Static constructor

		#region Constructor

		/// <summary>
		/// Creates a new <see cref="PlaceholderField"/>
		/// </summary>
		internal PlaceholderField(FieldLayout owner, Field mappedField)
		{
			this.MappedTreeField = mappedField;
			this.Initialize(owner);
		}

		#endregion // Constructor

		#region Overrides

		#region IsInLayout

		internal override bool IsInLayout
		{
			get
			{
				FieldItem mappedTreeField = this.MappedTreeField;
				return null != mappedTreeField && mappedTreeField.IsInLayout && Visibility.Collapsed != mappedTreeField.VisibilityResolved;
			}
			set
			{
				base.IsInLayout = value;
			}
		}

		#endregion //IsInLayout	

		#region IsPlaceholderForTreeView
		
		/// <summary>
		/// Indicates whether this <see cref="Field"/> is just a placeholder for a ParentField created 
		/// when the associated <see cref="FieldLayout"/> is in TreeView mode.
		/// </summary>
		public override bool IsPlaceholderForTreeView
		{
			get { return true; }
		}

		#endregion //IsPlaceholderForTreeView

		#region IsValid

		internal override bool IsValid
		{
			get
			{
				FieldLayout owner = this.Owner;

				return null != owner
					&& owner.IsTreeView
					&& null != this.MappedTreeField &&
					this.MappedTreeField.IsValid;
			}
		}

		#endregion //IsValid

		#endregion // Overrides

		#region Internal Members

		internal override void SetPlaceholderIndex(int index)
		{
			this._placeholderIndex = index;
		}

		internal int PlaceholderIndex
		{
			get { return _placeholderIndex; }
		}

		#endregion // Internal Members

		#region Event Handlers

		private static void OnBindingTypeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			BindingType newValue = (BindingType)e.NewValue;

			if (newValue != BindingType.Unbound)
				throw new NotSupportedException(DataPresenterBase.GetString("LE_ArgumentException_40"));
		}

		#endregion //Event Handlers	
	}
}
