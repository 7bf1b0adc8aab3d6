/*
 * Builds, updates and serializes live WPF control trees from platform-neutral descriptions. Render
 * stores a pending description per Panel and dispatches RenderCore to the UI thread through the
 * adapter. RenderCore diffs the new description tree against the last one for that container and
 * queues the resulting actions. The actions create, update or destroy objects through the adapter
 * and run in order, pausing when a root swap completes asynchronously and resuming from the
 * adapter's callback. Named ref values (user and system) live in shared dictionaries, and bound
 * properties follow their changes through DescriptionRef notifications. ToJson and LoadJson
 * round-trip the current trees plus the user ref values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using Infragistics.Controls.DataSource;


namespace Infragistics.Controls.Description
{
/// <summary>
/// Per-container state is keyed by Panel across several dictionaries, while ref values and property
/// listeners are shared by every container this renderer drives.
/// </summary>
[DontObfuscateAttribute]
[TSImportModuleAttribute("igniteui-core/ComponentRendererAdapter", "ComponentRendererAdapter")]
[DontHideAttribute]
	public class ComponentRenderer
	{
		/// <summary>
		/// Platform passed to metadata lookups and transforms; the methods below also name
		/// TypeDescriptionPlatform.WPF directly.
		/// </summary>
		const TypeDescriptionPlatform Platform = TypeDescriptionPlatform.WPF;

		public TypeDescriptionContext Context { get; private set; }
		/// <summary>
		/// Does every platform-specific job: UI-thread dispatch, object creation, property setting
		/// and collection edits.
		/// </summary>
		internal IComponentRendererAdapter Adapter { get; private set; }
		internal TypeDescriptionPropretyTransforms Transformer { get; private set; }
		internal TypeDescriptionCleanups CleanupMethods { get; private set; }

		/// <summary>
		/// Latest description handed to Render but not yet processed; a newer Render for the same
		/// panel overwrites it.
		/// </summary>
		Dictionary<Panel, Description> _pendingDescription = new Dictionary<Panel, Description>();
		/// <summary>
		/// Tree most recently rendered into each panel, used as the old side of the next diff and
		/// as the source for ToJson.
		/// </summary>
		Dictionary<Panel, DescriptionTreeNode> _currentDescription = new Dictionary<Panel, DescriptionTreeNode>();
		/// <summary>
		/// Maps description node ids to the live components created for them in each panel.
		/// </summary>
		Dictionary<Panel, ContainerState> _states = new Dictionary<Panel, ContainerState>();
		/// <summary>
		/// Per panel, a queue of batches; each batch holds the actions produced by one diff, kept
		/// in order.
		/// </summary>
		Dictionary<Panel, Queue<Queue<DescriptionTreeAction>>> _queuedActions = new Dictionary<Panel, Queue<Queue<DescriptionTreeAction>>>();

		/// <summary>
		/// True while a panel's actions are running or paused waiting for an asynchronous root
		/// change to finish.
		/// </summary>
		Dictionary<Panel, bool> _actionsRunning = new Dictionary<Panel, bool>();
		
		/// <summary>
		/// One shared DescriptionRef per name, created on first use by CreateRef.
		/// </summary>
		Dictionary<string, DescriptionRef> _refs = new Dictionary<string, DescriptionRef>();
		/// <summary>
		/// Values supplied by components through ContainerState; user values of the same name take
		/// priority in GetRefValue.
		/// </summary>
		Dictionary<string, object> _systemValues = new Dictionary<string, object>();
		/// <summary>
		/// Values supplied by callers through ProvideRefValue or LoadJson; only these are written
		/// out by ToJson.
		/// </summary>
		Dictionary<string, object> _userValues = new Dictionary<string, object>();

		/// <summary>
		/// Listeners per platform property name, called before each matching property or collection
		/// is set.
		/// </summary>
		Dictionary<string, List<ComponentRendererPropertyUpdatingHandler>> _updatingHandlers = new Dictionary<string, List<ComponentRendererPropertyUpdatingHandler>>();

		public ComponentRenderer()
		{
			var adapter = CreateAdapter();
			this.Adapter = adapter;

			// The context gets the same adapter instance, so object creation through the context
			// and through this class use one platform implementation.
			this.Context = new TypeDescriptionContext(adapter, TypeDescriptionPlatform.WPF);
			this.Transformer = new TypeDescriptionPropretyTransforms();
			this.CleanupMethods = new TypeDescriptionCleanups();
		}

		IComponentRendererAdapter CreateAdapter()
		{
			return new WPFComponentRendererAdapter();
		}

		/// <summary>
		/// Writes an object with a "descriptions" map of container name to serialized tree and,
		/// only when user values exist, a "refs" map. A container whose name callback returns null
		/// or empty is written as "root".
		/// </summary>
		public string ToJson(Func<Panel, string> getContainerName)
		{
			DescriptionSerializerBuilder sb = new DescriptionSerializerBuilder();
			DescriptionSerializer serializer = new DescriptionSerializer();

			sb.AppendLine("{");
			sb.IncreaseTabLevel();
			{
				sb.AppendLine("\"descriptions\": {");
				sb.IncreaseTabLevel();
				{
					bool first = true;
					// Comma placement is driven by the first flag so entries are separated without
					// a trailing comma.
					foreach(var k in this._currentDescription.Keys)
					{
						if(first)
						{
							first = false;
						}
						else
						{
							sb.AppendLine(",");
						}

						var c = k;
						var que = this._currentDescription[k];

						string containerName = "root";
						containerName = getContainerName(c);
						if(string.IsNullOrEmpty(containerName))
						{
							containerName = "root";
						}

						sb.Append("\"" + containerName + "\"");
						sb.Append(": ");
						serializer.SerializeTree(this.Context, que, sb);
					}
				}
				sb.AppendLine("");
				sb.DecreaseTabLevel();
				sb.Append("}");
			}
			// The comma after the descriptions block is only written when a refs block will
			// follow, keeping the JSON valid.
			if(this._userValues.Count > 0)
			{
				sb.Append(",");
			}
			sb.AppendLine("");
			if(this._userValues.Count > 0)
			{
				sb.AppendLine("\"refs\": {");
				sb.IncreaseTabLevel();
				{
					bool first = true;
					foreach(var k in this._userValues.Keys)
					{
						// Delegate values cannot be expressed as JSON and are skipped; the first
						// flag only flips on written entries so skipped ones leave no stray comma.
						if(this.CanSerializeRef(k, this._userValues[k]))
						{
							if(first)
							{
								first = false;
							}
							else
							{
								sb.AppendLine(",");
							}
							this.SerializeRef(sb, k, this._userValues[k]);
						}
					}
				}
				sb.AppendLine("");
				sb.DecreaseTabLevel();
				sb.AppendLine("}");
			}
			sb.DecreaseTabLevel();
			sb.AppendLine("}");

			return sb.ToString();
		}

		void SerializeRef(DescriptionSerializerBuilder sb, string key, object v)
		{
			sb.Append("\"" + key + "\": ");
			SerializeRefValue(sb, v);
		}

		/// <summary>
		/// Primitive values are written directly, null as null, enumerables as JSON arrays of
		/// objects, and any other object as a single JSON object built from its inferred schema.
		/// </summary>
		private void SerializeRefValue(DescriptionSerializerBuilder sb, object v)
		{
			// String is checked before IsCollection because a string is also IEnumerable and would
			// otherwise be written as an array of characters.
			if(this.IsPrimitiveValue(v))
			{
				if(v is string)
				{
					sb.AppendString((string)v);
				}
				else if(v is int)
				{
					sb.Append(v == null ? "null" : ((int)v).ToString(CultureInfo.InvariantCulture));
				}
				else if(v is double)
				{
					sb.Append(v == null ? "null" : ((double)v).ToString(CultureInfo.InvariantCulture));
				}
				else if(v is short)
				{
					sb.Append(v == null ? "null" : ((short)v).ToString(CultureInfo.InvariantCulture));
				}
				else if(v is long)
				{
					sb.Append(v == null ? "null" : ((long)v).ToString(CultureInfo.InvariantCulture));
				}
				else if(v is float)
				{
					sb.Append(v == null ? "null" : ((float)v).ToString(CultureInfo.InvariantCulture));
				}
				else if(v is decimal)
				{
					sb.Append(v == null ? "null" : ((decimal)v).ToString(CultureInfo.InvariantCulture));
				}
				else if(v is byte)
				{
					sb.Append(v == null ? "null" : ((byte)v).ToString(CultureInfo.InvariantCulture));
				}
				else if(v is DateTime)
				{
					// The "o" format writes a round-trippable ISO 8601 timestamp inside quotes.
					sb.Append("\"" + ((DateTime)v).ToString("o") + "\"");
				}
				else if(v is DateTimeOffset)
				{
					sb.Append("\"" + ((DateTimeOffset)v).ToString("o") + "\"");
				}
				else if(v is bool)
				{
					// Boolean ToString gives "True" or "False"; lowering yields the JSON literals
					// true and false.
					sb.Append(v == null ? "null" : v.ToString().ToLower());
				}
				else
				{
					sb.Append("null");
				}
			}
			else if(v == null)
			{
				sb.Append("null");
			}
			else if(this.IsCollection(v))
			{
					sb.AppendLine("[");
					sb.IncreaseTabLevel();

					// The local data provider infers a schema of property names and types from the
					// items, which SerializeDSItem then walks per index.
					var lds = new DataSourceLocalDataProvider();
					lds.ItemsSource = (System.Collections.IEnumerable)v;

				for(int i = 0; i < lds.ActualCount; i++)
					{
						if(i > 0)
						{
							sb.AppendLine(",");
						}
						this.SerializeDSItem(sb, lds, i);
					}
					sb.AppendLine("");
					sb.DecreaseTabLevel();
					sb.Append("]");
			}
			else
			{
				// A single object is wrapped in a one-element array so the same schema inference
				// can describe it, then written as item 0.
				object[] arr = new object[] { v };
				var lds = new DataSourceLocalDataProvider();
				lds.ItemsSource = arr;

				this.SerializeDSItem(sb, lds, 0);
			}
		}

		/// <summary>
		/// DateTimeOffset is not included here, so such values do not take the primitive branch of
		/// SerializeRefValue.
		/// </summary>
		bool IsPrimitiveValue(object v)
		{
			if(v is string)
			{
				return true;
			}
			else if(v is int || v is double || v is short || v is long || v is float || v is decimal || v is byte)
			{
				return true;
			}
			else if(v is DateTime)
			{
				return true;
			}
			else if(v is bool)
			{
				return true;
			}
			return false;
		}

		bool IsCollection(object v)
		{
			if(v is Array)
			{
				return true;
			}
			else if(v is System.Collections.IEnumerable)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes item index of the provider as a JSON object, one member per schema property,
		/// choosing the value format from the inferred property type.
		/// </summary>
		void SerializeDSItem(DescriptionSerializerBuilder sb, DataSourceLocalDataProvider lds, int index)
		{
			sb.AppendLine("{");
			sb.IncreaseTabLevel();
			var schema = lds.ActualSchema;
			for(int i = 0; i < schema.PropertyNames.Length; i++)
			{
				if(i > 0)
				{
					sb.AppendLine(",");
				}

				var pName = schema.PropertyNames[i];
				// Bracketed schema names are unwrapped for output, for example "[Price]" becomes
				// "Price"; the original bracketed name is still used for the value lookup below.
				if(pName.StartsWith("["))
				{
					pName = pName.Substring(1, pName.Length - 2);
				}

				sb.Append("\"" + pName + "\"");
				sb.Append(": ");

				var v = lds.GetItemValue(lds.GetItemAtIndex(index), schema.PropertyNames[i]);
				switch(schema.PropertyTypes[i])
				{
					case DataSourceSchemaPropertyType.StringValue:
						sb.AppendString(v == null ? null : v.ToString());
						break;
					case DataSourceSchemaPropertyType.BooleanValue:
						sb.Append(v == null ? "null" : v.ToString().ToLower());
						break;
					case DataSourceSchemaPropertyType.IntValue:
					case DataSourceSchemaPropertyType.LongValue:
					case DataSourceSchemaPropertyType.ShortValue:
					case DataSourceSchemaPropertyType.DoubleValue:
					case DataSourceSchemaPropertyType.DecimalValue:
					case DataSourceSchemaPropertyType.SingleValue:
					case DataSourceSchemaPropertyType.ByteValue:
						sb.Append(v == null ? "null" : v.ToString());
						break;
					case DataSourceSchemaPropertyType.DateTimeOffsetValue:
						sb.Append(v == null ? "null" : "\"" + ((DateTimeOffset)v).ToString("o") + "\"");
						break;
					case DataSourceSchemaPropertyType.DateTimeValue:
						sb.Append(v == null ? "null" : "\"" + ((DateTime)v).ToString("o") + "\"");
						break;
					case DataSourceSchemaPropertyType.ObjectValue:
						// Object-typed properties recurse, so nested objects and collections are
						// written as nested JSON.
						this.SerializeRefValue(sb, v);
						break;
				}
			}
			sb.DecreaseTabLevel();
			sb.AppendLine("}");
		}

		/// <summary>
		/// The key is not consulted; only delegate values are rejected, while null is allowed and
		/// written as null.
		/// </summary>
		bool CanSerializeRef(string key, object v)
		{
			if(v == null)
			{
				return true;
			}
			var t = v.GetType();
			if(typeof(Delegate).IsAssignableFrom(t))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Renders every description whose name the callback resolves to a panel, then supplies the
		/// refs as user values. Names that resolve to null are skipped; if none resolve, refs are
		/// ignored.
		/// </summary>
		public void LoadJson(string json, Func<string, Panel> getContainer)
		{
			JsonDictionaryParser parser = new JsonDictionaryParser();

			var rootObj = parser.Parse(json);
			DescriptionSerializer serializer = new DescriptionSerializer();
			Panel lastContainer = null;
			if(rootObj is JsonDictionaryObject)
			{
				var jdo = (JsonDictionaryObject)rootObj;
				if(jdo.ContainsKey("descriptions"))
				{
					var descrItem = jdo["descriptions"];
					if(descrItem is JsonDictionaryObject)
					{
						var descrJDO = (JsonDictionaryObject)descrItem;
						foreach(var k in descrJDO.GetKeys())
						{
							var v1 = descrJDO[k];

							var c = getContainer(k);
							if(c == null)
							{
								continue;
							}
							lastContainer = c;
							bool debug = false;

							debug = true;
							// The deserialized description goes through the normal Render path, so
							// a panel that already shows a tree gets a diff rather than a rebuild.
							var res = serializer.DeserializeItem(this.Context, v1, debug);
							var description = res.Result;
							if(description != null)
							{
								this.Render(description, c);
							}
						}
					}
				}

				// Ref values are stored in the renderer-wide user dictionary; the last resolved
				// panel is only used to reach the UI thread.
				if(jdo.ContainsKey("refs") && lastContainer != null)
				{
					var refsItem = jdo["refs"];
					if(refsItem is JsonDictionaryObject)
					{
						var refJDO = (JsonDictionaryObject)refsItem;
						foreach(var k in refJDO.GetKeys())
						{
							var v1 = refJDO[k];

							// Plain values are passed as is, arrays become object arrays and
							// objects become string-keyed dictionaries.
							if(v1 is JsonDictionaryValue)
							{
								JsonDictionaryValue v1val = (JsonDictionaryValue)v1;
								this.ProvideRefValue(lastContainer, k, v1val.Value);
							}
							else if(v1 is JsonDictionaryArray)
							{
								JsonDictionaryArray v1val = (JsonDictionaryArray)v1;
								var val = this.ConvertJSonArrayToObjectArray(v1val);
								this.ProvideRefValue(lastContainer, k, val);
							}
							else
							{
								var val = this.ConvertJsonObjectToObject((JsonDictionaryObject)v1);
								this.ProvideRefValue(lastContainer, k, val);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Value entries are unwrapped; every other entry is treated as a JSON object and converted
		/// to a dictionary.
		/// </summary>
		private object[] ConvertJSonArrayToObjectArray(JsonDictionaryArray valArr)
		{
			object[] res = new object[valArr.Items.Length];
			for(int i = 0; i < valArr.Items.Length; i++)
			{
				object o = valArr.Items[i] is JsonDictionaryValue ? ((JsonDictionaryValue)valArr.Items[i]).Value : this.ConvertJsonObjectToObject((JsonDictionaryObject)valArr.Items[i]);
				res[i] = o;
			}
			return res;
		}

		/// <summary>
		/// Recursively turns a JSON object into a Dictionary of string to object, with nested
		/// objects as dictionaries and arrays as object arrays.
		/// </summary>
		object ConvertJsonObjectToObject(JsonDictionaryObject item)
		{
			Dictionary<string, object> res = new Dictionary<string, object>();
			foreach(var k in item.GetKeys())
			{
				if(item[k] is JsonDictionaryObject)
				{
					res[k] = this.ConvertJsonObjectToObject((JsonDictionaryObject)item[k]);
				}
				else if(item[k] is JsonDictionaryArray)
				{
					res[k] = this.ConvertJSonArrayToObjectArray((JsonDictionaryArray)item[k]);
				}
				else
				{
					res[k] = ((JsonDictionaryValue)item[k]).Value;
				}
			}
			return res;
		}

		/// <summary>
		/// State is created here, before dispatch, so RenderDiff can index _states directly. If two
		/// Render calls happen before the first dispatched RenderCore runs, that RenderCore renders
		/// the second description and the second finds nothing pending.
		/// </summary>
		public void Render(Description description, Panel container)
		{
			if(!_states.ContainsKey(container))
			{
				_states[container] = new ContainerState();
				_states[container].Container = container;
			}
			_pendingDescription[container] = description;

			OnUIThread(container, () =>
				{
					RenderCore(container);
				});


		}

		private void OnUIThread(Panel c, Action p)
		{
			Adapter.OnUIThread(c, p);
		}

		void RenderCore(Panel container)
		{
			// We need to adapt to the container here. So a WPF container vs. an HTML one might be different.
			// currently pendingDescription is a Description. 
			if(_pendingDescription.ContainsKey(container))
			{
				var view = _pendingDescription[container];
				_pendingDescription.Remove(container);

				// The old tree is null on the first render of a panel.
				var newTree = DescriptionTreeBuilder.CreateTree(this.Context, view);

				DescriptionTreeNode oldTree = null;
				if(_currentDescription.ContainsKey(container))
				{
					oldTree = _currentDescription[container];
				}

				var diff = DescriptionTreeReconciler.DiffTrees(oldTree, newTree);

				// The new tree is stored before the diff is applied, so the next Render diffs
				// against it even if some actions are still paused.
				_currentDescription[container] = newTree;

				RenderDiff(container, diff);
			}


		}

		/// <summary>
		/// The value is stored as a user value and pushed to every property bound to a ref of that
		/// name, in any container.
		/// </summary>
		public void ProvideRefValue(Panel container, string refName, object value)
		{
			OnUIThread(container, () =>
			{
				if(!_states.ContainsKey(container))
				{
					_states.Add(container, new ContainerState() { Container = container });
				}
				var state = _states[container];

				ProvideRefValueCore(refName, value, true);
			});
		}

		public void RemoveRefValue(Panel container, string refName)
		{
			this.OnUIThread(container, () =>
			{
				if(!this._states.ContainsKey(container))
				{
					this._states.Add(container, new ContainerState() { Container = container });
				}
				var state = this._states[container];

				this.RemoveRefValueCore(refName, true);
			});
		}

		/// <summary>
		/// Removes all user ref values renderer-wide, not only ones tied to this panel, notifying
		/// each bound ref.
		/// </summary>
		public void ClearRefValues(Panel container)
		{
			OnUIThread(container, () =>
			{
				if(!_states.ContainsKey(container))
				{
					_states.Add(container, new ContainerState() { Container = container });
				}
				var state = _states[container];

				ClearUserRefValues();
			});
		}

		/// <summary>
		/// Entry point for a fresh diff: the batch is queued behind any paused work rather than run
		/// out of order.
		/// </summary>
		void RenderDiff(Panel container, List<DescriptionTreeAction> diff)
		{
			var state = _states[container];
			this.ProcessActions(container, state, diff);
		}

		/// <summary>
		/// Called from adapter completion callbacks; passing fromSleep true lets it run even though
		/// _actionsRunning is still set from the paused run.
		/// </summary>
		void ResumeActions(Panel container, ContainerState state)
		{
			this.DoActions(container, state, true);
		}

		private void TryActions(Panel container, ContainerState state)
		{
			this.DoActions(container, state, false);
		}

		/// <summary>
		/// Drains batches in arrival order. If an action returns false it is waiting on the
		/// adapter, so the loop stops and _actionsRunning stays true, which makes later TryActions
		/// calls return early until ResumeActions continues from the next queued action.
		/// </summary>
		void DoActions(Panel container, ContainerState state, bool fromSleep)
		{
			// if NOT started from a 'sleep' action then try not to start the actions 
			// if we are in the middle of processing some actions as this could cause duplication.
			if(!fromSleep)
			{
				if(_actionsRunning.ContainsKey(container) && _actionsRunning[container])
				{
					return;
				}
			}
			_actionsRunning[container] = true;
			bool goOn = true;
			while(goOn && this._queuedActions[container].Count > 0)
			{

				// Empty batches are dropped here, including a batch that the inner loop has just
				// finished.
				if(_queuedActions[container].Peek().Count < 1)
				{
					_queuedActions[container].Dequeue();
					continue;
				}

				goOn = true;
				var queue = _queuedActions[container].Peek();
				while(queue.Count > 0)
				{
					var item = queue.Dequeue();
					goOn = this.ProcessAction(container, state, item);
					if(!goOn)
					{
						break;
					}
				}
			}

			// Only a run that drained everything clears the flag; a paused run keeps it set.
			if(goOn)
			{
				// set actionsRunning to false if we went on because we are done.
				_actionsRunning[container] = false;
			}
		}

		/// <summary>
		/// Copies the diff into a queue so a paused run can pick up exactly where it stopped.
		/// </summary>
		void ProcessActions(Panel container, ContainerState state, List<DescriptionTreeAction> actions)
		{
			var q = new Queue<DescriptionTreeAction>();
			for(int i = 0; i < actions.Count; i++)
			{
				q.Enqueue(actions[i]);
			}

			if(!this._queuedActions.ContainsKey(container))
			{
				this._queuedActions.Add(container, new Queue<Queue<DescriptionTreeAction>>());
			}
			this._queuedActions[container].Enqueue(q);
			this.TryActions(container, state);
		}

		/// <summary>
		/// Runs a node's own property actions synchronously, ignoring pause results; used while an
		/// object is being built.
		/// </summary>
		void ProcessActionsImmediate(Panel container, ContainerState state, List<DescriptionTreeAction> actions)
		{
			for(int i = 0; i < actions.Count; i++)
			{
				this.ProcessAction(container, state, actions[i]);
			}
		}

		/// <summary>
		/// Returns false only when the action could not finish synchronously; unhandled action
		/// types return true and are skipped.
		/// </summary>
		bool ProcessAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			switch(action.ActionType)
			{
				case DescriptionTreeActionType.ClearItems:
					return this.ProcessClearItemsAction(container, state, action);
				case DescriptionTreeActionType.InsertItem:
					return this.ProcessInsertItemAction(container, state, action);
				case DescriptionTreeActionType.RemoveItem:
					return this.ProcessRemoveItemAction(container, state, action);

				case DescriptionTreeActionType.ReplaceItem:
					return this.ProcessReplaceItemAction(container, state, action);
				case DescriptionTreeActionType.ResetProperty:
					return this.ProcessResetPropertyAction(container, state, action);
				case DescriptionTreeActionType.UpdateProperty:
					return this.ProcessUpdatePropertyAction(container, state, action);
			}

			return true;
		}

		/// <summary>
		/// The target is the live component registered under the action's target node id.
		/// </summary>
		bool ProcessUpdatePropertyAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			object target = this.GetTarget(container, state, action);

			this.UpdatePropertyOnTarget(container, state, action, target);

			return true;
		}

		/// <summary>
		/// The raw description value is coerced to a platform object, then transformed for WPF
		/// units before being applied. Collection properties go to the adapter's collection update;
		/// everything else goes through ref handling in SetPropertyOnTarget.
		/// </summary>
		bool UpdatePropertyOnTarget(Panel container, ContainerState state, DescriptionTreeAction action, object target)
		{
			var value = this.GetCoercedValue(action, container, state);
			// convert the value from platform agnostic stuff to units we can use here.
			value = this.Transformer.Transform(TypeDescriptionPlatform.WPF, value, action);

			if(action.PropertyMetadata != null && action.PropertyMetadata.KnownType ==
				TypeDescriptionWellKnownType.Collection)
			{
				SetOrUpdateCollectionOnTarget(container, state,
					action.GetPlatformPropertyName(TypeDescriptionPlatform.WPF),
					action.PropertyMetadata, value, target);
			}
			else
			{
				SetPropertyOnTarget(container, state,
						action.GetPlatformPropertyName(TypeDescriptionPlatform.WPF),
						value, action.OldValue, target);
			}
			return true;
		}

		/// <summary>
		/// Listeners see the new value before the adapter applies it to the target.
		/// </summary>
		private bool SetOrUpdateCollectionOnTarget(Panel container, ContainerState state, string propertyName, TypeDescriptionMetadata propertyMetadata, object value, object target)
		{
			// if there are listeners on this property, notify them.
			if(this._updatingHandlers.ContainsKey(propertyName))
			{
				foreach(var handler in this._updatingHandlers[propertyName])
				{
					handler(propertyName, target, value);
				}
			}

			this.Adapter.SetOrUpdateCollectionOnTarget(container, propertyName, propertyMetadata, this.Context, target, value);

			return true;
		}

		/// <summary>
		/// Chooses a conversion by the property's well-known type; properties without metadata pass
		/// their raw value through. Data, event and method refs become shared DescriptionRef
		/// objects, resolved later by SetPropertyOnTarget.
		/// </summary>
		object GetCoercedValue(DescriptionTreeAction action, Panel container, ContainerState state)
		{
			if(action.PropertyMetadata == null)
			{
				return action.NewValue;
			}


			switch(action.PropertyMetadata.KnownType)
			{
				case TypeDescriptionWellKnownType.Array:
					return this.CoerceToArray(action, container, state);
				case TypeDescriptionWellKnownType.Boolean:
					return this.CoerceToBoolean(action);
				case TypeDescriptionWellKnownType.Brush:
					return this.CoerceToBrush(action);
				case TypeDescriptionWellKnownType.BrushCollection:
					return this.CoerceToBrushCollection(action);
				case TypeDescriptionWellKnownType.Collection:
					return this.CoerceToArray(action, container, state);
				case TypeDescriptionWellKnownType.Color:
					return this.CoerceToColor(action);
				case TypeDescriptionWellKnownType.ColorCollection:
					return this.CoerceToColorCollection(action);
				case TypeDescriptionWellKnownType.DataRef:
					return this.SetUpDataRef(action, state);

				case TypeDescriptionWellKnownType.DataTemplate:
					return null;
				case TypeDescriptionWellKnownType.Date:
					return this.CoerceToDate(action);
				case TypeDescriptionWellKnownType.EventRef:
					return this.SetUpEventRef(action, state);
				case TypeDescriptionWellKnownType.ExportedType:
					return this.CoerceToExportedType(action, container, state);

				case TypeDescriptionWellKnownType.IList:
					return null;
				case TypeDescriptionWellKnownType.MethodRef:
					return this.SetUpMethodRef(action, state);
				case TypeDescriptionWellKnownType.Number:
					return this.CoerceToNumber(action);
				case TypeDescriptionWellKnownType.Point:
					return this.CoerceToPoint(action);
				case TypeDescriptionWellKnownType.Rect:
					return this.CoerceToRect(action);
				case TypeDescriptionWellKnownType.Size:
					return this.CoerceToSize(action);
				case TypeDescriptionWellKnownType.String:
					return this.CoerceToString(action);
				case TypeDescriptionWellKnownType.TimeSpan:
					return this.CoerceToTimeSpan(action);
				case TypeDescriptionWellKnownType.Unknown:
					return this.CoerceUnknown(action);
				case TypeDescriptionWellKnownType.Void:
					return null;
			}

			return null;
		}

		private object CoerceUnknown(DescriptionTreeAction action)
		{
			throw new NotImplementedException();
		}

		private object CoerceToTimeSpan(DescriptionTreeAction action)
		{
			return TimeSpan.FromMilliseconds(Convert.ToDouble(action.NewValue));
		}

		private object CoerceToString(DescriptionTreeAction action)
		{
			if(action.NewValue == null)
			{
				return null;
			}
			return action.NewValue.ToString();
		}

		/// <summary>
		/// A null description gives Size.Empty rather than a zero size.
		/// </summary>
		private object CoerceToSize(DescriptionTreeAction action)
		{
			var sz = (SizeDescription)action.NewValue;
			if(sz == null)
			{
				return Size.Empty;
			}
			return new Size(sz.Width, sz.Height);
		}

		private object CoerceToRect(DescriptionTreeAction action)
		{
			var rect = (RectDescription)action.NewValue;
			if(rect == null)
			{
				return Rect.Empty;
			}
			return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
		}

		/// <summary>
		/// A null description gives a point with NaN coordinates.
		/// </summary>
		private object CoerceToPoint(DescriptionTreeAction action)
		{
			var point = (PointDescription)action.NewValue;
			if(point == null)
			{
				return new Point(double.NaN, double.NaN);
			}
			return new Point(point.X, point.Y);
		}

		private object CoerceToNumber(DescriptionTreeAction action)
		{
			return action.NewValue;
		}

		/// <summary>
		/// Returns the existing ref for a name so every property bound to that name shares one
		/// object and one change notification.
		/// </summary>
		internal DescriptionRef CreateRef(string name)
		{
			if(_refs.ContainsKey(name))
			{
				return _refs[name];
			}
			DescriptionRef r = new DescriptionRef(name);
			_refs.Add(name, r);
			return r;
		}

		private object SetUpMethodRef(DescriptionTreeAction action, ContainerState state)
		{
			if(action.NewValue != null)
			{
				return CreateRef((string)action.NewValue);
			}
			return null;
		}

		/// <summary>
		/// The type to create is SpecificType, then SpecificExternalType, overridden by a "Type"
		/// entry on the node when present.
		/// </summary>
		private object CoerceToExportedType(DescriptionTreeAction action, Panel container, ContainerState state)
		{
			string specificType = action.PropertyMetadata.SpecificType;
			if(specificType == null)
			{
				specificType = action.PropertyMetadata.SpecificExternalType;
			}

			if(action.NewValue is DescriptionTreeNode)
			{
				DescriptionTreeNode node = (DescriptionTreeNode)action.NewValue;
				if(node.Has("Type"))
				{
					specificType = (string)node.Get("Type").Value;
				}
			}
			return this.CreateObject(specificType, action.NewValue, container, state);
		}

		private object SetUpEventRef(DescriptionTreeAction action, ContainerState state)
		{
			if(action.NewValue != null)
			{
				return CreateRef((string)action.NewValue);
			}
			return null;
		}

		private object CoerceToDate(DescriptionTreeAction action)
		{
			return (DateTime)action.NewValue;
		}

		private object SetUpDataRef(DescriptionTreeAction action, ContainerState state)
		{
			if(action.NewValue != null)
			{
				var refStr = (string)action.NewValue;
				
				return this.CreateRef(refStr);
			}
			return null;
		}

		/// <summary>
		/// Null maps to transparent; other strings are parsed as CSS color text.
		/// </summary>
		object ToColor(string color)
		{
			if(color == null)
			{
				return Colors.Transparent;
			}

			return Infragistics.CSSColorUtil.StringToColor(color);
		}

		/// <summary>
		/// Each entry must be a color string; the converted colors are wrapped in the context's
		/// platform color collection.
		/// </summary>
		private object CoerceToColorCollection(DescriptionTreeAction action)
		{
			var arr = (object[])action.NewValue;
			if(arr == null)
			{
				return null;
			}
			object[] arr2 = new object[arr.Length];

			for(int i = 0; i < arr.Length; i++)
			{
				arr2[i] = this.ToColor((string)arr[i]);
			}
			return this.Context.CreateColorCollection(arr2);
		}

		private object CoerceToColor(DescriptionTreeAction action)
		{
			return this.ToColor((string)action.NewValue);
		}

		/// <summary>
		/// Same shape as the color collection, but null entries stay null brushes.
		/// </summary>
		private object CoerceToBrushCollection(DescriptionTreeAction action)
		{
			var arr = (object[])action.NewValue;
			if(arr == null)
			{
				return null;
			}
			object[] arr2 = new object[arr.Length];

			for(int i = 0; i < arr.Length; i++)
			{
				arr2[i] = this.ToBrush((string)arr[i]);
			}

			return this.Context.CreateBrushCollection(arr2);
		}

		private object ToBrush(string v)
		{
			if(v == null)
			{
				return null;
			}
			return Infragistics.CSSColorUtil.StringToBrush(v);
		}

		private object CoerceToBrush(DescriptionTreeAction action)
		{
			return this.ToBrush((string)action.NewValue);
		}

		private object CoerceToBoolean(DescriptionTreeAction action)
		{
			return (bool)action.NewValue;
		}

		/// <summary>
		/// Several handlers may share a property name; they are called in the order they were
		/// added.
		/// </summary>
		public void AddPropertyUpdatingListener(string propertyName, ComponentRendererPropertyUpdatingHandler handler)
		{
			if(!this._updatingHandlers.ContainsKey(propertyName))
			{
				this._updatingHandlers.Add(propertyName, new List<ComponentRendererPropertyUpdatingHandler>());
			}

			this._updatingHandlers[propertyName].Add(handler);
		}

		/// <summary>
		/// The list is dropped when empty so lookups in SetPropertyValue skip it entirely.
		/// </summary>
		public void RemovePropertyUpdatingListener(string propertyName, ComponentRendererPropertyUpdatingHandler handler)
		{
			if(this._updatingHandlers.ContainsKey(propertyName))
			{
				this._updatingHandlers[propertyName].Remove(handler);
				if(this._updatingHandlers[propertyName].Count == 0)
				{
					this._updatingHandlers.Remove(propertyName);
				}
			}
		}

		/// <summary>
		/// Builds a typed array so it can be assigned to strongly typed properties. The element
		/// type comes from SpecificType, then SpecificExternalType, or for collections from
		/// CollectionElementType, then SpecificExternalType; a node's own "Type" entry overrides it
		/// per item. Three items whose element type resolves to a brush type produce an array of
		/// that type with length 3.
		/// </summary>
		private object CoerceToArray(DescriptionTreeAction action, Panel container, ContainerState state)
		{
			if(action.NewValue == null)
			{
				return null;
			}
			var objects = (object[])action.NewValue;

			var resultObjects = new List<object>();

			var elementType = action.PropertyMetadata.SpecificType;
			if(elementType == null)
			{
				elementType = action.PropertyMetadata.SpecificExternalType;
			}

			if(action.PropertyMetadata.KnownType == TypeDescriptionWellKnownType.Collection)
			{
				elementType = action.PropertyMetadata.CollectionElementType;

				if(elementType == null)
				{
					elementType = action.PropertyMetadata.SpecificExternalType;
				}
			}

			for(int i = 0; i < objects.Length; i++)
			{
				var finalType = elementType;
				if(objects[i] is DescriptionTreeNode)
				{
					DescriptionTreeNode node = (DescriptionTreeNode)objects[i];
					if(node.Has("Type"))
					{
						finalType = (string)node.Get("Type").Value;
					}
				}

				var obj = this.CreateObject(finalType, objects[i], container, state);

				resultObjects.Add(obj);

			}

			// The array is typed by the shared element type, not any per-item override, so each
			// created item must be assignable to it.
			var arr = (System.Collections.IList)Activator.CreateInstance(this.GetObjectType(elementType).MakeArrayType(), resultObjects.Count);

			for(int i = 0; i < arr.Count; i++)
			{
				arr[i] = resultObjects[i];
			}

			return arr;
		}

		private Type GetObjectType(string specificType)
		{
			return this.Context.GetObjectType(specificType);
		}

		/// <summary>
		/// For a ref value, the current value (if any) is applied now and a change handler keeps
		/// the property in step later. If the old value named the same ref, the handler is already
		/// registered and is not added again; if it named another ref, that ref stops updating this
		/// property.
		/// </summary>
		void SetPropertyOnTarget(Panel container, ContainerState state,
			string propertyName, object value, object oldValue, object target)
		{
			if(value is DescriptionRef)
			{
				var r = (DescriptionRef)value;
				bool otherChanging = false;
				if(oldValue != null && oldValue is string && this.HasRef((string)oldValue))
				{
					var oldRef = this.GetRef((string)oldValue);
					if(oldRef.Equals(value))
					{
						otherChanging = true;
					}
					else
					{
						oldRef.UnregisterValueChanged(target, propertyName);
					}
				}
				if(this.HasRefValue((DescriptionRef)value))
				{
					value = this.GetRefValue((DescriptionRef)value);
					this.SetPropertyValue(target, propertyName, value, oldValue);
				}
				DescriptionRefValueChangedEventHandler changed = null;
				// The handler reads the ref's value at notification time, so it sees user values
				// first, then system values, then null.
				changed = (object rf, DescriptionRefValueChangedEventArgs args) =>
				{
					var val = this.GetRefValue((DescriptionRef)rf);
					this.SetPropertyValue(target, propertyName, val, oldValue);
				};
				if(!otherChanging)
				{
					r.RegisterValueChanged(target, propertyName, changed);
				}
			}
			else
			{
				this.SetPropertyValue(target, propertyName, value, oldValue);
			}
		}

		/// <summary>
		/// Stores the value in the user or system dictionary and, if a ref of that name exists,
		/// notifies it with the previous and new values. A value stored before any ref exists is
		/// picked up when a property later binds to that name.
		/// </summary>
		internal void ProvideRefValueCore(string name, object value, bool isUserValue)
		{
			object oldValue = null;
			if(isUserValue)
			{
				if(_userValues.ContainsKey(name))
				{
					oldValue = _userValues[name];
				}
				this._userValues[name] = value;
			}
			else
			{
				if(this._systemValues.ContainsKey(name))
				{
					oldValue = this._systemValues[name];
				}
				this._systemValues[name] = value;
			}

			if(this._refs.ContainsKey(name))
			{
				this._refs[name].NotifyChanged(oldValue, value);
			}
		}

		/// <summary>
		/// After removal the ref is notified with whatever remains, so removing a user value falls
		/// back to a system value of the same name, or null. A ref with no remaining references is
		/// unregistered and forgotten.
		/// </summary>
		public void RemoveRefValueCore(string name, bool isUserValue)
		{
			object oldValue = null;
			if(isUserValue)
			{
				if(this._userValues.ContainsKey(name))
				{
					oldValue = this._userValues[name];
				}
				this._userValues.Remove(name);
			}
			else
			{
				if(this._systemValues.ContainsKey(name))
				{
					oldValue = this._systemValues[name];
				}
				this._systemValues.Remove(name);
			}
			if(this._refs.ContainsKey(name))
			{
				this._refs[name].NotifyChanged(oldValue, this.GetRefValue(this._refs[name]));
				if(this._refs[name].RefCount <= 0)
				{
					this._refs[name].UnregisterAll();
					this._refs.Remove(name);
				}
			}
		}

		/// <summary>
		/// Keys are copied first because RemoveRefValueCore modifies _userValues, and changing a
		/// Dictionary while enumerating it throws.
		/// </summary>
		public void ClearUserRefValues()
		{
			List<string> keys = new List<string>();

			foreach(var k in this._userValues.Keys)
			{
				keys.Add(k);
			}
			foreach(var name in keys)
			{
				this.RemoveRefValueCore(name, true);
			}
		}

		internal bool HasRefValue(DescriptionRef r)
		{
			// A ref counts as having a value if either dictionary holds its name, even if the
			// stored value is null.
			return this._userValues.ContainsKey(r.Name) || this._systemValues.ContainsKey(r.Name);
		}

		internal object GetRefValue(DescriptionRef r)
		{
			if(this._userValues.ContainsKey(r.Name))
			{
				return this._userValues[r.Name];
			}
			if(this._systemValues.ContainsKey(r.Name))
			{
				return this._systemValues[r.Name];
			}
			return null;
		}

		internal bool HasRef(string refName)
		{
			return this._refs.ContainsKey(refName);
		}

		internal DescriptionRef GetRef(string refName)
		{
			return this._refs[refName];
		}

		/// <summary>
		/// The container argument is not used; components are looked up only by node id in the
		/// panel's state.
		/// </summary>
		object GetTarget(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			return state.GetComponent(action.TargetNode.Id);
		}

		bool ProcessResetPropertyAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			object target = this.GetTarget(container, state, action);

			this.ResetPropertyOnTarget(container, state, action, target);
			return true;
		}

		bool ResetPropertyOnTarget(Panel container, ContainerState state, DescriptionTreeAction action, object target)
		{
			this.Adapter.ResetPropertyOnTarget(container, action.GetPlatformPropertyName(TypeDescriptionPlatform.WPF), 
				action.PropertyMetadata, target);

			return true;
		}

		/// <summary>
		/// A null target node means the action applies to the panel's root object rather than to a
		/// collection on a component.
		/// </summary>
		bool ProcessReplaceItemAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			if(action.TargetNode == null)
			{
				return this.ReplaceRootItem(container, state, action);
			}

			object target = this.GetTarget(container, state, action);

			this.ReplaceItemInCollection(container, state, action, target);

			return true;
		}

		/// <summary>
		/// The new item is created and placed before the old component is destroyed; old values
		/// without a non-negative node id are not destroyed.
		/// </summary>
		void ReplaceItemInCollection(Panel container, ContainerState state, DescriptionTreeAction action, object target)
		{
			var propertyName = action.GetPlatformPropertyName(TypeDescriptionPlatform.WPF);
			var item = this.CreateObject(action.PropertyMetadata.CollectionElementType, action.NewValue, container, state);
			this.Adapter.ReplaceItemInCollection(propertyName, action.PropertyMetadata, target, action.NewIndex, item);

			if(action.OldValue != null && action.OldValue is DescriptionTreeNode)
			{
				var idToRemove = ((DescriptionTreeNode)action.OldValue).Id;
				if(idToRemove >= 0)
				{
					var objToRemove = state.GetComponent(idToRemove);
					if(objToRemove != null)
					{
						this.DestroyObject(container, objToRemove, state);
					}
				}
			}
		}

		/// <summary>
		/// Destroys the current root, then asks the adapter to create the new one. If the adapter
		/// calls back synchronously, finished is true and processing continues; otherwise false
		/// pauses the queue until the callback resumes it.
		/// </summary>
		bool ReplaceRootItem(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			var current = this.Adapter.GetRootObject(container);
			if(current != null)
			{
				this.DestroyObject(container, current, state);
			}

			if(action.NewValue is DescriptionTreeNode)
			{
				var node = (DescriptionTreeNode)action.NewValue;
				bool finished = false;

				this.Adapter.ReplaceRootItem(container, node.Type, this.Context,  (bool resumeRequired) =>
					{
						// Inside the callback the new root exists, so it is registered under the
						// node id and its properties are applied immediately before queued work
						// resumes.
						var component = this.Adapter.GetRootObject(container);
						state.AddComponent(node.Id, component, node, this.ProvideRefValueCore);
						var newActions = this.ToActions(node);
						this.ProcessActionsImmediate(container, state, newActions);

						finished = true;
						if(resumeRequired)
						{
							this.ResumeActions(container, state);
						}
					});

				return finished;
			}

			throw new NotImplementedException();
		}

		/// <summary>
		/// Detaches the object from every ref so later value changes do not reach it, removes it
		/// from the panel state when it is registered, and runs platform cleanup.
		/// </summary>
		void DestroyObject(Panel container, object current, ContainerState state)
		{
			var componentId = this.GetComponentId(container, current, state);

			foreach(var r in this._refs.Values)
			{
				r.UnregisterAllValueChanged(current);
			}

			if(componentId != -1)
			{
				// RemoveRefValueCore is handed to the state so values tied to the component can be
				// withdrawn with it.
				state.RemoveComponent(componentId, this.RemoveRefValueCore);
			}

			this.CleanupMethods.Cleanup(TypeDescriptionPlatform.WPF, current);
		}

		long GetComponentId(Panel container, object current, ContainerState state)
		{
			return state.GetComponentId(current);
		}

		/// <summary>
		/// A null target node removes the root; otherwise the item at OldIndex is removed from the
		/// target's collection.
		/// </summary>
		bool ProcessRemoveItemAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			if(action.TargetNode == null)
			{
				return this.RemoveRootItem(container, state, action);
			}

			object target = this.GetTarget(container, state, action);

			this.RemoveItemFromCollection(container, state, action, target);

			return true;
		}

		void RemoveItemFromCollection(Panel container, ContainerState state, DescriptionTreeAction action, object target)
		{
			var propertyName = action.GetPlatformPropertyName(TypeDescriptionPlatform.WPF);
			this.Adapter.RemoveItemFromCollection(propertyName, action.PropertyMetadata, target, action.OldIndex);

			if(action.OldValue != null && action.OldValue is DescriptionTreeNode)
			{
				var idToRemove = ((DescriptionTreeNode)action.OldValue).Id;
				if(idToRemove >= 0)
				{
					var objToRemove = state.GetComponent(idToRemove);
					if(objToRemove != null)
					{
						this.DestroyObject(container, objToRemove, state);
					}
				}
			}
		}

		/// <summary>
		/// Like ReplaceRootItem, returns whether the adapter finished synchronously, pausing the
		/// queue otherwise.
		/// </summary>
		bool RemoveRootItem(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			var current = this.Adapter.GetRootObject(container);
			if(current != null)
			{
				this.DestroyObject(container, current, state);
			}

			bool finished = false;
			this.Adapter.RemoveRootItem(container, this.Context, (bool resumeRequired) =>
				{
					finished = true;
					if(resumeRequired)
					{
						this.ResumeActions(container, state);
					}
				});
			return finished;
		}

		bool ProcessInsertItemAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			if(action.TargetNode == null)
			{
				return this.AddRootItem(container, state, action);
			}

			object target = this.GetTarget(container, state, action);

			this.AddItemToCollection(container, state, action, target);

			return true;
		}

		/// <summary>
		/// Uses the adapter's root replacement even for an insert, so the sequence matches
		/// ReplaceRootItem without destroying a previous root first.
		/// </summary>
		bool AddRootItem(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			if(action.NewValue is DescriptionTreeNode)
			{
				var node = (DescriptionTreeNode)action.NewValue;
				bool finished = false;


				Adapter.ReplaceRootItem(container, node.Type, this.Context, (bool resumeRequired) =>
				{ // create real version

					var component = Adapter.GetRootObject(container);

					state.AddComponent(node.Id, component, node, this.ProvideRefValueCore);
					var newActions = ToActions(node);
					this.ProcessActionsImmediate(container, state, newActions);

					finished = true;
					if(resumeRequired)
					{
						this.ResumeActions(container, state);
					}
				});
				return finished;
			}

			throw new NotImplementedException();
		}

		/// <summary>
		/// The element type from metadata is overridden by a node's "Type" entry, so collections
		/// can hold derived types.
		/// </summary>
		void AddItemToCollection(Panel container, ContainerState state, DescriptionTreeAction action, object target)
		{
			var propertyName = action.GetPlatformPropertyName(TypeDescriptionPlatform.WPF);
			var elementType = action.PropertyMetadata.CollectionElementType;

			if(action.NewValue is DescriptionTreeNode)
			{
				DescriptionTreeNode node = (DescriptionTreeNode)action.NewValue;
				if(node.Has("Type"))
				{
					elementType = (string)node.Get("Type").Value;
				}
			}

			object newObj = this.CreateObject(elementType, action.NewValue, container, state);
			this.Adapter.AddItemToCollection(propertyName, action.PropertyMetadata, target, action.NewIndex, newObj);
		}

		/// <summary>
		/// Primitive type names return the value unchanged. Otherwise an object is created through
		/// the context; a node value registers it under the node id and applies the node's
		/// properties immediately. A string value for a non-string type returns the context's enum
		/// coercion of that string instead, for example a type "SomeEnum" with "Center".
		/// </summary>
		object CreateObject(string type, object newValue, Panel container, ContainerState state)
		{
			if(this.IsPrimitiveType(type))
			{
				return newValue;
			}
			var obj = this.Context.CreateObject(type, container);

			if(newValue == null)
			{
				return obj;
			}

			if(newValue is DescriptionTreeNode)
			{
				var node = (DescriptionTreeNode)newValue;
				state.AddComponent(node.Id, obj, node, this.ProvideRefValueCore);
				var newActions = this.ToActions(node);
				this.ProcessActionsImmediate(container, state, newActions);
			}
			if(newValue is string && type.ToLower() != "string")
			{
				return this.CoerceToEnum(type, (string)newValue);
			}

			return obj;
		}

		/// <summary>
		/// The match is exact and case-sensitive: "Int32" and "bool" count as primitive, "Boolean"
		/// does not.
		/// </summary>
		bool IsPrimitiveType(string type)
		{
			return type == "int" || type == "Int32" || type == "short" || type == "Int16" || type == "double" || type == "Double" ||
				type == "float" || type == "Float" || type == "Single" || type == "single" || type == "DateTime" || type == "decimal" || type == "Decimal" ||
				type == "long" || type == "Int64" || type == "byte" || type == "bool" || type == "string" || type == "String";
		}

		object CoerceToEnum(string type, string newValue)
		{
			return this.Context.CoerceToEnum(type, newValue);
		}

		/// <summary>
		/// Turns every property of a node into an UpdateProperty action targeting that node, so a
		/// newly created object is configured by the same path as diff updates; OldValue is left
		/// unset.
		/// </summary>
		List<DescriptionTreeAction> ToActions(DescriptionTreeNode newValue)
		{
			var props = newValue.Items();
			List<DescriptionTreeAction> actions = new List<DescriptionTreeAction>();
			for(int i = 0; i < props.Count; i++)
			{
				DescriptionTreeAction action = new DescriptionTreeAction();
				action.ActionType = DescriptionTreeActionType.UpdateProperty;
				action.PropertyName = props[i].PropertyName;

				action.PropertyMetadata = props[i].Metadata;

				action.TargetNode = newValue;
				action.NewValue = props[i].Value;

				actions.Add(action);
			}
			return actions;
		}

		/// <summary>
		/// A null target node clears the whole panel; otherwise the named collection on the target
		/// is emptied.
		/// </summary>
		bool ProcessClearItemsAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			if(action.TargetNode == null)
			{
				return this.ClearRootItems(container, state, action);
			}

			object target = this.GetTarget(container, state, action);
			this.ClearCollection(container, state, action, target);

			return true;
		}

		void ClearCollection(Panel container, ContainerState state, DescriptionTreeAction action, object target)
		{
			var propertyName = action.GetPlatformPropertyName(TypeDescriptionPlatform.WPF);

			this.Adapter.ClearCollection(target, propertyName, action.PropertyMetadata);


			// After the adapter clears the collection, every old item that was a registered node
			// is destroyed so its refs and state entries go away.
			if(action.OldValue != null && action.OldValue is Array)
			{
				foreach(var av in (object[])action.OldValue)
				{
					if(av != null && av is DescriptionTreeNode)
					{
						var idToRemove = ((DescriptionTreeNode)av).Id;
						if(idToRemove >= 0)
						{
							var objToRemove = state.GetComponent(idToRemove);
							if(objToRemove != null)
							{
								this.DestroyObject(container, objToRemove, state);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Listeners run before the adapter sets the value and receive the value after coercion,
		/// transform and ref resolution.
		/// </summary>
		void SetPropertyValue(object target, string propertyName, object value, object oldValue)
		{
			if(this._updatingHandlers.ContainsKey(propertyName))
			{
				foreach(var handler in this._updatingHandlers[propertyName])
				{
					handler(propertyName, target, value);
				}
			}
			this.Adapter.SetPropertyValue(target, propertyName, value, oldValue);
		}

		object GetPropertyValue(object target, string propertyName)
		{
			return this.Adapter.GetPropertyValue(target, propertyName);
		}

		bool ClearRootItems(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			return this.ClearContainer(container, state);
		}

		/// <summary>
		/// Destroys the current root, then lets the adapter empty the panel; the result says
		/// whether that finished synchronously or the queue must wait for the callback.
		/// </summary>
		bool ClearContainer(Panel container, ContainerState state)
		{
			var current = this.Adapter.GetRootObject(container);
			if(current != null)
			{
				this.DestroyObject(container, current, state);
			}

			bool finished = false;
			this.Adapter.ClearContainer(container, this.Context, (bool resumeRequired) =>
				{
					finished = true;
					if(resumeRequired)
					{
						this.ResumeActions(container, state);
					}
				});
			return finished;
		}


	}
}
