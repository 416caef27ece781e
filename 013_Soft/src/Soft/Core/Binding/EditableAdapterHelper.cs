/*
 * Extension method that wraps any value in an EditableAdapter.
 */
namespace Soft.Core.Binding
{
	public static class EditableAdapterHelper
	{
		public static EditableAdapter<T> ToEditableObject<T>(this T obj)
		{
			return new EditableAdapter<T>(obj);
		}
	}
}
