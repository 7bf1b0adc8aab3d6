/*
 * Stands in a field layout for another FieldGroup, held as MappedTreeField. Whether it is in the
 * layout and whether it is valid both come from that mapped group, plus the owner being a tree
 * view. The constructor binds the owner. After that, InitializeChildren can rebuild Children from
 * the mapped group's children.
 */
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
    internal class PlaceholderFieldGroup : FieldGroup
    {
        internal PlaceholderFieldGroup( FieldLayout owner, FieldGroup mappedGroup )
        {
			// The base constructor has already skipped subscribing to child collection changes for
			// placeholders, so Children edits are not forwarded to the owner layout.
			this.MappedTreeField = mappedGroup;
            this.Initialize( owner );
        }

        #region Base class overrides

        internal override bool IsInLayout
        {
            get
            {
                FieldItem treeField = this.MappedTreeField;

                // Counts as laid out only while the mapped item is laid out and not collapsed; the
                // value passed to the setter is not read here.
                return treeField != null && treeField.IsInLayout && treeField.VisibilityResolved != Visibility.Collapsed;
            }

            set
            {
                base.IsInLayout = value;
            }
        }
        #region IsPlaceholderForTreeViewInternal

        internal override bool IsPlaceholderForTreeViewInternal
        {
            get
            {
                return true;
            }
        }
        #endregion //IsPlaceholderForTreeViewInternal

        #region IsValid

        internal override bool IsValid
        {
            get
            {
				FieldLayout owner = this.Owner;

				// Replaces the base IndexInParentGroup check with tree-view and mapped-item
				// validity.
				return owner != null && owner.IsTreeView && this.MappedTreeField != null && this.MappedTreeField.IsValid;
			}
        }
        #endregion //IsValid

		#region MappedTreeField

		internal override FieldItem MappedTreeField
		{
			get
			{
				return _mappedTreeField;
			}
			set
			{
				_mappedTreeField = value;
			}
		}

		internal override FieldItem MappedTreeField_NoVerify
		{
			get
			{
				return _mappedTreeField;
			}
		}

		#endregion // MappedTreeField
        
        #endregion //Base class overrides

        internal override void SetPlaceholderIndex( int index )
        {
            this._placeholderIndex = index;
        }

        internal int PlaceholderIndex
        {
            get
            {
                return this._placeholderIndex;
            }
        }

        internal void InitializeChildren()
        {
			// Needs the owner set by the constructor, because mapping goes through Children's
			// field layout; mapped children with no counterpart in this layout are dropped.
			FieldGroup mapped = this.MappedTreeField as FieldGroup;            

			if ( mapped != null )
				this.Children.InitializeFromMappedFields( mapped.Owner, mapped );
        }

        private FieldItem _mappedTreeField;
        private int _placeholderIndex;
    }

}
