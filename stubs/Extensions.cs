/*
 * Stand-in for the host's object-to-property-bag extension (Tobii.EyeX.Common.Extensions). It
 * copies the object's public properties into a bag by name. The presentation assembly passes
 * false for all three flags, and this replacement models only that case: it ignores them.
 */
using Tobii.EyeX.Common.PropertyBag;

namespace Tobii.EyeX.Common.Extensions
{
	public static class ObjectExtensions
	{
		public static IPropertyBag ToPropertyBag(this object source, bool option1, bool option2, bool option3)
		{
			var builder = new PropertyBagBuilder();
			foreach (var property in source.GetType().GetProperties())
			{
				builder.Add(property.Name, property.GetValue(source));
			}
			return builder.Build();
		}
	}
}
