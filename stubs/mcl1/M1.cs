// Stand-in for the licensing assembly mcl1.dll (class m1.M1) that PbView's Test class and
// renteBex's Application.Test call. Its callers count a status of 2 or 3 as licensed; this
// stand-in knows no licence and always answers 0, "not licensed".
namespace m1
{
	public class M1
	{
		public M1(string appID, int i0, int i1)
		{
		}

		public int V()
		{
			return 0;
		}
	}
}
