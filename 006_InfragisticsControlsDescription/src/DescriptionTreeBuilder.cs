/*
 * Turns description objects into trees of named property values and works out the list of edit
 * actions that turns one such tree into another. CreateTree reads a description's public
 * properties by reflection and keeps the type property and the dirty ones. It converts nested
 * descriptions, and arrays of them, into child nodes and attaches per-type metadata from the
 * context when the node has a type. DiffTrees then walks an old and a new tree, copies node ids
 * from old to new, and emits actions for reset, updated, replaced, inserted, removed and cleared
 * properties and array items. Arrays whose items carry names are matched by name, with a move
 * written as a remove followed by an insert; other arrays are compared by position.
 */
namespace Infragistics.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Controls.Description;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal class DescriptionTreeBuilder
    {
        /// <summary>
        /// Builds one node per description and recurses into property values that are descriptions
        /// and into arrays whose elements are descriptions; a null description yields null. The
        /// context is passed down unchanged, so every level looks up metadata the same way. A
        /// property enters the node only if its name is type, in any casing, or the description
        /// reports it dirty. A clean, non-type property therefore leaves no entry, and the differ
        /// later treats it as absent.
        /// </summary>
        [DontObfuscate()]
        public static DescriptionTreeNode CreateTree(TypeDescriptionContext context, Description description_)
        {
            // The node is allocated, and takes an id from the shared counter, before the null
            // check, so a null input still advances the counter.
            DescriptionTreeNode node = new DescriptionTreeNode();
            if (description_ == null) { return null; }
            // GetProperties returns public properties in no guaranteed order, and that order
            // becomes the node's item order.
            PropertyInfo[] infos = description_.GetType().GetProperties();
            for (int i = 0; i < infos.Length; i++)
            {
                PropertyInfo info = infos[i];
                if (info.Name.ToLower() == "type" || description_.IsDirty(info.Name))
                {
                    object value = info.GetValue(description_, null);
                    if (value is Description)
                    {
                        // A nested description is replaced by its own subtree here, so the Array
                        // check below never sees it.
                        value = CreateTree(context, value as Description);
                    }
                    // Arrays are rebuilt as object[], with description elements swapped for
                    // subtrees and all other elements kept as they are; the differ later casts
                    // array values to object[].
                    if (value is Array)
                    {
                        // Every Array implements IList, so this cast succeeds for any value that
                        // passed the check above.
                        System.Collections.IList list = value as System.Collections.IList;
                        object[] children = new object[list.Count];
                        for (int j = 0; j < children.Length; j++)
                        {
                            object element = list[j];
                            if (element is Description)
                            {
                                DescriptionTreeNode child = CreateTree(context, element as Description);
                                children[j] = child;
                            }
                            else
                            {
                                children[j] = element;
                            }
                        }
                        value = children;
                    }
                    // The type string is also kept in the Type field, so the differ can compare
                    // node kinds without a dictionary lookup; the cast throws if a type property
                    // holds a non-string value.
                    if (info.Name.ToLower() == "type")
                    {
                        node.Type = (string)value;
                    }
                    // Names are stored with a capital first letter, so brushes becomes Brushes;
                    // Add throws if two properties map to the same lower-cased key.
                    node.Add(ToPascal(info.Name), value);
                }
            }
            // Has lower-cases its argument, so this finds the entry added above as Type. Without a
            // type no metadata is attached, and both property filters in the reconciler then skip
            // every property of the node.
            if (node.Has("type"))
            {
                string type = (string)node.Get("type").Value;
                List<DescriptionPropertyValue> props = node.Items();
                for (int i = 0; i < props.Count; i++)
                {
                    DescriptionPropertyValue prop = props[i];
                    // Metadata is looked up by the node's type string and the capitalised property
                    // name, and the result is stored as is; a property left with null metadata is
                    // never diffed.
                    prop.Metadata = context.GetMetadata(type, prop.PropertyName);
                }
            }
            return node;
        }

        /// <summary>
        /// Upper-cases only the first character and leaves the rest untouched, so typeName becomes
        /// TypeName; null passes through as null.
        /// </summary>
        private static string ToPascal(string key_)
        {
            if (key_ == null)
            {
                return null;
            }
            return key_.Substring(0, 1).ToUpper() + key_.Substring(1);
        }
    }

    /// <summary>
    /// Holds its property values twice, in insertion order in _items and by lower-cased name in
    /// _map; Add, Remove and Clear keep the two in step.
    /// </summary>
    internal class DescriptionTreeNode
    {
        /// <summary>
        /// Shared by all nodes: each constructor takes the current value as its id and advances it,
        /// wrapping to 0 once it reaches long.MaxValue.
        /// </summary>
        private static long NextId = 0;
        /// <summary>
        /// Settable because DiffTreesHelper overwrites a new node's id with the id of the matching
        /// old node.
        /// </summary>
        public long Id { get; set; }

        private List<DescriptionPropertyValue> _items = new List<DescriptionPropertyValue>();
        private Dictionary<string, DescriptionPropertyValue> _map = new Dictionary<string, DescriptionPropertyValue>();

        public DescriptionTreeNode()
        {
            this.Id = DescriptionTreeNode.NextId;
            DescriptionTreeNode.NextId++;
            if (DescriptionTreeNode.NextId >= long.MaxValue)
            {
                DescriptionTreeNode.NextId = 0;
            }
        }
        /// <summary>
        /// Copy of the type string set by CreateTree; it stays null for a node built from a
        /// description without a type property.
        /// </summary>
        public string Type { get; set; }
        public void Add(string propertyName, object value)
        {
            DescriptionPropertyValue item = new DescriptionPropertyValue();
            item.PropertyName = propertyName;
            item.Value = value;
            // Lookup ignores case through lower-casing, while PropertyName keeps the casing it was
            // added with. A name already present makes Dictionary.Add throw before _items is
            // touched, so the two collections stay consistent.
            _map.Add(propertyName.ToLower(), item);
            _items.Add(item);
        }

        /// <summary>
        /// Throws KeyNotFoundException when the name is absent, which is why callers test Has
        /// first.
        /// </summary>
        public DescriptionPropertyValue Get(string propertyName)
        {
            return _map[propertyName.ToLower()];
        }

        public bool Has(string propertyName)
        {
            return _map.ContainsKey(propertyName.ToLower());
        }

        /// <summary>
        /// Removing a name that is not present does nothing.
        /// </summary>
        public void Remove(string propertyName)
        {
            if (_map.ContainsKey(propertyName.ToLower()))
            {
                DescriptionPropertyValue item = _map[propertyName.ToLower()];
                _map.Remove(propertyName.ToLower());
                _items.Remove(item);
            }
        }

        public void Clear()
        {
            _map.Clear();
            _items.Clear();
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so callers see later additions and any
        /// change they make alters the node.
        /// </summary>
        public List<DescriptionPropertyValue> Items()
        {
            return _items;
        }
    }

    /// <summary>
    /// One named value of a node: Value is a plain value, a child DescriptionTreeNode, or an
    /// object[] whose elements may be nodes.
    /// </summary>
    internal class DescriptionPropertyValue
    {
        public string PropertyName { get; set; }
        public object Value { get; set; }

        /// <summary>
        /// Set by CreateTree from the type context; null metadata keeps the property out of every
        /// diff.
        /// </summary>
        public TypeDescriptionMetadata Metadata { get; internal set; }
    }


    /// <summary>
    /// One edit step produced by the reconciler. TargetNode is the old node being edited and is
    /// unset for root-level actions; OldIndex and NewIndex only mean something for item actions on
    /// an array property.
    /// </summary>
    internal class DescriptionTreeAction
    {
        public DescriptionTreeActionType ActionType { get; set; }

        public DescriptionTreeNode TargetNode { get; set; }

        public TypeDescriptionMetadata PropertyMetadata { get; set; }

        public string PropertyName { get; set; }

        /// <summary>
        /// Takes the platform-specific name from the metadata; without metadata, it camelizes the
        /// stored name when the platform asks for that. In both cases a trailing Ref is then cut
        /// off, so a property named FillRef comes back as Fill.
        /// </summary>
        public string GetPlatformPropertyName(TypeDescriptionPlatform platform)
        {
            string propertyName = this.PropertyName;
            if (this.PropertyMetadata != null)
            {
                propertyName = this.PropertyMetadata.GetPlatformName(platform);
            }
            else
            {
                if (TypeDescriptionMetadata.ShouldCamelize(platform))
                {
                    propertyName = TypeDescriptionMetadata.Camelize(this.PropertyName);
                }
            }
            if (propertyName.EndsWith("Ref"))
            {
                propertyName = propertyName.Substring(0, propertyName.Length - "Ref".Length);
            }
            return propertyName;
        }

        public object OldValue { get; set; }

        public object NewValue { get; set; }

        public int OldIndex { get; set; }

        public int NewIndex { get; set; }
    }

    /// <summary>
    /// Array indices in later actions are computed as if the earlier removes and inserts on the
    /// same array had already been applied, so the order of the returned list matters.
    /// </summary>
    internal class DescriptionTreeReconciler
    {
        /// <summary>
        /// Handles the root cases. Nothing happens when both trees are null; a single RemoveItem or
        /// InsertItem at index 0 is emitted when one side is null; a single ReplaceItem is emitted
        /// when the root types differ. Only two existing roots of the same Type go on to
        /// property-level diffing. None of these root actions sets TargetNode.
        /// </summary>
        public static List<DescriptionTreeAction> DiffTrees(DescriptionTreeNode oldTree, DescriptionTreeNode newTree)
        {
            List<DescriptionTreeAction> actions = new List<DescriptionTreeAction>();
            if (oldTree == null && newTree == null) { return actions; }
            if (oldTree != null && newTree == null)
            {
                DescriptionTreeAction removeNode = new DescriptionTreeAction();
                removeNode.ActionType = DescriptionTreeActionType.RemoveItem;
                removeNode.OldIndex = 0;
                removeNode.OldValue = oldTree;
                removeNode.PropertyMetadata = null;
                removeNode.PropertyName = null;
                actions.Add(removeNode);
                return actions;
            }
            if (oldTree == null && newTree != null)
            {
                DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                // Only OldIndex is assigned here; NewIndex keeps its default of 0.
                replaceNode.ActionType = DescriptionTreeActionType.InsertItem;
                replaceNode.OldIndex = 0;
                replaceNode.NewValue = newTree;
                replaceNode.PropertyMetadata = null;
                replaceNode.PropertyName = null;
                actions.Add(replaceNode);

                return actions;
            }

            // Compares the Type strings captured by CreateTree, so two untyped roots, both null,
            // count as the same type.
            if (newTree.Type != oldTree.Type)
            {
                DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                replaceNode.ActionType = DescriptionTreeActionType.ReplaceItem;
                replaceNode.OldIndex = 0;
                replaceNode.OldValue = oldTree;
                replaceNode.NewValue = newTree;
                replaceNode.PropertyMetadata = null;
                replaceNode.PropertyName = null;
                actions.Add(replaceNode);
                return actions;
            }

            DiffTreesHelper(actions, oldTree, newTree);
            return actions;
        }

        /// <summary>
        /// Appends to the shared actions list instead of returning one, so nested recursion places
        /// its actions inside the parent's sequence. The order is: actions from same-type child
        /// nodes, then this node's resets, additions and changes, then its array actions.
        /// </summary>
        private static void DiffTreesHelper(List<DescriptionTreeAction> actions, DescriptionTreeNode oldTree, DescriptionTreeNode newTree)
        {
            // assign the identity of the old tree to the new tree to help cross platform reconciling. We just treat this like an update.
            newTree.Id = oldTree.Id;

            // Properties are split by metadata: Array and Collection kinds go through the
            // item-level array logic below and all others through the value logic here. A property
            // without metadata is in neither list.
            List<DescriptionPropertyValue> oldProperties = GetNonArrayProperties(oldTree);
            List<DescriptionPropertyValue> newProperties = GetNonArrayProperties(newTree);

            List<DescriptionPropertyValue> propertiesToRemove = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> propertiesToAdd = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> propertiesToChange = new List<DescriptionPropertyValue>();

            for (int i = 0; i < oldProperties.Count; i++)
            {
                DescriptionPropertyValue oldProperty = oldProperties[i];
                if (newTree.Has(oldProperty.PropertyName))
                {
                    // Equals here is the reference equality of DescriptionPropertyValue, so a
                    // property from two separately built trees always passes. Whether the value
                    // really changed is decided later by object.Equals in the change loop.
                    if (!oldProperty.Equals(newTree.Get(oldProperty.PropertyName)))
                    {
                        DescriptionPropertyValue newProperty = newTree.Get(oldProperty.PropertyName);
                        // Child nodes of the same Type are diffed in place and emit no action for
                        // the property itself; a child whose Type differs is swapped whole through
                        // an UpdateProperty action.
                        if (oldProperty.Value is DescriptionTreeNode && newProperty.Value is DescriptionTreeNode)
                        {
                            DescriptionTreeNode oldPropertyNode = (DescriptionTreeNode)oldProperty.Value;
                            DescriptionTreeNode newPropertyNode = (DescriptionTreeNode)newProperty.Value;
                            if (oldPropertyNode.Type == newPropertyNode.Type)
                            {
                                DiffTreesHelper(actions, oldPropertyNode, newPropertyNode);
                            }
                            else
                            {
                                propertiesToChange.Add(newTree.Get(oldProperty.PropertyName));
                            }
                        }
                        else
                        {
                            propertiesToChange.Add(newTree.Get(oldProperty.PropertyName));

                        }
                    }
                }
                else { propertiesToRemove.Add(oldProperty); }
            }

            // Only names absent from the old node count as additions; names present in both were
            // handled by the loop above.
            for (int i = 0; i < newProperties.Count; i++)
            {
                DescriptionPropertyValue newProperty = newProperties[i];
                if (!oldTree.Has(newProperty.PropertyName))
                {
                    propertiesToAdd.Add(newProperty);
                }
            }

            // A property present only in the old node becomes a ResetProperty action that carries
            // the old value and its metadata.
            for (int i = 0; i < propertiesToRemove.Count; i++)
            {
                DescriptionPropertyValue prop = propertiesToRemove[i];
                DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                replaceNode.TargetNode = oldTree;
                replaceNode.ActionType = DescriptionTreeActionType.ResetProperty;
                replaceNode.PropertyName = prop.PropertyName;
                replaceNode.PropertyMetadata = prop.Metadata;
                replaceNode.OldValue = prop.Value;
                actions.Add(replaceNode);
            }

            // Additions use UpdateProperty with a null OldValue, the same action kind used for
            // changes.
            for (int i = 0; i < propertiesToAdd.Count; i++)
            {
                DescriptionPropertyValue prop = propertiesToAdd[i];

                DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                replaceNode.TargetNode = oldTree;
                replaceNode.ActionType = DescriptionTreeActionType.UpdateProperty;
                replaceNode.PropertyName = prop.PropertyName;
                replaceNode.PropertyMetadata = prop.Metadata;
                replaceNode.NewValue = prop.Value;
                replaceNode.OldValue = null;
                actions.Add(replaceNode);
            }

            // Plain values are compared with object.Equals, so equal boxed numbers or equal
            // strings produce no action. A child node replaced by one of another type always
            // differs here, because nodes compare by reference.
            for (int i = 0; i < propertiesToChange.Count; i++)
            {
                DescriptionPropertyValue prop = propertiesToChange[i];
                object value = oldTree.Get(prop.PropertyName).Value;
                if (!object.Equals(prop.Value, value))
                {
                    DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                    replaceNode.TargetNode = oldTree;
                    replaceNode.ActionType = DescriptionTreeActionType.UpdateProperty;
                    replaceNode.PropertyName = prop.PropertyName;
                    replaceNode.PropertyMetadata = prop.Metadata;
                    replaceNode.NewValue = prop.Value;
                    replaceNode.OldValue = oldTree.Get(prop.PropertyName).Value;
                    actions.Add(replaceNode);
                }
            }

            // Array properties are matched by name the same way. An array whose items line up one
            // to one by kind, Type and Name is walked in step, and any other changed array goes to
            // ReconcileArrays.
            List<DescriptionPropertyValue> oldArrays = GetArrayProperties(oldTree);
            List<DescriptionPropertyValue> newArrays = GetArrayProperties(newTree);

            List<DescriptionPropertyValue> arraysToRemove = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> arraysToAdd = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> arraysToChange = new List<DescriptionPropertyValue>();

            for (int i = 0; i < oldArrays.Count; i++)
            {
                DescriptionPropertyValue oldArray = oldArrays[i];
                if (newTree.Has(oldArray.PropertyName))
                {
                    // ArraysEquivalent checks only shape and identity, not the nodes' other
                    // properties, so equivalent arrays can still hold changed nodes; the branch
                    // below recurses into each pair.
                    if (!ArraysEquivalent(oldArray.Value, newTree.Get(oldArray.PropertyName).Value))
                    {
                        arraysToChange.Add(newTree.Get(oldArray.PropertyName));
                    }
                    else
                    {
                        // The casts hold for arrays built by CreateTree, which stores every array
                        // value as object[].
                        object[] oldInnerArray = (object[])oldArray.Value;
                        object[] newInnerArray = (object[])newTree.Get(oldArray.PropertyName).Value;
                        // ArraysEquivalent has already ensured equal lengths, so indexing
                        // newInnerArray with j stays in range.
                        for (int j = 0; j < oldInnerArray.Length; j++)
                        {
                            // recurse differences within the array
                            object oldElement = oldInnerArray[j];
                            object newElement = newInnerArray[j];
                            if (oldElement is DescriptionTreeNode && newElement is DescriptionTreeNode)
                            {
                                DescriptionTreeNode oldElementNode = (DescriptionTreeNode)oldElement;
                                DescriptionTreeNode newElementNode = (DescriptionTreeNode)newElement;
                                if (oldElementNode.Type == newElementNode.Type)
                                {
                                    DiffTreesHelper(actions, oldElementNode, newElementNode);
                                }
                                else 
                                {
                                    // they are different node types
                                    DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                                    replaceNode.PropertyName = oldArray.PropertyName;
                                    replaceNode.PropertyMetadata = oldArray.Metadata;
                                    replaceNode.TargetNode = oldTree;
                                    replaceNode.ActionType = DescriptionTreeActionType.ReplaceItem;
                                    replaceNode.OldIndex = j;
                                    replaceNode.NewIndex = j;
                                    replaceNode.OldValue = oldElementNode;
                                    replaceNode.NewValue = newElementNode;
                                    actions.Add(replaceNode);
                                }
                            }
                            else if (!object.Equals(oldElement, newElement))
                            {
                                DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                                replaceNode.PropertyName = oldArray.PropertyName;
                                replaceNode.PropertyMetadata = oldArray.Metadata;
                                replaceNode.TargetNode = oldTree;
                                replaceNode.ActionType = DescriptionTreeActionType.ReplaceItem;
                                replaceNode.OldIndex = j;
                                replaceNode.NewIndex = j;
                                replaceNode.OldValue = oldElement;
                                replaceNode.NewValue = newElement;
                                actions.Add(replaceNode);
                            }
                        }
                    }
                }
                else
                {
                    // the array doesn't exist in the new version
                    arraysToRemove.Add(oldArray);
                }
            }

            // An array name present only in the new node counts as an addition.
            for (int i = 0; i < newArrays.Count; i++)
            {
                DescriptionPropertyValue newArray = newArrays[i];
                if (!oldTree.Has(newArray.PropertyName))
                {
                    arraysToAdd.Add(newArray);
                }
            }

            // A vanished array becomes one ClearItems action holding the old array, not one
            // removal per item.
            for (int i = 0; i < arraysToRemove.Count; i++)
            {
                DescriptionPropertyValue prop = arraysToRemove[i];
                DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                replaceNode.TargetNode = oldTree;
                replaceNode.PropertyName = prop.PropertyName;
                replaceNode.PropertyMetadata = prop.Metadata;
                replaceNode.ActionType = DescriptionTreeActionType.ClearItems;
                replaceNode.OldValue = prop.Value;
                actions.Add(replaceNode);
            }

            // A new array is set in one UpdateProperty action, with the whole object[] as its
            // value.
            for (int i = 0; i < arraysToAdd.Count; i++)
            {
                DescriptionPropertyValue prop = arraysToAdd[i];
                DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                replaceNode.TargetNode = oldTree;
                replaceNode.PropertyName = prop.PropertyName;
                replaceNode.PropertyMetadata = prop.Metadata;
                replaceNode.ActionType = DescriptionTreeActionType.UpdateProperty;
                replaceNode.OldValue = null;
                replaceNode.NewValue = prop.Value;
                actions.Add(replaceNode);
            }

            // Changed arrays are passed to ReconcileArrays with both the old and the new property
            // value; its actions come after every other action of this node.
            for (int i = 0; i < arraysToChange.Count; i++)
            {
                DescriptionPropertyValue newArray = arraysToChange[i];
                DescriptionPropertyValue oldArray = oldTree.Get(newArray.PropertyName);

                ReconcileArrays(actions, oldTree, newTree, oldArray, newArray);
            }
        }

        /// <summary>
        /// Reads the type from the node's Type property entry rather than the Type field. It
        /// returns the fixed string UNKOWN for a null node or one without that entry, so two
        /// typeless nodes compare as the same type.
        /// </summary>
        private static string GetNodeType(DescriptionTreeNode node)
        {
            if (node == null)
            {
                return "UNKOWN";
            }
            if (node.Has("Type"))
            {
                return (string)node.Get("Type").Value;
            }
            return "UNKOWN";
        }

        /// <summary>
        /// Chooses between two strategies. If the first item of either array is a node with a
        /// non-null Name, items are matched by name, and moves, inserts and removes are worked out;
        /// otherwise items are compared index by index. Every action targets oldTree and takes its
        /// metadata from the new array's property value.
        /// </summary>
        private static void ReconcileArrays(List<DescriptionTreeAction> actions, DescriptionTreeNode oldTree, DescriptionTreeNode newTree, DescriptionPropertyValue oldArray, DescriptionPropertyValue newArray)
        {
            bool needsNameMatching = false;

            object[] oldInnerArray = (object[])oldArray.Value;
            object[] newInnerArray = (object[])newArray.Value;

            // Only the first element of each array is inspected. Name mode then casts every
            // element of both arrays to DescriptionTreeNode, so it requires all elements to be
            // nodes.
            if (oldInnerArray.Length > 0 && oldInnerArray[0] is DescriptionTreeNode)
            {
                DescriptionTreeNode testNode = (DescriptionTreeNode)oldInnerArray[0];
                if (testNode.Has("Name") && testNode.Get("Name").Value != null)
                {
                    needsNameMatching = true;
                }
            }
            if (newInnerArray.Length > 0 && newInnerArray[0] is DescriptionTreeNode)
            {
                DescriptionTreeNode testNode = (DescriptionTreeNode)newInnerArray[0];
                if (testNode.Has("Name") && testNode.Get("Name").Value != null)
                {
                    needsNameMatching = true;
                }
            }

            if (needsNameMatching)
            {
                // Each side gets a map from name to entry for lookups and a list in array order
                // for index bookkeeping.
                Dictionary<string, TreeModeData> oldTreeMap = new Dictionary<string, TreeModeData>();
                List<TreeModeData> oldTreeModes = new List<TreeModeData>();

                Dictionary<string, TreeModeData> newTreeMap = new Dictionary<string, TreeModeData>();
                List<TreeModeData> newTreeModes = new List<TreeModeData>();

                // build out list of elements in both arrays
                int badKeyCount = 0;
                // Items without a name, or repeating a name already seen on the same side, get a
                // synthetic BADKEY_ key. The counter is shared and keeps counting into the new
                // array, so synthetic keys never coincide across the two sides. With two unnamed
                // old items (BADKEY_0, BADKEY_1) and one unnamed new item (BADKEY_2), all three
                // are removed or inserted rather than matched.
                for (int i = 0; i < oldInnerArray.Length; i++)
                {
                    TreeModeData node = new TreeModeData();
                    node.Node = (DescriptionTreeNode)oldInnerArray[i];
                    node.Index = i;
                    node.Name = node.Node.Has("Name") ? (string)node.Node.Get("Name").Value : null;
                    if (node.Name == null || oldTreeMap.ContainsKey(node.Name))
                    {
                        node.Name = "BADKEY_" + badKeyCount;
                        badKeyCount++;
                    }
                    oldTreeModes.Add(node);
                    oldTreeMap.Add(node.Name, node);
                }

                for (int i = 0; i < newInnerArray.Length; i++)
                {
                    TreeModeData node = new TreeModeData();
                    node.Node = (DescriptionTreeNode)newInnerArray[i];
                    node.Index = i;
                    node.Name = node.Node.Has("Name") ? (string)node.Node.Get("Name").Value : null;
                    if (node.Name == null || newTreeMap.ContainsKey(node.Name))
                    {
                        node.Name = "BADKEY_" + badKeyCount;
                        badKeyCount++;
                    }
                    newTreeModes.Add(node);
                    newTreeMap.Add(node.Name, node);
                }

                // removes...
                for (int i = 0; i < oldTreeModes.Count; i++)
                {
                    TreeModeData node = oldTreeModes[i];
                    // An old item is removed when its name is missing from the new array or the
                    // new item with that name has a different type; a type change therefore
                    // becomes a remove plus an insert.
                    if (!newTreeMap.ContainsKey(node.Name) ||
                        (newTreeMap.ContainsKey(node.Name) && GetNodeType(node.Node) != GetNodeType(newTreeMap[node.Name].Node)))
                    {
                        node.ToRemove = true;
                    }
                }

                // adds and changes...
                for (int i = 0; i < newTreeModes.Count; i++)
                {
                    TreeModeData node = newTreeModes[i];
                    if (!oldTreeMap.ContainsKey(node.Name) ||
                        (oldTreeMap.ContainsKey(node.Name) && GetNodeType(node.Node) != GetNodeType(oldTreeMap[node.Name].Node)))
                    {
                        node.ToAdd = true;
                    }
                    else
                    {
                        // TargetIndex is where the matched old item must end up in the new array;
                        // it is read only for entries that were matched.
                        oldTreeMap[node.Name].TargetIndex = i;
                    }
                }

                // Removals are emitted first, in old-array order. Index tracks each old item's
                // position in the array as edited so far, so every removal shifts the later items
                // down by one. Removing A and B from [A, B, C] yields RemoveItem at 0 twice and
                // leaves C at index 0.
                for (int i = 0; i < oldTreeModes.Count; i++)
                {
                    TreeModeData node = oldTreeModes[i];
                    if (node.ToRemove)
                    {
                        DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                        replaceNode.PropertyName = newArray.PropertyName;
                        replaceNode.TargetNode = oldTree;
                        replaceNode.PropertyMetadata = newArray.Metadata;
                        replaceNode.OldIndex = node.Index;
                        replaceNode.ActionType = DescriptionTreeActionType.RemoveItem;
                        replaceNode.OldValue = node.Node;
                        actions.Add(replaceNode);

                        for (int j = i + 1; j < oldTreeModes.Count; j++)
                        {
                            oldTreeModes[j].Index--;
                        }
                    }
                }

                // Then the new array is walked left to right, and at each step the item for
                // position i is put in place.
                for (int i = 0; i < newTreeModes.Count; i++)
                {
                    TreeModeData node = newTreeModes[i];
                    if (node.ToAdd)
                    {
                        DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                        replaceNode.PropertyName = newArray.PropertyName;
                        replaceNode.TargetNode = oldTree;
                        replaceNode.PropertyMetadata = newArray.Metadata;
                        // Inserts use the new-array position directly, and every surviving old
                        // item at or after that position shifts up by one.
                        replaceNode.NewIndex = i;
                        replaceNode.ActionType = DescriptionTreeActionType.InsertItem;
                        replaceNode.NewValue = newInnerArray[i];
                        actions.Add(replaceNode);

                        for (int j = 0; j < oldTreeModes.Count; j++)
                        {
                            TreeModeData other = oldTreeModes[j];
                            if (!other.ToRemove && other.Index >= i)
                            {
                                other.Index++;
                            }
                        }
                    }
                    else
                    {
                        TreeModeData oldNode = oldTreeMap[node.Name];
                        // A matched item that already sits at its target position is only diffed
                        // in place.
                        if (oldNode.Index == oldNode.TargetIndex)
                        {
                            DiffTreesHelper(actions, oldNode.Node, node.Node);
                        }
                        else
                        {
                            // A matched item elsewhere is moved: a RemoveItem at its current
                            // index, then an InsertItem at its target index, with the other items'
                            // indices shifted down and back up around it. For old [A, B] and new
                            // [B, A], step 0 removes B at 1 and inserts it at 0. That moves A to
                            // index 1, so step 1 only diffs A.
                            DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                            replaceNode.PropertyName = newArray.PropertyName;
                            replaceNode.TargetNode = oldTree;
                            replaceNode.PropertyMetadata = newArray.Metadata;
                            replaceNode.OldIndex = oldNode.Index;
                            replaceNode.ActionType = DescriptionTreeActionType.RemoveItem;
                            replaceNode.OldValue = oldNode.Node;
                            actions.Add(replaceNode);

                            for (int j = 0; j < oldTreeModes.Count; j++)
                            {
                                TreeModeData other = oldTreeModes[j];
                                if (!other.ToRemove && other.Node != oldNode.Node)
                                {
                                    if (other.Index >= oldNode.Index)
                                    {
                                        other.Index--;
                                    }
                                }
                            }

                            replaceNode = new DescriptionTreeAction();
                            replaceNode.PropertyName = newArray.PropertyName;
                            replaceNode.TargetNode = oldTree;
                            replaceNode.PropertyMetadata = newArray.Metadata;
                            replaceNode.NewIndex = oldNode.TargetIndex;
                            replaceNode.ActionType = DescriptionTreeActionType.InsertItem;
                            // The re-inserted value is the old node, not the new one; the diff
                            // that follows emits the property changes that bring it in line with
                            // the new node.
                            replaceNode.NewValue = oldNode.Node;
                            actions.Add(replaceNode);

                            oldNode.Index = oldNode.TargetIndex;

                            for (int j = 0; j < oldTreeModes.Count; j++)
                            {
                                TreeModeData other = oldTreeModes[j];
                                if (!other.ToRemove && other.Node != oldNode.Node)
                                {
                                    if (other.Index >= oldNode.Index)
                                    {
                                        other.Index++;
                                    }
                                }
                            }

                            DiffTreesHelper(actions, oldNode.Node, node.Node);

                        }
                    }
                }
                // Name mode is complete at this point, and the positional pass below is skipped.
                return;
            }

            // Positional mode runs to the longer length: extra new items are inserted at their own
            // index, extra old items are removed, and overlapping slots are compared.
            int maxCount = System.Math.Max(oldInnerArray.Length, newInnerArray.Length);
            for (int i = 0; i < maxCount; i++)
            {
                if (i >= oldInnerArray.Length)
                {
                    DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                    replaceNode.PropertyName = newArray.PropertyName;
                    replaceNode.TargetNode = oldTree;
                    replaceNode.PropertyMetadata = newArray.Metadata;
                    replaceNode.NewIndex = i;
                    replaceNode.ActionType = DescriptionTreeActionType.InsertItem;
                    replaceNode.NewValue = newInnerArray[i];
                    actions.Add(replaceNode);
                }
                else if (i >= newInnerArray.Length)
                {
                    DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                    replaceNode.PropertyName = newArray.PropertyName;
                    replaceNode.TargetNode = oldTree;
                    replaceNode.PropertyMetadata = newArray.Metadata;
                    // Each trailing removal uses the new length as its index, because earlier
                    // removals in this loop have already shifted the next old item down to that
                    // slot. Going from 5 items to 3 emits RemoveItem at 3 twice.
                    replaceNode.OldIndex = newInnerArray.Length;
                    replaceNode.ActionType = DescriptionTreeActionType.RemoveItem;
                    replaceNode.OldValue = oldInnerArray[i];
                    actions.Add(replaceNode);
                }
                else
                {
                    // Look for differences.. only need to recurse if the items are DescriptionTreeNode objects...
                    object oldElement = oldInnerArray[i];
                    object newElement = newInnerArray[i];
                    if (oldElement is DescriptionTreeNode && newElement is DescriptionTreeNode)
                    {
                        DescriptionTreeNode oldElementNode = (DescriptionTreeNode)oldElement;
                        DescriptionTreeNode newElementNode = (DescriptionTreeNode)newElement;
                        // Same-type nodes are diffed in place. Nodes of different type, or plain
                        // values that differ under object.Equals, become a ReplaceItem at i, which
                        // sets only OldIndex.
                        if (oldElementNode.Type == newElementNode.Type)
                        {
                            DiffTreesHelper(actions, oldElementNode, newElementNode);
                        }
                        else
                        {
                            // they are different node types
                            DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                            replaceNode.PropertyName = newArray.PropertyName;
                            replaceNode.TargetNode = oldTree;
                            replaceNode.PropertyMetadata = newArray.Metadata;
                            replaceNode.OldIndex = i;
                            replaceNode.ActionType = DescriptionTreeActionType.ReplaceItem;
                            replaceNode.OldValue = oldInnerArray[i];
                            replaceNode.NewValue = newInnerArray[i];
                            actions.Add(replaceNode);
                        }
                    }
                    else if (!object.Equals(oldElement, newElement))
                    {
                        DescriptionTreeAction replaceNode = new DescriptionTreeAction();
                        replaceNode.PropertyName = newArray.PropertyName;
                        replaceNode.TargetNode = oldTree;
                        replaceNode.PropertyMetadata = newArray.Metadata;
                        replaceNode.OldIndex = i;
                        replaceNode.ActionType = DescriptionTreeActionType.ReplaceItem;
                        replaceNode.OldValue = oldInnerArray[i];
                        replaceNode.NewValue = newInnerArray[i];
                        actions.Add(replaceNode);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether two arrays can be diffed item by item without reordering. They must have
        /// the same length, and at each index hold either two nodes with the same Type and the same
        /// Name (two nulls count as the same), or two non-node values equal under object.Equals. A
        /// node opposite a non-node makes the arrays not equivalent.
        /// </summary>
        private static bool ArraysEquivalent(object value1, object value2)
        {

            object[] oldArray = (object[])value1;
            object[] newArray = (object[])value2;

            if (oldArray.Length != newArray.Length)
            {
                return false;
            }

            for (int w = 0; w < oldArray.Length; w++)
            {
                object oldElement = oldArray[w];
                object newElement = newArray[w];
                if (oldElement is DescriptionTreeNode && !(newElement is DescriptionTreeNode))
                {
                    return false;
                }
                if (!(oldElement is DescriptionTreeNode) && newElement is DescriptionTreeNode)
                {
                    return false;
                }
                if (oldElement is DescriptionTreeNode)
                {
                    DescriptionTreeNode oldNode = (DescriptionTreeNode)oldElement;
                    DescriptionTreeNode newNode = (DescriptionTreeNode)newElement;
                    if (oldNode.Type != newNode.Type)
                    {
                        return false;
                    }
                    // Name is the identity checked here, the same key that name-mode reconciling
                    // matches on; other properties are left to the recursive diff.
                    string oldIdentity = oldNode.Has("Name") ? (string)oldNode.Get("Name").Value : null;
                    string newIdentity = newNode.Has("Name") ? (string)newNode.Get("Name").Value : null;

                    if (!object.Equals(oldIdentity, newIdentity))
                    {
                        return false;
                    }
                }
                else if (!object.Equals(oldElement, newElement))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps, in node order, the properties whose metadata exists and is neither Array nor
        /// Collection. Properties without metadata are dropped here and in GetArrayProperties, so
        /// they never produce actions.
        /// </summary>
        private static List<DescriptionPropertyValue> GetNonArrayProperties(DescriptionTreeNode tree)
        {
            List<DescriptionPropertyValue> props = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> allProps = tree.Items();
            for (int i = 0; i < allProps.Count; i++)
            {
                DescriptionPropertyValue prop = allProps[i];
                if (prop.Metadata != null)
                {
                    if (prop.Metadata.KnownType == TypeDescriptionWellKnownType.Array || prop.Metadata.KnownType == TypeDescriptionWellKnownType.Collection)
                    {
                        continue;
                    }
                    props.Add(prop);
                }
            }
            return props;
        }

        /// <summary>
        /// Among properties with metadata, the complement of GetNonArrayProperties: only Array and
        /// Collection kinds, in node order.
        /// </summary>
        private static List<DescriptionPropertyValue> GetArrayProperties(DescriptionTreeNode tree)
        {
            List<DescriptionPropertyValue> props = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> allProps = tree.Items();
            for (int i = 0; i < allProps.Count; i++)
            {
                DescriptionPropertyValue prop = allProps[i];
                if (prop.Metadata != null)
                {
                    if (prop.Metadata.KnownType == TypeDescriptionWellKnownType.Array || prop.Metadata.KnownType == TypeDescriptionWellKnownType.Collection)
                    {
                        props.Add(prop);
                    }
                }
            }
            return props;
        }

        /// <summary>
        /// Bookkeeping entry for one array item during name matching. Name is the real or BADKEY_
        /// key; Index is the item's position in the array as edited so far; TargetIndex is its
        /// position in the new array, set only for matched old items. ToRemove and ToAdd flag items
        /// that leave or join the array.
        /// </summary>
        internal class TreeModeData
        {
            public string Name { get; set; }
            public DescriptionTreeNode Node { get; set; }
            public int Index { get; set; }
            public bool ToRemove { get; set; }
            public int TargetIndex { get; set; }
            public bool ToAdd { get; internal set; }
        }
    }
}
