/*
 * Keeps pinned columns in place while a record area scrolls. It does this with translate
 * transforms whose X or Y value is bound to this object's scroll offset, viewport extent and total
 * extent. One transform is built for each fixed location and orientation, then cached and shared
 * by every element that asks for it, so updating Offset, ViewportExtent or Extent moves all of
 * them together. Cell panels register here through AddPanel and RemovePanel.
 * GetScrollableViewportExtent then asks each registered panel for the part of the viewport that is
 * left over for scrolling, once the fixed fields take their share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Infragistics.Windows.Primitives;
using System.Windows.Media;
using System.Windows.Data;
using Infragistics.Collections;

namespace Infragistics.Windows.DataPresenter
{
    #region FixedFieldInfo Class

    internal class FixedFieldInfo : DependencyObject
    {
        public FixedFieldInfo()
        {
        }

        #region Subscriptable Dependency Properties

        #region Extent property

        /// <summary>
        /// The total scrollable extent. It is one of the three inputs of the far-edge binding.
        /// </summary>
        public static readonly DependencyProperty ExtentProperty = DependencyProperty.Register( "Extent", typeof( double ), typeof( FixedFieldInfo ), new FrameworkPropertyMetadata( 0.0 ));

        [System.ComponentModel.Bindable( true )]
        public double Extent
        {
            get { return (double)this.GetValue( ExtentProperty ); }
            set { this.SetValue( ExtentProperty, value ); }
        }
        #endregion Extent property

        #region Offset property

        /// <summary>
        /// The current scroll position. Every cached transform binds to it one way, so setting it
        /// moves all fixed and scrollable content at once.
        /// </summary>
        public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register( "Offset", typeof( double ), typeof( FixedFieldInfo ), new FrameworkPropertyMetadata( 0.0 ));

        [System.ComponentModel.Bindable( true )]
        public double Offset
        {
            get { return (double)this.GetValue( OffsetProperty ); }
            set { this.SetValue( OffsetProperty, value ); }
        }
        #endregion //Offset property

        #region ViewportExtent property

        /// <summary>
        /// The visible extent. It is used both by the far-edge binding and as the upper limit in
        /// GetScrollableViewportExtent.
        /// </summary>
        public static readonly DependencyProperty ViewportExtentProperty =
        DependencyProperty.Register("ViewportExtent", typeof(double), typeof(FixedFieldInfo), new FrameworkPropertyMetadata(0.0 ));

        [System.ComponentModel.Bindable( true )]
        public double ViewportExtent
        {
            get { return (double)this.GetValue( ViewportExtentProperty ); }
            set { this.SetValue( ViewportExtentProperty, value ); }
        }
        #endregion ViewportExtent property

        #endregion //Subscriptable Dependency Properties

        #region Member Variables

        /// <summary>
        /// A lazily created cache of six slots, one for each pair of fixed location and
        /// orientation, filled by GetTransform.
        /// </summary>
        private TranslateTransform[] _transforms;
        private FrameworkElement _fixedAreaElement;

        /// <summary>
        /// Panels are held weakly, so registering here does not keep a panel alive once it leaves
        /// the visual tree.
        /// </summary>
        private WeakList<VirtualizingDataRecordCellPanel> _cellPanels;

        #endregion //Member Variables

        #region AddPanel

        internal void AddPanel( VirtualizingDataRecordCellPanel panel )
        {
            if ( _cellPanels == null )
                _cellPanels = new WeakList<VirtualizingDataRecordCellPanel>();

            // A panel that is added twice is stored twice. GetScrollableViewportExtent takes the
            // minimum over all entries, so the duplicate does not change the result.
            _cellPanels.Add( panel );
        }

        #endregion //AddPanel

        #region CreateTransform

        private TranslateTransform CreateTransform( FixedFieldLocation fixedLocation, bool isVertical )
        {
            TranslateTransform transform = new TranslateTransform();

            
            BindingBase bindingBase;
            // Scrollable and near-edge content only needs the offset. Far-edge content also needs
            // the viewport and the total extent to work out its position.
            if ( fixedLocation != FixedFieldLocation.FixedToFarEdge )
            {
                Binding offsetBinding = Utilities.CreateBindingObject( FixedFieldInfo.OffsetProperty, System.Windows.Data.BindingMode.OneWay, this );
                // Scrollable content gets the offset through NegateConverter. The other
                // single-value location binds the offset unchanged.
                if ( fixedLocation == FixedFieldLocation.Scrollable )
                    offsetBinding.Converter = NegateConverter.Instance;

                bindingBase = offsetBinding;
            }
            else
            {
                // The order of the bindings is offset, viewport extent, then extent, and
                // FixedFarConverter receives its values in that order.
                MultiBinding multiBinding = new MultiBinding();
                multiBinding.Bindings.Add( (Binding)Utilities.CreateBindingObject( FixedFieldInfo.OffsetProperty, System.Windows.Data.BindingMode.OneWay, this ) );
                multiBinding.Bindings.Add( (Binding)Utilities.CreateBindingObject( FixedFieldInfo.ViewportExtentProperty, System.Windows.Data.BindingMode.OneWay, this ) );
                multiBinding.Bindings.Add( (Binding)Utilities.CreateBindingObject( FixedFieldInfo.ExtentProperty, System.Windows.Data.BindingMode.OneWay, this ) );
                multiBinding.Converter = FixedFarConverter.Instance;

                bindingBase = multiBinding;
            }

            // The binding goes on Y when the fixed area is vertical and on X otherwise, so one
            // transform only ever moves along one axis.
            DependencyProperty dp = isVertical ? TranslateTransform.YProperty : TranslateTransform.XProperty;
            BindingOperations.SetBinding( transform, dp, bindingBase );

            return transform;
        }

        #endregion //CreateTransform

        #region GetScrollableViewportExtent
        internal double GetScrollableViewportExtent() 
        {
            double viewportExtent = this.ViewportExtent;
            double result = viewportExtent;

            FrameworkElement fixedAreaElement = this.FixedAreaElement;

            if (_cellPanels != null && fixedAreaElement != null)
            {
                // Only panels in the same window as the fixed area take part. The rest are pruned
                // below.
                Window window = Window.GetWindow(fixedAreaElement);

                // The loop walks backwards so that RemoveAt does not shift entries that have not
                // been visited yet.
                for (int i = _cellPanels.Count - 1; i >= 0; --i)
                {
                    VirtualizingDataRecordCellPanel cellPanel = _cellPanels[i];
                    // A null entry is a panel that has been collected from the weak list, or one
                    // in another window. Either kind is dropped for good.
                    if (cellPanel == null || window != Window.GetWindow(cellPanel))
                    {
                        _cellPanels.RemoveAt(i);
                    }
                    else
                    {
                        // The result is the smallest scrollable viewport of all live panels. For
                        // example, a viewport of 500 with panels reporting 420 and 380 gives 380.
                        // With no panels, or no fixed area element, the full ViewportExtent is
                        // returned.
                        result = Math.Min(result, cellPanel.GetScrollableViewport(viewportExtent, true));
                    }
                }
            }

            return result;
        }

        #endregion //GetScrollableViewportExtent

        #region GetTransform

        internal Transform GetTransform( FixedFieldLocation fixedLocation, bool isFixedAreaVertical )
        {
            if ( _transforms == null )
                _transforms = new TranslateTransform[6];

            // The slot is twice the location's integer value, plus one when vertical. A location
            // whose value is 1, asked for vertically, uses slot 3. Six slots cover location values
            // 0 to 2.
            int index = (int)fixedLocation * 2;
            if ( isFixedAreaVertical )
                index++;

            // Each transform is built only once. Later callers for the same location and
            // orientation share the same bound instance.
            if ( _transforms[index] == null )
                _transforms[index] = this.CreateTransform( fixedLocation, isFixedAreaVertical );

            return _transforms[index];
        }

        #endregion //GetTransform

        #region FixedAreaElement

        /// <summary>
        /// Accessor for the fixed area element.
        /// </summary>
        public FrameworkElement FixedAreaElement
        {
            get
            {
                return _fixedAreaElement;
            }
            set
            {
                // Setting this element changes which window GetScrollableViewportExtent uses to
                // keep or prune panels.
                _fixedAreaElement = value;
            }
        }

        #endregion //FixedAreaElement

        #region RemovePanel

        internal void RemovePanel( VirtualizingDataRecordCellPanel panel )
        {
            // Removing a panel that was never added, or removing before any panel was added, does
            // nothing.
            if ( _cellPanels != null )
                _cellPanels.Remove( panel );
        }

        #endregion //RemovePanel

    }

    #endregion //FixedFieldInfo Class
}
