namespace WELRINOR
{
	/// <summary>
	/// 临时数据 (不存档)
	/// </summary>
	public class TempData
	{
		public Battle Battle = new Battle ();
		public Str_MainCity str_MainCity;
	}
}
