using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class of the areas showing the labels of the fields the records are grouped by, one row per field layout.
	/// </summary>
	/// <remarks>
	/// <p class="body">A click on a label in the area changes the sort direction of the group (see
	/// <see cref="Field.LabelClickActionResolved"/>). The labels are <see cref="GroupByAreaFieldLabel"/>s styled with the
	/// data presenter's <see cref="DataPresenterBase.GroupByAreaFieldLabelStyle"/>, each with a button that ungroups the
	/// records. A field label dropped on the area groups the records by the field, a label of the area dropped elsewhere
	/// ungroups them (see FieldDragManager); without grouped fields the area shows a prompt to drop one.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public abstract class GroupByAreaBase : ContentControl, IWeakEventListener
	{
		#region Private Members

		private List<FieldLayout> _listenedLayouts = new List<FieldLayout>();

		#endregion //Private Members

		#region Dependency Properties

		#region DataPresenter

		private static readonly DependencyPropertyKey DataPresenterPropertyKey =
			DependencyProperty.RegisterReadOnly("DataPresenter", typeof(DataPresenterBase), typeof(GroupByAreaBase),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="DataPresenter"/> dependency property
		/// </summary>
		public static readonly DependencyProperty DataPresenterProperty = DataPresenterPropertyKey.DependencyProperty;

		#endregion //DataPresenter

		#region StyleVersionNumber

		/// <summary>
		/// Identifies the <see cref="StyleVersionNumber"/> dependency property
		/// </summary>
		public static readonly DependencyProperty StyleVersionNumberProperty = DependencyProperty.Register("StyleVersionNumber",
			typeof(int), typeof(GroupByAreaBase), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnStyleVersionNumberChanged)));

		private static void OnStyleVersionNumberChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			// the label style settings changed
			((GroupByAreaBase)target).RefreshGroupedFields();
		}

		#endregion //StyleVersionNumber

		#endregion //Dependency Properties

		#region Constructor

		static GroupByAreaBase()
		{
			UIElement.FocusableProperty.OverrideMetadata(typeof(GroupByAreaBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
		}

		#endregion //Constructor

		#region Properties

		#region DataPresenter

		/// <summary>
		/// Returns the <see cref="DataPresenterBase"/> whose grouped fields are shown.
		/// </summary>
		public DataPresenterBase DataPresenter
		{
			get { return (DataPresenterBase)this.GetValue(DataPresenterProperty); }
		}

		#endregion //DataPresenter

		#region StyleVersionNumber

		/// <summary>
		/// Returns or sets a number the data presenter increases when the style of the labels has to be selected again.
		/// </summary>
		public int StyleVersionNumber
		{
			get { return (int)this.GetValue(StyleVersionNumberProperty); }
			set { this.SetValue(StyleVersionNumberProperty, value); }
		}

		#endregion //StyleVersionNumber

		#endregion //Properties

		#region Methods

		#region ChangeGroupBy

		/// <summary>
		/// Groups the records by the field (after the fields they are grouped by already, in the field's sort direction),
		/// if the field allows it, or stops grouping them by the field, between the presenter's Grouping (which can cancel)
		/// and Grouped.
		/// </summary>
		internal static void ChangeGroupBy(Field field, bool groupBy)
		{
			FieldLayout fl = field.Owner;
			DataPresenterBase dp = null != fl ? fl.DataPresenter : null;

			if (null == dp || (groupBy && !field.AllowGroupByResolved))
				return;

			FieldSortDescriptionCollection sortedFields = fl.SortedFields;
			int index = -1;

			for (int i = 0; i < sortedFields.Count && index < 0; i++)
			{
				if (sortedFields[i].FieldName == field.Name)
					index = i;
			}

			if (groupBy == (index >= 0 && sortedFields[index].IsGroupBy))
				return;

			GroupingEventArgs args = new GroupingEventArgs();
			dp.RaiseGrouping(args);

			if (args.Cancel)
				return;

			ListSortDirection direction = index >= 0 ? sortedFields[index].Direction : ListSortDirection.Ascending;

			sortedFields.BeginUpdate();

			try
			{
				if (index >= 0)
					sortedFields.RemoveAt(index);

				if (groupBy)
					sortedFields.Add(new FieldSortDescription(field.Name, direction, true));
			}
			finally
			{
				sortedFields.EndUpdate();
			}

			dp.RaiseGrouped(new GroupedEventArgs());
		}

		#endregion //ChangeGroupBy

		#region GetFieldLayouts

		/// <summary>
		/// Returns the field layouts whose grouped fields the area shows.
		/// </summary>
		internal abstract IEnumerable<FieldLayout> GetFieldLayouts(DataPresenterBase dp);

		#endregion //GetFieldLayouts

		#region InitializeDataPresenter

		/// <summary>
		/// Sets the data presenter whose grouped fields are shown; null detaches the area.
		/// </summary>
		internal void InitializeDataPresenter(DataPresenterBase dp)
		{
			DataPresenterBase oldDp = this.DataPresenter;

			if (oldDp == dp)
				return;

			if (null != oldDp)
				CollectionChangedEventManager.RemoveListener(oldDp.FieldLayouts, this);

			if (null == dp)
				this.ClearValue(DataPresenterPropertyKey);
			else
			{
				this.SetValue(DataPresenterPropertyKey, dp);
				CollectionChangedEventManager.AddListener(dp.FieldLayouts, this);
			}

			this.RefreshGroupedFields();
		}

		#endregion //InitializeDataPresenter

		#region RefreshGroupedFields

		/// <summary>
		/// Shows a row of labels for the group-by fields of each field layout of the area.
		/// </summary>
		private void RefreshGroupedFields()
		{
			foreach (FieldLayout fl in _listenedLayouts)
				CollectionChangedEventManager.RemoveListener(fl.SortedFields, this);

			_listenedLayouts.Clear();

			DataPresenterBase dp = this.DataPresenter;
			StackPanel rows = new StackPanel();

			// the whole area takes a dropped label, not only its labels
			rows.Background = Brushes.Transparent;

			if (null != dp)
			{
				foreach (FieldLayout fl in this.GetFieldLayouts(dp))
				{
					if (null == fl)
						continue;

					_listenedLayouts.Add(fl);
					CollectionChangedEventManager.AddListener(fl.SortedFields, this);

					StackPanel row = new StackPanel();
					row.Orientation = Orientation.Horizontal;

					foreach (FieldSortDescription sortDescription in fl.SortedFields)
					{
						if (sortDescription.IsGroupBy && null != sortDescription.Field)
							row.Children.Add(this.CreateLabel(dp, sortDescription.Field));
					}

					if (row.Children.Count > 0)
						rows.Children.Add(row);
				}
			}

			if (0 == rows.Children.Count)
			{
				TextBlock prompt = new TextBlock();
				prompt.Text = DataPresenterBase.GetString("GroupByArea_Prompt");
				prompt.Margin = new Thickness(4);
				prompt.Foreground = SystemColors.GrayTextBrush;
				rows.Children.Add(prompt);
			}

			this.Content = rows;
		}

		// The label of the field, followed by the button that ungroups the records.
		private UIElement CreateLabel(DataPresenterBase dp, Field field)
		{
			GroupByAreaFieldLabel label = new GroupByAreaFieldLabel();
			label.Field = field;

			StyleSelector selector = dp.GroupByAreaFieldLabelStyleSelector;
			Style style = null != selector ? selector.SelectStyle(field, label) : null;

			if (null == style)
				style = dp.GroupByAreaFieldLabelStyle;

			if (null != style)
				label.Style = style;

			Button remove = new Button();
			remove.Content = "\u00D7";
			remove.Focusable = false;
			remove.VerticalAlignment = VerticalAlignment.Center;
			remove.Click += delegate { ChangeGroupBy(field, false); };

			StackPanel item = new StackPanel();
			item.Orientation = Orientation.Horizontal;
			item.Margin = new Thickness(2);
			item.Children.Add(label);
			item.Children.Add(remove);

			return item;
		}

		#endregion //RefreshGroupedFields

		#endregion //Methods

		#region IWeakEventListener Members

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType != typeof(CollectionChangedEventManager))
				return false;

			this.RefreshGroupedFields();

			return true;
		}

		#endregion //IWeakEventListener Members
	}
}
