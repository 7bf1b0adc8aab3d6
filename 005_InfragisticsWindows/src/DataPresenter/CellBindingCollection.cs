using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Collection of the <see cref="CellBinding"/>s of a <see cref="Field"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">Each change (a binding added, removed, or one of its properties changed) is reported to the field,
	/// which raises PropertyChanged for its CellBindings property.</p>
	/// </remarks>
	/// <seealso cref="Field.CellBindings"/>
	public class CellBindingCollection : ObservableCollection<CellBinding>
	{
		#region Private Members

		private Field _field;

		#endregion //Private Members

		#region Constructor

		internal CellBindingCollection(Field field)
		{
			_field = field;
		}

		#endregion //Constructor

		#region Properties

		#region CvpBindingCount

		/// <summary>
		/// Number of bindings whose target is not the editor, i.e. the cell value presenter.
		/// </summary>
		internal int CvpBindingCount
		{
			get { return this.Count - this.EditorBindingCount; }
		}

		#endregion //CvpBindingCount

		#region EditorBindingCount

		/// <summary>
		/// Number of bindings whose target is the cell's editor.
		/// </summary>
		internal int EditorBindingCount
		{
			get { return Enumerable.Count(this, binding => binding.Target == CellBindingTarget.Editor); }
		}

		#endregion //EditorBindingCount

		#endregion //Properties

		#region Methods

		#region Base Class Overrides

		/// <summary>
		/// Removes all bindings.
		/// </summary>
		protected override void ClearItems()
		{
			CellBinding[] removed = this.ToArray();

			base.ClearItems();

			this.OnBindingsChanged(removed, null);
		}

		/// <summary>
		/// Inserts a binding.
		/// </summary>
		protected override void InsertItem(int index, CellBinding item)
		{
			base.InsertItem(index, item);

			this.OnBindingsChanged(null, item);
		}

		/// <summary>
		/// Removes the binding at the index.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			CellBinding removed = this[index];

			base.RemoveItem(index);

			this.OnBindingsChanged(new CellBinding[] { removed }, null);
		}

		/// <summary>
		/// Replaces the binding at the index.
		/// </summary>
		protected override void SetItem(int index, CellBinding item)
		{
			CellBinding removed = this[index];

			base.SetItem(index, item);

			this.OnBindingsChanged(new CellBinding[] { removed }, item);
		}

		#endregion //Base Class Overrides

		#region ClearAddedAndRemovedLists

		/// <summary>
		/// Nothing to clear: the collection keeps no pending changes, each change is reported to the field as it happens.
		/// </summary>
		internal void ClearAddedAndRemovedLists()
		{
		}

		#endregion //ClearAddedAndRemovedLists

		#region InitializeFrom

		/// <summary>
		/// Replaces the bindings with copies of the bindings of the other collection.
		/// </summary>
		internal void InitializeFrom(CellBindingCollection source)
		{
			this.Clear();

			foreach (CellBinding binding in source)
				this.Add(binding.Clone());
		}

		#endregion //InitializeFrom

		#region Private Methods

		private void OnBindingPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			_field.OnCellBindingsChanged();
		}

		private void OnBindingsChanged(CellBinding[] removed, CellBinding added)
		{
			if (null != removed)
			{
				foreach (CellBinding binding in removed)
					binding.PropertyChanged -= this.OnBindingPropertyChanged;
			}

			if (null != added)
				added.PropertyChanged += this.OnBindingPropertyChanged;

			_field.OnCellBindingsChanged();
		}

		#endregion //Private Methods

		#endregion //Methods
	}
}
