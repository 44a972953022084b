/*
 * Stand-in for the host's state store contract (Tobii.EyeX.Framework.States): a state bag holds
 * a state path and its value, and the state manager stores bags and tells the handlers of a path
 * about them. SimpleStateHandler registers a read handler and a change handler for one path.
 */
using System;
using System.Threading.Tasks;
using Tobii.EyeX.Common.PropertyBag;

namespace Tobii.EyeX.Framework.States
{
	public interface IStateBag
	{
		string Path { get; }
		object Data { get; }
		T GetValueOrFallback<T>(PropertyPath propertyPath, T fallback);
	}

	public class StateBag : IStateBag
	{
		private StateBag(string path, object data)
		{
			Path = path;
			Data = data;
		}

		public string Path { get; private set; }
		public object Data { get; private set; }

		public static StateBag CreateForValue(string path, object value)
		{
			return new StateBag(path, value);
		}

		public static StateBag CreateForValue(PropertyPath path, object value)
		{
			return new StateBag(string.Join(".", path.Parts), value);
		}

		/// <summary>
		/// For [statePath, key]: the key's value inside Data, converted to T, when this bag is for
		/// statePath and holds the key; else the fallback.
		/// </summary>
		public T GetValueOrFallback<T>(PropertyPath propertyPath, T fallback)
		{
			var bag = Data as MutablePropertyBag;
			object value;
			if (propertyPath.Parts.Length != 2 || propertyPath.Parts[0] != Path || bag == null
				|| !bag.Values.TryGetValue(propertyPath.Parts[1], out value) || value == null)
			{
				return fallback;
			}
			return typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), value) : (T)Convert.ChangeType(value, typeof(T));
		}
	}

	public interface IStateManager
	{
		Task SetState(IStateBag stateBag);
		void RegisterHandler(string path, Func<PropertyPath, Task<IStateBag>> onGetState, Action<IStateBag> onChanged);
	}
}

namespace Tobii.EyeX.Framework.States.Helpers
{
	public class SimpleStateHandler
	{
		public SimpleStateHandler(IStateManager stateManager, string path, Func<PropertyPath, Task<IStateBag>> onGetState, Action<IStateBag> onChanged)
		{
			stateManager.RegisterHandler(path, onGetState, onChanged);
		}
	}
}
