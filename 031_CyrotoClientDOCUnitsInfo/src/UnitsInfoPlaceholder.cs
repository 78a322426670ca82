/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Cyroto.Client.DOC.UnitsInfo
{
	/// <summary>
	/// 组织机构维护单元
	/// </summary>
	public class UnitsInfoPlaceholder
	{
		public UnitsInfoPlaceholder()
		{
		}
	}
}
