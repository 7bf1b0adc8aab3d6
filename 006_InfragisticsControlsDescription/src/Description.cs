using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Base of every description: a platform neutral bag of property values that remembers which properties were set.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public abstract class Description
	{
		#region Members

		private HashSet<string> _dirty = new HashSet<string>();
		private string _name;

		#endregion //Members

		#region Name
		/// <summary>
		/// Gets or sets the name that identifies this description among its siblings.
		/// </summary>
		[ClientName("name")]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				MarkDirty("Name");
			}
		}
		#endregion //Name

		#region Dirty tracking
		/// <summary>
		/// Records that a property was set, so that it is serialized and diffed.
		/// </summary>
		protected void MarkDirty(string propertyName)
		{
			_dirty.Add(propertyName);
		}

		/// <summary>
		/// Gets whether a property was set.
		/// </summary>
		public bool IsDirty(string propertyName)
		{
			return _dirty.Contains(propertyName);
		}
		#endregion //Dirty tracking
	}
}
