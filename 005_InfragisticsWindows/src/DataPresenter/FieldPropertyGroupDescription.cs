/*
 * Produces the group name for each item when a WPF collection view groups records by a field, and
 * decides how group names match and sort. It uses the field's case-insensitive sort setting
 * instead of the framework's ordinal string comparison. The value is read through an alternate
 * binding holder or a cached property descriptor, then passed through the field's group-by
 * evaluator. When the evaluator's record has a dynamic description string, the value is wrapped so
 * it shows that text but still sorts by the computed value. The field and the descriptor are held
 * weakly, so this description does not keep them alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Data;
using System.ComponentModel;
using System.Globalization;
using Infragistics.Shared;

namespace Infragistics.Windows.DataPresenter
{
    internal class FieldPropertyGroupDescription : PropertyGroupDescription
    {
        private RecordManager _rm;
        /// <summary>
        /// Holds either the Field, or the sort description until that description has resolved its
        /// Field. The Field property then swaps in the Field itself.
        /// </summary>
        private WeakReference _fieldInfo;
        /// <summary>
        /// Cached after the first lookup that finds a descriptor. It is weak, so a collected
        /// descriptor is simply looked up again.
        /// </summary>
        private WeakReference _propertyDescriptor;

        static FieldPropertyGroupDescription()
        {
            Type type = typeof( System.ComponentModel.GroupDescription );
            // CustomSort is looked up once by reflection. When the running framework has no such
            // property, it stays null and group sorting keeps the framework's own comparison.
            CustomSortPropertyInfo = type.GetProperty( "CustomSort" );
        }

        private StringComparison? _stringComparison;
        private ResolvedRecordFilterCollection.AlternatBindingValueHolder _alternateBindingValueHolder;

        internal readonly ListSortDirection _direction;

        public FieldPropertyGroupDescription( RecordManager rm, FieldLayout fl, FieldSortDescription fsd )
            : base( fsd.FieldName )
        {
            _rm = rm;
            // The sort description stands in when its Field is not resolved yet.
            _fieldInfo = new WeakReference( (object)fsd.Field ?? fsd );
            _direction = fsd.Direction;

            if ( CustomSortPropertyInfo != null )
                CustomSortPropertyInfo.SetValue( this, new GroupComparer( this, _direction == ListSortDirection.Ascending ), null );
        }

        public override object GroupNameFromItem( object item, int level, CultureInfo culture )
        {
            Field fld = this.Field;

            if ( fld == null )
                return null;

            // Fields bound other than by property path read their values through a holder that is
            // created once and then reused for every later item.
            if ( _alternateBindingValueHolder == null && fld.BindingType != BindingType.PropertyPath && fld.HasValidBinding )
            {
                _alternateBindingValueHolder = ResolvedRecordFilterCollection.AlternatBindingValueHolder.Create( fld, null );
				
                // When no holder can be created, this item gets no group name. Creation is tried
                // again for the next item.
                if ( _alternateBindingValueHolder == null )
                    return null;
            }

            if ( _alternateBindingValueHolder != null )
                return this.GetCommonValue( item, fld, _alternateBindingValueHolder.GetItemValue( item ) );

            PropertyDescriptor pd = CoreUtilities.GetWeakReferenceTargetSafe( _propertyDescriptor ) as PropertyDescriptor;

            if ( pd == null && fld != null )
            {
                // With no records yet there is no record to take a descriptor from, so it is found
                // through the field layout's descriptor provider for this item and data source.
                if ( 0 == _rm.Unsorted.Count )
                {
                    // There are no records yet so get the property descriptor from
                    // the field layout.
                    DataPresenterBase grid = fld.DataPresenter;

                    if ( grid != null )
                    {
                        FieldLayout.LayoutPropertyDescriptorProvider pdProvider = fld.Owner.GetProvider( grid.FieldLayouts.GetPropertyDescriptorProvider( item, _rm.DataSource ) );
                        if ( null != pdProvider )
                        {
                            FieldLayout.FieldDescriptor fieldDesc = pdProvider.GetFieldDescriptor( fld );
                            if ( null != fieldDesc )
                            {
                                pd = fieldDesc.PropertyDescriptor;
                                // On this path the raw property value is returned as it is. It
                                // skips GetCommonValue and does not cache the descriptor.
                                return pd.GetValue( item );
                            }
                        }
                    }

                    return null;
                }

                // When records exist, the first unsorted record supplies the descriptor. It is
                // used only when that record's layout is the field's owner. Otherwise pd stays
                // null and the item gets no group name.
                DataRecord record = _rm.Unsorted[0];

                if ( null != record && record.FieldLayout == fld.Owner )
                {
                    FieldLayout.FieldDescriptor fieldDesc = record.PropertyDescriptorProvider.GetFieldDescriptor( fld );
                    if ( null != fieldDesc )
                    {
                        pd = fieldDesc.PropertyDescriptor;

                        if ( null != pd )
                            _propertyDescriptor = new WeakReference( pd );
                    }
                }
                
            }

            if ( pd != null && fld != null )
            {
                object commonValue = pd.GetValue( item );
                commonValue = this.GetCommonValue( item, fld, commonValue );
                return commonValue;
            }

            return null;
        }

        // The case sensitivity of the string comparison depends on the field's sort comparison type.
        // 
        internal System.StringComparison StrComparison
        {
            get
            {
                // The comparison is resolved once, when a field is available, and then kept. With
                // no field it is not cached, and the default CurrentCulture is returned until a
                // field appears.
                if ( !_stringComparison.HasValue )
                {
                    Field fld = this.Field;

                    if ( null != fld )
                        _stringComparison = fld.SortComparisonTypeResolved == FieldSortComparisonType.CaseInsensitive
                            ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
                }

                return _stringComparison.GetValueOrDefault( );
            }
        }

        public override bool NamesMatch( object groupName, object itemName )
        {
            // When either side is a string, both are compared as strings. A non-string side
            // becomes null, so "5" and the integer 5 do not match, while two null names do match
            // below.
            if ( groupName is string || itemName is string )
                return string.Equals( groupName as string, itemName as string, this.StrComparison );

            return Object.Equals( groupName, itemName );
        }

        internal Field Field
        {
            get
            {
                object target = CoreUtilities.GetWeakReferenceTargetSafe( _fieldInfo );

                Field fld = target as Field;
                // The first read after the sort description has resolved its Field replaces the
                // weak reference, so later reads find the Field directly.
                if ( fld == null )
                {
                    FieldSortDescription fsd = target as FieldSortDescription;
                    if ( fsd != null && fsd.Field != null )
                    {
                        _fieldInfo = new WeakReference( fsd.Field );
                        return fsd.Field;
                    }
                }

                return fld;
            }
        }

        private object GetCommonValue( object item, Field fld, object commomValue )
        {
            // The evaluator is read from the field only once, even when it is null. Later changes
            // to the field's evaluator are not picked up.
            if ( !_isEvaluatorInitialized )
            {
                _isEvaluatorInitialized = true;
                _evaluator = fld.GroupByEvaluatorResolved;
            }

            if ( null != _evaluator )
            {
                DataRecord templateRecord;
                // The record manager supplies a group-by record and a template record for this
                // value. Without a template record the value is returned as read.
                GroupByRecord groupByRecord = _rm.GetExternalGroupingTemplateRecords( fld, item, commomValue, out templateRecord );
                if ( null != templateRecord )
                {
                    commomValue = _evaluator.GetGroupByValue( groupByRecord, templateRecord );

                    // The wrapper shows the dynamic description text while still comparing by the
                    // evaluator's value. Values that are not IComparable are returned unwrapped.
                    if ( null != groupByRecord.DynamicDesriptionString && commomValue is IComparable )
                        commomValue = GroupCommonValueWrapper.GetWrapper( groupByRecord.DynamicDesriptionString, (IComparable)commomValue );
                }
            }

            return commomValue;
        }

        #region GroupComparer Class
        
        private class GroupComparer : IComparer
        {
            private readonly FieldPropertyGroupDescription _owner;
            private readonly bool _ascending;

            internal GroupComparer( FieldPropertyGroupDescription owner, bool ascending )
            {
                _owner = owner;
                _ascending = ascending;
            }

            public int Compare( object x, object y )
            {
                // Descending order negates the ascending result. For example, 2 against 10 gives
                // -1 ascending and 1 descending.
                int compare = this.CompareAscendiing( x, y );
                if ( !_ascending )
                    return compare * -1;

                return compare;
            }

            private int CompareAscendiing( object x, object y )
            {
                // The default PropertyGroupDescription.CompareGroupNameAscending uses string.CompareOrdinal
                // which always uses the case sensitive comparison, bypassing the field sort settings
                // if the field specifies sorting to be case insensitive.
                // 

                CollectionViewGroup xGroup = x as CollectionViewGroup;
                CollectionViewGroup yGroup = y as CollectionViewGroup;

                // Non-group entries sort after groups in ascending order, and two non-groups count
                // as equal. Null names are handled the same way below.
                if ( xGroup == null )
                    return ( yGroup == null ) ? 0 : 1;

                if ( yGroup == null )
                    return -1;

                object xGroupName = xGroup.Name;
                object yGroupName = yGroup.Name;

                if ( xGroupName == null )
                    return ( yGroupName == null ) ? 0 : 1;
                
                if ( yGroupName == null )
                    return -1;


                if ( ( xGroupName is string ) || ( yGroupName is string ) )
                {
                    // only compare using the string.Compare if one group name is a string.
                    // otherwise the string comparison must be done using the object's own
                    // comparer as otherwise string.Compare( 10u, 2u ) returns -1 which 
                    // would be wrong

                    switch ( _owner.StrComparison )
                    {
                        case StringComparison.CurrentCultureIgnoreCase:
                        {
                            // StrComparison is read on every call, so it gets resolved here once
                            // the owner's field is available.
                            return StringComparer.CurrentCultureIgnoreCase.Compare( xGroupName.ToString( ), yGroupName.ToString( ) );
                        }
                        default:
                        {
                            return StringComparer.CurrentCulture.Compare( xGroupName.ToString( ), yGroupName.ToString( ) );
                        }
                    }
                }

                // Neither name is a string here. The first name that implements IComparable
                // decides, and the sign is flipped when it is y, so the result is still in x-to-y
                // order.
                IComparable comparableName = xGroupName as IComparable;
                if ( comparableName != null )
                    return comparableName.CompareTo( yGroupName );

                comparableName = yGroupName as IComparable;
                if ( comparableName != null )
                    return comparableName.CompareTo( xGroupName ) * -1;

                // When neither name is comparable they count as equal, so their relative order is
                // left to the sort.
                return 0;
            }
        }

        #endregion // GroupComparer Class

        internal IGroupByEvaluator _evaluator;
        private bool _isEvaluatorInitialized;

        internal readonly static System.Reflection.PropertyInfo CustomSortPropertyInfo;
    }

    internal class GroupCommonValueWrapper : IComparable
    {
        private GroupCommonValueWrapper( Infragistics.Shared.DynamicResourceString resourceString, IComparable compareValue )
        {
            _resourceString = resourceString;
            _compareValue = compareValue;
        }

        #region Private Members

        /// <summary>
        /// There is one map per thread, created on first use on that thread. Wrappers are never
        /// shared across threads or removed.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<DynamicResourceString, GroupCommonValueWrapper> _WrapperMap;

        internal readonly DynamicResourceString _resourceString;
        internal readonly IComparable _compareValue;

        #endregion //Private Members

        #region Public Methods

        public static GroupCommonValueWrapper GetWrapper( DynamicResourceString resourceString, IComparable compareValue )
        {
            CoreUtilities.ValidateNotNull( resourceString, "resourceString" );
            CoreUtilities.ValidateNotNull( compareValue, "compareValue" );

            if ( _WrapperMap == null )
                _WrapperMap = new Dictionary<DynamicResourceString, GroupCommonValueWrapper>();

            GroupCommonValueWrapper wrapper;
            // Wrappers are keyed only by resource string. A later call with the same string gets
            // back the wrapper made on the first call, along with that first compare value.
            if ( !_WrapperMap.TryGetValue( resourceString, out wrapper ) )
            {
                wrapper = new GroupCommonValueWrapper( resourceString, compareValue );
                _WrapperMap[resourceString] = wrapper;
            }

            return wrapper;
        }

        #endregion //Public Methods

        #region Properties

        #region ValueUnwrapped

        /// <summary>
        /// Returns the resource string's current value, so the shown text follows any change to
        /// that resource.
        /// </summary>
        public object ValueUnwrapped
        {
            get
            {
                return _resourceString.Value;
            }
        }

        #endregion //ValueUnwrapped

        #endregion //Properties

        #region Object Overrides

        public override string ToString()
        {
            object value = this.ValueUnwrapped;
            if ( null != value )
                return value.ToString();
            // A null resource value shows as empty text rather than as null.
            return string.Empty;
        }

        #endregion //Object Overrides

        #region IComparable Members

        int IComparable.CompareTo( object obj )
        {
            GroupCommonValueWrapper w = obj as GroupCommonValueWrapper;
            // Any object that is not a wrapper, including null, sorts before this wrapper.
            if ( null == w )
                return 1;

            if ( w == this )
                return 0;

            // Two different wrappers order by their compare values, which keeps the evaluator's
            // sort order.
            return _compareValue.CompareTo( w._compareValue );
        }

        #endregion //IComparable Members
    }
}
