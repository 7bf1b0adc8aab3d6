/*
 * Adapts a WPF ICollectionView to ICollectionViewExtended, which adds Count, GetItemAt and
 * IndexOf. CreateProxy picks the wrapper: a CollectionView is called directly, a view that is also
 * an IList is reached through the list, and any other view type is searched by reflection for
 * matching public members, cached per type and per thread. All wrappers share the base class. It
 * forwards every ICollectionView member to the wrapped view and relays its CurrentChanged,
 * CurrentChanging and CollectionChanged events with the proxy as sender, staying subscribed to the
 * view only while the proxy itself has handlers.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Data;


namespace Infragistics.Windows
{
    internal abstract class CollectionViewExtendedProxyBase : ICollectionViewExtended
    {
        #region Private Members

        /// <summary>
        /// The wrapped view; every forwarded member uses it, and IsEquivalent compares it by
        /// reference.
        /// </summary>
        protected readonly ICollectionView _rootInterface;
        /// <summary>
        /// Combined delegate of CollectionChanged subscribers; null means the proxy is not
        /// subscribed to the view's event.
        /// </summary>
        private System.Collections.Specialized.NotifyCollectionChangedEventHandler _collectionChangedHandler;

        /// <summary>
        /// Per-type cache of the Count property and the GetItemAt and IndexOf methods found by
        /// reflection. A null entry records a type that lacks them, so a failed search is not
        /// repeated. Each thread has its own cache.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<Type, Tuple<PropertyInfo, MethodInfo, MethodInfo>> _ReflectionMap;

        #endregion // Private Members

        #region Constructor

        protected CollectionViewExtendedProxyBase(ICollectionView rootIterface)
        {
            _rootInterface = rootIterface;
        }

        #endregion // Constructor

            #region CreateProxy

        /// <summary>
        /// The order matters: CollectionView is tried first because it has the three members
        /// itself, then IList, and only then reflection. Returns null for a null view or for a view
        /// type without a usable Count, GetItemAt and IndexOf.
        /// </summary>
        public static ICollectionViewExtended CreateProxy(ICollectionView view)
        {
            CollectionView cview = view as CollectionView;
            // Casting to object forces a reference comparison with null, so no overloaded equality
            // operator takes part.
            if (((object)cview) != null)
            {
                return new CollectionViewExtendedProxy(cview);
            }

            IList list = view as IList;
            if (list != null)
            {
                // list is the same object as view, so the proxy's root interface is the view
                // itself.
                return new CollectionViewExtendedProxyWithList(list);
            }

            if (view != null)
            {
                Type type = view.GetType();

                Tuple<PropertyInfo, MethodInfo, MethodInfo> map = GetReflectionMethods(type);
                if (map != null)
                {
                    return new CollectionViewExtendedProxyUsingReflection(view, map.Item1, map.Item2, map.Item3);
                }
            }

            return null;
        }

        /// <summary>
        /// True only for a non-null view whose type has all three members with the expected
        /// signatures. Unlike CreateProxy, it tests only the reflection path, so a view usable only
        /// as an IList returns false.
        /// </summary>
        public static bool IsCollectionViewValid(ICollectionView view)
        {
            return view != null && GetReflectionMethods(view.GetType()) != null;
        }

        private static Tuple<PropertyInfo, MethodInfo, MethodInfo> GetReflectionMethods(Type type)
        {
            // Created lazily here because a ThreadStatic field initializer would run on only one
            // thread.
            if (_ReflectionMap == null)
            {
                _ReflectionMap = new Dictionary<Type, Tuple<PropertyInfo, MethodInfo, MethodInfo>>();
            }

            Tuple<PropertyInfo, MethodInfo, MethodInfo> result;
            if (!_ReflectionMap.TryGetValue(type, out result))
            {
                PropertyInfo countProperty = null;
                MethodInfo getItemAtMethod = null;
                MethodInfo indexOfMethod = null;
                // Only public instance methods are considered, and overloads are screened by their
                // return and parameter types.
                MethodInfo[] methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public);
                foreach (MethodInfo methodInfo in methods)
                {
                    switch (methodInfo.Name)
                    {
                        case "GetItemAt":
                            // continue moves on to the next method rather than just leaving the
                            // switch, so a GetItemAt overload with the wrong shape is ignored. If
                            // several overloads match, the last one found is kept.
                            if (methodInfo.ReturnType != typeof(Object))
                            {
                                continue;
                            }

                            ParameterInfo[] parameters = methodInfo.GetParameters();
                            if (parameters == null || parameters.Length != 1 || parameters[0].ParameterType != typeof(int))
                            {
                                continue;
                            }

                            getItemAtMethod = methodInfo;
                            break;

                        case "IndexOf":
                            if (methodInfo.ReturnType != typeof(int))
                            {
                                continue;
                            }

                            ParameterInfo[] indexofparams = methodInfo.GetParameters();
                            // IndexOf must take exactly one object parameter and return int; an
                            // overload such as IndexOf(string) is passed over.
                            if (indexofparams != null && indexofparams.Length == 1 && indexofparams[0].ParameterType == typeof(Object))
                            {
                                indexOfMethod = methodInfo;
                            }
                            break;

                        default:
                            break;
                    }
                }
                
                // Count must be a public property of type int.
                countProperty = type.GetProperty("Count", typeof(int));

                // All three members are required; if any is missing, result stays null.
                if (countProperty != null && getItemAtMethod != null && indexOfMethod != null)
                {
                    result = Tuple.Create(countProperty, getItemAtMethod, indexOfMethod);
                }

                // Stored even when null, so the type is not searched again on this thread.
                _ReflectionMap[type] = result;
            }

            return result;
        }

        

        /// <summary>
        /// Two proxies are equivalent only when they are the same proxy class wrapping the same
        /// view reference, so proxies of different kinds are never equivalent. The cast is valid
        /// because equal runtime types both derive from this base.
        /// </summary>
        public virtual bool IsEquivalent(ICollectionViewExtended other)
        {
            return other != null && ((object)other).GetType() == GetType() && ((CollectionViewExtendedProxyBase)(object)other)._rootInterface == _rootInterface;
        }

        #endregion // CreateProxy

            #region ICollectionView

        #region CanFilter

        /// <summary>
        /// The explicit ICollectionView members below forward unchanged to the wrapped view, so
        /// filtering, sorting, grouping and currency all act on that view and are shared with
        /// everyone else who uses it.
        /// </summary>
        bool ICollectionView.CanFilter
        {
            get
            {
                return _rootInterface.CanFilter;
            }
        }

        #endregion // CanFilter

            #region CanGroup

        bool ICollectionView.CanGroup
        {
            get
            {
                return _rootInterface.CanGroup;
            }
        }

        #endregion // CanGroup

            #region CanSort

        bool ICollectionView.CanSort
        {
            get
            { 
                return _rootInterface.CanSort; 
            }
        }

        #endregion // CanSort

            #region Contains

        bool ICollectionView.Contains(object item)
        {
            return _rootInterface.Contains(item);
        }

        #endregion // Contains

            #region Culture

        System.Globalization.CultureInfo ICollectionView.Culture
        {
            get
            {
                return _rootInterface.Culture;
            }
            set
            {
                _rootInterface.Culture = value;
            }
        }

        #endregion // Culture

            #region CurrentChanged

        private event EventHandler _currentChangedHandler;
        /// <summary>
        /// Subscribes to the view only when the first non-null handler is added, and unsubscribes
        /// once the last one is removed, so the view holds no reference to a proxy that nobody is
        /// listening to.
        /// </summary>
        event EventHandler ICollectionView.CurrentChanged
        {
            add
            {
                // Adding null never hooks the view's event.
                if (_currentChangedHandler == null && value != null)
                {
                    _rootInterface.CurrentChanged += OnRootInterfaceCurrentChanged;
                }
                _currentChangedHandler = (EventHandler)Delegate.Combine(_currentChangedHandler, value);
            }
            remove
            {
                // Delegate.Remove returns null once the last handler is gone, and that null
                // triggers unsubscribing from the view.
                _currentChangedHandler = Delegate.Remove(_currentChangedHandler, value) as EventHandler;
                if (_currentChangedHandler == null)
                {
                    _rootInterface.CurrentChanged -= OnRootInterfaceCurrentChanged;
                }
            }
        }

        /// <summary>
        /// Re-raises the event with the proxy as sender, so listeners see the object they
        /// subscribed to.
        /// </summary>
        private void OnRootInterfaceCurrentChanged(object sender, EventArgs e)
        {
            if (_currentChangedHandler != null)
            {
                _currentChangedHandler(this, e);
            }
        }

        #endregion // CurrentChanged

            #region CurrentChanging

        private event CurrentChangingEventHandler _currentChangingHandler;
        /// <summary>
        /// Uses the same subscribe-on-first, unsubscribe-on-last scheme as CurrentChanged.
        /// </summary>
        event CurrentChangingEventHandler ICollectionView.CurrentChanging
        {
            add
            {
                if (_currentChangingHandler == null && value != null)
                {
                    _rootInterface.CurrentChanging += OnRootInterfaceCurrentChanging;
                }
                _currentChangingHandler = (CurrentChangingEventHandler)Delegate.Combine(_currentChangingHandler, value);
            }
            remove
            {
                _currentChangingHandler = Delegate.Remove(_currentChangingHandler, value) as CurrentChangingEventHandler;
                if (_currentChangingHandler == null)
                {
                    _rootInterface.CurrentChanging -= OnRootInterfaceCurrentChanging;
                }
            }
        }

        private void OnRootInterfaceCurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            if (_currentChangingHandler != null)
            {
                // The same event args object is passed on, so a listener that sets Cancel on it is
                // seen by the view that raised the event.
                _currentChangingHandler(this, e);
            }
        }

        #endregion // CurrentChanging

            #region CurrentItem

        object ICollectionView.CurrentItem
        {
            get
            { 
                return _rootInterface.CurrentItem; 
            }
        }

        #endregion // CurrentItem

            #region CurrentPosition

        int ICollectionView.CurrentPosition
        {
            get
            {
                return _rootInterface.CurrentPosition;
            }
        }

        #endregion // CurrentPosition

            #region DeferRefresh

        /// <summary>
        /// Returns the view's own token, so disposing it ends the deferral on the wrapped view.
        /// </summary>
        System.IDisposable ICollectionView.DeferRefresh()
        {
            return _rootInterface.DeferRefresh();
        }

        #endregion // DeferRefresh

            #region Filter

        Predicate<object> ICollectionView.Filter
        {
            get
            {
                return _rootInterface.Filter;
            }
            set
            {
                _rootInterface.Filter = value;
            }
        }

        #endregion // Filter

            #region GroupDescriptions

        System.Collections.ObjectModel.ObservableCollection<GroupDescription> ICollectionView.GroupDescriptions
        {
            get
            {
                return _rootInterface.GroupDescriptions;
            }
        }

        #endregion // GroupDescriptions

            #region Groups

        System.Collections.ObjectModel.ReadOnlyObservableCollection<object> ICollectionView.Groups
        {
            get
            { 
                return _rootInterface.Groups; 
            }
        }

        #endregion // Groups

            #region IsCurrentAfterLast

        bool ICollectionView.IsCurrentAfterLast
        {
            get
            {
                return _rootInterface.IsCurrentAfterLast;
            }
        }

        #endregion // IsCurrentAfterLast

            #region IsCurrentBeforeFirst

        bool ICollectionView.IsCurrentBeforeFirst
        {
            get 
            { 
                return _rootInterface.IsCurrentBeforeFirst; 
            }
        }

        #endregion // IsCurrentBeforeFirst

            #region IsEmpty

        bool ICollectionView.IsEmpty
        {
            get 
            { 
                return _rootInterface.IsEmpty; 
            }
        }

        #endregion // IsEmpty

            #region MoveCurrentTo

        bool ICollectionView.MoveCurrentTo(object item)
        {
            return _rootInterface.MoveCurrentTo(item);
        }

        #endregion // MoveCurrentTo

            #region MoveCurrentToFirst

        bool ICollectionView.MoveCurrentToFirst()
        {
            return _rootInterface.MoveCurrentToFirst();
        }

        #endregion // MoveCurrentToFirst

            #region MoveCurrentToLast

        bool ICollectionView.MoveCurrentToLast()
        {
            return _rootInterface.MoveCurrentToLast();
        }

        #endregion // MoveCurrentToLast

            #region MoveCurrentToNext

        bool ICollectionView.MoveCurrentToNext()
        {
            return _rootInterface.MoveCurrentToNext();
        }

        #endregion // MoveCurrentToNext

            #region MoveCurrentToPosition

        bool ICollectionView.MoveCurrentToPosition(int position)
        {
            return _rootInterface.MoveCurrentToPosition(position);
        }

        #endregion // MoveCurrentToPosition

            #region MoveCurrentToPrevious

        bool ICollectionView.MoveCurrentToPrevious()
        {
            return _rootInterface.MoveCurrentToPrevious();
        }

        #endregion // MoveCurrentToPrevious

            #region Refresh

        void ICollectionView.Refresh()
        {
            _rootInterface.Refresh();
        }

        #endregion // Refresh

            #region SortDescriptions

        System.ComponentModel.SortDescriptionCollection ICollectionView.SortDescriptions
        {
            get 
            {
                return _rootInterface.SortDescriptions;
            }
        }

        #endregion // SortDescriptions

            #region SourceCollection

        IEnumerable ICollectionView.SourceCollection
        {
            get 
            { 
                return _rootInterface.SourceCollection; 
            }
        }

        #endregion // SourceCollection

            #endregion // ICollectionView

            #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Enumerates the wrapped view itself, not the list or the reflected members.
            return ((System.Collections.IEnumerable)_rootInterface).GetEnumerator();
        }

        #endregion // IEnumerable

            #region CollectionChanged

        /// <summary>
        /// ICollectionView extends INotifyCollectionChanged, so the cast of the wrapped view always
        /// succeeds when the view is not null. The subscription follows the same first-added,
        /// last-removed scheme as CurrentChanged.
        /// </summary>
        event System.Collections.Specialized.NotifyCollectionChangedEventHandler System.Collections.Specialized.INotifyCollectionChanged.CollectionChanged
        {
            add
            {
                if (_collectionChangedHandler == null && value != null)
                {
                    ((System.Collections.Specialized.INotifyCollectionChanged)_rootInterface).CollectionChanged += OnRootInterfaceCollectionChanged;
                }
                _collectionChangedHandler = (System.Collections.Specialized.NotifyCollectionChangedEventHandler)Delegate.Combine(_collectionChangedHandler, value);
            }
            remove
            {
                _collectionChangedHandler = Delegate.Remove(_collectionChangedHandler, value) as System.Collections.Specialized.NotifyCollectionChangedEventHandler;
                if (_collectionChangedHandler == null)
                {
                    ((System.Collections.Specialized.INotifyCollectionChanged)_rootInterface).CollectionChanged -= OnRootInterfaceCollectionChanged;
                }
            }
        }

        private void OnRootInterfaceCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_collectionChangedHandler != null)
            {
                _collectionChangedHandler(this, e);
            }
        }

        #endregion // CollectionChanged

            #region Count

        /// <summary>
        /// Each wrapper implements this through its own access path; CreateProxy decides which
        /// wrapper is used.
        /// </summary>
        public abstract int Count
        {
            get;
        }

        #endregion // Count

            #region GetItemAt

        public abstract object GetItemAt(int index);

        #endregion // GetItemAt

            #region IndexOf

        public abstract int IndexOf(object item);

        #endregion // IndexOf
    }

    /// <summary>
    /// Wrapper for CollectionView providing internal access to CollectionView's methods, the
    /// purpose is to grant public access to public collectionView methods made from an interface.
    /// </summary>
    internal class CollectionViewExtendedProxy : CollectionViewExtendedProxyBase
    {
        #region Private Members
        /// <summary>
        /// The same object as the base root interface, kept with its concrete type so that Count,
        /// GetItemAt and IndexOf are called without reflection.
        /// </summary>
        private readonly CollectionView _cview;
        #endregion // Private Members

        internal CollectionViewExtendedProxy(CollectionView cview)
            : base(cview)
        {
            _cview = cview;
        }

        #region CollectionViewExtendedProxyWithView Overrides

            #region Count

        /// <summary>
        /// Reports CollectionView's own count, which follows the view's filter rather than the size
        /// of the source collection.
        /// </summary>
        public override int Count
        {
            get { return _cview.Count; }
        }

            #endregion // Count

            #region GetItemAt

        public override object GetItemAt(int index)
        {
            return _cview.GetItemAt(index);
        }

            #endregion // GetItemAt

            #region IndexOf

        public override int IndexOf(object item)
        {
            return _cview.IndexOf(item);
        }

            #endregion // IndexOf

        #endregion // CollectionViewExtendedProxyWithView Overrides
    }
    /// <summary>
    /// Wrapper for CollectionView providing internal access to CollectionView's methods, the
    /// purpose is to grant public access to public collectionView methods made from an interface.
    /// </summary>
    internal class CollectionViewExtendedProxyWithList : CollectionViewExtendedProxyBase
    {
        #region Private Members
        /// <summary>
        /// Indexed access goes through the list interface of the same object.
        /// </summary>
        private readonly IList _list;
        #endregion // Private Members

        
        /// <summary>
        /// The base receives the same object cast back to ICollectionView; when called from
        /// CreateProxy it is never null, because the list came from a view.
        /// </summary>
        internal CollectionViewExtendedProxyWithList(IList list)
            : base(list as ICollectionView)
        {
            _list = list;
        }

        #region CollectionViewExtendedProxyWithList Overrides
        #region Count

        public override int Count
        {
            get { return _list.Count; }
        }

        #endregion // Count

        #region GetItemAt

        public override object GetItemAt(int index)
        {
            // Maps GetItemAt onto the IList indexer.
            return _list[index];
        }

        #endregion // GetItemAt

        #region IndexOf

        public override int IndexOf(object item)
        {
            return _list.IndexOf(item);
        }

        #endregion // IndexOf

        #endregion // CollectionViewExtendedProxyWithList Overrides
    }

    /// <summary>
    /// Used for view types that are neither CollectionView nor IList but have matching public
    /// members; CreateProxy supplies those members from the per-type cache.
    /// </summary>
    internal class CollectionViewExtendedProxyUsingReflection : CollectionViewExtendedProxyBase
    {
        #region Private Members

        /// <summary>
        /// Members found on the view's runtime type; each call invokes them on the root view.
        /// </summary>
        private readonly PropertyInfo _count;
        private readonly MethodInfo _getItemAt;
        private readonly MethodInfo _indexOf;

        #endregion // Private Members

        internal CollectionViewExtendedProxyUsingReflection(ICollectionView rootInterface, PropertyInfo count, MethodInfo getItemAt, MethodInfo indexOf)
            : base(rootInterface)
        {
            _count = count;
            _getItemAt = getItemAt;
            _indexOf = indexOf;
        }

        #region Base Class Overrides

            #region Count

        public override int Count
        {
            get 
            { 
                // GetValue returns a boxed int that is unboxed here; the type check in
                // GetReflectionMethods guarantees the cast.
                return (int)_count.GetValue(_rootInterface, null); 
            }
        }

            #endregion // Count

            #region GetItemAt

        public override object GetItemAt(int index)
        {
            // The index is boxed into a new argument array on every call, and exceptions thrown by
            // the target method arrive wrapped in TargetInvocationException.
            return _getItemAt.Invoke(_rootInterface, new object[] { index });
        }

            #endregion // GetItemAt

            #region IndexOf

        public override int IndexOf(object item)
        {
            // Unboxes the int result of IndexOf(object), whose return type was checked when the
            // method was found.
            return (int)_indexOf.Invoke(_rootInterface, new object[] { item });
        }

            #endregion // IndexOf

        #endregion // Base Class Overrides
    }
}
