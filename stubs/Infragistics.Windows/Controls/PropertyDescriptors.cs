// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Controls (outside code): only the members part 005 calls.
using System;
using System.ComponentModel;
using System.Data;
using Infragistics.Windows.Internal;

namespace Infragistics.Windows.Controls
{
	#region DataColumnPropertyDescriptor

	/// <summary>
	/// Describes a <see cref="DataColumn"/> as a property of the <see cref="DataRowView"/> items of a data view.
	/// </summary>
	public class DataColumnPropertyDescriptor : PropertyDescriptor
	{
		/// <summary>
		/// Creates the descriptor for the column.
		/// </summary>
		public DataColumnPropertyDescriptor( DataColumn column )
			: base( column.ColumnName, null )
		{
			this.Column = column;
		}

		/// <summary>The column described.</summary>
		public DataColumn Column { get; private set; }

		/// <summary>Returns <see cref="DataRowView"/>.</summary>
		public override Type ComponentType { get { return typeof( DataRowView ); } }

		/// <summary>Returns whether the column is read-only.</summary>
		public override bool IsReadOnly { get { return this.Column.ReadOnly; } }

		/// <summary>Returns the column's data type.</summary>
		public override Type PropertyType { get { return this.Column.DataType; } }

		/// <summary>Returns false: a column value has no default to reset to.</summary>
		public override bool CanResetValue( object component )
		{
			return false;
		}

		/// <summary>Returns the row's value in the column.</summary>
		public override object GetValue( object component )
		{
			return ( (DataRowView)component )[this.Column.ColumnName];
		}

		/// <summary>Does nothing: see <see cref="CanResetValue"/>.</summary>
		public override void ResetValue( object component )
		{
		}

		/// <summary>Sets the row's value in the column.</summary>
		public override void SetValue( object component, object value )
		{
			( (DataRowView)component )[this.Column.ColumnName] = value;
			this.OnValueChanged( component, EventArgs.Empty );
		}

		/// <summary>Returns false.</summary>
		public override bool ShouldSerializeValue( object component )
		{
			return false;
		}
	}

	#endregion //DataColumnPropertyDescriptor

	#region DataViewPropertyDescriptorProvider

	/// <summary>
	/// Supplies a descriptor for each column of a <see cref="DataView"/>'s table.
	/// </summary>
	public class DataViewPropertyDescriptorProvider : PropertyDescriptorProvider
	{
		/// <summary>
		/// Creates the provider for the view.
		/// </summary>
		public DataViewPropertyDescriptorProvider( DataView view )
		{
			CoreUtilities.ValidateNotNull( view, "view" );
			this.View = view;
		}

		/// <summary>The view described.</summary>
		public DataView View { get; private set; }

		/// <summary>Returns the view.</summary>
		public override object Source { get { return this.View; } }

		/// <summary>Returns the view's table, so views of the same table share field layouts.</summary>
		public override object Key { get { return (object)this.View.Table ?? this.View; } }

		/// <summary>Returns the table name, or null.</summary>
		public override string Name { get { return this.View.Table != null ? this.View.Table.TableName : null; } }

		/// <summary>Returns a descriptor for each column.</summary>
		public override PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection properties = new PropertyDescriptorCollection( null );

			if ( this.View.Table != null )
			{
				foreach ( DataColumn column in this.View.Table.Columns )
					properties.Add( new DataColumnPropertyDescriptor( column ) );
			}

			return properties;
		}
	}

	#endregion //DataViewPropertyDescriptorProvider
}
