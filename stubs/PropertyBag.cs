/*
 * Stand-in for the host's property bags (Tobii.EyeX.Common.PropertyBag): named values, built once
 * by a builder and read by key, and the paths that address a value inside a state.
 */
using System.Collections.Generic;

namespace Tobii.EyeX.Common.PropertyBag
{
	public interface IPropertyBag
	{
		T GetValue<T>(string key);
	}

	public class MutablePropertyBag : IPropertyBag
	{
		internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public T GetValue<T>(string key)
		{
			return (T)Values[key];
		}
	}

	public class PropertyBagBuilder
	{
		private readonly MutablePropertyBag _bag = new MutablePropertyBag();

		public PropertyBagBuilder Add(string key, object value)
		{
			_bag.Values[key] = value;
			return this;
		}

		public MutablePropertyBag Build()
		{
			return _bag;
		}
	}

	/// <summary>
	/// A state path followed by the keys inside its value, e.g. [statePath, "ticket"].
	/// </summary>
	public class PropertyPath
	{
		public PropertyPath(string[] parts)
		{
			Parts = parts;
		}

		public string[] Parts { get; private set; }
	}
}
