using System.Collections.Generic;
using Infragistics.Collections;
using System.Linq;
using System.Windows;

using System.Collections;
using Infragistics.Windows.DataPresenter.Internal;


namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// A collection of <see cref="FieldItem"/> objects.
    /// </summary>
    /// <seealso cref="FieldItem"/>
    /// <seealso cref="VirtualizingNavigableFieldCollection"/>
    /// <seealso cref="FieldLayout.Fields"/>
    /// <seealso cref="DataRecord.Fields"/>
    /// <seealso cref="Infragistics.Windows.DataPresenter.FieldLayout.AutoCreateRelatedFieldLayouts"/>
    public class FieldItemCollection: ObservableCollectionExtended<FieldItem>
    {
        private class StackEntry
        {
            internal readonly FieldItemCollection _collection;

            internal StackEntry(FieldItemCollection collection)
            {
                this._collection = collection;
            }

            public int CurrentIndex { get; set; }
        }

        private FieldLayout _fieldLayout;
        private FieldGroup _parentGroup;

        internal FieldItemCollection(FieldLayout fieldLayout)
        {
            this._fieldLayout = fieldLayout;
        }

        internal FieldItemCollection( FieldGroup parentGroup )
        {
            this._parentGroup = parentGroup;
        }

        internal FieldLayout FieldLayout
        {
            get { return this._fieldLayout;  }
        }

        internal bool HasGroups
        {
            get
            {
                int count = this.Count;

                for (int i = 0; i < count; i++)
                {
                    if (this[i] is FieldGroup)
                        return true;
                }

                return false;
            }
        }

        internal FieldGroup ParentGroup
        {
            get { return this._parentGroup; }
        }

        /// <summary>
        /// Returns the number of items in the collection.
        /// </summary>
        /// <param name="includeFields">Indicates if Fields should count towards the total.</param>
        /// <param name="includeFieldGroups">Indicates if FieldGroups should count towards the total.</param>
        /// <param name="includeDescendants">Indicates if FieldGroup descendants should count towards the total.</param>
        /// <returns>The number of matching items.</returns>
        public int GetCount(bool includeFields = true, bool includeFieldGroups = true, bool includeDescendants = false)
        {
            if (includeFieldGroups == false && includeFields == false)
                return 0;

            int count = 0;
            int itemCount = this.Count;

            for (int i = 0; i < itemCount; i++)
            {
                FieldItem item = this[i];
                FieldGroup group = item as FieldGroup;

                if (item is Field)
                {                    
                    if ( includeFields )
                        count++;
                }
                else if (group != null)
                {
                    if (includeFieldGroups)
                        count++;

                    if( includeDescendants )
                        count += group.Children.GetCount( includeFields, includeFieldGroups, true );
                }                    
            }

            return count;
        }
        
        /// <summary>
        /// Returns an enumerable connection of the items in the collection.
        /// </summary>
        /// <param name="includeFields">Indicates if Fields should be returned.</param>
        /// <param name="includeFieldGroups">Indicates if FieldGroups should be returned.</param>
        /// <param name="includeDescendants">Indicates if FieldGroup descendants should be returned.</param>
        /// <returns>The matching items.</returns>
        public IEnumerable<FieldItem> GetFieldItems(bool includeFields = true, bool includeFieldGroups = true, bool includeDescendants = false)
        {
            // Nothing can match when neither fields nor field groups are requested.
            if (includeFieldGroups == false 
                && includeFields == false)
                yield break;

            Stack<StackEntry> stack = new Stack<StackEntry>();

            stack.Push(new StackEntry(this));

            while (stack.Count > 0)
            {
                // Enumerate the field contents of the current collection. 
                StackEntry entry = stack.Peek();
                var collection = entry._collection;
                var count = collection.Count;

                for ( ; entry.CurrentIndex < count; entry.CurrentIndex++)
                {
                    FieldItem item = collection[entry.CurrentIndex];

                    if (item is Field)
                    {
                        if (includeFields)
                            yield return item;

                        continue;
                    }

                    FieldGroup group = item as FieldGroup;
                    if (group == null)
                        continue;

                    if (includeFieldGroups)
                        yield return item;

                    if (includeDescendants == false)
                        continue;

                    // Since we are putting the child collection 
                    // on the stack we need to move past the group.
                    entry.CurrentIndex++;

                    // Now we've moved past it we can put the child collection 
                    // onto the stack to pick up from when we return to this loop;
                    stack.Push(new StackEntry(group.Children));
                    break;
                }

                // When we've gone through the entire collection as indicated by the index equal to the count.
                // we want to remove the collection off the stack so we will return to the collection that
                // contained the collection that has been removed.
                // Check to be sure we're actually looping thru the collection by peeking the stack again. 
                // We may have already pushed a new collection on the stack in the above inner loop.
                if (entry == stack.Peek())
                    stack.Pop();
            }
        }

        internal Field GetLastField()
        {
            var count = this.Count;

            for ( int i = count - 1; i >= 0; i-- )
            {
                FieldItem fieldItem = this[ i ];

                // The sibling is a field. 
                Field field = fieldItem as Field;

                if ( null != field )
                    return field;

                // It's a field group so we need to go through its siblings and pick the last field.
                FieldGroup fieldGroup = fieldItem as FieldGroup;

                if ( null != fieldGroup )
                {
                    field = fieldGroup.Children.GetLastField();

                    if (field != null)
                        return field;
                }
            }

            return null;
        }

        #region GetPreviousSiblingField
        internal Field GetPreviousSiblingField( FieldItem field )
        {
            // First check to see if our parent group has a sibling position field
            // that displays before us.
            FieldGroup parentFieldGroup = field.ParentFieldGroup;

            FieldItem foundPrevSibling = null;
            bool foundField = false;

            var count = this.Count;

            for ( int i = 0; i < count; i++ )
            {
                FieldItem fieldItem = this[ i ];

                if ( field == fieldItem )
                {
                    foundField = true;
                }
                else
                {
                    foundPrevSibling = fieldItem;
                }

                // We found the field so we have successfully finished searching.
                if ( foundField )
                {
                    // If there is no sibling before the field, check our parent group to
                    // get the last sibling before it.
                    // In some cases the parent group may not be valid so its FieldLayout is checked too.
                    if (null == foundPrevSibling && null != parentFieldGroup && null != parentFieldGroup.Owner)
                    {
                        // This method already starts in the parent group collection, so we
                        // need to check on the collection the parent is in.
                        //
                        FieldItemCollection collection = parentFieldGroup.ParentFieldGroup != null ? parentFieldGroup.ParentFieldGroup.Children : parentFieldGroup.Owner.FieldItems;

                        if (collection != null)
                            return collection.GetPreviousSiblingField(parentFieldGroup );
                    }

                    FieldGroup foundGroup = foundPrevSibling as FieldGroup;

                    if ( null != foundGroup )
                    {
                        Field lastSename = foundGroup.Children.GetLastField();

                        if ( null != lastSename )
                            return lastSename;

                        return this.GetPreviousSiblingField( foundGroup );
                    }
                    else
                    {
                        return foundPrevSibling as Field;
                    }
                }
                else
                {
                    foundPrevSibling = fieldItem;
                }
            }            

            return foundPrevSibling as Field;
        }
        #endregion //GetPreviousSiblingField	
    
        #region InitializeFieldLayout
        internal void InitializeFieldLayout( FieldLayout fieldLayout )
        {
            if ( fieldLayout != null && fieldLayout != this._fieldLayout )
            {
                this._fieldLayout = fieldLayout;

                // Apparently the OnItemAdded didn't get called for the items in the
                // collection so we need to call the initialize on the FieldItems.

                foreach ( FieldItem fieldItem in this )
                    fieldItem.Initialize( this._fieldLayout );
            }
        }        
        #endregion //InitializeFieldLayout

        
        #region InitializeFromMappedFields

	    internal void InitializeFromMappedFields( FieldLayout defaultLayout, FieldGroup parentGroup )
	    {
            FieldItemCollection collectionToMapFrom = parentGroup != null ? parentGroup.Children : defaultLayout.FieldItems;

            List<FieldItem> initProcess = new List<FieldItem>();

            foreach ( FieldItem mappedItem in collectionToMapFrom )
            {
                FieldItem treeField = this._fieldLayout.GetFieldFromMappedField( mappedItem );

                if ( null != treeField )
                    initProcess.Add( treeField );
            }

            // reinitialize ourselves
            this.ReInitialize( initProcess );
	    }	    
        #endregion //InitializeFromMappedFields	
        
        #region NotifyItemsChanged
        protected override bool NotifyItemsChanged
        {
            get { return true; }
        }
        #endregion //NotifyItemsChanged	
    
        #region OnItemAdded
        protected override void OnItemAdded(FieldItem item)
        {
            if (this._parentGroup != null)
            {
                item.InitializeParentGroup(this._parentGroup);
            }

            // Also initialize the item with the FieldLayout if it has one.
            if (null != this._fieldLayout && null != item)
            {
                item.Initialize( this._fieldLayout );
            }
            
            base.OnItemAdded(item);
        }
        #endregion //OnItemAdded

        #region OnItemRemoved
        protected override void OnItemRemoved(FieldItem itemRemoved)
        {
            if (this._parentGroup != null)
            {
                itemRemoved.InitializeParentGroup(null);
            }

            base.OnItemRemoved(itemRemoved);
        }
        #endregion //OnItemRemoved	
        
      
    }
}
