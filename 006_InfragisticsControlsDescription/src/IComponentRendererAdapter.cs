using System;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// What the component renderer asks of a platform: the root item of a container, the properties and collections
	/// of the rendered objects, and running work on the container's UI thread. The container is the platform's
	/// panel (a WPF Panel on WPF).
	/// </summary>
	internal interface IComponentRendererAdapter
	{
		/// <summary>
		/// Runs an action on the UI thread of the container.
		/// </summary>
		void OnUIThread(object container, Action action);

		/// <summary>
		/// Gets the object rendered at the root of the container, or null.
		/// </summary>
		object GetRootObject(object container);

		/// <summary>
		/// Replaces the root item of the container by a new object of a described type, then calls back
		/// (with true if the call back came later, so that the renderer must resume its queued actions).
		/// </summary>
		void ReplaceRootItem(object container, string type, TypeDescriptionContext context, Action<bool> callback);

		/// <summary>
		/// Removes the root item of the container, then calls back.
		/// </summary>
		void RemoveRootItem(object container, TypeDescriptionContext context, Action<bool> callback);

		/// <summary>
		/// Removes all rendered items from the container, then calls back.
		/// </summary>
		void ClearContainer(object container, TypeDescriptionContext context, Action<bool> callback);

		/// <summary>
		/// Sets a property (or a dotted property path) of a target.
		/// </summary>
		void SetPropertyValue(object target, string propertyName, object value, object oldValue);

		/// <summary>
		/// Gets a property (or a dotted property path) of a target.
		/// </summary>
		object GetPropertyValue(object target, string propertyName);

		/// <summary>
		/// Returns a property of a target to its default.
		/// </summary>
		void ResetPropertyOnTarget(object container, string propertyName, TypeDescriptionMetadata metadata, object target);

		/// <summary>
		/// Makes a collection property of a target hold the given items.
		/// </summary>
		void SetOrUpdateCollectionOnTarget(object container, string propertyName, TypeDescriptionMetadata metadata, TypeDescriptionContext context, object target, object value);

		/// <summary>
		/// Inserts an item into a collection property of a target.
		/// </summary>
		void AddItemToCollection(string propertyName, TypeDescriptionMetadata metadata, object target, int index, object item);

		/// <summary>
		/// Removes the item at an index from a collection property of a target.
		/// </summary>
		void RemoveItemFromCollection(string propertyName, TypeDescriptionMetadata metadata, object target, int index);

		/// <summary>
		/// Replaces the item at an index of a collection property of a target.
		/// </summary>
		void ReplaceItemInCollection(string propertyName, TypeDescriptionMetadata metadata, object target, int index, object item);

		/// <summary>
		/// Removes all items from a collection property of a target.
		/// </summary>
		void ClearCollection(object target, string propertyName, TypeDescriptionMetadata metadata);
	}
}
